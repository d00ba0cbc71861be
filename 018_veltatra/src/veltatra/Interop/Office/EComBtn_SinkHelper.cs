/*
 * Receives a COM command bar button's Click through the ICommandBarButtonEvents sink interface. It
 * forwards the click first to E_CommandBarButton_Click subscribers, then to
 * E_ModuleControl.RaiseCommandBarBtnSink_OnClick, and only after both does it hand the control to
 * CCOM.ReleaseComObj.
 */
using System;
using System.Runtime.InteropServices;
    
namespace veltatra.Interop.Office
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ICommandBarButtonEvents))]
    [ClassInterface(ClassInterfaceType.None)]
    public class EComBtn_SinkHelper : IDisposable, ICommandBarButtonEvents
    {
        private bool disposed = false;
      
        public event ICommandBarButtonEvents_Click E_CommandBarButton_Click;
         
      
        public MSOCommandBarButtonSinkHelper Parent
		{
			get 
			{
				return m_parent;
			}
			set
			{
				m_parent = value;
			}
		}
         

        public void Dispose()
        {            
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if(!this.disposed)
            {              
                this.disposed = true;
            }
        }        
  
        /// <summary>
        /// The event source calls Click by dispatch id 1. Cancel passes by ref through both
        /// handlers, so a value set by an instance subscriber reaches the module-wide handler and
        /// then the COM caller.
        /// </summary>
        [DispId(1)]
        public void Click(object Ctrl, ref bool Cancel)
        {
            if (E_CommandBarButton_Click != null) 
            {
                E_CommandBarButton_Click(this, Ctrl, ref Cancel);
            }
            E_ModuleControl.RaiseCommandBarBtnSink_OnClick(this, Ctrl, ref Cancel);
            CCOM.ReleaseComObj(Ctrl);
            
        }
    
         
        MSOCommandBarButtonSinkHelper m_parent;

    }
}
