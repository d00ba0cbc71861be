/*
 * Starts the program on a single-threaded apartment thread by running the Testing1 form with
 * visual styles enabled. Any exception that escapes the message loop is written to debug output,
 * and Main then returns. IterateResources is a console helper that Main does not call.
 */
using System;
using System.Diagnostics;
using System.Windows.Forms;
using System.Reflection;

namespace AlriTia
{
    class Program
    {
        [STAThread()]
        public static void Main(params string[] args)
        {
            RunTestForm();
        }

        private static void RunTestForm()
        {
            try
            {
                Application.EnableVisualStyles();
                Application.Run(new Testing1());
            }
            catch (Exception e)
            {
                Debug.WriteLine(e.Message);
                Debug.WriteLine(e.StackTrace);
            }
        }

        public static void IterateResources()
        {
            Assembly assembly = Assembly.GetExecutingAssembly();
            string[] resourceNames = assembly.GetManifestResourceNames();

            // The Contains match is case-sensitive, so only resource names with "Icon" in exactly
            // that case are printed. The method then waits for a key.
            foreach (string resourceName in resourceNames)
                if (resourceName.Contains("Icon"))
                    Console.WriteLine(resourceName);
            Console.ReadKey();
        }
    }
}
