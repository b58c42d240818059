/*
 * Converts a six-digit hex colour such as "ff0080" into an opaque Color, here (255, 0, 128),
 * reading red, green and blue from character pairs 0-1, 2-3 and 4-5.
 */
using System;
using System.Drawing;
using System.Globalization;

namespace QuasaTra.Support
{
    public class ColorString
    {
        static public Color Parse(string str)
        {
            int red = 0;
            int green = 0;
            int blue = 0;

            bool badString = false;
            // Characters after the sixth are ignored. A string shorter than six makes Substring
            // throw ArgumentOutOfRangeException before the hex check, and a leading '#' fails the
            // first pair.
            if (!int.TryParse(str.Substring(0, 2), NumberStyles.HexNumber, null, out red))
                badString = true;
            else if (!int.TryParse(str.Substring(2, 2), NumberStyles.HexNumber, null, out green))
                badString = true;
            else if (!int.TryParse(str.Substring(4, 2), NumberStyles.HexNumber, null, out blue))
                badString = true;

            if (badString)
            {
                throw new Exception("Invalid hex input string!");
            }

            return Color.FromArgb(red, green, blue);

        }


    }
}
