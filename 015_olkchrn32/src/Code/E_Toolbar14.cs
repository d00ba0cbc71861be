/*
 * Supplies the values behind the add-in's Office ribbon controls: images, available and enabled
 * flags, and the caption and icon of the lock button. Each entry point that takes an
 * IRibbonControl resolves it through Module.OlApplication and passes the result to an overload for
 * an explorer, an inspector or a bare control id. Inspector overloads fetch the item with
 * Module.getItemFromId, read it, and then hand the CMessage to LModule.Release. Global switches on
 * Module gate most results: add-in activated, synchronization enabled, document mode and explorer
 * lock state. All images come from the Utils.getImage cache.
 */
using Outlook = veltatra.Office.Outlook;
using System;

using lbxutl32;
using lbxutl32.MSO;
using lbxutl32.Db;

using veltatra;
using veltatra.Interop.Office;

namespace olkchrn32.Code
{
    internal static class E_Toolbar14
    {
        /// <summary>
        /// Maps a control id to an image, ids not listed get IMGL_LOGO.png. The bool picks the
        /// resource folder in Utils.getResId, true meaning "face" and false meaning "rbn", so
        /// "MELDEVO_LOCK" loads &lt;assembly&gt;._Resources.face.IMG_LOCK_OFF.png.
        /// </summary>
        public static object getImage(string Id)
        {
            switch (Id)
            {
                case "MELDEVO_BAR": return Utils.getImage("IMGL_BAR.png", false);
                case "MELDEVO_TAG": return Utils.getImage("IMGL_TAG.png", false);
                case "MELDEVO_ACTIVATE": return Utils.getImage("IMGL_ACTIVATE.png", false);
                case "MELDEVO_MANAGE": return Utils.getImage("IMGL_MANAGE.png", false);
                case "IDM_TOOLS": return Utils.getImage("IMGL_TOOLS.png", false);
                // IDM_MANAGE and MELDEVO_MANAGE share one image, and because the cache is keyed by
                // file name alone, both resolve to the same cached picture.
                case "IDM_MANAGE": return Utils.getImage("IMGL_MANAGE.png", false);
                case "MELDEVO_SNKCLB": return Utils.getImage("IMG_SYNCLB.png", true);
                case "IDM_INDEX": return Utils.getImage("IMGL_INDEX.png", false);
                case "MELDEVO_INDEX": return Utils.getImage("IMG_OLK3INDEX.png", true);
                case "MELDEVO_ONLNWSPC": return Utils.getImage("IMG_GLOBE.png", true);
                case "MELDEVO_HELP": return Utils.getImage("IMG_HELP.png", true);
                case "MELDEVO_VOD": return Utils.getImage("IMG_VIDEO.png", true);
                case "MELDEVO_FILTER": return Utils.getImage("IMG_FILTER_OFF.png", true);
                case "MELDEVO_EXIT": return Utils.getImage("IMG_EXIT14.png", false);
                case "MELDEVO_LIKE": return Utils.getImage("IMG_THUMB_OFF.png", true);
                case "MELDEVO_DONE": return Utils.getImage("IMG_DONE_OFF.png", true);
                case "MELDEVO_LOCK": return Utils.getImage("IMG_LOCK_OFF.png", true);
                case "MELDEVO_ATTACH7": return Utils.getImage("IMGL_ATTACH.png", false);
                case "MELDEVO_MAKETAG": return Utils.getImage("IMGL_2TAG.png", false);
                case "MELDEVO_TOPIC": return Utils.getImage("IMGL_TOPIC.png", false);
                // The fallback also covers a null Id, because switch on a null string matches no
                // case and goes to default.
                default: return Utils.getImage("IMGL_LOGO.png", false);
            }
        }

        /// <summary>
        /// Order of checks matters: an inactive add-in hides everything, and document mode skips
        /// the window lookup entirely and decides by id alone.
        /// </summary>
        public static bool FLAG_OBJECT_AVAILABILITY(IRibbonControl c)
        {
            if (!Module.FLAG_ADDIN_ACTIVATED) return false;
            if (Module.FLAG_DOC_MODE) return FLAG_OBJECT_AVAILABILITY(c.Id);
            object window = Module.OlApplication[c];
            // When no window is found, the explorer overload is used with null, so the result is
            // just whether synchronization is enabled.
            if (null == window) return FLAG_OBJECT_AVAILABILITY((Outlook.OLExplorer)null);
            if (window is Outlook.OLExplorer) return FLAG_OBJECT_AVAILABILITY(window as Outlook.OLExplorer);
            if (window is Outlook.OLInspector) return FLAG_OBJECT_AVAILABILITY(window as Outlook.OLInspector);
            // Windows that are neither explorer nor inspector fall back to the per-id rule.
            return FLAG_OBJECT_AVAILABILITY(c.Id);
        }

        /// <summary>
        /// An inspector's controls are available only when synchronization is on, the item can be
        /// fetched, and the CMessage reports Connected.
        /// </summary>
        public static bool FLAG_OBJECT_AVAILABILITY(Outlook.OLInspector e)
        {
            if (!Module.FLAG_ADDIN_ACTIVATED) return false;
            bool available = false;
            if (null != e && Module.FLAG_ENABLE_SYNCHRONIZATION)
            {
                CMessage m;
                if (Module.getItemFromId(e, out m))
                {
                    available = m.Connected;
                    // Released only when getItemFromId succeeded, so a failed lookup leaves
                    // nothing to hand back.
                    LModule.Release(m);
                }
            }

            return available;
        }

        /// <summary>
        /// Ignores the explorer argument, so a null explorer gives the same answer as a real one.
        /// </summary>
        public static bool FLAG_OBJECT_AVAILABILITY(Outlook.OLExplorer e)
        {
            return (Module.FLAG_ENABLE_SYNCHRONIZATION);
        }

        /// <summary>
        /// Only the filter, clear and tag ids are turned off here, and every other id, including
        /// unknown ones, is available. Constants from IDI_RBN and IDI_CMDID can share this switch
        /// because they are compared as plain strings.
        /// </summary>
        public static bool FLAG_OBJECT_AVAILABILITY(string ID)
        {
            switch (ID)
            {
                case IDI_RBN.MELDEVO_FILTER: return false;
                case IDI_CMDID.MELDEVO_CLEAR: return false;
                case IDI_RBN.MELDEVO_TAG: return false;
                default: break;
            }
            return true;
        }

        public static bool FLAG_ENABLE_TOPIC(IRibbonControl e)
        {
            // The `as` cast yields null when the window is an explorer or when nothing is found,
            // and that null is passed on to the inspector overload.
            return (FLAG_ENABLE_TOPIC(Module.OlApplication[e] as Outlook.OLInspector));
        }

        /// <summary>
        /// Enabled when the inspector's item is connected and its "shadowof" system field is
        /// positive. For example, a value of 5 gives true, while 0 or a negative value gives false.
        /// </summary>
        public static bool FLAG_ENABLE_TOPIC(Outlook.OLInspector e)
        {
            if (!Module.FLAG_ENABLE_SYNCHRONIZATION) return false;
            bool enabled = false;
            CMessage msg = null;
            // The short-circuit reads msg.Connected only after getItemFromId succeeds, and the
            // info objects are disposed in reverse order of creation.
            if (Module.getItemFromId(e, out msg) && msg.Connected)
                using (CMessageInfo inf = new CMessageInfo(msg))
                    using (MsoItemInfo m = new MsoItemInfo(inf.ID))
                        enabled = m.ReadSysFieldLong("shadowof") > 0L;

            // Called whatever getItemFromId returned, including when it failed.
            LModule.Release(msg);
            return enabled;
        }


        public static bool FLAG_ENABLE_MAKETAG(IRibbonControl e)
        {
            if (!Module.FLAG_ENABLE_SYNCHRONIZATION) return false;
            return (FLAG_ENABLE_MAKETAG(Module.OlApplication[e] as Outlook.OLInspector));
        }

        /// <summary>
        /// With synchronization on, this is the exact negation of FLAG_ENABLE_TOPIC, so an
        /// inspector gets either the topic control or the make-tag control enabled, never both.
        /// </summary>
        public static bool FLAG_ENABLE_MAKETAG(Outlook.OLInspector e)
        {
            if (!Module.FLAG_ENABLE_SYNCHRONIZATION) return false;
            return !FLAG_ENABLE_TOPIC(e);
        }

        /// <summary>
        /// Shares its logic with FLAG_ENABLE_LOCK: enabled under synchronization unless
        /// Module.fIsHandsOffContainer reports the explorer's container.
        /// </summary>
        public static bool FLAG_ENABLE_TAG(Outlook.OLExplorer e)
        {
            if (!Module.FLAG_ENABLE_SYNCHRONIZATION) return false;
            return (!Module.fIsHandsOffContainer(e));
        }

        public static bool FLAG_ENABLE_LOCK(Outlook.OLExplorer e)
        {
            if (!Module.FLAG_ENABLE_SYNCHRONIZATION) return false;
            return (!Module.fIsHandsOffContainer(e));
        }

        /// <summary>
        /// Chooses the lock caption by window kind. Anything else, including no window, gets "Make
        /// Private", the same text as IDI_TEXT.MELDEVO_LOCKOFF.
        /// </summary>
        public static string GET_TEXT_LOCK(IRibbonControl c)
        {
            object window = Module.OlApplication[c];
            if (window is Outlook.OLExplorer) return GET_TEXT_LOCK((Outlook.OLExplorer)window);
            else if (window is Outlook.OLInspector) return GET_TEXT_LOCK((Outlook.OLInspector)window);
            return "Make Private";
        }

        public static string GET_TEXT_LOCK(Outlook.OLInspector e)
        {
            CMessage m = null;
            // The return value is ignored, and m, which may be null, goes straight to the CMessage
            // overload, which treats null as unlocked.
            Module.getItemFromId(e, out m);
            string caption = GET_TEXT_LOCK(m);
            LModule.Release(m);
            return caption;
        }

        /// <summary>
        /// Explorers have no single item, so the caption follows the shared
        /// Module.FLAG_EXPLORER_LOCK_STATE.
        /// </summary>
        public static string GET_TEXT_LOCK(Outlook.OLExplorer e)
        {
            return Module.FLAG_EXPLORER_LOCK_STATE ? "Make Public" : "Make Private";
        }

        public static string GET_TEXT_LOCK(CMessage e)
        {
            string caption = "Make Private";
            // Any nonzero PR_Sensitivity counts as locked. For example, 2 yields "Make Public",
            // while 0 or a null message yields "Make Private".
            if (null != e) if (e.PR_Sensitivity != 0) caption = "Make Public";
            return caption;
        }

        /// <summary>
        /// Mirrors GET_TEXT_LOCK for the icon. Note that its fallback for other windows is the
        /// IMG_LOCK_ON image, whereas the caption fallback is the unlocked text.
        /// </summary>
        public static object GET_ICO_LOCK(IRibbonControl c)
        {
            object window = Module.OlApplication[c];
            if (window is Outlook.OLExplorer) return GET_ICO_LOCK((Outlook.OLExplorer)window);
            else if (window is Outlook.OLInspector) return GET_ICO_LOCK((Outlook.OLInspector)window);
            return Utils.getImage("IMG_LOCK_ON.png", true);
        }

        public static object GET_ICO_LOCK(Outlook.OLExplorer e)
        {
            if (Module.FLAG_EXPLORER_LOCK_STATE) return Utils.getImage("IMG_LOCK_ON.png", true);
            // The unlocked icon goes through getImage's MELDEVO_LOCK case, which resolves to
            // IMG_LOCK_OFF.png in the face folder.
            return getImage("MELDEVO_LOCK");
        }

        public static object GET_ICO_LOCK(Outlook.OLInspector e)
        {
            CMessage m = null;
            Module.getItemFromId(e, out m);
            object icon = GET_ICO_LOCK(m);
            LModule.Release(m);
            return icon;
        }

        /// <summary>
        /// Uses the same nonzero-PR_Sensitivity rule as the caption, so text and icon agree for a
        /// given message.
        /// </summary>
        public static object GET_ICO_LOCK(CMessage e)
        {
            object icon = getImage("MELDEVO_LOCK");
            if (null != e) if (e.PR_Sensitivity != 0) icon = Utils.getImage("IMG_LOCK_ON.png", true);
            return icon;
        }

        public static void OnUIActivate()
        {

        }

        public static void OnUIActivateInspector()
        {

        }

        /// <summary>
        /// Asks the ribbon to re-query the activate and tools controls. It is skipped when no
        /// ribbon object is held or when Outlook reports version 2003.
        /// </summary>
        public static void OnUIActivateExplorer()
        {
            if (null == Module.pRibbon || Module.OlApplication.Version == veltatra.Office.Outlook.OLVersion.v2003) return;
            Module.pRibbon.InvalidateControl("MELDEVO_ACTIVATE");
            Module.pRibbon.InvalidateControl("IDM_TOOLS");
        }

        public static void OnUIActivateSelection()
        {

        }
    }
}
