// Jobs for the explorer's ribbon commands and the ribbon's state callbacks, as Office calls them on the add-in:
// Commands clicks the commands named by "--command <id>" and prints what each reached; RibbonState asks every
// control of the explorer ribbon (Program.RibbonXml) for its image, enabled state and label.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using veltatra.OLE32;
using WinApp = System.Windows.Forms.Application;

namespace OutlookHost
{
    static partial class Program
    {
        static string Attribute(string control, string name) => Regex.Match(control, " " + name + "=\"([^\"]*)\"").Groups[1].Value;

        /// <summary>The explorer ribbon's control elements (buttons, menus) that have an id.</summary>
        static IEnumerable<string> RibbonControls() => Regex.Matches(RibbonXml, "<(button|menu) id=\"\\w+\"[^>]*>").Cast<Match>().Select(m => m.Value);

        /// <summary>The explorer's visible controls, four levels down: its panes (the side bar's task pane holding its frame) and what shows in them.</summary>
        static string Shown(Control c, int depth = 4) => string.Join(",", c.Controls.Cast<Control>().Where(x => x.Visible).Select(x => x.GetType().Name + (depth > 1 && x.Controls.Count > 0 ? "(" + Shown(x, depth - 1) + ")" : "")));

        /// <summary>
        /// For each "--command <id>": the ribbon's onAction with a control on the explorer, then one line "command: id"
        /// with what reached the host: requests on the bus (target, event and arguments; not the window handle), forms
        /// opened, what the explorer shows, controls the add-in invalidated, its hold on Outlook's events, or the error
        /// that left the callback (Office drops it) and where it was thrown.
        /// </summary>
        static void Commands()
        {
            var requests = new List<string>();
            var bus = new wnchrnESource32(true);
            bus.E_NextCall += va => requests.Add(string.Join(" ", va.Take(1).Concat(((va.Length > 1 ? va[1] : null) as object[] ?? new object[0]).Where((a, i) => i != 1)).Select(a => Convert.ToString(a))));
            try
            {
                for (int i = Array.IndexOf(Args, "--command"); i >= 0 && i + 1 < Args.Length; i = Array.IndexOf(Args, "--command", i + 1))
                {
                    string id = Args[i + 1];
                    var forms = WinApp.OpenForms.Cast<Form>().ToList();
                    string panes = Shown(Explorer), error = "";
                    requests.Clear();
                    int invalidated = Ribbon.Invalidated.Count, sinks = App.AppEvents.Count;
                    try { OnAction(RibbonXml, id, Explorer); }
                    catch (System.Reflection.TargetInvocationException x) { var e = x.InnerException; error = e.GetType().Name + " \"" + e.Message + "\" in " + e.TargetSite?.Name + " from " + Regex.Match(e.StackTrace ?? "", "at (?:lbxutl32|olkchrn32)\\.([\\w.]+)").Groups[1].Value; }
                    Pump(() => false, 300);
                    // the add-in let go of Outlook's events: wait for it to bind again (Terminate reloads the module)
                    if (App.AppEvents.Count != sinks) Pump(() => App.AppEvents.Count == sinks, 10000);
                    var opened = WinApp.OpenForms.Cast<Form>().Except(forms).Select(f => f.GetType().Name).ToList();
                    Console.WriteLine("command: " + id
                        + (requests.Count > 0 ? "; bus " + string.Join(" | ", requests) : "")
                        + (opened.Count > 0 ? "; forms " + string.Join(",", opened) : "")
                        + (Shown(Explorer) != panes ? "; shown " + panes + " -> " + Shown(Explorer) : "")
                        + (Ribbon.Invalidated.Count > invalidated ? "; invalidated " + string.Join(",", Ribbon.Invalidated.Skip(invalidated)) : "")
                        + (App.AppEvents.Count != sinks || requests.Contains("E_ModuleShutdown") ? "; application sinks " + sinks + " -> " + App.AppEvents.Count : "")
                        + (error.Length > 0 ? "; error " + error : ""));
                }
            }
            finally { bus.Revoke(); }
        }

        /// <summary>
        /// For each control of the explorer ribbon with a getImage, getEnabled or getLabel callback: the callback called
        /// with the control on the explorer, one line "ribbon-state: id image name WxH enabled b label text" (the image
        /// named by the add-in's resource it came from; a label without getLabel is the XML's).
        /// </summary>
        static void RibbonState()
        {
            var cache = AddIn.GetType().Assembly.GetType("olkchrn32.Utils").GetField("dspdata", System.Reflection.BindingFlags.Static | System.Reflection.BindingFlags.NonPublic).GetValue(null) as System.Collections.IDictionary;
            foreach (string control in RibbonControls())
            {
                string id = Attribute(control, "id"), tag = Attribute(control, "tag");
                object Call(string callback) => AddIn.GetType().GetMethod(callback).Invoke(AddIn, new object[] { new RibbonControl(id, tag.Length > 0 ? tag : null, Explorer) });
                string image = "", enabled = "", label = Attribute(control, "label");
                if (Attribute(control, "getImage").Length > 0 && Call(Attribute(control, "getImage")) is veltatra.Interop.Office.IPictureDisp picture)
                    image = " image " + cache.Keys.Cast<string>().FirstOrDefault(k => ReferenceEquals(cache[k], picture)) + " " + (picture.Width * 96 + 1270) / 2540 + "x" + (picture.Height * 96 + 1270) / 2540;
                if (Attribute(control, "getEnabled").Length > 0) enabled = " enabled " + Call(Attribute(control, "getEnabled"));
                if (Attribute(control, "getLabel").Length > 0) label = Convert.ToString(Call(Attribute(control, "getLabel")));
                if (image.Length + enabled.Length > 0 || Attribute(control, "getLabel").Length > 0)
                    Console.WriteLine("ribbon-state: " + id + image + enabled + " label " + label);
            }
        }

        /// <summary>The user selects the item Offer again (after a command changed it): SelectionChange as Outlook raises it.</summary>
        static void SelectOffer() { Explorer.Select(Offer); Pump(() => false, 300); }
    }
}
