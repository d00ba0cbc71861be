/*
 * Title line for a window that adds the lite window-controls strip when it is constructed and
 * disposes of that strip together with itself. The title width it reports excludes the strip, and
 * close clicks are routed through the strip.
 */
using System;
using System.Windows.Forms;
using AlriTia.Properties;

namespace AlriTia.Windows.Abstracts
{
    /// <summary>
    /// Класс представляет собой кастомную линию заголовка окна.
    /// </summary>
    [System.ComponentModel.ToolboxItem(false)]
    public class CustomDialogLineLiteControl : CustomDialogLineControlBase
    {
        private readonly WindowControlsStrip controlStrip = WindowControlsStrip.LiteWindowControlStrip;

        public CustomDialogLineLiteControl()
        {
            base.Add(controlStrip);
        }

        #region overrides

        /// <summary>
        /// For example, a base title width of 400 with a 90-wide strip gives 310.
        /// </summary>
        public override int TitleWidth
        {
            get { return base.TitleWidth - controlStrip.Width; }
        }

        protected override void OnSizeChanged(System.EventArgs e)
        {
            base.OnSizeChanged(e);

            // Skips the work when the size is empty or the control is being disposed.
            if (controlStrip == null || Size.IsEmpty || Disposing || IsDisposed)
                return;
            // Passes the strip's current width and height back to it, so the size stays the same
            // while SetNewSize runs again after the line resizes.
            controlStrip.SetNewSize(controlStrip.Width, controlStrip.Height);
        }

        #endregion

        #region public access

        public void RegisterToCloseEvent(MouseEventHandler handler)
        {
            controlStrip.RegisterToCloseEvent(handler);
        }

        #endregion

        #region Dispose

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (controlStrip != null) controlStrip.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
    }
}
