    /// <summary>
    /// String helpers for keyword menus, plus a body reader that swaps inline-image references for
    /// files on disk. GetMenuKey and Compress build brace-wrapped keys from a path and menu name,
    /// and CompareState accepts four fixed three-letter state codes. ReadProperty reads an item's
    /// body. For each attachment with a content ID that the body refers to as "cid:" plus that ID,
    /// it saves the attachment and replaces the reference with the saved path. Every attachment
    /// object is released and disposed once it has been looked at.
    /// </summary>
    internal sealed class KWKeyword
    {
        /// <summary>
        /// For example isItem true with path A/B gives "{KWKMenuItem:A/B}", and false gives
        /// "{KWKMenuFolder:A/B}"; the doubled braces in the format come out as single ones.
        /// </summary>
        public static string GetMenuKey(bool isItem, string path)
        {
            string format = "{{KWKMenu" + (isItem ? "Item" : "Folder") + ":{0}}}";
            return string.Format(format, path);
        }

        /// <summary>
        /// For example path "A" and menu "B" give "{KWKMenu:A:B}".
        /// </summary>
        public static string Compress(string path, string menu)
        {
            return string.Format("{{KWKMenu:{0}:{1}}}", path, menu);
        }

        public static bool CompareState(string input)
        {
            // Case-sensitive exact match: "ACT", "DUE", "PRO" and "NON" return true, while "act"
            // or null return false.
            if (input == "ACT" || input == "DUE" || input == "PRO")
            {
                return true;
            }
            return input == "NON";
        }

        /// <summary>
        /// Returns the body as read, with each "cid:&lt;id&gt;" reference whose attachment was
        /// saved replaced by the saved file path; attachments are walked only when the body read
        /// succeeds.
        /// </summary>
        public static object ReadProperty(veltatra.MAPI.IMAPIOBJECT ptr)
        {
            uint[] tags;
            object body;
            if (veltatra.CCOM.SUCCEEDED(veltatra.MAPI.MAPISUPPORT.Session.Support.ReadBody(ptr, true, out body)))
            {
                using (System.Collections.Generic.IEnumerator<veltatra.MAPI.MAPIOBJECT> enumerator = veltatra.MAPI.MAPISUPPORT.Session.GetAttachments(ptr).GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        if (enumerator.Current != null)
                        {
                            veltatra.MAPI.MAPIOBJECT attachment = enumerator.Current;
                            tags = new uint[]
                            {
                                veltatra.MAPI.PSETID.PR_ATTACH_CONTENTID
                            };
                            object value = attachment.GetProps(tags)[0];
                            if (value is string)
                            {
                                string contentId = (string)value;
                                if (!string.IsNullOrEmpty(contentId))
                                {
                                    string reference;
                                    string savedPath;
                                    // The reference counts only when found after position 0. The
                                    // attachment is saved only when it does, and Replace then
                                    // changes every occurrence of that reference.
                                    if (((string)body).IndexOf(reference = string.Format("cid:{0}", contentId), System.StringComparison.Ordinal) > 0 && veltatra.MAPI.MAPISUPPORT.Session.SaveAttach(enumerator.Current, true, out savedPath))
                                    {
                                        body = ((string)body).Replace(reference, savedPath);
                                    }
                                }
                            }
                        }
                        // Runs for every non-null attachment, matched or not, so each one is
                        // released and disposed before the next.
                        if (enumerator.Current != null)
                        {
                            enumerator.Current.Release();
                            enumerator.Current.Dispose();
                        }
                    }
                }
            }
            return body;
        }
    }
