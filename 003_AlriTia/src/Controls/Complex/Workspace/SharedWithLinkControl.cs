/*
 * A link label summarises who an element is shared with and lets the user edit that list.
 * LoadElement stores the element and an ID to hide, then filters the element's ShareWith list and
 * passes it to ReloadText. ReloadText picks the wording and, when AsLink is on, stretches the
 * clickable area over the whole text. Clicking the link fetches the current members through the
 * tagging assistant and opens a members dialog. The dialog's callback writes the chosen members
 * back and calls LoadElement again so the text catches up. Each update path returns early on a
 * disposed control or one without a window handle.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using AlriTia.Auxilliary;
using QuariVia.Data;
using static AlriTia.Extra.More.Generics;
using AlriTia.Windows;

namespace AlriTia.Controls.Complex.Workspace
{
    [NoNeedForUIFacade]
    public class SharedWithLinkControl : LinkLabel
    {
        private IData element;
        private bool asLink = true;
        /// <summary>
        /// ID of a share entry left out of the text, where 0 means nothing is excluded. It is kept
        /// so that ReloadElement and the members callback can reapply the same filter.
        /// </summary>
        protected long excludedID = 0;

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// C'tor
        /// </summary>
        public SharedWithLinkControl()
        {
            InitializeComponent();
        }

        public bool AsLink
        {
            get { return asLink; }
            set
            {
                asLink = value;

                // The link area is sized to the text present now, so ReloadText repeats this after
                // each text change.
                if (value)
                    this.LinkArea = new LinkArea(0, this.Text.Length);
                else
                    this.LinkArea = new LinkArea();
            }
        }

        /// <summary>
        /// This method forces a refresh of the linkLabelSharedWith
        /// </summary>
        public void ReloadElement()
        {
            this.LoadElement(Element, excludedID);
        }

        /// <summary>
        /// Lets this UI Know what element it's handling.
        /// The UI will query the element and retrieve the list of things it's shared with.
        /// </summary>
        /// <param name="element"></param>
        public virtual void LoadElement(IData element, long excludeID)
        {
            // Before the handle exists the call is dropped entirely, so Element stays unchanged
            // until a later call succeeds.
            if (Disposing || IsDisposed || !IsHandleCreated)
                return;

            this.excludedID = excludeID;
            Element = element;

            if (element == null)
            {
                this.Text = "no element loaded";
                LinkArea = new LinkArea();
                return;
            }

            // Example: ShareWith holds IDs 5 and 7 and excludeID is 7, so one entry stays and the
            // text reads "Shared with" followed by that entry's caption.
            if (excludeID != 0 && element.ShareWith != null)
                this.ReloadText(element.ShareWith.FindAll(item => item.ID != excludeID));
            else
                this.ReloadText(element.ShareWith);
        }

        private void ReloadText(List<IShareWith> with)
        {
            if (Disposing || IsDisposed || !IsHandleCreated)
                return;

            if (with == null || with.Count == 0)
            {
                this.Text = "Not shared with anyone.";
            }
            else if (with.Count == 1)
            {
                this.Text = string.Format("Shared with {0}.", with[0].Caption);
            }
            else
                this.Text = string.Format("Shared with {0} people.", with.Count);

            if (asLink)
                this.LinkArea = new LinkArea(0, this.Text.Length);
            else
                this.LinkArea = new LinkArea();
        }

        /// <summary>
        /// Gets or Sets the element that this UI is handling
        /// </summary>
        public IData Element
        {
            get { return element; }
            private set { element = value; }
        }

        #region UI action
        private void linkLabelSharedWith_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (Element == null)
                return;

            List<IShareWith> existingMembers = QuariVia.Assistants.Tagging.Instance.GetContactsAndTeamsOf(Element.ID);

            AlriTia.Windows.DialogsAssistant.ManageMembersDialog(IntPtr.Zero, existingMembers , OnSelectedMembers);
        }

        private void OnSelectedMembers(object sender, AlriTia.Extra.More.Generics.EventArgs<List<IShareWith>> e)
        {
            if (Disposing || IsDisposed || !IsHandleCreated)
                return;

            var tag = Element as ITag;

            // Only tag elements can have their members changed here; for any other element the
            // dialog's selection is dropped.
            if (tag != null)
            {
                QuariVia.Assistants.Tagging.Instance.ModifyMembers(e.Item, tag);
                // Reloading with the stored excludedID redraws the summary with the same entry
                // still hidden.
                this.LoadElement(tag, this.excludedID);
            }
        }
        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // linkLabelSharedWith
            // 
            this.AutoSize = true;
            this.LinkColor = System.Drawing.Color.FromArgb(25, 93, 186);
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "linkLabelSharedWith";
            this.Size = new System.Drawing.Size(55, 13);
            this.TabIndex = 0;
            this.TabStop = true;
            this.Text = "linkLabel1";
            this.LinkBehavior = System.Windows.Forms.LinkBehavior.HoverUnderline;
            this.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLabelSharedWith_LinkClicked);
            this.AutoSize = true;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }

}
