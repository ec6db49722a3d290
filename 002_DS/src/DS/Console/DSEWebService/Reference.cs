namespace DS.Console.DSEWebService {
    #pragma warning disable 1591

    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ValidateLicenseRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ValidateLicense", Namespace="http://tempuri.org/", Order=0)]
        public DS.Console.DSEWebService.ValidateLicenseRequestBody Body;
        
        public ValidateLicenseRequest() {
        }
        
        public ValidateLicenseRequest(DS.Console.DSEWebService.ValidateLicenseRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ValidateLicenseResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ValidateLicenseResponse", Namespace="http://tempuri.org/", Order=0)]
        public DS.Console.DSEWebService.ValidateLicenseResponseBody Body;
        
        public ValidateLicenseResponse() {
        }
        
        public ValidateLicenseResponse(DS.Console.DSEWebService.ValidateLicenseResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ActivateAgentRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ActivateAgent", Namespace="http://tempuri.org/", Order=0)]
        public DS.Console.DSEWebService.ActivateAgentRequestBody Body;
        
        public ActivateAgentRequest() {
        }
        
        public ActivateAgentRequest(DS.Console.DSEWebService.ActivateAgentRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetLinkRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetLink", Namespace="http://tempuri.org/", Order=0)]
        public DS.Console.DSEWebService.GetLinkRequestBody Body;
        
        public GetLinkRequest() {
        }
        
        public GetLinkRequest(DS.Console.DSEWebService.GetLinkRequestBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class GetLinkResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="GetLinkResponse", Namespace="http://tempuri.org/", Order=0)]
        public DS.Console.DSEWebService.GetLinkResponseBody Body;
        
        public GetLinkResponse() {
        }
        
        public GetLinkResponse(DS.Console.DSEWebService.GetLinkResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class RegisterUserResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RegisterUserResponse", Namespace="http://tempuri.org/", Order=0)]
        public DS.Console.DSEWebService.RegisterUserResponseBody Body;
        
        public RegisterUserResponse() {
        }
        
        public RegisterUserResponse(DS.Console.DSEWebService.RegisterUserResponseBody Body) {
            this.Body = Body;
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ValidateLicenseRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string userName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string password;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string activationCode;
        
        public ValidateLicenseRequestBody() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ValidateLicenseResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ValidateLicenseResult;
        
        public ValidateLicenseResponseBody() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ActivateAgentRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string userName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string password;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string activationCode;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=3)]
        public string machineID;
        
        public ActivateAgentRequestBody() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class ActivateAgentResponse {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="ActivateAgentResponse", Namespace="http://tempuri.org/", Order=0)]
        public DS.Console.DSEWebService.ActivateAgentResponseBody Body;
        
        public ActivateAgentResponse() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class ActivateAgentResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string ActivateAgentResult;
        
        public ActivateAgentResponseBody() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetLinkRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string description;
        
        public GetLinkRequestBody() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class GetLinkResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string GetLinkResult;
        
        public GetLinkResponseBody() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.ServiceModel.MessageContractAttribute(IsWrapped=false)]
    public class RegisterUserRequest {
        
        [System.ServiceModel.MessageBodyMemberAttribute(Name="RegisterUser", Namespace="http://tempuri.org/", Order=0)]
        public DS.Console.DSEWebService.RegisterUserRequestBody Body;
        
        public RegisterUserRequest() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class RegisterUserRequestBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string userName;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=1)]
        public string password;
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=2)]
        public string email;
        
        public RegisterUserRequestBody() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
    [System.Runtime.Serialization.DataContractAttribute(Namespace="http://tempuri.org/")]
    public partial class RegisterUserResponseBody {
        
        [System.Runtime.Serialization.DataMemberAttribute(EmitDefaultValue=false, Order=0)]
        public string RegisterUserResult;
        
        public RegisterUserResponseBody() {
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class ActivatorSoapClient : System.ServiceModel.ClientBase<DS.Console.DSEWebService.ActivatorSoap>, DS.Console.DSEWebService.ActivatorSoap {
        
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
        DS.Console.DSEWebService.ValidateLicenseResponse DS.Console.DSEWebService.ActivatorSoap.ValidateLicense(DS.Console.DSEWebService.ValidateLicenseRequest request) {
            return base.Channel.ValidateLicense(request);
        }
        
        public string ValidateLicense(string userName, string password, string activationCode) {
            DS.Console.DSEWebService.ValidateLicenseRequest inValue = new DS.Console.DSEWebService.ValidateLicenseRequest();
            inValue.Body = new DS.Console.DSEWebService.ValidateLicenseRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.activationCode = activationCode;
            DS.Console.DSEWebService.ValidateLicenseResponse retVal = ((DS.Console.DSEWebService.ActivatorSoap)(this)).ValidateLicense(inValue);
            return retVal.Body.ValidateLicenseResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DS.Console.DSEWebService.ActivateAgentResponse DS.Console.DSEWebService.ActivatorSoap.ActivateAgent(DS.Console.DSEWebService.ActivateAgentRequest request) {
            return base.Channel.ActivateAgent(request);
        }
        
        public string ActivateAgent(string userName, string password, string activationCode, string machineID) {
            DS.Console.DSEWebService.ActivateAgentRequest inValue = new DS.Console.DSEWebService.ActivateAgentRequest();
            inValue.Body = new DS.Console.DSEWebService.ActivateAgentRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.activationCode = activationCode;
            inValue.Body.machineID = machineID;
            DS.Console.DSEWebService.ActivateAgentResponse retVal = ((DS.Console.DSEWebService.ActivatorSoap)(this)).ActivateAgent(inValue);
            return retVal.Body.ActivateAgentResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DS.Console.DSEWebService.GetLinkResponse DS.Console.DSEWebService.ActivatorSoap.GetLink(DS.Console.DSEWebService.GetLinkRequest request) {
            return base.Channel.GetLink(request);
        }
        
        public string GetLink(string description) {
            DS.Console.DSEWebService.GetLinkRequest inValue = new DS.Console.DSEWebService.GetLinkRequest();
            inValue.Body = new DS.Console.DSEWebService.GetLinkRequestBody();
            inValue.Body.description = description;
            DS.Console.DSEWebService.GetLinkResponse retVal = ((DS.Console.DSEWebService.ActivatorSoap)(this)).GetLink(inValue);
            return retVal.Body.GetLinkResult;
        }
        
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Advanced)]
        DS.Console.DSEWebService.RegisterUserResponse DS.Console.DSEWebService.ActivatorSoap.RegisterUser(DS.Console.DSEWebService.RegisterUserRequest request) {
            return base.Channel.RegisterUser(request);
        }
        
        public string RegisterUser(string userName, string password, string email) {
            DS.Console.DSEWebService.RegisterUserRequest inValue = new DS.Console.DSEWebService.RegisterUserRequest();
            inValue.Body = new DS.Console.DSEWebService.RegisterUserRequestBody();
            inValue.Body.userName = userName;
            inValue.Body.password = password;
            inValue.Body.email = email;
            DS.Console.DSEWebService.RegisterUserResponse retVal = ((DS.Console.DSEWebService.ActivatorSoap)(this)).RegisterUser(inValue);
            return retVal.Body.RegisterUserResult;
        }
    }
}
#pragma warning restore 1591
