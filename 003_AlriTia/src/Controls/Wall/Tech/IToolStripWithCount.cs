/*
 * A tool strip contract over IComeToLife with layout suspension, overflow button access and its
 * open and close events, the item collection, text, a "more" caption and MouseDown.
 */
using System;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Proxies;

namespace AlriTia.Controls.Wall.Tech
{
    public interface IToolStripWithCount : IComeToLife
    {        
        /// <summary>
        /// Pair this with ResumeLayout around bulk changes to Items, as WinForms layout suspension
        /// expects.
        /// </summary>
        void SuspendLayout();
        void ResumeLayout(bool performLayout);

        event EventHandler OverflowButtonDropDownOpened;
        event EventHandler OverflowButtonDropDownClosed;        
        ToolStripOverflowButton OverflowButton { get; }                                  
        ToolStripItemCollection Items { get; }      
        string Text { get; set; }
        string MoreCaption { get; set; }        

        event MouseEventHandler MouseDown;
    }
}
