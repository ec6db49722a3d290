using System;
using System.CodeDom.Compiler;
using System.Configuration;
using System.Web.Services;
using System.Web.Services.Protocols;

namespace DS.Console.DSEWebSvc
{
    /// <summary>
    /// A delegate used to handle the completion of the call to ActivateAgent
    /// </summary>
    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void ActivateAgentCompletedEventHandler(object sender, ActivateAgentCompletedEventArgs e);

    /// <summary>
    /// The delegate to process GetLink completion
    /// </summary>
    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void GetLinkCompletedEventHandler(object sender, GetLinkCompletedEventArgs e);

    /// <summary>
    /// The delegate to process the completion of RegisterUser
    /// </summary>
    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void RegisterUserCompletedEventHandler(object sender, RegisterUserCompletedEventArgs e);

    /// <summary>
    /// The prototype of the ValidateLicense delegates
    /// </summary>
    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public delegate void ValidateLicenseCompletedEventHandler(object sender, ValidateLicenseCompletedEventArgs e);

    /// <summary>
    /// SOAP client of the licence web service. Its address is the activatorServiceUrl app setting.
    /// </summary>
    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    [WebServiceBinding(Name = "ActivatorSoap", Namespace = "http://tempuri.org/")]
    public class Activator : SoapHttpClientProtocol
    {
        public Activator()
        {
            Url = ConfigurationManager.AppSettings["activatorServiceUrl"];
        }

        [SoapDocumentMethod("http://tempuri.org/GetLink", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public string GetLink(string description)
        {
            object[] results = Invoke("GetLink", new object[] { description });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ValidateLicense", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public string ValidateLicense(string userName, string password, string activationCode)
        {
            object[] results = Invoke("ValidateLicense", new object[] { userName, password, activationCode });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/RegisterUser", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public string RegisterUser(string userName, string password, string email)
        {
            object[] results = Invoke("RegisterUser", new object[] { userName, password, email });
            return (string)results[0];
        }

        [SoapDocumentMethod("http://tempuri.org/ActivateAgent", RequestNamespace = "http://tempuri.org/", ResponseNamespace = "http://tempuri.org/")]
        public string ActivateAgent(string userName, string password, string activationCode, string machineID)
        {
            object[] results = Invoke("ActivateAgent", new object[] { userName, password, activationCode, machineID });
            return (string)results[0];
        }
    }

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public class ActivateAgentCompletedEventArgs : EventArgs
    {
    }

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public class GetLinkCompletedEventArgs : EventArgs
    {
    }

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public class RegisterUserCompletedEventArgs : EventArgs
    {
    }

    [GeneratedCode("System.Web.Services", "4.0.30319.1")]
    public class ValidateLicenseCompletedEventArgs : EventArgs
    {
    }
}
