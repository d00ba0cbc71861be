/*
 * Contract for a preview control that loads an item onto a surface in Empty, Thumbnail or Preview
 * mode, raises events for clicks, mode and working-area changes and after loading, and exposes its
 * window, image and thumbnail arguments.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace QuariVia.Presentations
{
    public interface IPreviewBox
    {
         event EventHandler WorkingAreaChanged;

         event EventHandler Click;

         event EventHandler DoubleClick;

         event EventHandler ModeChanged;


         event EventHandler AfterLoad;
        
         bool Load();

         bool Load(Object Item, PreviewBoxSurface Surface);

         PreviewBoxMode Mode { get; set; }

         PreviewBoxSurface Surface { get; }

         Size WorkingArea { get; }

         long ItemID { get; }

         Image ClientImage { get; }

         void Close();

         bool EnableWebBrowser { get;set; }

         IPreviewWindow Preview { get; }

         ThumbnailArgs GetThumbnailArgs();

    }
}
