/*
 * Supplies skin-dependent colors: an eight-stop background ColorBlend, and two-color border pairs
 * chosen by visual state. RendererRegistrator.SkinType is read on every call, so results follow
 * the current skin. Black and Silver have their own entries, and every other skin type falls back
 * to the blue set.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using veltatra.UI;

internal static class SkinColors {
    /// <summary>
    /// Pairs by index: 0-1 checked blue, 2-3 normal blue, 4-5 checked black, 6-7 normal black, 8-9
    /// checked silver, 10-11 normal silver.
    /// </summary>
    private static readonly Color[] BorderColors = new Color[12] {
    Color.FromArgb(116, 141, 170),
    Color.FromArgb(137, 161, 192),
    Color.FromArgb(132, 157, 190),
    Color.FromArgb(246, byte.MaxValue, byte.MaxValue),
    Color.FromArgb(39, 39, 39),
    Color.FromArgb(60, 60, 60),
    Color.FromArgb(37, 37, 37),
    Color.FromArgb(161, 161, 161),
    Color.FromArgb(141, 151, 162),
    Color.FromArgb(162, 172, 180),
    Color.FromArgb(160, 168, 178),
    Color.FromArgb(byte.MaxValue, byte.MaxValue, byte.MaxValue)
  };
    /// <summary>
    /// Eight stops running from 0 to 1. Each color array supplies one color per stop.
    /// </summary>
    private static readonly float[] BlendPositions = new float[8] {
    0.0f,
    0.148f,
    0.3f,
    0.44f,
    0.6f,
    0.74f,
    0.88f,
    1f
  };
    private static readonly Color[] BlueBlend = new Color[9] {
    Color.FromArgb(221, 236, 250),
    Color.FromArgb(214, 232, 246),
    Color.FromArgb(209, 228, 246),
    Color.FromArgb(204, 225, 243),
    Color.FromArgb(195, 218, 241),
    Color.FromArgb(200, 221, 244),
    Color.FromArgb(204, 226, 245),
    Color.FromArgb(209, 229, 247),
    Color.FromArgb(159, 183, 214)
  };
    private static readonly Color[] BlackBlend = new Color[9] {
    Color.FromArgb(116, 116, 116),
    Color.FromArgb(110, 110, 110),
    Color.FromArgb(105, 105, 105),
    Color.FromArgb(97, 97, 97),
    Color.FromArgb(93, 93, 93),
    Color.FromArgb(95, 95, 95),
    Color.FromArgb(99, 99, 99),
    Color.FromArgb(109, 109, 109),
    Color.FromArgb(71, 71, 71)
  };
    private static readonly Color[] SilverBlend = new Color[9] {
    Color.FromArgb(239, 243, 246),
    Color.FromArgb(237, 241, 244),
    Color.FromArgb(233, 238, 242),
    Color.FromArgb(230, 235, 240),
    Color.FromArgb(228, 233, 239),
    Color.FromArgb(230, 236, 241),
    Color.FromArgb(234, 239, 244),
    Color.FromArgb(237, 242, 246),
    Color.FromArgb(191, 199, 207)
  };

    public static ColorBlend GetBackgroundBlend() {
        // The positions array is assigned as a shared static array. Changing it
        // through a returned blend affects every later caller.
        ColorBlend colorBlend = new ColorBlend(8);
        colorBlend.Positions = SkinColors.BlendPositions;
        switch (RendererRegistrator.SkinType) {
            case SkinType.Black:
                // Only the first eight colors are copied, one per position.
                Array.Copy(SkinColors.BlackBlend, colorBlend.Colors, 8);
                break;
            case SkinType.Silver:
                Array.Copy(SkinColors.SilverBlend, colorBlend.Colors, 8);
                break;
            // Blue and any other unlisted skin type take the blue blend.
            default:
                Array.Copy(SkinColors.BlueBlend, colorBlend.Colors, 8);
                break;
        }
        return colorBlend;
    }

    private static Color[] GetNormalBorderColors() {
        // Starts with the blue normal pair, so any skin other than Black or Silver keeps it.
        Color[] colorArray = new Color[2] { SkinColors.BorderColors[2], SkinColors.BorderColors[3] };
        switch (RendererRegistrator.SkinType) {
            case SkinType.Black:
                colorArray[0] = SkinColors.BorderColors[6];
                colorArray[1] = SkinColors.BorderColors[7];
                break;
            case SkinType.Silver:
                colorArray[0] = SkinColors.BorderColors[10];
                colorArray[1] = SkinColors.BorderColors[11];
                break;
        }
        return colorArray;
    }

    private static Color[] GetCheckedBorderColors() {
        // Starts with the blue checked pair. Black uses indices 4-5 and Silver uses 8-9.
        Color[] colorArray = new Color[2] { SkinColors.BorderColors[0], SkinColors.BorderColors[1] };
        switch (RendererRegistrator.SkinType) {
            case SkinType.Black:
                colorArray[0] = SkinColors.BorderColors[4];
                colorArray[1] = SkinColors.BorderColors[5];
                break;
            case SkinType.Silver:
                colorArray[0] = SkinColors.BorderColors[8];
                colorArray[1] = SkinColors.BorderColors[9];
                break;
        }
        return colorArray;
    }

    /// <summary>
    /// Only VisualState.Checked selects the checked pair, and every other state gets the normal
    /// pair. A new two-element array is built on each call, so callers can change it without
    /// touching the shared table.
    /// </summary>
    public static Color[] GetBorderColors(VisualState state) {
        Color[] colorArray;
        switch (state) {
            case VisualState.Checked:
                colorArray = SkinColors.GetCheckedBorderColors();
                break;
            default:
                colorArray = SkinColors.GetNormalBorderColors();
                break;
        }
        return colorArray;
    }
}
