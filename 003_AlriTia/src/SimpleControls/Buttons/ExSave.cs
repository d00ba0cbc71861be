/*
 * A 16x16 save button whose normal, hover and pressed looks come from three images, and which
 * starts in the normal look. RegisterToClick is virtual, so a subclass can change how click
 * handlers attach.
 */
using System.ComponentModel;
using AlriTia.SimpleControls.Buttons.Abstracts;

namespace AlriTia.SimpleControls.Buttons
{
    [Category("AlriTia Buttons")]
    [DisplayName("Custom Button - ExSave")]
    [ToolboxItem(false)]
    [Description("Custom Button - ExSave")]
    [DesignerCategory("AlriTia Buttons")]
    public class ExSave : ExBase
    {
        public ExSave()
        {
            InitializeComponent();

            Normal = new ExVisualState(
                UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(
                    Extra.More.GetImage("Save.png")));

            Over = new ExVisualState(
                    UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(
                        Extra.More.GetImage("Save_Hover.png")));

            Down = new ExVisualState(
                    UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(
                        Extra.More.GetImage("Save_Down.png")));

            Current = Normal;
        }

        public virtual void RegisterToClick(System.EventHandler handler)
        {
            Click += handler;
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExEdit";
            this.Size = new System.Drawing.Size(16, 16);
            this.MaximumSize = new System.Drawing.Size(16, 16);
            this.MinimumSize = new System.Drawing.Size(16, 16);
            this.ResumeLayout(false);
        }

    }
}
