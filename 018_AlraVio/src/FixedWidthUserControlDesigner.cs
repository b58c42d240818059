/*
 * Gives the designed control move handles and top and bottom sizing handles only, so its width
 * cannot be dragged; properties pass unchanged to the base.
 */
using System.Windows.Forms.Design;
using System.Collections;
namespace AlraVio
{
    public class FixedWidthUserControlDesigner : ParentControlDesigner
    {
        public override SelectionRules SelectionRules
        {
            get
            {
                return (SelectionRules.Moveable | SelectionRules.TopSizeable | SelectionRules.BottomSizeable);
            }
        }
        protected override void PreFilterProperties(IDictionary properties)
        {
            base.PreFilterProperties(properties);
        }
    }
}
