/*
 * Lets the user choose one of three category kinds with radio buttons: a simple category, action
 * items, or single choice. Any change in the selection closes the parent form. LoadValues sets the
 * initial state while holdClose is set, so loading the values does not close the form.
 */
namespace AlriTia.Controls.Tagging.Categories
{
	using System;
	using System.Windows.Forms;

	using AlriTia.Auxilliary;
	using Diagnostic;

	[NoNeedForUIFacade]
	public partial class CategoriesAdvancedPanel : UserControl, IDialogPaneProxy
	{
		public CategoriesAdvancedPanel()
		{
			InitializeComponent();
		}

		public bool CanParentCloseOnDeactivate
		{
			get { return true; }
		}

		bool holdClose;
		public bool HoldCloseOnDeactivate { get; set; }

		public bool IsSingleChoice { get { return radioSingle.Checked; } private set { radioSingle.Checked = value; } }
		public bool IsWorkflowCategory { get { return radioActionItems.Checked; } private set { radioActionItems.Checked = value; } }

		public void LoadValues(bool singleChoise, bool actionItems)
		{
			try
			{
				try
				{
					holdClose = true;

					IsSingleChoice = singleChoise;
					IsWorkflowCategory = actionItems;
					// Simple is checked only when both flags are false. For example, (false,
					// false) checks radioSimple, and (true, false) checks radioSingle.
					radioSimple.Checked = !singleChoise && !actionItems;
				}
				catch (Exception ex)
				{
					Errors.OnError(this, ex);
				}
			}
			finally
			{
				holdClose = false;
			}
		}

		private void radioSimple_CheckedChanged(object sender, EventArgs e)
		{
			// Setting Checked in LoadValues also raises this handler, and this return keeps that
			// from closing the form.
			if (holdClose) return;

			var parent = ParentForm;
			if (parent != null)
			{
				parent.Close();
			}
		}
	}
}
