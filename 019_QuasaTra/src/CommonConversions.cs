/*
 * Converts integers to and from decimal, hex and 8-bit binary text for the
 * HelperLineEditor.eValueType modes, with StringToValue and ValueToString using the binary
 * helpers.
 */
using System;
using System.Text;
using QuasaTra;

class CommonConversions
{
	internal static string HexToBinaryAscii(uint val, int span)
	{
		StringBuilder str = new StringBuilder();

		// The mask tests the span's top bit while val shifts left under it, so val 5 with span 4
		// gives 0101; the byte cast keeps only the low 8 bits after each shift.
		uint valSpan = (uint)(1 << (span - 1));

		for (int i = 0; i < span; i++)
		{
			if ((val & valSpan) == valSpan)
			{
				str.Append('1');
			}
			else
			{
				str.Append('0');
			}
			val = (byte)(val << 1);
		}

		return str.ToString();
	}

	internal static string ValueToString(int val, HelperLineEditor.eValueType valueType, bool thousands)
	{
		string strFinal = string.Empty;

		switch (valueType)
		{
			case HelperLineEditor.eValueType.Decimal:
				strFinal = val.ToString();
				if(thousands)
				{
					// N adds group separators and decimals; dropping three characters removes the
					// decimal separator and two digits, so 1234567 gives 1,234,567 in a
					// two-decimal culture.
					strFinal = val.ToString("N");
					strFinal = strFinal.Substring(0, strFinal.Length-3);
				}
				break;
			case HelperLineEditor.eValueType.Hex:
				strFinal = val.ToString("X");
				break;
			case HelperLineEditor.eValueType.Binary:
				strFinal = HexToBinaryAscii((uint)val, 8);
				break;
		}

		return strFinal;
	}

	internal static bool BinaryAsciiToHex(string str, out uint value)
	{
		value = 0;
		int idx = 0;
		// The last character is bit 0, so 101 gives 5; any other character returns false with the
		// bits read so far.
		for (int i = str.Length - 1; i >= 0; i--)
		{
			switch (str[i])
			{
				case '0':
					idx++;
					break;
				case '1':
					value |= (uint)(1 << idx);
					idx++;
					break;
				default:
					return false;
			}
		}

		return true;
	}


	internal static int StringToValue(string str, HelperLineEditor.eValueType valueType)
	{
		int retVal = -1;

		switch (valueType)
		{
			case HelperLineEditor.eValueType.Decimal:
				StringBuilder sb = new StringBuilder();
				// Dots and commas are dropped, so 1,234 parses to 1234; a failed TryParse leaves
				// 0.
				foreach (char ch in str)
				{
					if(ch != '.' && ch != ',')
						sb.Append(ch);
				}

				int.TryParse(sb.ToString(), out retVal);
				break;
			case HelperLineEditor.eValueType.Hex:
				int.TryParse(str, System.Globalization.NumberStyles.HexNumber, null, out retVal);
				break;
			case HelperLineEditor.eValueType.Binary:
				// Binary ascii, need to convert to logical value
				uint v;
				BinaryAsciiToHex(str, out v);
				retVal = (int)v;
				break;
		}

		return retVal;
	}
}
