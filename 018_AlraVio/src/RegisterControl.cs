/*
 * Draws one register as an editable bit-field grid and lets the user change it through host
 * callbacks. The host sets the callbacks and DalvaTixParent, then calls DisplayRegister or
 * ReadFromCurrentRegister; ValueToBits splits Register.Value into the BitInfo fields, taking bits
 * from the most significant end in list order. OnPaint draws into an off-screen bitmap, stores
 * each field's ValueRectangle in unscrolled coordinates and saves the scroll offset in
 * scrollYOffset, which the mouse handlers add back when hit-testing. A left click toggles a
 * one-bit field or opens a TextBox over the field. Enter, another click, scrolling or leaving the
 * control commits the edit through BitsToValue and the write callback, which may change the value;
 * ValueToBits then runs again. A right click opens a menu that switches how one field is shown.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Data;
using System.Text;
using System.Windows.Forms;
using QuasaTra;

namespace AlraVio
{
    /// <summary>
    /// The value is passed by ref, so the callee may replace it; callers compare it with the old
    /// value and unpack the fields again when it differs.
    /// </summary>
    public delegate void WriteRegisterCB(int registerIndex, ref uint value);
    public delegate uint GetRegisterCB(int registerIndex);
    public delegate uint ReadRegisterCB(int registerIndex);
    public delegate void SendAllRegistersCB(List<Register> registers);

    public partial class RegisterControl : UserControl
    {
        /// <summary>
        /// Backing field for DalvaTixParent. Editing and bit toggling read ToggleBitClick from it
        /// and report new values to it, so it must be set before the user can edit.
        /// </summary>
        DalvaTix registerViewParent;
        public RegisterControl()
        {
            // These two styles reduce flicker. OnPaint also composes the whole frame in memBitmap
            // and copies it to the screen in one call.
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            InitializeComponent();
            brushText = new SolidBrush(this.ForeColor);
            frameColor = SystemColors.InactiveBorder;
            framePen = new Pen(frameColor, 2);
            titleBackgroundColor = SystemColors.Control;
            titleBackgroundBrush = new SolidBrush(titleBackgroundColor);
            brushFullBackground = new SolidBrush(SystemColors.Window);
            brushDescBackground = new SolidBrush(Color.White);
            bitNumberBackgroundBrush = new SolidBrush(SystemColors.ControlDark);
            valueNormalBackground = new SolidBrush(SystemColors.Window);
            valueSelectedBackground = new SolidBrush(SystemColors.ActiveBorder);
            valueFormatHintBrush = new SolidBrush(SystemColors.ActiveBorder);
            largeFont = new Font("Microsoft Sans Serif", 12, FontStyle.Regular);
            mediumFont = new Font("Microsoft Sans Serif", 10, FontStyle.Italic);
            bitNameFont = new Font("Microsoft Sans Serif", 8, FontStyle.Regular);
            bitDescFont = new Font("Microsoft Sans Serif", 6.5f, FontStyle.Regular);
            bitNumberFont = new Font("Microsoft Sans Serif", 8, FontStyle.Regular);
            bitValueFont = new Font("Microsoft Sans Serif", 10, FontStyle.Regular);
            bitFormatHintFont = new Font("Microsoft Sans Serif", 7, FontStyle.Regular);
            SCROLLBAR_WIDTH = 14;
            // The scroll bar's position and size are set only in CreateMemoryBitmap, so it stays
            // at its default place until the first paint with a register. Maximum 100 holds only
            // until OnPaint replaces it with the drawn height.
            scrollBar = new VScrollBar();
            scrollBar.Value = 0;
            scrollBar.Minimum = 0;
            scrollBar.Maximum = 100;
            scrollBar.ValueChanged += new EventHandler(scrollBar_ValueChanged);
            this.Controls.Add(scrollBar);
            // A totalHeight of zero means no frame has been laid out yet; OnPaint then skips the
            // scroll translation.
            totalHeight = 0;
            mouseHoverColor = Color.FromArgb(173, 245, 173);
        }

        /// <summary>
        /// Any open edit is committed first, because the TextBox was placed at the old scroll
        /// position and would no longer sit over its field.
        /// </summary>
        private void scrollBar_ValueChanged(object sender, EventArgs e)
        {
            CheckForFinishEditingValue();
            this.Invalidate();
        }

        /// <summary>
        /// Writes the low span bits of val as '0'/'1' characters, most significant first. compVal
        /// stays fixed at bit span-1 while val shifts left, so each pass tests the next lower bit.
        /// Example: val 5, span 4 gives compVal 8 and "0101".
        /// </summary>
        string HexToBinaryAscii(UInt32 val, int span)
        {
            StringBuilder sb = new StringBuilder();
            UInt32 compVal = (((UInt32)1) << (span - 1));
            for (int i = 0; i < span; i++)
            {
                if ((val & compVal) == compVal)
                {
                    sb.Append('1');
                }
                else
                {
                    sb.Append('0');
                }
                val = val << 1;
            }
            return sb.ToString();
        }


        /// <summary>
        /// span2 is the number of hex digits needed for span bits, rounded up. It sets the minimum
        /// digit count for both hex and decimal. Example: span 5 gives span2 2, so 31 shows as
        /// "1Fh" in hex and "31d" in decimal, and 3 shows as "03d". Binary always shows exactly
        /// span digits. omitTypeCharacter drops the trailing b/d/h suffix for text placed in the
        /// edit box.
        /// </summary>
        string FormatValue(UInt32 value, int span, eBitFormat bitFormat, bool omitTypeCharacter)
        {
            int span2 = span / 4;
            if (span % 4 != 0) span2++;

            switch (bitFormat)
            {
                case eBitFormat.eBinary:
                    return HexToBinaryAscii(value, span) + (omitTypeCharacter ? "" : "b");
                case eBitFormat.eDec:
                    return value.ToString("D" + span2.ToString()) + (omitTypeCharacter ? "" : "d");
                default: //hex
                    return value.ToString("X" + span2.ToString()) + (omitTypeCharacter ? "" : "h");
            }
        }

        /// <summary>
        /// Reads the string from its last character, so bit 0 comes from the rightmost digit.
        /// Example: "101" gives 5. Any character other than '0' or '1' returns false. An empty
        /// string returns true with value 0.
        /// </summary>
        bool BinaryAsciiToHex(string str, out UInt32 value)
        {
            value = 0;
            int index=0;
            for (int i = str.Length-1; i >= 0; i--)
            {
                switch (str[i])
                {
                    case '0':
                        index++;
                        break;
                    case '1':
                        value |= (((UInt32)1) << index);
                        index++;
                        break;
                    default:
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// On invalid input the user is warned and 0 is returned. The caller keeps the field's old
        /// value in that case. Hex parsing accepts no "0x" prefix.
        /// </summary>
        uint ParseFormat(string str, int span, eBitFormat bitFormat)
        {
            UInt32 val;
            bool valid;
            switch (bitFormat)
            {
                case eBitFormat.eBinary:
                    valid = BinaryAsciiToHex(str, out val);
                    if (!valid)
                    {
                        MessageBox.Show("'" + str + "' is an Invalid Binary Number");
                        return 0;
                    }
                    return val;
                case eBitFormat.eDec:
                    valid = UInt32.TryParse(str, out val);
                    if (!valid)
                    {
                        MessageBox.Show("'" + str + "' is an Invalid Decimal Number");
                        return 0;
                    }
                    return val;
                case eBitFormat.eHex:
                    valid = UInt32.TryParse(str, System.Globalization.NumberStyles.HexNumber, null, out val);
                    if (!valid)
                    {
                        MessageBox.Show("'" + str + "' is an Invalid Hex Number");
                        return 0;
                    }
                    return val;
            }
            // A format outside the three handled cases returns 0 with no message.
            return 0;
        }


        /// <summary>
        /// Unpacks Value into the fields. The first BitInfo takes the top Span bits of the
        /// register, the next takes the following bits, and so on. Example: an 8-bit register
        /// holding 0xA5 (1010 0101) with spans 3 and 5 gives the fields 101 = 5 and 00101 = 5.
        /// </summary>
        public static void ValueToBits(Register currentRegister)
        {
            UInt32 tempVal = currentRegister.Value, tempMask;
            // The mask starts at the register's top bit. Lengths other than 8, 16 or 24 are
            // treated as 32 bits.
            UInt32 maskBit = 0x80000000;
            BitInfo bitInfo;
            if (currentRegister.BitLength == 8)
            {
                maskBit = 0x80;
            }
            if (currentRegister.BitLength == 16)
            {
                maskBit = 0x8000;
            }
            if (currentRegister.BitLength == 24)
            {
                maskBit = 0x00800000;
            }
            // maskBit is not reset between fields, so the list order sets the bit positions. Each
            // field's Value is cleared and rebuilt from its own top bit down.
            foreach (BitInfo tempBitInfo in currentRegister.BitInfo)
            {
                bitInfo = tempBitInfo;
                tempMask = ((uint)1) << (bitInfo.Span - 1);
                bitInfo.Value = 0;
                for (int i = 0; i < bitInfo.Span; i++)
                {
                    if ((tempVal & maskBit) == maskBit)
                    {
                        bitInfo.Value |= tempMask;
                    }
                    tempMask >>= 1;
                    maskBit >>= 1;
                }
            }
        }
        /// <summary>
        /// UInt32.Parse reads each ResetValue as plain decimal text and throws on anything else.
        /// BitDescriptions needs at least as many entries as BitInfo.
        /// </summary>
        public static void DefaultBits(Register currentRegister)
        {
            // Assumes RegisterDescription.BitDescriptions and Register.BitDescriptions row
            // has the same order.
            for (int row = 0; row < currentRegister.BitInfo.Count; row += 1)
            {
                currentRegister.BitInfo[row].Value = UInt32.Parse(currentRegister.BitDescriptions[row].ResetValue);
            }
        }
        /// <summary>
        /// Inverse of ValueToBits: it packs the fields back into Value in the same order from the
        /// top bit. Only the low Span bits of each field's Value are read, so larger values are cut
        /// to their low bits here.
        /// </summary>
        public static void BitsToValue(Register currentRegister)
        {
            UInt32 tempVal = 0, tempMask;
            UInt32 maskBit = 0x80000000;
            BitInfo bitInfo;
            if (currentRegister.BitLength == 8)
            {
                maskBit = 0x80;
            }
            if (currentRegister.BitLength == 16)
            {
                maskBit = 0x8000;
            }
            if (currentRegister.BitLength == 24)
            {
                maskBit = 0x00800000;
            }
            foreach (BitInfo tempBitInfo in currentRegister.BitInfo)
            {
                bitInfo = tempBitInfo;
                tempMask = ((uint)1) << (bitInfo.Span - 1);
                for (int i = 0; i < bitInfo.Span; i++)
                {
                    if ((bitInfo.Value & tempMask) == tempMask)
                    {
                        tempVal |= maskBit;
                    }
                    tempMask >>= 1;
                    maskBit >>= 1;
                }
            }
            currentRegister.Value = tempVal;
        }

        /// <summary>
        /// Layout runs top to bottom: the title box, then per row a strip of eight bit numbers and
        /// the fields in that row, then an optional description table. nextY carries the running y
        /// position. Every field's ValueRectangle and the register's ValueRectangle are written
        /// here, so hit-testing only works after a paint.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            int availWidth, bitWidth, bitTopMargin, bitNamePaddingX, bitValuePaddingY;
            int bitNamePaddingY;
            // The drawing width leaves a 15 px left margin, the scroll bar and 10 px. Example:
            // Width 650 gives availWidth 650-15-14-10 = 611 and bitWidth 76.
            availWidth = this.Width - 15 - SCROLLBAR_WIDTH - 10;
            bitWidth = availWidth / 8;
            bitTopMargin = 15;
            bitNamePaddingX = 150;
            bitNamePaddingY = 45;
            bitValuePaddingY = 30;
            StringFormat drawFormat = new StringFormat();
            drawFormat.LineAlignment = StringAlignment.Near;
            drawFormat.Alignment = StringAlignment.Near;
            Point point = new Point();
            // With no register set, nothing is drawn over the background.
            if (currentRegister == null) return;

            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            // create double buffering graphics
            Graphics gMem = Graphics.FromImage(CreateMemoryBitmap());

            RectangleF bigRect = new RectangleF(0, 0, this.Width, this.Height);
            gMem.FillRectangle(brushFullBackground, bigRect);
            // Drawing is shifted up by the scroll value. Stored rectangles stay in unscrolled
            // coordinates, and scrollYOffset keeps the shift for the mouse handlers.
            if (totalHeight != 0)
            {
                gMem.TranslateTransform(0, -scrollBar.Value);
                scrollYOffset = -scrollBar.Value;
            }

            Rectangle titleRectangle = new Rectangle(15, 10, availWidth, 80);
            int titleLeft = titleRectangle.X;
            int titleRight = titleRectangle.Right;
            int titleBottom = titleRectangle.Bottom;
            gMem.FillRectangle(titleBackgroundBrush, titleRectangle);
            gMem.DrawRectangle(framePen, titleRectangle);
            drawFormat.LineAlignment = StringAlignment.Near;
            drawFormat.Alignment = StringAlignment.Near;
            point.Y = 45;
            string str;
            SizeF ret;
            str = currentRegister.Description;
            point.X = 35;
            ret = gMem.MeasureString(str, largeFont);
            bigRect = new RectangleF(point.X, point.Y, ret.Width, ret.Height);
            gMem.DrawString(str, largeFont, brushText, bigRect, drawFormat);
            // ReadOnly is compared case-insensitively with "YES". A null or other value counts as
            // writable.
            if (currentRegister.ReadOnly != null && currentRegister.ReadOnly.ToUpper() == "YES")
            {
                str = "Read Only";
                // The "Read Only" label starts about halfway across, and "Index:" starts at three
                // quarters.
                point.X = availWidth - 2 * (availWidth / 4);
                ret = gMem.MeasureString(str, largeFont);
                bigRect = new RectangleF(point.X, point.Y, ret.Width, ret.Height);
                gMem.DrawString(str, largeFont, brushText, bigRect, drawFormat);
            }

            str = "Index: ";
            point.X = availWidth - availWidth / 4;
            ret = gMem.MeasureString(str, largeFont);
            bigRect = new RectangleF(point.X, point.Y, ret.Width, ret.Height);
            gMem.DrawString(str, largeFont, brushText, bigRect, drawFormat);

            int bitNumber;
            UInt32 value = 0;
            bitNumber = currentRegister.BitLength - 1; // the cell width is always 8 bits for location display
            int rowCount = 4;
            // A "0x" prefix is read as hex; other text goes to Convert.ToUInt32, which throws on
            // text that is not a decimal number.
            if (currentRegister.RegIndex.StartsWith("0x"))
            {
                UInt32.TryParse(currentRegister.RegIndex.Substring(2), System.Globalization.NumberStyles.AllowHexSpecifier, null, out value);
            }
            else
            {
                value = Convert.ToUInt32(currentRegister.RegIndex);
            }
            // Eight bits are drawn per row, so a register other than 8, 16 or 24 bits gets four rows.
            if (currentRegister.BitLength == 8)
            {
                rowCount = 1;
            }
            if (currentRegister.BitLength == 16)
            {
                rowCount = 2;
            }
            if (currentRegister.BitLength == 24)
            {
                rowCount = 3;
            }

            // Example: RegIndex "0x1A" shows as "26d  001Ah".
            str = value.ToString() + "d  " + value.ToString("X4") + "h";
            point.X += (int)ret.Width + 1;
            ret = gMem.MeasureString(str, largeFont);
            bigRect = new RectangleF(point.X, point.Y, ret.Width, ret.Height);
            gMem.DrawString(str, largeFont, brushText, bigRect, drawFormat);
            // The register's ValueRectangle is the index text box, and a finished edit invalidates
            // this area.
            currentRegister.ValueRectangle = bigRect;

            drawFormat.LineAlignment = StringAlignment.Center;
            drawFormat.Alignment = StringAlignment.Center;
            int nextY;
            int nextBitIndex = 0;
            BitInfo[] bitInfoArray = currentRegister.BitInfo.ToArray();
            nextY = titleBottom;
            // Eight bits are drawn per row. nextBitIndex runs on across rows, so BitInfo must list
            // fields from the top bit down and cover the whole register.
            for (int row = 0; row < rowCount; row++)
            {
                int thisDataWidth = 0;
                int rowBottom = 0;
                for (int i = 0; i < 8; i++)
                {
                    Rectangle bitNumberRectangle;
                    // Header cells count down from BitLength-1. Example: a 16-bit register labels
                    // its first row 15..8 and its second row 7..0.
                    bitNumberRectangle = new Rectangle(titleLeft + i * bitWidth, nextY, bitWidth, bitTopMargin);
                    thisDataWidth += bitNumberRectangle.Width;
                    if (i == 7) // extend to the very right
                    {
                        // Integer division leaves spare pixels. Example: 611 - 8*76 = 3 px are
                        // added to the last cell so the row ends flush with the title box.
                        bitNumberRectangle.Width += (availWidth - thisDataWidth);
                    }
                    gMem.FillRectangle(bitNumberBackgroundBrush, bitNumberRectangle);
                    gMem.DrawRectangle(framePen, bitNumberRectangle);
                    gMem.DrawString(bitNumber.ToString(), bitNumberFont, brushText, bitNumberRectangle, drawFormat);
                    rowBottom = bitNumberRectangle.Bottom;
                    bitNumber--;
                }
                nextY = rowBottom;
                int xPos = 0;
                thisDataWidth = 0;
                while (xPos < 8)
                {
                    Rectangle expandedRect;
                    // A field of Span bits is Span cells wide. The frame covers the name area (45
                    // px) and the value area (30 px).
                    expandedRect = new Rectangle(titleLeft + xPos * bitWidth, nextY, bitWidth * bitInfoArray[nextBitIndex].Span,
                        bitNamePaddingY + bitValuePaddingY);
                    thisDataWidth += bitWidth * bitInfoArray[nextBitIndex].Span;
                    // When the running width comes within 60 px of the available width, the frame
                    // is drawn across the full row width from the left edge.
                    if ((thisDataWidth + 60) > availWidth)
                    {
                        expandedRect = new Rectangle(titleLeft, nextY, availWidth, bitNamePaddingY + bitValuePaddingY);
                    }

                    gMem.DrawRectangle(framePen, expandedRect);
                    Rectangle rec2 = new Rectangle(titleLeft + xPos * bitWidth, nextY, bitWidth * bitInfoArray[nextBitIndex].Span, bitNamePaddingY);
                    rec2.Inflate(-5, -5);
                    gMem.DrawString(bitInfoArray[nextBitIndex].Name, bitNameFont, brushText, rec2, drawFormat);

                    Rectangle bitValueRectangle;
                    bitValueRectangle = new Rectangle(titleLeft + xPos * bitWidth, nextY + bitNamePaddingY, bitWidth * bitInfoArray[nextBitIndex].Span,
                        bitValuePaddingY);
                    rowBottom = bitValueRectangle.Bottom;
                    // The value box is inset 5 px on each side. The inset box is saved below as
                    // the field's hit-test rectangle.
                    bitValueRectangle.Inflate(-5, -5);
                    SolidBrush valueBackground;
                    // Hovered or edited fields get the selected background and a 12 px Hex/Bin/Dec
                    // tag drawn just above the value box. This tag is why the invalidation
                    // rectangles elsewhere reach 20 px above the value box.
                    if (bitInfoArray[nextBitIndex].Highlight || bitInfoArray[nextBitIndex].Editing)
                    {
                        valueBackground = valueSelectedBackground;
                        // Display the format hint
                        Rectangle formatHintRect = new Rectangle(bitValueRectangle.X, bitValueRectangle.Y - 12, 25, 12);
                        gMem.FillRectangle(valueFormatHintBrush, formatHintRect);
                        string formatHint = "Hex";
                        if (bitInfoArray[nextBitIndex].bitFormat == eBitFormat.eBinary) formatHint = "Bin";
                        if (bitInfoArray[nextBitIndex].bitFormat == eBitFormat.eDec) formatHint = "Dec";
                        // Alignment is switched to Near for the tag and then restored to Center,
                        // because drawFormat is shared with the later value and table text.
                        drawFormat.LineAlignment = StringAlignment.Near;
                        drawFormat.Alignment = StringAlignment.Near;
                        gMem.DrawString(formatHint, bitFormatHintFont, brushText, formatHintRect, drawFormat);
                        drawFormat.LineAlignment = StringAlignment.Center;
                        drawFormat.Alignment = StringAlignment.Center;

                        gMem.DrawRectangle(new Pen(SystemColors.ActiveBorder), bitValueRectangle);
                    }
                    else
                    {
                        valueBackground = valueNormalBackground;
                    }
                    bitInfoArray[nextBitIndex].ValueRectangle = bitValueRectangle;
                    gMem.FillRectangle(valueBackground, bitValueRectangle);
                    gMem.DrawString(FormatValue(bitInfoArray[nextBitIndex].Value, bitInfoArray[nextBitIndex].Span,
                        bitInfoArray[nextBitIndex].bitFormat, false), bitValueFont, brushText, bitValueRectangle, drawFormat);

                    // xPos moves by the field width. The loop ends once eight bits are used, and
                    // the next field starts the following row.
                    xPos += bitInfoArray[nextBitIndex].Span;
                    nextBitIndex++;

                }
                nextY = rowBottom;
            }


            // The table is skipped when the register has no bit descriptions.
            if (currentRegister.BitDescriptions.Count != 0)
            {
                // draw on bm hBackground Description box  
                int index_width = availWidth * 2 / 13;
                // Columns share availWidth in parts 2/1/3/1/6 of 13. Example: availWidth 611 gives
                // 94, 47, 141, 47 and 282, which add up to 611.
                int type_width = availWidth / 13;
                int name_width = availWidth * 3 / 13;
                int reset_width = availWidth / 13;
                int description_width = availWidth * 6 / 13;
                int basicBitInfoY = 50;
                nextY += basicBitInfoY;
                int nextX = titleLeft;
                Rectangle rec1;


                // display "Index"+"Type"+"Name"+"Reset"+"Description"
                rec1 = new Rectangle(nextX, nextY, index_width, basicBitInfoY);
                nextX = nextX + index_width;
                gMem.FillRectangle(titleBackgroundBrush, rec1);
                gMem.DrawRectangle(framePen, rec1);
                gMem.DrawString("Index", mediumFont, brushText, rec1, drawFormat);
                // type
                rec1 = new Rectangle(nextX, nextY, type_width, basicBitInfoY);
                nextX = nextX + type_width;
                gMem.FillRectangle(titleBackgroundBrush, rec1);
                gMem.DrawRectangle(framePen, rec1);
                gMem.DrawString("Type", mediumFont, brushText, rec1, drawFormat);
                // name
                rec1 = new Rectangle(nextX, nextY, name_width, basicBitInfoY);
                nextX = nextX + name_width;
                gMem.FillRectangle(titleBackgroundBrush, rec1);
                gMem.DrawRectangle(framePen, rec1);
                gMem.DrawString("Name", mediumFont, brushText, rec1, drawFormat);
                // reset
                rec1 = new Rectangle(nextX, nextY, reset_width, basicBitInfoY);
                nextX = nextX + reset_width;
                gMem.FillRectangle(titleBackgroundBrush, rec1);
                gMem.DrawRectangle(framePen, rec1);
                gMem.DrawString("Reset", mediumFont, brushText, rec1, drawFormat);
                // description
                rec1 = new Rectangle(nextX, nextY, description_width, basicBitInfoY);
                nextX = nextX + description_width;
                gMem.FillRectangle(titleBackgroundBrush, rec1);
                gMem.DrawRectangle(framePen, rec1);
                gMem.DrawString("Description", mediumFont, brushText, rec1, drawFormat);
                nextY = nextY + basicBitInfoY;
                foreach (var item in currentRegister.BitDescriptions)
                {
                    // index
                    string str2 = string.Empty;
                    foreach (var line in item.Description)
                    {
                        // Description lines are joined with CRLF and each is indented two spaces.
                        if (str2.Length > 0) str2 += "\r\n";
                        str2 += "  " + line;
                    }
                    Rectangle str2rect = new Rectangle(nextX, nextY, description_width, basicBitInfoY);
                    SizeF nsize = gMem.MeasureString(str2, bitDescFont, str2rect.Width);
                    // Row height is the wrapped description height at the description column
                    // width, plus 50 px. Long descriptions therefore make taller rows, and every
                    // cell in the row uses that height.
                    basicBitInfoY = (int)nsize.Height + 50;
                    nextX = titleLeft;

                    drawFormat.LineAlignment = StringAlignment.Center;
                    drawFormat.Alignment = StringAlignment.Center;

                    rec1 = new Rectangle(nextX, nextY, index_width, basicBitInfoY);
                    nextX = nextX + index_width;
                    gMem.FillRectangle(brushDescBackground, rec1);
                    gMem.DrawRectangle(framePen, rec1);
                    gMem.DrawString(item.Index, bitNameFont, brushText, rec1, drawFormat);
                    // type
                    rec1 = new Rectangle(nextX, nextY, type_width, basicBitInfoY);
                    nextX = nextX + type_width;
                    gMem.FillRectangle(brushDescBackground, rec1);
                    gMem.DrawRectangle(framePen, rec1);
                    gMem.DrawString(item.Type, bitNameFont, brushText, rec1, drawFormat);
                    // name
                    rec1 = new Rectangle(nextX, nextY, name_width, basicBitInfoY);
                    nextX = nextX + name_width;
                    gMem.FillRectangle(brushDescBackground, rec1);
                    gMem.DrawRectangle(framePen, rec1);
                    gMem.DrawString(item.Name, bitNameFont, brushText, rec1, drawFormat);
                    // reset
                    rec1 = new Rectangle(nextX, nextY, reset_width, basicBitInfoY);
                    nextX = nextX + reset_width;
                    gMem.FillRectangle(brushDescBackground, rec1);
                    gMem.DrawRectangle(framePen, rec1);
                    gMem.DrawString(item.ResetValue, bitNameFont, brushText, rec1, drawFormat);
                    // Only the description cell is left-aligned. The next row sets Center again
                    // before drawing its first cells.
                    drawFormat.LineAlignment = StringAlignment.Center;
                    drawFormat.Alignment = StringAlignment.Near;
                    // description
                    rec1 = new Rectangle(nextX, nextY, description_width, basicBitInfoY);
                    nextX = nextX + description_width;
                    gMem.FillRectangle(brushDescBackground, rec1);
                    gMem.DrawRectangle(framePen, rec1);
                    gMem.DrawString(str2, bitDescFont, brushText, rec1, drawFormat);
                    nextY = nextY + basicBitInfoY;

                }
            }

            // The laid-out height becomes the scroll range. WinForms lets the user scroll only up
            // to Maximum - LargeChange + 1, so with LargeChange at a tenth of the height the
            // bottom tenth never scrolls to the top.
            totalHeight = nextY;
            scrollBar.Maximum = totalHeight;	// this is really a range
            scrollBar.LargeChange = scrollBar.Maximum / 10;
            scrollBar.SmallChange = scrollBar.Maximum / 20;

            // The finished frame is copied to the screen in one call. gMem is disposed, but
            // memBitmap is kept for the next paint.
            e.Graphics.DrawImage(memBitmap, 0, 0);
            gMem.Dispose();
        }

        // double buffering raph
        Bitmap CreateMemoryBitmap()
        {
            // The bitmap is remade only when the control's size changes, and the old one is
            // disposed first. Its width leaves room for the scroll bar.
            if (memBitmap == null || memBitmap.Width != this.Width - SCROLLBAR_WIDTH || memBitmap.Height != this.Height)
            {
                if (memBitmap != null) memBitmap.Dispose();
                memBitmap = new Bitmap(this.Width - SCROLLBAR_WIDTH, this.Height);
                // The scroll bar is docked by hand to the right edge at full height whenever the
                // bitmap is remade.
                scrollBar.Left = this.Width - SCROLLBAR_WIDTH;
                scrollBar.Top = 0;
                scrollBar.Width = SCROLLBAR_WIDTH;
                scrollBar.Height = this.Height;
            }
            return memBitmap;
        }

        private void UserControl1_MouseMove(object sender, MouseEventArgs e)
        {
            // Hover tracking stops while a field is being edited, so the edited field keeps its
            // highlight and the others stay unchanged.
            if (currentRegister == null || bitInfoEditing != null) return;
            foreach (var tempBitInfo in currentRegister.BitInfo)
            {
                BitInfo bitInfo = tempBitInfo;
                Rectangle vRect = bitInfo.ValueRectangle;
                vRect.Offset(0, scrollYOffset);
                if (vRect.Contains(e.Location))
                {
                    // Only a field whose Highlight flag changes is repainted. The rectangle
                    // reaches 20 px up to cover the format tag.
                    Rectangle invalidRect = new Rectangle(vRect.X, vRect.Y - 20, vRect.Width, vRect.Height + 20);
                    if (!bitInfo.Highlight) this.Invalidate(invalidRect);

                    bitInfo.Highlight = true;
                }
                else
                {
                    Rectangle invalidRect = new Rectangle(vRect.X, vRect.Y - 20, vRect.Width, vRect.Height + 20);
                    if (bitInfo.Highlight) this.Invalidate(invalidRect);
                    bitInfo.Highlight = false;
                }
            }
        }




        public void ReadFromCurrentRegister()
        {
            // ConvertRegIndex.Convert turns RegIndex into the callback's index. A result below
            // zero skips the read and leaves everything unchanged. currentRegister and
            // ReadRegisterCallback must already be set.
            if (ConvertRegIndex.Convert(currentRegister.RegIndex) > -1)
            {
                currentRegister.Value = _ReadRegister(ConvertRegIndex.Convert(currentRegister.RegIndex));
                ValueToBits(currentRegister);
                foreach (BitInfo tempBitInfo in currentRegister.BitInfo)
                {
                    BitInfo bitInfo = tempBitInfo;
                    bitInfo.Highlight = false;
                    bitInfo.Editing = false;
                    // Fields narrower than 8 bits are reset to binary display. Wider fields keep
                    // the format chosen from the menu.
                    if (bitInfo.Span < 8)
                        bitInfo.bitFormat = eBitFormat.eBinary;
                }
                // The view scrolls back to the top and is repainted in full.
                scrollBar.Value = 0;
                this.Invalidate();
            }
        }

        public void WriteToCurrentRegister(uint value, bool NoCallBack)
        {
            if (ConvertRegIndex.Convert(currentRegister.RegIndex) > -1)
            {
                // SetValue receives the NoCallBack flag unchanged. DisplayRegister then repeats
                // the unpacking, resets formats and scroll, and repaints.
                currentRegister.SetValue(value, NoCallBack);
                ValueToBits(currentRegister);
                DisplayRegister(currentRegister);
            }
        }

        public void DisplayRegister(Register reg)
        {
            // Replaces the shown register without reading from the device. Hover and edit flags
            // are cleared on every field.
            currentRegister = reg;
            ValueToBits(currentRegister);
            foreach (BitInfo tempBitInfo in reg.BitInfo)
            {
                BitInfo bitInfo = tempBitInfo;
                bitInfo.Highlight = false;
                bitInfo.Editing = false;
                if (bitInfo.Span < 8)
                    bitInfo.bitFormat = eBitFormat.eBinary;
            }
            scrollBar.Value = 0;
            this.Invalidate();
        }

        /// <summary>
        /// Commits the open edit: it parses the text, repacks the register, writes it, and removes
        /// the TextBox. Editing is cleared before parsing, so a failed parse still ends the edit
        /// and the field keeps its old value without a write.
        /// </summary>
        void CheckForFinishEditingValue()
        {
            if (bitInfoEditing != null)
            {
                string enteredText = textBox.Text;
                // Editing is cleared and the field area, including its tag, is repainted before
                // parsing. This way the field looks closed even when ParseFormat shows an error
                // box.
                bitInfoEditing.Editing = false;
                Rectangle vRect = bitInfoEditing.ValueRectangle;
                vRect.Offset(0, scrollYOffset);
                Rectangle invalidRect = new Rectangle(vRect.X, vRect.Y - 20, vRect.Width, vRect.Height + 20);
                this.Invalidate(invalidRect);
                uint parsedValue = ParseFormat(enteredText, bitInfoEditing.Span, bitInfoEditing.bitFormat);
                // ParseFormat returns 0 both for "0" and for bad input. The silent recheck with
                // IsValidFormat tells the two apart, so bad input never overwrites the field.
                bool parsedOk = IsValidFormat(enteredText, bitInfoEditing.bitFormat);
                if (parsedOk) bitInfoEditing.Value = parsedValue;
                // The register is repacked even on a failed parse, from the fields as they stand.
                BitsToValue(currentRegister);
                if (parsedOk && ConvertRegIndex.Convert(currentRegister.RegIndex) > -1)
                {
                    UInt32 oldValue = currentRegister.Value;
                    // The write callback may change Value through ref. In that case the fields are
                    // unpacked again so they match what was stored.
                    _WriteRegister(ConvertRegIndex.Convert(currentRegister.RegIndex), ref currentRegister.Value);
                    if (oldValue != currentRegister.Value)
                    {
                        ValueToBits(currentRegister);
                    }
                    DalvaTixParent.updateudNewValue((decimal)currentRegister.Value);
                }
                // The unconditional unpack also cuts an oversized entry to the field width.
                // Example: a 4-bit field entered as "1F" in hex parses to 31, BitsToValue keeps
                // only its low four bits (0xF), and this call sets the field to 15.
                ValueToBits(currentRegister);
                this.Invalidate(Rectangle.Round(currentRegister.ValueRectangle));
                bitInfoEditing = null;

                // The TextBox is removed and disposed, so the next edit creates a new one.
                if (textBox != null)
                {
                    this.Controls.Remove(textBox);
                    textBox.Dispose();
                    textBox = null;
                }
            }
        }

        private bool IsValidFormat(string str, eBitFormat bitFormat)
        {
            UInt32 val;
            switch (bitFormat)
            {
                case eBitFormat.eBinary:
                    return BinaryAsciiToHex(str, out val);
                case eBitFormat.eDec:
                    return UInt32.TryParse(str, out val);
                case eBitFormat.eHex:
                    return UInt32.TryParse(str, System.Globalization.NumberStyles.HexNumber, null, out val);
            }
            // Same rules as ParseFormat, but without messages or a value. Formats outside the
            // three handled cases count as valid.
            return true;
        }

        private void MegaCellRegister_MouseClick(object sender, MouseEventArgs e)
        {
            if (currentRegister == null) return;
            Point point = e.Location;
            // A right click only picks the field and opens the format menu. It neither commits nor
            // starts an edit.
            if (e.Button == MouseButtons.Right)
            {
                // ContextMenuStrip.Show takes screen coordinates, while hit-testing uses client
                // coordinates offset by the scroll.
                Point p = this.PointToScreen(point);
                foreach (var tempBitInfo in currentRegister.BitInfo)
                {
                    BitInfo bitInfo = tempBitInfo;
                    Rectangle vRect = bitInfo.ValueRectangle;
                    vRect.Offset(0, scrollYOffset);
                    if (vRect.Contains(point))
                    {
                        // show context menu
                        bitInfoRightClick = bitInfo;
                        // bitInfoRightClick keeps the field for the menu item handlers, which run
                        // after this method returns.
                        contextMenuStrip2.Show(p);
                        break;
                    }
                }
            }
            else
            {
                // Any open edit is committed first, so a click anywhere on the control ends the
                // current edit.
                CheckForFinishEditingValue();
                if (currentRegister.ReadOnly != null && currentRegister.ReadOnly.ToUpper() == "YES") return;

                foreach (var tempBitInfo in currentRegister.BitInfo)
                {
                    BitInfo bitInfo = tempBitInfo;
                    Rectangle vRect = bitInfo.ValueRectangle;
                    vRect.Offset(0, scrollYOffset);
                    if (vRect.Contains(point))
                    {
                        // Field-level ReadOnly is checked the same case-insensitive way as the
                        // register's.
                        if (bitInfo.ReadOnly != null && bitInfo.ReadOnly.ToUpper() == "YES") return;
                        // One-bit fields toggle at once when the parent enables ToggleBitClick.
                        // All other fields open an edit box.
                        if ((bitInfo.Span == 1) && DalvaTixParent.ToggleBitClick)
                        {
                            // The complement flips all 32 bits, but BitsToValue and the binary
                            // display read only bit 0 of a one-bit field. Example: 0 becomes
                            // 0xFFFFFFFF, which counts as 1.
                            bitInfo.Value = ~bitInfo.Value;
                            BitsToValue(currentRegister);
                            UInt32 oldValue = currentRegister.Value;
                            _WriteRegister(ConvertRegIndex.Convert(currentRegister.RegIndex), ref currentRegister.Value);
                            if (oldValue != currentRegister.Value)
                            {
                                ValueToBits(currentRegister);
                            }
                            DalvaTixParent.updateudNewValue((decimal)currentRegister.Value);
                            Rectangle invalidRect = new Rectangle(vRect.X, vRect.Y - 20, vRect.Width, vRect.Height + 20);
                            this.Invalidate(invalidRect);
                            this.Invalidate();
                            break;
                        }

                        // begin editing the selected bit field
                        Rectangle bitValueRect = vRect;
                        // bitInfoEditing marks the open edit. CheckForFinishEditingValue,
                        // scrolling, OnLeave and MouseMove all check it.
                        bitInfoEditing = bitInfo;
                        bitInfoEditing.Editing = true;

                        Rectangle invalidRect2 = new Rectangle(vRect.X, vRect.Y - 20, vRect.Width, vRect.Height + 20);
                        this.Invalidate(invalidRect2);

                        // The TextBox sits at the scrolled rectangle. MaxLength fits the largest
                        // value the field can hold.
                        this.textBox = new TextBox();
                        // vRect already includes the scroll offset, so the TextBox sits over the
                        // value box as it appears on screen.
                        this.textBox.Location = bitValueRect.Location;
                        this.textBox.Multiline = false;
                        this.textBox.Name = "textBox";
                        this.textBox.Size = bitValueRect.Size;
                        this.textBox.TextAlign = HorizontalAlignment.Center;
                        this.textBox.Size = bitValueRect.Size;
                        this.textBox.TabIndex = 1;
                        this.textBox.Text = FormatValue(bitInfoEditing.Value,
                            bitInfoEditing.Span, bitInfoEditing.bitFormat, true);
                        // MaxLength fits the widest value the field can hold, or the current text
                        // if that is longer. Example: a 12-bit field in decimal allows "4095", 4
                        // characters; in binary it allows 12.
                        this.textBox.MaxLength = Math.Max(textBox.Text.Length, FormatValue(UInt32.MaxValue >> (32 - bitInfoEditing.Span),
                            bitInfoEditing.Span, bitInfoEditing.bitFormat, true).Length);
                        this.textBox.BackColor = valueNormalBackground.Color;
                        this.textBox.BorderStyle = BorderStyle.FixedSingle;
                        this.textBox.Cursor = Cursors.Hand;
                        this.textBox.KeyPress += new KeyPressEventHandler(textBoxRegisterName_KeyPress);
                        this.textBox.MouseDown += new MouseEventHandler(TextBox1_MouseDown);
                        this.textBox.TextAlign = HorizontalAlignment.Center;

                        this.Controls.Add(this.textBox);
                        // All text is selected, so typing replaces the old value.
                        this.textBox.Focus();
                        this.textBox.SelectionStart = 0;
                        this.textBox.SelectionLength = this.textBox.Text.Length;
                        this.textBox.Select();
                    }

                }
            }
        }

        private void textBoxRegisterName_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Only Enter (carriage return) commits. Other keys reach the TextBox as normal.
            if (e.KeyChar == 0x0D)
            {
                CheckForFinishEditingValue();
            }
        }

        private void TextBox1_MouseDown(System.Object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Handels left mouse button click
            if (e.Clicks == 1 && e.Button == MouseButtons.Left)
            {
                int posIndex = textBox.GetCharIndexFromPosition(new Point(e.X, e.Y));
            }
        }

        private void textBoxRegisterName_Click(System.Object sender, System.EventArgs e)
        {
            if (bitInfoEditing.bitFormat == eBitFormat.eBinary)
            {
                MessageBox.Show("Hi");
            }
        }


        protected override void OnLeave(System.EventArgs e)
        {
            // check whether currently editing value
            if (bitInfoEditing != null)
            {
                // Leave fires when focus leaves this control and its children, so moving focus
                // into the edit TextBox does not commit it.
                if ((bitInfoEditing.Editing))
                    CheckForFinishEditingValue();
            }
            base.OnLeave(e);
        }

        private void hexMenuItem_Click(object sender, EventArgs e)
        {
            // Only the display format changes; the field's value stays the same. The next edit box
            // and the tag use the new format.
            bitInfoRightClick.bitFormat = eBitFormat.eHex;
            this.Invalidate(bitInfoRightClick.ValueRectangle);
        }

        private void BinaryMenuItem_Click(object sender, EventArgs e)
        {
            bitInfoRightClick.bitFormat = eBitFormat.eBinary;
            this.Invalidate(bitInfoRightClick.ValueRectangle);
        }

        private void decimalMenuItem_Click(object sender, EventArgs e)
        {
            bitInfoRightClick.bitFormat = eBitFormat.eDec;
            this.Invalidate(bitInfoRightClick.ValueRectangle);
        }

        /// <summary>
        /// CheckForFinishEditingValue and one-bit toggling call this callback with the index from
        /// ConvertRegIndex.
        /// </summary>
        public WriteRegisterCB WriteRegisterCallback
        {
            get { return _WriteRegister; }
            set { _WriteRegister = value; }
        }
        public SendAllRegistersCB SendAllRegisters
        {
            get { return _SendAllRegisters; }
            set { _SendAllRegisters = value; }
        }
        public GetRegisterCB GetRegisterCallback
        {
            get { return _GetRegister; }
            set { _GetRegister = value; }
        }
        /// <summary>
        /// ReadFromCurrentRegister calls this callback; it must be set before that method runs.
        /// </summary>
        public ReadRegisterCB ReadRegisterCallback
        {
            get { return _ReadRegister; }
            set { _ReadRegister = value; }
        }
        /// <summary>
        /// The parent supplies ToggleBitClick and receives each written value through
        /// updateudNewValue.
        /// </summary>
        public DalvaTix DalvaTixParent
        {
            get { return registerViewParent; }
            set { registerViewParent = value; }
        }

        private void RegisterControl_Load(object sender, EventArgs e)
        {

        }



    }
}
