/*
 * Horizontal scroll bar: runs the base constructor, then sets the dominant axis to X.
 */
using System.Drawing;

namespace AlraVio
{
    [ToolboxBitmap(typeof(System.Windows.Forms.ScrollBar))]
    public class MaximHScrollBar : MaximScrollBar
    {
        public MaximHScrollBar():
            base()
        {
            this.dominateAxis = eDominateAxis.eXAxis;
        }


    }
}
