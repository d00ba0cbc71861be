/*
 * Configures a hyper-search strip to filter by tags and groups instead of creating new tags,
 * sending the chosen items to SideBarAssistant.Filter. The list lastTags holds the most recent
 * selection and is shared by the floating drop-down, the embedded selection control and
 * LoadElement. Each selection callback replaces lastTags, rebuilds the strip from a snapshot and,
 * when EffectWall is true, runs the filter. The constructor subscribes two handlers to the
 * gateway's ClearFilter event, and Dispose removes both.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using QuariVia.Outlook;
using AlriTia.Controls.Complex;
using AlriTia.Controls.Complex.Groups;
using AlriTia.Controls.Search.HyperSearch;
using static AlriTia.Controls.Search.HyperSearch.HyperSearchBoxStrip;
using AlriTia.Controls.Tagging;
using AlriTia.Extra;
using static AlriTia.Extra.More.Generics;
using AlriTia.Proxies;
using static AlriTia.Proxies.SearchProxy;
using AlriTia.Windows;
using AlriTia.Auxilliary;

namespace AlriTia.Controls.Toolbars
{
    public class HyperSearchFilterOps : HyperSearchOps
    {
        /// <summary>
        /// When true, a selection made in either drop-down runs the filter at once. When false, it
        /// only updates lastTags and the strip. The constructor sets it to true.
        /// </summary>
        private bool effectWall;

        public bool EffectWall
        {
            get { return effectWall; }
            set { effectWall = value; }
        }

        [UsingExternalEvent]
        public HyperSearchFilterOps()
        {
            // Executing the strip runs Filter against whatever items ListToTag currently holds.
            Execute = Filter;
            SetSearchConstraints(new List<SearchConstraints> { SearchProxy.SearchConstraints.Tags, SearchProxy.SearchConstraints.Groups });
            SearchMode = HyperSearchBoxStrip.SearchModes.DontCreateNewTags;
            ExecuteIcon = More.GetImage("toolbar_icon_filter.png");
            // Both handlers run on an external clear request: one resets lastTags and the other is
            // the inherited ClearExternally.
            ImperaRequestsGateway.Instance.ClearFilter += OnInstanceOnClearFilter;
            ImperaRequestsGateway.Instance.ClearFilter += ClearExternally;

            ToolTipText = FilterToolStripInOutlook_ExecuteButtonToolTipText;
            NoItemsLabel = FilterToolStripInOutlook_NoItemsLabel;
            EffectWall = true;
        }

        private void OnInstanceOnClearFilter()
        {
            // A new list is assigned rather than clearing the old one, so a list already handed to
            // an open drop-down as its items is left intact.
            lastTags = new List<IData>();
        }
        
        private List<IData> lastTags = new List<IData>();

        private const string FilterToolStripInOutlook_NoItemsLabel = "Filter";
        private const string FilterToolStripInOutlook_ExecuteButtonToolTipText = "Click here or press Enter to Filter the current view.";

        public void Filter()
        {
            // The `as` cast turns entries that are not IData into null, and FindAll drops them.
            // For example, three entries where one is not IData send two items.
            SideBarAssistant.Filter(ListToTag.ConvertAll(item => (item as IData)).FindAll(item => item != null),
                                    UIFacade);
        }

        public override void OpenExtendedDropDown(HyperSearchBoxStrip strip)
        {
            base.OpenExtendedDropDown(strip);
            DebugT.WriteLine("SharingToolBar : Open Extended");

            // The floating selector is placed at the strip's top-left position and is one pixel
            // narrower than the strip.
            Point point = DialogsAssistant.CalcPosition(strip, ContentAlignment.TopLeft);
            List<IData> items = lastTags;

            // The handle is read only if it already exists, because reading Handle would otherwise
            // force the strip to create its window.
            UIFacade.Dialogs.SelectFilterFloat(strip.IsHandleCreated ? strip.Handle : IntPtr.Zero, point, strip.Width - 1, items, (sender, e) =>
                                                                       {
                                                                           DebugT.WriteLine((e.Item == null ? 0 : e.Item.Count) + " items to filter by.");
                                                                           // A null result becomes an empty list, so lastTags
                                                                           // itself is never null after a selection.
                                                                           lastTags = e.Item ?? new List<IData>();
                                                                           HyperSearchBoxStrip.SnapShot.CreateSnapShot(lastTags).Restore(strip);

                                                                            if (EffectWall)
                                                                            {
                                                                                // The wait cursor shows only while the filter call
                                                                                // runs.
                                                                                Cursor.Current = Cursors.WaitCursor;
                                                                                SideBarAssistant.Filter(e.Item, UIFacade);
                                                                                Cursor.Current = Cursors.Default;
                                                                            }
                                                                       });
        }

        public override Control GetActivatedControl(long objectID, long elementID, HyperSearchBoxStrip strip)
        {
            List<IData> items = lastTags;
            // This is the same callback logic as the floating drop-down's, packaged as a handler
            // for the embedded selection control.
            EventHandler<EventArgs<List<IData>>> modifiedHandler = (sender, e) =>
                                                     {
                                                         DebugT.WriteLine((e.Item == null ? 0 : e.Item.Count) + " items to filter by.");
                                                         lastTags = e.Item ?? new List<IData>();
                                                         HyperSearchBoxStrip.SnapShot.CreateSnapShot(lastTags).Restore(strip);

                                                         if (EffectWall)
                                                         {
                                                             Cursor.Current = Cursors.WaitCursor;
                                                             SideBarAssistant.Filter(e.Item, UIFacade);
                                                             Cursor.Current = Cursors.Default;
                                                         }
                                                     };

            // The control is seeded with the current selection and the configured last-opened
            // items, and it is given DialogsAssistant.SaveFilterFloatTreeState.
            SmartDataItemsSelection<IData> selection = UIFacade.Dialogs.GetSmartFilterSelectionControl(items, 
                          Configuration.Instance.UI_FilterDropDownLastOpenedItems, true, DialogsAssistant.SaveFilterFloatTreeState, modifiedHandler);

            return selection;
        }

        public override void LoadElement(IContent element, HyperSearchBoxStrip strip)
        {
            // The list is cleared in place, so any list earlier passed out as lastTags is emptied
            // too.
            lastTags.Clear();
            List<IData> items = new List<IData>();
            // Extra items from a FakeElementContainer come first, followed by tags, ShareWith
            // entries and contacts, and null lists are skipped. For example, one extra item, two
            // tags and no contacts give three items in that order.
            if (element is FakeElementContainer)
            {
                FakeElementContainer fakeElement = (FakeElementContainer) element;
                if (fakeElement.OtherItems != null)  items.AddRange(fakeElement.OtherItems);
            }
            if (element.Tags != null) items.AddRange(element.Tags.ConvertAll<IData>(item => item));
            if (element.ShareWith != null) items.AddRange(element.ShareWith.ConvertAll<IData>(item => item));
            if (element.Contacts != null) items.AddRange(element.Contacts.ConvertAll<IData>(item => item));
            // lastTags and the strip both receive the same collected items.
            lastTags.AddRange(items);
            HyperSearchBoxStrip.SnapShot.CreateSnapShot(items).Restore(strip);
        }

        public override void Dispose()
        {
            if (lastTags != null) lastTags.Clear();
            // Unsubscribing stops the gateway singleton from holding this instance and calling
            // into it after disposal.
            ImperaRequestsGateway.Instance.ClearFilter -= OnInstanceOnClearFilter;
            ImperaRequestsGateway.Instance.ClearFilter -= ClearExternally;
            base.Dispose();
        }
    }
}
