/*
 * Gives strongly typed access to embedded resources. The first read of ResourceManager creates a
 * manager and caches it in a static field. Each bitmap property asks that manager for its named
 * object under the Culture value and casts the result to Bitmap. Culture is only read at lookup
 * time, so a change applies to every later property read.
 */
namespace My.Resources
{
	[global::System.CodeDom.Compiler.GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "15.0.0.0")]
	[global::System.Diagnostics.DebuggerNonUserCode]
	public class Resources
	{
		private static global::System.Resources.ResourceManager resourceMan;
		private static global::System.Globalization.CultureInfo resourceCulture;
		internal Resources()
		{
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Resources.ResourceManager ResourceManager
		{
			get
			{
				// Created only on first access and reused after that. The check has no lock, so
				// simultaneous first calls may each build a manager, and the last assignment is
				// kept.
				if (resourceMan == null)
				{
				    // Lookup uses the base name string "MAX17320.Properties.Resources", not the
				    // My.Resources namespace of this class, within the assembly that contains this
				    // class.
				    global::System.Resources.ResourceManager resourceManager = new global::System.Resources.ResourceManager("MAX17320.Properties.Resources", typeof(global::My.Resources.Resources).Assembly);
					resourceMan = resourceManager;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		public static global::System.Globalization.CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			// A null culture, which is the initial value, makes GetObject use the current UI
			// culture.
			set
			{
				global::My.Resources.Resources.resourceCulture = value;
			}
		}

		public static global::System.Drawing.Bitmap arrow
		{
			get
			{
				// GetObject returns null when no resource has this name, and the cast then yields
				// a null Bitmap. A stored object that is not a Bitmap makes the cast throw
				// InvalidCastException.
				object obj = My.Resources.Resources.ResourceManager.GetObject("arrow", resourceCulture);
				return (global::System.Drawing.Bitmap)obj;
			}
		}

		public static global::System.Drawing.Bitmap Button_Left_Arrow
		{
			get
			{
				object obj = My.Resources.Resources.ResourceManager.GetObject("Button_Left_Arrow", resourceCulture);
				return (global::System.Drawing.Bitmap)obj;
			}
		}

		public static global::System.Drawing.Bitmap Button_Right_Arrow
		{
			get
			{
				object obj = My.Resources.Resources.ResourceManager.GetObject("Button_Right_Arrow", resourceCulture);
				return (global::System.Drawing.Bitmap)obj;
			}
		}

		public static global::System.Drawing.Bitmap Config_Wizard_PackCfg_2
		{
			get
			{
				object obj = My.Resources.Resources.ResourceManager.GetObject("Config_Wizard_PackCfg_2", resourceCulture);
				return (global::System.Drawing.Bitmap)obj;
			}
		}

		public static global::System.Drawing.Bitmap Config_Wizard_Temp
		{
			get
			{
				object obj = My.Resources.Resources.ResourceManager.GetObject("Config_Wizard_Temp", resourceCulture);
				return (global::System.Drawing.Bitmap)obj;
			}
		}

		public static global::System.Drawing.Bitmap green
		{
			get
			{
				object obj = My.Resources.Resources.ResourceManager.GetObject("green", resourceCulture);
				return (global::System.Drawing.Bitmap)obj;
			}
		}

		public static global::System.Drawing.Bitmap grey
		{
			get
			{
				object obj = My.Resources.Resources.ResourceManager.GetObject("grey", resourceCulture);
				return (global::System.Drawing.Bitmap)obj;
			}
		}

		public static global::System.Drawing.Bitmap red
		{
			get
			{
				// Same lookup and cast as the other bitmap properties, so a missing "red" entry
				// yields null rather than an exception.
				object obj = My.Resources.Resources.ResourceManager.GetObject("red", resourceCulture);
				return (global::System.Drawing.Bitmap)obj;
			}
		}
	}
}
