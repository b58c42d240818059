/*
 * Horizontal variant of the narrow scroll bar: keeps its height at FIXED_HEIGHT and gives the base
 * class a NarrowHScrollBar to which it forwards painting, mouse input and the range settings.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace AlraVio
{
    [Designer(typeof(FixedHeightUserControlDesigner))]
    class MaximNarrowHScrollBar : MaximNarrowScrollBar
    {
        const int FIXED_HEIGHT = 7; 
        
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private IContainer components = null;
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            
        }

        protected override void OnSizeChanged(EventArgs e)
        {
            // A resize to any other height is undone at once; the Size assignment raises
            // OnSizeChanged again, which then finds the height equal to 7 and stops, so only the
            // width follows layout.
            if (this.Size.Height != FIXED_HEIGHT) this.Size = new Size(this.Size.Width, FIXED_HEIGHT);
            base.OnSizeChanged(e);
        }
        #endregion

        public MaximNarrowHScrollBar()
        {
            InitializeComponent();
            SetStyle(System.Windows.Forms.ControlStyles.UserPaint |
            System.Windows.Forms.ControlStyles.OptimizedDoubleBuffer, true);
            // Must be set in the constructor, because the base class reads narrowScrollBar in its
            // properties, mouse handlers and layout handler.
            narrowScrollBar = new NarrowHScrollBar();
        }

        public void Initialize()
        {

        }
    }
}
