/*
 * Shows SharePoint settings from the configuration and the local drivers engine's SharePoint
 * status and generated site URLs, filling them in when the form loads and again on each Refresh
 * click. Labels hold the configuration values, and the list box holds four engine results. The
 * grid's eight text columns each bind to a data field through the binding source.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using QuariVia.Assistants;
using QuariVia.Drivers;

namespace AlriTia.Testing {
    public class FormSPTest : Form {
        public FormSPTest() {
            InitializeComponent();
        }

        private void FormSPTest_Load(object sender, EventArgs e) {            
            RefreshData();
        }

        /// <summary>
        /// Clearing the list box first means each refresh replaces the four engine lines rather
        /// than appending to them. Each label is overwritten with its caption followed by the
        /// current value.
        /// </summary>
        private void RefreshData() {
            listBox1.Items.Clear();
            labelEnterpriseEdition.Text = "Enterprise Edition: " + Configuration.EnterpriseEdition;
            labelSPCommunities.Text = "SharePoint Communities: " + Configuration.Instance.sharePoint_CommunitiesSiteRelativeURL;
            labelSPHost.Text = "SharePoint Host: " + Configuration.Instance.SharePointHost;
            labelSPPersonalFormat.Text = "Personal Site Format: " + Configuration.Instance.SharePointMySiteRelativeURL;
            labelSPUser.Text = "SharePoint User: " + Configuration.Instance.SharePointCredentials.UserName;
            bool initialized;
            // The engine reports status through an out parameter, and the return value is
            // discarded. C# requires the callee to assign initialized, so the list shows whatever
            // value the call set.
            LocalDriversEngine.Instance.IsSharePointInitialized(out initialized);
            listBox1.Items.Add("Initialized " + initialized);
            bool available;
            LocalDriversEngine.Instance.IsSharePointAvailable(out available);
            listBox1.Items.Add("Available " + available);
            listBox1.Items.Add("MySite " + LocalDriversEngine.Instance.GenerateSharePointMySiteURL());
            listBox1.Items.Add("Communities " + LocalDriversEngine.Instance.GenerateSharePointCommunitiesSiteURL());
        }

        private void dataGridView1_CellContentClick(object sender, DataGridViewCellEventArgs e) {

        }

        /// <summary>
        /// Re-reads everything, so changes to configuration or engine state since load appear
        /// without reopening the form.
        /// </summary>
        private void button1_Click(object sender, EventArgs e) {
            RefreshData();
        }

        private IContainer components = null;
        private DataGridView dataGridView1;
        private BindingSource sharePointOutboxBindingSource;
        private DataGridViewTextBoxColumn keyDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn objectidDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn itemidDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn currentStateDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn newStateDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn destinationDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn executerkeyDataGridViewTextBoxColumn;
        private DataGridViewTextBoxColumn retriesCountDataGridViewTextBoxColumn;
        private Button button1;
        private Label labelEnterpriseEdition;
        private Label labelSPUser;
        private Label labelSPHost;
        private Label labelSPCommunities;
        private Label labelSPPersonalFormat;
        private ListBox listBox1;

        /// <summary>
        /// Disposing the container also releases the binding source created with it. Child controls
        /// are released by base.Dispose through the Controls collection.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// BeginInit/EndInit and SuspendLayout/ResumeLayout bracket the setup so the grid and
        /// binding source apply their settings together. AutoGenerateColumns is false, so only the
        /// eight declared columns appear, each matched to a field by DataPropertyName.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            dataGridView1 = new DataGridView();
            sharePointOutboxBindingSource = new BindingSource(components);
            keyDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            objectidDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            itemidDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            currentStateDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            newStateDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            destinationDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            executerkeyDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            retriesCountDataGridViewTextBoxColumn = new DataGridViewTextBoxColumn();
            button1 = new Button();
            labelEnterpriseEdition = new Label();
            labelSPUser = new Label();
            labelSPHost = new Label();
            labelSPCommunities = new Label();
            labelSPPersonalFormat = new Label();
            listBox1 = new ListBox();
            ((ISupportInitialize)dataGridView1).BeginInit();
            ((ISupportInitialize)sharePointOutboxBindingSource).BeginInit();
            SuspendLayout();
            // dataGridView1
            dataGridView1.AutoGenerateColumns = false;
            dataGridView1.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            dataGridView1.Columns.AddRange(new DataGridViewColumn[] {
                keyDataGridViewTextBoxColumn,
                objectidDataGridViewTextBoxColumn,
                itemidDataGridViewTextBoxColumn,
                currentStateDataGridViewTextBoxColumn,
                newStateDataGridViewTextBoxColumn,
                destinationDataGridViewTextBoxColumn,
                executerkeyDataGridViewTextBoxColumn,
                retriesCountDataGridViewTextBoxColumn});
            dataGridView1.DataSource = sharePointOutboxBindingSource;
            dataGridView1.Location = new Point(12, 210);
            dataGridView1.Name = "dataGridView1";
            dataGridView1.Size = new Size(747, 85);
            dataGridView1.TabIndex = 0;
            dataGridView1.CellContentClick += new DataGridViewCellEventHandler(dataGridView1_CellContentClick);
            // sharePointOutboxBindingSource
            sharePointOutboxBindingSource.DataMember = "SharePointOutbox";
            // keyDataGridViewTextBoxColumn
            keyDataGridViewTextBoxColumn.DataPropertyName = "key";
            keyDataGridViewTextBoxColumn.HeaderText = "key";
            keyDataGridViewTextBoxColumn.Name = "keyDataGridViewTextBoxColumn";
            // objectidDataGridViewTextBoxColumn
            objectidDataGridViewTextBoxColumn.DataPropertyName = "objectid";
            objectidDataGridViewTextBoxColumn.HeaderText = "objectid";
            objectidDataGridViewTextBoxColumn.Name = "objectidDataGridViewTextBoxColumn";
            // itemidDataGridViewTextBoxColumn
            itemidDataGridViewTextBoxColumn.DataPropertyName = "itemid";
            itemidDataGridViewTextBoxColumn.HeaderText = "itemid";
            itemidDataGridViewTextBoxColumn.Name = "itemidDataGridViewTextBoxColumn";
            // currentStateDataGridViewTextBoxColumn
            currentStateDataGridViewTextBoxColumn.DataPropertyName = "currentState";
            currentStateDataGridViewTextBoxColumn.HeaderText = "currentState";
            currentStateDataGridViewTextBoxColumn.Name = "currentStateDataGridViewTextBoxColumn";
            // newStateDataGridViewTextBoxColumn
            newStateDataGridViewTextBoxColumn.DataPropertyName = "newState";
            newStateDataGridViewTextBoxColumn.HeaderText = "newState";
            newStateDataGridViewTextBoxColumn.Name = "newStateDataGridViewTextBoxColumn";
            // destinationDataGridViewTextBoxColumn
            destinationDataGridViewTextBoxColumn.DataPropertyName = "destination";
            destinationDataGridViewTextBoxColumn.HeaderText = "destination";
            destinationDataGridViewTextBoxColumn.Name = "destinationDataGridViewTextBoxColumn";
            // executerkeyDataGridViewTextBoxColumn
            executerkeyDataGridViewTextBoxColumn.DataPropertyName = "executerkey";
            executerkeyDataGridViewTextBoxColumn.HeaderText = "executerkey";
            executerkeyDataGridViewTextBoxColumn.Name = "executerkeyDataGridViewTextBoxColumn";
            // retriesCountDataGridViewTextBoxColumn
            retriesCountDataGridViewTextBoxColumn.DataPropertyName = "retriesCount";
            retriesCountDataGridViewTextBoxColumn.HeaderText = "retriesCount";
            retriesCountDataGridViewTextBoxColumn.Name = "retriesCountDataGridViewTextBoxColumn";
            // button1
            button1.Location = new Point(12, 116);
            button1.Name = "button1";
            button1.Size = new Size(75, 23);
            button1.TabIndex = 1;
            button1.Text = "Refresh";
            button1.UseVisualStyleBackColor = true;
            button1.Click += new EventHandler(button1_Click);
            // labelEnterpriseEdition
            labelEnterpriseEdition.AutoSize = true;
            labelEnterpriseEdition.Location = new Point(12, 9);
            labelEnterpriseEdition.Name = "labelEnterpriseEdition";
            labelEnterpriseEdition.Size = new Size(89, 13);
            labelEnterpriseEdition.TabIndex = 2;
            labelEnterpriseEdition.Text = "Enterprise Edition";
            // labelSPUser
            labelSPUser.AutoSize = true;
            labelSPUser.Location = new Point(12, 28);
            labelSPUser.Name = "labelSPUser";
            labelSPUser.Size = new Size(87, 13);
            labelSPUser.TabIndex = 3;
            labelSPUser.Text = "SharePoint User:";
            // labelSPHost
            labelSPHost.AutoSize = true;
            labelSPHost.Location = new Point(12, 48);
            labelSPHost.Name = "labelSPHost";
            labelSPHost.Size = new Size(87, 13);
            labelSPHost.TabIndex = 4;
            labelSPHost.Text = "SharePoint Host:";
            // labelSPCommunities
            labelSPCommunities.AutoSize = true;
            labelSPCommunities.Location = new Point(12, 89);
            labelSPCommunities.Name = "labelSPCommunities";
            labelSPCommunities.Size = new Size(124, 13);
            labelSPCommunities.TabIndex = 5;
            labelSPCommunities.Text = "SharePoint Communities:";
            // labelSPPersonalFormat
            labelSPPersonalFormat.AutoSize = true;
            labelSPPersonalFormat.Location = new Point(12, 68);
            labelSPPersonalFormat.Name = "labelSPPersonalFormat";
            labelSPPersonalFormat.Size = new Size(107, 13);
            labelSPPersonalFormat.TabIndex = 6;
            labelSPPersonalFormat.Text = "Personal Site Format:";
            // listBox1
            listBox1.FormattingEnabled = true;
            listBox1.Location = new Point(273, 5);
            listBox1.Name = "listBox1";
            listBox1.Size = new Size(262, 134);
            listBox1.TabIndex = 7;
            // FormSPTest
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(772, 307);
            Controls.Add(listBox1);
            Controls.Add(labelSPPersonalFormat);
            Controls.Add(labelSPCommunities);
            Controls.Add(labelSPHost);
            Controls.Add(labelSPUser);
            Controls.Add(labelEnterpriseEdition);
            Controls.Add(button1);
            Controls.Add(dataGridView1);
            Name = "FormSPTest";
            Text = "FormSPTest";
            Load += new EventHandler(FormSPTest_Load);
            ((ISupportInitialize)dataGridView1).EndInit();
            ((ISupportInitialize)sharePointOutboxBindingSource).EndInit();
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
