using System;
using System.Windows.Forms;
using veltatra.Office.Outlook;

namespace veltatra.Interop.Documents
{
    /// <summary>The Word/PowerPoint/Excel application hosting the add-in in document mode.</summary>
    public class TDocAppHost : OLObject
    {
        public static TDocAppHost Current { get; private set; }
        public TDocAppHost() { Current = this; }
        /// <summary>Binds the host application on the add-in's UI thread, where the module's invoker window is made.</summary>
        public override bool BindToObject(object app)
        {
            if (!base.BindToObject(app)) return false;
            veltatra.Interop.Office.E_ModuleControl.CreateControlHandle();
            return true;
        }
        /// <summary>The host application's version (from the host process).</summary>
        public OLVersion Version => veltatra.Windows.Sidbar.OutlookInfo.GetVersion();
    }

    /// <summary>A document window of the host application.</summary>
    public class TOpusDocWindow : OLObject, IWin32Window
    {
        public TDocAppHost Host { get; internal set; }
        /// <summary>The view standing in this window.</summary>
        public TOpusView Parent { get; internal set; }
        public OLVersion Version => Host?.Version ?? veltatra.Windows.Sidbar.OutlookInfo.GetVersion();
        public IntPtr Handle => m_COMSINK.Info.hFrame;
    }

    /// <summary>The view of one document window where the panes and side-bar stand.</summary>
    public class TOpusView : IWin32Window
    {
        public TOpusDocWindow Parent { get; internal set; }
        public IntPtr Handle => Parent?.Handle ?? IntPtr.Zero;
        public IntPtr FrameId => Handle;
    }
}

namespace veltatra.Interop.Office.Documents.XLS
{
    public class Workbook : veltatra.Interop.Documents.TDocument { public Workbook(IntPtr p) : base(p) { } }
}
