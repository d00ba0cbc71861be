using System.Collections.Generic;
using QuariVia.Assistants;
using QuariVia.Data;
using AlriTia.Controls.Tagging.Manage;
using AlriTia.Proxies;

namespace AlriTia.Windows.Tagging
{
    /// <summary>
    /// A tag being prepared in the UI (not stored yet): the dialogs fill it, then create it.
    /// </summary>
    public class PreTagDataContainer : TagClass
    {
        /// <summary>
        /// Name, star, category and privacy from the properties control.
        /// </summary>
        public void UpdateFromSnapShot(TagPropertiesControl.SnapShot snapShot)
        {
            Caption = snapShot.nameField;
            Starred = snapShot.starred;
            if (snapShot.categoryField != null && snapShot.categoryField.SelectedCategory != null)
                ObjectID = snapShot.categoryField.SelectedCategory.ObjectID;
            SetPrivacy(snapShot.TagPrivacyControlSnapShot);
            IconID = Icons.Instance.GetTagIconID(this);
        }

        public void UpdateFromSnapShot(TagExPropertiesControl.SnapShot snapShot)
        {
            UpdateFromSnapShot(snapShot.TagPropertiesSnapShot);
            ReDirect = snapShot.Redirect;
            Details = snapShot.Description;
            CollaborationKey = snapShot.CollaborationKey;
            ShareWith = snapShot.workspaceContactsField;
            Owners = snapShot.Admins;
            IsRestricted = snapShot.IsRestricted;
            Keywords = snapShot.Keywords;
            UseKeywords = snapShot.UseKeywords;
            Hidden = snapShot.Hidden;
            IconID = Icons.Instance.GetTagIconID(this);
        }

        public void UpdateFromSnapShot(TagSimplePropertiesControl.SnapShot snapShot)
        {
            Caption = snapShot.nameField;
            ObjectID = snapShot.ObjectID;
            ShareWith = snapShot.workspaceContactsField;
            Owners = snapShot.Owners;
            IconID = Icons.Instance.GetTagIconID(this);
        }

        public void UpdateFromSnapShot(TagCustomPropertiesControl.SnapShot snapShot)
        {
            if (snapShot.categoryField != null && snapShot.categoryField.SelectedCategory != null)
                ObjectID = snapShot.categoryField.SelectedCategory.ObjectID;
            SetPrivacy(snapShot.TagPrivacySnapShot);
            IsRestricted = snapShot.IsRestricted;
            ShareWith = snapShot.workspaceContactsField;
            CollaborationToolIDs = snapShot.CollaborationToolIDs;
            CollaborationKey = snapShot.CollaborationKey;
            Details = snapShot.Description;
            Keywords = snapShot.Keywords;
            UseKeywords = snapShot.UseKeywords;
            ReDirect = snapShot.Redirect;
            Hidden = snapShot.Hidden;
            Owners = snapShot.Admins;
            IconID = Icons.Instance.GetTagIconID(this);
        }

        /// <summary>
        /// The first checked option decides: private gives 0, teams 2, workspace 1; with none
        /// checked Public keeps its value.
        /// </summary>
        private void SetPrivacy(TagPrivacyControl.SnapShot privacy)
        {
            if (privacy == null) return;
            if (privacy.distributionPrivateRadio) Public = 0;
            else if (privacy.distributionPublicRadio) Public = 2;
            else if (privacy.distributionWorkspaceRadio) Public = 1;
        }

        /// <summary>
        /// Creates the prepared tag in the store (a workspace when it is one or has the workspace
        /// distribution) and returns it.
        /// </summary>
        public TagClass Instantiate()
        {
            TagClass created = IsWorkspace || Public == 1
                ? DataProxy.CreateWorkspace(Caption, ObjectID, Details, ShareWith ?? new List<IShareWith>(), IsRestricted, CollaborationToolIDs, Public)
                : DataProxy.CreateTag(Caption, ObjectID, Public > 0, Details, Keywords);
            if (created == null) return null;
            if (Starred) QuariVia.Assistants.Tagging.Instance.DoStar(created, true);
            if (Hidden) QuariVia.Assistants.Tagging.Instance.HideTag(created.ID);
            return created;
        }
    }

    /// <summary>
    /// A contact being prepared in the UI (not stored yet).
    /// </summary>
    public class PreContactDataContainer : ContactClass
    {
    }
}
