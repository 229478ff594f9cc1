using System;
using System.IO;
using System.Xml;
using DVR.i18N;
using TORBENIX.Services.SupportV04;

namespace TORBENIX.Services
{
	/// <summary>
	/// The device list download: through the support web service's GetDeviceList
	/// </summary>
	public partial class DeviceInfoService
	{
		/// <summary>
		/// Keeps the refresh timer of UpdateDeviceData alive until it has run
		/// </summary>
		private static System.Threading.Timer _updateTimer;

		/// <summary>
		/// Downloads the device list; its version becomes the CurrentDeviceVersion
		/// </summary>
		/// <param name="type">Kind of devices (a DeviceType name, "any" for all)</param>
		/// <param name="productId">Product</param>
		/// <param name="knownVersion">Version the caller has already (0: none)</param>
		/// <param name="guid">Client GUID</param>
		/// <returns>Device list XML with schema, null when the service has none</returns>
		public string GetDevices(string type, int productId, int knownVersion, string guid)
		{
			LanguageCode language;
			if (!Enum.TryParse<LanguageCode>(Language.CurrentCulture.Iso3Lang, out language))
				language = LanguageCode.eng;
			using (SupportV05Service service = new SupportV05Service())
			{
				QueryResponse r = service.GetDeviceList(guid, productId, (DeviceType)Enum.Parse(typeof(DeviceType), type), language, knownVersion);
				if (r.Xml != null)
					CurrentDeviceVersion = VersionOf(r.Xml);
				return r.Xml;
			}
		}

		/// <summary>
		/// Version of a device list XML (the root's Version attribute), 0 without one
		/// </summary>
		private static int VersionOf(string xml)
		{
			using (XmlReader reader = XmlReader.Create(new StringReader(xml)))
			{
				reader.MoveToContent();
				int version;
				return int.TryParse(reader.GetAttribute("Version"), out version) ? version : 0;
			}
		}
	}
}
