/*
 * Gives a control the shared default font, 9-point regular Arial.
 */
using System.Drawing;
using System.Windows.Forms;

    class CommonControl
    {
        internal static void InitializeDefaults(Control control)
        {
            control.Font = new Font("Arial", 9F, FontStyle.Regular, GraphicsUnit.Point, 0);
        }

    }
