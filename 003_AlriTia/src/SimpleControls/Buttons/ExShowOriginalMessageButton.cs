using System;
using System.Drawing;
using System.ComponentModel;

namespace AlriTia.SimpleControls.Buttons
{
  [ToolboxItem(false)]
  public class ExShowOriginalMessageButton : SimpleControls.Buttons.Abstracts.ExBase
  {
    /// <summary>
    /// Current starts at Normal; Over and Down hold the hover and pressed images.
    /// </summary>
    public ExShowOriginalMessageButton()
    {
      InitializeComponent();
      Normal = new Abstracts.ExVisualState(UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(AlriTia.Extra.More.GetImage("OriginalMessage.png")));
      Over = new Abstracts.ExVisualState(UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(AlriTia.Extra.More.GetImage("OriginalMessage_Hover.png")));
      Down = new Abstracts.ExVisualState(UIInfrastructure.Strategies.FactoryBackgrounds.SimpleImage(AlriTia.Extra.More.GetImage("OriginalMessage_Down.png")));
      Current = Normal;
    }
    /// <summary>
    /// Adds to the Control event directly, so handlers added here stack; the Over subclass
    /// overrides it so the handler goes through its single-slot Click.
    /// </summary>
    public virtual void RegisterToClick(EventHandler handler) => Click += handler;

    /// <summary>
    /// Minimum and maximum both at 16x16 pin the size, so layout cannot stretch the image.
    /// </summary>
    private void InitializeComponent()
    {
      SuspendLayout();
      AutoScaleDimensions = new SizeF(6F, 13F);
      Name = "ExShowOriginalMessageButton";
      Size = new Size(16, 16);
      MaximumSize = new Size(16, 16);
      MinimumSize = new Size(16, 16);
      ResumeLayout(false);
    }
  }
}
