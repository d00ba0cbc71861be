using System;
using System.Threading;
namespace LiveBox
{
    static class Program
    {
        /// <summary>
        /// The tray process "lbxtray", started by the app server: one instance per logon session,
        /// the bus opened around the hidden ApplicationForm that owns the tray icon.
        /// </summary>
        [STAThread]
        static void Main(String[] args)
        {
            try
            {
                Boolean createdNew = false; using (Mutex mutex = new Mutex(false, "Local\\lbxtray", out createdNew))
                {
                    if (!createdNew) return;
                    // The tray's messages go out on the inter-process event source to the app server.
                    QuariVia.Assistants.Application.GlobalEventHandler.Source.NextCall += m => lbxutl32.LModuleEvents.ESource32.Notify(m);
                    QuariVia.Assistants.Application.GlobalEventHandler.Source.Open();
                    var form = new ApplicationForm();
                    // The tray ends with the app server that started it.
                    lbxutl32.LModuleEvents.CloseOnModuleShutdown(form);
                    System.Windows.Forms.Application.Run(form);
                    QuariVia.Assistants.Application.GlobalEventHandler.Source.Close();
                }
            }
            catch (Exception ex)
            { System.Diagnostics.Debug.WriteLine(ex.Message, AppDomain.CurrentDomain.FriendlyName + ":" + ex.GetType().FullName); }
        }
    }
}
