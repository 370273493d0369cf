using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Resources;
using ImagequalityEngine.Properties;

namespace ImagequalityEngine.Properties
{
	[DebuggerNonUserCode]
	[GeneratedCode("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
	internal class Resources
	{
		internal Resources()
		{
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static ResourceManager ResourceManager
		{
			get
			{
				if (resourceMan == null)
				{
					var manager = new ResourceManager("ImagequalityEngine.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = manager;
				}
				return resourceMan;
			}
		}

		[EditorBrowsable(EditorBrowsableState.Advanced)]
		internal static CultureInfo Culture
		{
			get
			{
				return resourceCulture;
			}
			set
			{
				resourceCulture = value;
			}
		}

		internal static Bitmap btnclose
		{
			get
			{
				var obj = ResourceManager.GetObject("btnclose", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap btnopen
		{
			get
			{
				var obj = ResourceManager.GetObject("btnopen", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap tittlebar_icon_close_hover
		{
			get
			{
				var obj = ResourceManager.GetObject("tittlebar_icon_close_hover", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap tittlebar_icon_close_normal
		{
			get
			{
				var obj = ResourceManager.GetObject("tittlebar_icon_close_normal", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap tittlebar_icon_close_pressed
		{
			get
			{
				var obj = ResourceManager.GetObject("tittlebar_icon_close_pressed", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap tittlebar_icon_help_hover
		{
			get
			{
				var obj = ResourceManager.GetObject("tittlebar_icon_help_hover", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap tittlebar_icon_help_normal
		{
			get
			{
				var obj = ResourceManager.GetObject("tittlebar_icon_help_normal", resourceCulture);
				return (Bitmap)obj;
			}
		}

		internal static Bitmap tittlebar_icon_help_pressed
		{
			get
			{
				var obj = ResourceManager.GetObject("tittlebar_icon_help_pressed", resourceCulture);
				return (Bitmap)obj;
			}
		}

		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;
	}
}
