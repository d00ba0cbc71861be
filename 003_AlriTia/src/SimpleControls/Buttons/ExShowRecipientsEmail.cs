/*
 * A fixed 16 by 16 email icon button with separate images for the normal, hover and pressed
 * states. Subscribers are added through RegisterToClick.
 */
using System.Windows.Forms;
using AlriTia.Extra;
using AlriTia.SimpleControls.Buttons.Abstracts;
using UIInfrastructure.Strategies;

namespace AlriTia.SimpleControls.Buttons
{
    [System.ComponentModel.ToolboxItem(false)]
    public class ExShowRecipientsEmail : ExBase
    {
        public ExShowRecipientsEmail()
        {
            InitializeComponent();

            Normal =
                new ExVisualState(
                    FactoryBackgrounds.SimpleImage(
                        More.GetImage("email_icon_normal.png")));
            Over =
                new ExVisualState(
                    FactoryBackgrounds.SimpleImage(
                        More.GetImage("email_icon_hover.png")));
            Down =
                new ExVisualState(
                    FactoryBackgrounds.SimpleImage(
                        More.GetImage("email_icon_down.png")));

            // The disabled state reuses the normal image, so a disabled button looks the same as
            // an idle one.
            Disabled =
                new ExVisualState(
                    FactoryBackgrounds.SimpleImage(
                        More.GetImage("email_icon_normal.png")));
            // The button starts out showing the normal image.
            Current = Normal;
        }

        /// <summary>
        /// Each call adds another handler. Registering the same handler twice makes it run twice
        /// per click. The Over subclass overrides it so the handler goes through its single-slot
        /// proxy.
        /// </summary>
        public virtual void RegisterToClick(System.EventHandler handler)
        {
            this.Click += handler;
        }

        /// <summary>
        /// Setting MaximumSize and MinimumSize to the same value as Size holds the button at 16 by
        /// 16 when layout tries to resize it.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();

            // 
            // ExShowRecipients
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExShowRecipients";
            this.Size = new System.Drawing.Size(16, 16);

            this.MaximumSize = new System.Drawing.Size(16, 16);
            this.MinimumSize = new System.Drawing.Size(16, 16);

            this.ResumeLayout(false);
        }
    }
}
