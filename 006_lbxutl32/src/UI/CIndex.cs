/*
 * Shows indexing progress and lets the user stop it. Activation starts a half-second timer and
 * launches lbxindx if it is not running. Each tick copies LModuleRegistry's total and current
 * counts into the progress bar until the registry's completion flag is set, which the button also
 * does. It then reports completion through LModule and returns the bar to its default view.
 */
using System;
using System.Windows.Forms;
using System.Diagnostics;
using lbxutl32.Components;
using System.ComponentModel;
using lbxutl32.Properties;
using QuariVia.Configurations;

namespace lbxutl32.UI
{
    public class CIndex : UserControl
    {
        #region Controls
        private CtrlButton TButton;
        private CtrlPrgrs TProgress;
        private Timer CTimer;
        private IContainer components = null;
        #endregion

        #region Properties
        public CBar Bar { get; private set; }
        #endregion

        #region Update
        public void OnUIActivate()
        {
            try
            {
                CTimer.Start();
                // Launching only when no process of that name exists keeps repeated activation
                // from starting a second copy; any failure goes only to debug output.
                if (Process.GetProcessesByName("lbxindx").Length == 0)
                    Process.Start(ApplicationPath.Application + "lbxindx.exe");
            }
            catch (Exception x)
            {
                Debug.WriteLine(x.ToString());
            }
        }
        #endregion

        #region CIndex
        public CIndex()
        {
            InitializeComponent();
        }

        public CIndex(CBar p) : this()
        {
            Bar = p;
        }
        #endregion

        private void TButton_Click(object sender, EventArgs e)
        {
            // Nothing stops here directly; the next timer tick sees this flag and finishes the
            // view.
            LModuleRegistry.INDEXING_COMPLETED = true;
        }

        private void CTimer_Tick(object sender, EventArgs e)
        {
            if (LModuleRegistry.INDEXING_COMPLETED)
            {
                CTimer.Stop();
                // Bar is set only by the CBar constructor; the parameterless one leaves it null.
                LModule.E_IndexingComplete(Bar.Frame.Handle, true);
                Bar.ViewType = BarViewType.dflt;
            }
            else
            {
                TProgress.Maximum = LModuleRegistry.INDEX_TOTAL;
                TProgress.Value = LModuleRegistry.INDEX_VALUE;
            }
        }

        #region Designer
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
            components = new Container();
            CTimer = new Timer(components);
            TProgress = new CtrlPrgrs();
            TButton = new CtrlButton();
            SuspendLayout();
            // 
            // CTimer
            // 
            CTimer.Interval = 500;
            CTimer.Tick += new EventHandler(CTimer_Tick);
            // 
            // TProgress
            // 
            TProgress.IsDefaultType = false;
            TProgress.Location = new System.Drawing.Point(26, 259);
            TProgress.Maximum = 0;
            TProgress.Name = "TProgress";
            TProgress.Size = new System.Drawing.Size(185, 24);
            TProgress.TabIndex = 1;
            TProgress.TextMode = true;
            TProgress.Value = 0;
            // 
            // TButton
            // 
            TButton.ButtonType = ButtonType.b190;
            TButton.Font = new System.Drawing.Font("Segoe UI", 9.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            TButton.Location = new System.Drawing.Point(24, 294);
            TButton.Name = "TButton";
            TButton.Size = new System.Drawing.Size(191, 30);
            TButton.TabIndex = 0;
            TButton.Text = "Stop Indexing";
            TButton.Click += new EventHandler(TButton_Click);
            // 
            // CIndex
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = System.Drawing.Color.Transparent;
            Controls.Add(TProgress);
            Controls.Add(TButton);
            Name = "CIndex";
            Size = new System.Drawing.Size(121, 153);
            ResumeLayout(false);
        }
        #endregion
    }
}
