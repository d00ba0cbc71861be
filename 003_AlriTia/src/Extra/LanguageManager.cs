/*
 * Supplies localized strings from a per-language assembly kept in a Lang folder. Language picks
 * the culture name, and RS loads the resource set for it through LoadRS on first use and caches
 * it. GetString and the static String both read from that cached set. Because rs is static and
 * never cleared, changing Language or DefaultLanguage after the first lookup does not reload the
 * strings.
 */
using System;
using System.IO;
using System.ComponentModel;
using System.Text;
using System.Reflection;
using System.Windows.Forms;
using System.Resources;
using Diagnostic;

namespace AlriTia.Extra {
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	public class LanguageManager : ResourceManager {
		static string lang = "en";
		static bool defaultLanguage = false;
		public static bool DefaultLanguage {
			get {
				return defaultLanguage;
			}
			set {
				defaultLanguage = value;
			}
		}
		public static String Language {
			get {
				// When DefaultLanguage is true this returns the current culture name, such as
				// en-US; otherwise it returns the stored lang, which starts as en.
				return (DefaultLanguage || DefaultLanguage) ? System.Globalization.CultureInfo.CurrentCulture.Name : lang;
			}
			set {
				lang = value;
			}
		}
		static System.Resources.ResourceSet rs;
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static System.Resources.ResourceSet RS { get { if (rs == null) { rs = LoadRS(Language); } return rs; } }

		/// <summary>
		/// Logs four candidate paths together with whether each one exists, then picks the first
		/// existing one in a fixed order.
		/// </summary>
		public static ResourceSet LoadRS(String lang) {
            string path = AppDomain.CurrentDomain.BaseDirectory + @"Lang\" + lang + ".dll";
            DebugT.WriteLine(File.Exists(path) + path);
            // GetDirectoryName on the full path, which ends in a backslash, keeps the Lang folder
            // itself, so this resolves to the working directory's Lang\<lang>.dll.
            path = System.IO.Path.GetDirectoryName(Path.GetFullPath(@"Lang\"))
                                 + "\\" + lang + ".dll";
            DebugT.WriteLine(File.Exists(path) + path);
            path = System.IO.Path.GetDirectoryName(Assembly.GetCallingAssembly().Location)
                                 + @"\Lang\" + lang + ".dll";
            DebugT.WriteLine(File.Exists(path) + path);
            path = Application.StartupPath + @"\Lang\" + lang + ".dll";
            DebugT.WriteLine(File.Exists(path) + path);
			// The startup-folder path from the last probe is tried first, then the working
			// directory, then the calling assembly's folder, then the startup folder again. The
			// digit written shows which candidate matched; for lang de with only the startup
			// folder's Lang\de.dll present, it writes 1.
			if (File.Exists(path)) {
				DebugT.WriteLine("1");
			} else {
				path = System.IO.Path.GetDirectoryName(Path.GetFullPath(@"Lang\"))
							 + "\\" + lang + ".dll";
				if (File.Exists(path)) {
					DebugT.WriteLine("2");
				} else {
					path = System.IO.Path.GetDirectoryName(Assembly.GetCallingAssembly().Location)
										 + @"\Lang\" + lang + ".dll";
					if (File.Exists(path)) {
						DebugT.WriteLine("3");
					} else {
						path = Application.StartupPath + @"\Lang\" + lang + ".dll";
						if (File.Exists(path)) {
							DebugT.WriteLine("4");
						} else {
							// When no candidate exists, a fixed absolute path is used without
							// checking it, and LoadFile throws if that file is absent.
							DebugT.WriteLine("5");
							path = @"D:\Projects\SixSenseSidebarSolution\Sidebar\TheForm\bin\Debug\Lang\" + lang + ".dll";
						}
					}
				}
			}
			Assembly assembly = Assembly.LoadFile(path);
			// The language assembly must embed a manifest resource named MyBinaryData; otherwise
			// the stream is null and the ResourceSet constructor rejects it.
			return new ResourceSet(assembly.GetManifestResourceStream("MyBinaryData"));
		}

		/// <summary>
		/// The first lookup through RS triggers loading; a key missing from the set returns null.
		/// </summary>
		public override string GetString(string name) {
			return RS.GetString(name);
		}
		public static string String(string name) { return RS.GetString(name); }
	}

}
