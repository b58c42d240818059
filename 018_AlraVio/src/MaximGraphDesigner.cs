/*
 * Lets the designed control move and size from its left, right and bottom edges but not its top;
 * properties pass unchanged to the base filter.
 */
using System.Windows.Forms.Design;
using System.Collections;

namespace AlraVio
{
    public class MaximGraphDesigner : ParentControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get
            {
                return (SelectionRules.Moveable | SelectionRules.BottomSizeable | SelectionRules.LeftSizeable | SelectionRules.RightSizeable);
            }
        }
        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);
        }
    }
}
