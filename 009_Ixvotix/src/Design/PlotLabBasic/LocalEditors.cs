/*
 * Loads the native design-time libraries for the PlotLabBasic designers once per process, after
 * the BasicLab counterpart does the same. Each designer and editor constructor below calls
 * GetDesigner, so the libraries are loaded before that designer is used.
 */
using System;
using Vcl;

using Ixvotix.PlotLab;

namespace Ixvotix.Design.PlotLabBasic
{
    public class LocalEditorsAccess
    {
        /// <summary>
        /// Holds only the first library's handle. While it stays zero, each GetDesigner call tries
        /// both loads again.
        /// </summary>
        static System.IntPtr _LibraryHandle = System.IntPtr.Zero;

        static LocalEditorsAccess()
        {
            Ixvotix.Design.BasicLab.LocalEditorsAccess.____ForceInit____();
            GetDesigner();
        }

        /// <summary>
        /// The body is empty. Any call still runs the static constructor first, which is how
        /// ModuleInitializer triggers the loads through reflection.
        /// </summary>
        public static void ____ForceInit____()
        {
        }

        public static void GetDesigner()
        {
            Ixvotix.Design.BasicLab.LocalEditorsAccess.GetDesigner();

            if( _LibraryHandle == System.IntPtr.Zero )
            {
                System.Reflection.Assembly PlotLabBasicDesign = System.Reflection.Assembly.GetExecutingAssembly();

                _LibraryHandle = Imports.VCL_LoadLibrary( PlotLabBasicDesign, "SignalLabScopeDsnVS250.bpl" );
                Imports.VCL_LoadLibrary( PlotLabBasicDesign, "SignalLabFilterDesignDsnVS250.bpl" );
            }
        }
    }

    public class LocalControlDesigner : VclControlDesigner
    {
        public LocalControlDesigner()
        {
            LocalEditorsAccess.GetDesigner();
        }
    }

    public class LocalHostControlDesigner : VclHostControlDesigner
    {
        public LocalHostControlDesigner()
        {
            LocalEditorsAccess.GetDesigner();
        }
    }

    public class LocalComponentDesigner : VclComponentDesigner
    {
        public LocalComponentDesigner()
        {
            LocalEditorsAccess.GetDesigner();
        }
    }

    public class LocalPropertyEditor : VclPropertyEditor
    {
        public LocalPropertyEditor()
        {
            LocalEditorsAccess.GetDesigner();
        }
    }
}
