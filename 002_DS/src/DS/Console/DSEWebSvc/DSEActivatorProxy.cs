using System;
using System.CodeDom.Compiler;
using System.Web.Services;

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

}
