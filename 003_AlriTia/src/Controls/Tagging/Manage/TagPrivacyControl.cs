/*
 * Lets the user choose a tag's visibility with three radios (private, Teams, Everyone) and raises
 * UpdateNofity when the choice changes. State comes in from an ITag through
 * SnapShot.CreateSnapShot and Restore, or through CollaborationState and SetWorkspace. It goes out
 * through CollaborationState or TakeSnapShot. Two flags gate notification: notifyUpdateEnabled is
 * cleared around programmatic changes, and holdNotifyUpdate silences events during Restore so that
 * Restore can raise a single one at the end.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlriTia.Auxilliary;
using AlriTia.Extra;

namespace AlriTia.Controls.Tagging.Manage
{
    [UsingUIFacade(true), UIFacadeAssigned(true), ToolboxItem(false)]
    public partial class TagPrivacyControl : UserControl, IUseUIFacade
    {
        public class SnapShot : ISnapShot
        {
            #region Properties

            public bool locked { get; set; }
            public bool isActionTag { get; set; }
            public bool distributionWorkspaceRadio { get; set; }
            public bool distributionPublicRadio { get; set; }
            public bool distributionPrivateRadio { get; set; }

            #endregion

            private SnapShot()
            {
            }

            /// <summary>
            /// While the radios are set, holdNotifyUpdate silences the handlers. Afterwards one
            /// UpdateNofity is raised, but only if notifyUpdateEnabled is already on. Mapping:
            /// distributionPublicRadio drives the Teams radio, and distributionWorkspaceRadio
            /// drives the Everyone radio. The radios and the Teams link are enabled only if the tag
            /// is neither locked nor an action tag.
            /// </summary>
            public void Restore(TagPrivacyControl target)
            {
                target.SuspendLayout();
                target.holdNotifyUpdate = true;
                target.distributionPrivateRadio.Checked = distributionPrivateRadio;
                target.distributionTeamsRadio.Checked = distributionPublicRadio;
                target.distributionEveryoneRadio.Checked = distributionWorkspaceRadio;
                target.distributionTeamsRadio.Enabled = target.linkLabelTeams.Enabled = (!locked && !isActionTag);
                target.distributionEveryoneRadio.Enabled = (!locked && !isActionTag);
                target.distributionPrivateRadio.Enabled = (!locked && !isActionTag);
                target.holdNotifyUpdate = false;
                target.InvokeUpdateNofity();
                target.ResumeLayout(false);
            }

            /// <summary>
            /// Only the checked states are copied, and locked and isActionTag stay false, so
            /// restoring this snapshot enables every radio.
            /// </summary>
            public static SnapShot TakeSnapShot(TagPrivacyControl host)
            {
                return new SnapShot
                {
                    distributionPublicRadio = host.distributionTeamsRadio.Checked,
                    distributionPrivateRadio = host.distributionPrivateRadio.Checked,
                    distributionWorkspaceRadio = host.distributionEveryoneRadio.Checked,
                };
            }

            /// <summary>
            /// Public 0 selects private, 1 selects Everyone and 2 selects Teams. Any other value
            /// leaves all three flags false, so Restore unchecks every radio.
            /// </summary>
            public static SnapShot CreateSnapShot(QuariVia.Data.ITag values)
            {
                return new SnapShot
                {
                    distributionWorkspaceRadio = values.Public == 1,
                    distributionPublicRadio = values.Public == 2,
                    distributionPrivateRadio = values.Public == 0,
                    locked = values.Locked,
                    isActionTag = false
                };
            }

            /// <summary>
            /// True only when private is chosen, Teams is not, and the configuration does not make
            /// the user's tags public by default.
            /// </summary>
            public bool IsDefaultState()
            {
                return this.distributionPrivateRadio && !this.distributionPublicRadio && !QuariVia.Assistants.Configuration.Instance.SetMyTagsPublicAsDefault;
            }
        }
        /// <summary>
        /// Public maps to the Teams radio, and Workspace maps to the Everyone radio.
        /// </summary>
        private enum Distribution
        {
            Private,
            Public,
            Workspace
        }

        private Distribution lastDistribution;

        public TagPrivacyControl()
        {
            InitializeComponent();
        }

        #region Properties
        public UIFacade UIFacade { get; private set; }

        #endregion

        #region Methods
        /// <summary>
        /// This flag is false after construction, so user clicks raise nothing until SetWorkspace
        /// or the CollaborationState setter has run once.
        /// </summary>
        private bool notifyUpdateEnabled = false;
        private bool holdNotifyUpdate = false;

        /// <summary>
        /// Acts only when the radio becomes checked, because being unchecked also raises
        /// CheckedChanged. It skips the holdNotifyUpdate test, so during Restore it can still set
        /// lastDistribution, while InvokeUpdateNofity suppresses the event.
        /// </summary>
        private void distributionEveryoneRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (notifyUpdateEnabled && distributionEveryoneRadio.Checked)
            {
                lastDistribution = Distribution.Workspace;
                InvokeUpdateNofity();
            }
        }

        private void distributionPublicRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (notifyUpdateEnabled && !holdNotifyUpdate && distributionTeamsRadio.Checked)
            {
                lastDistribution = Distribution.Public;
                InvokeUpdateNofity();
            }
        }

        private void distributionPrivateRadio_CheckedChanged(object sender, EventArgs e)
        {
            if (notifyUpdateEnabled && !holdNotifyUpdate && distributionPrivateRadio.Checked)
            {
                lastDistribution = Distribution.Private;
                InvokeUpdateNofity();
            }
        }

        /// <summary>
        /// Checking one radio auto-unchecks its siblings in the panel, so only the matching branch
        /// is needed. Notification ends up on whatever it was before.
        /// </summary>
        private void UpdateDistribution()
        {
            notifyUpdateEnabled = false;
            if (lastDistribution == Distribution.Private)
            {
                distributionPrivateRadio.Checked = true;
            }
            if (lastDistribution == Distribution.Public)
            {
                distributionTeamsRadio.Checked = true;
            }
            if (lastDistribution == Distribution.Workspace)
            {
                distributionEveryoneRadio.Checked = true;
            }
            notifyUpdateEnabled = true;
        }


        public void SetUIFacade(UIFacade facade)
        {
            UIFacade = facade;
        }

        public event EventHandler UpdateNofity;
        private void InvokeUpdateNofity()
        {
            if (!notifyUpdateEnabled || holdNotifyUpdate) return;
            if (UpdateNofity != null) UpdateNofity(this, EventArgs.Empty);
        }

        public void SetWorkspace()
        {
            lastDistribution = Distribution.Workspace;
            UpdateDistribution();
        }

        public AlriTia.Extra.MoreQuameLia.MetaData.TagCollaboration CollaborationState
        {
            // The radios are tested in the order private, Teams, Everyone; if none is checked, the
            // result falls back to Me.
            get
            {
                if (distributionPrivateRadio.Checked) return AlriTia.Extra.MoreQuameLia.MetaData.TagCollaboration.Me;
                else if (distributionTeamsRadio.Checked) return AlriTia.Extra.MoreQuameLia.MetaData.TagCollaboration.Teams;
                else if (distributionEveryoneRadio.Checked) return AlriTia.Extra.MoreQuameLia.MetaData.TagCollaboration.Everyone;
                else return AlriTia.Extra.MoreQuameLia.MetaData.TagCollaboration.Me;
            }
            // Leaves lastDistribution unchanged. For Everyone, Teams is checked first and then
            // Everyone, which auto-unchecks Teams. A value outside the three cases changes no
            // radio but still turns notification on.
            set
            {
                notifyUpdateEnabled = false;
                switch (value)
                {
                    case AlriTia.Extra.MoreQuameLia.MetaData.TagCollaboration.Me:
                        distributionPrivateRadio.Checked = true;
                        distributionTeamsRadio.Checked = false;
                        distributionEveryoneRadio.Checked = false;
                        break;
                    case AlriTia.Extra.MoreQuameLia.MetaData.TagCollaboration.Teams:
                        distributionPrivateRadio.Checked = false;
                        distributionTeamsRadio.Checked = true;
                        distributionEveryoneRadio.Checked = false;
                        break;
                    case AlriTia.Extra.MoreQuameLia.MetaData.TagCollaboration.Everyone:
                        distributionPrivateRadio.Checked = false;
                        distributionTeamsRadio.Checked = true;
                        distributionEveryoneRadio.Checked = true;
                        break;
                }
                notifyUpdateEnabled = true;

            }
        }

        /// <summary>
        /// A locked tag leaves the radios disabled.
        /// </summary>
        public void LoadTag(QuariVia.Data.ITag tag)
        {
            SnapShot.CreateSnapShot(tag).Restore(this);
        }
        #endregion
    }
}
