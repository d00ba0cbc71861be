/*
 * Edits a tag's distribution settings: an "All" or "Restricted To" choice, an owner list with an
 * edit link, and a keyword box with a checkbox. LoadTag fills the list from the tag's owners and
 * picks the radio. The edit link or a double-click on the list opens the members dialog, whose
 * callback refills the list.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using QuariVia.Data;
using static AlriTia.Extra.More.Generics;
using AlriTia.Windows;
using UIInfrastructure.Strategies;
using AlriTia.Proxies;
using AlriTia.Auxilliary;

namespace AlriTia.Controls.Tagging.Manage
{
  [NoNeedForUIFacade]
    public partial class TagAdvancedProperties : UserControl
    {
        public TagAdvancedProperties()
        {
            InitializeComponent();
        }
        public bool Everyone
        {
            get { return distributionEveryoneRadio.Checked; }
        }

        public List<IShareWith> Owners
        {
            get
            {
                return listboxOwners.Items;
            }
        }

        public void LoadTag(ITag tag)
        {
            listboxOwners.PopulateSortAndAddMeFirst<ContactClass>(tag.Owners);
            // With one owner the control shows All, so only a second owner makes it Restricted.
            distributionRestrictedRadio.Checked = tag.Owners.Count > 1;
        }

        private void distributionRestrictedRadio_CheckedChanged(object sender, EventArgs e)
        {
            // Both radios share this handler, so the list and link are enabled only while
            // Restricted is checked.
            listboxOwners.Enabled = linkLabelEditMembers.Enabled = distributionRestrictedRadio.Checked;
        }

        private void exTextBoxKeywords_TextChangedEvent(object sender, EventArgs e)
        {
            // The checkbox follows the text: any text ticks it, and an empty box clears it.
            if (exTextBoxKeywords.TextLength > 0 && !checkboxKeywords.Checked)
                checkboxKeywords.Checked = true;
            else if (exTextBoxKeywords.TextLength == 0 && checkboxKeywords.Checked)
                checkboxKeywords.Checked = false;
        }

        private void linkLabelEditMembers_Click(object sender, EventArgs e)
        {
            ManageMembers();
        }

        private void listboxOwners_DoubleClick(object sender, EventArgs e)
        {
            ManageMembers();
        }

        private void ManageMembers()
        {
            List<IShareWith> item = listboxOwners.Items;
            // Entries matching IsItMe are removed before the dialog, and AfterManageMembers adds
            // them back first.
            item.RemoveAll(UIConfigurationProxy.IsItMe);
            DialogsAssistant.ManageMembersDialog(Handle, item, AfterManageMembers);
        }

        private void AfterManageMembers(object sender, EventArgs<List<IShareWith>> e)
        {
            listboxOwners.PopulateSortAndAddMeFirst<IShareWith>(e.Item);
            // The dialog's list excludes those removed entries, so any member at all means
            // Restricted.
            distributionRestrictedRadio.Checked = e.Item.Count > 0;
        }
    }

}
