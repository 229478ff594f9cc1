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
            this.Url = global::TORBENIX.Services.Properties.Settings.Default.Services_SupportV04_SupportV04Service;
            // credentials are sent by default only to a service on this machine (localhost)
            this.UseDefaultCredentials = this.IsLocalFileSystemWebService(this.Url);
            this.useDefaultCredentialsSetExplicitly = !this.UseDefaultCredentials;
        }

        /// <remarks/>
        public new string Url {
			get {
				return base.Url;
			}
			set {
				if (IsLocalFileSystemWebService(base.Url) && !useDefaultCredentialsSetExplicitly && !IsLocalFileSystemWebService(value))
					base.UseDefaultCredentials = false;
				base.Url = value;
			}
        }

        /// <remarks/>
		public new bool UseDefaultCredentials {
			get {
				return base.UseDefaultCredentials;
			}
			set {
				base.UseDefaultCredentials = value;
				this.useDefaultCredentialsSetExplicitly = true;
			}
		}

		/// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public LicenceResponse[] GetLicence(string guid, int product_ID, int customer_ID, string password) {
            object[] results = this.Invoke("GetLicence", new object[] {guid, product_ID, customer_ID, password});
            return ((LicenceResponse[])(results[0]));
        }
        
        /// <remarks/>
        public void GetLicenceAsync(string guid, int product_ID, int customer_ID, string password) {
            this.GetLicenceAsync(guid, product_ID, customer_ID, password, null);
        }
        
        /// <remarks/>
        public void GetLicenceAsync(string guid, int product_ID, int customer_ID, string password, object userState) {
            if ((this.GetLicenceOperationCompleted == null)) {
                this.GetLicenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetLicenceOperationCompleted);
            }
            this.InvokeAsync("GetLicence", new object[] {guid, product_ID, customer_ID, password}, this.GetLicenceOperationCompleted, userState);
        }
        
        private void OnGetLicenceOperationCompleted(object arg) {
            if ((this.GetLicenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetLicenceCompleted(this, new WebServiceCompletedEventArgs<LicenceResponse[]>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse GetOfflineLicenceKey(string guid, int product_ID, int customer_ID, string password, string serialNumber, bool flagOnlineReg) {
            object[] results = this.Invoke("GetOfflineLicenceKey", new object[] {guid, product_ID, customer_ID, password, serialNumber, flagOnlineReg});
            return ((StringResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetOfflineLicenceKeyAsync(string guid, int product_ID, int customer_ID, string password, string serialNumber, bool flagOnlineReg) {
            this.GetOfflineLicenceKeyAsync(guid, product_ID, customer_ID, password, serialNumber, flagOnlineReg, null);
        }
        
        /// <remarks/>
        public void GetOfflineLicenceKeyAsync(string guid, int product_ID, int customer_ID, string password, string serialNumber, bool flagOnlineReg, object userState) {
            if ((this.GetOfflineLicenceKeyOperationCompleted == null)) {
                this.GetOfflineLicenceKeyOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetOfflineLicenceKeyOperationCompleted);
            }
            this.InvokeAsync("GetOfflineLicenceKey", new object[] {guid, product_ID, customer_ID, password, serialNumber, flagOnlineReg}, this.GetOfflineLicenceKeyOperationCompleted, userState);
        }
        
        private void OnGetOfflineLicenceKeyOperationCompleted(object arg) {
            if ((this.GetOfflineLicenceKeyCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetOfflineLicenceKeyCompleted(this, new WebServiceCompletedEventArgs<StringResponse>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public ResponseInfo SelectLicence(string guid, int product_ID, int customer_ID, string password, string pc_ID, int user_ID, int InvoicePosition_ID) {
            object[] results = this.Invoke("SelectLicence", new object[] {guid, product_ID, customer_ID, password, pc_ID, user_ID, InvoicePosition_ID});
            return ((ResponseInfo)(results[0]));
        }
        
        /// <remarks/>
        public void SelectLicenceAsync(string guid, int product_ID, int customer_ID, string password, string pc_ID, int user_ID, int InvoicePosition_ID) {
            this.SelectLicenceAsync(guid, product_ID, customer_ID, password, pc_ID, user_ID, InvoicePosition_ID, null);
        }
        
        /// <remarks/>
        public void SelectLicenceAsync(string guid, int product_ID, int customer_ID, string password, string pc_ID, int user_ID, int InvoicePosition_ID, object userState) {
            if ((this.SelectLicenceOperationCompleted == null)) {
                this.SelectLicenceOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSelectLicenceOperationCompleted);
            }
            this.InvokeAsync("SelectLicence", new object[] {guid, product_ID, customer_ID, password, pc_ID, user_ID, InvoicePosition_ID}, this.SelectLicenceOperationCompleted, userState);
        }
        
        private void OnSelectLicenceOperationCompleted(object arg) {
            if ((this.SelectLicenceCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SelectLicenceCompleted(this, new WebServiceCompletedEventArgs<ResponseInfo>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public ResponseInfo SelectReceiver(string guid, int product_ID, int user_ID, string pc_ID, int receiver_ID) {
            object[] results = this.Invoke("SelectReceiver", new object[] {guid, product_ID, user_ID, pc_ID, receiver_ID});
            return ((ResponseInfo)(results[0]));
        }
        
        /// <remarks/>
        public void SelectReceiverAsync(string guid, int product_ID, int user_ID, string pc_ID, int receiver_ID) {
            this.SelectReceiverAsync(guid, product_ID, user_ID, pc_ID, receiver_ID, null);
        }
        
        /// <remarks/>
        public void SelectReceiverAsync(string guid, int product_ID, int user_ID, string pc_ID, int receiver_ID, object userState) {
            if ((this.SelectReceiverOperationCompleted == null)) {
                this.SelectReceiverOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSelectReceiverOperationCompleted);
            }
            this.InvokeAsync("SelectReceiver", new object[] {guid, product_ID, user_ID, pc_ID, receiver_ID}, this.SelectReceiverOperationCompleted, userState);
        }
        
        private void OnSelectReceiverOperationCompleted(object arg) {
            if ((this.SelectReceiverCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SelectReceiverCompleted(this, new WebServiceCompletedEventArgs<ResponseInfo>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public ResponseInfo RequestCustomerPassword(string guid, int product_ID, string email) {
            object[] results = this.Invoke("RequestCustomerPassword", new object[] {guid, product_ID, email});
            return ((ResponseInfo)(results[0]));
        }
        
        /// <remarks/>
        public void RequestCustomerPasswordAsync(string guid, int product_ID, string email) {
            this.RequestCustomerPasswordAsync(guid, product_ID, email, null);
        }
        
        /// <remarks/>
        public void RequestCustomerPasswordAsync(string guid, int product_ID, string email, object userState) {
            if ((this.RequestCustomerPasswordOperationCompleted == null)) {
                this.RequestCustomerPasswordOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRequestCustomerPasswordOperationCompleted);
            }
            this.InvokeAsync("RequestCustomerPassword", new object[] {guid, product_ID, email}, this.RequestCustomerPasswordOperationCompleted, userState);
        }
        
        private void OnRequestCustomerPasswordOperationCompleted(object arg) {
            if ((this.RequestCustomerPasswordCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.RequestCustomerPasswordCompleted(this, new WebServiceCompletedEventArgs<ResponseInfo>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public QueryResponse GetDeviceList(string guid, int product_ID, DeviceType type, LanguageCode language, int knownVersion) {
            object[] results = this.Invoke("GetDeviceList", new object[] {guid, product_ID, type, language, knownVersion});
            return ((QueryResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetDeviceListAsync(string guid, int product_ID, DeviceType type, LanguageCode language, int knownVersion) {
            this.GetDeviceListAsync(guid, product_ID, type, language, knownVersion, null);
        }
        
        /// <remarks/>
        public void GetDeviceListAsync(string guid, int product_ID, DeviceType type, LanguageCode language, int knownVersion, object userState) {
            if ((this.GetDeviceListOperationCompleted == null)) {
                this.GetDeviceListOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetDeviceListOperationCompleted);
            }
            this.InvokeAsync("GetDeviceList", new object[] {guid, product_ID, type, language, knownVersion}, this.GetDeviceListOperationCompleted, userState);
        }
        
        private void OnGetDeviceListOperationCompleted(object arg) {
            if ((this.GetDeviceListCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetDeviceListCompleted(this, new WebServiceCompletedEventArgs<QueryResponse>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse GetParameters(string guid, int product_ID) {
            object[] results = this.Invoke("GetParameters", new object[] {guid, product_ID});
            return ((StringResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetParametersAsync(string guid, int product_ID) {
            this.GetParametersAsync(guid, product_ID, null);
        }
        
        /// <remarks/>
        public void GetParametersAsync(string guid, int product_ID, object userState) {
            if ((this.GetParametersOperationCompleted == null)) {
                this.GetParametersOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetParametersOperationCompleted);
            }
            this.InvokeAsync("GetParameters", new object[] {guid, product_ID}, this.GetParametersOperationCompleted, userState);
        }
        
        private void OnGetParametersOperationCompleted(object arg) {
            if ((this.GetParametersCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetParametersCompleted(this, new WebServiceCompletedEventArgs<StringResponse>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public QueryResponse GetOemInfo(string guid, int oem_ID, FunctionType function, int handling_ID, int receiver_ID, int product_ID, int amountFunctionCalls) {
            object[] results = this.Invoke("GetOemInfo", new object[] {guid, oem_ID, function, handling_ID, receiver_ID, product_ID, amountFunctionCalls});
            return ((QueryResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetOemInfoAsync(string guid, int oem_ID, FunctionType function, int handling_ID, int receiver_ID, int product_ID, int amountFunctionCalls) {
            this.GetOemInfoAsync(guid, oem_ID, function, handling_ID, receiver_ID, product_ID, amountFunctionCalls, null);
        }
        
        /// <remarks/>
        public void GetOemInfoAsync(string guid, int oem_ID, FunctionType function, int handling_ID, int receiver_ID, int product_ID, int amountFunctionCalls, object userState) {
            if ((this.GetOemInfoOperationCompleted == null)) {
                this.GetOemInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetOemInfoOperationCompleted);
            }
            this.InvokeAsync("GetOemInfo", new object[] {guid, oem_ID, function, handling_ID, receiver_ID, product_ID, amountFunctionCalls}, this.GetOemInfoOperationCompleted, userState);
        }
        
        private void OnGetOemInfoOperationCompleted(object arg) {
            if ((this.GetOemInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetOemInfoCompleted(this, new WebServiceCompletedEventArgs<QueryResponse>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse GetSupportVideo(string guid, LanguageCode language, SearchOperatorType searchOperator, string searchString, int product_ID) {
            object[] results = this.Invoke("GetSupportVideo", new object[] {guid, language, searchOperator, searchString, product_ID});
            return ((StringResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetSupportVideoAsync(string guid, LanguageCode language, SearchOperatorType searchOperator, string searchString, int product_ID) {
            this.GetSupportVideoAsync(guid, language, searchOperator, searchString, product_ID, null);
        }
        
        /// <remarks/>
        public void GetSupportVideoAsync(string guid, LanguageCode language, SearchOperatorType searchOperator, string searchString, int product_ID, object userState) {
            if ((this.GetSupportVideoOperationCompleted == null)) {
                this.GetSupportVideoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetSupportVideoOperationCompleted);
            }
            this.InvokeAsync("GetSupportVideo", new object[] {guid, language, searchOperator, searchString, product_ID}, this.GetSupportVideoOperationCompleted, userState);
        }
        
        private void OnGetSupportVideoOperationCompleted(object arg) {
            if ((this.GetSupportVideoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetSupportVideoCompleted(this, new WebServiceCompletedEventArgs<StringResponse>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public QueryResponse GetUpdateInfo(string guid, int product_ID, LanguageCode language, int oem_ID) {
            object[] results = this.Invoke("GetUpdateInfo", new object[] {guid, product_ID, language, oem_ID});
            return ((QueryResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetUpdateInfoAsync(string guid, int product_ID, LanguageCode language, int oem_ID) {
            this.GetUpdateInfoAsync(guid, product_ID, language, oem_ID, null);
        }
        
        /// <remarks/>
        public void GetUpdateInfoAsync(string guid, int product_ID, LanguageCode language, int oem_ID, object userState) {
            if ((this.GetUpdateInfoOperationCompleted == null)) {
                this.GetUpdateInfoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUpdateInfoOperationCompleted);
            }
            this.InvokeAsync("GetUpdateInfo", new object[] {guid, product_ID, language, oem_ID}, this.GetUpdateInfoOperationCompleted, userState);
        }
        
        private void OnGetUpdateInfoOperationCompleted(object arg) {
            if ((this.GetUpdateInfoCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetUpdateInfoCompleted(this, new WebServiceCompletedEventArgs<QueryResponse>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse SendReport(string guid, string subject, string text, ReportFormat format, ReportTo to, int priority, string addressor, ReportType type, string logName) {
            object[] results = this.Invoke("SendReport", new object[] {guid, subject, text, format, to, priority, addressor, type, logName});
            return ((StringResponse)(results[0]));
        }
        
        /// <remarks/>
        public void SendReportAsync(string guid, string subject, string text, ReportFormat format, ReportTo to, int priority, string addressor, ReportType type, string logName) {
            this.SendReportAsync(guid, subject, text, format, to, priority, addressor, type, logName, null);
        }
        
        /// <remarks/>
        public void SendReportAsync(string guid, string subject, string text, ReportFormat format, ReportTo to, int priority, string addressor, ReportType type, string logName, object userState) {
            if ((this.SendReportOperationCompleted == null)) {
                this.SendReportOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendReportOperationCompleted);
            }
            this.InvokeAsync("SendReport", new object[] {guid, subject, text, format, to, priority, addressor, type, logName}, this.SendReportOperationCompleted, userState);
        }
        
        private void OnSendReportOperationCompleted(object arg) {
            if ((this.SendReportCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendReportCompleted(this, new WebServiceCompletedEventArgs<StringResponse>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse SendUserDevices(string guid, int user_ID, ArrayOfDeviceIds deviceIdArr) {
            object[] results = this.Invoke("SendUserDevices", new object[] {guid, user_ID, deviceIdArr});
            return ((StringResponse)(results[0]));
        }
        
        /// <remarks/>
        public void SendUserDevicesAsync(string guid, int user_ID, ArrayOfDeviceIds deviceIdArr) {
            this.SendUserDevicesAsync(guid, user_ID, deviceIdArr, null);
        }
        
        /// <remarks/>
        public void SendUserDevicesAsync(string guid, int user_ID, ArrayOfDeviceIds deviceIdArr, object userState) {
            if ((this.SendUserDevicesOperationCompleted == null)) {
                this.SendUserDevicesOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendUserDevicesOperationCompleted);
            }
            this.InvokeAsync("SendUserDevices", new object[] {guid, user_ID, deviceIdArr}, this.SendUserDevicesOperationCompleted, userState);
        }
        
        private void OnSendUserDevicesOperationCompleted(object arg) {
            if ((this.SendUserDevicesCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendUserDevicesCompleted(this, new WebServiceCompletedEventArgs<StringResponse>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse SendUserSetUp(string guid, int user_ID, int oem_ID, int cd_ID) {
            object[] results = this.Invoke("SendUserSetUp", new object[] {guid, user_ID, oem_ID, cd_ID});
            return ((StringResponse)(results[0]));
        }
        
        /// <remarks/>
        public void SendUserSetUpAsync(string guid, int user_ID, int oem_ID, int cd_ID) {
            this.SendUserSetUpAsync(guid, user_ID, oem_ID, cd_ID, null);
        }
        
        /// <remarks/>
        public void SendUserSetUpAsync(string guid, int user_ID, int oem_ID, int cd_ID, object userState) {
            if ((this.SendUserSetUpOperationCompleted == null)) {
                this.SendUserSetUpOperationCompleted = new System.Threading.SendOrPostCallback(this.OnSendUserSetUpOperationCompleted);
            }
            this.InvokeAsync("SendUserSetUp", new object[] {guid, user_ID, oem_ID, cd_ID}, this.SendUserSetUpOperationCompleted, userState);
        }
        
        private void OnSendUserSetUpOperationCompleted(object arg) {
            if ((this.SendUserSetUpCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.SendUserSetUpCompleted(this, new WebServiceCompletedEventArgs<StringResponse>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:SupportAction", RequestNamespace="urn:Support", ResponseNamespace="urn:Support")]
        [return: System.Xml.Serialization.SoapElementAttribute("Response")]
        public StringResponse GetServerDatetime(string guid, DatetimeFormat formatConst) {
            object[] results = this.Invoke("GetServerDatetime", new object[] {guid, formatConst});
            return ((StringResponse)(results[0]));
        }
        
        /// <remarks/>
        public void GetServerDatetimeAsync(string guid, DatetimeFormat formatConst) {
            this.GetServerDatetimeAsync(guid, formatConst, null);
        }
        
        /// <remarks/>
        public void GetServerDatetimeAsync(string guid, DatetimeFormat formatConst, object userState) {
            if ((this.GetServerDatetimeOperationCompleted == null)) {
                this.GetServerDatetimeOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetServerDatetimeOperationCompleted);
            }
            this.InvokeAsync("GetServerDatetime", new object[] {guid, formatConst}, this.GetServerDatetimeOperationCompleted, userState);
        }
        
        private void OnGetServerDatetimeOperationCompleted(object arg) {
            if ((this.GetServerDatetimeCompleted != null)) {
                System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
                this.GetServerDatetimeCompleted(this, new WebServiceCompletedEventArgs<StringResponse>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
            }
        }
        
        /// <remarks/>
        public new void CancelAsync(object userState) {
            base.CancelAsync(userState);
        }
        
        private bool IsLocalFileSystemWebService(string url) {
            return !string.IsNullOrEmpty(url) && new System.Uri(url).Port >= 1024
                && string.Compare(new System.Uri(url).Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0;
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
				return this.responseField;
			}
			set {
				this.responseField = value;
			}
		}

		/// <remarks/>
		public string LicenceKey {
			get {
				return this.licenceKeyField;
			}
			set {
				this.licenceKeyField = value;
			}
		}

		/// <remarks/>
		public string LicenceName {
			get {
				return this.licenceNameField;
			}
			set {
				this.licenceNameField = value;
			}
		}

		/// <remarks/>
		public int InvoicePosition_ID {
			get {
				return this.invoicePosition_IDField;
			}
			set {
				this.invoicePosition_IDField = value;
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
				return this.codeField;
			}
			set {
				this.codeField = value;
			}
		}

		/// <remarks/>
		public string Text {
			get {
				return this.textField;
			}
			set {
				this.textField = value;
			}
		}

        /// <remarks/>
		public string Lang {
			get {
				return this.langField;
			}
			set {
				this.langField = value;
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
				return this.deviceIdArrField;
			}
			set {
				this.deviceIdArrField = value;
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
				return this.responseField;
			}
			set {
				this.responseField = value;
			}
		}

		/// <remarks/>
		public string Xml {
			get {
				return this.xmlField;
			}
			set {
				this.xmlField = value;
			}
		}
	}
}

#pragma warning restore 1591
