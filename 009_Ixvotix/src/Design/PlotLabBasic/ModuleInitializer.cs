/*
 * Walks the executing assembly's types and invokes each non-generic type's public method named
 * ____ForceInit____ with no target and no arguments, so those types' static constructors run
 * eagerly.
 */
using System;
using System.Runtime.CompilerServices;
using System.Reflection;

namespace Ixvotix.Design.PlotLabBasic
{
    public static class ModuleInitializer
    {
        public static void Run()
        {
            Assembly myAssembly = Assembly.GetExecutingAssembly();
            try
            {
                // If GetTypes throws, the outer catch abandons the whole walk. The inner catch
                // lets one failing type be skipped while the rest continue.
                Type[] types = myAssembly.GetTypes();
                MethodInfo info;

                foreach( Type type in types )
                {
                    try
                    {
                        if( !type.IsGenericType )
                        {
                            info = type.GetMethod( "____ForceInit____" );
                            if( info != null )
                                info.Invoke( null, null );
                        }
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }
        }
    }

}
