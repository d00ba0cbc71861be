/*
 * Maps the program's item kinds to database table names and to numeric system object ids, and maps
 * Outlook object classes, MAPI object types and message-class strings back to those kinds. The
 * mappings are not all inverses: GetObjectId gives appointments and tasks their own ids, but
 * GetObjType(long) turns every id except the folder, contact and document ids into email.
 * Unrecognized input in each lookup falls to a default, usually email or the content-items table,
 * instead of failing.
 */
using System;
using System.Collections.Generic;
using veltatra.Office.Outlook;
using veltatra.MAPI;

using lbxutl32.MSO;
using QuariVia.Assistants;

namespace lbxutl32.Db
{
	public static class sysinfo
	{
		/// <summary>
		/// Format pattern for a bracketed column compared with a value; for example,
		/// string.Format(SQL_MSOREF, "Id", 5) gives [Id]=5.
		/// </summary>
		public const string SQL_MSOREF = "[{0}]={1}";

		public const string DB_TABLE_CONTENT_ITEMS = "ContentItems";
		public const string DB_TABLE_DOCUMENTS = "Documents";
		public const string DB_TABLE_PEOPLE = "People";
		public const string DB_TABLE_LINKS = "Links";
		public const string DB_TABLE_TAGS = "Tags";
		public const string DB_TABLE_SPACE = "CollaborationSpaces";
		public const string DB_TABLE_TYPES = "TagsTypes";

		public static readonly IList<long> SysobjectIds = new List<long>(9) { (long)SystemObjects.TasksWorkspaces, (long)SystemObjects.DocumentsWorkspaces, (long)SystemObjects.MeetingsWorkspaces, (long)SystemObjects.Folders, (long)SystemObjects.Contacts, (long)SystemObjects.Documents , (long)SystemObjects.Tasks, (long)SystemObjects.Meetings, (long)SystemObjects.EMails};

		public const string	MCLS_APPOINTMENT = "Appointment",
							MCLS_MEETING = "Meeting",
							MCLS_TASK = "Task",
							MCLS_NOTE = "Note",
							MCLS_MESSAGE = "Message",
							MCLS_DSTLST = "DistList",
							MCLS_CONTACT = "Contact",
							MCLS_RSS = "Rss";

		/// <summary>
		/// Recipients, attachments, links and tag types each have their own table. Distribution
		/// lists and folders share the tags table, and every other kind goes to the content-items
		/// table.
		/// </summary>
		public static string GetTable(objtype T)
		{
			switch (T)
			{
				case objtype.recipient: return DB_TABLE_PEOPLE;
				case objtype.attachment: return DB_TABLE_DOCUMENTS;
				case objtype.dstlst: return DB_TABLE_TAGS;
				case objtype.folder: return DB_TABLE_TAGS;
				case objtype.link: return DB_TABLE_LINKS;
				case objtype.tagtype: return DB_TABLE_TYPES;
				default: return DB_TABLE_CONTENT_ITEMS;
			}
		}

		public static long GetObjectId(objtype T)
		{
			switch (T)
			{
				case objtype.appointment: return (long)SystemObjects.Meetings;
				case objtype.recipient: return (long)SystemObjects.Contacts;
				case objtype.task: return (long)SystemObjects.Tasks;
				case objtype.attachment: return (long)SystemObjects.Documents;
				// Folders use the fixed id 3000 instead of a SystemObjects value. GetObjType(long)
				// checks the same number to map it back.
				case objtype.folder: return 3000;
				default: return (long)SystemObjects.EMails;
			}
		}

		public static objtype GetObjType(long ObjectId)
		{
			if (ObjectId == 3000)
				return objtype.folder;
			else if (ObjectId == (long)SystemObjects.Contacts)
				return objtype.recipient;
			else if (ObjectId == (long)SystemObjects.Documents)
				return objtype.attachment;
			return objtype.email;
		} 

		/// <summary>
		/// Runs case-insensitive substring tests in a fixed order, so the first match wins. A class
		/// containing both Meeting and Task is an appointment, and IPM.TaskRequest is a task. Null,
		/// empty and strings matching none of the four tests give email, including strings that
		/// contain only Note, Message or Rss.
		/// </summary>
		public static objtype GetObjType(string z)
		{
			StringComparison CaseInsensitive = StringComparison.InvariantCultureIgnoreCase;
			if (!string.IsNullOrEmpty(z))
			{
				if (z.IndexOf(MCLS_APPOINTMENT, CaseInsensitive) >= 0 || z.IndexOf(MCLS_MEETING, CaseInsensitive) >= 0)
					return objtype.appointment;
				if (z.IndexOf(MCLS_TASK, CaseInsensitive) >= 0)
					return objtype.task;
				if (z.IndexOf(MCLS_DSTLST, CaseInsensitive) >= 0)
					return objtype.dstlst;
				if (z.IndexOf(MCLS_CONTACT, CaseInsensitive) >= 0)
					return objtype.recipient;
			}
			return objtype.email;
		}

		public static objtype GetObjType(OlObjectClass T)
		{
			switch (T)
			{
				case OlObjectClass.olFolder:	return objtype.folder;
				case OlObjectClass.olRecipient:	return objtype.recipient;
				case OlObjectClass.olContact:	return objtype.recipient;
				case OlObjectClass.olDistributionList:	return objtype.dstlst;
				case OlObjectClass.olAppointment:
				case OlObjectClass.olMeetingRequest:
				case OlObjectClass.olMeetingCancellation:
				case OlObjectClass.olMeetingResponseNegative:
				case OlObjectClass.olMeetingResponsePositive:
				case OlObjectClass.olMeetingResponseTentative:		return objtype.appointment;
				case OlObjectClass.olTask:
				case OlObjectClass.olTaskRequest:
				case OlObjectClass.olTaskRequestUpdate:
				case OlObjectClass.olTaskRequestAccept: 
				case OlObjectClass.olTaskRequestDecline:	return objtype.task;
				case OlObjectClass.olMail:
				case OlObjectClass.olDocument:
				case OlObjectClass.olJournal:
				case OlObjectClass.olPost:
				case OlObjectClass.olReport:
				case OlObjectClass.olRemote:		return objtype.email;
				// Notes map to the error kind, unlike the other listed classes. Classes not listed
				// fall through to email.
				case OlObjectClass.olNote:	return objtype.error;
			}
			return objtype.email;
		}

		public static objtype GetObjType(MAPI_OBJTYPE T)
		{
			switch (T)
			{
				case MAPI_OBJTYPE.MAPI_MESSAGE:	return objtype.email;
				case MAPI_OBJTYPE.MAPI_DISTLIST:	return objtype.dstlst;
				case MAPI_OBJTYPE.MAPI_FOLDER:	return objtype.folder;
				case MAPI_OBJTYPE.MAPI_MAILUSER:	return objtype.recipient;
				case MAPI_OBJTYPE.MAPI_ATTACH:	return objtype.attachment;
			}
			return objtype.email;
		}

		/// <summary>
		/// Null gives the error kind. When the wrapped Outlook item exists, its object class
		/// decides; otherwise the string overload parses the MAPI message-class string.
		/// </summary>
		public static objtype GetObjType(CMessage obj)
		{
			if(null==obj)
				return objtype.error;
			if(null!=obj.Item)
				return GetObjType(obj.Item.ObjectClass);
			return GetObjType(obj.PR_MessageClass);
		}

		/// <summary>
		/// Inverse of the MAPI overload of GetObjType for the four non-message kinds, so recipient
		/// to MAPI_MAILUSER and back round-trips. Every other kind, including appointment and task,
		/// becomes MAPI_MESSAGE.
		/// </summary>
		public static MAPI_OBJTYPE Sys2Hub(objtype T)
		{
			switch (T)
			{
				case objtype.recipient:		return MAPI_OBJTYPE.MAPI_MAILUSER;
				case objtype.dstlst:		return MAPI_OBJTYPE.MAPI_DISTLIST;
				case objtype.attachment:	return MAPI_OBJTYPE.MAPI_ATTACH;
				case objtype.folder:		return MAPI_OBJTYPE.MAPI_FOLDER;
			}
			return MAPI_OBJTYPE.MAPI_MESSAGE;
		}

	}
}
