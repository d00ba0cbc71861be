/*
 * Turns directors, each holding text, an optional image, a tag and an optional click handler, into
 * ToolStripLabel items and fills a tool strip with one label per director. Generic subclasses wrap
 * a value and take their text from it: an e-mail address that composes a mail, or an IData item
 * that drills down in a sidebar.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Proxies;
using QuariVia.Data;
using AlriTia.SideBar;

namespace AlriTia.Controls.Indi.Extra.ToolstripRenderers
{
   public class ToolStripItemDirector
   {
      public EventHandler LinkAction;
	  
	  /// <summary>
	  /// True only when a LinkAction is set; CreateInstance passes it so the label renders as a
	  /// clickable link.
	  /// </summary>
	  public bool IsLink => (LinkAction != null);
	  
	  private Image image;
      
      public virtual Image Image
      {
         get { return image; }
         protected set { image = value; }
      }

      private string text;
      
      public virtual string Text
      {
         get { return text; }
         protected set { text = value; }
      }
	  
	  private object tag;
	  
	  public virtual object Tag
	  {
		  get => tag;
		  protected set => tag = value;
	  }
      
      protected ToolStripItemDirector()
      {
      }

      public ToolStripItemDirector(string text, Image image)
      {
         this.text = text;
         this.image = image;
      }

      public ToolStripLabel CreateInstance()
      {
         // A null Text becomes an empty string, and each "&" is doubled so it shows literally
         // instead of marking a mnemonic; with no image the label shows text only.
         return new ToolStripLabel( ( Text ?? string.Empty ).Replace( "&", "&&" ), Image, IsLink, LinkAction)
         {
             DisplayStyle = ( Image == null ) ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText,            
             Tag = Tag
         };
      }
	  
	  /// <summary>
	  /// Unlike CreateInstance, this gives a fixed 21-pixel height with no autosize, image scaling
	  /// or margin, and leaves Tag unset.
	  /// </summary>
	  public ToolStripLabel CreateInstance2()
      {
         return new ToolStripLabel( ( Text ?? string.Empty ).Replace( "&", "&&" ), Image, IsLink, LinkAction)
         {
             DisplayStyle = ( Image == null ) ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.ImageAndText,
			 AutoSize = false,
			 ImageScaling = ToolStripItemImageScaling.None,
			 Height = 21,
			 Margin = new Padding(0)
         };
      }
	  
	  public static void BuildListInToolStrip( ToolStrip toolStrip, IList<ToolStripItemDirector> line )
      {
         // A null or empty list only clears the strip; otherwise layout is suspended so the
         // rebuild triggers a single relayout on resume.
         if( line == null || line.Count == 0 )
         {
            toolStrip.Items.Clear();
         }
         else
         {
            toolStrip.SuspendLayout();
            BuildListInToolStrip( toolStrip.Items, toolStrip.Width, line );
            // Overflow is enabled only when more than one item was added.
            toolStrip.CanOverflow = toolStrip.Items.Count > 1;
            toolStrip.ResumeLayout( true );
         }
      }
	  
	  public static void BuildListInToolStrip( ToolStripItemCollection toolStripCollection, int width, IList<ToolStripItemDirector> line )
      {
		  // Existing items are always removed first, so an empty list leaves the collection empty;
		  // line itself must not be null.
		  if (toolStripCollection.Count > 0) toolStripCollection.Clear();
		  
		  if (line.Count == 0) return;
		  
		  var firstDirector = line[0];
		  
		  foreach(var director in line)
		  {
			  toolStripCollection.Add(director.CreateInstance());
		  }
		  
		  var tsl = firstDirector.CreateInstance();
		  tsl.AutoSize = false;
		  tsl.TextAlign = ContentAlignment.MiddleLeft;
		  tsl.Width = width -10;
		  tsl.ToolTipText = (string.IsNullOrEmpty(tsl.Text)) ? null : string.Copy(tsl.Text);
		  var size = TextRenderer.MeasureText(tsl.Text, tsl.Font, new Size(tsl.Width + 10, tsl.Height), 
		  TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine
		  );
		  tsl.Width = size.Width;
      }
   }
   
   public class ToolStripItemDirector<T> : ToolStripItemDirector
   {
	   private T objectWrapped;
	   
	   /// <summary>
	   /// Returns the wrapped object, so labels from CreateInstance carry it as their Tag.
	   /// </summary>
	   public override object Tag => ObjectWrapped;
	   
	   public T ObjectWrapped 
	   {
		   get => objectWrapped;
		   protected set => objectWrapped = value;
	   }
	  
	   /// <summary>
	   /// Leaves text and image unset; subclasses using it supply Text and Image through overrides.
	   /// </summary>
	   protected ToolStripItemDirector(T objectWrapped)
	   {
		   ObjectWrapped = objectWrapped;
	   }
	   
	   public ToolStripItemDirector(T objectWrapped, string text, Image image) : base(text, image)
	   {
		   ObjectWrapped = objectWrapped;
	   }
   }
   
   public class ToolStripEmailDirector : ToolStripItemDirector<string>
   {
		public ToolStripEmailDirector(string email) : base(email) 
		{
			// The address is captured, so clicking the label hands that same address to
			// OutlookProxy.ComposeMail.
			LinkAction = (s,e)=> OutlookProxy.ComposeMail(email);
		}
		
		public override Image Image => null;

		public override string Text => ObjectWrapped;
   }
   
   public class ToolStripDrillableDirector : ToolStripItemDirector<IData>
   {
		readonly ISideBarControl SideBar;
		
		public ToolStripDrillableDirector(IData drillable, ISideBarControl sidebar) : base(drillable) 
		{
			this.SideBar = sidebar;
			// Without a sidebar no handler is set, so IsLink is false and the label is plain text.
			if (sidebar != null) LinkAction = (s,e) => this.SideBar.UIFacade.DrillDown(drillable);
		}
		
		public override Image Image => null;

		public override string Text =>  ObjectWrapped.Caption;
   };
}
