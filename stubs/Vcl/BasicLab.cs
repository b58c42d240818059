// Stand-in for the base design layer (Ixvotix.Design.BasicLab), a design assembly of the plotting
// package that 006 and 009 initialise before their own. Its native package can't be had here,
// so there is nothing for it to load.
namespace Ixvotix.Design.BasicLab
{
	public class LocalEditorsAccess
	{
		public static void ____ForceInit____()
		{
		}

		public static void GetDesigner()
		{
		}
	}
}
