/*
 * A panel that keeps a thin grip strip docked along one of its edges and stretches each control
 * added to it later over the remaining space. GripLocation reads and writes the grip's Dock
 * directly, and the constructor builds the grip before giving it a black bounded-box background.
 */
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Windows.Forms;
using System.Drawing;
using UIInfrastructure.Strategies;

namespace AlriTia.Controls.Indi
{
   public class SizingContainer2 : AlriTia.SimpleControls.BackgroundPanel
   {

      public enum GripStyle
      {
         /// <summary>
         /// Each member reuses the matching DockStyle value, so casting between GripStyle and
         /// DockStyle in GripLocation keeps the same edge.
         /// </summary>
         Left = DockStyle.Left,
         Top = DockStyle.Top,
         Right = DockStyle.Right,
         Bottom = DockStyle.Bottom
      }

      private AlriTia.SimpleControls.BackgroundPanel grip;
      [DefaultValue(GripStyle.Top)]
      public GripStyle GripLocation
      {
         get
         {
            return (GripStyle)grip.Dock;
         }
         set
         {
            grip.Dock = (System.Windows.Forms.DockStyle)value;
         }

      }

      public AlriTia.SimpleControls.BackgroundPanel Grip
      {
         get
         {
            return grip;
         }
      }

      public SizingContainer2()
      {
         InitializeComponent();
         grip.Background = FactoryBackgrounds.BoundedBox(Color.Black);
      }



      /// <summary>
      /// Subscribed only after InitializeComponent adds the grip, so the grip keeps its edge
      /// docking while later children get Fill.
      /// </summary>
      private void SizingContainer_ControlAdded(object sender, ControlEventArgs e)
      {
         e.Control.Dock = DockStyle.Fill;
      }

      #region Windows Form Designer generated code

      /// <summary> 
      /// Required designer variable.
      /// </summary>
      private System.ComponentModel.IContainer components = null;

      protected override void Dispose(bool disposing)
      {
         if (disposing && components != null)
         {
            components.Dispose();
         }
         base.Dispose(disposing);
      }


      private void InitializeComponent()
      {
         this.grip = new AlriTia.SimpleControls.BackgroundPanel();
         this.SuspendLayout();
         // 
         // grip
         // 
         this.grip.BackColor = System.Drawing.Color.Transparent;
         this.grip.Dock = System.Windows.Forms.DockStyle.Top;
         this.grip.Location = new System.Drawing.Point(0, 0);
         this.grip.Name = "grip";
         this.grip.Size = new System.Drawing.Size(10, 10);
         this.grip.TabIndex = 1;
         this.grip.Text = "backgroundPanel2";
         // 
         // SizingContainer2
         // 
         this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
         this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
         this.Controls.Add(this.grip);
         this.ControlAdded += new System.Windows.Forms.ControlEventHandler(this.SizingContainer_ControlAdded);
         this.Name = "SizingControl2";
         this.Size = new System.Drawing.Size(150, 38);
         this.ResumeLayout(false);

      }
      #endregion
   }
}
