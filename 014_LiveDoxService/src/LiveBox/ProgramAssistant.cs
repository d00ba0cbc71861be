/*
 * Turns shell commands and folder-watcher events into user-facing actions on collaboration spaces.
 * A lazily created singleton subscribes to ServiceCommunication.ShellCommand and
 * LocalDriversEngine.Catching when it is constructed. Shell commands go to ExecuteCommand on a
 * thread-pool thread. Folder events are queued and marked cancelled until HandleFolderEvent
 * replays them. ExecuteCommand reads the space's TalnenorID and dispatches to one of three
 * actions: opening a workspace URL, showing a workspace-selection dialog, or showing the
 * manage-members dialog. Each dialog runs on the calling thread when that thread is STA, otherwise
 * on a new STA thread, and is owned by the parent window handle that ExecuteCommand stored last.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Threading;

using QuariVia;
using QuariVia.Data;
using QuariVia.Configurations;
using QuariVia.Assistants;
using QuariVia.Assistants.Application;
using QuariVia.Drivers;

using AlriTia;
using AlriTia.Extra;
using static AlriTia.Extra.MoreQuameLia.Theme;
using AlriTia.Windows;
using AlriTia.Windows.Abstracts;
using AlriTia.Controls.Tagging;
using static AlriTia.Extra.More.Generics;
using Diagnostic;

namespace LiveBox
{
	public class ProgramAssistant
	{
		#region :: Constructor & Singleton ::
		/// <summary>
		/// Holds the single instance, created on the first read of Instance, so both event
		/// subscriptions are attached exactly once per instance.
		/// </summary>
		private static ProgramAssistant instance;
        		
        /// <summary>
        /// Holds watcher events caught by OnCatchingFolderEvent until HandleFolderEvent drains them
        /// in arrival order; Enqueue and Dequeue both lock on this queue object.
        /// </summary>
        private readonly Queue<FolderContentWatcherEventArgs> FolderEvents;
		
		private ProgramAssistant()
		{
			this.FolderEvents		= new Queue<FolderContentWatcherEventArgs>( );

			
			// Both handlers stay subscribed for the life of the process, because nothing in this
			// class detaches them.
			ServiceCommunication.ShellCommand		+= new EventHandler<ShellCommunicationEventArgs>(this.OnShellCommunication);
			LocalDriversEngine.Catching				+= new EventHandler<FolderContentWatcherEventArgs>(this.OnCatchingFolderEvent);
		}

		public static ProgramAssistant Instance
		{
			get
			{
				if(instance == null)	
				{
					instance = new ProgramAssistant();
				}
				return instance;
			}
		}
		#endregion

		#region :: Attributes ::
		/// <summary>
		/// Holds the parent window handle of the latest shell command, written by ExecuteCommand.
		/// Each dialog uses it as its owner; it stays zero until a command arrives.
		/// </summary>
		private IntPtr lastParentWindowHandle			= IntPtr.Zero;
		private IntPtr ParentWindowHandle
		{
			get { return this.lastParentWindowHandle; }
		}

        private UIFacade uiFacade;
        public UIFacade UIFacade
        {
            get { return this.uiFacade; }
            set { this.uiFacade = value; }
        }
		#endregion

		#region :: Methods ::
		#region :: Event Handlers ::
		/// <summary>
		/// Ignores events another handler has already cancelled. Otherwise it queues the event and
		/// sets Cancel, which HandleFolderEvent clears again before handing the event to
		/// OnWatcherCatch.
		/// </summary>
		private void OnCatchingFolderEvent(Object sender, FolderContentWatcherEventArgs e)
		{
			if( e.Cancel )
				return;

			lock( this.FolderEvents )
			{
				this.FolderEvents.Enqueue( e );
				e.Cancel	= true;
			}
		}

        /// <summary>
        /// Has the same signature as ExecuteCommand so it can be started with BeginInvoke.
        /// </summary>
        private delegate void _ExecuteCommand(ShellEventType command, long id, bool bfile, IntPtr H);
		private void OnShellCommunication(Object sender, ShellCommunicationEventArgs e)
		{
			if( e.Cancel )
				return;

				_ExecuteCommand executeDelegate	= new _ExecuteCommand(this.ExecuteCommand);			
			// BeginInvoke returns at once and runs ExecuteCommand on a thread-pool thread with no
			// completion callback, so the raiser of ShellCommand never waits for dialogs.
			executeDelegate.BeginInvoke(e.Command, e.Space, e.IsFile, e.Parent, null, null);				

			// Cancel is set only after the work has been started, telling later handlers that the
			// command is taken.
			e.Cancel	= true;
		}

		#endregion

        public void OpenShareWith(long WorkspaceID)
		{
			OpenShareWith_Thread(WorkspaceID);
		}

        /// <summary>
        /// Repairs a shadow id that has no tag. It takes the first document whose ShadowOf is the
        /// bad id, gets that document's ID from its uid, and creates a new shadow workspace for it.
        /// It then repoints every document with the old ShadowOf to the new shadow and returns the
        /// new id.
        /// </summary>
        private long FixInValidShadow(long InvalidShadowID)
        {
            string updateduid = DataEngine.Instance.ExecuteScalar<string>
                ("Select uid from Documents where ShadowOf = " + InvalidShadowID + " LIMIT 1");

            string updateduidroot = General.Instance.GetRootUID(updateduid);
            long wid = General.Instance.GetDocumentIDByUID(updateduid);

            long newshadow = ActionItems.Instance.CreateShadowWorkspaceForDocument(wid);

            DataEngine.Instance.ExecuteSQL("Update Documents SET ShadowOf = " + newshadow + " where ShadowOf = " + InvalidShadowID);

            return newshadow;
        }

		/// <summary>
		/// Opens the manage-members dialog for a workspace tag. When the tag is missing, it repairs
		/// the shadow first and looks the tag up again under the new id.
		/// </summary>
		private void _OpenShareWith(long WorkspaceID)
		{            
            ITag tag = Tagging.Instance.GetTag(WorkspaceID);

            if (tag == null)
            {
                WorkspaceID = FixInValidShadow(WorkspaceID);
                tag = Tagging.Instance.GetTag(WorkspaceID);
            }
            // The handler captures tag after any repair, so the member list chosen in the dialog
            // is applied to the repaired shadow's tag.
            EventHandler<EventArgs<List<IShareWith>>> onShare = delegate(object sender, EventArgs<List<IShareWith>> e) { Tagging.Instance.ModifyMembers(e.Item, tag); };

            ManageMembersDialog dialog  = DialogsAssistant.GetManageMembersDialog(IntPtr.Zero, tag, onShare);
						
			dialog.StartPosition	= FormStartPosition.CenterScreen;
			DialogsAssistant.ManageMembersDialog(this.ParentWindowHandle, tag, onShare);
		}

		/// <summary>
		/// WinForms dialogs need an STA thread. An STA caller runs the dialog inline and blocks
		/// until it closes. Any other caller, such as the thread-pool thread of ExecuteCommand,
		/// starts a new foreground STA thread and returns at once; if the apartment cannot be set,
		/// nothing is shown. A ThreadStateException is swallowed.
		/// </summary>
		private void OpenShareWith_Thread(long WorkspaceID)
		{	
			try
			{
				if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
				{
					this._OpenShareWith(WorkspaceID);
					return;
				}
				
				ThreadStart start = delegate() { this._OpenShareWith(WorkspaceID); };
				Thread thread	= new Thread(start)
				{
					Name		= "ShowForm [_OpenShareWith]"
				};
				
				if (!thread.TrySetApartmentState(ApartmentState.STA))
					return;

				thread.Start();				
			}
			catch (ThreadStateException)
			{
			}			
		}

		/// <summary>
		/// Deletes leftover command files at startup, before any are read. The EndsWith check is
		/// case-sensitive, so only names ending in lowercase ".dat" are removed. The first error is
		/// reported through Errors.OnError and stops the loop.
		/// </summary>
		internal void ClearOldCommunicationFiles()
		{
			if (string.IsNullOrEmpty(ApplicationPath.Communication))
				return;

			try
			{
				string[] files = System.IO.Directory.GetFiles(ApplicationPath.Communication);
				foreach(string file in files)
				{
					if(file.EndsWith(".dat"))
						System.IO.File.Delete(file);
				}
			}
			catch(System.Exception e)
			{
				Errors.OnError(this, e);
			}
		}

		/// <summary>
		/// Takes each *.dat command file of the Communication folder (one line: the ShellEventType
		/// number, the collaboration space id, 1 file / 0 folder, optionally the parent window
		/// handle), deletes it and raises it as ServiceCommunication.ShellCommand.
		/// </summary>
		internal void ReadCommunicationFiles()
		{
			try
			{
				// Example: content "2 17 0 65538" splits on whitespace into four fields and raises
				// command (ShellEventType)2 for space 17 as a folder with parent handle 65538.
				// With only three fields, the handle is zero.
				foreach(string file in System.IO.Directory.GetFiles(ApplicationPath.Communication, "*.dat"))
				{
					string[] fields = System.IO.File.ReadAllText(file).Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
					// The file is deleted before parsing its values, so a malformed file is not
					// retried. Its parse exception also ends this pass, leaving later files for
					// the next call.
					System.IO.File.Delete(file);
					ServiceCommunication.RaiseShellCommand((ShellEventType)int.Parse(fields[0]), long.Parse(fields[1]), fields[2] == "1", new IntPtr(fields.Length > 3 ? long.Parse(fields[3]) : 0));
				}
			}
			catch(System.Exception e)
			{
				Errors.OnError(this, e);
			}
		}

        public void AddFileToWorkspace(long CollaborationSpaceID, UIFacade uiFacade)
		{
			this.AddFileToWorkspace_Thread(CollaborationSpaceID, uiFacade);
		}

        /// <summary>
        /// Lets the user pick one workspace for the document behind a collaboration space, then
        /// adds the file there. The cursor position is captured first so the dialog opens at the
        /// mouse. The dialog offers the tags of the space's TalnenorID, and the selection callback
        /// stores the first selected tag ID in selected.
        /// </summary>
        private void _AddFileToWorkspace(long CollaborationSpaceID, UIFacade uiFacade)
		{
			Point location					= Cursor.Position;
            long selected                   = 0;

            long ID                         = DataEngine.Instance.ExecuteScalar<long>("Select TalnenorID from CollaborationSpaces where id = " + CollaborationSpaceID + " LIMIT 1");
            List<ITag> tags                 = Tagging.Instance.GetTagsOf(ID, (long)SystemObjects.Documents);
            SmartDataItemsSelection<ITag> workspacesControl	= uiFacade.Dialogs.SelectWorkspacesControl(280, tags, true, true, null, new EventHandler<EventArgs<List<ITag>>>(delegate(object s, EventArgs<List<ITag>> a) { if (a.Item.Count > 0) selected = a.Item[0].ID; }));

            // With multi-select off, at most one tag can be chosen, so the first item is the only
            // item.
            workspacesControl.Tree.MultiSelectEnabled = false;
            workspacesControl.Dock = DockStyle.Fill;
            DialogBase dialog = DialogsAssistant.GetWindow<DialogBase>(DialogsAssistant.PutOnBackground(workspacesControl, Backgrounds.DialogBackground), FormStartPosition.CenterScreen, new Size(300, 310));            
            dialog.Title = "Add the document to a Workspace";
			
			// Overrides the CenterScreen position passed to GetWindow, so the dialog opens at the
			// captured cursor location.
			dialog.StartPosition					= FormStartPosition.Manual;
			dialog.Location							= location;
            
            dialog.BringToFront();
            dialog.WindowState = FormWindowState.Normal;
            // Each activation brings the dialog forward and makes it topmost, keeping it above the
            // shell window it was invoked from.
            dialog.Activated += (object e, EventArgs m) =>
            {
                dialog.BringToFront();
                dialog.TopMost = true;
            };

            // ShowDialog blocks this thread until closed; by then the selection handler has set
            // selected.
            DialogResult dialogResult = dialog.ShowDialog(new DialogsAssistant.DialogParent(ParentWindowHandle));
			if(dialogResult == DialogResult.OK)
			{              
                // Runs only on OK; selected is still 0 when the user confirmed without choosing a
                // tag.
                FilesManager.Instance.AddFileToWorkspace_Call(ID, CollaborationSpaceID, selected);  
			} 
		}

        /// <summary>
        /// Same STA dispatch as OpenShareWith_Thread, for the add-file dialog.
        /// </summary>
        private void AddFileToWorkspace_Thread(long CollaborationSpaceID, UIFacade uiFacade)
        {
            try
            {
                if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
                {
                    this._AddFileToWorkspace(CollaborationSpaceID, uiFacade);
                    return;
                }

                ThreadStart start = delegate() { this._AddFileToWorkspace(CollaborationSpaceID, uiFacade); };
                Thread thread = new Thread(start)
                {
                    Name = "ShowForm [_AddFileToWorkspace]"
                };

                if (!thread.TrySetApartmentState(ApartmentState.STA))
                    return;

                thread.Start();
            }
            catch (ThreadStateException)
            {
            }
        }


        public void ConnectToExistingWorkspace(long CollaborationSpaceID, UIFacade uiFacade)
        {
            this.ConnectToExistingWorkspace_Thread(CollaborationSpaceID, uiFacade);
        }

        /// <summary>
        /// Same STA dispatch as OpenShareWith_Thread, for the connect dialog.
        /// </summary>
        private void ConnectToExistingWorkspace_Thread(long CollaborationSpaceID, UIFacade uiFacade)
        {
            try
            {
                if (Thread.CurrentThread.GetApartmentState() == ApartmentState.STA)
                {
                    this._ConnectToExistingWorkspace(CollaborationSpaceID, uiFacade);
                    return;
                }

                ThreadStart start = delegate() { this._ConnectToExistingWorkspace(CollaborationSpaceID, uiFacade); };
                Thread thread = new Thread(start)
                {
                    Name = "ShowForm [_ConnectToExistingWorkspace]"
                };

                if (!thread.TrySetApartmentState(ApartmentState.STA))
                    return;

                thread.Start();
            }
            catch (ThreadStateException)
            {
            }
        }

        /// <summary>
        /// True only when the space's TalnenorID is present as a positive id in tags.
        /// </summary>
        private bool IsFolder(long CollaborationSpaceID)
        {
            long ID = DataEngine.Instance.ExecuteScalar<long>("Select TalnenorID from CollaborationSpaces where id = " + CollaborationSpaceID + " LIMIT 1");
            long checkfolder = DataEngine.Instance.ExecuteScalar<long>("Select id from tags where id = " + ID + " LIMIT 1");

            return checkfolder > 0;
        }

        /// <summary>
        /// WorkspaceID is a tag id; ExecuteCommand passes the space's TalnenorID. A known local URL
        /// is launched directly. Otherwise the local workspace is created from the tag's object ID,
        /// UID, parent and name, and its documents URL is launched if one comes back. Errors are
        /// reported, not thrown.
        /// </summary>
        public void OpenWorkspace(long WorkspaceID)
        {
            try
            {
                string url = LocalDriversEngine.Instance.GetWorkspaceURL(WorkspaceID);
                if (!string.IsNullOrEmpty(url)) ProcessAssistant.Instance.Start(url);
                else
                {
                    long TalnenorTagID = Tagging.Instance.GetTagObjectID(WorkspaceID);
                    string TalnenorTagUID = Tagging.Instance.GetTagUID(WorkspaceID);
                    long TalnenorTagParentID = Tagging.Instance.GetTagParent(WorkspaceID);
                    string TalnenorTagName = Tagging.Instance.GetTagName(WorkspaceID);
                    LocalDriversEngine.Instance.CreateWorkspace_Call(TalnenorTagID, WorkspaceID, TalnenorTagName, TalnenorTagUID, TalnenorTagParentID);
                    url = Tagging.Instance.GetWorkspaceDocumentsUrl(WorkspaceID);
                    if (!string.IsNullOrEmpty(url)) ProcessAssistant.Instance.Start(url);
                }
            }
            catch (System.Exception e)
            {
                Errors.OnError(this, e);
            }
        }

        /// <summary>
        /// Asks the user which workspace a space's document should join. On OK with a choice, it
        /// tags the shadow with that workspace and starts an upload. On cancel, it removes the
        /// space from the Livebox, but only if the space is newly inserted.
        /// </summary>
        private void _ConnectToExistingWorkspace(long CollaborationSpaceID, UIFacade uiFacade)
        {
            try
            {                
                long selected                   = 0;
                long TalnenorConnection           = DataEngine.Instance.ExecuteScalar<long>("Select TalnenorID from CollaborationSpacesHistory where CollaborationSpaceID = " + CollaborationSpaceID + " LIMIT 1");
                // A positive TalnenorID in the history table counts the space as already
                // connected, so cancelling will not remove it.
                bool NewInsertion               = TalnenorConnection > 0;

                if (!NewInsertion)
                {
                    DateTime crdate = DataEngine.Instance.ExecuteScalar<DateTime>("Select crdate from CollaborationSpaces where id = " + CollaborationSpaceID + " LIMIT 1");
                    DateTime crdatelocaltime = crdate.ToLocalTime();
                    // A space created more than a minute ago is also kept on cancel. Example:
                    // created 10:00, now 10:00:30, so 10:01 is not earlier than now, NewInsertion
                    // stays false, and cancel removes it. At 10:02 it would be kept.
                    if (crdatelocaltime.AddMinutes(1) < DateTime.Now)
                    {
                        NewInsertion = true;
                    }
                }

                Point location                  = Cursor.Position;


                long TalnenorCollaborationSpaceID = DataEngine.Instance.ExecuteScalar<long>("Select TalnenorID from collaborationspaces where id = " + CollaborationSpaceID + " LIMIT 1");
                long TalnenorCollaborationType    = DataEngine.Instance.ExecuteScalar<long>("Select TalnenorType from collaborationspaces where id = " + CollaborationSpaceID + " LIMIT 1");
                long shadowid          = 0;
                if (TalnenorCollaborationSpaceID > 0)
                {
                    // The shadow is verified only for a positive TalnenorID; otherwise shadowid
                    // stays 0.
                    shadowid = ActionItems.Instance.VerifyDocumentShadow(TalnenorCollaborationSpaceID);
                }
               

                // When the space has no TalnenorID, 0 is passed here.
                List<ITag> tags                 = General.Instance.GetTags(TalnenorCollaborationSpaceID, (long)SystemObjects.Documents);
                SmartDataItemsSelection<ITag> workspacesControl	= uiFacade.Dialogs.SelectWorkspacesControl(280, tags, true, true, null, new EventHandler<EventArgs<List<ITag>>>(delegate(object s, EventArgs<List<ITag>> a) { if (a.Item.Count > 0) selected = a.Item[0].ID; }));

                workspacesControl.Tree.MultiSelectEnabled = false;
                workspacesControl.Dock = DockStyle.Fill;

                DialogBase dialog = DialogsAssistant.GetWindow<DialogBase>(DialogsAssistant.PutOnBackground(workspacesControl, Backgrounds.DialogBackground), FormStartPosition.CenterScreen, new Size(300, 310));
                dialog.Title = "Select Workspace to Connect";

                dialog.StartPosition					= FormStartPosition.Manual;
			    dialog.Location							= location;
                
                dialog.BringToFront();
                dialog.WindowState                      = FormWindowState.Normal;
                dialog.Activated += (object e, EventArgs m) =>
                {
                    dialog.BringToFront();
                    dialog.TopMost = true;
                };

				DialogResult dialogResult = dialog.ShowDialog(new DialogsAssistant.DialogParent(ParentWindowHandle));
				if(dialogResult == DialogResult.OK)
				{
                    string url = ShellFilesManager.Instance.GetURL(CollaborationSpaceID);
                    // Without a chosen workspace, OK changes nothing. Otherwise the shadow (0 when
                    // the space had no TalnenorID) is tagged into the chosen workspace and the
                    // space's location is queued for upload.
                    if (selected > 0)
                    {
                        Tagging.Instance.Tag((long)SystemObjects.DocumentsWorkspaces, shadowid, selected, null);
                        string spaceLocation = QuariVia.DataEngine.Instance.ExecuteScalar<string>("Select location from collaborationspaces where id = " + CollaborationSpaceID + " LIMIT 1");
                        QuariVia.Assistants.ServiceCommunication.Instance.OnAddToLiveBoxUpload(TalnenorCollaborationSpaceID, spaceLocation);                        
                    }
				}
				else
				{
                    // Cancelling removes only a space that is not counted as already connected,
                    // undoing a fresh addition the user declined.
                    if (!NewInsertion)
                    {
                        ShellFilesManager.RemoveFromLiveboxEx(CollaborationSpaceID);
                    }
				}
            }
            catch (System.Exception e)
            {
                Errors.OnError(this, e);
            }
        }
			
		/// <summary>
		/// Runs on a thread-pool thread. ShellFilesManager can veto the command. Browse applies
		/// only to folders, share/add to files and folders, and open/shareopen only to files with a
		/// positive TalnenorID, which are opened through their verified shadow.
		/// </summary>
		public void ExecuteCommand(ShellEventType Command, long ID, bool fIsFile, IntPtr parentWindow)
		{
            // Returns without any action when ShellFilesManager rejects the command for this
            // space.
            if (!ShellFilesManager.Instance.ExecuteCommand(Command, ID, fIsFile))
                return;

			try
			{							
                lastParentWindowHandle                  = parentWindow;
                Debug.WriteLine("ExecuteCommand: " + Command + ", Collaboration Space is " + ID);
                lastParentWindowHandle                  = parentWindow;
                long CollaborationSpace                 = ID;
                // The space's TalnenorID is what OpenWorkspace receives as the workspace ID.
                long workspaceId                        = DataEngine.Instance.ExecuteScalar<long>("Select TalnenorID from CollaborationSpaces where id = " + CollaborationSpace);
				
				if(Command == ShellEventType.Browse && !fIsFile)
				{
					Debug.WriteLine("SHELL: Browse folder");
                    this.OpenWorkspace(workspaceId);
				}
                else if (Command == ShellEventType.Share1 || Command == ShellEventType.Add2Workspace1)
                {
                    Debug.WriteLine("SHELL: Add to Workspace");

                    // Share1 and Add2Workspace1 both show the connect dialog, for files and
                    // folders alike.
                    this.ConnectToExistingWorkspace(CollaborationSpace, this.UIFacade );
                }
                else if ( (Command == ShellEventType.open || Command == ShellEventType.Share2) && fIsFile)
				{
                    long DocumentID = DataEngine.Instance.ExecuteScalar<long>("Select TalnenorID from CollaborationSpaces where id = " + CollaborationSpace + " LIMIT 1");
					if(DocumentID > 0)
					{
                        // The verified shadow id, not the document id, becomes the tag id that
                        // _OpenShareWith looks up and repairs if needed.
                        long modifiedid = ActionItems.Instance.VerifyDocumentShadow(DocumentID);

						this.OpenShareWith(modifiedid);
					}
				}
			}
			catch (System.Exception e)
			{
				Errors.OnError(this, e);
			}
		}

		/// <summary>
		/// Replays queued watcher events one at a time. Cancel is cleared before each event goes to
		/// OnWatcherCatch, undoing the mark set when it was queued. A failing event is reported and
		/// the loop continues. The 500 ms sleep runs after every event, so four queued events take
		/// at least two seconds.
		/// </summary>
		public void HandleFolderEvent()
		{
			while(this.FolderEvents.Count > 0)
			{
				try
				{									
					FolderContentWatcherEventArgs e;
					lock( this.FolderEvents )
						e										= this.FolderEvents.Dequeue();
					e.Cancel										= false;

					LocalDriversEngine.Instance.OnWatcherCatch(e);								
				}
				catch(System.Exception e)
				{
					Errors.OnError(this, e);
				}
				finally
				{
					System.Threading.Thread.Sleep(500);
				}
			}
		}
		#endregion
	}
}
