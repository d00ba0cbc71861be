/*
 * Caches images for the UI in a process-wide singleton: fixed images under numeric ids, and
 * per-extension file-type icons read from the Windows registry and shell. Construction loads both
 * tables once. GetFileIcon then fills the extension table on demand: GetFileTypeAndIcon reads
 * HKEY_CLASSES_ROOT, getEmbeddedIconInfo splits the "file,index" value, and the icon is extracted
 * from that file. Every public getter hands out a clone, so callers own and may dispose what they
 * get while the cached originals stay intact. Subscribe and Unsubscribe keep a count on the
 * instance; when it reaches zero the singleton is released and its cached images are disposed.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using Microsoft.Win32;

using UiProperties = AlriTia.Properties;
using AlriTia.Extra;
using Diagnostic;

namespace AlriTia.Proxies {
	public class UIProxyIconsLibrary {

		/// <summary>
		/// Key of the fallback image in extIcons. LoadExtIcons stores an entry under it on both of
		/// its paths, and GetFileIcon and DefaultFileIcon depend on that entry.
		/// </summary>
		private const string noIcon = "noIcon";

		#region Singleton

		private static UIProxyIconsLibrary instance;

		public static bool InstanceCreated {
			get {
				return (instance != null);
			}
		}

		/// <summary>
		/// Created lazily on first read. After Unsubscribe releases it, the next read builds a new
		/// instance and reloads all images.
		/// </summary>
		public static UIProxyIconsLibrary Instance {
			get {
				if (instance == null)
					instance = new UIProxyIconsLibrary();
				return instance;
			}
		}

		private bool _loaded = false;
		private readonly Dictionary<int, Image> icons = new Dictionary<int, Image>();
		private readonly Dictionary<string, Image> extIcons = new Dictionary<string, Image>();
		/// <summary>
		/// Number of Subscribe calls not yet matched by Unsubscribe.
		/// </summary>
		private volatile int rc = 0;

		private UIProxyIconsLibrary() {
			LoadResources();
		}

		#endregion Singleton

		private void LoadResources() {
			if (_loaded)
				return;
			_loaded = true;
			LoadIcons();
			LoadExtIcons();
		}

		/// <summary>
		/// Ids map to embedded images. The four document bitmaps have their magenta pixels made
		/// transparent before they are cached.
		/// </summary>
		private void LoadIcons() {
			icons[96] = More.GetImage("WorkspaceNewSmall.png");
			icons[40] = More.GetImage("WorkspaceNewSmall.png");
			icons[899] = More.GetImage("SelectedItemsNode.png");
			icons[1000] = More.GetImage("Category.png");
			icons[1777] = More.GetImage("Network_Folder.png");
			Bitmap bit = More.GetBitmap("doc_word_reg.png");
			bit.MakeTransparent(Color.Magenta);
			icons[61200] = bit;
			bit = More.GetBitmap("doc_exel_reg.png");
			bit.MakeTransparent(Color.Magenta);
			icons[50200] = bit;
			bit = More.GetBitmap("doc_pdf_reg.png");
			bit.MakeTransparent(Color.Magenta);
			icons[56200] = bit;
			bit = More.GetBitmap("doc_ppt_reg.png");
			bit.MakeTransparent(Color.Magenta);
			icons[58200] = bit;
			icons[43200] = More.GetImage("contact.png");
			icons[43201] = More.GetImage("contact.png");
			icons[43202] = More.GetImage("contact.png");
		}

		/// <summary>
		/// Unknown ids get the BlueBall image instead of null. The result is a clone, so disposing
		/// it leaves the cache untouched.
		/// </summary>
		public Image GetIcon(int icon) {
			if (!_loaded)
				LoadIcons();
			Image image;
			if (!icons.TryGetValue(icon, out image))
				image = More.GetImage("BlueBall.png");
			return (Image)image.Clone();
		}

		/// <summary>
		/// Return the associated image with file
		/// <param name="path">Path to file</param>
		/// <returns>Associated with file image</returns>
		/// </summary>
		public Image GetFileIcon(string path) {
			// A null path gives a null extension and a name without a dot gives an empty one; both
			// return the fallback icon.
			string ext = path;
			try {
				ext = Path.GetExtension(path);
			} finally { }
			try {
				if (String.IsNullOrEmpty(ext))
					return (Image)extIcons[noIcon].Clone();
				ext = ext.TrimStart('.');

				Image image;
				// On a miss the icon is extracted once and cached under the extension as written,
				// so "txt" and "TXT" are separate entries. A failed extraction caches a copy of
				// the fallback, so the registry is not read again for that extension.
				if (!extIcons.TryGetValue(ext, out image)) {
					image = ExtractFileIcon(ext);
					if (image == null) {
						image = extIcons[noIcon];
						extIcons[ext] = (Image)image.Clone();
					} else {
						extIcons[ext] = image;
					}
				}
				return (Image)image.Clone();
			} catch (Exception ex) {
				Errors.OnError(this, ex);
				return (Image)extIcons[noIcon].Clone();
			}
		}

		public Image DefaultFileIcon {
			get {
				return (Image)extIcons[noIcon].Clone();
			}
		}

		/// <summary>
		/// Retrieves the file's icon rather than from its assigned, 
		/// associated or preassigned icon
		/// </summary>
		/// <param name="ext">File extension</param>
		/// <returns>File icon</returns>
		private Image ExtractFileIcon(string ext) {
			if (String.IsNullOrEmpty(ext))
				return null;
			ext = ext.TrimStart('.');
			Hashtable types = GetFileTypeAndIcon(ext);
			// GetFileTypeAndIcon keys its result in lower case, so an extension with capital
			// letters finds no entry here and null is returned.
			if (types == null || !types.ContainsKey(ext))
				return null;
			// Icons extracted on demand ask for the large size, while the entries preloaded by
			// LoadExtIcons are small.
			return ExtractIconFromFileBitmap(types[ext].ToString(), true);
		}

		private void LoadExtIcons() {
			try {
				// добавляем иконку для неустановленного расширения
				extIcons[noIcon] =
					More.Win32API.ExtractShellIcon(More.Win32API.SHELLICONS.SI_UNKNOWN, false).ToBitmap();
			} catch (Exception) {
				// A blank 16 by 16 bitmap keeps the fallback entry present even when the shell
				// icon cannot be read.
				extIcons[noIcon] = new Bitmap(16, 16);
			}

			// добавляем иконки файлов из системы
			try {
				// Preloads small icons for a fixed list of extensions. An extension with no
				// registry entry or no extractable icon is left out, and GetFileIcon handles it
				// later.
				Hashtable h = GetFileTypeAndIcon(
					new string[] { "ppt", "pptx", "doc", "docx", "xsl", "xslx", "pdf" });
				foreach (DictionaryEntry de in h) {
					if (de.Value == null)
						continue;
					Bitmap bmp = ExtractIconFromFileBitmap(de.Value.ToString(), false);
					if (bmp != null)
						extIcons[de.Key.ToString()] = bmp;
				}
			} catch (Exception ex) {
				Errors.OnError(this, ex);
			}
		}

		/// <summary>
		/// Disposes every cached image. Images already returned to callers are clones and stay
		/// usable.
		/// </summary>
		private void Clean() {
			if (extIcons != null) {
				foreach (KeyValuePair<string, Image> kvp in extIcons) {
					kvp.Value.Dispose();
				}
				extIcons.Clear();
			}
			if (icons != null) {
				foreach (KeyValuePair<int, Image> kvp in icons) {
					kvp.Value.Dispose();
				}
				icons.Clear();
			}
		}


		/// <summary>
		/// Описание : Получает всю инфу об типах файлов (в основном DefaultIcon)
		/// </summary>
		/// <param name="extentions">Массив расширений</param>
		/// <returns>Hashtable (Ext=>IconInfo)</returns>
		public static Hashtable GetFileTypeAndIcon(params string[] extentions) {
			RegistryKey classesRoot = Registry.ClassesRoot;
			Hashtable retHash = new Hashtable();
			try {
				foreach (string exttmp in extentions) {
					// Each extension is normalised to a leading dot and lower case, so "DOC",
					// ".doc" and "doc" all read HKCR\.doc. Its default value names the type whose
					// DefaultIcon subkey holds the icon location.
					string ext = '.' + exttmp.TrimStart('.').ToLower();
					RegistryKey key = classesRoot.OpenSubKey(ext, false);
					if (key == null)
						continue;
					object progId = key.GetValue(String.Empty);
					if (progId == null)
						continue;
					string defaultIconKeyName = progId + "\\DefaultIcon";
					RegistryKey defaultIconKey = classesRoot.OpenSubKey(defaultIconKeyName);
					if (defaultIconKey != null) {
						object defaultIcon = defaultIconKey.GetValue("");
						if (defaultIcon != null) {
							string val = defaultIcon.ToString().Replace("\"", "");
							// Quotes are stripped so a quoted file path parses in
							// getEmbeddedIconInfo. A repeated extension makes Add throw; the empty
							// catch then ends the loop and the entries gathered so far are
							// returned.
							retHash.Add(ext.TrimStart('.').ToLower(), val);
						}
						defaultIconKey.Close();
					}
					key.Close();
				}
			} catch (Exception) {
			} finally {
				classesRoot.Close();
			}
			return retHash;
		}

		protected static EmbeddedIconInfo getEmbeddedIconInfo(string fileAndParam) {
			EmbeddedIconInfo retVal;
			retVal.FileName = null;
			retVal.IconIndex = 0;

			// The struct fields are set first because a local struct must be fully assigned before
			// it is returned. Empty input yields a null FileName and index 0.
			if (string.IsNullOrEmpty(fileAndParam)) return retVal;


			string fileName = string.Empty;
			int iconIndex = 0;
			string indexText = string.Empty;

			// Example: "app.exe,3" gives FileName "app.exe" and IconIndex 3, and "app.exe,-101" is
			// clamped to index 0. A string with no comma, or with a comma at position 0, is taken
			// whole as the file name. Non-numeric text after the comma makes int.Parse throw.
			int n = fileAndParam.IndexOf(',');
			if (n > 0) {
				fileName = fileAndParam.Substring(0, n);
				indexText = fileAndParam.Substring(n + 1);
			} else
				fileName = fileAndParam;
			if (!string.IsNullOrEmpty(indexText)) {
				iconIndex = int.Parse(indexText);
				if (iconIndex < 0)
					iconIndex = 0;
			}
			retVal.FileName = fileName;
			retVal.IconIndex = iconIndex;
			return retVal;
		}

		/// <summary>
		/// Extracts an icon from an exe or a dll
		/// </summary>
		/// <param name="fileAndParam">文件路径</param>
		/// <param name="large">Get large or small icon</param>
		/// <returns>An icon</returns>
		public static Bitmap ExtractIconFromFileBitmap(string fileAndParam, bool large) {
			if (string.IsNullOrEmpty(fileAndParam)) return null;
			Icon ico = ExtractIconFromFile(fileAndParam, large);
			if (ico == null) return null;
			// The bitmap is a separate copy, so the icon can be disposed at once and the caller
			// owns only the bitmap.
			Bitmap bitmap = ico.ToBitmap();
			ico.Dispose();
			return bitmap;
		}

		/// <summary>
		/// Extracts an icon from an exe or a dll
		/// </summary>
		/// <param name="fileAndParam">文件路径</param>
		/// <param name="large">Get large or small icon</param>
		/// <returns>An icon</returns>
		public static Icon ExtractIconFromFile(string fileAndParam, bool large) {
			// Get icon index and real file path
			try {
				EmbeddedIconInfo embeddedIconInfo = getEmbeddedIconInfo(fileAndParam);
				return More.Win32API.ExtractIconFromExe(
					embeddedIconInfo.FileName, embeddedIconInfo.IconIndex, large);
			} catch (Exception ex) {
				// Parsing and extraction failures are passed on to the caller; GetFileIcon and
				// LoadExtIcons catch them.
				throw ex;
			}
		}

		public void Subscribe() {
			this.rc++;
		}

		/// <summary>
		/// Decrements the count. At zero or below it clears the singleton reference, resets a
		/// negative count to zero and disposes all cached images. Without a prior Subscribe, a
		/// single call already releases and cleans the instance.
		/// </summary>
		public static void Unsubscribe() {
			if (InstanceCreated) {
				UIProxyIconsLibrary inst = Instance;
				inst.rc--;
				if (inst.rc > 0)
					return;
				instance = null;
				if (inst.rc < 0)
					inst.rc = 0;
				inst.Clean();
			}
		}

		/// <summary>
		/// Icon source parsed from a registry DefaultIcon value: the file holding the icon and the
		/// index of the icon within it.
		/// </summary>
		public struct EmbeddedIconInfo {
			public string FileName;
			public int IconIndex;
		}
	}
}
