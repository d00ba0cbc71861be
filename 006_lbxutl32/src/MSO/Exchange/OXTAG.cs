/*
 * Gathers fixed MAPI and Outlook values used when items are built: class GUIDs, content-class and
 * message-class strings, editor format numbers, property set and interface GUIDs as byte arrays,
 * and property tags. Each tag is made by PSETID.PROP_TAG from a PT type and a PIDTAG id. All of
 * these are static readonly fields set once when the type is initialized, so every caller shares
 * them. The pSup property and the lpguid helper sit beside them.
 */
using System;
using System.Collections.Generic;

using veltatra;
using veltatra.MAPI;
namespace lbxutl32.MSO.Exchange 
{
  


	public static class OXTAG
	{
		#region SOME CONSTANT & READ ONLY VARIABLES & VALUES

		public static readonly Guid CLSID_OlkMail = new Guid("ED475418-B0D6-11D2-8C3B-00104B2A6676");
		public static readonly Guid CLSID_OlkIMAP4Account = new Guid("ED475412-B0D6-11D2-8C3B-00104B2A6676");
		/// <summary>
		/// Content-class strings in urn form, one each for mail, task and calendar message content.
		/// </summary>
		public static readonly String IID_CONTENTID_IPMNOTE = "urn:content-classes:message";
		public static readonly String IID_CONTENTID_IPMTASK = "urn:content-classes:task";
		public static readonly String IID_CONTENTID_IPMTREQ = "urn:content-classes:calendarmessage";

		/// <summary>
		/// Message class strings for a note, a task and a task request, matching the three content
		/// classes above in the same order.
		/// </summary>
		public static readonly String IID_IPM_NOTE = "IPM.Note";
		public static readonly String IID_IPM_TASK = "IPM.Task";
		public static readonly String IID_IPM_TREQ = "IPM.TaskRequest";

		/// <summary>
		/// Editor format values 1 to 3 for plain text, HTML and RTF, in that order.
		/// </summary>
		public static readonly int EDITOR_FORMAT_PLAINTEXT = 1;
		public static readonly int EDITOR_FORMAT_HTML = 2;
		public static readonly int EDITOR_FORMAT_RTF = 3;

		public static readonly int MODRECIP_ADD = 2;

		/// <summary>
		/// The GUIDs are converted to byte arrays once here. readonly stops reassignment but not
		/// changes to elements, so callers must not modify these shared arrays.
		/// </summary>
		public static readonly byte[] PS_INTERNET_HEADERS = PSETID._PS_INTERNET_HEADERS.ToByteArray();
		public static readonly byte[] PS_IPMTASK_HEADERS = PSETID._PSETID_Task.ToByteArray();
		public static readonly byte[] PS_IPMCOMON_HEADERS = PSETID._PSETID_Common.ToByteArray();
		public static readonly byte[] IID_ISTREAM = IIDLIB.IID_IStream.ToByteArray();
		public static readonly byte[] IID_IMSSAGE = IIDLIB.IID_IMessage.ToByteArray();
		public static readonly byte[] IID_IATTACH = IIDLIB.IID_IAttach.ToByteArray();

		
		public static readonly UInt32 STGM_ACCESS_READWRITE = 18;
		/// <summary>
		/// Each tag combines a PT value type with a PIDTAG id through PSETID.PROP_TAG. Changing the
		/// PT changes the tag even when the id stays the same.
		/// </summary>
		public static readonly UInt32 PR_BODY_W = PSETID.PROP_TAG(PT.Unicode, PIDTAG.PR_BODY);// 0x1000001F;
		public static readonly UInt32 PR_HTML = PSETID.PROP_TAG(PT.Binary, PIDTAG.PR_HTML); //0x10130102
		public static readonly UInt32 PR_RTF_IN_SYNC = PSETID.PROP_TAG(PT.Boolean, PIDTAG.PR_RTF_IN_SYNC);//0x0E1F000B
		public static readonly UInt32 PR_INTERNET_CPID = PSETID.PROP_TAG(PT.Long, PIDTAG.PR_INTERNET_CPID);//0x3FDE0003
		public static readonly UInt32 PR_MESSAGE_CODEPAGE = PSETID.PROP_TAG(PT.Long, PIDTAG.PR_MESSAGE_CODEPAGE);//0x3FFD0003
		public static readonly UInt32 PR_MESSAGE_LOCALE_ID = PSETID.PROP_TAG(PT.Long, PIDTAG.PR_MESSAGE_LOCALE_ID);//0x3FF10003
		public static readonly UInt32 PR_MESSAGE_EDITOR_FORMAT = PSETID.PROP_TAG(PT.Long, PIDTAG.PR_MESSAGE_EDITOR_FORMAT);//0x59090003
		public static readonly UInt32 PR_ICON_INDEX = PSETID.PROP_TAG(PT.Long, PIDTAG.PR_ICON_INDEX);
		public static readonly UInt32 PR_SENTMAIL_ENTRYID = PSETID.PROP_TAG(PT.Binary, PIDTAG.PR_SENTMAIL_ENTRYID); //0x0E0A0102	
		public static readonly UInt32 PR_MESSAGE_CLASS_A = PSETID.PROP_TAG(PT.String,PIDTAG.PR_MESSAGE_CLASS_A);//0x001A001E	PR_MESSAGE_CLASS_A
		public static readonly UInt32 PR_SUBJECT_W = PSETID.PROP_TAG(PT.Unicode, PIDTAG.PR_SUBJECT);//0x0037001F
		public static readonly UInt32 PR_ENTRYID = PSETID.PROP_TAG(PT.Binary, PIDTAG.PR_ENTRYID);// 0x0FFF0102
		public static readonly UInt32 PR_DELETE_AFTER_SUBMIT = PSETID.PROP_TAG(PT.Boolean, PIDTAG.PR_DELETE_AFTER_SUBMIT);//0x0E01000B	PR_DELETE_AFTER_SUBMIT
		public static readonly UInt32 PR_IPM_SENTMAIL_ENTRYID = PSETID.PROP_TAG(PT.Binary,PIDTAG.PR_IPM_SENTMAIL_ENTRYID);//0x35E40102	PR_IPM_SENTMAIL_ENTRYID
		public static readonly UInt32 PR_IPM_OUTBOX_ENTRYID = PSETID.PROP_TAG(PT.Binary,PIDTAG.PR_IPM_OUTBOX_ENTRYID);//0x35E20102	PR_IPM_OUTBOX_ENTRYID
		public static readonly UInt32 PR_IPM_DRAFTS_ENTRYID = PSETID.PROP_TAG(PT.Binary,PIDTAG.PR_IPM_DRAFTS_ENTRYID);//0x36D70102 PR_IPM_DRAFTS_ENTRYID
		public static readonly UInt32 PR_IPM_TASK_ENTRYID = PSETID.PROP_TAG(PT.Binary,PIDTAG.PR_IPM_TASK_ENTRYID);//0x36D40102 PR_IPM_TASK_ENTRYID
		public static readonly UInt32 PR_ATTACH_DATA_OBJ = PSETID.PROP_TAG(PT.Object,PIDTAG.PR_ATTACH_DATA_OBJ);//0x3701000D	PR_ATTACH_DATA_OBJ
		public static readonly UInt32 PR_ATTACH_DATA_BIN = PSETID.PROP_TAG(PT.Binary,PIDTAG.PR_ATTACH_DATA_BIN);//0x37010102	PR_ATTACH_DATA_BIN
		public static readonly UInt32 PR_ATTACH_METHOD = PSETID.PROP_TAG(PT.Long, PIDTAG.PR_ATTACH_METHOD);//0x37050003	PR_ATTACH_METHOD
		public static readonly UInt32 PR_ATTACHMENT_HIDDEN = PSETID.PROP_TAG(PT.Boolean,PIDTAG.PR_ATTACHMENT_HIDDEN);//0x7FFE000B	PR_ATTACHMENT_HIDDEN
		public static readonly UInt32 PR_RENDERING_POSITION = PSETID.PROP_TAG(PT.Long,PIDTAG.PR_RENDERING_POSITION);//0x370B0003	PR_RENDERING_POSITION
		public static readonly UInt32 PR_ORDINAL_MOST = PSETID.PROP_TAG(PT.Long,PIDTAG.PR_ORDINAL_MOST);//0x36E20003	PR_ORDINAL_MOST		
		/// <summary>
		/// Plain string names, kept beside the numeric tags, for content type, content class and
		/// transfer encoding.
		/// </summary>
		public static readonly String PidNameContentType = "content-type";
		public static readonly String PidNameContentClass = "content-class";
		public static readonly String PidNameContentTransfer = "content-transfer-encoding";

		/// <summary>
		/// Holds 18 boxed ints, stored as object rather than int.
		/// </summary>
		public static readonly Object[] TR_CR_IID = new Object[] 
    { 
      33052, 
      33026, 
      33025, 
      33051, 
      33049, 
      33068, 
      33065, 
      33066, 
      33043, 
      33059, 
      33050, 
      33045, 
      33058, 
      33061, 
      33042, 
      33055, 
      33062, 
      33029
    };
		/// <summary>
		/// Holds 18 entries, the same count as TR_CR_IID. If the two arrays are read index by
		/// index, they must be changed together and keep the same order.
		/// </summary>
		public static readonly PT[] TR_CR_PT = new PT[] 
    { 
      PT.Boolean, 
      PT.Double, 
      PT.Long, 
      PT.Boolean, 
      PT.Boolean, 
      PT.Boolean, 
      PT.Long, 
      PT.Long, 
      PT.Long, 
      PT.Long, 
      PT.Long, 
      PT.SysTime, 
      PT.Unicode, 
      PT.Unicode, 
      PT.Long, 
      PT.Unicode, 
      PT.Boolean, 
      PT.SysTime
    };



		
		
		#endregion READ ONLY VARIABLES

		/// <summary>
		/// Reads MAPISUPPORT.Session.Support on every access and caches nothing, so it follows
		/// whichever session is current.
		/// </summary>
		public static IMAPISupport pSup
		{
			get
			{
				return MAPISUPPORT.Session.Support;
			}
		  
		}
	
		/// <summary>
		/// Returns n references to the same byte array, not copies; for example, n = 3 gives {bt,
		/// bt, bt}. An n of 0 gives an empty array, and a negative n makes the List constructor
		/// throw ArgumentOutOfRangeException.
		/// </summary>
		public static Object[] lpguid(Byte[] bt, int n)
		{
			List<Object> lout = new List<Object>(n);
			for (Int32 i = 0; i < n; i++) lout.Add(bt);
			return lout.ToArray();
		}

  }
}
