/*
 * Wires drag-and-drop between three controls. Dragging selected rows from the ListView packs their
 * ContactClass tags into a List<IBaseData>. The ListBox and TreeView accept any drag as Move: the
 * ListBox reloads from the dropped list, and the TreeView adds one node per item. During feedback,
 * a Move effect swaps in a cursor built in the constructor. LoadData fills the ListView and must
 * be called before anything can be dragged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Assistants;
using QuariVia.Data;
using static AlriTia.Extra.More;
using AlriTia.Properties;
using AlriTia.SimpleControls.Buttons.Abstracts;
using AlriTia.Controls.Complex.Documents;

namespace AlriTia
{
    public class Form1 : Form
    {
        private ListView listBox1;
        private ListBox listBox2;
        private TreeView treeView1;
        private Button button1;
        private DocumentsListWithBoxes2 documentsListControl1;
        private ExImageButton exImageButton1;
        private IContainer components = null;

        public Form1()
        {
            this.InitializeComponent();
            // This cursor is shared by both GiveFeedback handlers and is built only after the
            // controls exist.
            tempCursor = Win32API.CreateCursor((Resources.GardaRiaLogo), 0, 0);
        }
        private Cursor tempCursor;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.listBox1 = new ListView();
            this.listBox2 = new ListBox();
            this.treeView1 = new TreeView();
            this.button1 = new Button();
            this.exImageButton1 = new ExImageButton();
            this.documentsListControl1 = new DocumentsListWithBoxes2();
            ((ISupportInitialize)(this.exImageButton1)).BeginInit();
            this.SuspendLayout();
            // 
            // listBox1
            // 
            this.listBox1.AllowDrop = true;
            this.listBox1.Location = new Point(42, 36);
            this.listBox1.Name = "listBox1";
            this.listBox1.Size = new Size(169, 186);
            this.listBox1.TabIndex = 0;
            this.listBox1.UseCompatibleStateImageBehavior = false;
            this.listBox1.QueryContinueDrag += new QueryContinueDragEventHandler(this.listBox1_QueryContinueDrag);
            this.listBox1.DragDrop += new DragEventHandler(this.listBox1_DragDrop);
            this.listBox1.DragLeave += new EventHandler(this.listBox1_DragLeave);
            this.listBox1.GiveFeedback += new GiveFeedbackEventHandler(this.listBox1_GiveFeedback);
            this.listBox1.ItemDrag += new ItemDragEventHandler(this.listBox1_ItemDrag);
            // 
            // listBox2
            // 
            this.listBox2.AllowDrop = true;
            this.listBox2.FormattingEnabled = true;
            this.listBox2.Location = new Point(231, 36);
            this.listBox2.Name = "listBox2";
            this.listBox2.Size = new Size(167, 186);
            this.listBox2.TabIndex = 1;
            this.listBox2.QueryContinueDrag += new QueryContinueDragEventHandler(this.listBox2_QueryContinueDrag);
            this.listBox2.DragOver += new DragEventHandler(this.listBox2_DragOver);
            this.listBox2.DragDrop += new DragEventHandler(this.listBox2_DragDrop);
            this.listBox2.DragEnter += new DragEventHandler(this.listBox2_DragEnter);
            this.listBox2.GiveFeedback += new GiveFeedbackEventHandler(this.listBox2_GiveFeedback);
            // 
            // treeView1
            // 
            this.treeView1.AllowDrop = true;
            this.treeView1.Location = new Point(418, 36);
            this.treeView1.Name = "treeView1";
            this.treeView1.Size = new Size(170, 186);
            this.treeView1.TabIndex = 2;
            this.treeView1.DragDrop += new DragEventHandler(this.treeView1_DragDrop);
            this.treeView1.DragEnter += new DragEventHandler(this.treeView1_DragEnter);
            this.treeView1.ItemDrag += new ItemDragEventHandler(this.treeView1_ItemDrag);
            this.treeView1.DragOver += new DragEventHandler(this.treeView1_DragOver);
            // 
            // button1
            // 
            this.button1.Location = new Point(135, 4);
            this.button1.Name = "button1";
            this.button1.Size = new Size(75, 23);
            this.button1.TabIndex = 3;
            this.button1.Text = "button1";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new EventHandler(this.button1_Click);
            // 
            // exImageButton1
            // 
            this.exImageButton1.BackColor = SystemColors.Control;
            this.exImageButton1.ContentAlignment = ContentAlignment.MiddleCenter;
            this.exImageButton1.CornersRadious = 4;
            this.exImageButton1.Cursor = Cursors.Hand;
            this.exImageButton1.DialogResult = DialogResult.None;
            this.exImageButton1.ImageResName = "BoxNetLogo.png";
            this.exImageButton1.Location = new Point(615, 196);
            this.exImageButton1.Name = "exImageButton1";
            this.exImageButton1.OutlineDownPenColor = Color.Red;
            this.exImageButton1.OutlineNormalPenColor = Color.Black;
            this.exImageButton1.OutlineOverPenColor = Color.FromArgb(25, 93, 186);
            this.exImageButton1.ShowFocus = false;
            this.exImageButton1.Size = new Size(80, 26);
            this.exImageButton1.TabIndex = 5;
            this.exImageButton1.Click += new EventHandler(this.exImageButton1_Click);
            // 
            // documentsListControl1
            // 
            this.documentsListControl1.BorderStyle = BorderStyle.FixedSingle;
            this.documentsListControl1.CheckBoxes = true;
            this.documentsListControl1.Location = new Point(54, 245);
            this.documentsListControl1.Name = "documentsListControl1";
            this.documentsListControl1.Size = new Size(522, 217);
            this.documentsListControl1.TabIndex = 4;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(713, 474);
            this.Controls.Add(this.exImageButton1);
            this.Controls.Add(this.documentsListControl1);
            this.Controls.Add(this.button1);
            this.Controls.Add(this.treeView1);
            this.Controls.Add(this.listBox2);
            this.Controls.Add(this.listBox1);
            this.Name = "Form1";
            this.Text = "Form1";
            ((ISupportInitialize)(this.exImageButton1)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The ItemDrag handler keeps only rows whose Tag is a ContactClass, so how LoadList sets
        /// tags decides what can be dragged.
        /// </summary>
        public void LoadData()
        {
            List<IThinContact> conts = Tagging.Instance.GetAllContacts();

            listBox1.LoadList(conts);
        }

        private void listBox1_DragDrop(object sender, DragEventArgs e)
        {
        }

        private void listBox2_DragDrop(object sender, DragEventArgs e)
        {
            // GetData yields null when the drag carries no List<IBaseData>, such as dropped files.
            // Null or empty lists leave the ListBox unchanged instead of clearing it.
            var list = (List<IBaseData>)e.Data.GetData(typeof(List<IBaseData>));
            if (list != null && list.Count > 0)
                listBox2.LoadList(list);
            // This reports None back to the DoDragDrop call that started the drag.
            e.Effect = DragDropEffects.None;
        }

        private void listBox2_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            Debug.WriteLine("test feedback");
            e.UseDefaultCursors = false;
            // With UseDefaultCursors off, only two cases set a cursor: any Move bit shows
            // tempCursor, and exactly None shows the default. Copy or Link alone keep whatever
            // cursor is current.
            if ((e.Effect & DragDropEffects.Move) != 0)
                Cursor.Current = tempCursor;

            else
            {
                if (e.Effect == DragDropEffects.None)
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void listBox1_GiveFeedback(object sender, GiveFeedbackEventArgs e)
        {
            Debug.WriteLine("test2 feedback");
            e.UseDefaultCursors = false;
            if ((e.Effect & DragDropEffects.Move) != 0)
                Cursor.Current = tempCursor;
            else
            {
                if (e.Effect == DragDropEffects.None)
                {
                    Cursor.Current = Cursors.Default;
                }
            }
        }

        private void listBox2_DragEnter(object sender, DragEventArgs e)
        {
            Debug.WriteLine("test enter");
            // Move is granted without checking the data format, so any drag shows as allowed and
            // only the drop handler filters.
            e.Effect = DragDropEffects.Move;
        }

        private void listBox1_DragLeave(object sender, EventArgs e)
        {
            Debug.WriteLine("test leave");

        }

        private void listBox1_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {

        }

        private void listBox1_ItemDrag(object sender, ItemDragEventArgs e)
        {
            var listView = sender as ListView;

            if (listView == null)
                return;

            // Capacity matches the selection, but non-contact rows are skipped. The drag still
            // starts even when the list ends up empty.
            var list = new List<IBaseData>(listView.SelectedItems.Count);
            foreach (ListViewItem listItem in listView.SelectedItems)
            {
                var contact = listItem.Tag as ContactClass;
                if (contact != null)
                    list.Add(contact);
            }

            // All effects are offered, and the targets pick Move.
            listView.DoDragDrop(list, DragDropEffects.All);
        }

        private void listBox2_DragOver(object sender, DragEventArgs e)
        {
            Debug.WriteLine("test over");
            e.Effect = DragDropEffects.Move;
        }

        private void listBox2_QueryContinueDrag(object sender, QueryContinueDragEventArgs e)
        {
            Debug.WriteLine("test query continue");
            e.Action = DragAction.Drop;
        }

        private void treeView1_DragEnter(object sender, DragEventArgs e)
        {
            e.Effect = DragDropEffects.Move;
        }

        private void treeView1_DragDrop(object sender, DragEventArgs e)
        {
            var list = (List<IBaseData>)e.Data.GetData(typeof(List<IBaseData>));
            if (list != null && list.Count > 0)
            {
                foreach (IBaseData item in list)
                {
                    // Nodes are added at root level by caption, so dropping the same contacts
                    // twice duplicates them.
                    treeView1.Nodes.Add(item.Caption);
                }
            }
            e.Effect = DragDropEffects.None;
        }

        private void treeView1_ItemDrag(object sender, ItemDragEventArgs e)
        {

        }

        private void treeView1_DragOver(object sender, DragEventArgs e)
        {

        }

        private void button1_Click(object sender, EventArgs e)
        {
        }

        private void exImageButton1_Click(object sender, EventArgs e)
        {
        }
    }
}
