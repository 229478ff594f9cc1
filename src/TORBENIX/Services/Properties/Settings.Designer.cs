namespace TORBENIX.Services.Properties
{
	/// <summary>
	/// Settings
	/// </summary>
	[global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "10.0.0.0")]
	internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
	{
		/// <summary>
		/// Default
		/// </summary>
		private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));
		
		/// <summary>
		/// Instance
		/// </summary>
		public static Settings Default
		{
			get
			{
				return defaultInstance;
			}
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
		[global::System.Configuration.DefaultSettingValueAttribute("http://software-vendor.example/prog/mediaInfo/v05/MediaInfo.php")]
		public string Services_MediaInfoV04_MediaInfoV04Service {
			get {
				return ((string)(this["Services_MediaInfoV04_MediaInfoV04Service"]));
			}
		}
		
		[global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.SpecialSettingAttribute(global::System.Configuration.SpecialSetting.WebServiceUrl)]
		[global::System.Configuration.DefaultSettingValueAttribute("http://software-vendor.example/prog/support/v05/Support.php")]
		public string Services_SupportV04_SupportV04Service {
			get {
				return ((string)(this["Services_SupportV04_SupportV04Service"]));
			}
		}
	}
}
