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
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public new string Url {
      get {
        return null;
      }
      set {
      }
    }
        
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public new bool UseDefaultCredentials {
      get {
        return false;
      }
      set {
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
      return null;
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void RequestDemoAsync(string guid, int product_ID, int extend, string pc_ID) {
    }
        
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void RequestDemoAsync(string guid, int product_ID, int extend, string pc_ID, object userState) {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    private void OnRequestDemoOperationCompleted(object arg) {
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MediaInfoAction", RequestNamespace="urn:MediaInfo", ResponseNamespace="urn:MediaInfo")]
    [return: System.Xml.Serialization.SoapElementAttribute("Response")]
    public UserResponse GetUserResponse(string guid, int product_ID, string pc_ID, int user_ID) {
      return null;
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void GetUserResponseAsync(string guid, int product_ID, string pc_ID, int user_ID) {
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void GetUserResponseAsync(string guid, int product_ID, string pc_ID, int user_ID, object userState) {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    private void OnGetUserResponseOperationCompleted(object arg) {
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MediaInfoAction", RequestNamespace="urn:MediaInfo", ResponseNamespace="urn:MediaInfo")]
    [return: System.Xml.Serialization.SoapElementAttribute("Response")]
    public UserResponse CheckCustomerLogon(string guid, int product_ID, string pc_ID, int user_ID, int customer_ID, string password) {
      return null;
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void CheckCustomerLogonAsync(string guid, int product_ID, string pc_ID, int user_ID, int customer_ID, string password) {
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void CheckCustomerLogonAsync(string guid, int product_ID, string pc_ID, int user_ID, int customer_ID, string password, object userState) {
    }

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    private void OnCheckCustomerLogonOperationCompleted(object arg) {
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MediaInfoAction", RequestNamespace="urn:MediaInfo", ResponseNamespace="urn:MediaInfo")]
    [return: System.Xml.Serialization.SoapElementAttribute("Response")]
    public UserResponse RequestCustomer(string guid, int product_ID, string pc_ID, int user_ID, int customer_ID, string password) {
      return null;
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void RequestCustomerAsync(string guid, int product_ID, string pc_ID, int user_ID, int customer_ID, string password) {
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void RequestCustomerAsync(string guid, int product_ID, string pc_ID, int user_ID, int customer_ID, string password, object userState) {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    private void OnRequestCustomerOperationCompleted(object arg) {
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MediaInfoAction", RequestNamespace="urn:MediaInfo", ResponseNamespace="urn:MediaInfo")]
    [return: System.Xml.Serialization.SoapElementAttribute("Response")]
    public MediaResponse GetMediaResponse(string guid, int checksum, int product_ID, string pc_ID, int user_ID, string passCode, string xml, string target) {
      return null;
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void GetMediaResponseAsync(string guid, int checksum, int product_ID, string pc_ID, int user_ID, string passCode, string xml, string target) {
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void GetMediaResponseAsync(string guid, int checksum, int product_ID, string pc_ID, int user_ID, string passCode, string xml, string target, object userState) {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    private void OnGetMediaResponseOperationCompleted(object arg) {
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    [System.Web.Services.Protocols.SoapRpcMethodAttribute("urn:MediaInfoAction", RequestNamespace="urn:MediaInfo", ResponseNamespace="urn:MediaInfo")]
    [return: System.Xml.Serialization.SoapElementAttribute("Response")]
    public MediaResponse GetAuthoringResponse(string guid, int checksum, int product_ID, string pc_ID, int user_ID, string passCode, string xml) {
      return null;
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void GetAuthoringResponseAsync(string guid, int checksum, int product_ID, string pc_ID, int user_ID, string passCode, string xml) {
    }
    
    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void GetAuthoringResponseAsync(string guid, int checksum, int product_ID, string pc_ID, int user_ID, string passCode, string xml, object userState) {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    private void OnGetAuthoringResponseOperationCompleted(object arg) {
    }

    /// <remarks/>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Web.Services", "4.0.30319.1")]
    public void CancelAsync(object userState) {
    }

    private bool IsLocalFileSystemWebService(string url) {
      return false;
    }
  }
}
