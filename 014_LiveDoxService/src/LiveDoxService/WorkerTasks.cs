/*
 * Provides three polling loops for BackgroundWorker threads, each running one task pass roughly
 * every ten seconds until cancellation is requested. A per-loop registry value under the current
 * user can stop a loop before it starts. Run_W1 to Run_W3 turn exceptions into debug output and a
 * false result. That false ends loops 2 and 3 but is ignored by loop 1.
 */
using System;
using System.ComponentModel;
using QuariVia.Assistants;
using QuariVia.Data;
namespace LiveDoxService
{
    static class WorkerTasks
    {
        public static Boolean Terminate(Byte index)
        {
            // Only indexes 1 to 99 are valid; for example, index 2 reads "TerminateWorker02", and
            // only the exact string "1" counts as terminate.
            if (1 > index || index > 99) return false;
            String v = GardaRia.Utils.Registry.GetValue(GardaRia.Utils.Registry.CurrentUserRegistryKeyFullName, String.Format("TerminateWorker{0:00}", index));
            return "1" == v;
        }
        static Boolean Run_W1()
        {
            // A null result from ExecuteTasks counts as success.
            try { return GardaRiaWorker.Instance.ExecuteTasks() ?? true; }
            catch(Exception ex) { System.Diagnostics.Debug.WriteLine(ex.ToString()); }
            return false;
        }
        static Boolean Run_W2()
        {
            try { return NerveCenter.Instance.GetNotifications(null); }
            catch(Exception ex) { System.Diagnostics.Debug.WriteLine(ex.ToString()); }
            return false;
        }
        static Boolean Run_W3()
        {
            try
            {
                BusinessActivitiesCube.Instance.SendLocalCube();
                // The pass succeeds only when synchronization reports no need to wait; a wait
                // request returns false and ends loop 3.
                QuariVia.Assistants.GardaRiaWorker.Instance.DoSynchronizeOnce(out Boolean hasToWait); return !hasToWait;
            }
            catch(Exception ex) { System.Diagnostics.Debug.WriteLine(ex.ToString()); }
            return false;
        }
        //-----------------------
        public static void DoWork1(BackgroundWorker bw_loop)
        {
            // Worker 1 ignores the result of each pass and keeps polling until cancellation; each pass
            // also takes the shell's command files and the connected folders' queued events.
            if (Terminate(1)) return;
            while(!bw_loop.CancellationPending) 
            {
                Run_W1();
                LiveBox.ProgramAssistant.Instance.ReadCommunicationFiles();
                LiveBox.ProgramAssistant.Instance.HandleFolderEvent();
                // Cancellation is checked only between passes, so stopping can take up to this
                // sleep plus one pass.
                System.Threading.Thread.Sleep(10000);
            }
        }
        public static void DoWork2(BackgroundWorker bw_loop)
        {
            if (Terminate(2)) return;
            while(!bw_loop.CancellationPending) 
            {
                // False, including after a caught exception, ends this loop permanently rather
                // than skipping one pass.
                if(!Run_W2()) return;
                System.Threading.Thread.Sleep(10000);
            }
        }
        public static void DoWork3(BackgroundWorker bw_loop)
        {
            if (Terminate(3)) return;
            while(!bw_loop.CancellationPending) 
            {
                if(!Run_W3()) return;
                System.Threading.Thread.Sleep(10000);
            }
        }
    }
}
