namespace GALRALIX.Console.DSEWebService {
    #pragma warning disable 1591

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ValidateLicenseRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ValidateLicense", Namespace="http://tempuri.org/", Order=0)]
        public GALRALIX.Console.DSEWebService.ValidateLicenseRequestBody Body;
        
        public ValidateLicenseRequest() {
        }
        
        public ValidateLicenseRequest(GALRALIX.Console.DSEWebService.ValidateLicenseRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ValidateLicenseResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ValidateLicenseResponse", Namespace="http://tempuri.org/", Order=0)]
        public GALRALIX.Console.DSEWebService.ValidateLicenseResponseBody Body;
        
        public ValidateLicenseResponse() {
        }
        
        public ValidateLicenseResponse(GALRALIX.Console.DSEWebService.ValidateLicenseResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ActivateAgentRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ActivateAgent", Namespace="http://tempuri.org/", Order=0)]
        public GALRALIX.Console.DSEWebService.ActivateAgentRequestBody Body;
        
        public ActivateAgentRequest() {
        }
        
        public ActivateAgentRequest(GALRALIX.Console.DSEWebService.ActivateAgentRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetLinkRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetLink", Namespace="http://tempuri.org/", Order=0)]
        public GALRALIX.Console.DSEWebService.GetLinkRequestBody Body;
        
        public GetLinkRequest() {
        }
        
        public GetLinkRequest(GALRALIX.Console.DSEWebService.GetLinkRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetLinkResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetLinkResponse", Namespace="http://tempuri.org/", Order=0)]
        public GALRALIX.Console.DSEWebService.GetLinkResponseBody Body;
        
        public GetLinkResponse() {
        }
        
        public GetLinkResponse(GALRALIX.Console.DSEWebService.GetLinkResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class RegisterUserResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RegisterUserResponse", Namespace="http://tempuri.org/", Order=0)]
        public GALRALIX.Console.DSEWebService.RegisterUserResponseBody Body;
        
        public RegisterUserResponse() {
        }
        
        public RegisterUserResponse(GALRALIX.Console.DSEWebService.RegisterUserResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ActivatorSoapClient : System.ServiceModel.ClientBase<GALRALIX.Console.DSEWebService.ActivatorSoap>, GALRALIX.Console.DSEWebService.ActivatorSoap {
        
        public ActivatorSoapClient() {
        }
        
        public ActivatorSoapClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ActivatorSoapClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ActivatorSoapClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ActivatorSoapClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GALRALIX.Console.DSEWebService.ValidateLicenseResponse GALRALIX.Console.DSEWebService.ActivatorSoap.ValidateLicense(GALRALIX.Console.DSEWebService.ValidateLicenseRequest request) {
            return base.Channel.ValidateLicense(request);
        }
        
        public string ValidateLicense(string userName, string password, string activationCode) {
            GALRALIX.Console.DSEWebService.ValidateLicenseRequest inValue = new GALRALIX.Console.DSEWebService.ValidateLicenseRequest();
            inValue.Body = new GALRALIX.Console.DSEWebService.ValidateLicenseRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.activationCode = activationCode;
            GALRALIX.Console.DSEWebService.ValidateLicenseResponse retVal = ((GALRALIX.Console.DSEWebService.ActivatorSoap)(this)).ValidateLicense(inValue);
            return retVal.Body.ValidateLicenseResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GALRALIX.Console.DSEWebService.ActivateAgentResponse GALRALIX.Console.DSEWebService.ActivatorSoap.ActivateAgent(GALRALIX.Console.DSEWebService.ActivateAgentRequest request) {
            return base.Channel.ActivateAgent(request);
        }
        
        public string ActivateAgent(string userName, string password, string activationCode, string machineID) {
            GALRALIX.Console.DSEWebService.ActivateAgentRequest inValue = new GALRALIX.Console.DSEWebService.ActivateAgentRequest();
            inValue.Body = new GALRALIX.Console.DSEWebService.ActivateAgentRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.activationCode = activationCode;
            inValue.Body.machineID = machineID;
            GALRALIX.Console.DSEWebService.ActivateAgentResponse retVal = ((GALRALIX.Console.DSEWebService.ActivatorSoap)(this)).ActivateAgent(inValue);
            return retVal.Body.ActivateAgentResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GALRALIX.Console.DSEWebService.GetLinkResponse GALRALIX.Console.DSEWebService.ActivatorSoap.GetLink(GALRALIX.Console.DSEWebService.GetLinkRequest request) {
            return base.Channel.GetLink(request);
        }
        
        public string GetLink(string description) {
            GALRALIX.Console.DSEWebService.GetLinkRequest inValue = new GALRALIX.Console.DSEWebService.GetLinkRequest();
            inValue.Body = new GALRALIX.Console.DSEWebService.GetLinkRequestBody();
            inValue.Body.description = description;
            GALRALIX.Console.DSEWebService.GetLinkResponse retVal = ((GALRALIX.Console.DSEWebService.ActivatorSoap)(this)).GetLink(inValue);
            return retVal.Body.GetLinkResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        GALRALIX.Console.DSEWebService.RegisterUserResponse GALRALIX.Console.DSEWebService.ActivatorSoap.RegisterUser(GALRALIX.Console.DSEWebService.RegisterUserRequest request) {
            return base.Channel.RegisterUser(request);
        }
        
        public string RegisterUser(string userName, string password, string email) {
            GALRALIX.Console.DSEWebService.RegisterUserRequest inValue = new GALRALIX.Console.DSEWebService.RegisterUserRequest();
            inValue.Body = new GALRALIX.Console.DSEWebService.RegisterUserRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.email = email;
            GALRALIX.Console.DSEWebService.RegisterUserResponse retVal = ((GALRALIX.Console.DSEWebService.ActivatorSoap)(this)).RegisterUser(inValue);
            return retVal.Body.RegisterUserResult;
        }
    }
}
#pragma warning restore 1591
