/*
 * Hosts the background service in a hidden, borderless, zero-opacity form. On Load it clears old
 * command files, validates the user, initializes the LiveBox, and gives ProgramAssistant a
 * UIFacade built from the form's handle. It then loads cached contacts and tags and starts three
 * BackgroundWorkers whose shared DoWork routes each one to a WorkerTasks method. A WM_CLOSE
 * message cancels those workers, but only after Load has finished.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;

using QuariVia;
using QuariVia.Configurations;
using QuariVia.Assistants;
using QuariVia.Assistants.Application;

using QuariVia.Drivers;

using LiveBox;

using AlriTia;

namespace LiveDoxService
{
    public class fLiveboxWorker : System.Windows.Forms.Form
    {
        /// <summary>
        /// Set at the end of Load; until then, shutdown does nothing.
        /// </summary>
        private bool fWorkerLoaded	= false;
        /// <summary>
        /// Five workers are created, but only Worker1 to Worker3 are started and cancelled.
        /// </summary>
        private System.ComponentModel.BackgroundWorker Worker1;
        private System.ComponentModel.BackgroundWorker Worker2;
        private System.ComponentModel.BackgroundWorker Worker3;
        private System.ComponentModel.BackgroundWorker Worker4;
        private System.ComponentModel.BackgroundWorker Worker5;
        private System.ComponentModel.IContainer components = null;
        
        protected override void Dispose(bool disposing)
        {
            if( disposing && components != null )
                components.Dispose();

            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            this.Worker1 = new System.ComponentModel.BackgroundWorker();
            this.Worker2 = new System.ComponentModel.BackgroundWorker();
            this.Worker3 = new System.ComponentModel.BackgroundWorker();
            this.Worker4 = new System.ComponentModel.BackgroundWorker();
            this.Worker5 = new System.ComponentModel.BackgroundWorker();
            this.SuspendLayout();
            //             
            // Worker1
            //             
            this.Worker1.WorkerSupportsCancellation = true;
            this.Worker1.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DoWork);
            //             
            // Worker2
            //             
            this.Worker2.WorkerSupportsCancellation = true;
            this.Worker2.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DoWork);
            //
            // Worker3
            //             
            this.Worker3.WorkerSupportsCancellation = true;
            this.Worker3.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DoWork);
            //             
            // Worker4
            //             
            this.Worker4.WorkerSupportsCancellation = true;
            this.Worker4.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DoWork);
            //             
            // Worker5
            //             
            this.Worker5.WorkerSupportsCancellation = true;
            this.Worker5.DoWork += new System.ComponentModel.DoWorkEventHandler(this.DoWork);
            //             
            // fLiveboxWorker             
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(10, 10);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "fLiveboxWorker";
            this.Opacity = 0;
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "lbxworker";
            this.Load += new System.EventHandler(this.fLiveboxWorker_Load);
            this.ResumeLayout( false );
        }

        public fLiveboxWorker()
        {
            InitializeComponent();
        }

        
		#region :: Events ::
		/// <summary>
		/// Adds WS_MINIMIZE to the window style, so the window is created minimized.
		/// </summary>
		protected override CreateParams CreateParams
		{
			get
			{
                CreateParams p = base.CreateParams;                
                // 0x20000000 is WS_MINIMIZE (WS_MINIMIZEBOX would be 0x00020000). It is added to the
                // style at window creation, so the window starts minimized.
                p.Style |= 0x20000000;  // WS_MINIMIZE


                return p;
			}
		}

		/// <summary>
		/// Intercepts window messages.
		/// </summary>
		/// <param name="m">Window Message</param>
		protected override void WndProc(ref System.Windows.Forms.Message m)
		{
			// Shutdown only requests cancellation, and the message still reaches base.WndProc, so
			// the form closes as usual.
			if( m.Msg == (int)AlriTia.Extra.More.Win32API.WindowMessages.WM_CLOSE )
				this.fLiveboxWorker_Shutdown();				

			base.WndProc (ref m);
		}

		/// <summary>
		/// On Load Event
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void fLiveboxWorker_Load(object sender, EventArgs e)
		{          
            this.Hide(); 

			bool A = RegistrationAssistant.Instance.IsRegistered;

			// The order is fixed: startup cleanup and the user check come first, and the UIFacade
			// and caches are in place before any worker starts.
			fLiveboxWorker_LoadBegin();
            fLiveboxWorker_LoadUiFacade();
			fLiveboxWorker_LoadRunWorkerAsync();
			fWorkerLoaded = true;
		}

		/// <summary>
		/// Loads
		/// </summary>
		private void fLiveboxWorker_LoadBegin()
		{
            ProgramAssistant.Instance.ClearOldCommunicationFiles();
			General.Instance.ValidateMyUser();


			LocalDriversEngine.Instance.InitializeLiveBox();
		}

        private void fLiveboxWorker_LoadUiFacade()
        {
            ProgramAssistant.Instance.UIFacade = new UIFacade(this.Handle.ToInt32());

            Tagging.Instance.LoadCachedAllContacts();
            Tagging.Instance.LoadCachedTags(); 
        }

		/// <summary>
		/// Loads
		/// </summary>
		private void fLiveboxWorker_LoadRunWorkerAsync()
		{
			Worker1.RunWorkerAsync();
			Worker2.RunWorkerAsync();
			Worker3.RunWorkerAsync();
		}

		/// <summary>
		/// On Shutdown
		/// </summary>
		private void fLiveboxWorker_Shutdown()
		{
            if( !this.fWorkerLoaded )
				return;

            // CancelAsync only sets CancellationPending; each WorkerTasks method must check it to
            // stop.
            Worker1.CancelAsync();
            Worker2.CancelAsync();
            Worker3.CancelAsync();
		}		
		#endregion

		#region :: Worker1 Events ::
		/// <summary>
		/// Picks the task by which worker raised the event; any other worker is marked cancelled
		/// without running anything.
		/// </summary>
		private void DoWork(object sender, DoWorkEventArgs e)
		{
			if( sender == this.Worker1 )
				WorkerTasks.DoWork1( sender as BackgroundWorker );
			else if( sender == this.Worker2 )
				WorkerTasks.DoWork2( sender as BackgroundWorker );
			else if( sender == this.Worker3 )
				WorkerTasks.DoWork3( sender as BackgroundWorker );
			else
				e.Cancel = true;
		}
		#endregion
	}
}
