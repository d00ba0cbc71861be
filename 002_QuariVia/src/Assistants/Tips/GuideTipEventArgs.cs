/*
 * Event data that carries an action string and a Handled flag, both freely settable.
 */
using System;
using QuariVia.Assistants.Tips;

namespace QuariVia.Assistants.Tips
{
	public class GuideTipEventArgs : EventArgs
	{
		private bool _handled;
		private string _actionString;
		/// <summary>
		/// Handled starts false until some handler sets it.
		/// </summary>
		public bool Handled
		{
			get { return this._handled; }
			set { this._handled = value; }
		}

		public string ActionString
		{
			get { return this._actionString; }
			set { this._actionString = value; }
		}
	}
}
