using System;
using System.Collections.Generic;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace AlraVio
{
    /// <summary>
    /// Plain data for one row of a custom-drawn list. Nothing here updates Index when rows are
    /// added or removed, so the caller keeps it in step.
    /// </summary>
    public class MaximListViewItem
    {
        
        public MaximListViewItem()
        {
        }

        public MaximListViewItem(string text)
        {
            Text = text;
        }

        public bool Checked { get; set; }
        public string Text { get; set; }
        public int Index { get; set; }
        /// <summary>
        /// Defaults to null and ForeColor to Color.Empty until set.
        /// </summary>
        public Font Font { get; set; }
        public Color ForeColor { get; set; }
        /// <summary>
        /// Entries are added by the caller. Constructing a sub-item with this item as owner does
        /// not add it here.
        /// </summary>
        public System.Collections.Generic.List<MaximListViewSubItem> SubItems = new List<MaximListViewSubItem>();

        public class MaximListViewSubItem
        {

            /// <summary>
            /// Left null by the constructors that take no owner.
            /// </summary>
            private MaximListViewItem owner;

            public MaximListViewSubItem()
            {
            }

            public MaximListViewSubItem(string text)
            {
                Text = text;
            }

            /// <summary>
            /// Intializes a new instanve of the ListViewSubItem class with the specified parameters
            /// </summary>
            /// <param name="owner">The owner ListViewItem</param>
            /// <param name="text">Text to display in the control</param>
            public MaximListViewSubItem(MaximListViewItem owner, string text)
            {
                this.owner = owner;
                Text = text;
            }

            /// <summary>
            /// Intializes a new instanve of the ListViewSubItem class with the specified parameters
            /// </summary>
            /// <param name="owner">The owner ListViewItem</param>
            /// <param name="text">Text to display in the control</param>
            /// <param name="foreColor">Foreground color</param>
            /// <param name="backColor">Background color</param>
            /// <param name="font">Font to use</param>
            public MaximListViewSubItem(MaximListViewItem owner, string text,
                Color foreColor, Color backColor, Font font)
            {
                this.owner = owner;
                Text = text;
                BackColor = backColor;
                Font = font;
                ForeColor = foreColor;
            }
            
            #region Public Properties
            /// <summary>
            /// Background color for the ListViewSubItem
            /// </summary>
            public Color BackColor { get; set; }

            /// <summary>
            /// Bounding box
            /// </summary>
            [Browsable(false)]
            public Rectangle Bounds { get; set; }

            /// <summary>
            /// Font for ListViewSubItem
            /// </summary>
            [Localizable(true)]
            public Font Font { get; set; }

            /// <summary>
            /// Foreground color
            /// </summary>
            public Color ForeColor { get; set; }
            
            /// <summary>
            /// String containing the user-specified name of the object, if one has been assigned.
            /// </summary>
            [Localizable(true)]
            public string Name { get; set; }

            /// <summary>
            /// Object containing arbitrary data for your use
            /// </summary>
            [Localizable(false)]
            [TypeConverter(typeof(StringConverter)), DefaultValue("")]
            [Bindable(true)]
            public object Tag { get; set; }

            /// <summary>
            /// Text to display for the ListViewItem
            /// </summary>
            [Localizable(true)]
            public string Text { get; set; }

            #endregion
        }
    
    
    }

}
