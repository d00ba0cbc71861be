/*
 * Splits mouse handling into one interface per Bubble method (click, down, hover and normal) and
 * combines them in IHandleMouseEvents, which adds BubbleMouseMove. Each method takes the WinForms
 * sender and event arguments.
 */
using System;
using System.Windows.Forms;

namespace UIInfrastructure.Abstracts.Controls
{
    public interface IHandleMouseEvents : IHandleMouseClickEvent, IHandleMouseDownEvent, IHandleMouseHoverEvent, IHandleMouseNormalEvent
    {
        void BubbleMouseMove(object sender, MouseEventArgs e);
    }
    public interface IHandleMouseClickEvent
    { 
        void BubbleMouseClick(object sender, MouseEventArgs e);
    }

    public interface IHandleMouseDownEvent
    {
        void BubbleMouseDown(object sender, MouseEventArgs e);
    }
    
    public interface IHandleMouseNormalEvent
    {
        void BubbleMouseNormal(object sender, MouseEventArgs e);
    }
   
    public interface IHandleMouseHoverEvent
    {
        /// <summary>
        /// Takes plain EventArgs, unlike the others, which matches the WinForms MouseHover event
        /// signature.
        /// </summary>
        void BubbleMouseHover(object sender, EventArgs e);
    }
}
