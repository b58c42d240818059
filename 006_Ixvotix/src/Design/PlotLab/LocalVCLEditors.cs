/*
 * Tries once to load a native design-time package and shares its handle across all designers in
 * this namespace. Its static constructor first runs the static setup of two sibling access
 * classes. Each designer and property editor subclass calls GetDesigner from its constructor, so
 * the load is attempted before any of them is used.
 */
using System;
using Vcl;
using Vcl.Emk;
using System.Reflection;

namespace Ixvotix.Design.PlotLab
{
	public class LocalEditorsAccess
	{
		static IntPtr	_LibraryHandle = IntPtr.Zero;

		static LocalEditorsAccess()
		{
			// Calling these empty methods forces those classes' static constructors to run first.
			Ixvotix.Design.BasicLab.LocalEditorsAccess.____ForceInit____();
			Ixvotix.Design.PlotLabBasic.LocalEditorsAccess.____ForceInit____();
			GetDesigner();
		}

		/// <summary>
		/// Has no body; calling it just triggers the static constructor.
		/// </summary>
		public static void ____ForceInit____()
		{
		}

		public static void GetDesigner()
		{
			// If the load returns zero, the handle stays zero and the next call retries.
			if( _LibraryHandle == IntPtr.Zero )
			{
				Assembly asm = Assembly.GetExecutingAssembly();
				_LibraryHandle = Imports.VCL_LoadLibrary( asm, "PlotLabDsnVS250.bpl" );
			}
		}
	}




	public class LocalControlDesigner : VclControlDesigner
	{
		public LocalControlDesigner() : base()
		{
			LocalEditorsAccess.GetDesigner();
		}
	}

	public class LocalHostControlDesigner : VclHostControlDesigner
	{
		public LocalHostControlDesigner() : base()
		{
			LocalEditorsAccess.GetDesigner();
		}
	}

	public class LocalComponentDesigner : VclComponentDesigner
	{
		public LocalComponentDesigner() : base()
		{
			LocalEditorsAccess.GetDesigner();
		}
	}

	public class LocalPropertyEditor : VclPropertyEditor
	{
		public LocalPropertyEditor() : base()
		{
			LocalEditorsAccess.GetDesigner();
		}
	}
}
