namespace TORBENIX.Services.Properties
{
	/// <summary>
	/// Settings: the client GUID sent as the first argument of every web service call, and the
	/// address the program's updates are downloaded from, and the support's mail server and FTP address
	/// (TORBENIX.Core.Setting reads them by name)
	/// </summary>
	internal sealed partial class Settings
	{
		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("6c467897-e3b1-493e-95a9-053088956509")]
		public string Guid {
			get {
				return ((string)(this["Guid"]));
			}
		}

		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string Support_UpdateURL {
			get {
				return ((string)(this["Support_UpdateURL"]));
			}
		}

		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("localhost")]
		public string Support_Host {
			get {
				return ((string)(this["Support_Host"]));
			}
		}

		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("25")]
		public string Support_Port {
			get {
				return ((string)(this["Support_Port"]));
			}
		}

		[global::System.Configuration.ApplicationScopedSettingAttribute()]
		[global::System.Configuration.DefaultSettingValueAttribute("")]
		public string Support_FtpURL {
			get {
				return ((string)(this["Support_FtpURL"]));
			}
		}
	}
}
