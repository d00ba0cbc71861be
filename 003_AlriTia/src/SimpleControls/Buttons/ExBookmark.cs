/*
 * A fixed-size image button for bookmarks. The constructor first applies the designer layout, then
 * builds normal, hover and pressed visual states from three bookmark images and shows the normal
 * one. RegisterToClick adds a handler to the ordinary Click event, and subclasses may override it.
 */
using System;

using AlriTia.Controls.Wall.Tech;
using UIInfrastructure.Strategies;


namespace AlriTia.SimpleControls.Buttons
{
    [System.ComponentModel.ToolboxItem(false)]
    public class ExBookmark : Abstracts.ExBase
    {
        public ExBookmark()
        {
            this.InitializeComponent();

            Normal = new AlriTia.SimpleControls.Buttons.Abstracts.ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("Bookmark.png")));
            Over   = new AlriTia.SimpleControls.Buttons.Abstracts.ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("Bookmark_Hover.png")));
            Down   = new AlriTia.SimpleControls.Buttons.Abstracts.ExVisualState(FactoryBackgrounds.SimpleImage(Extra.More.GetImage("Bookmark_Down.png")));

            Current = Normal;
        }

        public virtual void RegisterToClick(EventHandler handler)
        {
            Click += handler;
        }

        /// <summary>
        /// Minimum, maximum and current size are all set to 16x16, so layout cannot stretch or
        /// shrink the button.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // ExBookmark
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "ExBookmark";
            this.Size = new System.Drawing.Size(16, 16);
            this.MaximumSize = new System.Drawing.Size(16, 16);
            this.MinimumSize = new System.Drawing.Size(16, 16);
            this.ResumeLayout(false);
        }
    }
}
