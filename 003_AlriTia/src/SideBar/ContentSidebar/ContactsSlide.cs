/*
 * Shows a horizontal strip of contact tiles that scrolls one tile at a time with two arrow
 * buttons. LoadContacts_Background builds the tiles for collaborators, contacts and an optional
 * Add tile into contactsControls. LoadContacts_UI must then be called to put them into panelInner,
 * which panel1 clips. The arrows animate panelInner.Left through one shared ControlTransition.
 * index counts the tiles scrolled past, and _sliding keeps the arrows disabled until the
 * transition callback runs. Clicks, double clicks and drops on tiles are raised again as events
 * that carry the ContactClass stored in the tile's Tag.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using QuariVia.Data;
using QuariVia.Extentions;
using AlriTia.Controls.Indi.Extra;
using AlriTia.Controls.Indi.Extra.Transitions;
using AlriTia.SimpleControls.Buttons;

namespace AlriTia.SideBar.ContentSidebar
{
    [ToolboxItem(false)]
    public class ContactsSlide : UserControl
    {
        /// <summary>
        /// The visible window; UpdateSlideControls compares panelInner's right edge with its width.
        /// </summary>
        private Panel panel1;
        private ExHistoryPrev exHistoryPrev1;
        private ExHistoryNext exHistoryNext1;
        /// <summary>
        /// Holds the tiles and auto-sizes to their total width; sliding moves its Left inside
        /// panel1.
        /// </summary>
        private Panel panelInner;
        private ToolTip toolTip1;

        private IContainer components = null;

        /// <summary>
        /// Number of tiles scrolled off the left edge. Next and Prev each move by exactly one tile
        /// width, so when idle Left is minus the summed widths of the first index tiles; with
        /// 40-pixel tiles, index 2 means Left is -80.
        /// </summary>
        private int index = 0;
        /// <summary>
        /// True from Slide until transition_Callback; while set, UpdateSlideControls leaves both
        /// arrows disabled.
        /// </summary>
        private bool _sliding;

        /// <summary>
        /// Tiles from the latest LoadContacts_Background call; they may not be in panelInner until
        /// LoadContacts_UI runs.
        /// </summary>
        private List<ContactItem> contactsControls = new List<ContactItem>();
        private ControlTransition _controlTransition;

        public ContactsSlide()
        {
            InitializeComponent();

            // One transition serves every slide; Slide resets it before each run.
            _controlTransition = new ControlTransition()
                                     {
                                         TransitionType = new TransitionType_EaseInEaseOut(250),
                                     };
            // The callback is the only place that clears _sliding and re-enables the arrows after
            // a slide.
            _controlTransition.Callback += transition_Callback;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// panel1 is anchored on all sides, so the window widens with the control, and Next is
        /// anchored right so it follows the edge. Both arrows start disabled until
        /// UpdateSlideControls decides.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            panel1 = new Panel();
            panelInner = new Panel();
            exHistoryPrev1 = new ExHistoryPrev();
            exHistoryNext1 = new ExHistoryNext();
            toolTip1 = new ToolTip(components);
            panel1.SuspendLayout();
            SuspendLayout();
            // 
            // panel1
            // 
            panel1.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            panel1.Controls.Add(panelInner);
            panel1.Location = new Point(23, 0);
            panel1.Name = "panel1";
            panel1.Size = new Size(90, 67);
            panel1.TabIndex = 5;
            // 
            // panelInner
            // 
            panelInner.AutoSize = true;
            panelInner.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            panelInner.Location = new Point(3, 3);
            panelInner.MinimumSize = new Size(0, 60);
            panelInner.Name = "panelInner";
            panelInner.Size = new Size(0, 60);
            panelInner.TabIndex = 0;
            // 
            // exHistoryPrev1
            // 
            exHistoryPrev1.BackColor = Color.Transparent;
            exHistoryPrev1.Enabled = false;
            exHistoryPrev1.Location = new Point(3, 24);
            exHistoryPrev1.Name = "exHistoryPrev1";
            exHistoryPrev1.ShowFocus = false;
            exHistoryPrev1.Size = new Size(14, 16);
            exHistoryPrev1.TabIndex = 4;
            exHistoryPrev1.Click += exHistoryPrev1_Click;
            // 
            // exHistoryNext1
            // 
            exHistoryNext1.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            exHistoryNext1.BackColor = Color.Transparent;
            exHistoryNext1.Enabled = false;
            exHistoryNext1.Location = new Point(119, 24);
            exHistoryNext1.Name = "exHistoryNext1";
            exHistoryNext1.ShowFocus = false;
            exHistoryNext1.Size = new Size(14, 16);
            exHistoryNext1.TabIndex = 3;
            exHistoryNext1.Click += exHistoryNext1_Click;
            // 
            // ContactsSlide
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(panel1);
            Controls.Add(exHistoryPrev1);
            Controls.Add(exHistoryNext1);
            Name = "ContactsSlide";
            Size = new Size(136, 67);
            panel1.ResumeLayout(false);
            panel1.PerformLayout();
            ResumeLayout(false);
        }

        /// <summary>
        /// Non-null collaborators followed by non-null contacts, in input order. The later sort of
        /// tiles does not reorder this list, and the Add tile has no entry.
        /// </summary>
        public List<ContactClass> LoadedContacts { get; private set; }

        /// <summary>
        /// Builds the tiles and replaces LoadedContacts without touching panelInner. Collaborator
        /// and contact tiles get different click, double-click and drop handlers, so each raises
        /// its own set of events.
        /// </summary>
        public void LoadContacts_Background(List<ContactClass> collaborators, List<ContactClass> contacts,
                                 List<long> highlightedContacts,
                                 bool showAddButton,
                                 bool canContactsBecomeCollaborators,
                                 bool allowCollaboratorsDragDrop,
                                 bool allowContactsDragDrop)
        {
            List<ContactItem> loadedControls = new List<ContactItem>();
            // Running x offset for the first placement; the offsets are recomputed after sorting.
            int left = 0;

            LoadedContacts = new List<ContactClass>();
            if (collaborators != null)
            {
                foreach (ContactClass collaborator in collaborators)
                {
                    // Null entries get neither a tile nor a LoadedContacts entry.
                    if (collaborator == null) continue;
                    LoadedContacts.Add(collaborator);
                    // A tile is highlighted when its ID is in highlightedContacts; a null list
                    // highlights none.
                    var item =
                        new ContactItem
                            {
                                Tag = collaborator,
                                Location = new Point(left, 0),
                                Cursor = Cursors.Hand,
                                Collaborator = true,
                                BackgroundColor = Color.Transparent,
                                Highlighted = highlightedContacts != null && highlightedContacts.Contains(collaborator.ID)
                            };
                    left += item.Width;
                    item.ControlMouseClick += collaborator_MouseClick;
                    item.ControlMouseDoubleClick += collaboratorItem_ControlMouseDoubleClick;
                    // Drop handlers are always attached, but AllowDrop decides whether any drag
                    // reaches them.
                    item.AllowDrop = allowCollaboratorsDragDrop;
                    item.DragDrop += collaboratorItem_DragDrop;
                    item.DragEnter += collaboratorItem_DragEnter;

                    item.LoadContact(collaborator);
                    loadedControls.Add(item);
                }
            }
            if (contacts != null)
            {
                foreach (ContactClass contact in contacts)
                {
                    if (contact == null) continue;
                    LoadedContacts.Add(contact);
                    // Contact tiles alone take CanBecomeCollaborator; collaborator tiles set
                    // Collaborator to true instead.
                    var item =
                        new ContactItem
                            {
                                Tag = contact,
                                Location = new Point(left, 0),
                                Cursor = Cursors.Hand,
                                Collaborator = false,
                                BackgroundColor = Color.Transparent,
                                CanBecomeCollaborator = canContactsBecomeCollaborators,
                                Highlighted = highlightedContacts != null && highlightedContacts.Contains(contact.ID)
                            };
                    left += item.Width;
                    item.ControlMouseClick += contact_MouseClick;
                    item.ControlMouseDoubleClick += contactItem_ControlMouseDoubleClick;
                    item.LoadContact(contact);
                    item.AllowDrop = allowContactsDragDrop;
                    item.DragDrop += contactItem_DragDrop;
                    item.DragEnter += contactItem_DragEnter;

                    loadedControls.Add(item);
                }
            }
            if (showAddButton)
            {
                // The Add tile has no Tag and no drop handlers; its click raises
                // ChooseCollaborators instead of a contact event.
                var item =
                    new ContactItem
                        {
                            Location = new Point(left, 0),
                            Cursor = Cursors.Hand
                        };
                item.ControlMouseClick += addContactButton_ControlMouseClick;
                item.Image = Extra.More.GetImage("Collaborator_Plus.png");
                item.Caption = "Add";
                item.Cursor = Cursors.Hand;
                loadedControls.Add(item);
            }
            // Sorting reorders the list, so the Location values are set again to follow it. The list order
            // becomes panelInner's control order, and the arrow buttons step by tile index in that
            // order.
            loadedControls.Sort(new SortHighlightedFirst());
            left = 0;
            foreach (ContactItem control in loadedControls)
            {
                control.Location = new Point(left, 0);
                left += control.Width;
            }
            // The previous tiles stay untouched here; LoadContacts_UI disposes them on the UI thread.
            contactsControls = loadedControls;
        }

        /// <summary>
        /// Resets Left and index together so the slide position matches the freshly added tiles.
        /// Controls.Clear only detaches the old tiles; they are disposed here once the new tiles
        /// are added.
        /// </summary>
        public void LoadContacts_UI(bool isDocument)
        {
            SuspendLayout();
            panelInner.SuspendLayout();

            panelInner.Left = 0;
            // Snapshots the current tiles before Clear detaches them, so the dispose step below
            // can still reach them.
            var oldControls = panelInner.Controls.OfType<ContactItem>().ToArray();
            panelInner.Controls.Clear();
            var newControls = contactsControls.ToArray();
            foreach (var control in newControls)
            {
                panelInner.Controls.Add(control);
            }
            foreach (var oldControl in oldControls)
            {
                // A tile in both sets is only re-added, not disposed; calling this twice after one
                // background load keeps every tile alive.
                if (!newControls.Contains(oldControl)) oldControl.Dispose();
            }
            // Reset together with Left = 0; arrow clicks index into panelInner.Controls, so a
            // stale index could point past the new tiles.
            index = 0;
            panelInner.ResumeLayout();
            ResumeLayout(true);
            // Runs after layout resumes because it reads panelInner.Width, which AutoSize updates
            // from the new tiles. With no tiles the width is 0, so 0 + 0 < panel1.Width disables
            // Next.
            UpdateSlideControls();
        }

        [Updated("Alex", "4/2/2013")]
        public void InvalidateInnerControls()
        {
            // Can be called while the control is being torn down, so it stops before touching
            // tiles.
            if (Disposing || IsDisposed) return;
            if (contactsControls != null)
            {
                // Iterates contactsControls, so tiles built but not yet placed by LoadContacts_UI
                // are invalidated too.
                foreach (ContactItem itemsControl in contactsControls)
                {
                    itemsControl.InvalidateItem();
                }
            }
        }

        private void collaboratorItem_DragEnter(object sender, DragEventArgs e)
            {
                
                // Accepts only drags carrying string data, as a copy; for any other data the
                // effect is None, and WinForms then raises no DragDrop on the tile.
                e.Effect = (e.Data.GetDataPresent(typeof(string)))
                               ? DragDropEffects.Copy
                               : DragDropEffects.None;
            }

        private void contactItem_DragEnter(object sender, DragEventArgs e)
        {

            e.Effect = (e.Data.GetDataPresent(typeof(string)))
                           ? DragDropEffects.Copy
                           : DragDropEffects.None;
        }

        void collaboratorItem_DragDrop(object sender, DragEventArgs e)
        {
            var control = sender as Control;
            if (control == null) return;

            // Passes the tile's contact together with the raw drag arguments so handlers can read
            // the dropped data themselves.
            InvokeCollaboratorDragDrop(new DragToContactEventArgs(control.Tag as ContactClass, e));
        }

        void contactItem_DragDrop(object sender, DragEventArgs e)
        {
            var control = sender as Control;
            if (control == null) return;

            InvokeContactDragDrop(new DragToContactEventArgs(control.Tag as ContactClass, e));
        }

        public event MouseEventHandler ChooseCollaborators;

        void InvokeChooseCollaborators(MouseEventArgs e)
        {
            // Copies the delegate first so an unsubscribe between the null check and the call
            // cannot leave a null handler. The other Invoke methods follow the same pattern.
            var handler = ChooseCollaborators;
            if (handler != null) handler(this, e);
        }

        private void addContactButton_ControlMouseClick(object sender, MouseEventArgs e)
        {
            InvokeChooseCollaborators(e);
        }

        /// <summary>
        /// Disables both arrows and sets _sliding before starting, so no click can compute a new
        /// target from a Left that is still animating.
        /// </summary>
        private void Slide(int newLeft)
        {
            if (Disposing || IsDisposed) return;
            exHistoryNext1.Enabled = false;
            exHistoryPrev1.Enabled = false;
            _sliding = true;
            var toPerform = new List<ControlTransition.TransitionedPropertyInfo>
                                {
                                    new ControlTransition.TransitionedPropertyInfoLeft(panelInner, newLeft)
                                };
            // Reset clears any earlier run so the shared transition can start again toward the new
            // target.
            _controlTransition.Reset();
            _controlTransition.Run(toPerform.ToArray());
        }

        void transition_Callback(object sender, EventArgs e)
        {
            if (InvokeRequired)
            {
                // The callback may arrive off the UI thread; Invoke re-runs this method
                // synchronously on the UI thread with the same arguments before any control is
                // touched.
                EventHandler d =transition_Callback;
                Invoke(d, new[]{sender, e});
            }else
            {
                _sliding = false;
                UpdateSlideControls();
            }
        }

        private void collaborator_MouseClick(object sender, MouseEventArgs e)
        {
            var control = sender as Control;
            if (control == null) return;
            InvokeCollaboratorClicked(new Extra.More.Generics.EventArgs<ContactClass, MouseButtons>(control.Tag as ContactClass, e.Button));
        }

        void collaboratorItem_ControlMouseDoubleClick(object sender, MouseEventArgs e)
        {
            var control = sender as Control;
            if (control == null) return;
            InvokeCollaboratorDoubleClicked(new Extra.More.Generics.EventArgs<ContactClass, MouseButtons>(control.Tag as ContactClass, e.Button));
        }

        public event EventHandler<Extra.More.Generics.EventArgs<ContactClass, MouseButtons>> CollaboratorClicked;
        void InvokeCollaboratorClicked(Extra.More.Generics.EventArgs<ContactClass, MouseButtons> e)
        {
            EventHandler<Extra.More.Generics.EventArgs<ContactClass, MouseButtons>> handler = CollaboratorClicked;
            if (handler != null) handler(this, e);
        }
        public event EventHandler<Extra.More.Generics.EventArgs<ContactClass, MouseButtons>> CollaboratorDoubleClicked;
        public void InvokeCollaboratorDoubleClicked(Extra.More.Generics.EventArgs<ContactClass, MouseButtons> e)
        {
            EventHandler<Extra.More.Generics.EventArgs<ContactClass, MouseButtons>> handler;
            handler = CollaboratorDoubleClicked;
            if (handler != null) handler(this, e);
        }

        public class DragToContactEventArgs : EventArgs
        {
            public DragToContactEventArgs()
            {
            }
            public DragToContactEventArgs(ContactClass contact, DragEventArgs dragEventArgs)
            {
                Contact = contact;
                DragEventArgs = dragEventArgs;
            }

            public ContactClass Contact { get; set; }

            public DragEventArgs DragEventArgs { get; set; }
        }
        public event EventHandler<DragToContactEventArgs> CollaboratorDragAndDrop
        {
            add { _collaboratorDragAndDrop += value; }
            remove { _collaboratorDragAndDrop -= value; }
        }

        private event EventHandler<DragToContactEventArgs> _collaboratorDragAndDrop;

        void InvokeCollaboratorDragDrop(DragToContactEventArgs e)
        {
            var handler = _collaboratorDragAndDrop;
            if (handler != null) handler(this, e);
        }
        public event EventHandler<DragToContactEventArgs> ContactDragDrop;
        void InvokeContactDragDrop(DragToContactEventArgs e)
        {
            var handler = ContactDragDrop;
            if (handler != null) handler(this, e);
        }

        private void contact_MouseClick(object sender, MouseEventArgs e)
        {
            var control = sender as Control;
            if (control == null) return;
            InvokeContactClicked(new Extra.More.Generics.EventArgs<ContactClass, MouseButtons>(control.Tag as ContactClass, e.Button));
        }

        void contactItem_ControlMouseDoubleClick(object sender, MouseEventArgs e)
        {
            var control = sender as Control;
            if (control == null) return;
            InvokeContactDoubleClicked(new Extra.More.Generics.EventArgs<ContactClass, MouseButtons>(control.Tag as ContactClass,e.Button));
        }

        public event EventHandler<Extra.More.Generics.EventArgs<ContactClass, MouseButtons>> ContactClicked;
        void InvokeContactClicked(Extra.More.Generics.EventArgs<ContactClass, MouseButtons> e)
        {
            EventHandler<Extra.More.Generics.EventArgs<ContactClass, MouseButtons>> handler;
            handler = ContactClicked;
            if (handler != null) handler(this, e);
        }
        public event EventHandler<Extra.More.Generics.EventArgs<ContactClass, MouseButtons>> ContactDoubleClicked;
        public void InvokeContactDoubleClicked(Extra.More.Generics.EventArgs<ContactClass, MouseButtons> e)
        {
            EventHandler<Extra.More.Generics.EventArgs<ContactClass, MouseButtons>> handler;
            handler = ContactDoubleClicked;
            if (handler != null) handler(this, e);
        }

        private void exHistoryNext1_Click(object sender, EventArgs e)
        {
            // When index equals the tile count, Controls[index] would be out of range, so the
            // click is ignored.
            if (index == panelInner.Controls.Count) return;
            // Moves left by the width of the first still-visible tile; from Left 0, index 0 and a
            // 40-pixel tile, the target is -40 and index becomes 1.
            Slide(panelInner.Left - panelInner.Controls[index].Width);
            index++;
            // Slide has just disabled both arrows. Left has not moved yet, so this call leaves them
            // disabled until the animation finishes.
            UpdateSlideControls();
        }

        private void exHistoryPrev1_Click(object sender, EventArgs e)
        {
            if (index == 0) return;
            // Decrements first, because the tile to bring back is the last one scrolled past; from
            // index 1 and Left -40 this targets 0.
            index--;
            Slide(panelInner.Left + panelInner.Controls[index].Width);
            UpdateSlideControls();
        }


        private void UpdateSlideControls()
        {
            if (Disposing || IsDisposed || _sliding) return;
            // Next is disabled once panelInner's right edge is inside the window: with panel1 90
            // wide, panelInner 120 wide and Left -40, 120 - 40 = 80 < 90. The index test only
            // applies while Next is still enabled.
            if ((exHistoryNext1.Enabled && panelInner.Controls.Count <= index) ||
                panelInner.Width + panelInner.Left < panel1.Width)
            {
                exHistoryNext1.Enabled = false;
            }
            else
            {
                exHistoryNext1.Enabled = true;
            }

            // Prev is enabled exactly when some tile has been scrolled past, meaning Left has gone
            // negative.
            if (panelInner.Left < 0)
            {
                exHistoryPrev1.Enabled = true;
            }
            else
            {
                exHistoryPrev1.Enabled = false;
            }
        }
    }
}
