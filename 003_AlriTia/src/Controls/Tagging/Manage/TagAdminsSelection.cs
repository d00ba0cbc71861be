using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Auxilliary;
using static AlriTia.Extra.More.Generics;

namespace AlriTia.Controls.Tagging.Manage
{
    /// <summary>
    /// Picks the admins of a restricted workspace among its contacts. The locked ones (the
    /// current user, the creator) stay checked; OK reports the checked contacts through Callback
    /// and closes the window.
    /// </summary>
    [NoNeedForUIFacade]
    [ToolboxItem(false)]
    public class TagAdminsSelection : UserControl, IDialogPaneProxy
    {
        private readonly CheckedListBox listContacts;
        private readonly Button buttonOK;
        private readonly List<IShareWith> contacts = new List<IShareWith>();
        private Predicate<IShareWith> lockedCondition;

        public TagAdminsSelection()
        {
            SuspendLayout();
            var label = new Label { AutoSize = true, Location = new Point(4, 4), Text = "Workspace admins:" };
            listContacts = new CheckedListBox
            {
                Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right,
                CheckOnClick = true,
                IntegralHeight = false,
                Location = new Point(4, 22),
                Size = new Size(212, 140)
            };
            listContacts.ItemCheck += listContacts_ItemCheck;
            buttonOK = new Button { Anchor = AnchorStyles.Bottom | AnchorStyles.Right, Location = new Point(141, 168), Size = new Size(75, 23), Text = "OK" };
            buttonOK.Click += buttonOK_Click;
            Controls.AddRange(new Control[] { label, listContacts, buttonOK });
            Name = "TagAdminsSelection";
            Size = new Size(220, 195);
            ResumeLayout(false);
        }

        public EventHandler<EventArgs<List<IShareWith>>> Callback { get; set; }

        public bool CanParentCloseOnDeactivate
        {
            get { return true; }
        }

        public bool HoldCloseOnDeactivate { get; set; }

        /// <summary>
        /// Lists the admins and the candidates (each contact once), the admins checked.
        /// </summary>
        public void LoadData(List<IShareWith> admins, List<IShareWith> candidates, Predicate<IShareWith> locked)
        {
            lockedCondition = locked;
            contacts.Clear();
            listContacts.Items.Clear();
            var all = new List<IShareWith>(admins ?? new List<IShareWith>());
            all.AddRange(candidates ?? new List<IShareWith>());
            foreach (IShareWith contact in all)
            {
                if (contact == null || contacts.Exists(c => c.ID == contact.ID)) continue;
                contacts.Add(contact);
                bool isAdmin = admins != null && admins.Exists(a => a != null && a.ID == contact.ID);
                listContacts.Items.Add(contact.Caption, isAdmin || IsLocked(contact));
            }
        }

        private bool IsLocked(IShareWith contact)
        {
            return lockedCondition != null && lockedCondition(contact);
        }

        private void listContacts_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Locked admins cannot be unchecked.
            if (e.NewValue == CheckState.Unchecked && IsLocked(contacts[e.Index]))
                e.NewValue = CheckState.Checked;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            var selected = new List<IShareWith>();
            foreach (int index in listContacts.CheckedIndices) selected.Add(contacts[index]);
            var callback = Callback;
            if (callback != null) callback(this, new EventArgs<List<IShareWith>>(selected));
            if (ParentForm != null) ParentForm.Close();
        }
    }
}
