/*
 * Holds the state of a custom combo box as public fields with starting values: layout rectangles,
 * hover and press flags, colors, corner radius, drop-down sizing, selected index and style.
 */
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Windows.Forms;
using System.Drawing;

namespace AlraVio
{
    class ComboBoxModel
    {        
        public Rectangle rectBtn = new Rectangle(0, 0, 1, 1);
        public Rectangle rectContent = new Rectangle(0, 0, 1, 1);

        public bool listIsDown = false;
        public bool hover = false;
        public bool minusHover = false;
        public bool downArrowPressed = false;
        public bool hovered = false;
        public bool pressed = false;
        public bool resize = false;
        public bool IsDroppedDown = false;
        /// <summary>
        /// These three rectangles start as Rectangle.Empty, the struct's default value, unlike
        /// rectBtn and rectContent.
        /// </summary>
        public Rectangle valueRect, valueStringRect, minusRect;
        public Color _backColor = Color.White;
        public Color _color1 = Color.White;
        public Color _color2 = Color.Gainsboro;
        public Color _color3 = Color.White;
        public Color _color4 = Color.PaleGoldenrod;
        public CustomRadius _radius = new CustomRadius();
        public int _dropDownHeight = 200;
        public int _dropDownWidth = 0;
        public int _maxDropDownItems = 8;
        /// <summary>
        /// Starts at -1, which in Windows Forms combo boxes means no item is selected.
        /// </summary>
        public int _selectedIndex = -1;
        /// <summary>
        /// DropDownList lets the user only pick from the list, not type text.
        /// </summary>
        public ComboBoxStyle _dropDownStyle = ComboBoxStyle.DropDownList;
    }
}
