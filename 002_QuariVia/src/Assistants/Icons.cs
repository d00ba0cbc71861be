/*
 * Turns content records, tags, wall entries and file extensions into integer image codes, using
 * only the arguments plus the current user's ID from RegistrationAssistant. GetContentID reads a
 * data row's objectid and hands off to GetDocumentIconID, GetEmailIconID or GetTaskIconID. The
 * typed GetContentIconID overloads do the same for loaded objects. GetWallIcon builds its code
 * from a per-type base index plus offsets chosen by status flags. The class keeps no state beyond
 * its one shared instance, so its methods can be called in any order.
 */
using System;
using System.Linq;

using QuariVia.Data;

using QuariVia.Assistants;
using QuariVia.Extentions;
using System.IO;

namespace QuariVia.Assistants
{
    public class Icons
    {
        /// <summary>
        /// Single shared object; the private constructor keeps other code from creating more, so
        /// callers go through Instance.
        /// </summary>
        public static readonly Icons Instance = new Icons();

        public const int SharedIconID = 45;

        private Icons() { }
        /// <summary>
        /// Starred tags get 10703 and all others get 0; GetContentImportanceIconID applies the same
        /// rule to content.
        /// </summary>
        public int GetTagImportanceID(ITag Item)
        {
            if (Item.Starred)
            {
                return 10703;
            }
            else
                return 0;
        }



        public int GetWallIcon(long ObjectID, bool HasAttachments, bool Completed, bool ExecutorCompleted, bool Read, int CommentsCount, int NewCommentsCount, bool LastReplied, bool LastSent)
        {


            // Object types missing from the switch keep index 8, so a completed entry of such a
            // type yields 80 + 8 = 88.
            int index = 8;

            switch (ObjectID)
            {
                case (long)SystemObjects.Emails: index = 0; break;
                case (long)SystemObjects.Documents: index = 1; break;
                case (long)SystemObjects.Picture: index = 2; break;
                case (long)SystemObjects.Links: index = 3; break;
                case (long)SystemObjects.Videos: index = 4; break;
                case (long)SystemObjects.Tasks: index = 5; break;
                case (long)SystemObjects.Meetings: index = 6; break;
                case (long)SystemObjects.Notifications: index = 7; break;
            }


            int result = 0;

            // The attachment path is taken only for index 0 (Emails). There Completed wins over
            // unread, and ExecutorCompleted and the comment counts are ignored.
            if (index == 0 && HasAttachments)
            {

                if (Completed)
                {
                    result = 44;
                }
                else if (!Read)
                {
                    result = 43;
                }
                else
                {
                    result = 42;
                }

            }
            else
            {

                // Completed takes precedence over ExecutorCompleted, and neither band receives the
                // 100/200/300 offset below.
                if (Completed)
                {
                    result = 80 + index;
                }
                else if (ExecutorCompleted)
                {
                    result = 110 + index;
                }
                else
                {

                    // An entry that is read with no comments, or read with comments but none new,
                    // lands in the 20 band. An unread entry, or one with new comments, lands in
                    // the 30 band. For example, an unread task (index 5) gives 35.
                    if (Read && CommentsCount==0)
                    {
                        result = 20 + index;
                    }
                    else if (!Read || NewCommentsCount>0)
                    {
                        result = 30 + index;

                    }
                    else
                    {
                        result = 20 + index;
                    }

                    // Only the 20 band is shifted, and 27 (a read notification) is left alone so
                    // it keeps matching GetContentIconID(NotificationClass). LastReplied takes
                    // priority over LastSent. A read email without attachments and no comments
                    // gives 20, which becomes 220 if replied, 320 if only sent, and 120 otherwise.
                    if (result != 27 &&
                        result < 30)
                    {
                        if (LastReplied)
                            result += 200;
                        else if (LastSent)
                            result += 300;
                        else
                            result += 100;
                    }

                }

            }


            return result;
        }


        /// <summary>
        /// Returns 10703 for starred content and 0 for unstarred content, the same values
        /// GetTagImportanceID uses for tags.
        /// </summary>
        public int GetContentImportanceIconID(IContent Item)
        {
            if (Item.Starred)
            {
                return 10703;
            }
            else
                return 0;
        }

        /// <summary>
        /// The sender ID and attachment flag come from the mail object and feed the same logic
        /// GetContentID uses for email rows.
        /// </summary>
        public int GetContentIconID(EmailClass Mail)
        {
            return GetEmailIconID
                (Mail.HasAttachments, Mail.SenderID);
        }


        public int GetEmailIconID(bool HasAttachments,long senderid)
        {
            
            // Whether the message counts as sent depends only on the sender matching the current
            // user ID. The attachment flag then picks the 66xxx codes over the 65xxx ones.
            if (senderid == RegistrationAssistant.Instance.MyUserID)
            {
                //Email sent
                if (HasAttachments)
                {
                    //Email sent with attachments
                    return 66205;
                }
                else
                {
                    //Email sent without attachments
                    return 65205;
                }
            }
            else
            {
                //Email recieved
                if (HasAttachments)
                {
                    //Email recieved with attachments
                    return 66204;
                }
                else
                {
                    //Email recieved without attachments
                    return 65204;
                }
            }
        }
        /// <summary>
        /// Fixed codes. GetTaskIconID, GetContentID and the meeting overload return several of
        /// these directly, so changing a value here changes what those methods return.
        /// </summary>
        public int IconMeetingsID
        {
            get { return 71200; }
        }
        public int IconTasksAssignedID
        {
            get { return 73205; }
        }
        public int IconTasksRequestedID
        {
            get { return 73204; }
        }
        public int IconTasksID
        {
            get { return 73200; }
        }
        public int IconDocumentID
        {
            get { return 992; }
        }
        public int IconNotificationID
        {
            get { return 996; }
        }
        public int IconBusinessEventID
        {
            get { return 997; }
        }
        /// <summary>
        /// These values equal what GetDocumentIconID returns for "http", "tube" and image
        /// extensions, so both routes give the same codes for links, videos and pictures.
        /// </summary>
        public int IconLinksID
        {
            get { return 51200; }
        }
        public int IconVideosID
        {
            get { return 52200; }
        }
        public int IconPicturesID
        {
            get { return 57200; }
        }
        public int IconEmailRecievedID
        {
            get { return 65205; }
        }
        public int IconEmailSentID
        {
            get { return 65204; }
        }
        public int IconSentID
        {
            get { return 998; }
        }
        public int IconCompletedID
        {
            get { return 999; }
        }
        public int IconStarredID
        {
            get { return 995; }
        }
        public int IconUntaggedID
        {
            get { return 993; }
        }
        public int IconUpcomingID
        {
            get { return 994; }
        }

        /// <summary>
        /// Object types not listed, such as Folders, fall through with res still 0.
        /// </summary>
        public int GetContentID(System.Data.DataRow ContentRow)
        {
            int res = 0;

            // This is an unboxing cast, so the objectid column must hold a boxed long. An int or
            // DBNull value throws InvalidCastException.
            long objectID = (long)ContentRow["objectid"];
            switch (objectID)
            {
                case (long)SystemObjects.Notifications: res = 0; break;
                // Path.GetExtension keeps the leading dot, for example "report.docx" gives
                // ".docx", and GetDocumentIconID strips that dot before matching. A name with no
                // extension falls back to 55200.
                case (long)SystemObjects.Documents: res = GetDocumentIconID(Path.GetExtension(ContentRow.ExtractString("name"))); break;
                case (long)SystemObjects.Links: res = GetDocumentIconID(Path.GetExtension(ContentRow.ExtractString("name"))); break;
                case (long)SystemObjects.Videos: res = GetDocumentIconID(Path.GetExtension(ContentRow.ExtractString("name"))); break;
                case (long)SystemObjects.Picture: res = GetDocumentIconID(Path.GetExtension(ContentRow.ExtractString("name"))); break;
                case (long)SystemObjects.Emails:
                    res = GetEmailIconID(ContentRow.ExtractBoolean("hasattachments"), ContentRow.ExtractInt64("sender")); break;
                case (long)SystemObjects.Tasks:
                    long sender = ContentRow.ExtractInt64("sender");
                    res = GetTaskIconID(sender);
                    break;
                // Contact rows always get 43200, unlike the ContactClass overload, which also
                // distinguishes non-members.
                case (long)SystemObjects.Contacts: res = 43200; break;// Contact
                case (long)SystemObjects.Meetings:
                    res = this.IconMeetingsID; break;
            }

            return res;
        }

        /// <summary>
        /// Instance is the only object the class creates, so this is the same as calling
        /// GetTaskIconID on this.
        /// </summary>
        public int GetContentIconID(TaskClass Task)
        {
            return Instance.GetTaskIconID(Task.SenderID);
        }

        public int GetTaskIconID(long Sender)
        {
            // When the current user is the sender the result is IconTasksRequestedID (73204);
            // otherwise it is IconTasksAssignedID (73205).
            if (Sender == RegistrationAssistant.Instance.MyUserID)
            {
                return IconTasksRequestedID;
            }
            else
            {
                return IconTasksAssignedID;
            }

        }

        public int GetContentIconID(MeetingClass Meeting)
        {
            return IconMeetingsID;
        }

        public int GetContentIconID(BaseDocumentClass Document)
        {
            int res = 0;

            // Links and videos pass the made-up extensions "http" and "tube", so they map to 51200
            // and 52200 whatever their stored extension is. All other documents use
            // Document.Extension.
            if (Document.ObjectID == (long)SystemObjects.Links)
                res = GetDocumentIconID("http");
            else
                if (Document.ObjectID == (long)SystemObjects.Videos)
                    res = GetDocumentIconID("tube");
                else
                    res = GetDocumentIconID(Document.Extension);

            return res;
        }
        public int GetDocumentIconID(string Extension)
        {
            int ImageIndex = 55200;
            // Null or empty input returns the same 55200 as the default case.
            if (string.IsNullOrEmpty(Extension)) return ImageIndex;

            string Ex = string.Empty;
            // The dot is assumed to be first, and only 4- and 5-character dotted inputs are
            // trimmed: ".pdf" becomes "pdf" and ".docx" becomes "docx". Input of any other length
            // is matched as-is, so a bare "pdf" also works, but ".js" keeps its dot and gets the
            // default.
            if (Extension.Contains(".") && Extension.Length == 4)
            {
                Ex = Extension.Substring(1, 3);
            }
            else if ((Extension.Contains(".")) && (Extension.Length == 5))
            {
                Ex = Extension.Substring(1, 4);
            }
            else { Ex = Extension; }

            // Lower-casing makes matching case-insensitive, so ".PDF" maps to 56200 just like
            // ".pdf".
            Ex = Ex.ToLower();
            switch (Ex)
            {
                case "doc":
                case "docx":
                    ImageIndex = 61200;
                    break;

                case "zip":
                case "rar":
                    ImageIndex = 62200;
                    break;

                case "xls":
                case "xlsx":
                case "xlsm":
                    ImageIndex = 50200;
                    break;

                case "pdf":
                    ImageIndex = 56200;
                    break;

                case "http":
                case "asp":
                case "aspx":
                case "htm":
                case "html":
                case "swf":
                    ImageIndex = 51200;
                    break;

                case "mpg":
                case "avi":
                case "mpeg":
                case "tube":
                    ImageIndex = 52200;
                    break;

                case "msp":
                case "mpp":
                    ImageIndex = 53200;
                    break;

                case "mp3":
                    ImageIndex = 54200;
                    break;

                case "jpg":
                case "png":
                case "bmp":
                case "gif":
                    ImageIndex = 57200;
                    break;

                case "ppt":
                case "pptx":
                case "pps":
                    ImageIndex = 58200;
                    break;

                case "txt":
                    ImageIndex = 59200;
                    break;

                case "vsd":
                    ImageIndex = 60200;
                    break;

                default:
                    ImageIndex = 55200;
                    break;

            }
            return ImageIndex;
        }

        /// <summary>
        /// Members get 43200, the same code GetContentID gives every contact row; non-members get
        /// 43202.
        /// </summary>
        public int GetContentIconID(ContactClass Contact)
        {
            if(Contact.IsMember)
                return 43200; //Contact user
            return  43202;//Contact
        }

        public int GetTagIconID(ITag Tag)
        {
            // A null tag returns 0 rather than throwing, unlike the other tag and content methods,
            // which dereference their argument directly.
            if (Tag == null)
            {
                return 0;
            }

            // Folders get 1777, object ID 3346 reuses the requested-task code 73204, and every
            // other tag gets 96.
            if (Tag.ObjectID == (long)SystemObjects.Folders)
            {
                return 1777;
            }
            else if (Tag.ObjectID == 3346L)
            {
                return IconTasksRequestedID;
            }
            else
            {
                return 96;
            }
        }

        internal int GetContentIconID(NotificationClass notificationClass)
        {
            // These match GetWallIcon for Notifications (index 7): 20 + 7 = 27 when read and 30 +
            // 7 = 37 when unread.
            if (notificationClass.Read)
            {
                return 27;
            }
            else
            {
                return 37;
            }
        }

        /// <summary>
        /// Comments always get 0, the same value GetContentID returns for types without an icon.
        /// </summary>
        internal int GetContentIconID(CommentClass commentClass)
        {
            return 0;
        }
    }
}
