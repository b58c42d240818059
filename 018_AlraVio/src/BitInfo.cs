using System.Collections.Generic;
using System.Drawing;

namespace AlraVio
{
    public enum eBitFormat { eBinary, eDec, eHex }

    /// <summary>
    /// One bit field of a register, read from the description file: its name, its width in bits
    /// and whether it is read only. The other members are runtime state of RegisterControl, and
    /// XmlSerializer skips them because they are internal.
    /// </summary>
    public class BitInfo
    {
        public string Name;
        public int Span;
        public string ReadOnly;
        internal uint Value;
        internal bool Highlight;
        internal bool Editing;
        internal eBitFormat bitFormat = eBitFormat.eHex;
        internal Rectangle ValueRectangle;
    }

    /// <summary>
    /// One row of the register's description table.
    /// </summary>
    public class BitDescription
    {
        public string Index;
        public string Type;
        public string Name;
        public string ResetValue;
        public List<string> Description = new List<string>();
    }

    /// <summary>
    /// Reads a register index written as "0x" hex or as plain decimal; -1 means it is not a valid
    /// index.
    /// </summary>
    public static class ConvertRegIndex
    {
        public static int Convert(string regIndex)
        {
            int value;
            if (regIndex == null)
                return -1;
            if (regIndex.StartsWith("0x"))
            {
                if (int.TryParse(regIndex.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out value))
                    return value;
            }
            else if (int.TryParse(regIndex, out value) && value >= 0)
            {
                return value;
            }
            return -1;
        }
    }

    /// <summary>
    /// Asks the user for one line of text; an empty string means Cancel.
    /// </summary>
    public static class InputBox
    {
        public static string Show(string prompt, string title, string defaultResponse, int x, int y)
        {
            return Microsoft.VisualBasic.Interaction.InputBox(prompt, title, defaultResponse, x, y);
        }
    }
}
