using System;
using System.Drawing;
using System.Windows.Forms;
using veltatra;
using veltatra.MAPI;

namespace lbxutl32.UI
{
    /// <summary>Read-only preview of a message (subject, sender and text), for items in junk or deleted folders.</summary>
    public sealed class TPreview : UserControl
    {
        readonly Label m_Header = new Label { Dock = DockStyle.Top, Height = 40, Padding = new Padding(4), BackColor = Color.White };
        readonly TextBox m_Body = new TextBox { Dock = DockStyle.Fill, Multiline = true, ReadOnly = true, ScrollBars = ScrollBars.Vertical, BorderStyle = BorderStyle.None, BackColor = Color.White };
        public TPreview()
        {
            Controls.Add(m_Body);
            Controls.Add(m_Header);
        }
        public void Preview(IMAPIOBJECT msg)
        {
            string subject = null, sender = null;
            object body = null;
            if (null != msg && CCOM.SUCCEEDED(msg.GetProps(new[] { PSETID.PROP_TAG(PT.UNICODE, PIDTAG.SUBJECT_W), PSETID.PROP_TAG(PT.UNICODE, PIDTAG.SENDER_NAME) }, out object[] v)) && null != v)
            {
                object[] r = v.Length > 0 && v[0] is object[] row ? row : v;
                subject = r.Length > 0 ? r[0] as string : null;
                sender = r.Length > 1 ? r[1] as string : null;
            }
            if (null != msg && null != MAPISUPPORT.Session.Support) MAPISUPPORT.Session.Support.ReadBody(msg, false, out body);
            m_Header.Text = string.Format("{0}{1}{2}", subject, Environment.NewLine, sender);
            m_Body.Text = body as string ?? string.Empty;
        }
    }
}
