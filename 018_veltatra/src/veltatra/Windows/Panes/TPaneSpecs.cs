/*
 * Holds one pane's layout and state: dock side, location, size, thickness, visibility and several
 * flags that other code reads and sets through small internal accessors. SetW and SetFt change the
 * size or position on an axis chosen by the dock side, and _RecT turns location and size into a
 * RECT. The Visible setter records in _SkipState whether visibility really changed, and
 * CanCallOpenView reports that flag only while the pane is visible.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Runtime.InteropServices;
using veltatra.Panes;
using veltatra.WinAPI;

namespace veltatra.Windows.Panes
{
	[ToolboxItem(false)]
	[ComVisible(false)]
	public class TPaneSpecs : Component
	{
		private IContainer components;

		internal bool _Visible;

		internal Point _Location = new Point(0, 0);

		/// <summary>
		/// Starts as an empty 0 by 0 size.
		/// </summary>
		internal Size _Size = new Size(new Point(0, 0));

		/// <summary>
		/// Starting value matches the DefaultValue of 32 declared on Size.
		/// </summary>
		internal int _Thickness = 32;

		private DockType _Type;

		private bool _Static;

		private bool _SkipState;

		private bool _CanCallOpenView;

		private bool _SkipSetState;

		public TPaneSpecs()
		{
			InitializeComponent();
		}

		public TPaneSpecs(IContainer container)
		{
			container.Add(this);
			InitializeComponent();
		}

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
			components = new Container();
		}

		[Category("Layout")]
		[Browsable(true)]
		[DefaultValue(typeof(DockType), "Fill")]
		public DockType ViewDockType
		{
			get
			{
				return _Type;
			}
			set
			{
				_Type = value;
			}
		}

		[Browsable(true)]
		[Category("Layout")]
		public Point Location => _Location;

		[Browsable(true)]
		[Category("Layout")]
		public Size SizeL => _Size;

		/// <summary>
		/// Size is the pane's thickness; the rectangle's extent is exposed as SizeL.
		/// </summary>
		[DefaultValue(32)]
		[Browsable(true)]
		[Category("Layout")]
		public int Size
		{
			get
			{
				return _Thickness;
			}
			set
			{
				// Negative input is stored as its magnitude, so -10 becomes 10; int.MinValue makes
				// Math.Abs throw OverflowException.
				_Thickness = Math.Abs(value);
			}
		}

		[DefaultValue(false)]
		[Browsable(true)]
		[Category("Behavior")]
		public bool Visible
		{
			get
			{
				return _Visible;
			}
			set
			{
				// The flag becomes true only when the value changes and is cleared when the same
				// value is set again: false to true sets it, true to true clears it.
				SkipState(!(value == _Visible));
				_Visible = value;
			}
		}

		[Browsable(true)]
		[DefaultValue(false)]
		[Category("Behavior")]
		public bool Static
		{
			get
			{
				return _Static;
			}
			set
			{
				_Static = value;
			}
		}

		[Browsable(false)]
		public bool CanCallOpenView
		{
			get
			{
				// Returns the visibility-change flag read by State, not _CanCallOpenView, and
				// false whenever the pane is hidden.
				if (Visible)
				{
					return State();
				}
				return false;
			}
		}

		/// <summary>
		/// Right and bottom are location plus size: location (10,20) with size 100x30 gives left
		/// 10, top 20, right 110, bottom 50.
		/// </summary>
		internal RECT _RecT()
		{
			return new RECT
			{
				left = _Location.X,
				top = _Location.Y,
				right = _Location.X + _Size.Width,
				bottom = _Location.Y + _Size.Height
			};
		}

		/// <summary>
		/// Top and Bottom panes grow in width, Left and Right panes in height; a Fill pane is left
		/// unchanged. A negative Val shrinks.
		/// </summary>
		internal void SetW(int Val)
		{
			if (ViewDockType == DockType.Top || ViewDockType == DockType.Bottom)
			{
				_Size.Width += Val;
			}
			else if (ViewDockType == DockType.Right || ViewDockType == DockType.Left)
			{
				_Size.Height += Val;
			}
		}

		/// <summary>
		/// Top and Bottom panes move vertically, Left and Right panes horizontally; a Fill pane
		/// does not move.
		/// </summary>
		internal void SetFt(int Val)
		{
			if (ViewDockType == DockType.Top || ViewDockType == DockType.Bottom)
			{
				_Location.Y += Val;
			}
			else if (ViewDockType == DockType.Right || ViewDockType == DockType.Left)
			{
				_Location.X += Val;
			}
		}

		private bool _Active, _UserDropDown, _AutoResize, _AutoScroll;

		/// <summary>Fits the contained control to the pane.</summary>
		internal bool AutoResize() { return _AutoResize; }
		/// <summary>Scrolls the pane's content.</summary>
		internal bool AutoScroll() { return _AutoScroll; }
		/// <summary>A command-bar pane that drops a window down is shown pressed while it is active.</summary>
		internal bool IsDown() { return _UserDropDown && _Active; }
		/// <summary>An active command-bar pane is placed even while hidden.</summary>
		internal bool NoUpdate() { return _Active; }
		internal void SetActive(bool Val) { _Active = Val; }
		internal void SetUserDropDown(bool Val) { _UserDropDown = Val; }

		/// <summary>
		/// Returns the flag written by SkipState and by the Visible setter.
		/// </summary>
		internal bool State()
		{
			return _SkipState;
		}

		internal void SkipState(bool Val)
		{
			_SkipState = Val;
		}

		internal bool GetSkipSetState()
		{
			return _SkipSetState;
		}

		internal void SetSkipSetState(bool Val)
		{
			_SkipSetState = Val;
		}

		internal bool GetCanCallOpenView()
		{
			return _CanCallOpenView;
		}

		internal void SetCanCallOpenView(bool Val)
		{
			_CanCallOpenView = Val;
		}

		/// <summary>
		/// Gives the dock side's name, such as "Left".
		/// </summary>
		public override string ToString()
		{
			return string.Format("{0}", ViewDockType.ToString());
		}
	}
}
