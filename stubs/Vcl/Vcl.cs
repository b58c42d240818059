// Stand-in for the plotting package's designer interop (namespace Vcl): the loader of its native
// design packages and the designer and editor bases that Ixvotix (006, 009) derives from.
// Written from Ixvotix's calls only. The form designer that hosts these is not available here.
using System;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Reflection;
using System.Windows.Forms.Design;

namespace Vcl
{
	public static class Imports
	{
		/// <summary>
		/// Loads a native design package named beside the assembly. Those packages are native
		/// Windows libraries of the plotting package and can't be had here, so no handle is
		/// returned: callers keep their handle at zero and ask again on the next call.
		/// </summary>
		public static IntPtr VCL_LoadLibrary( Assembly assembly, string packageName )
		{
			return IntPtr.Zero;
		}
	}

	public class VclControlDesigner : ControlDesigner
	{
	}

	public class VclHostControlDesigner : ParentControlDesigner
	{
	}

	public class VclComponentDesigner : ComponentDesigner
	{
	}

	public class VclPropertyEditor : UITypeEditor
	{
	}

	/// <summary>
	/// Collection editor of a TCollection whose items are TItem.
	/// </summary>
	public class VCLCustomCollectionEditor<TCollection, TItem> : CollectionEditor
	{
		public VCLCustomCollectionEditor( Type type ) : base( type )
		{
		}

		protected override Type CreateCollectionItemType()
		{
			return typeof( TItem );
		}
	}
}

namespace Vcl.Emk
{
	// Named by a using line only; the namespace needs a type to exist in the assembly.
	internal class Namespace
	{
	}
}
