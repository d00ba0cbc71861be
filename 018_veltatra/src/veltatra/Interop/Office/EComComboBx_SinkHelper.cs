/*
 * Receives a COM command bar combo box's Change through the ICommandBarComboBoxEvents sink
 * interface. It forwards the changed control first to E_CommandBarCombo_Change subscribers, then
 * to E_ModuleControl.RaiseCommandBarCmbSink_OnChange, and only after both does it hand the control
 * to CCOM.ReleaseComObj.
 */
using System;
using System.Runtime.InteropServices;
    
namespace veltatra.Interop.Office
{
    [ComVisible(true)]
    [ComDefaultInterface(typeof(ICommandBarComboBoxEvents))]
    [ClassInterface(ClassInterfaceType.None)]
    public class EComComboBx_SinkHelper : IDisposable, ICommandBarComboBoxEvents
    {
        private bool disposed = false;
      
        public event ICommandBarComboBoxEvents_Change E_CommandBarCombo_Change;
         
      
        /// <summary>
        /// Parent is hidden from COM clients here, whereas the button sink leaves its Parent
        /// visible.
        /// </summary>
        [ComVisible(false)]
        public MSOCommandBarComboBoxSinkHelper Parent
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
        /// The event source calls Change by dispatch id 1; unlike the button's Click, it carries no
        /// Cancel argument.
        /// </summary>
        [DispId(1)]
        public void Change(object Ctrl)
        {
            if (E_CommandBarCombo_Change != null) 
            {
                E_CommandBarCombo_Change(this, Ctrl);
            }
            E_ModuleControl.RaiseCommandBarCmbSink_OnChange(this, Ctrl);
            CCOM.ReleaseComObj(Ctrl);
            
        }
    
         
        MSOCommandBarComboBoxSinkHelper m_parent;

    }
}
