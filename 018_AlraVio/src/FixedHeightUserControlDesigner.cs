/*
 * Gives the designed control move handles and left and right sizing handles only, so its height
 * cannot be dragged; properties pass unchanged to the base.
 */
using System.Windows.Forms.Design;
using System.Collections;
namespace AlraVio
{
    public class FixedHeightUserControlDesigner : ParentControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get
            {
                return (SelectionRules.Moveable | SelectionRules.LeftSizeable | SelectionRules.RightSizeable);
            }
        }
        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);
        }
    }
}
