/*
 * Loads twelve embedded images when the class is first used and picks among them by bz.yc(),
 * bz.yb() and the current theme or skin type. From the getters, indices 0-2 are backgrounds, 3-5
 * buttons, 6-8 pressed buttons, 9-10 alternate blue button images and 11 the icon.
 */
using System.Drawing;
using System.Reflection;
using veltatra.UI;

internal static class SkinImages {
    /// <summary>
    /// Array order fixes the image indices the getters rely on. Each name is produced by br.vn at
    /// run time.
    /// </summary>
    private static readonly string[] ResourceNames = new string[12] {
    br.vn(-894318653),
    br.vn(-894318614),
    br.vn(-894318606),
    br.vn(-894319080),
    br.vn(-894319044),
    br.vn(-894319039),
    br.vn(-894319004),
    br.vn(-894318966),
    br.vn(-894318959),
    br.vn(-894318922),
    br.vn(-894318886),
    br.vn(-894318880)
  };
    /// <summary>
    /// Filled once by the static constructor. An exception thrown while loading surfaces as a
    /// TypeInitializationException on any later use of the class.
    /// </summary>
    private static readonly Image[] Images;

    static SkinImages() {
        SkinImages.Images = SkinImages.LoadImages();
    }

    public static Image GetBackgroundImage() {
        // When bz.yc() is true, index 1 is returned whatever the skin.
        if (bz.yc())
            return SkinImages.Images[1];
        switch (RendererRegistrator.SkinType) {
            case SkinType.Black:
                return SkinImages.Images[0];
            case SkinType.Blue:
                return SkinImages.Images[1];
            case SkinType.Silver:
                return SkinImages.Images[2];
            default:
                return SkinImages.Images[1];
        }
    }

    public static Image GetButtonImage() {
        if (bz.yc()) {
            // On the bz.yc() path the choice follows ThemeType: Classic and Olive share index 3,
            // Silver uses 5, and Blue and any other theme use 4.
            switch (RendererRegistrator.ThemeType) {
                case SysThemeType.Blue:
                    return SkinImages.Images[4];
                case SysThemeType.Classic:
                    return SkinImages.Images[3];
                case SysThemeType.Silver:
                    return SkinImages.Images[5];
                case SysThemeType.Olive:
                    return SkinImages.Images[3];
                default:
                    return SkinImages.Images[4];
            }
        }
        else {
            switch (RendererRegistrator.SkinType) {
                case SkinType.Black:
                    return SkinImages.Images[3];
                case SkinType.Blue:
                    // The blue skin switches to index 9 when bz.yb() is true.
                    return !bz.yb() ? SkinImages.Images[4] : SkinImages.Images[9];
                case SkinType.Silver:
                    return SkinImages.Images[5];
            }
        }
        // Reached by skin types not listed in the switch.
        return SkinImages.Images[4];
    }

    public static Image GetPressedButtonImage() {
        if (bz.yc()) {
            switch (RendererRegistrator.ThemeType) {
                case SysThemeType.Blue:
                    return SkinImages.Images[7];
                case SysThemeType.Classic:
                    return SkinImages.Images[6];
                case SysThemeType.Silver:
                    return SkinImages.Images[8];
                case SysThemeType.Olive:
                    return SkinImages.Images[6];
                default:
                    return SkinImages.Images[7];
            }
        }
        else {
            switch (RendererRegistrator.SkinType) {
                case SkinType.Black:
                    return SkinImages.Images[6];
                case SkinType.Blue:
                    // Same choice as GetButtonImage, with each index shifted by three, and 10 as
                    // the alternate blue image.
                    return !bz.yb() ? SkinImages.Images[7] : SkinImages.Images[10];
                case SkinType.Silver:
                    return SkinImages.Images[8];
            }
        }
        return SkinImages.Images[7];
    }

    public static Image GetIconImage() {
        return SkinImages.Images[11];
    }

    private static Image[] LoadImages() {
        Image[] imageArray = new Image[SkinImages.ResourceNames.Length];
        // Each resource name is a common prefix from br.vn followed by the array entry.
        for (int index = 0; index < SkinImages.ResourceNames.Length; ++index)
            imageArray[index] = Image.FromStream(Assembly.GetExecutingAssembly().GetManifestResourceStream(br.vn(-894319346) + SkinImages.ResourceNames[index]));
        return imageArray;
    }
}
