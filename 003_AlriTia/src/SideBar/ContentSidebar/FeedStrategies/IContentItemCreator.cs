/*
 * Creates content items: it takes a data provider, loads its UI, and exposes visibility,
 * placeholder text, a preferred height, a top-down flag, and closing through an event and a
 * method.
 */
using System;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Controls.Complex.ActionsItems;
using AlriTia.Proxies;

namespace AlriTia.SideBar.ContentSidebar.FeedStrategies
{
    public interface IContentItemCreator
    {
        void LoadDataProvider(IQuameLiaCoreDataProvider currentElement);
        void LoadUI();
        bool ControlVisible { get; set; }
        event EventHandler Close;
        string PlaceHolderText { get; }
        int PreferedHeight { get; }
        void DoClose();
        bool TopDown { get; }       
    }
}
