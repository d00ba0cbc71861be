/*
 * Static helpers that show modal confirmations and warnings and hand the user's choice back as a
 * DialogResult for the caller to compare. Most wrap MessageBox.Show with a fixed title, button
 * set, icon and default button, and nested classes group the prompts by area: wall, sidebar,
 * manage and toolbar. Yes/No prompts mostly default to the second button, No, so pressing Enter
 * does not confirm. Save prompts default to Cancel. Two prompts use a custom message window
 * instead, and one of them also reports a checkbox state through an out parameter.
 */
using System.Windows.Forms;
using System.Windows.Forms.Design;
using QuariVia.Data;
using QuariVia.Extentions;
using QuariVia.Presentations;

namespace AlriTia.Proxies
{
    /// <summary>
    /// Holds only static members and keeps no state between calls.
    /// </summary>
    internal class ConfirmationProxy
    {
        /// <summary>
        /// Offers Yes, No or Cancel; Cancel is the default, so Enter neither saves nor discards.
        /// </summary>
        public static DialogResult SaveDraftConfirmation()
        {
            return MessageBox.Show(string.Format("It seems you have made some changes. Would you like to save them as a draft?"), "Save draft",
                                   MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
        }

        /// <summary>
        /// The caption is shown in quotes, and a null caption formats as empty text.
        /// ActionItemMenu.Delete goes ahead only when this returns Yes.
        /// </summary>
        public static DialogResult DeleteItem(string caption)
        {
            return MessageBox.Show(string.Format("Are you sure you want to delete '{0}'?", caption), "Delete Confirmation",
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }

        /// <summary>
        /// Same dialog as DeleteItem, including its title, but with "remove" wording.
        /// </summary>
        public static DialogResult RemoveItem(string caption)
        {
            return MessageBox.Show(string.Format("Are you sure you want to remove '{0}'?", caption), "Delete Confirmation",
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
        }

        #region Nested type: Manage

        public sealed class Wall
        {
            /// <summary>
            /// Yes/No prompt with No as the default.
            /// </summary>
            public static DialogResult SendEmptyComment()
            {
                return MessageBox.Show(string.Format("Are you sure you want to send an empty message?"), "Delete Confirmation",
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            }
        }

        public sealed class SideBar
        {
            /// <summary>
            /// The message text comes from the text resources; unlike most prompts here, the first
            /// button, Yes, is the default.
            /// </summary>
            public static DialogResult CloseTips()
            {
                return MessageBox.Show(string.Format(TextsResources.Instance.GetTitleText(TitlesENUM.sure_close_tips)), "Hide 'Get Started'",
                       MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1);
            }

            [Updated("Alex", "23/1/2013")]
            public static DialogResult PublishItem(string itemName)
            {
                // The item name goes into the first sentence, and "\n" puts the question on its
                // own line; No is the default.
                return MessageBox.Show(string.Format("You are about to publish this version of {0}.\nDo you want to continue?",
                        itemName), "Publish", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
            }

            [Updated("Alex", "23/1/2013")]
            public static DialogResult UnPublishItem()
            {
                return MessageBox.Show(string.Format("Are you sure you want to unpublish this version?"), "Publish", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button2);
            }

            [Updated("Alex", "3/2/2013")]
            public static DialogResult ProtectItem(string itemName)
            {
                // Same layout as PublishItem: the item name appears in the text, and No is the
                // default.
                return MessageBox.Show(string.Format("You are about to make this document protected. {0}.\nDo you want to continue?",
                        itemName), "Protect", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button2);
            }

            [Updated("Alex", "3/2/2013")]
            public static DialogResult UnProtectItem()
            {
                return MessageBox.Show(string.Format("Are you sure you want to remove protection?"), "Remove Protection", MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk,
                        MessageBoxDefaultButton.Button2);
            }

            [Updated("Alex", "23/1/2013")]
            public static DialogResult ResetDocumentConfirmation()
            {
                // Uses the custom message window with two button labels passed in order, "No" then
                // "Yes"; the result is whatever its ShowDialog returns.
                Windows.MessageBoxImpera message = Windows.MessageBoxImpera.CreateMessage("Reset Confirmation", "You are about to make this version of this document independent. QuameLia will keep new versions of this document independent of the previous versions.\nAre you sure you want to continue?", "No", "Yes");
                return message.ShowDialog();
            }
        }

        #region Nested type: Manage

        public sealed class Manage
        {
            /// <summary>
            /// Warns that nothing will be applied; No is the default.
            /// </summary>
            public static DialogResult Cancel()
            {
                return MessageBox.Show(string.Format("Are you sure you want to cancel?\nNo Changes will take effect."), "Cancel Confirmation",
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            }

            /// <summary>
            /// Yes saves, No discards, and Cancel, the default, keeps the user where they are.
            /// </summary>
            public static DialogResult ExitAndSaveConfirmation()
            {
                return MessageBox.Show(string.Format("Do you want to save the changes you have made?"), "Save Confirmation",
                                   MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button3);
            }

            /// <summary>
            /// Shows a warning only and returns nothing, so the caller cannot branch on it.
            /// </summary>
            public static void CategoryNameIsEmpty()
            {
                MessageBox.Show(string.Format("Category's name cannot be empty."), "Invalid input", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }

            public static void CategoryAlreadyExists()
            {
                MessageBox.Show(string.Format("A Category with the same name already exists."), "Invalid input", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }

            public static DialogResult RemoveTag(string caption)
            {
                return MessageBox.Show(string.Format("Are you sure you remove '{0}'?\nChanges will take effect only after you will click Done.",
                                                         caption), "Remove Confirmation",
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            }

            /// <summary>
            /// Builds the text line by line: the caption question first, an extra warning only when
            /// the tagging assistant reports at least one item in the category, then the note about
            /// Done. For example, a category with 3 items gets three lines, while an empty one gets
            /// two.
            /// </summary>
            public static DialogResult RemoveCategory(CategoryClass category)
            {
                var sb = new System.Text.StringBuilder();
                sb.AppendFormat("Are you sure you remove '{0}'?\n", category.Caption);
                if (QuariVia.Assistants.Tagging.Instance.GetCategoryItems(category.ID).Count > 0)
                    sb.AppendLine("All workspaces under this catogory will also be deleted.");
                sb.AppendLine("Changes will take effect only after you will click Done.");
                return MessageBox.Show(sb.ToString(), "Remove Confirmation",
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            }

            /// <summary>
            /// The text depends on whether the current user created the workspace; both variants
            /// default to No.
            /// </summary>
            public static DialogResult WorkspaceToTag(bool creatorIsMe)
            {
                if (creatorIsMe)
                    return MessageBox.Show(string.Format("You are about to change a Workspace into a Tag. This will effect all workspace members. Are you sure you want to continue?\nChanges will take effect only after you will click Done."), "Cancel Confirmation",
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
                else
                    return MessageBox.Show(string.Format("You are about to change a Shared Workspace. To apply this change you will need to leave the workspace first.\nAre you sure you want to continue?\nChanges will take effect only after you will click Done."), "Cancel Confirmation",
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            }

            public static DialogResult WorkspaceChange()
            {
                return MessageBox.Show(string.Format("There are other people sharing content in this workspace.\nAre you sure you want to stop sharing the workspace?"), "Cancel Confirmation",
                                   MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            }

            //To-Do

            internal static DialogResult ToDoRequestDelete(string itemCaption, string relatedCaption)
            {
                // Names the item and the related item that goes with it; No is the default.
                return MessageBox.Show(string.Format("You are about to remove '{0}'.\n This will also remove '{1}'.\n Are you sure you want to continue?",
                             itemCaption, relatedCaption), "Remove Confirmation", MessageBoxButtons.YesNo, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2);
            }
        }

        #endregion

        #endregion

        #region Nested type: Toolbar

        public sealed class Toolbar
        {
            /// <summary>
            /// Custom window with Cancel and Share buttons and an unchecked "don't show again" box.
            /// The box state is read after the dialog closes and returned through checkState
            /// whichever button was pressed.
            /// </summary>
            public static DialogResult CollaborationConfirmation(string shareTo, out bool checkState)
            {
                var message = Windows.MessageBoxImpera.CreateMessage(
                    "Share", string.Format("Adding the content to the workspace {0} will share it automatically to other members of the workspaces.", shareTo), "Cancel", "Share", "Don't show this warning again.", false);
                var result = message.ShowDialog();
                checkState = message.CheckBoxChecked;
                return result;
            }
        }

        #endregion
    }
}
