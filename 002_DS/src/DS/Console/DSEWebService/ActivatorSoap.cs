using System;
using System.CodeDom.Compiler;
using System.ServiceModel;


namespace DS.Console.DSEWebService
{
    /// <summary>
    /// Soap interface for the Activation service
    /// </summary>
    [GeneratedCode("System.ServiceModel", "4.0.0.0")]
    [ServiceContract(ConfigurationName = "DSEWebService.ActivatorSoap")]
    public interface ActivatorSoap
    {
        [OperationContract(Action = "http://tempuri.org/ValidateLicense", ReplyAction = "*")]
        ValidateLicenseResponse ValidateLicense(ValidateLicenseRequest request);

        [OperationContract(Action = "http://tempuri.org/ActivateAgent", ReplyAction = "*")]
        ActivateAgentResponse ActivateAgent(ActivateAgentRequest request);

        [OperationContract(Action = "http://tempuri.org/GetLink", ReplyAction = "*")]
        GetLinkResponse GetLink(GetLinkRequest request);

        [OperationContract(Action = "http://tempuri.org/RegisterUser", ReplyAction = "*")]
        RegisterUserResponse RegisterUser(RegisterUserRequest request);
    }
}
