/*
 * Supplies the colors that ToolStrip and menu rendering read from a ProfessionalColorTable,
 * choosing one of ten fixed 38-entry color arrays from the current RendererRegistrator settings.
 * Each overridden color property calls bgm, which checks RenderMode, SkinType, SkinVersion and
 * ThemeType at that moment and returns the matching array; the property then reads its own fixed
 * slot. The choice is made on every read and never cached, so an existing palette instance follows
 * later changes to RendererRegistrator without being rebuilt. The arrays are built once in the
 * static constructor and shared by all instances, and Dispose only sets a flag.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using System.Drawing;

namespace veltatra.UI
{
	/// <summary>
	/// ComVisible(false) keeps this type hidden from COM clients even if the assembly itself is
	/// exposed to COM.
	/// </summary>
	[System.Runtime.InteropServices.ComVisibleAttribute(false)]
	public class OfficePalette : ProfessionalColorTable, IDisposable
	{
		/// <summary>
		/// Records that Dispose(bool) has already run; it is read only there, so a second call
		/// passes the check and changes nothing.
		/// </summary>
		private bool bgl;
		/// <summary>
		/// Used when RenderMode is not Skin and ThemeType is none of Classic, Olive or Silver. Like
		/// the nine arrays below, it holds 38 colors whose positions match the slot indexes read by
		/// the properties. It shares slots 1-3, 5-10 and 19-21 with bgc and bgd.
		/// </summary>
		private static readonly Color[] bgb;

		/// <summary>
		/// Used when RenderMode is not Skin and ThemeType is Olive.
		/// </summary>
		private static readonly Color[] bgc;

		/// <summary>
		/// Used when RenderMode is not Skin and ThemeType is Silver.
		/// </summary>
		private static readonly Color[] bgd;

		/// <summary>
		/// Used when RenderMode is not Skin and ThemeType is Classic.
		/// </summary>
		private static readonly Color[] bge;

		/// <summary>
		/// Used in Skin mode for any SkinType other than Black or Silver when SkinVersion is not
		/// v10.
		/// </summary>
		private static readonly Color[] bgf;

		/// <summary>
		/// Used in Skin mode for SkinType Black when SkinVersion is not v10.
		/// </summary>
		private static readonly Color[] bgg;

		/// <summary>
		/// Used in Skin mode for SkinType Silver when SkinVersion is not v10.
		/// </summary>
		private static readonly Color[] bgh;

		/// <summary>
		/// Used in Skin mode for any SkinType other than Black or Silver with SkinVersion v10; it
		/// matches bgf in every slot except 36 and 37.
		/// </summary>
		private static readonly Color[] bgi;

		/// <summary>
		/// Used for SkinType Black with SkinVersion v10; it matches bgg in every slot except 36 and
		/// 37.
		/// </summary>
		private static readonly Color[] bgj;

		/// <summary>
		/// Used for SkinType Silver with SkinVersion v10; it matches bgh in every slot except 36
		/// and 37.
		/// </summary>
		private static readonly Color[] bgk;

		/// <summary>
		/// Maps the current renderer settings to one of the ten arrays. For example, RenderMode
		/// Skin, SkinType Silver and SkinVersion v10 give bgk, so ButtonPressedBorder returns
		/// bgk[0]. It returns the shared static array itself, not a copy, so a write into the
		/// result would change the colors for every instance; the properties only read from it.
		/// </summary>
		private static Color[] bgm()
		{
			RenderMode c = RendererRegistrator.RenderMode;
			// Skin mode is checked first. ThemeType is consulted only when RenderMode is not Skin,
			// and SkinType and SkinVersion are consulted only when it is.
			if (c == RenderMode.Skin)
			{
				switch (RendererRegistrator.SkinType)
				{
				// Each skin branch picks its v10 array only when SkinVersion equals v10 exactly;
				// any other version value takes the non-v10 array.
				case SkinType.Black:
					if (RendererRegistrator.SkinVersion != SkinVersion.v10)
					{
						return bgg;
					}
					return bgj;
				case SkinType.Silver:
					if (RendererRegistrator.SkinVersion != SkinVersion.v10)
					{
						return bgh;
					}
					return bgk;
				}
				// Any SkinType other than Black or Silver leaves the switch and shares this pair
				// of arrays.
				if (RendererRegistrator.SkinVersion != SkinVersion.v10)
				{
					return bgf;
				}
				return bgi;
			}
			// Outside skin mode, the three named themes have their own arrays, and every other
			// ThemeType value falls through to bgb.
			switch (RendererRegistrator.ThemeType)
			{
			case SysThemeType.Classic:
				return bge;
			case SysThemeType.Olive:
				return bgc;
			case SysThemeType.Silver:
				return bgd;
			}
			return bgb;
		}

		/// <summary>
		/// Slots 0-3 hold the pressed-button colors. Every property calls bgm on each read, so its
		/// value follows RendererRegistrator at that moment; the index is fixed, so all ten arrays
		/// must keep each color at the same position.
		/// </summary>
		public override Color ButtonPressedBorder { get { return bgm()[0]; } }
		public override Color ButtonPressedGradientBegin { get { return bgm()[1]; } }
		public override Color ButtonPressedGradientEnd { get { return bgm()[2]; } }
		public override Color ButtonPressedGradientMiddle { get { return bgm()[3]; } }
		/// <summary>
		/// Slots 4-7 hold the selected-button border and gradient.
		/// </summary>
		public override Color ButtonSelectedBorder { get { return bgm()[4]; } }
		public override Color ButtonSelectedGradientBegin { get { return bgm()[5]; } }
		public override Color ButtonSelectedGradientEnd { get { return bgm()[6]; } }
		public override Color ButtonSelectedGradientMiddle { get { return bgm()[7]; } }
		/// <summary>
		/// Slots 8-10 hold the check-mark backgrounds. These are identical across all six skin
		/// arrays, like slots 0-7.
		/// </summary>
		public override Color CheckBackground { get { return bgm()[8]; } }
		public override Color CheckPressedBackground { get { return bgm()[9]; } }
		public override Color CheckSelectedBackground { get { return bgm()[10]; } }
		/// <summary>
		/// Slots 11-16 hold the image margin gradients, first the plain margin and then the
		/// revealed one.
		/// </summary>
		public override Color ImageMarginGradientBegin { get { return bgm()[11]; } }
		public override Color ImageMarginGradientEnd { get { return bgm()[12]; } }
		public override Color ImageMarginGradientMiddle { get { return bgm()[13]; } }
		public override Color ImageMarginRevealedGradientBegin { get { return bgm()[14]; } }
		public override Color ImageMarginRevealedGradientEnd { get { return bgm()[15]; } }
		public override Color ImageMarginRevealedGradientMiddle { get { return bgm()[16]; } }
		/// <summary>
		/// Slots 17-21 hold the menu border and the selected menu item colors. Slots 18-21 are
		/// identical across the six skin arrays.
		/// </summary>
		public override Color MenuBorder { get { return bgm()[17]; } }
		public override Color MenuItemBorder { get { return bgm()[18]; } }
		public override Color MenuItemSelected { get { return bgm()[19]; } }
		public override Color MenuItemSelectedGradientBegin { get { return bgm()[20]; } }
		public override Color MenuItemSelectedGradientEnd { get { return bgm()[21]; } }
        /// <summary>
        /// Slots 22-23 hold the menu strip gradient.
        /// </summary>
        public override Color MenuStripGradientBegin { get { return bgm()[22]; } }
		public override Color MenuStripGradientEnd { get { return bgm()[23]; } }
		/// <summary>
		/// Slots 24-25 hold the two separator colors.
		/// </summary>
		public override Color SeparatorDark { get { return bgm()[24]; } }
		public override Color SeparatorLight { get { return bgm()[25]; } }
		/// <summary>
		/// Slots 26-30 hold the tool strip border, the drop-down background and the three-stop tool
		/// strip gradient.
		/// </summary>
		public override Color ToolStripBorder { get { return bgm()[26]; } }
		public override Color ToolStripDropDownBackground { get { return bgm()[27]; } }
		public override Color ToolStripGradientBegin { get { return bgm()[28]; } }
		public override Color ToolStripGradientEnd { get { return bgm()[29]; } }
        public override Color ToolStripGradientMiddle { get { return bgm()[30]; } }
        /// <summary>
        /// Slots 31-32 hold the tool strip panel gradient.
        /// </summary>
        public override Color ToolStripPanelGradientBegin { get { return bgm()[31]; } }
		public override Color ToolStripPanelGradientEnd { get { return bgm()[32]; } }
		/// <summary>
		/// Slots 33-35 come after the panel slots and not next to the other menu item slots. The
		/// slot order is therefore set by these getters and not by name. A new property needs a new
		/// slot appended to all ten arrays, with their declared sizes raised to match.
		/// </summary>
		public override Color MenuItemPressedGradientBegin { get { return bgm()[33]; } }
		public override Color MenuItemPressedGradientEnd { get { return bgm()[34]; } }
		public override Color MenuItemPressedGradientMiddle { get { return bgm()[35]; } }
		/// <summary>
		/// Slots 36-37 are the only ones where each v10 skin array differs from its non-v10
		/// counterpart. In the three v10 arrays both slots hold the same color, so the content
		/// panel gradient starts and ends on one color.
		/// </summary>
		public override Color ToolStripContentPanelGradientBegin { get { return bgm()[36]; } }
		public override Color ToolStripContentPanelGradientEnd { get { return bgm()[37]; } }

        /// <summary>
        /// Runs the shared dispose path with disposing set to true, then tells the garbage
        /// collector not to finalize this instance.
        /// </summary>
        public void Dispose()
		{
			Dispose(disposing: true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Subclasses override this to release their own state. Here it only sets bgl once, and the
		/// disposing argument is not read.
		/// </summary>
		protected virtual void Dispose(bool disposing)
		{
			if (!bgl)
			{
				bgl = true;
			}
		}

		/// <summary>
		/// Runs once, before the type is first used, and fills all ten shared arrays before any
		/// property can call bgm. Each array is created with an explicit length of 38 together with
		/// its initializer, so the compiler rejects any array whose entry count does not match.
		/// </summary>
		static OfficePalette()
		{
			// Color.FromArgb with three arguments builds fully opaque colors from red, green and
			// blue, so every entry in these arrays has alpha 255.
			bgb = new Color[38]
			{
				Color.FromArgb(0, 0, 127),
				Color.FromArgb(254, 144, 76),
				Color.FromArgb(255, 211, 141),
				Color.FromArgb(255, 177, 108),
				Color.FromArgb(0, 0, 127),
				Color.FromArgb(255, 213, 139),
				Color.FromArgb(255, 173, 83),
				Color.FromArgb(255, 194, 115),
				Color.FromArgb(255, 191, 109),
				Color.FromArgb(254, 128, 60),
				Color.FromArgb(254, 128, 60),
				Color.FromArgb(227, 239, 255),
				Color.FromArgb(134, 172, 227),
				Color.FromArgb(202, 223, 251),
				Color.FromArgb(202, 220, 245),
				Color.FromArgb(120, 160, 218),
				Color.FromArgb(160, 194, 247),
				Color.FromArgb(0, 44, 149),
				Color.FromArgb(0, 0, 127),
				Color.FromArgb(255, 238, 192),
				Color.FromArgb(255, 243, 204),
				Color.FromArgb(255, 214, 154),
				Color.FromArgb(158, 190, 245),
				Color.FromArgb(193, 217, 248),
				Color.FromArgb(104, 138, 201),
				Color.FromArgb(241, 249, 255),
				Color.FromArgb(58, 95, 155),
				Color.FromArgb(244, 244, 244),
				Color.FromArgb(220, 236, 254),
				Color.FromArgb(128, 168, 226),
				Color.FromArgb(203, 225, 252),
				Color.FromArgb(158, 190, 244),
				Color.FromArgb(193, 217, 247),
				Color.FromArgb(227, 239, 255),
				Color.FromArgb(144, 180, 230),
				Color.FromArgb(187, 209, 243),
				Color.FromArgb(194, 217, 250),
				Color.FromArgb(194, 217, 250)
			};
			bgc = new Color[38]
			{
				Color.FromArgb(62, 92, 54),
				Color.FromArgb(254, 144, 76),
				Color.FromArgb(255, 211, 141),
				Color.FromArgb(255, 177, 108),
				Color.FromArgb(62, 92, 54),
				Color.FromArgb(255, 213, 139),
				Color.FromArgb(255, 173, 83),
				Color.FromArgb(255, 194, 115),
				Color.FromArgb(255, 191, 109),
				Color.FromArgb(254, 128, 60),
				Color.FromArgb(254, 128, 60),
				Color.FromArgb(255, 255, 237),
				Color.FromArgb(183, 197, 144),
				Color.FromArgb(205, 218, 166),
				Color.FromArgb(229, 229, 207),
				Color.FromArgb(163, 178, 118),
				Color.FromArgb(186, 201, 143),
				Color.FromArgb(116, 140, 93),
				Color.FromArgb(62, 92, 54),
				Color.FromArgb(255, 238, 192),
				Color.FromArgb(255, 243, 204),
				Color.FromArgb(255, 214, 154),
				Color.FromArgb(217, 217, 167),
				Color.FromArgb(242, 240, 228),
				Color.FromArgb(95, 127, 87),
				Color.FromArgb(243, 246, 221),
				Color.FromArgb(94, 127, 87),
				Color.FromArgb(243, 243, 238),
				Color.FromArgb(243, 246, 221),
				Color.FromArgb(182, 196, 143),
				Color.FromArgb(205, 219, 167),
				Color.FromArgb(216, 216, 167),
				Color.FromArgb(242, 240, 228),
				Color.FromArgb(236, 240, 213),
				Color.FromArgb(192, 205, 158),
				Color.FromArgb(215, 221, 186),
				Color.FromArgb(242, 241, 228),
				Color.FromArgb(242, 241, 228)
			};
			bgd = new Color[38]
			{
				Color.FromArgb(74, 74, 109),
				Color.FromArgb(254, 144, 76),
				Color.FromArgb(255, 211, 141),
				Color.FromArgb(255, 177, 108),
				Color.FromArgb(74, 74, 109),
				Color.FromArgb(255, 213, 139),
				Color.FromArgb(255, 173, 83),
				Color.FromArgb(255, 194, 115),
				Color.FromArgb(255, 191, 109),
				Color.FromArgb(254, 128, 60),
				Color.FromArgb(254, 128, 60),
				Color.FromArgb(248, 248, 255),
				Color.FromArgb(158, 156, 184),
				Color.FromArgb(222, 225, 236),
				Color.FromArgb(213, 213, 225),
				Color.FromArgb(126, 124, 156),
				Color.FromArgb(183, 184, 200),
				Color.FromArgb(122, 122, 146),
				Color.FromArgb(74, 74, 109),
				Color.FromArgb(255, 238, 192),
				Color.FromArgb(255, 243, 204),
				Color.FromArgb(255, 214, 154),
				Color.FromArgb(215, 215, 229),
				Color.FromArgb(243, 243, 245),
				Color.FromArgb(108, 108, 142),
				Color.FromArgb(255, 255, 255),
				Color.FromArgb(122, 122, 147),
				Color.FromArgb(253, 250, 255),
				Color.FromArgb(243, 243, 250),
				Color.FromArgb(152, 150, 180),
				Color.FromArgb(225, 226, 236),
				Color.FromArgb(214, 214, 229),
				Color.FromArgb(243, 243, 245),
				Color.FromArgb(232, 233, 241),
				Color.FromArgb(185, 184, 204),
				Color.FromArgb(207, 207, 221),
				Color.FromArgb(243, 243, 246),
				Color.FromArgb(243, 243, 246)
			};
			// This Classic array shares no slots with the other non-skin arrays, unlike bgb, bgc
			// and bgd, which share several.
			bge = new Color[38]
			{
				Color.FromArgb(9, 34, 105),
				Color.FromArgb(181, 189, 209),
				Color.FromArgb(182, 189, 209),
				Color.FromArgb(182, 189, 209),
				Color.FromArgb(9, 34, 105),
				Color.FromArgb(212, 213, 216),
				Color.FromArgb(212, 213, 216),
				Color.FromArgb(212, 213, 216),
				Color.FromArgb(212, 213, 216),
				Color.FromArgb(133, 144, 181),
				Color.FromArgb(133, 144, 181),
				Color.FromArgb(248, 247, 246),
				Color.FromArgb(214, 209, 203),
				Color.FromArgb(233, 231, 228),
				Color.FromArgb(238, 236, 233),
				Color.FromArgb(206, 202, 194),
				Color.FromArgb(222, 219, 215),
				Color.FromArgb(101, 101, 101),
				Color.FromArgb(165, 165, 165),
				Color.FromArgb(182, 189, 208),
				Color.FromArgb(212, 213, 216),
				Color.FromArgb(212, 213, 216),
				Color.FromArgb(212, 208, 200),
				Color.FromArgb(243, 243, 243),
				Color.FromArgb(164, 164, 164),
				Color.FromArgb(255, 255, 255),
				Color.FromArgb(217, 215, 207),
				Color.FromArgb(247, 246, 245),
				Color.FromArgb(244, 243, 242),
				Color.FromArgb(212, 208, 201),
				Color.FromArgb(234, 232, 228),
				Color.FromArgb(210, 208, 199),
				Color.FromArgb(243, 243, 243),
				Color.FromArgb(248, 246, 245),
				Color.FromArgb(237, 234, 231),
				Color.FromArgb(243, 241, 239),
				Color.FromArgb(245, 244, 243),
				Color.FromArgb(245, 244, 243)
			};
			// The six skin arrays from here on share slots 0-10 and 18-21. Only slots 11-17 and
			// 22-37 differ between skin types, and between versions only slots 36-37 differ.
			bgf = new Color[38]
			{
				Color.FromArgb(251, 139, 59),
				Color.FromArgb(252, 150, 59),
				Color.FromArgb(255, 183, 93),
				Color.FromArgb(255, 170, 61),
				Color.FromArgb(255, 188, 103),
				Color.FromArgb(255, 244, 203),
				Color.FromArgb(255, 219, 120),
				Color.FromArgb(255, 231, 162),
				Color.FromArgb(255, 189, 104),
				Color.FromArgb(255, 171, 63),
				Color.FromArgb(255, 171, 63),
				Color.FromArgb(233, 238, 238),
				Color.FromArgb(232, 238, 238),
				Color.FromArgb(233, 238, 238),
				Color.FromArgb(246, 246, 245),
				Color.FromArgb(245, 245, 245),
				Color.FromArgb(245, 245, 245),
				Color.FromArgb(100, 145, 206),
				Color.FromArgb(255, 188, 103),
				Color.FromArgb(255, 231, 162),
				Color.FromArgb(255, 244, 203),
				Color.FromArgb(255, 219, 120),
				Color.FromArgb(191, 217, 255),
				Color.FromArgb(191, 217, 255),
				Color.FromArgb(153, 196, 255),
				Color.FromArgb(255, 255, 255),
				Color.FromArgb(109, 156, 216),
				Color.FromArgb(244, 244, 244),
				Color.FromArgb(227, 239, 255),
				Color.FromArgb(177, 209, 255),
				Color.FromArgb(227, 239, 255),
				Color.FromArgb(191, 218, 255),
				Color.FromArgb(191, 217, 255),
				Color.FromArgb(227, 239, 254),
				Color.FromArgb(142, 184, 237),
				Color.FromArgb(185, 212, 244),
				Color.FromArgb(185, 214, 251),
				Color.FromArgb(100, 143, 204)
			};
			// bgg and bgj hold the same values except in the last two slots.
			bgg = new Color[38]
			{
				Color.FromArgb(251, 139, 59),
				Color.FromArgb(252, 150, 59),
				Color.FromArgb(255, 183, 93),
				Color.FromArgb(255, 170, 61),
				Color.FromArgb(255, 188, 103),
				Color.FromArgb(255, 244, 203),
				Color.FromArgb(255, 219, 120),
				Color.FromArgb(255, 231, 162),
				Color.FromArgb(255, 189, 104),
				Color.FromArgb(255, 171, 63),
				Color.FromArgb(255, 171, 63),
				Color.FromArgb(239, 239, 239),
				Color.FromArgb(239, 239, 239),
				Color.FromArgb(239, 239, 239),
				Color.FromArgb(246, 246, 246),
				Color.FromArgb(246, 246, 246),
				Color.FromArgb(245, 245, 245),
				Color.FromArgb(144, 152, 163),
				Color.FromArgb(255, 188, 103),
				Color.FromArgb(255, 231, 162),
				Color.FromArgb(255, 244, 203),
				Color.FromArgb(255, 219, 120),
				Color.FromArgb(81, 81, 81),
				Color.FromArgb(83, 83, 83),
				Color.FromArgb(143, 152, 163),
				Color.FromArgb(220, 223, 227),
				Color.FromArgb(75, 82, 91),
				Color.FromArgb(244, 244, 244),
				Color.FromArgb(205, 208, 213),
				Color.FromArgb(148, 156, 166),
				Color.FromArgb(188, 193, 200),
				Color.FromArgb(82, 82, 82),
				Color.FromArgb(83, 83, 83),
				Color.FromArgb(144, 153, 164),
				Color.FromArgb(102, 110, 122),
				Color.FromArgb(124, 132, 144),
				Color.FromArgb(82, 82, 82),
				Color.FromArgb(10, 10, 10)
			};
			// bgh and bgk hold the same values except in the last two slots.
			bgh = new Color[38]
			{
				Color.FromArgb(251, 139, 59),
				Color.FromArgb(252, 150, 59),
				Color.FromArgb(255, 183, 93),
				Color.FromArgb(255, 170, 61),
				Color.FromArgb(255, 188, 103),
				Color.FromArgb(255, 244, 203),
				Color.FromArgb(255, 219, 120),
				Color.FromArgb(255, 231, 162),
				Color.FromArgb(255, 189, 104),
				Color.FromArgb(255, 171, 63),
				Color.FromArgb(255, 171, 63),
				Color.FromArgb(239, 239, 239),
				Color.FromArgb(239, 239, 239),
				Color.FromArgb(239, 239, 239),
				Color.FromArgb(253, 250, 255),
				Color.FromArgb(253, 250, 255),
				Color.FromArgb(253, 250, 255),
				Color.FromArgb(122, 122, 146),
				Color.FromArgb(255, 188, 103),
				Color.FromArgb(255, 231, 162),
				Color.FromArgb(255, 244, 203),
				Color.FromArgb(255, 219, 120),
				Color.FromArgb(215, 215, 229),
				Color.FromArgb(243, 243, 245),
				Color.FromArgb(108, 108, 142),
				Color.FromArgb(255, 255, 255),
				Color.FromArgb(122, 122, 147),
				Color.FromArgb(244, 244, 244),
				Color.FromArgb(234, 234, 241),
				Color.FromArgb(152, 150, 180),
				Color.FromArgb(226, 227, 237),
				Color.FromArgb(215, 215, 229),
				Color.FromArgb(243, 243, 245),
				Color.FromArgb(232, 233, 241),
				Color.FromArgb(179, 178, 199),
				Color.FromArgb(207, 207, 221),
				Color.FromArgb(207, 210, 219),
				Color.FromArgb(155, 159, 166)
			};
			// bgi copies bgf except that its last two slots are equal to each other.
			bgi = new Color[38]
			{
				Color.FromArgb(251, 139, 59),
				Color.FromArgb(252, 150, 59),
				Color.FromArgb(255, 183, 93),
				Color.FromArgb(255, 170, 61),
				Color.FromArgb(255, 188, 103),
				Color.FromArgb(255, 244, 203),
				Color.FromArgb(255, 219, 120),
				Color.FromArgb(255, 231, 162),
				Color.FromArgb(255, 189, 104),
				Color.FromArgb(255, 171, 63),
				Color.FromArgb(255, 171, 63),
				Color.FromArgb(233, 238, 238),
				Color.FromArgb(232, 238, 238),
				Color.FromArgb(233, 238, 238),
				Color.FromArgb(246, 246, 245),
				Color.FromArgb(245, 245, 245),
				Color.FromArgb(245, 245, 245),
				Color.FromArgb(100, 145, 206),
				Color.FromArgb(255, 188, 103),
				Color.FromArgb(255, 231, 162),
				Color.FromArgb(255, 244, 203),
				Color.FromArgb(255, 219, 120),
				Color.FromArgb(191, 217, 255),
				Color.FromArgb(191, 217, 255),
				Color.FromArgb(153, 196, 255),
				Color.FromArgb(255, 255, 255),
				Color.FromArgb(109, 156, 216),
				Color.FromArgb(244, 244, 244),
				Color.FromArgb(227, 239, 255),
				Color.FromArgb(177, 209, 255),
				Color.FromArgb(227, 239, 255),
				Color.FromArgb(191, 218, 255),
				Color.FromArgb(191, 217, 255),
				Color.FromArgb(227, 239, 254),
				Color.FromArgb(142, 184, 237),
				Color.FromArgb(185, 212, 244),
				Color.FromArgb(207, 219, 238),
				Color.FromArgb(207, 219, 238)
			};
			// bgj copies bgg except that its last two slots are equal to each other.
			bgj = new Color[38]
			{
				Color.FromArgb(251, 139, 59),
				Color.FromArgb(252, 150, 59),
				Color.FromArgb(255, 183, 93),
				Color.FromArgb(255, 170, 61),
				Color.FromArgb(255, 188, 103),
				Color.FromArgb(255, 244, 203),
				Color.FromArgb(255, 219, 120),
				Color.FromArgb(255, 231, 162),
				Color.FromArgb(255, 189, 104),
				Color.FromArgb(255, 171, 63),
				Color.FromArgb(255, 171, 63),
				Color.FromArgb(239, 239, 239),
				Color.FromArgb(239, 239, 239),
				Color.FromArgb(239, 239, 239),
				Color.FromArgb(246, 246, 246),
				Color.FromArgb(246, 246, 246),
				Color.FromArgb(245, 245, 245),
				Color.FromArgb(144, 152, 163),
				Color.FromArgb(255, 188, 103),
				Color.FromArgb(255, 231, 162),
				Color.FromArgb(255, 244, 203),
				Color.FromArgb(255, 219, 120),
				Color.FromArgb(81, 81, 81),
				Color.FromArgb(83, 83, 83),
				Color.FromArgb(143, 152, 163),
				Color.FromArgb(220, 223, 227),
				Color.FromArgb(75, 82, 91),
				Color.FromArgb(244, 244, 244),
				Color.FromArgb(205, 208, 213),
				Color.FromArgb(148, 156, 166),
				Color.FromArgb(188, 193, 200),
				Color.FromArgb(82, 82, 82),
				Color.FromArgb(83, 83, 83),
				Color.FromArgb(144, 153, 164),
				Color.FromArgb(102, 110, 122),
				Color.FromArgb(124, 132, 144),
				Color.FromArgb(139, 139, 139),
				Color.FromArgb(139, 139, 139)
			};
			// bgk copies bgh except that its last two slots are equal to each other.
			bgk = new Color[38]
			{
				Color.FromArgb(251, 139, 59),
				Color.FromArgb(252, 150, 59),
				Color.FromArgb(255, 183, 93),
				Color.FromArgb(255, 170, 61),
				Color.FromArgb(255, 188, 103),
				Color.FromArgb(255, 244, 203),
				Color.FromArgb(255, 219, 120),
				Color.FromArgb(255, 231, 162),
				Color.FromArgb(255, 189, 104),
				Color.FromArgb(255, 171, 63),
				Color.FromArgb(255, 171, 63),
				Color.FromArgb(239, 239, 239),
				Color.FromArgb(239, 239, 239),
				Color.FromArgb(239, 239, 239),
				Color.FromArgb(253, 250, 255),
				Color.FromArgb(253, 250, 255),
				Color.FromArgb(253, 250, 255),
				Color.FromArgb(122, 122, 146),
				Color.FromArgb(255, 188, 103),
				Color.FromArgb(255, 231, 162),
				Color.FromArgb(255, 244, 203),
				Color.FromArgb(255, 219, 120),
				Color.FromArgb(215, 215, 229),
				Color.FromArgb(243, 243, 245),
				Color.FromArgb(108, 108, 142),
				Color.FromArgb(255, 255, 255),
				Color.FromArgb(122, 122, 147),
				Color.FromArgb(244, 244, 244),
				Color.FromArgb(234, 234, 241),
				Color.FromArgb(152, 150, 180),
				Color.FromArgb(226, 227, 237),
				Color.FromArgb(215, 215, 229),
				Color.FromArgb(243, 243, 245),
				Color.FromArgb(232, 233, 241),
				Color.FromArgb(179, 178, 199),
				Color.FromArgb(207, 207, 221),
				Color.FromArgb(233, 237, 241),
				Color.FromArgb(233, 237, 241)
			};
		}
	}
}
