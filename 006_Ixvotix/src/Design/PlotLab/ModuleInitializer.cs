/*
 * Invokes each non-generic type's public ____ForceInit____ method statically with no arguments, so
 * those classes' static setup runs. Failures are silently ignored.
 */
using System;
using System.Reflection;
using System.Windows.Forms.Design;
using System.Drawing.Design;
using System.Runtime.InteropServices;
using Vcl;

namespace Ixvotix.Design.PlotLab
{
    public static class ModuleInitializer
    {
        public static void Run()
        {
			Assembly _SelfAssembly = Assembly.GetExecutingAssembly();

			try
			{
				Type[] _Types = _SelfAssembly.GetTypes();
				foreach( Type _Type in _Types )
					try
					{
		        		// Methods on open generic types cannot be invoked.
		        		if( _Type.IsGenericType )
		        		    continue;
	
						MethodInfo _Init = _Type.GetMethod( "____ForceInit____" );
						if( _Init != null )
						    _Init.Invoke( null, null );
					} catch {

					}
			}
			catch {
			}
        }
    }
}
