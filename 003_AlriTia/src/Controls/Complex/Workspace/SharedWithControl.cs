using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.Drawing;
using QuariVia.Assistants;
using QuariVia.Data;
using static AlriTia.Extra.More.Generics;
using AlriTia.Windows;

namespace AlriTia.Controls.Complex.Workspace
{
    /// <summary>
    /// This control is for representing the
    /// list of people who can view a given item.
    /// </summary>
    [ToolboxItem(false)]
    public partial class SharedWithControl : UserControl
    {
        private IShareWith sharedElement;
        private bool asLink = true;
        public SharedWithControl()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Changes the way the control is perceived.
        /// If set to true the element is perceived by the user
        /// as a link, else just as
        /// a string with some information about the list of members
        /// of this shared with component.
        /// </summary>
        public bool AsLink
        {
            get
            {
                return asLink;
            }
            set
            {
                asLink = value ;
                // The area is sized to the text shown now; later text changes go through
                // ReloadText, which applies this same setting again.
                if (value)
                    linkLabelSharedWith.LinkArea = new LinkArea(0,linkLabelSharedWith.Text.Length);
                else
                    linkLabelSharedWith.LinkArea = new LinkArea();
            }
        }
        /// <summary>
        /// Reloads the current loaded <see cref="Element"/>
        /// </summary>
        public void ReloadElement()
        {
            LoadElement(Element);
        }
        /// <summary>
        /// Loads an element into this component.
        /// </summary>
        /// <param name="element">The element to load.</param>
        public void LoadElement(IShareWith element)
        {
            // The element is stored even when null, so ReloadElement later shows the empty state
            // again.
            Element = element;
            if (element == null)
            {
                linkLabelSharedWith.Text = "no element loaded";
                // An empty link area makes the text plain, so a click cannot reach the click
                // handler while no element is loaded.
                linkLabelSharedWith.LinkArea = new LinkArea();
            }
            else
                ReloadText(element.ShareWith);
        }

        private void ReloadText(List<IShareWith> with)
        {
            if ((with == null || with.Count == 0))
            {
                linkLabelSharedWith.Text = "Not shared with anyone.";
            }
            else
            {              
                // For example, three members give "Share with 3 people.", and the link then covers
                // all 20 characters.
                linkLabelSharedWith.Text = string.Format("Share with {0} people.", with.Count);
            }
            // The link area must be recomputed after the text changes, because it spans exactly
            // the current text length.
            if (asLink)
                linkLabelSharedWith.LinkArea = new LinkArea(0, linkLabelSharedWith.Text.Length);
            else
                linkLabelSharedWith.LinkArea = new LinkArea();
        }

        public IShareWith Element {
            get { return sharedElement; }
            private set { sharedElement = value; }
        }

        private void linkLabelSharedWith_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            List<IShareWith> currentMembers = QuariVia.Assistants.Tagging.Instance.GetContactsAndTeamsOf(Element.ID);
            DialogsAssistant.ManageMembersDialog(
                IntPtr.Zero,
                currentMembers,
                OnSelectedMembers
                );
        }

        /// <summary>
        /// Selections for elements that are not tags are dropped without being saved.
        /// </summary>
        private void OnSelectedMembers(object sender, EventArgs<List<IShareWith>> e)
        {
            ITag tag = Element as ITag;
            // if it is a tag then we are in 
            // Tag=>Member mode.
            if (tag != null)
            {
                QuariVia.Assistants.Tagging.Instance.ModifyMembers(e.Item, tag);
                // Members are saved first, so reloading shows the new count.
                LoadElement(tag);
            }
        }
        /// <summary>
        /// Gets/Sets the control link color.
        /// </summary>
        public Color LinkColor
        {
            get
            {
                return linkLabelSharedWith.LinkColor;
            }
            set
            {
                linkLabelSharedWith.LinkColor = value;    
            }
        }
            
        /// <summary>
        /// Gets/Sets the active link color.
        /// </summary>
        public Color ActiveLinkColor
        {
            set
            { linkLabelSharedWith.ActiveLinkColor = value; }
            get { return linkLabelSharedWith.ActiveLinkColor; }
        }
        /// <summary>
        /// Gets/Sets link behavior.
        /// </summary>
        public LinkBehavior LinkBehavior
        {
            get { return linkLabelSharedWith.LinkBehavior; }
            set { linkLabelSharedWith.LinkBehavior = value; }
        }
    }
}
