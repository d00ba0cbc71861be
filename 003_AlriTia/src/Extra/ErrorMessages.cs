using System.Windows.Forms;

namespace AlriTia.Extra
{
    /// <summary>
    /// The warnings the UI shows when the user's input cannot be used.
    /// </summary>
    public static class ErrorMessages
    {
        private static void Show(string text, string title)
        {
            MessageBox.Show(text, title, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        public static class Dialogs
        {
            public static class CreateTag
            {
                public static void TagNameEmpty()
                {
                    Show("Please enter a name.", "Create");
                }

                public static void TagAlreadyExists(string caption)
                {
                    Show(string.Format("'{0}' already exists.", caption), "Create");
                }
            }

            public static class Manage
            {
                public static void CategoryNotFound()
                {
                    Show("The category was not found.", "Manage");
                }
            }

            public static class CreateSimpleContact
            {
                public static void InvalidEmailAddress()
                {
                    Show("Please enter a valid e-mail address.", "Create Contact");
                }
            }
        }

        public static class Wall
        {
            public static void AttachmentsWereAlreadyAttached(int count)
            {
                Show(count == 1 ? "1 file was already attached and was not added again."
                    : string.Format("{0} files were already attached and were not added again.", count), "Attachments");
            }

            public static void SubjectIsEmpty()
            {
                Show("Please enter a subject.", "Discussion");
            }

            public static void ShareWithFieldIsEmpty()
            {
                Show("Please choose whom to share with.", "Discussion");
            }

            public static void CommentShareWithFieldIsEmpty()
            {
                Show("Please choose whom to share the comment with.", "Comment");
            }
        }
    }
}
