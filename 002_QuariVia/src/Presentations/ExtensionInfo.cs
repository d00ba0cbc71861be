using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.IO;
using GardaRia.Utils;

namespace QuariVia.Presentations
{
	/// <summary>
	/// Provides operations for obtaining a known file extension information.
	/// </summary>
	public sealed class ExtensionInfo : IDisposable
	{
		#region Implementation

		/// <summary>
		/// Specifies the indication of the object has been disposed or not.
		/// </summary>
		private bool Disposed = false;
		/// <summary>
		/// Specifies the indication of the correspondent icon file and index information have been initialized or not.
		/// </summary>
		private bool initIcon = false;
		/// <summary>
		/// Specifies the indication of the correspondent large icon image is been initialized or not.
		/// </summary>
		private bool initLargeIconImage = false;
		/// <summary>
		/// Specifies the indication of the correspondent small icon image is been initialized or not.
		/// </summary>
		private bool initSmallIconImage = false;
		/// <summary>
		/// Specifies the icon instance used for the given extension.
		/// </summary>
		private Icon icon = null;
		/// <summary>
		/// Specifies the extracted icon file part from the registry value.
		/// </summary>
		private string defaultIconFile = null;
		/// <summary>
		/// Specifies the icon index in the file defined by the extracted icon index part from the registry value.
		/// </summary>
		private int? defaultIconIndex = null;
		/// <summary>
		/// Specifies the small icon (16x16) image for the given extension.
		/// </summary>
		private Bitmap smallIconImage = null;
		/// <summary>
		/// Specifies the large icon image for the given extension.
		/// </summary>
		private Bitmap largeIconImage = null;
		/// <summary>
		/// Specifies the indication of the file default icon to be initially set just from the file extension.
		/// </summary>
		private static Image.GetThumbnailImageAbort initImageAbortCallback = () => true;
		/// <summary>
		/// Specifies the indication of the given extension information's been found on the file system or not.
		/// </summary>
		/// <seealso cref="Exists"/>
		private bool _Exists = false;
		/// <summary>
		/// Specifies the given (required) and potential (defined) file extension string value.
		/// </summary>
		/// <seealso cref="Extension"/>
		private string _Extension = null;
		/// <summary>
		/// Specifies the file type defined to the corresponding extension.
		/// </summary>
		/// <seealso cref="Type"/>
		private string _Type = null;
		/// <summary>
		/// Specifies the content type defined to the corresponding extension.
		/// </summary>
		/// <seealso cref="Type"/>
		private string _ContentType = null;
		/// <summary>
		/// Specifies the file type long or friendly name.
		/// </summary>
		/// <seealso cref="Name"/>
		private string _Name = null;
		/// <summary>
		/// Specifies the default icon defined for the file type or the potential given extension.
		/// </summary>
		/// <seealso cref="DefaultIcon"/>
		private string _DefaultIcon = null;
		/// <summary>
		/// Specifies the ClassID, as a GUID, defined for the file type or the potential given extension.
		/// </summary>
		/// <seealso cref="ClassID"/>
		private string _ClassID = null;
		/// <summary>
		/// Specifies an object for thread synchronizations.
		/// </summary>
		private readonly object lockObj = new object(); 
		/// <summary>
		/// Creates new instance of the <see cref="ImperaCore.Presentations.ExtensionInfo"/> class to represent information about the file extension given.<para/>
		/// This constructor allocates new <strong>ExtensionInfo</strong> object representing the defined extension info to the given file <paramref name="Extension"/>. 
		/// The <see cref="Exists"/> property indicates that the given <paramref name="Extension"/> is been found on the system registry.<para/>
		/// <param name="Extension">Specifies the file extension string information to be obtained.</param>
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo.FromExtension"/>
		private ExtensionInfo(string Extension)
		{
			// GetInfo normalises its own copy of the extension, but the value is stored exactly as
			// passed in. From CreateNew that is always the lower-case dotted form, e.g. ".jpg".
			string Type, ContentType, Name, DefaultIcon, ClassID;
			_Exists = GetInfo(Extension, out Type, out ContentType, out Name, out DefaultIcon, out ClassID);
			_Extension = Extension;
			// An unregistered extension keeps every other field null. DefaultIconFile,
			// DefaultIconIndex and the icon methods check Exists before using them.
			if (!_Exists)
				return;
			_Type = Type;
			_ContentType = ContentType;
			_Name = Name;
			_DefaultIcon = DefaultIcon;
			_ClassID = ClassID;
		}

		/// <summary>
		/// Free up the managed and/or unmanaged resources.
		/// </summary>
		~ExtensionInfo()
		{
			(this as IDisposable).Dispose();
		}
		/// <summary>
		/// Free up the managed and/or unmanaged resources.
		/// </summary>
		void IDisposable.Dispose()
		{
			// Disposed is set before anything is released, so a second call, including the one
			// from the finalizer, does nothing.
			try
			{
				if (!Disposed)
				{
					Disposed = true;
					if (icon != null)
						icon.Dispose();
					if (smallIconImage != null)
						smallIconImage.Dispose();
					if (largeIconImage != null)
						largeIconImage.Dispose();
					GC.SuppressFinalize(this);
				}
			}
			finally
			{
				icon = null;
				smallIconImage = null;
				largeIconImage = null;
				defaultIconFile = null;
			}
		}

		/// <summary>
		/// Indicates whether an extension is fully been registered on the system registry.
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
		public bool Exists
		{
			get { return _Exists; }
			private set { _Exists = value; }
		}
		/// <summary>
		/// Gets the given file extension string value.
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
		public string Extension
		{
			get { return _Extension; }
			private set { _Extension = value; }
		}
		/// <summary>
		/// Gets the default type string information associated to the file extension.
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
		public string Type
		{
			get { return _Type; }
			private set { _Type = value; }
		}
		/// <summary>
		/// Gets the content type string information associated to the file extension.
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
		public string ContentType
		{
			get { return _ContentType; }
			private set { _ContentType = value; }
		}
		/// <summary>
		/// Gets the long name or friendly type name associated to the file extension.
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
		public string Name
		{
			get { return _Name; }
			private set { _Name = value; }
		}
		/// <summary>
		/// Gets the default icon string information associated to the file extension.<para/>
		/// This property returns the value defined on the system registry, ex. "c:\windows\help\windows.hlp,0".
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
		public string DefaultIcon
		{
			get { return _DefaultIcon; }
			private set { _DefaultIcon = value; }
		}
		/// <summary>
		/// Gets the default icon file part string information associated to the file extension.<para/>
		/// This property returns the value defined on the system registry, ex. "c:\windows\help\windows.hlp", excluding the extract index part.
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
		public string DefaultIconFile
		{
			get
			{
				// The value is parsed once and cached. A non-null defaultIconFile, even an empty
				// one, stops any further parsing.
				if (defaultIconFile == null && Exists && DefaultIcon != null && DefaultIcon != "")
				{
					if (Disposed)
						throw new ObjectDisposedException(GetType().FullName);
					defaultIconFile = "";
					// Only the last comma separates the index, e.g. "c:\a,b\x.dll,3" gives file
					// "c:\a,b\x.dll". A comma at position 0 or at the very end is not treated as a
					// separator.
					int at = DefaultIcon.LastIndexOf(',');
					string sIconIndex = (at > 0 && at + 1 < DefaultIcon.Length ? DefaultIcon.Substring(at + 1).Trim() : "");
					int? _defaultIconIndex;
					int iIconIndex;
					_defaultIconIndex = null;
					// If the text after the comma is not a whole number, the whole string is kept
					// as the file, e.g. "x.ico,abc" stays "x.ico,abc".
					if (sIconIndex != null && sIconIndex != "" && int.TryParse(sIconIndex, out iIconIndex))
						_defaultIconIndex = iIconIndex;
					defaultIconFile =
							_defaultIconIndex == null
							? DefaultIcon
							: DefaultIcon.Substring(0, at).Trim()
							;
				}
				return defaultIconFile;
			}
		}
		/// <summary>
		/// Gets the default icon index associated to the file extension.<para/>
		/// This property returns the extract index value defined on the system registry, ex. the "0" in "c:\windows\help\windows.hlp,0".
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
		public int DefaultIconIndex
		{
			get
			{
				// An extension that does not exist, or has no DefaultIcon, always reads as index
				// 0.
				if (defaultIconIndex == null
					&& Exists
					&& DefaultIcon != null
					&& DefaultIcon != ""
					)
				{
					if (Disposed)
						throw new ObjectDisposedException(GetType().FullName);
					// The value is set to 0 before parsing, so text that cannot be parsed caches 0
					// and is not parsed again. Negative numbers are kept as parsed, e.g.
					// "app.exe,-3" gives -3.
					defaultIconIndex = 0;
					int at = DefaultIcon.LastIndexOf(',');
					string sIconIndex = (at > 0 && at + 1 < DefaultIcon.Length ? DefaultIcon.Substring(at + 1).Trim() : "");
					if (sIconIndex != null && sIconIndex != "")
					{
						int _defaultIconIndex;
						if (int.TryParse(sIconIndex, out _defaultIconIndex))
							defaultIconIndex = _defaultIconIndex;
					}
				}
				return (defaultIconIndex == null ? 0 : (int)defaultIconIndex);
			}
		}
		/// <summary>
		/// Gets a class identification string (CLSID) associated to the file type.<para/>
		/// This property returns the value defined on the system registry, ex. "{ClassDecl}".
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
		public string ClassID
		{
			get { return _ClassID; }
			private set { _ClassID = value; }
		}
		#endregion

		#region Obtaining Extension Info

		/// <summary>
		/// Gets the shared information object for the extension given.<para/>
		/// <param name="Extension">Specifies the file extension string information to be obtained, ex. "jpg"/".jpg".</param>
		/// </summary>
		/// <returns>The shared instance of the requested extension info, or <strong>null</strong> if the extension is not registered.</returns>
		public static ExtensionInfo FromExtension(string Extension)
		{
			// The instance is shared through the cache. Disposing it makes later calls for the
			// same extension return null, because the disposed entry stays cached.
			return ExtensionInfoCollection.Instance.CreateNew(Extension);
		}

		/// <summary>
		/// Reads the registry information of the given extension.
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
		/// <param name="Extension">Specifies the file extension string information to be obtained, ex. "jpg"/".jpg".</param>
		/// <returns>true if the given extension has a file type registered on the system registry; 
		/// otherwise false.</returns>
		private static bool GetInfo(string Extension, out string Type, out string ContentType, out string Name, out string DefaultIcon, out string ClassID)
		{
			Type = null;
			ContentType = null;
			Name = null;
			DefaultIcon = null;
			ClassID = null;
			// Surrounding spaces and dots are removed, so " .JPG" and "jpg." both become the key
			// name ".JPG"/".jpg".
			Extension = (Extension ?? "").Trim().Trim('.');
			if (!(Extension.Length > 0))
				return false;
			// The extension key's default value names the file type key. Name, DefaultIcon and
			// CLSID are then read under that type key.
			Type = Registry.GetValue(@"HKEY_CLASSES_ROOT\." + Extension, "").Trim();
			ContentType = Registry.GetValue(@"HKEY_CLASSES_ROOT\." + Extension, "Content Type").Trim();
			// An extension key that has only a Content Type, with no type name, counts as not
			// registered.
			if (string.IsNullOrEmpty(Type))
				return false;
			Name = Registry.GetValue(@"HKEY_CLASSES_ROOT\" + Type, "").Trim();
			DefaultIcon = Registry.GetValue(@"HKEY_CLASSES_ROOT\" + Type + @"\DefaultIcon", "").Trim();
			ClassID = Registry.GetValue(@"HKEY_CLASSES_ROOT\" + Type + @"\CLSID", "").Trim();
			return true;
		}
		#endregion
		
		#region Standard Objects

		/// <summary>
		/// Returns the <see cref="ImperaCore.Presentations.ExtensionInfo.Extension"/> string value of this instance.
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
		/// <returns>A string that represents the current object.</returns>
		public override string ToString()
		{
			return Extension;
		}
		/// <summary>
		/// Determines whether the given object is an <see cref="ImperaCore.Presentations.ExtensionInfo"/> with the same extension.<para/>
		/// This method returns true if the compared are equal; 
		/// otherwise false.
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
		/// <param name="obj">Specifies the object to compare with.</param>
		/// <returns>The case insensitive comparison result of the <see cref="ImperaCore.Presentations.ExtensionInfo.Extension"/> properties.</returns>
		public override bool Equals(object obj)
		{
			// A null argument equals an instance that does not exist, and an instance that does
			// not exist equals nothing else. As a result, (info == null) is true for such an
			// instance.
			if (ReferenceEquals(obj, null))
				return !Exists;
			else if (!Exists)
				return false;
			ExtensionInfo B = obj as ExtensionInfo;
			if (ReferenceEquals(B, null))
				return false;
			// Extensions are compared without regard to case, so ".JPG" equals ".jpg".
			return string.Compare(this.Extension, B.Extension, true) == 0;
		}
		/// <summary>
		/// Overloads the equal sign (=) to comparison operator.<para/>
		/// This method returns true if the compared are equal; 
		/// otherwise false.
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
		/// <param name="A">Specifies the object A.</param>
		/// <param name="B">Specifies the object B.</param>
		public static bool operator ==(ExtensionInfo A, ExtensionInfo B)
		{
			// With A null, the comparison is turned round to B.Equals(null), which holds exactly
			// when B does not exist.
			return ReferenceEquals(A, null) ? ReferenceEquals(B, null) || B.Equals(A) : A.Equals(B);
		}
		/// <summary>
		/// Overloads the not equal sign (!=) to comparison operator.<para/>
		/// This method returns true if the compared are not equal; 
		/// otherwise false.
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
		/// <param name="A">Specifies the object A.</param>
		/// <param name="B">Specifies the object B.</param>
		public static bool operator !=(ExtensionInfo A, ExtensionInfo B)
		{
			return ReferenceEquals(A, null) ? !ReferenceEquals(B, null) && !B.Equals(A) : !A.Equals(B);
		}
		/// <summary>
		/// Returns the <see cref="ImperaCore.Presentations.ExtensionInfo.Extension"/> default encoded string hash code.
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
		/// <returns>An integer hash code value representing <see cref="ImperaCore.Presentations.ExtensionInfo.Extension"/> encoded string.</returns>
		public override int GetHashCode()
		{
			return Extension.GetHashCode();
		}

		#endregion
		
		#region Unsafe Native Functions

		/// <summary>
		/// Extracts an icon handle from an executable, library or icon file.
		/// </summary>
		[DllImport("shell32.dll")]
		private static extern IntPtr ExtractIcon(IntPtr hInst, string lpszExeFileName, int nIconIndex);
		#endregion
		#region Icons Read/Write

		/// <summary>
		/// Gets another loaded extension that uses the same icon file and index.
		/// </summary>
		/// <returns>The 'mirror' extension info, or <strong>null</strong> if none was found.</returns>
		public ExtensionInfo Mirror()
		{
			if (Disposed)
				throw new ObjectDisposedException(GetType().FullName);
			// Only cached extensions whose icon is already loaded can be returned. See the checks
			// in ExtensionInfoCollection.Find.
			return Exists ? ExtensionInfoCollection.Instance.Find(DefaultIconFile, DefaultIconIndex, this) : null;
		}
		/// <summary>
		/// Gets another loaded extension that has the same file type.
		/// </summary>
		/// <returns>The 'similar' extension info, or <strong>null</strong> if none was found.</returns>
		public ExtensionInfo Similar()
		{
			if (Disposed)
				throw new ObjectDisposedException(GetType().FullName);
			return Exists ? ExtensionInfoCollection.Instance.Find(Type, this) : null;
		}
		/// <summary>
		/// Gets a 16x16 size <strong>Bitmap</strong> image initialized from the extension's icon.
		/// </summary>
		/// <returns>A <strong>Bitmap</strong> image initialized from the extension's icon with a 16x16 size.</returns>
		public Bitmap SmallIconImage()
		{
			if (Disposed)
				throw new ObjectDisposedException(GetType().FullName);
			// The init flag allows one attempt only. A failed or empty result stays null and is
			// not retried. Calling LargeIconImage first makes sure the largeIconImage field is
			// filled before it is read below.
			if (smallIconImage == null && !initSmallIconImage && LargeIconImage() != null)
				try
				{
					initSmallIconImage = true;
					ExtensionInfo Mirror = this.Mirror();
					if (Mirror != null)
						smallIconImage = (Bitmap)Mirror.SmallIconImage()?.Clone();
					if (smallIconImage == null)
						if (largeIconImage.Width > 16 || largeIconImage.Height > 16)
						{
							var W = (double)largeIconImage.Width;
							var H = (double)largeIconImage.Height;
							// The longer side is scaled to 16 and the aspect ratio is kept. For
							// example, 32x32 becomes 16x16, 48x24 becomes 16x8 (1600/48*24*.01),
							// and 20x40 becomes 8x16.
							if (W > 16 && W == H)
							{
								W = 16;
								H = 16;
							}
							else if (W > 16 && W >= H)
							{
								var fraction = 1600 / W;
								W = 16;
								H = H * fraction * .01f;
							}
							else if (H > 16 && H >= W)
							{
								var fraction = 1600 / H;
								H = 16;
								W = W * fraction * .01f;
							}
							// Each side is clamped to between 1 and 16 before being truncated to
							// int. For example, 200x5 gives a height of 0.4, which becomes 1.
							W = (W < 1 ? 1 : W > 16 ? 16 : W);
							H = (H < 1 ? 1 : H > 16 ? 16 : H);
							// initImageAbortCallback is passed only because GetThumbnailImage
							// requires a callback argument.
							smallIconImage = (Bitmap)largeIconImage
							.GetThumbnailImage((int)W, (int)H, initImageAbortCallback, IntPtr.Zero);
						}
						else
							smallIconImage = (Bitmap)largeIconImage.Clone();
				}
				catch (Exception e)
				{
					Debug.WriteLine(e.Message, e.GetType().FullName);
					smallIconImage = null;
				}
			return smallIconImage;
		}
		/// <summary>
		/// Gets a large size <strong>Bitmap</strong> image initialized from the extension's icon.
		/// </summary>
		/// <returns>A <strong>Bitmap</strong> image initialized from the extension's icon.</returns>
		public Bitmap LargeIconImage()
		{
			if (Disposed)
				throw new ObjectDisposedException(GetType().FullName);
			// The Icon call ensures the icon field is loaded before it is used. As with the small
			// image, a failure is not retried.
			if (largeIconImage == null && !initLargeIconImage && Icon() != null)
				try
				{
					initLargeIconImage = true;
					ExtensionInfo Mirror = this.Mirror();
					if (Mirror != null)
						largeIconImage = (Bitmap)Mirror.LargeIconImage()?.Clone();
					if (largeIconImage == null)
					{
						Bitmap _largeIconImage = icon.ToBitmap();

						// A result of 1x1 or smaller is treated as no image and leaves
						// largeIconImage null.
						if (_largeIconImage != null
							&& (_largeIconImage.Width > 1 && _largeIconImage.Height > 1))
						{

							// The clone is kept and the ToBitmap result is disposed.
							largeIconImage = (Bitmap)_largeIconImage.Clone();

							_largeIconImage.Dispose();
						}
					}
				}
				catch (Exception e)
				{
					Debug.WriteLine(e.Message, e.GetType().FullName);
					largeIconImage = null;
				}

			return largeIconImage;
		}
		/// <summary>
		/// Gets an <strong>Icon</strong> instance from the extension's icon.
		/// </summary>
		/// <returns>A <strong>Icon</strong> instance from the extension's icon.</returns>
		public Icon Icon()
		{
			if (Disposed)
				throw new ObjectDisposedException(GetType().FullName);
			// The DefaultIconFile getter in this condition fills the defaultIconFile field that is
			// read directly below, so this order must be kept. The sources are tried in order: a
			// mirror with the same file and index, then the file itself, then an extension of the
			// same type.
			if (icon == null && !initIcon && !string.IsNullOrEmpty(DefaultIconFile))
			{
				// The flag is set before the mirror and similar lookups. Find skips entries whose
				// icon is not yet loaded, so a lookup never returns an entry still in this method.
				initIcon = true;
				ExtensionInfo Mirror = this.Mirror();
				//	try Mirror
				if (Mirror != null)
					icon = (System.Drawing.Icon)Mirror.Icon()?.Clone();
				// try this instance
				if (icon == null)
				{
					try
					{
						// When the file is missing, no extraction is tried, and the similar-type
						// lookup remains the only source.
						if (File.Exists(defaultIconFile))
						{
							IntPtr Source = ExtractIcon(IntPtr.Zero, defaultIconFile, DefaultIconIndex);
							if (Source != IntPtr.Zero && Source != (IntPtr)1)
								icon = System.Drawing.Icon.FromHandle(Source);
							// ExtractAssociatedIcon is used only when ExtractIcon returned no
							// usable handle.
							if (icon == null)
								icon = System.Drawing.Icon.ExtractAssociatedIcon(defaultIconFile);
						}
					}
					catch (Exception e)
					{
						Debug.WriteLine(e.Message, e.GetType().FullName);
						// Without shell32 (Linux/Mono) the file's icon cannot be read: a blank icon
						// stands in for it.
						icon = (e is DllNotFoundException || e is EntryPointNotFoundException)
							? System.Drawing.Icon.FromHandle(new Bitmap(16, 16).GetHicon()) : null;
					}
				}
				//	try potential similar extension content type
				if (icon == null)
				{
					ExtensionInfo Similar = this.Similar();
					if (Similar != null)
						icon = (System.Drawing.Icon)Similar.Icon()?.Clone();
				}
			}

			return icon;
		}

		#endregion

		#region File Extension Information Collection

		/// <summary>
		/// Provides operations for obtaining a known file extension information.
		/// </summary>
		private sealed class ExtensionInfoCollection : IDisposable
		{
			#region Implementation

			/// <summary>
			/// Specifies the indication of the object has been disposed or not.
			/// </summary>
			private bool Disposed = false;
			/// <summary>
			/// Specifies the dictionary to the loaded extension items.
			/// </summary>
			private Dictionary<string, ExtensionInfo> Items;
			/// <summary>
			/// Creates new instance of the <see cref="ImperaCore.Presentations.ExtensionInfo.ExtensionInfoCollection"/> class to expands the file extension information specified.<para/>
			/// This constructor allocates new <strong>ExtensionInfoCollection</strong> object.
			/// </summary>
			/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
			/// <seealso cref="ImperaCore.Presentations.ExtensionInfo.ExtensionInfoCollection.CreateNew"/>
			private ExtensionInfoCollection()
			{
				// Keys are looked up without regard to case, so ".JPG" and ".jpg" share one entry.
				Items = new Dictionary<string, ExtensionInfo>(StringComparer.CurrentCultureIgnoreCase);
			}

			/// <summary>
			/// Free up the managed and/or unmanaged resources.
			/// </summary>
			~ExtensionInfoCollection()
			{
				(this as IDisposable).Dispose();
			}
			/// <summary>
			/// Free up the managed and/or unmanaged resources.
			/// </summary>
			void IDisposable.Dispose()
			{
				try
				{
					if (!Disposed)
					{
						Disposed = true;
						if (Items != null)
						{
							// Disposing the collection disposes every cached ExtensionInfo,
							// including those already handed out. Entries cached as null are
							// skipped.
							foreach (ExtensionInfo _Item in Items.Values)
								if (_Item != null)
									(_Item as IDisposable).Dispose();
							Items.Clear();
						}
						GC.SuppressFinalize(this);
					}
				}
				finally
				{
					Items = null;
				}
			}

			/// <summary>
			/// Provides a 'mirror' extension object for the given extension.
			/// </summary>
			/// <seealso cref="ImperaCore.Presentations.ExtensionInfo.ExtensionInfoCollection"/>
			/// <seealso cref="ImperaCore.Presentations.ExtensionInfo.Icon"/>
			/// <seealso cref="ImperaCore.Presentations.ExtensionInfo.LargeIconImage"/>
			/// <seealso cref="ImperaCore.Presentations.ExtensionInfo.ExtensionInfoCollection.Find(string,int,ExtensionInfo)"/>
			/// <seealso cref="ImperaCore.Presentations.ExtensionInfo.ExtensionInfoCollection.Find(string,ExtensionInfo)"/>
			/// <param name="DefaultIconFile">Specifies the icon file part string information.</param>
			/// <param name="DefaultIconIndex">Specifies the icon file index.</param>
			/// <param name="Exclude">Specifies the extension to be excluded from searching.</param>
			/// <returns>An object representing a 'mirror' extension file (another with the same icon) for the given extension in case of success;
			/// or otherwise <strong>null</strong>.</returns>
			public ExtensionInfo Find(string DefaultIconFile, int DefaultIconIndex, ExtensionInfo Exclude)
			{
				ExtensionInfo Found = null;
				if (Items == null || Items.Count < 1) return null;
				if (string.IsNullOrEmpty(DefaultIconFile)) return null;
				// The first qualifying entry in dictionary enumeration order wins.
				foreach (ExtensionInfo _Item in Items.Values)
				{
					if (Found != null) break;
					if (_Item == null || _Item.Disposed) continue;
					if (ReferenceEquals(Exclude, _Item)) continue;
					// Entries without a loaded icon are skipped, so a match can always give its
					// icon straight back.
					if (!_Item.Exists || !_Item.initIcon || _Item.icon == null) continue;
					if (_Item.DefaultIconIndex == DefaultIconIndex
								&& string.Compare(_Item.DefaultIconFile, DefaultIconFile, true) == 0)
						Found = _Item;
				}
				return Found;
			}
			/// <summary>
			/// Provides a 'similar' extension object for the given extension.
			/// </summary>
			/// <seealso cref="ImperaCore.Presentations.ExtensionInfo.ExtensionInfoCollection"/>
			/// <seealso cref="ImperaCore.Presentations.ExtensionInfo.Icon"/>
			/// <seealso cref="ImperaCore.Presentations.ExtensionInfo.LargeIconImage"/>
			/// <seealso cref="ImperaCore.Presentations.ExtensionInfo.ExtensionInfoCollection.Find(string,int,ExtensionInfo)"/>
			/// <seealso cref="ImperaCore.Presentations.ExtensionInfo.ExtensionInfoCollection.Find(string,ExtensionInfo)"/>
			/// <param name="Type">Specifies the file type string information.</param>
			/// <param name="Exclude">Specifies the extension to be excluded from searching.</param>
			/// <returns>An object representing a 'similar' extension file (another same file type) for the given extension in case of success;
			/// or otherwise <strong>null</strong>.</returns>
			public ExtensionInfo Find(string Type, ExtensionInfo Exclude)
			{
				ExtensionInfo Found = null;
				if (Items == null || Items.Count < 1) return null;
				if (string.IsNullOrEmpty(Type)) return null;
				foreach (ExtensionInfo _Item in Items.Values)
				{
					if (Found != null) break;
					if (_Item == null || _Item.Disposed) continue;
					if (ReferenceEquals(Exclude, _Item)) continue;
					if (!_Item.Exists || !_Item.initIcon || _Item.icon == null) continue;
					if (string.Compare(_Item.Type, Type, true) == 0)
						Found = _Item;
				}
				return Found;
			}

			/// <summary>
			/// Gets the cached extension info for the given extension, creating and caching it when first requested.<para/>
			/// Unregistered extensions are cached as <strong>null</strong>.
			/// </summary>
			/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/> 
			/// <param name="Extension">Specifies the file extension string information to be obtained, ex. "jpg"/".jpg".</param>
			/// <returns>An instance of the <see cref="ImperaCore.Presentations.ExtensionInfo"/> created by the obteined file extension information for further operations, or <strong>null</strong>.</returns>
			public ExtensionInfo CreateNew(string Extension)
			{
				ExtensionInfo Info = null;
				// A null or empty extension returns null and is not cached.
				if (string.IsNullOrEmpty(Extension)) return null;
				// Keys are normalised to a lower-case dotted form, e.g. " ..JPG " becomes ".jpg".
				// The input "." becomes the key ".", which GetInfo then rejects.
				Extension = '.' + (Extension ?? "").Trim().Trim('.').Trim().ToLower();
				// Items is null after Dispose. Recreating it lets lookups go on with an empty
				// cache.
				if (Items == null) Items = new Dictionary<string, ExtensionInfo>(StringComparer.CurrentCultureIgnoreCase);
				if (!Items.TryGetValue(Extension, out Info))
				{
					Info = new ExtensionInfo(Extension);
					// Don't initialize icon here
					if (!Info.Exists)
						Info = null;
					// Unregistered extensions are cached as null, so the registry is read only
					// once per extension.
					Items.Add(Extension, Info);
				}
				// A disposed instance stays in the cache but is never returned again.
				return (Info != null && !Info.Disposed ? Info : null);
			}
			#endregion
			#region Singleton

			/// <summary>
			/// Gets an static single instance of the <see cref="ImperaCore.Presentations.ExtensionInfo.ExtensionInfoCollection"/> object to create new 
			/// or obtain references of extension objects.
			/// </summary>
			/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
			public static readonly ExtensionInfoCollection Instance = new ExtensionInfoCollection();
			#endregion
		}
		#endregion

		#region Extensions Enumeration

		/// <summary>
		/// Gets the extension string values of registry available extensions.
		/// </summary>
		/// <seealso cref="ImperaCore.Presentations.ExtensionInfo"/>
		/// <returns>An array containing all the names of the registry available extension subkeys;
		/// or <strong>null</strong> if no extensions were found.</returns>
		public static string[] GetExtensions()
		{
			string[] names = Microsoft.Win32.Registry.ClassesRoot.GetSubKeyNames();
			// When ClassesRoot has no subkeys at all, the result is null. When there are subkeys
			// but none are extensions, the result is an empty array.
			if (!(names.Length > 0))
				return null;
			string[] extensions = Array.FindAll(names, K =>
			{
				// Only names of a dot followed by at least one character are kept, e.g. ".txt" but
				// not "." or "txtfile".
				return !string.IsNullOrEmpty(K)
				&& K.Length > 1
				&& K.StartsWith(".");
			});
			return extensions;
		}

		#endregion
	}
}
