/*
 * Holds one numeric setting that is shown and edited as float, decimal integer, hex or binary
 * text, as chosen by ValueType. Text assigned through ValueAsString is only stored and flagged.
 * ToValueInt or ToValueFloat parse it later, and IncValue and DecValue call them before stepping.
 * ToValue parses by the current type and then clamps through EnforceValueBounds, which also snaps
 * float values when asked. ToString formats the stored number back, so reading ValueAsString
 * returns the formatted value rather than the text last assigned.
 */
using System;
using System.Text;

namespace AlraVio.Common.Helpers
{
    class ValueClass
    {
        /// <summary>
        /// Integer, Hex and Binary all share this field; only Float uses floatVal.
        /// </summary>
        int intVal;
        bool thousands;

        double floatVal;

        string valueAsString;
        eValueType valueType;

        public int intInc { get; set; }
        public int intMinimum { get; set; }
        public int intMaximum { get; set; }
        public double floatInc { get; set; }
        public double floatMinimum { get; set; }
        public double floatMaximum { get; set; }
        public int floatDecimalPlaces { get; set; }
        public bool EnforceMultiple { get; set; }

        /// <summary>
        /// Set when ValueAsString receives text; cleared only by ToValueInt or ToValueFloat after
        /// they parse it.
        /// </summary>
        bool valueNeedsToBeUpdatedFromString = false;

        public string ValueAsString
        {
            get
            {
                // Returns the formatted stored number; the raw text from the setter is not echoed
                // back.
                return ToString();
            }
            set
            {
                valueAsString = value;

                valueNeedsToBeUpdatedFromString = true;
            }
        }

        public eValueType ValueType
        {
            get
            {
                return valueType;
            }
            set
            {
                valueType = value;
            }
        }

       

        public bool Thousands
        {
            get
            {
                return thousands;
            }
            set { thousands = value; }
        }

        /// <summary>
        /// Defaults are an integer range of 0 to 5 stepping by 1 and a float range of 0 to 5
        /// stepping by 0.5, shown with three decimals and no snapping.
        /// </summary>
        public ValueClass()
        {
            intVal = 0;
            intInc = 1;
            intMinimum = 0;
            intMaximum = 5;
            thousands = false;


            floatVal = 0;
            floatInc = .5;
            floatMinimum = 0;
            floatMaximum = 5;
            floatDecimalPlaces = 3;
            EnforceMultiple = false;

        }

        /// <summary>
        /// Float uses the float bounds; every other type, including Hex and Binary, is clamped with
        /// the integer bounds.
        /// </summary>
        private void EnforceValueBounds()
        {
            if (valueType == eValueType.Float)
            {
                EnforceValueBounds_float();
            }
            else
            {
                EnforceValueBounds_int();
            }
        }

        private void EnforceValueBounds_float()
        {
            if (floatVal > floatMaximum)
            {
                floatVal = floatMaximum;
            }
            if (floatVal < floatMinimum)
            {
                floatVal = floatMinimum;
            }
            // Snaps to the nearest multiple of floatInc after clamping: with a step of 0.5, 1.3
            // gives 2.6, which rounds to 3, so the value becomes 1.5. Math.Round sends halves to
            // even, so 1.25 becomes 1.0.
            if (EnforceMultiple)
            {
                double mult = floatVal / floatInc;
                int imult = (int)Math.Round(mult);
                floatVal = ((float) imult) * floatInc;
            }
        }

        private void EnforceValueBounds_int()
        {
            if (intVal > intMaximum)
            {
                intVal = intMaximum;
            }
            if (intVal < intMinimum)
            {
                intVal = intMinimum;
            }
        }

        public override string ToString()
        {
            string strDisplayValue = string.Empty;

            switch (valueType)
            {
                case eValueType.Float:
                    StringBuilder fmt = new StringBuilder();

                    // Builds a format such as "{0:0.000}" for three places, or "{0:0}" for none.
                    fmt.Append("{0:0");

                    for (int i = 0; i < floatDecimalPlaces; i++)
                    {
                        if (i == 0)
                            fmt.Append(".");
                        fmt.Append("0");
                    }
                    fmt.Append("}");

                    strDisplayValue = string.Format(fmt.ToString(), floatVal);
                    break;
                case eValueType.Integer:
                    strDisplayValue = intVal.ToString();
                    if (thousands)
                    {
                        // "N" adds group separators and, by default, two decimals, giving
                        // "1,234.00" in an English culture. Cutting the last three characters
                        // leaves "1,234".
                        strDisplayValue = intVal.ToString("N");
                        strDisplayValue = strDisplayValue.Substring(0,strDisplayValue.Length - 3);
                    }
                    break;
                case eValueType.Hex:
                    strDisplayValue = intVal.ToString("X");
                    break;
                case eValueType.Binary:
                    // Only the low eight bits are shown, so 5 gives "00000101".
                    strDisplayValue = HexToBinaryAscii ((uint) intVal, 8);
                    break;
            }
            return strDisplayValue;
        }

        /// <summary>
        /// Writes span digits, most significant first. Subtraction binds tighter than the shift, so
        /// with span 8 the mask is bit 7. After each test the byte cast keeps the left-shifted
        /// value within eight bits.
        /// </summary>
        private string HexToBinaryAscii(uint val, int span)
        {
            StringBuilder strBld = new StringBuilder();

            uint mask = (uint)(1 << span - 1);
            for (int i = 0; i < span; i++)
            {
                if ((val & mask) == mask)
                {
                    strBld.Append('1');
                }
                else
                {
                    strBld.Append('0');
                }
                val = (byte)(val << 1);
            }
            return strBld.ToString();
        }

        /// <summary>
        /// Parses the string into the current value type and keeps it within range
        /// </summary>
        /// <param name="str"></param>
        public void ToValue(string str)
        {
            // Text that fails to parse ends as 0, because TryParse writes 0 on failure; the clamp
            // then applies.
            double fval = -1;
            int val;

            switch (this.ValueType)
            {
                case eValueType.Float:
                    double.TryParse(str, out fval);
                    floatVal = fval;
                    break;
                case eValueType.Integer:
                    StringBuilder sb = new StringBuilder();
                    // Dropping '.' and ',' lets grouped text such as "1,234", as ToString
                    // produces, parse back as 1234.
                    foreach (char c in str)
                    {
                        if ((c != '.') && (c != ',')) 
                            sb.Append(c);
                    }

                    int.TryParse(sb.ToString(), out val);
                    intVal = val;
                    break;
                case eValueType.Hex:
                    int.TryParse(str, System.Globalization.NumberStyles.HexNumber, null, out val);
                    intVal = val;
                    break;
                case eValueType.Binary:
                    uint hexVal;
                    // hexVal holds the bits read before any character other than '0' or '1'.
                    BinaryAsciiToHex(str, out hexVal);
                    intVal = (int) hexVal;
                    break;
            }
            EnforceValueBounds();
        }

        /// <summary>
        /// Reads from the last character, giving each digit the next higher bit, so "101" yields 5.
        /// It returns false at the first other character.
        /// </summary>
        bool BinaryAsciiToHex(string str, out uint value)
        {
            value = 0;
            int bitPos = 0;

            for (int i = str.Length - 1; i >= 0; i--)
            {
                char c = str[i];
                switch (c)
                {
                    case '0':
                        bitPos++;
                        break;
                    case '1':
                        value |= (uint) 1 << bitPos;
                        bitPos++;
                        break;
                    default:
                        return false;
                }
            }
            return true;
        }


        /// <summary>
        /// Pending text is parsed first so the step applies to what was typed; with the defaults, 5
        /// plus 1 clamps back to 5.
        /// </summary>
        public void IncValue()
        {
            if (valueType == eValueType.Float)
            {
                ToValueFloat();
                floatVal += floatInc;
                EnforceValueBounds();
            }
            else
            {
                ToValueInt();
                intVal += intInc;
                EnforceValueBounds();
            }
        }

        public void DecValue()
        {
            if (valueType == eValueType.Float)
            {
                ToValueFloat();
                floatVal -= floatInc;
                EnforceValueBounds();
            }
            else
            {
                ToValueInt();
                intVal -= intInc;
                EnforceValueBounds();
            }
        }

        /// <summary>
        /// Parses pending text once, then later reads return the stored number without reparsing.
        /// </summary>
        internal int ToValueInt()
        {
            if (valueNeedsToBeUpdatedFromString)
            {
                ToValue(valueAsString);
                valueNeedsToBeUpdatedFromString = false;
            }
            return intVal;
        }

        internal double ToValueFloat()
        {
            if (valueNeedsToBeUpdatedFromString)
            {
                ToValue(valueAsString);
                valueNeedsToBeUpdatedFromString = false;
            }
            return floatVal;
        }

        internal void SetValue(int value)
        {
            intVal = value;
        }
           internal void SetValue(float value)
        {
            floatVal = value;
        }
           internal void SetValue(double value)
        {
            floatVal = value;
        }
    }

}
