using System.Web.Services;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.ComponentModel;
using System.Web.Services.Protocols;
using System.Xml.Serialization;

namespace TORBENIX.Services.MediaInfoV04 {
  [System.Diagnostics.DebuggerStepThroughAttribute()]
  [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
  [System.ComponentModel.DesignerCategoryAttribute("code")]
  [System.Web.Services.WebServiceBinding(Name="MediaInfoBinding", Namespace="urn:MediaInfo")]
  public class MediaInfoV05Service : System.Web.Services.Protocols.SoapHttpClientProtocol {
    private System.Threading.SendOrPostCallback RequestDemoOperationCompleted;
    private System.Threading.SendOrPostCallback GetUserResponseOperationCompleted;
    private System.Threading.SendOrPostCallback CheckCustomerLogonOperationCompleted;
    private System.Threading.SendOrPostCallback RequestCustomerOperationCompleted;
    private System.Threading.SendOrPostCallback GetMediaResponseOperationCompleted;
    private System.Threading.SendOrPostCallback GetAuthoringResponseOperationCompleted;
    private bool useDefaultCredentialsSetExplicitly;

    /// <remarks/>
    public MediaInfoV05Service() {
      this.Url = global::TORBENIX.Services.Properties.Settings.Default.Services_MediaInfoV04_MediaInfoV04Service;
      // credentials are sent by default only to a service on this machine (localhost)
      this.UseDefaultCredentials = this.IsLocalFileSystemWebService(this.Url);
      this.useDefaultCredentialsSetExplicitly = !this.UseDefaultCredentials;
    }
    
    /// <remarks/>
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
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
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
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
    public event RequestDemoCompletedEventHandler RequestDemoCompleted;

    /// <remarks/>
    public event GetUserResponseCompletedEventHandler GetUserResponseCompleted;

    /// <remarks/>
    public event CheckCustomerLogonCompletedEventHandler CheckCustomerLogonCompleted;

    /// <remarks/>
    public event RequestCustomerCompletedEventHandler RequestCustomerCompleted;

    /// <remarks/>
    public event GetMediaResponseCompletedEventHandler GetMediaResponseCompleted;

    /// <remarks/>
    public event GetAuthoringResponseCompletedEventHandler GetAuthoringResponseCompleted;
        
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MediaInfoAction", RequestNamespace="urn:MediaInfo", ResponseNamespace="urn:MediaInfo")]
    [return: System.Xml.Serialization.SoapElementAttribute("Response")]
    public UserResponse RequestDemo(string guid, int product_ID, int extend, string pc_ID) {
      object[] results = this.Invoke("RequestDemo", new object[] {guid, product_ID, extend, pc_ID});
      return ((UserResponse)(results[0]));
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void RequestDemoAsync(string guid, int product_ID, int extend, string pc_ID) {
      this.RequestDemoAsync(guid, product_ID, extend, pc_ID, null);
    }
        
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void RequestDemoAsync(string guid, int product_ID, int extend, string pc_ID, object userState) {
      if ((this.RequestDemoOperationCompleted == null)) {
          this.RequestDemoOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRequestDemoOperationCompleted);
      }
      this.InvokeAsync("RequestDemo", new object[] {guid, product_ID, extend, pc_ID}, this.RequestDemoOperationCompleted, userState);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    private void OnRequestDemoOperationCompleted(object arg) {
      if ((this.RequestDemoCompleted != null)) {
          System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
          this.RequestDemoCompleted(this, new WebServiceCompletedEventArgs<UserResponse>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
      }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MediaInfoAction", RequestNamespace="urn:MediaInfo", ResponseNamespace="urn:MediaInfo")]
    [return: System.Xml.Serialization.SoapElementAttribute("Response")]
    public UserResponse GetUserResponse(string guid, int product_ID, string pc_ID, int user_ID) {
      object[] results = this.Invoke("GetUserResponse", new object[] {guid, product_ID, pc_ID, user_ID});
      return ((UserResponse)(results[0]));
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void GetUserResponseAsync(string guid, int product_ID, string pc_ID, int user_ID) {
      this.GetUserResponseAsync(guid, product_ID, pc_ID, user_ID, null);
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void GetUserResponseAsync(string guid, int product_ID, string pc_ID, int user_ID, object userState) {
      if ((this.GetUserResponseOperationCompleted == null)) {
          this.GetUserResponseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetUserResponseOperationCompleted);
      }
      this.InvokeAsync("GetUserResponse", new object[] {guid, product_ID, pc_ID, user_ID}, this.GetUserResponseOperationCompleted, userState);
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    private void OnGetUserResponseOperationCompleted(object arg) {
      if ((this.GetUserResponseCompleted != null)) {
          System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
          this.GetUserResponseCompleted(this, new WebServiceCompletedEventArgs<UserResponse>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
      }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MediaInfoAction", RequestNamespace="urn:MediaInfo", ResponseNamespace="urn:MediaInfo")]
    [return: System.Xml.Serialization.SoapElementAttribute("Response")]
    public UserResponse CheckCustomerLogon(string guid, int product_ID, string pc_ID, int user_ID, int customer_ID, string password) {
      object[] results = this.Invoke("CheckCustomerLogon", new object[] {guid, product_ID, pc_ID, user_ID, customer_ID, password});
      return ((UserResponse)(results[0]));
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void CheckCustomerLogonAsync(string guid, int product_ID, string pc_ID, int user_ID, int customer_ID, string password) {
      this.CheckCustomerLogonAsync(guid, product_ID, pc_ID, user_ID, customer_ID, password, null);
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void CheckCustomerLogonAsync(string guid, int product_ID, string pc_ID, int user_ID, int customer_ID, string password, object userState) {
      if ((this.CheckCustomerLogonOperationCompleted == null)) {
          this.CheckCustomerLogonOperationCompleted = new System.Threading.SendOrPostCallback(this.OnCheckCustomerLogonOperationCompleted);
      }
      this.InvokeAsync("CheckCustomerLogon", new object[] {guid, product_ID, pc_ID, user_ID, customer_ID, password}, this.CheckCustomerLogonOperationCompleted, userState);
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    private void OnCheckCustomerLogonOperationCompleted(object arg) {
      if ((this.CheckCustomerLogonCompleted != null)) {
          System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
          this.CheckCustomerLogonCompleted(this, new WebServiceCompletedEventArgs<UserResponse>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
      }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MediaInfoAction", RequestNamespace="urn:MediaInfo", ResponseNamespace="urn:MediaInfo")]
    [return: System.Xml.Serialization.SoapElementAttribute("Response")]
    public UserResponse RequestCustomer(string guid, int product_ID, string pc_ID, int user_ID, int customer_ID, string password) {
      object[] results = this.Invoke("RequestCustomer", new object[] {guid, product_ID, pc_ID, user_ID, customer_ID, password});
      return ((UserResponse)(results[0]));
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void RequestCustomerAsync(string guid, int product_ID, string pc_ID, int user_ID, int customer_ID, string password) {
      this.RequestCustomerAsync(guid, product_ID, pc_ID, user_ID, customer_ID, password, null);
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void RequestCustomerAsync(string guid, int product_ID, string pc_ID, int user_ID, int customer_ID, string password, object userState) {
      if ((this.RequestCustomerOperationCompleted == null)) {
          this.RequestCustomerOperationCompleted = new System.Threading.SendOrPostCallback(this.OnRequestCustomerOperationCompleted);
      }
      this.InvokeAsync("RequestCustomer", new object[] {guid, product_ID, pc_ID, user_ID, customer_ID, password}, this.RequestCustomerOperationCompleted, userState);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    private void OnRequestCustomerOperationCompleted(object arg) {
      if ((this.RequestCustomerCompleted != null)) {
          System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
          this.RequestCustomerCompleted(this, new WebServiceCompletedEventArgs<UserResponse>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
      }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MediaInfoAction", RequestNamespace="urn:MediaInfo", ResponseNamespace="urn:MediaInfo")]
    [return: System.Xml.Serialization.SoapElementAttribute("Response")]
    public MediaResponse GetMediaResponse(string guid, int checksum, int product_ID, string pc_ID, int user_ID, string passCode, string xml, string target) {
      object[] results = this.Invoke("GetMediaResponse", new object[] {guid, checksum, product_ID, pc_ID, user_ID, passCode, xml, target});
      return ((MediaResponse)(results[0]));
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void GetMediaResponseAsync(string guid, int checksum, int product_ID, string pc_ID, int user_ID, string passCode, string xml, string target) {
      this.GetMediaResponseAsync(guid, checksum, product_ID, pc_ID, user_ID, passCode, xml, target, null);
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void GetMediaResponseAsync(string guid, int checksum, int product_ID, string pc_ID, int user_ID, string passCode, string xml, string target, object userState) {
      if ((this.GetMediaResponseOperationCompleted == null)) {
          this.GetMediaResponseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetMediaResponseOperationCompleted);
      }
      this.InvokeAsync("GetMediaResponse", new object[] {guid, checksum, product_ID, pc_ID, user_ID, passCode, xml, target}, this.GetMediaResponseOperationCompleted, userState);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    private void OnGetMediaResponseOperationCompleted(object arg) {
      if ((this.GetMediaResponseCompleted != null)) {
          System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
          this.GetMediaResponseCompleted(this, new WebServiceCompletedEventArgs<MediaResponse>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
      }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MediaInfoAction", RequestNamespace="urn:MediaInfo", ResponseNamespace="urn:MediaInfo")]
    [return: System.Xml.Serialization.SoapElementAttribute("Response")]
    public MediaResponse GetAuthoringResponse(string guid, int checksum, int product_ID, string pc_ID, int user_ID, string passCode, string xml) {
      object[] results = this.Invoke("GetAuthoringResponse", new object[] {guid, checksum, product_ID, pc_ID, user_ID, passCode, xml});
      return ((MediaResponse)(results[0]));
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void GetAuthoringResponseAsync(string guid, int checksum, int product_ID, string pc_ID, int user_ID, string passCode, string xml) {
      this.GetAuthoringResponseAsync(guid, checksum, product_ID, pc_ID, user_ID, passCode, xml, null);
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void GetAuthoringResponseAsync(string guid, int checksum, int product_ID, string pc_ID, int user_ID, string passCode, string xml, object userState) {
      if ((this.GetAuthoringResponseOperationCompleted == null)) {
          this.GetAuthoringResponseOperationCompleted = new System.Threading.SendOrPostCallback(this.OnGetAuthoringResponseOperationCompleted);
      }
      this.InvokeAsync("GetAuthoringResponse", new object[] {guid, checksum, product_ID, pc_ID, user_ID, passCode, xml}, this.GetAuthoringResponseOperationCompleted, userState);
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    private void OnGetAuthoringResponseOperationCompleted(object arg) {
      if ((this.GetAuthoringResponseCompleted != null)) {
          System.Web.Services.Protocols.InvokeCompletedEventArgs invokeArgs = ((System.Web.Services.Protocols.InvokeCompletedEventArgs)(arg));
          this.GetAuthoringResponseCompleted(this, new WebServiceCompletedEventArgs<MediaResponse>(invokeArgs.Results, invokeArgs.Error, invokeArgs.Cancelled, invokeArgs.UserState));
      }
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void CancelAsync(object userState) {
      base.CancelAsync(userState);
    }

    private bool IsLocalFileSystemWebService(string url) {
      return !string.IsNullOrEmpty(url) && new System.Uri(url).Port >= 1024
          && string.Compare(new System.Uri(url).Host, "localHost", System.StringComparison.OrdinalIgnoreCase) == 0;
    }
  }
}
