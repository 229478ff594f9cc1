using System;
using System.Collections.Generic;
using System.Data;
using System.Xml;
using System.Xml.Serialization;
using System.Windows.Forms;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using DVR.Basics;
using TORBENIX.Services.Properties;
using DVR.i18N;
using System.IO;

namespace TORBENIX.Services
{
	/// <summary>
	/// Service which contains information about supportet devices
	/// </summary>
	public partial class DeviceInfoService
	{
		/// <summary>
		/// Used device file version
		/// </summary>
		public static int CurrentDeviceVersion;

		/// <summary>
		/// List with all devices (Id is the key)
		/// </summary>
		private static Dictionary<int, Device> _devices;

		/// <summary>
		/// List with all devices (Id is the key)
		/// </summary>
		public static Dictionary<int, Device> Devices
		{
			get { return _devices; }
			set { _devices = value; }
		}
			
		/// <summary>
		/// All devices
		/// </summary>
		private static DataTable _devicesTable;
		
		/// <summary>
		/// Manufacturers
		/// </summary>
		private static DataTable _manufacturerTable;

		/// <summary>
		/// Device handlings
		/// </summary>
		private static DataTable _handlingTable;		

		/// <summary>
		/// Mutex
		/// </summary>
		private static object _sync = new object();

		/// <summary>
		/// Gets a table from the data set
		/// </summary>
		/// <param name="dataSet">Dataset</param>
		/// <returns>Datatable</returns>
		protected static DataTable GetSafeDataTable(DataSet dataSet, String tableName)
		{
			if(dataSet==null)
				return null;
			return dataSet.Tables[tableName];
		}

        internal static string LocalDeviceListFileName
        {
            get
            {
                return UserData.GetUserDirectory("localData") + "DeviceList." + Language.CurrentCulture.Iso3Lang + ".xml";
            }
        }

		protected static void StoreLocalDeviceData(string xml)
		{
            File.WriteAllText(LocalDeviceListFileName, xml);
		}

		/// <summary>
		/// Load data
		/// </summary>
		public static void LoadDeviceData()
		{
			String xml = LoadLocalDeviceData();
			if (xml != null)
				ParseDeviceData(xml);
		}

		/// <summary>
		/// Load local data
		/// </summary>
		/// <returns>XML</returns>
		protected static string LoadLocalDeviceData()
		{
            return File.Exists(LocalDeviceListFileName) ? File.ReadAllText(LocalDeviceListFileName) : null;
		}

		/// <summary>
		/// Loads the data from an XMl string
		/// </summary>
		/// <param name="xml">Xml</param>
		protected static void ParseDeviceData(String xml)
		{
            if(xml != null)
            {
                DataSet dataSet = new DataSet();
                // first look, what the version of the device data is:
                using (StringReader stringReader = new StringReader(xml))
                {
                    using (XmlReader xmlReader = XmlReader.Create(stringReader))
                    {
                        xmlReader.MoveToContent();
                        string version = xmlReader.GetAttribute("Version");
                        if ((version != null) && (int.Parse(version) != DeviceInfoService.CurrentDeviceVersion))
                        {
                            UpdateDeviceData();
                            return; // This function is called again by UpdateDeviceData, so another return is not necessary
                        } // if

                        // now read the device list
                        dataSet.ReadXml(xmlReader, XmlReadMode.ReadSchema);
                    } // using
                } // using
                // The tables are set under the lock their getters take, and the devices are
                // listed in full before they replace the old list.
                lock (_sync)
                {
                    _devicesTable = GetSafeDataTable(dataSet, "Devices");
                    _manufacturerTable = GetSafeDataTable(dataSet, "Manufacturer");
                    _handlingTable = GetSafeDataTable(dataSet, "DeviceHandling");
                }
            } // if
            else
            {
                lock (_sync)
                {
                    _devicesTable = null;
                    _manufacturerTable = null;
                    _handlingTable = null;
                }
            } // else
			Dictionary<int, Device> devices = new Dictionary<int,Device>();
			if(_devicesTable != null)
			{
				foreach(DataRow row in DevicesTable.Rows)
				{
					Device device = new Device((string)row["Name"], (int)row["Id"]);
					Device.eCategory cat;
					if(Enum.TryParse<Device.eCategory>((string)row["OrderBy"], out cat))
						device.Category = cat;
					Device.eResolution res;
					if(Enum.TryParse<Device.eResolution>((string)row["Resolution"], out res))
						device.Resolution = res;
					device.CreateSubDir = (bool)row["CreateSubDir"];
					device.FileExtension = row["FileExtension"] as string;
					device.InstructionLink = row["ManualLink"] as string;
					device.ID = (int)row["Id"];
					device.HandlingId = (int)row["HandlingId"];
					device.Options = row["Options"] as string;
					device.RenameFile = (bool)row["RenameFile"]; 
					devices[device.ID] = device;
				}
			}
			Devices = devices;
		} // ParseDeviceData

		/// <summary>
		/// If the current data did not come from the webservice, a connection attempt is made
		/// </summary>
		public static void CheckAndUpdateDeviceData()
		{
            string xml = LoadLocalDeviceData();
            bool localSave = false;
            if (xml == null)
            { // download to create a local backup
                DeviceInfoService service = new DeviceInfoService();
                xml = service.GetDevices("any", (int)Product.PRODUCT_ID.CurrentProduct, 0, Settings.Default.Guid);
                localSave = true;
            }
            else // the local data came from the webservice: its version is the one in use
                CurrentDeviceVersion = VersionOf(xml);
            ParseDeviceData(xml);
            if(localSave && xml != null)
                StoreLocalDeviceData(xml);
		} // CheckAndUpdateDeviceData

		/// <summary>
		/// Updates the data from the webservice
		/// </summary>
		public static void UpdateDeviceData()
		{
			// load the data in a thread
			(_updateTimer = new System.Threading.Timer(delegate(Object o)
			{
				DeviceInfoService service = new DeviceInfoService();
				String xml;
				try
				{
					xml = service.GetDevices("any", (int)Product.PRODUCT_ID.CurrentProduct, 0, Settings.Default.Guid);
				}
				catch(Exception ex)
				{
					xml = null;
					Log.Write(ex);
				}
				if(xml == null)
				{ // something went wrong
					MessageBox.Show(Language.GetWord("UpdateDataProblem"));
					Application.Exit();
					return;
				} // if
				try
				{
					StoreLocalDeviceData(xml);
					ParseDeviceData(xml);
				} 
				catch(Exception ex)
				{
					Log.Write(ex);
				}
			})).Change(50, 0);
		}

		public static DataTable DevicesTable
		{
			get
			{
				lock(_sync)
				{
					return _devicesTable;
				}	
			} // get
		} // DevicesTable

		public static DataTable ManufacturerTable
		{
			get
			{
				lock(_sync)
				{
					return _manufacturerTable;
				}	
			} // get
		} // ManufacturerTable

		public static DataTable HandlingTable
		{
			get
			{
				lock(_sync)
				{
					return _handlingTable;
				}	
			} // get
		} // HandlingTable

		/// <summary>
		/// Device
		/// </summary>
		public class Device
		{
			/// <summary>
			/// Cached device handling
			/// </summary>
			private DeviceHandling _deviceHandling;

			/// <summary>
			/// Name
			/// </summary>
			public string Name;

			/// <summary>
			/// ID
			/// </summary>
			public int ID;

			/// <summary>
			/// Options
			/// </summary>
			public string Options;

			/// <summary>
			/// Instruction link
			/// </summary>
			public string InstructionLink;

			/// <summary>
			/// Create a subdir
			/// </summary>
			public bool CreateSubDir;

			/// <summary>
			/// Rename the files
			/// </summary>
			public bool RenameFile;

			/// <summary>
			/// File extension
			/// </summary>
			public string FileExtension;

			/// <summary>
			/// Which handling to use
			/// </summary>
			public int HandlingId;

			/// <summary>
			/// Category
			/// </summary>
			public eCategory Category;

			/// <summary>
			/// Resolution
			/// </summary>
			public eResolution Resolution;

			/// <summary>
			/// Link to manual
			/// </summary>
			public string DeviceInfoLink;

			public enum eCategory
			{
				PcCard = 0,
				Receiver = 1,
				Cam = 3,
				Player = 4
			} // eCategory

			public enum eResolution
			{
				SD,
				HD
			} // eResoltion

			[MethodImpl(MethodImplOptions.Synchronized)]
			public Device(string name, int id)
			{
				Name = name;
				ID = id;
			}

			[MethodImpl(MethodImplOptions.Synchronized)]
			public override string ToString()
			{
				return Name;
			} // ToString

			public DeviceHandling DeviceHandling
			{
				[MethodImpl(MethodImplOptions.Synchronized)]
				get
				{
					if(_deviceHandling != null)
						return _deviceHandling;                        
					if(DeviceInfoService.HandlingTable != null)
					{
						DataRow[] rows = DeviceInfoService.HandlingTable.Select("Id = " + HandlingId);
						if(rows.Length > 0)
						{
							DataRow row = rows[0];
							DeviceHandling h = new DeviceHandling((string)row["Name"]);
							DeviceHandling.TransferTechnics t;
							if(!Enum.TryParse<DeviceHandling.TransferTechnics>((string)row["TransferTechnic"], out t))
								t = DeviceHandling.TransferTechnics.HS_TS;
							h.TransferTechnic = t;
							h.IsHidden = (bool)row["IsHidden"];
							h.Instructions = row["Instructions"] as string;
							h.CreateFilesWithDataOfEveryTimeRange = (bool)row["CreateFilesWithDataOfEveryTimeRange"];
							Regex r;
							if(row["NewTOC_Regex"] is string &&  ((string)row["NewTOC_Regex"]).Length > 0)
							{
								h.NewTOC_MarkerRegex = r = new Regex((string)row["NewTOC_Regex"]);
								if(r.ToString()[0] != '^' || r.ToString()[r.ToString().Length - 1] != '$')
								{ // spezial: if the pattern starts with "^" and ends with "$", the comparison is done with the whole line including the hours, minutes and seconds
									// otherwise the time entry is stripped off and only the rest of the line is compared
									h.NewTOC_MarkerRegex_IgnoreClockTime = true;
								}
							}
							if(row["ChapterMarker_Regex"] is string &&  ((string)row["ChapterMarker_Regex"]).Length > 0)
								h.ChapterMarkerRegex = new Regex((string)row["ChapterMarker_Regex"]);
							if(row["CommentRegex"] is string &&  ((string)row["CommentRegex"]).Length > 0)
								h.CommentRegex = new Regex((string)row["CommentRegex"]);
							h.ScriptForConvertingHumanReadableTimesToSeconds = 
								(row["ScriptForConvertingHumanReadableTimesToSeconds"] is string &&  ((string)row["ScriptForConvertingHumanReadableTimesToSeconds"]).Length > 0 ? (string)row["ScriptForConvertingHumanReadableTimesToSeconds"] : null);
							h.PutExtraSekAtLineStart = (bool)row["PutExtraSekAtLineStart"];
							h.PutExtraSekAtLineEnd = (bool)row["PutExtraSekAtLineEnd"];
							h.RemoveLeadingZeroFromHours = (bool)row["RemoveLeadingZeroFromHours"];
							h.RemoveLeadingZeroFromMinutes = (bool)row["RemoveLeadingZeroFromMinutes"];
							h.RemoveLeadingZeroFromSeconds = (bool)row["RemoveLeadingZeroFromSeconds"];
							h.EofChar = (bool)row["EofChar"];
							h.LatinEncoding = (bool)row["LatinEncoding"];
							h.UnicodeEncoding = (bool)row["UnicodeEncoding"];
							h.AnsiEncoding = (bool)row["AnsiEncoding"];
							h.OemEncoding = (bool)row["OemEncoding"];
							h.Utf8_8bitEncoding = (bool)row["Utf8_8bitEncoding"];
							h.AutoTranslateExtrasUser = row["AutoTranslationExtrasUser"] as string;
							h.AutoTranslateExtrasPassword = row["AutoTranslationExtrasPassword"] as string;
							return _deviceHandling = h;
						} // if
					} // if
					return null;  
				}

				[MethodImpl(MethodImplOptions.Synchronized)]
				set
				{
					_deviceHandling = value;
				}

			} // Handling
		} // Device

	} // DeviceInfoService
}
