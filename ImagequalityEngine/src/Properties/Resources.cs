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
				return GetBitmap("btnclose");
			}
		}

		internal static Bitmap btnopen
		{
			get
			{
				return GetBitmap("btnopen");
			}
		}

		internal static Bitmap tittlebar_icon_close_hover
		{
			get
			{
				return GetBitmap("tittlebar_icon_close_hover");
			}
		}

		internal static Bitmap tittlebar_icon_close_normal
		{
			get
			{
				return GetBitmap("tittlebar_icon_close_normal");
			}
		}

		internal static Bitmap tittlebar_icon_close_pressed
		{
			get
			{
				return GetBitmap("tittlebar_icon_close_pressed");
			}
		}

		internal static Bitmap tittlebar_icon_help_hover
		{
			get
			{
				return GetBitmap("tittlebar_icon_help_hover");
			}
		}

		internal static Bitmap tittlebar_icon_help_normal
		{
			get
			{
				return GetBitmap("tittlebar_icon_help_normal");
			}
		}

		internal static Bitmap tittlebar_icon_help_pressed
		{
			get
			{
				return GetBitmap("tittlebar_icon_help_pressed");
			}
		}

		/// <summary>
		/// The image from the embedded resources, or, when the assembly carries none (the resource
		/// file did not survive), the same image drawn by DrawnImages.
		/// </summary>
		private static Bitmap GetBitmap(string name)
		{
			object obj = null;
			try
			{
				obj = ResourceManager.GetObject(name, resourceCulture);
			}
			catch (MissingManifestResourceException)
			{
			}
			return obj as Bitmap ?? DrawnImages.Get(name);
		}

		private static ResourceManager resourceMan;

		private static CultureInfo resourceCulture;
	}
}
