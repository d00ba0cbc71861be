/*
 * Holds the data of one guide tip (its text, an action string, a has-action flag, tooltip and
 * action texts and an icon number) as plain read-write properties over backing fields.
 */
using System;
using System.Windows.Forms;

namespace QuariVia.Assistants.Tips
{
	public class GuideTipClass : IGuideTip
	{
		private string _text;
		private string _action;
		private bool _hasAction;
		private string _toolTipText;
		private string _actionText;
		private int _tipIcon;
		public GuideTipClass()
		{
			// The parameterless form starts with HasAction true, while every string stays null and
			// TipIcon stays zero.
			HasAction = true;
		}
		/// <summary>
		/// Action is not set here, so it stays null, and TipIcon stays zero.
		/// </summary>
		public GuideTipClass(string text, bool hasaction, string tooltiptext, string actiontext)
		{
			Text = text;
			HasAction = hasaction;
			ToolTipText = tooltiptext;
			ActionText = actiontext;
		}
		public string Text
		{
			get { return _text; }
			set { _text = value; }
		}
		public string Action
		{
			get { return _action; }
			set { _action = value; }
		}
		public bool HasAction
		{
			get { return _hasAction; }
			set { _hasAction = value; }
		}
		public string ToolTipText
		{
			get { return _toolTipText; }
			set { _toolTipText = value; }
		}
		public string ActionText
		{
			get { return _actionText; }
			set { _actionText = value; }
		}

		public int TipIcon
		{
			get { return _tipIcon; }
			set { _tipIcon = value; }
		}
	}
}
