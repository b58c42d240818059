/*
 * Holds shared color math and a fixed palette for drawn controls. SetSaturation and SetContrast
 * each build a new Color from an input color and a float factor, and the static fields hold fixed
 * RGB values, mostly in start and end pairs. Every member is static, so all readers see the same
 * field values, including any assigned at run time.
 */
using System;
using System.Drawing;

class CommonColor
{
    #region Colors

    /// <summary>
    /// Set saturation 
    /// </summary>
    /// <param name="factor">Saturation amount</param>
    /// <param name="inputColor">Input color</param>
    internal static Color SetSaturation(float factor, Color inputColor)
    {
        // Y is a weighted brightness whose three weights sum to 1.0, so a gray input such as
        // (100,100,100) gives Y = 100 and comes back unchanged for any factor.
        double Y = Math.Sqrt(inputColor.R * inputColor.R * Pr + inputColor.G * inputColor.G * Pg + inputColor.B * inputColor.B * Pb);

        // Each channel is moved from Y by factor: 0 gives a gray of value Y, 1 keeps the input
        // apart from truncation, and values above 1 push channels further from Y.
        return Color.FromArgb((int)(Y + (inputColor.R - Y) * factor),
                              (int)(Y + (inputColor.G - Y) * factor),
                              (int)(Y + (inputColor.B - Y) * factor));
    }

    /// <summary>
    /// Set contrast 
    /// </summary>
    /// <param name="factor">Contrast amount</param>
    /// <param name="inputColor">Input color</param>
    internal static Color SetContrast(float factor, Color inputColor)
    {
        // Each channel is shifted by (1 - factor²) * 255 and clamped to 0..255: factor 1 keeps the
        // color, factor 0 turns it white, and factor 1.1 shifts by about -53.55, so R = 100
        // becomes 46.
        double T = Math.Pow(factor, 2);
        int R = (int)((inputColor.R / 255.0 + (1 - T)) * 255);
        if (R < 0) { R = 0; } else if (R > 255) { R = 255; }
        int G = (int)((inputColor.G / 255.0 + (1 - T)) * 255);
        if (G < 0) { G = 0; } else if (G > 255) { G = 255; }
        int B = (int)((inputColor.B / 255.0 + (1 - T)) * 255);
        if (B < 0) { B = 0; } else if (B > 255) { B = 255; }

        return Color.FromArgb(R, G, B);
    }

    /// <summary>
    /// Brightness weights used by SetSaturation.
    /// </summary>
    static double Pr = 0.299;
    static double Pg = 0.587;
    static double Pb = 0.114;

    internal static Color colorDarkGrayStart = Color.FromArgb(243, 243, 243);
    internal static Color colorDarkGrayEnd = Color.FromArgb(230, 230, 230);
    internal static Color colorDarkGrayDisabledStart = Color.FromArgb(240, 240, 240);
    internal static Color colorDarkGrayDisabledEnd = Color.FromArgb(246, 246, 246);


    internal static Color colorPressedStart = Color.FromArgb(152, 243, 236);
    internal static Color colorPressedEnd = Color.FromArgb(29, 211, 210);

    internal static Color colorHoverStart = Color.FromArgb(216, 243, 241);
    internal static Color colorHoverEnd = Color.FromArgb(160, 224, 220);

    internal static Color colorOutlineNormal = Color.FromArgb(206, 206, 206);
    internal static Color colorOutlineFocus = Color.FromArgb(29, 211, 210);

    internal static Color colorTextEnabled = Color.Black;
    internal static Color colorTextDisabled = Color.Gray;

	#endregion
}
