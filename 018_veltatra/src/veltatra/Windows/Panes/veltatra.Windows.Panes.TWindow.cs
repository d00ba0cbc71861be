/*
 * Wraps one host window (an inspector, an explorer or an opus view) and hands its native child
 * windows to a TPanes collection. BindToObject stores that object as the parent. It then walks the
 * parent's window tree with FindWindowEx to find a document pane and passes that handle to
 * Views.AssociateWithInspector. Handle and FrameId are read from whichever typed parent the stored
 * object casts to, so both are zero until a parent is bound. Dispose clears the parent before the
 * container is disposed.
 */
using System;
using Microsoft.Win32;
using System.Windows.Forms;
using System.ComponentModel;
using System.Collections.Generic;
using veltatra.Windows.Remote;
using veltatra.Windows.Panes;
using veltatra.WinAPI;
using veltatra.Interop.Documents;
using veltatra.Office.Outlook;
using System.Runtime.InteropServices;

namespace veltatra.Windows.Panes
{
    /// <summary>
    /// Provide an access for an inspector or explorer window's content.
    /// </summary>
    [ToolboxItem(false),ComVisible(false)]    
    public class TWindow : Component , IWin32Window , IUIFrameHandle
    {

        #region declare
        private IContainer components;
        private TPanes m_views;
        /// <summary>
        /// Holds whatever BindToObject received; Inspector, Explorer and OpusView are all casts of
        /// this one field, so an object matching none of them leaves all three null.
        /// </summary>
        private object m_parent;
        #endregion

        #region dispose
        #region utility
        /// <summary>
        /// <inheritedDoc/>
        /// </summary>
        /// <param name="disposing"></param>
        protected override void Dispose(bool disposing)
        {
            // The parent is cleared only on an explicit dispose with a live container, and before
            // the container itself is disposed.
            if (disposing && components != null)
            {
                SetParent(null);
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
        #endregion
                
        #region initialize component
        public TWindow()
        {
            InitializeComponent();
            // m_views exists only after InitializeComponent, so this order is required; the panes
            // are then linked back to this wrapper as their owner.
            m_views.SetParent(this);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.m_views = new TPanes(components);
        } 
        #endregion

        /// <summary>
        /// Returns a TPanes that contains the content; may not exist
        /// </summary>
        [Category("Views"),Browsable(true)]
        public TPanes Views { get { return m_views; } }

        [Browsable(false)]
        public object Parent { get { return m_parent; } }
        private void SetParent(object value) { this.m_parent = value; }

        /// <summary>
        /// Returns an OLInspector.
        /// NULL, if this class is not initialized or is not a wrapper for an inspector.
        /// </summary>
        [Browsable(false)]
        public OLInspector Inspector { get { return Parent as OLInspector; } }

        /// <summary>
        /// Returns an OLExplorer.
        /// NULL, if this TWindow is not initialized or is not a wrapper for an explorer.
        /// </summary>
        [Browsable(false)]
        public OLExplorer Explorer { get { return Parent as OLExplorer; } }

        /// <summary>
        /// Returns an OpusView.
        /// NULL, if this TWindow is not initialized or is not a wrapper for an OpusView.
        /// </summary>
        [Browsable(false)]
        public TOpusView OpusView { get { return Parent as TOpusView; } }

        /// <summary>
        /// Returns the window handle of the inspector, explorer or opus view this wrapper holds.
        /// </summary>
        public IntPtr Handle
        {
            get
            {

                // The parent is checked in this order: inspector (handle taken from its sink
                // helper), then explorer, then opus view. When no parent is bound, or it is of
                // another type, the result is IntPtr.Zero.
                if (Inspector != null)
                    return Inspector.SinkHelper.Handle;

                if (Explorer != null)
                    return Explorer.Handle;

                if (OpusView != null)
                    return OpusView.Handle;

                return IntPtr.Zero;
            }
        }

        public IntPtr FrameId
        {
            get
            {
                //
                // Each frame control should associate with a host window.
                //

                if (OpusView != null)
                    return OpusView.FrameId;

                return Handle;
            }
        }

        /// <summary>
        /// Apply the current settings.
        /// </summary>
        public void UpdateLayout() { Views.UpdateLayout(true); }

        /// <summary>
        /// Binds this wrapper to an inspector or an explorer.
        /// </summary>
        public bool BindToObject(object obj)
        {
            // The parent is stored before any type check, so an object that matches no branch
            // still replaces the previous parent, and the call returns false.
            SetParent(obj);

            if(Parent != null)
            {
                if(Parent is OLInspector)
                    return BindToInspector();

                if (Parent is OLExplorer)
                {
                    // These two versions use BindToNotedExplorer and all others use
                    // BindToExplorer; the bind result is not used, and the return value comes from
                    // InitializeOnUISegmentation.
                    if (
                        Explorer.Explorers.Explorers.Application.Version == OLVersion.v2010 ||
                        Explorer.Explorers.Explorers.Application.Version == OLVersion.v2015
                    )
                    {
                        BindToNotedExplorer();
                        return Views.InitializeOnUISegmentation();
                    } 
                    BindToExplorer();
                    return Views.InitializeOnUISegmentation();
                }
            }
            return false;
        }

        private bool BindToInspector()
        {
            if (Parent is OLInspector)
            {
                var hWnd = Inspector.SinkHelper.Handle;
                var hInspector = IntPtr.Zero;
                var hWordPane = USER32.FindWindowEx(hWnd, IntPtr.Zero,
                                                    "_WwF",
                                                    IntPtr.Zero);
                // The break makes this loop run at most once, so the pane is associated only when
                // FindWindowEx found a child of that class.
                while (hWordPane != hInspector)
                {
                    m_views.AssociateWithInspector(hWordPane);
                    break;
                }
            }
            return false;
        }

        private bool BindToExplorer()
        {
            if (Parent is OLExplorer)
            {
                var hExplorer = IntPtr.Zero;
                var hFrame = Explorer.SinkHelper.m_COMSINK.Info.hFrame;
                // hFrame serves as the cursor of a descent from frame to pane window, split window
                // and document window, taking the first child of each class. Every loop ends in
                // break or return, so each one acts as a non-zero check.
                while (hFrame != hExplorer)
                {
                    var hPane = USER32.FindWindowEx(hFrame, IntPtr.Zero,
                                                    "CMSO_PaneWindow.MKEnhancedPaneWnd",
                                                    IntPtr.Zero);
                    while (hPane != hExplorer)
                    {
                        hFrame = USER32.FindWindowEx(hPane, IntPtr.Zero,
                                                     "CMSO_MD.MKPaneSplitWindow",
                                                     IntPtr.Zero);
                        while (hFrame != hExplorer)
                        {
                            hFrame = USER32.FindWindowEx(hFrame, IntPtr.Zero,
                                                         OLApplication.GetDocumentWindowClass(),
                                                         IntPtr.Zero);
                            if (hFrame != IntPtr.Zero)
                            {
                                m_views.AssociateWithInspector(hFrame);
                                return true;
                            }
                            break;
                        }
                        break;
                    }
                    break;
                }
            }
            return false;
        }

        private bool BindToNotedExplorer()
        {
            var hPane = IntPtr.Zero;
            var hFrame = IntPtr.Zero;
            List<IntPtr> List = new List<IntPtr>();
            if (Parent != null)
            {
                if (Parent is OLExplorer)
                {

                    if (IntPtr.Zero != (hFrame = Explorer.SinkHelper.m_COMSINK.Info.hFrame))
                    {
                        // Passing the previous hPane as the child-after argument steps through all
                        // matching children until FindWindowEx returns a value that IsWindow
                        // rejects, such as zero.
                        while ((USER32.IsWindow(hPane = USER32.FindWindowEx(hFrame, hPane, OLApplication.GetDocumentWindowClass(), IntPtr.Zero))))
                        {
                            // Inserting at the front reverses the order: children A, B, C found in
                            // that order give the list C, B, A, so C is the one associated.
                            List.Insert(0, hPane);
                        }

                    }
                }
            }
            // With no frame handle or no matching child the list stays empty, and false is
            // returned without touching the panes.
            if (List.Count > 0)
            {
                m_views.AssociateWithInspector(List[0]);
                return true;
            }
            return false;
        }
    }
}
