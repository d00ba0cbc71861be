/*
 * A user control that hosts a NiceTree4 list and activates hot spots as the mouse moves over its
 * visible items. It also passes tree operations such as update batching, navigation, item
 * insertion, indent and spacing through to that tree. On each mouse move it hit-tests the visible
 * items and caches the matched hot-spot region in tree coordinates, so later moves inside it are
 * skipped until the tree scrolls. A lock event from the HotSpotsManager locks or releases the tree
 * and attaches the requester's release handlers. A left-button drag over a selection starts
 * drag-and-drop of the selected items' data, and a nested builder ties each built group to the
 * manager.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using QuariVia.Data;
using AlriTia.Controls.Complex;
using AlriTia.Controls.Wall.Abstracts;
using AlriTia.Controls.Wall.Tech;
using Diagnostic;

namespace AlriTia.Controls.Wall.Tech2 {

	[System.ComponentModel.ToolboxItem( false )]
	public partial class WallControl2 : UserControl, IWallControl {
		private NiceTree4 niceTree21;

		/// <summary>
		/// On a managed dispose, also disposes the HotSpotsManager created in the constructor,
		/// before the designer components.
		/// </summary>
		protected override void Dispose( bool disposing ) {
			if( disposing ) {
				if( hotSpotsManager != null ) {
					hotSpotsManager.Dispose();
				}
			}
			if( disposing && components != null ) {
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		#region Component Designer generated code

		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager( typeof( WallControl2 ) );
			this.niceTree21 = new AlriTia.Controls.Complex.NiceTree4();
			this.treeView1 = new System.Windows.Forms.TreeView();
			this.SuspendLayout();
			// 
			// niceTree21
			// 
			this.niceTree21.AutoScroll = true;
			this.niceTree21.BorderColor = System.Drawing.Color.FromArgb( ( (int) ( ( (byte) ( 87 ) ) ) ), ( (int) ( ( (byte) ( 124 ) ) ) ), ( (int) ( ( (byte) ( 174 ) ) ) ) );
			this.niceTree21.ChildIndent = 14;
			this.niceTree21.CollapsedIcon = ( (System.Drawing.Bitmap) ( resources.GetObject( "niceTree21.CollapsedIcon" ) ) );
			this.niceTree21.CustomDrawSpaceBetweenItems = false;
			this.niceTree21.CustomHotTracking = false;
			this.niceTree21.DeselectOnItemClick = false;
			this.niceTree21.Dock = System.Windows.Forms.DockStyle.Fill;
			this.niceTree21.ExpandedIcon = ( (System.Drawing.Bitmap) ( resources.GetObject( "niceTree21.ExpandedIcon" ) ) );
			this.niceTree21.GrayOnLock = false;
			this.niceTree21.HotTracking = false;
			this.niceTree21.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.niceTree21.Location = new System.Drawing.Point( 0, 0 );
			this.niceTree21.MultiSelectEnabled = true;
			this.niceTree21.Name = "niceTree21";
			this.niceTree21.OnlyClickForMultiSelect = false;
			this.niceTree21.ReleaseLockOnClick = false;
			this.niceTree21.Size = new System.Drawing.Size( 148, 297 );
			this.niceTree21.TabIndex = 0;
			this.niceTree21.UseMonitor = false;
			this.niceTree21.MouseWheel += new System.Windows.Forms.MouseEventHandler( this.niceTree21_MouseWheel );
			this.niceTree21.MouseMove += new System.Windows.Forms.MouseEventHandler( this.niceTree21_MouseMove );
			// 
			// treeView1
			// 
			this.treeView1.Dock = System.Windows.Forms.DockStyle.Right;
			this.treeView1.Location = new System.Drawing.Point( 148, 0 );
			this.treeView1.Name = "treeView1";
			this.treeView1.Size = new System.Drawing.Size( 214, 297 );
			this.treeView1.TabIndex = 1;
			// 
			// WallControl2
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF( 6F, 13F );
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add( this.niceTree21 );
			this.Controls.Add( this.treeView1 );
			this.Name = "WallControl2";
			this.Size = new System.Drawing.Size( 362, 297 );
			this.SizeChanged += new System.EventHandler( this.WallControl_SizeChanged );
			this.ResumeLayout( false );

		}

		#endregion

		[System.Diagnostics.DebuggerStepThrough]
		private void WallControl_SizeChanged( object sender, EventArgs e ) {
			// Size changes can arrive during teardown, and repainting a tree that is being
			// disposed must be avoided.
			if( this.Disposing || this.IsDisposed ) return;
			this.niceTree21.Invalidate();
		}

		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.TreeView treeView1;

		protected FactoryControlAnalyzer factoryControlAnalyzer;
		virtual public IWallItemExtender Extender {
			get {
				return null;
			}
		}
		protected QuameLiaWallControlFactory QuameLiaWallControlFactory;
		public HotSpot2 EmptyHotSpot = new HotSpot2( null );
		protected readonly HotSpotsManager hotSpotsManager;
		public HotSpotsManager HotSpotsManager {
			get {
				return this.hotSpotsManager;
			}
		}
		public NiceTree4 Tree {
			get {
				return this.niceTree21;
			}
		}
		public int SpaceBetweenItems {
			get {
				return this.niceTree21.SpaceBetweenItems;
			}
			set {
				this.niceTree21.SpaceBetweenItems = value;
			}
		}
		private Point dragStartedFrom;
		/// <summary>
		/// The first visible index that currentRegion was computed for. It starts at -1, meaning no
		/// hit test has run yet.
		/// </summary>
		private int lastTreeLocation = -1;
		public WallControl2() {
			InitializeComponent();
			DoubleBuffered = false;
			factoryControlAnalyzer = new FactoryControlAnalyzer();
			QuameLiaWallControlFactory = new QuameLiaWallControlFactory( factoryControlAnalyzer );
			// The manager works over the tree's ControlsContainer and shares one analyzer with the
			// factory.
			hotSpotsManager = new HotSpotsManager( niceTree21.ControlsContainer, factoryControlAnalyzer );

			// The region starts empty and cleaned starts true, so Clean does nothing until a hot
			// spot has been activated.
			currentRegion = new Region();
			currentRegion.MakeEmpty();
			cleaned = true;
			this.VScroll = false;
			this.HScroll = false;

			hotSpotsManager.HotSpotsLockedChangedEvent += new EventHandler<HotSpotsManager.WallLockEventArgs>( hotSpotsManager_HotSpotsLockedChangedEvent );
			Tree.ReleaseLockEvent += new EventHandler( OnTreeReleaseLock );
			Tree.FirstVisibleIndexChanged += new EventHandler(niceTree21_FirstVisibleIndexChanged );
			Tree.MouseClick += new MouseEventHandler( Tree_MouseClick );
			Tree.TreeMouseDown += new MouseEventHandler( Tree_TreeMouseDown );
			treeView1.Visible = false;
		}

		private void Tree_TreeMouseDown( object sender, MouseEventArgs e ) {
			// Drag tracking begins only for a left press with at least one item selected. The move
			// handler is attached just for that gesture.
			if( e.Button != MouseButtons.Left || this.niceTree21.SelectedItems.Count == 0 ) return;
			Tree.MouseMove += new MouseEventHandler( Tree_MouseMove );
			this.dragStartedFrom = e.Location;
		}

		private void Tree_MouseMove( object sender, MouseEventArgs e ) {
			// Uses the Manhattan distance with a 6-pixel threshold. From (10,10), a move to
			// (13,12) gives 5 and is ignored, while (14,12) gives 6 and proceeds.
			int dist = Math.Abs( this.dragStartedFrom.X - e.X ) + Math.Abs( this.dragStartedFrom.Y - e.Y );
			if( dist < 6 ) return;

			// The handler unhooks itself on the first move past the threshold. If the button was
			// already released, the gesture simply ends with no drag.
			Tree.MouseMove -= new MouseEventHandler( Tree_MouseMove );
			if( e.Button == MouseButtons.Left ) {
				// Uses an "as" cast, so an item whose Tag is not IBaseData puts a null into the
				// dragged list.
				List<IBaseData> list = niceTree21.SelectedItems.ConvertAll<IBaseData>( delegate( NiceItem item ) {
					return item.Tag as IBaseData;
				} );
				this.DoDragDrop( list, DragDropEffects.All );
			}
		}

		protected override void OnQueryContinueDrag( QueryContinueDragEventArgs qcdevent ) {
			base.OnQueryContinueDrag( qcdevent );
		}

		private void Tree_MouseClick( object sender, MouseEventArgs e ) {
			this.hotSpotsManager.DeactivateLastActive();
		}

		/// <summary>
		/// Re-enables scrolling and unhooks the last requester's handlers. This handler was
		/// attached in the constructor, before those handlers, so removing them here does not stop
		/// them from running for the current release.
		/// </summary>
		private void OnTreeReleaseLock( object sender, EventArgs e ) {
			Tree.ScrollEnabled = true;
			Tree.ReleaseLockEvent -= this.ReleaseEventForLastWallLockRequestor;
			Tree.BeforeReleaseLockEvent -= this.BeforeReleaseEventForLastWallLockRequestor;
		}

		private EventHandler ReleaseEventForLastWallLockRequestor;
		private System.ComponentModel.CancelEventHandler BeforeReleaseEventForLastWallLockRequestor;

		private void hotSpotsManager_HotSpotsLockedChangedEvent( object sender, HotSpotsManager.WallLockEventArgs e ) {
			// Unlocking asks the tree's before-release subscribers first, and the lock is released
			// only if none of them sets Cancel.
			if( !hotSpotsManager.HotSpotsLocked ) {
				System.ComponentModel.CancelEventArgs cancelEventArgs = new System.ComponentModel.CancelEventArgs();
				Tree.BeforeReleaseLock( cancelEventArgs );
				if( !cancelEventArgs.Cancel ) {
					Tree.ReleaseLock();
				}
			} else {
				Tree.GrayOnLock = e.Gray;
				Tree.ReleaseLockOnClick = e.ReleaseOnClick;
				Tree.ScrollEnabled = false;
				Tree.TreeLocked = true;
				// A null release handler is replaced by an empty delegate, so the later += and -=
				// pair always refers to a real delegate.
				ReleaseEventForLastWallLockRequestor = (e.ReleaseEvent != null ? e.ReleaseEvent : delegate( object releaseSender, EventArgs releaseArgs ) { } );

				BeforeReleaseEventForLastWallLockRequestor = e.BeforeReleaseEvent;
				Tree.BeforeReleaseLockEvent += this.BeforeReleaseEventForLastWallLockRequestor;
				Tree.ReleaseLockEvent += this.ReleaseEventForLastWallLockRequestor;
			}
		}

		/// <summary>
		/// Scrolling moves the items, so the cached region and the active hot spot no longer match
		/// what is on screen. Refresh repaints at once.
		/// </summary>
		private void niceTree21_FirstVisibleIndexChanged( object sender, EventArgs e ) {
			Clean();
			niceTree21.Refresh();
		}

		public int ChildIndent {
			get {
				return this.niceTree21.ChildIndent;
			}
			set {
				this.niceTree21.ChildIndent = value;
			}
		}

		private void Clean() {
			// The cleaned flag stops repeated work. It is cleared only when a hot spot activates
			// or by ClearWall.
			if( cleaned ) return;
			cleaned = true;
			if( currentRegion != null )
				currentRegion.MakeEmpty();
			if( hotSpotsManager != null ) {
				hotSpotsManager.DeactivateLastActive();
			}
		}

		private void niceTree21_MouseWheel( object sender, MouseEventArgs e ) {
			// A wheel scroll is treated as a move, so the hot spot under the pointer follows the
			// content.
			niceTree21_MouseMove( sender, e );
		}

		internal void StoreJITItem( NiceVirtualItem item ) {
			this.niceTree21.AddItem( item );
		}
		internal void StoreJITItem( NiceVirtualItem item, int index ) {
			this.niceTree21.InsertItem( item, index );
		}

		private bool cleaned = false;
		private Region currentRegion;

		private void niceTree21_MouseMove( object sender, MouseEventArgs e ) {
			try {
				if( this.IsDisposed || this.Disposing || this.Size.IsEmpty ) return;
				// Nothing is done while hot spots are locked, or when the tree has not scrolled
				// and the pointer is still inside the cached region.
				if( hotSpotsManager.HotSpotsLocked ||
					( niceTree21.FirstVisibleIndex == lastTreeLocation && currentRegion.IsVisible( e.Location ) ) )
					return;

				lastTreeLocation = niceTree21.FirstVisibleIndex;
				niceTree21.Invalidate();
				List<NiceVirtualItem> visibleItems = niceTree21.GetVisibleItems();

				foreach( NiceVirtualItem nvItem in visibleItems ) {
					IHaveHotSpots wallItem = nvItem as IHaveHotSpots;
					if( wallItem == null )
						continue;
					IHaveBounds ibounds = nvItem as IHaveBounds;
					if( ibounds == null )
						continue;
					if( ibounds.Bounds.IsEmpty )
						continue;
					// Converts the pointer into item-local coordinates. For an item at (20,100), a
					// pointer at (35,130) is tested as (15,30).
					Point newPoint = Point.Add( e.Location, new Size( -ibounds.Bounds.Left, -ibounds.Bounds.Top ) );
					List<HotSpot2> hotSpots = wallItem.HotSpots;
					foreach( HotSpot2 spot in hotSpots ) {
						Region spotRegion = spot.Region;

						if( spotRegion.IsVisible( newPoint ) ) {
							// The region is cloned so the hot spot's own region is left as it is.
							// The copy is shifted back by (20,100) so the next move can test it in
							// tree coordinates.
							spotRegion = spotRegion.Clone();
							spotRegion.Translate( ibounds.Bounds.Left, ibounds.Bounds.Top );
							this.currentRegion.Dispose();
							this.currentRegion = spotRegion;
							spot.Activate();
							cleaned = false;
							// Only the first matching spot is activated. When nothing matches, the
							// cached region is emptied, so the next move hit-tests again.
							return;
						}
					}
				}
				this.currentRegion.MakeEmpty();
			} catch( Exception ex ) {
				// Exceptions are reported through Errors.OnError and are not rethrown from the
				// event handler.
				Errors.OnError( this, ex );
			}
		}

		public void ClearWall() {
			// Forces cleaned to false so Clean really runs and deactivates any hot spot before the
			// items are removed.
			cleaned = false;
			Clean();
			niceTree21.Clear();
		}

		/// <summary>
		/// After the base build, hands each group the manager, initializes it from its item, and
		/// then raises AfterBuild.
		/// </summary>
		internal class HotSpotsManagerGroupBuilder<T, K> : NiceTree4.NiceItemExternalBuilder<T, K>, IDisposable where K : WallDrawableGroup2<T>, new() {
			private HotSpotsManager manager;
			public delegate void AfterBuildHandler( T item, K toBuild );
			/// <summary>
			/// Raised after each group is built and initialised from its item.
			/// </summary>
			public event AfterBuildHandler AfterBuild;
			public HotSpotsManagerGroupBuilder( NiceTree4.INiceTreeItemFormat<T> format, HotSpotsManager hotSpotsManager )
				: base( format ) {
				this.HotSpotsManager = hotSpotsManager;
			}
			public override void BuildItem( T item, K toBuild ) {
				base.BuildItem( item, toBuild );
				toBuild.Manager = this.HotSpotsManager;
				// The closure captures the item, so the group can re-run Init with the same data
				// whenever it asks for re-initialization.
				toBuild.ReInitRequired = ( delegate() { toBuild.Init( item ); } );
				toBuild.Init( item );
				// The event is copied to a local first, so the null check and the call use the
				// same delegate.
				var handler = AfterBuild;
				if ( handler != null ) handler( item, toBuild );
			}
			/// <summary>
			/// Drops the subscribers and the manager, so the builder keeps no feed alive.
			/// </summary>
			public void Dispose() {
				AfterBuild = null;
				manager = null;
			}
			public HotSpotsManager HotSpotsManager {
				get { return manager; }
				set { manager = value; }
			}
		}

		/// <summary>
		/// Passed to the tree so callers can batch item changes between BeginUpdate and one of the
		/// EndUpdate overloads.
		/// </summary>
		public void BeginUpdate() {
			niceTree21.BeginUpdate();
		}

		public void EndUpdate() {
			niceTree21.EndUpdate();
		}

		public void EndUpdate( bool invalidate ) {
			niceTree21.EndUpdate( invalidate );
		}

		internal int GotoIndex( int index ) {
			return this.niceTree21.GotoIndex( index );
		}

		/// <summary>
		/// Passes the tree's return value through unchanged and gives back the matched item through
		/// the out parameter.
		/// </summary>
		internal int GotoItem( long uniqueID, out NiceItem item ) {
			return this.niceTree21.GotoItem( uniqueID, out item );
		}

		internal int GotoItem( long uniqueID, bool skipInvisible, out NiceItem item ) {
			return this.niceTree21.GotoItem( uniqueID, skipInvisible, out item );
		}

	}
}
