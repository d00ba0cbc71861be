/*
 * Loads embedded images from the executing assembly, builds a window region from a bitmap by
 * dropping every pixel whose color matches the top-left pixel, and splits 32-bit values or
 * pointers into 16-bit halves.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Reflection;


namespace lbxutl32.Components
{
	static class Utils
	{
		public static Image GetImage(string zPath, string zIndex)
		{
			Image I = null;
			Assembly A = Assembly.GetExecutingAssembly();
			using (System.IO.Stream zStream = A.GetManifestResourceStream(string.Format("{0}.{1}.{2}", A.GetName().Name, zPath, zIndex)))
				if (null != zStream)
				{
					// The copy keeps the image's data alive after the using block disposes the
					// resource stream, because GDI+ reads from the stream for the image's whole
					// lifetime. A missing resource leaves the result null.
					System.IO.MemoryStream zCopy = new System.IO.MemoryStream();
					zStream.CopyTo(zCopy);
					I = Image.FromStream(zCopy);
				}
			return I;
		}

		public static Region GetRegion(Bitmap bitmap)
		{
			GraphicsPath gp = new GraphicsPath();
			Region r;
			int i,x1,y1;

			int MASTER_COLOR=bitmap.GetPixel(0,0).ToArgb();

			int x,y;
			x = bitmap.Width;
			y = bitmap.Height;

			for(y1=0;y1<y;y1++)
			{
				x1=0;
				for(i=0;i<x;i++)
				{
					if(bitmap.GetPixel(i,y1).ToArgb() == MASTER_COLOR)
						continue;
					else
					{
						// Each run of non-key pixels in a row becomes a rectangle one pixel high.
						// For example, non-key pixels 2 to 4 followed by a key pixel at 5 give x 2
						// and width 3.
						x1=i;
						while(true)
						{
							if(bitmap.GetPixel(i,y1).ToArgb() == MASTER_COLOR)
								break;
							i++;
							if(i >= x) 
								break;
						}
						gp.AddRectangle(new Rectangle(x1,y1,i-x1,1));
					}
				}
			}
			r= new Region(gp);

			gp.Dispose();

			return r;
		}

		public static int LOWORD(int a)
		{
			return (Int16) a;
		}
		public static int HIWORD(int a)
		{
			return (Int16) (a >> 16 & 0xFFFF);
		}

		/// <summary>
		/// Only the low 32 bits of the pointer are used, so a 64-bit value does not throw.
		/// </summary>
		public static int LOWORD(IntPtr a)
		{
			return LOWORD(unchecked((int) a.ToInt64()));
		}
		public static int HIWORD(IntPtr a)
		{
			return HIWORD(unchecked((int) a.ToInt64()));
		}
	}
}
