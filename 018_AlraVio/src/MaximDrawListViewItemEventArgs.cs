using System;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace AlraVio
{
    /// <summary>
    /// Arguments passed when one custom-drawn list row is painted.
    /// </summary>
    internal class MaximDrawListViewItemEventArgs : EventArgs
    {
        public MaximDrawListViewItemEventArgs(Graphics graphics, MaximListViewItem item,
            Rectangle bounds, int itemIndex, MaximListViewItemStates state)
        {
            // Values are stored as given, without null or range checks.
            Graphics = graphics;
            Item = item;
            Bounds = bounds;
            ItemIndex = itemIndex;
            State = state;
        }


        #region Public Properties
        /// <summary>
        /// ListViewItem bounding rectangle
        /// </summary>
        public Rectangle Bounds { get; set; }

        /// <summary>
        /// Indicates whether OwnerDrawEventArgs needs to perform default background rendering.
        /// Default value is false, the background will not be drawn.
        /// </summary>
        public bool DrawDefault { get; set; }

        /// <summary>
        /// Graphics sufrace for custom drawing
        /// </summary>
        public Graphics Graphics { get; set; }

        /// <summary>
        /// ListViewItem for custom drawing
        /// </summary>
        public MaximListViewItem Item { get; set; }

        /// <summary>
        /// ListViewItem index
        /// </summary>
        public int ItemIndex { get; set; }

        /// <summary>
        /// Represents the current state of the specified ListViewItem.
        /// </summary>
        public MaximListViewItemStates State { get; set; }

        #endregion

        #region Public Drawing Methods

        public void DrawBackground()
        {
        }

        public void DrawFocusRectangle()
        {
        }

        public void DrawText()
        {
        }

        public void DrawText(TextFormatFlags flags)
        {
        }

        #endregion Public Drawing Methods
    }

}
