using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Extra;

namespace AlriTia.Windows.Manage
{
    /// <summary>
    /// Editable fields of a contact in the manage dialog; its SnapShot carries them to a
    /// ContactBuffer.
    /// </summary>
    [ToolboxItem(false)]
    public class ContactPropertiesControl : UserControl
    {
        private readonly TextBox[] fields = new TextBox[6];
        private static readonly string[] captions = { "Name:", "Title:", "Company:", "E-mail:", "Work phone:", "Mobile:" };

        public ContactPropertiesControl()
        {
            SuspendLayout();
            for (int i = 0; i < fields.Length; i++)
            {
                Controls.Add(new Label { AutoSize = true, Location = new Point(6, 9 + i * 26), Text = captions[i] });
                Controls.Add(fields[i] = new TextBox
                {
                    Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right,
                    Location = new Point(80, 6 + i * 26),
                    Size = new Size(164, 20),
                    TabIndex = i
                });
            }
            Name = "ContactPropertiesControl";
            Size = new Size(250, 170);
            ResumeLayout(false);
        }

        public void LoadContact(IContact contact)
        {
            if (contact != null) SnapShot.CreateSnapShot(contact).Restore(this);
        }

        public class SnapShot : ISnapShot
        {
            private SnapShot()
            {
            }

            public string Caption { get; set; }
            public string Title { get; set; }
            public string CompanyName { get; set; }
            public string Email { get; set; }
            public string Workphone { get; set; }
            public string Mobile { get; set; }

            private string[] Values
            {
                get { return new[] { Caption, Title, CompanyName, Email, Workphone, Mobile }; }
            }

            public void Restore(ContactPropertiesControl target)
            {
                string[] values = Values;
                for (int i = 0; i < values.Length; i++) target.fields[i].Text = values[i] ?? string.Empty;
            }

            public static SnapShot TakeSnapShot(ContactPropertiesControl host)
            {
                TextBox[] fields = host.fields;
                return new SnapShot { Caption = fields[0].Text, Title = fields[1].Text, CompanyName = fields[2].Text, Email = fields[3].Text, Workphone = fields[4].Text, Mobile = fields[5].Text };
            }

            public static SnapShot CreateSnapShot(IContact contact)
            {
                return new SnapShot
                {
                    Caption = contact.Caption,
                    Title = contact.Title,
                    CompanyName = contact.CompanyName,
                    Email = contact.Email,
                    Workphone = contact.Workphone,
                    Mobile = contact.Mobile
                };
            }

            public bool IsDefaultState()
            {
                return System.Array.TrueForAll(Values, string.IsNullOrEmpty);
            }
        }
    }
}
