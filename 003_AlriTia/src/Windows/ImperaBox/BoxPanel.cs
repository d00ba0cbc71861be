/*
 * Serves as a base user control that tracks disposal, initialization and load state through
 * protected flags, chained so Loaded implies Initialized and Initialized implies not disposed.
 * Sizing, padding, auto-size and scrolling properties are shadowed with private setters and hidden
 * from the property grid, so outside code can only read them. Derived panels set the flags
 * themselves and may override the empty save and refresh hooks.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Diagnostic;

namespace AlriTia.Windows.ImperaBox
{
	#pragma warning disable 1591

	[ToolboxItem(false)]
	public class BoxPanel : UserControl
	{
		protected bool disposed;
		
		protected bool initialized;

		protected bool loaded;

		#region Event
		
		/// <summary>
		/// Wraps the exception in ErrorEventArgs and reports it with this panel as the sender.
		/// </summary>
		protected void OnError(Exception ex) 
		{
			Errors.OnError(this, new ErrorEventArgs(ex));
		}

		#endregion

		[Browsable(false)]
		public new bool IsDisposed => disposed || base.IsDisposed || Disposing;

		[Browsable(false)]
		public bool Initialized => initialized && !IsDisposed;


		[Browsable(false)]
		public bool Loaded => loaded && Initialized;


		[Browsable(false)]
		public new Size MaximumSize
		{
			get => base.MaximumSize;
			private set => Size = value;
		}


		[Browsable(false)]
		public new Size MinimumSize
		{
			get => base.MinimumSize;
			private set => Size = value;
		}

		[Browsable(false)]
		public new Padding Padding
		{
			get => base.Padding;
			private set => base.Padding = System.Windows.Forms.Padding.Empty;
		}

		[Browsable(false)]
		public new bool AutoSize
		{
			get => base.AutoSize;
			private set => base.AutoSize = false;
		}

		[Browsable(false)]
		public new AutoSizeMode AutoSizeMode
		{
			get => base.AutoSizeMode;
			private set => base.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowOnly;
		}

		[Browsable(false)]
		public new AutoValidate AutoValidate
		{
			get => base.AutoValidate;
			private set => base.AutoValidate = System.Windows.Forms.AutoValidate.Inherit;
		}

		[Browsable(false)]
		public new bool AutoScroll
		{
			get => base.AutoScroll;
			private set => base.AutoScroll = false;
		}

		[Browsable(false)]
		public new Size AutoScrollMargin
		{
			get => base.AutoScrollMargin;
			private set => base.AutoScrollMargin = Size.Empty;
		}

		[Browsable(false)]
		public new Size AutoScrollMinSize
		{
			get => base.AutoScrollMinSize;
			private set => base.AutoScrollMinSize = Size.Empty;
		}

		/// <summary>
		/// Does nothing here; derived panels override it.
		/// </summary>
		public virtual void SaveSetting()
		{
		}

		public virtual void RefreshDefaultWebfolder()
		{
		}
	}

	#pragma warning restore 1591
}
