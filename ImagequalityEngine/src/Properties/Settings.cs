using System.CodeDom.Compiler;
using System.Configuration;

namespace ImagequalityEngine.Properties
{
	[GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "11.0.0.0")]
	internal sealed class Settings : ApplicationSettingsBase
	{
		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}

		private static Settings defaultInstance = (Settings)Synchronized(new Settings());
	}
}
