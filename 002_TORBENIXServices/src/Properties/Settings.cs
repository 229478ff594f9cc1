namespace TORBENIX.Services.Properties
{
	/// <summary>
	/// Settings: the client GUID sent as the first argument of every web service call, and the
	/// address the program's updates are downloaded from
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
	}
}
