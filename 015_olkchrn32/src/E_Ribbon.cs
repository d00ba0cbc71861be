using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using veltatra;
using veltatra.Interop.Office;

namespace olkchrn32
{
    /// <summary>
    /// Static readonly fields are initialized in textual order when Utils is first used, so dspdata
    /// is still null while the XML fields load, and nothing called from those initializers may
    /// touch the cache.
    /// </summary>
    [ComVisible(false)]
    static class Utils
    {
        /// <summary>
        /// A missing XML resource makes GetManifestResourceStream return null, which then fails
        /// inside the StreamReader and surfaces as a type initialization error on first use of
        /// Utils.
        /// </summary>
        public static readonly string UI14 = getXML(true, string.Empty);
        public static readonly string UI_IPM = getXML(false, "IPM");
        public static readonly string UI_IPMMessage = getXML(false, "IPM_Message");
        /// <summary>
        /// Both the meeting and task layouts come from the same IPM_Item.xml, and string.Replace
        /// swaps every case-sensitive "ITEM" for the tab id of each layout.
        /// </summary>
        public static readonly string UI_IPMMeeting = getXML(false, "IPM_Item").Replace("ITEM", "TabAppointment");
        public static readonly string UI_IPMTask = getXML(false, "IPM_Item").Replace("ITEM", "TabTask");

        /// <summary>
        /// Loads the image once per file name and then serves the cached IPictureDisp. The key
        /// ignores f11, so whichever folder is used first for a name is the one cached.
        /// </summary>
        public static object getImage(string ID, bool f11)
        {
            if (!dspdata.ContainsKey(ID)) dspdata.Add(ID, getResIdToPictureDisp(ID, f11));
            return dspdata[ID];
        }

        /// <summary>
        /// Simple name of the running assembly, which prefixes every resource name.
        /// </summary>
        private static string getName
        {
            get
            {
                return Assembly
                        .GetExecutingAssembly()
                        .GetName()
                        .Name;
            }
        }

        /// <summary>
        /// For example, ID "IMG_HELP.png" with fv11 true gives
        /// "&lt;name&gt;._Resources.face.IMG_HELP.png", while false gives
        /// "..._Resources.rbn.IMG_HELP.png".
        /// </summary>
        private static string getResId(string ID, bool fv11)
        {
            string path = "_Resources." + (fv11 ? "face" : "rbn");
            return string.Format("{0}.{1}.{2}", getName, path, ID);
        }

        /// <summary>
        /// With frame true the ID is ignored and the file is "&lt;name&gt;.ui14.xml". Otherwise the
        /// ID is the folder part, so "IPM" gives "&lt;name&gt;.IPM.xml".
        /// </summary>
        private static string getXML(bool frame, string ID)
        {
            using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(string.Format("{0}.{1}.{2}", getName, frame ? "ui14" : ID, "xml")))
                using (StreamReader rdr = new StreamReader(s))
                    return rdr.ReadToEnd();
        }

        private static IPictureDisp getResIdToPictureDisp(string ID, bool fv11)
        {
            // The stream and the Image are disposed as soon as picdsp.ImageToPictureDisp returns,
            // so only the converted picture is kept in the cache.
            using (Stream s = Assembly.GetExecutingAssembly().GetManifestResourceStream(getResId(ID, fv11)))
            using (Image i = Image.FromStream(s))
                return (IPictureDisp)picdsp.ImageToPictureDisp(i);
        }

        /// <summary>
        /// Returns true for every ID.
        /// </summary>
        private static bool IsV11(string ID)
        {
            return true;
        }

        /// <summary>
        /// Hands each cached picture to CCOM.ReleaseComObj and then empties the cache, so a later
        /// getImage loads the image from the resources again.
        /// </summary>
        public static void Release()
        {
            var e = dspdata.GetEnumerator();
            while (e.MoveNext()) CCOM.ReleaseComObj(e.Current.Value);
            dspdata.Clear();
        }
        
        /// <summary>
        /// Keys compare without case, so "img_help.png" and "IMG_HELP.png" share one entry.
        /// </summary>
        private static readonly Dictionary<string, IPictureDisp> dspdata = new Dictionary<string, IPictureDisp>(StringComparer.InvariantCultureIgnoreCase);
    }

    /// <summary>
    /// Command ids used by the command-bar layouts. Some values differ from the constant names, for
    /// example MELDEVO_BAR11 maps to "MELDEVO_BARV11".
    /// </summary>
    [ComVisible(false)]
    static class IDI_CMDID
    {
        /// <summary>
        /// The bar id's value differs from its constant name.
        /// </summary>
        public const string IDB_BAR11 = "olkchrnbar";

        public const string IDM_LIVEBOX11 = "IDM_LIVEBOX11";

        public const string MELDEVO_LOCK = "MELDEVO_LOCK";

        public const string MELDEVO_TAGBAR = "MELDEVO_TAGBAR";

        public const string MELDEVO_FLTRBAR = "MELDEVO_FLTRBAR";

        public const string MELDEVO_ACTIVATE = "MELDEVO_ACTIVATE";

        public const string MELDEVO_BAR11 = "MELDEVO_BARV11";

        public const string MELDEVO_SNKCLB = "MELDEVO_SNKCLB";

        public const string MELDEVO_MANAGE = "MELDEVO_MANAGE";

        public const string MELDEVO_INDEX = "MELDEVO_INDEX";

        public const string MELDEVO_ONLNWSPC = "MELDEVO_ONLNWSPC";

        public const string MELDEVO_EXIT = "MELDEVO_EXIT";

        public const string MELDEVO_HELP = "MELDEVO_HELP";

        public const string MELDEVO_VOD = "MELDEVO_VOD";

        public const string MELDEVO_INF = "MELDEVO_INF";

        public const string MELDEVO_CLEAR = "MELDEVO_CLEAR";

        public const string MELDEVO_TIP = "MELDEVO_TIP";

        public const string MELDEVO_LIKE = "MELDEVO_LIKE";

        public const string MELDEVO_DONE = "MELDEVO_DONE";

        public const string MELDEVO_WRKSPCESUGGEST = "MELDEVO_WRKSPCESUGGEST";

        public const string MELDEVO_CLBOPTIONS = "MELDEVO_CLBOPTIONS";

        public const string MELDEVO_ATTACH7 = "MELDEVO_ATTACH7";

        /// <summary>
        /// Another value that differs from its name: the constant MELDEVO_ATTACHEX holds
        /// "MELDEVO_ATTACH3EX".
        /// </summary>
        public const string MELDEVO_ATTACHEX = "MELDEVO_ATTACH3EX";

        public const string MELDEVO_TAGEX = "MELDEVO_TAGEX";

        public const string MELDEVO_MAKETAG = "MELDEVO_MAKETAG";

        public const string MELDEVO_TOPIC = "MELDEVO_TOPIC";
    }

    /// <summary>
    /// Captions for command-bar controls. In these captions an ampersand marks the following letter
    /// as the keyboard accelerator, as in "Add &amp;Document".
    /// </summary>
    [ComVisible(false)]
    static class IDI_TEXT
    {
        public const string IDM_LIVEBOX11 = "&Allavel";

        /// <summary>
        /// These two lock texts are identical to the literals that E_Toolbar14.GET_TEXT_LOCK
        /// returns.
        /// </summary>
        public const string MELDEVO_LOCKOFF = "Make Private";
        
        public const string MELDEVO_LOCKON = "Make Public";
        
        public const string MELDEVO_ACTIVATE = "Activate";

        public const string MELDEVO_BAR11OFF = "Show Allavel Bar";

        public const string MELDEVO_BAR11ON = "Hide Allavel Bar";

        public const string MELDEVO_SNKCLB = "Synchronize Collaboration";

        public const string MELDEVO_MANAGE = "Manage";

        public const string MELDEVO_INDEX = "Run Indexing";

        public const string MELDEVO_ONLNWSPC = "Online Allavel";

        public const string MELDEVO_EXIT = "Terminate";

        public const string MELDEVO_HELP = "Help";

        public const string MELDEVO_VOD = "Product Video";

        public const string MELDEVO_INF = "About";

        public const string MELDEVO_CLEAR = "Clear";

        public const string MELDEVO_ATTACH = "Add &Document";

        public const string MELDEVO_TAG = "Add to &Workspace";
    }

    /// <summary>
    /// Ribbon control and group ids. MELDEVO_TAG and MELDEVO_FILTER are among those that
    /// E_Toolbar14.FLAG_OBJECT_AVAILABILITY reports as unavailable by id.
    /// </summary>
    [ComVisible(false)]
    static class IDI_RBN
    {
        public const string TAB_LIVEBOX = "TAB_LIVEBOX";
        public const string GRP_EXP_NAVBAR = "GRP_EXP_NAVBAR";
        public const string GRP_EXP_ACTIONS = "GRP_EXP_ACTIONS";
        public const string GRP_EXP_OPTIONS = "GRP_EXP_OPTIONS";
        public const string IDM_TOOLS = "IDM_TOOLS";
        public const string IDM_MANAGE = "IDM_MANAGE";
        public const string IDM_INDEX = "IDM_INDEX";
        public const string MELDEVO_BAR = "MELDEVO_BAR";
        public const string MELDEVO_BAR_ON = "MELDEVO_BAR_ON";
        public const string MELDEVO_BAR_MIN = "MELDEVO_BAR_MIN";
        public const string MELDEVO_BAR_OFF = "MELDEVO_BAR_OFF";
        public const string MELDEVO_MIRROR = "MELDEVO_MIRROR";
        public const string MELDEVO_TAG = "MELDEVO_TAG";
        public const string MELDEVO_FILTER = "MELDEVO_FILTER";
    }

    /// <summary>
    /// Manifest resource file names. The IMG_ and MSK_ files are looked up under the face folder
    /// and the IMGL_ files under the rbn folder when loaded through E_Toolbar14.getImage.
    /// </summary>
    [ComVisible(false)]
    static class IDI_RESID
    {
        public const string IMG_LOCK_OFF = "IMG_LOCK_OFF.png";

        public const string IMG_LOCK_ON = "IMG_LOCK_ON.png";

        public const string IMG_ACTIVATE = "IMG_ACTIVATE.png";

        public const string IMG_SYNCLB = "IMG_SYNCLB.png";

        public const string IMG_OLK3INDEX = "IMG_OLK3INDEX.png";

        public const string IMG_GLOBE = "IMG_GLOBE.png";

        public const string IMG_TERMINATE = "IMG_TERMINATE.png";

        public const string IMG_HELP = "IMG_HELP.png";

        public const string IMG_VIDEO = "IMG_VIDEO.png";

        public const string IMG_DOC = "IMG_DOC.png";

        public const string IMG_TAG16 = "IMG_TAG16.png";

        public const string IMG_BLUE_CROSS = "IMG_BLUE_CROSS.png";

        public const string IMG_RED_CROSS = "IMG_RED_CROSS.png";

        public const string IMG_FILTER_OFF = "IMG_FILTER_OFF.png";

        public const string IMG_FILTER_ON = "IMG_FILTER_ON.png";

        public const string IMG_THUMB_OFF = "IMG_THUMB_OFF.png";

        public const string IMG_THUMB_ON = "IMG_THUMB_ON.png";

        public const string IMG_DONE_OFF = "IMG_DONE_OFF.png";

        public const string IMG_DONE_ON = "IMG_DONE_ON.png";

        public const string MSK_BOX = "MSK_BOX.png";

        /// <summary>
        /// The file name is spelled "MSK_SNCLB.png", which differs from the constant name.
        /// </summary>
        public const string MSK_SYNCLB = "MSK_SNCLB.png";

        public const string MSK_OLK3INDEX = "MSK_OLK3INDEX.png";

        public const string MSK_CIRCLE = "MSK_CIRCLE.png";

        public const string MSK_TERMINATE = "MSK_TERMINATE.png";

        public const string MSK_VIDEO = "MSK_VIDEO.png";

        public const string MSK_BLUE_CROSS = "MSK_BLUE_CROSS.png";

        public const string MSK_RED_CROSS = "MSK_RED_CROSS.png";

        public const string MSK_DONE = "MSK_DONE.png";

        public const string MSK_DOC = "MSK_DOC.png";

        public const string MSK_TAG16 = "MSK_TAG16.png";

        public const string IMG_EXIT14 = "IMG_EXIT14.png";

        public const string IMGL_2TAG = "IMGL_2TAG.png";

        public const string IMGL_ACTIVATE = "IMGL_ACTIVATE.png";

        public const string IMGL_ATTACH = "IMGL_ATTACH.png";

        public const string IMGL_BAR = "IMGL_BAR.png";

        public const string IMGL_INDEX = "IMGL_INDEX.png";

        public const string IMGL_LOGO = "IMGL_LOGO.png";

        public const string IMGL_MANAGE = "IMGL_MANAGE.png";

        public const string IMGL_TAG = "IMGL_TAG.png";

        public const string IMGL_TOOLS = "IMGL_TOOLS.png";

        public const string IMGL_TOPIC = "IMGL_TOPIC.png";
    }

    /// <summary>
    /// Control layouts for command bars, with one cspc attribute per member giving the control id,
    /// caption and face and mask images from the constants above.
    /// </summary>
    [ComVisible(false)]
    public enum inspector_11
    {
        /// <summary>
        /// Lock button with a face and caption pair for each state: FaceId1/Caption1 for the
        /// unlocked state and FaceId2 for the locked state, both with the box mask.
        /// </summary>
        [cspc(T = MsoControlType.msoControlButton, S = MsoButtonStyle.msoButtonIconAndCaption, ID = IDI_CMDID.MELDEVO_LOCK, Caption1 = IDI_TEXT.MELDEVO_LOCKOFF, FaceId1 = IDI_RESID.IMG_LOCK_OFF, FaceId2 = IDI_RESID.IMG_LOCK_ON, MaskId1 = IDI_RESID.MSK_BOX, MaskId2 = IDI_RESID.MSK_BOX)]
        mnuitm0,
        [cspc(UserControl = true, UserDrowDown = true, ID = IDI_CMDID.MELDEVO_TAGBAR, BeginGroup = true)]
        mnuitm1
    }

    /// <summary>
    /// Starts with the same two entries as inspector_11 and adds the filter drop-down and the clear
    /// button.
    /// </summary>
    [ComVisible(false)]
    public enum mnuexbar11
    {
        [cspc(T = MsoControlType.msoControlButton, S = MsoButtonStyle.msoButtonIconAndCaption, ID = IDI_CMDID.MELDEVO_LOCK, Caption1 = IDI_TEXT.MELDEVO_LOCKOFF, FaceId1 = IDI_RESID.IMG_LOCK_OFF, FaceId2 = IDI_RESID.IMG_LOCK_ON, MaskId1 = IDI_RESID.MSK_BOX, MaskId2 = IDI_RESID.MSK_BOX)]
        mnuitm0,
        [cspc(UserControl = true, UserDrowDown = true, ID = IDI_CMDID.MELDEVO_TAGBAR, BeginGroup = true)]
        mnuitm1,
        [cspc(UserControl = true, UserDrowDown = true, ID = IDI_CMDID.MELDEVO_FLTRBAR, BeginGroup = true)]
        mnuitm2,
        /// <summary>
        /// The clear button pairs blue-cross images in slot 1 with red-cross images in slot 2.
        /// </summary>
        [cspc(T = MsoControlType.msoControlButton, ID = IDI_CMDID.MELDEVO_CLEAR, Caption1 = IDI_TEXT.MELDEVO_CLEAR, FaceId1 = IDI_RESID.IMG_BLUE_CROSS, FaceId2 = IDI_RESID.IMG_RED_CROSS, MaskId1 = IDI_RESID.MSK_BLUE_CROSS, MaskId2 = IDI_RESID.MSK_RED_CROSS)]
        mnuitm3
    }

    /// <summary>
    /// Members are listed in the bar's order, and the BeginGroup entries start new groups at exit
    /// and at the about item.
    /// </summary>
    [ComVisible(false)]
    public enum activebar11
    {
        /// <summary>
        /// The only member in this enum without a cspc attribute.
        /// </summary>
        ITM_SRVR,
        [cspc(ID = IDI_CMDID.MELDEVO_MANAGE, Caption1 = IDI_TEXT.MELDEVO_MANAGE, T = MsoControlType.msoControlPopup, Width = 0, BeginGroup = false)]
        ITM_MANAGE,
        [cspc(ID = IDI_CMDID.MELDEVO_INDEX, Caption1 = IDI_TEXT.MELDEVO_INDEX, S = MsoButtonStyle.msoButtonIconAndCaption, FaceId1 = IDI_RESID.IMG_OLK3INDEX, MaskId1 = IDI_RESID.MSK_OLK3INDEX)]
        ITM_INDEX,
        [cspc(ID = IDI_CMDID.MELDEVO_ONLNWSPC, Caption1 = IDI_TEXT.MELDEVO_ONLNWSPC, S = MsoButtonStyle.msoButtonIconAndCaption, FaceId1 = IDI_RESID.IMG_GLOBE, MaskId1 = IDI_RESID.MSK_CIRCLE)]
        ITM_ONLINEWRKSPCE,
        [cspc(ID = IDI_CMDID.MELDEVO_EXIT, Caption1 = IDI_TEXT.MELDEVO_EXIT, BeginGroup = true, S = MsoButtonStyle.msoButtonIconAndCaption, FaceId1 = IDI_RESID.IMG_TERMINATE, MaskId1 = IDI_RESID.MSK_TERMINATE)]
        ITM_EXIT,
        [cspc(ID = IDI_CMDID.MELDEVO_HELP, Caption1 = IDI_TEXT.MELDEVO_HELP, S = MsoButtonStyle.msoButtonIconAndCaption, FaceId1 = IDI_RESID.IMG_HELP, MaskId1 = IDI_RESID.MSK_CIRCLE)]
        ITM_HLP,
        [cspc(ID = IDI_CMDID.MELDEVO_VOD, Caption1 = IDI_TEXT.MELDEVO_VOD, S = MsoButtonStyle.msoButtonIconAndCaption, FaceId1 = IDI_RESID.IMG_VIDEO, MaskId1 = IDI_RESID.MSK_VIDEO)]
        ITM_VOD,
        [cspc(ID = IDI_CMDID.MELDEVO_INF, Caption1 = IDI_TEXT.MELDEVO_INF, BeginGroup = true)]
        ITM_INF
    }

    /// <summary>
    /// Attach and tag buttons, each with a single face and mask and no second state.
    /// </summary>
    [ComVisible(false)]
    public enum inspectorex_11
    {
        [cspc(T = MsoControlType.msoControlButton, S = MsoButtonStyle.msoButtonIconAndCaption, ID = IDI_CMDID.MELDEVO_ATTACHEX, Caption1 = IDI_TEXT.MELDEVO_ATTACH, FaceId1 = IDI_RESID.IMG_DOC, MaskId1 = IDI_RESID.MSK_DOC)]
        va1,
        [cspc(T = MsoControlType.msoControlButton, S = MsoButtonStyle.msoButtonIconAndCaption, ID = IDI_CMDID.MELDEVO_TAGEX, Caption1 = IDI_TEXT.MELDEVO_TAG, BeginGroup = true, FaceId1 = IDI_RESID.IMG_TAG16, MaskId1 = IDI_RESID.MSK_TAG16)]
        va2
    }

    /// <summary>
    /// Delegate signatures for document and view callbacks, all built on types from
    /// veltatra.Interop.Documents.
    /// </summary>
    internal delegate void e_DocumentFinal(veltatra.Interop.Documents.TOpusView v, bool final);
    internal delegate void e_TAdyncObj(object doc);

    internal delegate void e_TAsyncId(long Id, string z1, string z2);
    /// <summary>
    /// Unlike the other delegates, this one returns a bool to its caller.
    /// </summary>
    internal delegate bool e_TAsyncf(veltatra.Interop.Documents.ITDoc e);

    internal delegate void e_TAsyncf2(veltatra.Interop.Documents.ITDoc e);
    internal delegate void e_TDocInfo(veltatra.Interop.Documents.ITDoc e, veltatra.Interop.Documents.TOpusView v);
    internal delegate void e_TVWnd(veltatra.Interop.Documents.TOpusDocWindow e);
    internal delegate void e_TView(veltatra.Interop.Documents.TOpusView e);
    internal delegate void e_Tviewp(veltatra.Interop.Documents.TOpusView v, string z, bool f);

    /// <summary>
    /// Takes a document together with a flag named fopen.
    /// </summary>
    internal delegate void e_ponxdocview(veltatra.Interop.Documents.ITDoc doc, bool fopen);
}
