#pragma warning disable 1591

namespace TORBENIX.Services.SupportV04 {
    using System.Diagnostics;
    using System.Xml.Serialization;
    using System;
    using System.Web.Services.Protocols;
    using System.Web.Services;
    
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Web.Services.WebServiceBindingAttribute(Name="SupportBinding", Namespace="urn:Support")]
    [System.Xml.Serialization.SoapIncludeAttribute(typeof(LicenceResponse))]
    public class SupportV05Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
        
        private System.Threading.SendOrPostCallback GetLicenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOfflineLicenceKeyOperationCompleted;
        
        private System.Threading.SendOrPostCallback SelectLicenceOperationCompleted;
        
        private System.Threading.SendOrPostCallback SelectReceiverOperationCompleted;
        
        private System.Threading.SendOrPostCallback RequestCustomerPasswordOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetDeviceListOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetParametersOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetOemInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetSupportVideoOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetUpdateInfoOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendReportOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendUserDevicesOperationCompleted;
        
        private System.Threading.SendOrPostCallback SendUserSetUpOperationCompleted;
        
        private System.Threading.SendOrPostCallback GetServerDatetimeOperationCompleted;
        
        private bool useDefaultCredentialsSetExplicitly;

		/// <remarks/>
        public event GetLicenceCompletedEventHandler GetLicenceCompleted;
        
        /// <remarks/>
        public event GetOfflineLicenceKeyCompletedEventHandler GetOfflineLicenceKeyCompleted;
        
        /// <remarks/>
        public event SelectLicenceCompletedEventHandler SelectLicenceCompleted;
        
        /// <remarks/>
        public event SelectReceiverCompletedEventHandler SelectReceiverCompleted;
        
        /// <remarks/>
        public event RequestCustomerPasswordCompletedEventHandler RequestCustomerPasswordCompleted;
        
        /// <remarks/>
        public event GetDeviceListCompletedEventHandler GetDeviceListCompleted;
        
        /// <remarks/>
        public event GetParametersCompletedEventHandler GetParametersCompleted;
        
        /// <remarks/>
        public event GetOemInfoCompletedEventHandler GetOemInfoCompleted;
        
        /// <remarks/>
        public event GetSupportVideoCompletedEventHandler GetSupportVideoCompleted;
        
        /// <remarks/>
        public event GetUpdateInfoCompletedEventHandler GetUpdateInfoCompleted;
        
        /// <remarks/>
        public event SendReportCompletedEventHandler SendReportCompleted;
        
        /// <remarks/>
        public event SendUserDevicesCompletedEventHandler SendUserDevicesCompleted;
        
        /// <remarks/>
        public event SendUserSetUpCompletedEventHandler SendUserSetUpCompleted;
        
        /// <remarks/>
        public event GetServerDatetimeCompletedEventHandler GetServerDatetimeCompleted;
        
        /// <remarks/>
        public SupportV05Service() {
        }

        /// <remarks/>
        public new string Url {
			get {
				return null;
			}
			set {
			}
        }

        /// <remarks/>
		public new bool UseDefaultCredentials {
			get {
				return false;
			}
			set {
			}
		}

		/// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public LicenceResponse[] GetLicence(string guid, int product_ID, int customer_ID, string password) {
			return null;
        }
        
        /// <remarks/>
        public void GetLicenceAsync(string guid, int product_ID, int customer_ID, string password) {
        }
        
        /// <remarks/>
        public void GetLicenceAsync(string guid, int product_ID, int customer_ID, string password, object userState) {
        }
        
        private void OnGetLicenceOperationCompleted(object arg) {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse GetOfflineLicenceKey(string guid, int product_ID, int customer_ID, string password, string serialNumber, bool flagOnlineReg) {
			return null;
        }
        
        /// <remarks/>
        public void GetOfflineLicenceKeyAsync(string guid, int product_ID, int customer_ID, string password, string serialNumber, bool flagOnlineReg) {
        }
        
        /// <remarks/>
        public void GetOfflineLicenceKeyAsync(string guid, int product_ID, int customer_ID, string password, string serialNumber, bool flagOnlineReg, object userState) {
        }
        
        private void OnGetOfflineLicenceKeyOperationCompleted(object arg) {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public ResponseInfo SelectLicence(string guid, int product_ID, int customer_ID, string password, string pc_ID, int user_ID, int InvoicePosition_ID) {
			return null;
        }
        
        /// <remarks/>
        public void SelectLicenceAsync(string guid, int product_ID, int customer_ID, string password, string pc_ID, int user_ID, int InvoicePosition_ID) {
        }
        
        /// <remarks/>
        public void SelectLicenceAsync(string guid, int product_ID, int customer_ID, string password, string pc_ID, int user_ID, int InvoicePosition_ID, object userState) {
        }
        
        private void OnSelectLicenceOperationCompleted(object arg) {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public ResponseInfo SelectReceiver(string guid, int product_ID, int user_ID, string pc_ID, int receiver_ID) {
			return null;
        }
        
        /// <remarks/>
        public void SelectReceiverAsync(string guid, int product_ID, int user_ID, string pc_ID, int receiver_ID) {
        }
        
        /// <remarks/>
        public void SelectReceiverAsync(string guid, int product_ID, int user_ID, string pc_ID, int receiver_ID, object userState) {
        }
        
        private void OnSelectReceiverOperationCompleted(object arg) {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public ResponseInfo RequestCustomerPassword(string guid, int product_ID, string email) {
			return null;
        }
        
        /// <remarks/>
        public void RequestCustomerPasswordAsync(string guid, int product_ID, string email) {
        }
        
        /// <remarks/>
        public void RequestCustomerPasswordAsync(string guid, int product_ID, string email, object userState) {
        }
        
        private void OnRequestCustomerPasswordOperationCompleted(object arg) {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public QueryResponse GetDeviceList(string guid, int product_ID, DeviceType type, LanguageCode language, int knownVersion) {
			return null;
        }
        
        /// <remarks/>
        public void GetDeviceListAsync(string guid, int product_ID, DeviceType type, LanguageCode language, int knownVersion) {
        }
        
        /// <remarks/>
        public void GetDeviceListAsync(string guid, int product_ID, DeviceType type, LanguageCode language, int knownVersion, object userState) {
        }
        
        private void OnGetDeviceListOperationCompleted(object arg) {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse GetParameters(string guid, int product_ID) {
			return null;
        }
        
        /// <remarks/>
        public void GetParametersAsync(string guid, int product_ID) {
        }
        
        /// <remarks/>
        public void GetParametersAsync(string guid, int product_ID, object userState) {
        }
        
        private void OnGetParametersOperationCompleted(object arg) {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public QueryResponse GetOemInfo(string guid, int oem_ID, FunctionType function, int handling_ID, int receiver_ID, int product_ID, int amountFunctionCalls) {
			return null;
        }
        
        /// <remarks/>
        public void GetOemInfoAsync(string guid, int oem_ID, FunctionType function, int handling_ID, int receiver_ID, int product_ID, int amountFunctionCalls) {
        }
        
        /// <remarks/>
        public void GetOemInfoAsync(string guid, int oem_ID, FunctionType function, int handling_ID, int receiver_ID, int product_ID, int amountFunctionCalls, object userState) {
        }
        
        private void OnGetOemInfoOperationCompleted(object arg) {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse GetSupportVideo(string guid, LanguageCode language, SearchOperatorType searchOperator, string searchString, int product_ID) {
			return null;
        }
        
        /// <remarks/>
        public void GetSupportVideoAsync(string guid, LanguageCode language, SearchOperatorType searchOperator, string searchString, int product_ID) {
        }
        
        /// <remarks/>
        public void GetSupportVideoAsync(string guid, LanguageCode language, SearchOperatorType searchOperator, string searchString, int product_ID, object userState) {
        }
        
        private void OnGetSupportVideoOperationCompleted(object arg) {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public QueryResponse GetUpdateInfo(string guid, int product_ID, LanguageCode language, int oem_ID) {
			return null;
        }
        
        /// <remarks/>
        public void GetUpdateInfoAsync(string guid, int product_ID, LanguageCode language, int oem_ID) {
        }
        
        /// <remarks/>
        public void GetUpdateInfoAsync(string guid, int product_ID, LanguageCode language, int oem_ID, object userState) {
        }
        
        private void OnGetUpdateInfoOperationCompleted(object arg) {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse SendReport(string guid, string subject, string text, ReportFormat format, ReportTo to, int priority, string addressor, ReportType type, string logName) {
			return null;
        }
        
        /// <remarks/>
        public void SendReportAsync(string guid, string subject, string text, ReportFormat format, ReportTo to, int priority, string addressor, ReportType type, string logName) {
        }
        
        /// <remarks/>
        public void SendReportAsync(string guid, string subject, string text, ReportFormat format, ReportTo to, int priority, string addressor, ReportType type, string logName, object userState) {
        }
        
        private void OnSendReportOperationCompleted(object arg) {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse SendUserDevices(string guid, int user_ID, ArrayOfDeviceIds deviceIdArr) {
			return null;
        }
        
        /// <remarks/>
        public void SendUserDevicesAsync(string guid, int user_ID, ArrayOfDeviceIds deviceIdArr) {
        }
        
        /// <remarks/>
        public void SendUserDevicesAsync(string guid, int user_ID, ArrayOfDeviceIds deviceIdArr, object userState) {
        }
        
        private void OnSendUserDevicesOperationCompleted(object arg) {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse SendUserSetUp(string guid, int user_ID, int oem_ID, int cd_ID) {
			return null;
        }
        
        /// <remarks/>
        public void SendUserSetUpAsync(string guid, int user_ID, int oem_ID, int cd_ID) {
        }
        
        /// <remarks/>
        public void SendUserSetUpAsync(string guid, int user_ID, int oem_ID, int cd_ID, object userState) {
        }
        
        private void OnSendUserSetUpOperationCompleted(object arg) {
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse GetServerDatetime(string guid, DatetimeFormat formatConst) {
			return null;
        }
        
        /// <remarks/>
        public void GetServerDatetimeAsync(string guid, DatetimeFormat formatConst) {
        }
        
        /// <remarks/>
        public void GetServerDatetimeAsync(string guid, DatetimeFormat formatConst, object userState) {
        }
        
        private void OnGetServerDatetimeOperationCompleted(object arg) {
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
        }
        
        private bool IsLocalFileSystemWebService(string url) {
			return false;
        }
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public class LicenceResponse {
        
        private ResponseInfo responseField;
        
        private string licenceKeyField;
        
        private string licenceNameField;
        
        private int invoicePosition_IDField;
        
        /// <remarks/>
		public ResponseInfo Response {
			get {
				return null;
			}
			set {
			}
		}

		/// <remarks/>
		public string LicenceKey {
			get {
				return null;
			}
			set {
			}
		}

		/// <remarks/>
		public string LicenceName {
			get {
				return null;
			}
			set {
			}
		}

		/// <remarks/>
		public int InvoicePosition_ID {
			get {
				return 0;
			}
			set {
			}
		}
	}

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public class ResponseInfo {
        
        private int codeField;
        
        private string textField;
        
        private string langField;
        
        /// <remarks/>
		public int Code {
			get {
				return 0;
			}
			set {
			}
		}

		/// <remarks/>
		public string Text {
			get {
				return null;
			}
			set {
			}
		}

        /// <remarks/>
		public string Lang {
			get {
				return null;
			}
			set {
			}
		}
	}

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public class ArrayOfDeviceIds {
        
        private int[] deviceIdArrField;
        
        /// <remarks/>
        [System.Xml.Serialization.SoapElementAttribute(IsNullable=true)]
		public int[] deviceIdArr {
			get {
				return null;
			}
			set {
			}
		}
	}

    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.0.30319.233")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.SoapTypeAttribute(Namespace="urn:Support")]
    public class QueryResponse {
        
        private ResponseInfo responseField;
        
        private string xmlField;
        
        /// <remarks/>
		public ResponseInfo Response {
			get {
				return null;
			}
			set {
			}
		}

		/// <remarks/>
		public string Xml {
			get {
				return null;
			}
			set {
			}
		}
	}
}

#pragma warning restore 1591
