/*
 * Runs the worker as a single instance per session. A named local mutex makes a second launch
 * return at once. Otherwise it connects the request layer, opens the global event source and runs
 * the worker form's message loop until the form closes. FinalizeClient then undoes startup in
 * reverse order, and any exception only reaches debug output.
 */
using System;
using System.Threading;
using QuariVia.Assistants;
using lbxutl32;
namespace LiveDoxService
{
    static class Program
    {
        [STAThread]
        static void Main(String []args)
        {
            try
            {
                Boolean createdNew = false; using (Mutex mutex = new Mutex(false, "Local\\lbxworker", out createdNew))
                {
                    // Another process in this session already holds the name, so exit before
                    // connecting anything.
                    if(!createdNew) return;
                    lbxutl32.LBoxReq.Connect(true);
                    QuariVia.Assistants.Application.GlobalEventHandler.Source.Open();
                    using(fLiveboxWorker form = new fLiveboxWorker())
                    {
                        lbxutl32.LModuleEvents.CloseOnModuleShutdown(form);
                        System.Windows.Forms.Application.Run(form);
                    }
                    // Reached only after Run returns normally; an exception skips this cleanup.
                    FinalizeClient();
                }
            }
            catch(Exception ex)
            { System.Diagnostics.Debug.WriteLine(ex.Message, AppDomain.CurrentDomain.FriendlyName + ":" + ex.GetType().FullName); }
        }
        static void FinalizeClient()
        {
            QuariVia.Assistants.Application.GlobalEventHandler.Source.Close();
            lbxutl32.Remote.LocalServer32.Release(false);
            lbxutl32.LBoxReq.Connect(false);
        }
    }
}
