using System;
using System.Collections.Generic;
using System.Globalization;
using QuariVia.Assistants;
using QuariVia.Assistants.Tips;
using QuariVia.Data;
using QuariVia.Properties;

namespace QuariVia.Presentations
{
    /// <summary>UI texts read from this assembly's Properties.Resources.</summary>
    public sealed class TextsResources
    {
        public static readonly TextsResources Instance = new TextsResources();

        private TextsResources() { }

        /// <summary>The resource string of the key; null when there is none (callers fall back to their own text).</summary>
        public string GetText(string key)
        {
            return Resources.ResourceManager.GetString(key, Resources.Culture);
        }

        public string GetTitleText(TitlesENUM title) { return GetText("GetTitleText_" + title); }
        public string GetGuidingText(GuidingTextENUM text) { return GetText("GetGuidingText_" + text); }
        public string GetHelp(HelpTextENUM help) { return GetText("HelpTextENUM_" + help); }
        public string CurrentVersionName { get { return Resources.CurrentVersionName; } }
        public string GetEmptySidebarText() { return Resources.GetEmptySidebarText; }

        public string GetCommentTooltip(int comments)
        {
            return string.Format(CultureInfo.CurrentCulture, Resources.GetCommentTooltip, comments);
        }

        /// <summary>Why a tag cannot be edited.</summary>
        public string LockedTagGuidingText(ITag tag)
        {
            if (tag == null) return string.Empty;
            if (tag.IsSystem) return Resources.LockedTagGuidingText_System;
            if (tag.ObjectID == (long)SystemObjects.Folders) return Resources.LockedTagGuidingText_OutlookConvertedFolder;
            if (tag.IsOutlookCategory) return Resources.LockedTagGuidingText_OutlookConvertedCategory;
            return Resources.LockedTagGuidingText_ByAnother;
        }

        /// <summary>"name - sender, date" for a document on the wall.</summary>
        public string GetWallDocumentItemText(BaseDocumentClass document)
        {
            if (document == null) return string.Empty;
            string text = document.DocumentName;
            if (!string.IsNullOrEmpty(document.SenderName)) text += " - " + document.SenderName;
            if (document.RecievedDate != DateTime.MinValue) text += ", " + document.RecievedDate.ToShortDateString();
            return text;
        }

        /// <summary>The six getting-started steps: text, action text, link and icon number.</summary>
        public List<IGuideTip> GetGettingStartedContent()
        {
            var list = new List<IGuideTip>();
            for (int i = 1; i <= 6; i++)
            {
                string action = Resources.ResourceManager.GetString("GetGettingStartedContent_Tip" + i + "_Actions", Resources.Culture)
                    ?? GetText("GetGettingStartedContent_Tip" + i + "_Action");
                list.Add(new GuideTipClass(GetText("GetGettingStartedContent_Tip" + i), true, null, action)
                {
                    Action = GetText("GetGettingStartedContent_Tip" + i + "_Link"),
                    TipIcon = i
                });
            }
            return list;
        }

        /// <summary>The statistics command of a getting-started link (UI_OpenURL1..6), None for others.</summary>
        public Statistics.RecordedActionENUM GetURLAction(string link)
        {
            for (int i = 1; i <= 6; i++)
                if (string.Equals(link, GetText("GetGettingStartedContent_Tip" + i + "_Link"), StringComparison.OrdinalIgnoreCase))
                    return Statistics.RecordedActionENUM.UI_OpenURL1 + (i - 1);
            return Statistics.RecordedActionENUM.None;
        }
    }
}
