/*
 * Static entry point the console uses to check on, activate and browse remote agents. Each public
 * method trims its inputs, builds a request object and passes it to a new AgentProxy. Any
 * exception from the proxy is logged and rethrown. Browse calls first ask GetAgentStatus whether
 * the agent answers; if it does not, they return a BrowseResponse holding the status message and
 * never contact the agent. ActivateAgent runs three steps in order: a status check, a call to the
 * DSEWebSvc.Activator web service, then the agent's own ActivateAgent operation. It stops early if
 * either of the first two fails.
 */
using System;
using DS.Contracts;
using DS.Console.DSEWebSvc;
using DS.Contracts.DataContracts;
using DS.Contracts.DataContracts.Browse;
using System.IO;

namespace DS.Console
{
    public static class AgentManager
    {
        /// <summary>
        /// Returns whatever AgentProxy.GetAgentStatus produces. When the agent does not answer,
        /// that is the request object itself with IsRunning false, ErrorCode 1 and a not-running
        /// message, not null.
        /// </summary>
        public static AgentStatusDTO GetAgentStatus(string destinationServer)
        {
            // Trimmed so that " srv1 " and "srv1" build the same endpoint. A null argument throws
            // here, before the try block.
            destinationServer = destinationServer.Trim();
            AgentStatusDTO res = null;
            AgentStatusDTO request = new AgentStatusDTO();
            request.DestinationServer = destinationServer;
            try
            {
                AgentProxy proxy = new AgentProxy();
                res = proxy.GetAgentStatus(request);
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                // throw; keeps the original exception and stack trace after the message is logged.
                throw;
            }
            return res;
        }

        public static AgentStatusDTO ActivateAgent(string destinationServer, string activationCode)
        {
            // The code is upper-cased and trimmed, so " ab-12 " is sent as "AB-12".
            activationCode = activationCode.ToUpper().Trim();
            destinationServer = destinationServer.Trim();
            // The status object is reused as the activation request. It already carries
            // DestinationServer and whatever the status call filled in, and
            // activateAgentViaWebService reads MachineID from it.
            AgentStatusDTO res = GetAgentStatus(destinationServer);
            AgentStatusDTO response = null;
            res.ActivationCode = activationCode;
            // If the agent is not running, the object is returned as it came from the proxy, with
            // ErrorCode 1 and the not-running message, and no activation is attempted.
            if (!res.IsRunning)
            {
                return res;
            }
            // The web service must accept the code first. It reports the outcome by setting
            // ErrorCode and Message on this same object.
            activateAgentViaWebService(res);
            if (res.ErrorCode == 1)
            {
                return res;
            }
            // Only then does the agent itself receive the object, now holding the code, and its
            // reply becomes the result.
            AgentProxy proxy = new AgentProxy();
            try
            {
                response = proxy.ActivateAgent(res);
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                throw;
            }
            return response;
        }

        /// <summary>
        /// Sends the activation code and the agent's MachineID to the web service and writes the
        /// outcome onto the request. Any response text containing "Error" counts as failure. If the
        /// call throws, the preset connection message is kept, and since it also contains "Error",
        /// a network failure ends with ErrorCode 1 and that message. Success clears Message and
        /// sets ErrorCode 0.
        /// </summary>
        private static void activateAgentViaWebService(AgentStatusDTO request)
        {
            DSEWebSvc.Activator svc = new DSEWebSvc.Activator();
            // The web service call goes through the proxy returned by InternetProxy.GetProxy.
            svc.Proxy = InternetProxy.GetProxy();
            string result = "Error: Unable to connect to remote web service to activate Agent. Please make sure you are connected to the internet.";
            try
            {
                result = svc.ActivateAgent("dse", "YOUR_ACTIVATION_PASSWORD", request.ActivationCode, request.MachineID);
            }
            catch (Exception ex)
            {
                // The exception is logged but not rethrown; failure is signalled through ErrorCode
                // instead.
                Logger.Log(ex.Message, LogLevel.Error);
            }
            if (result.Contains("Error"))
            {
                request.Message = result;
                request.ErrorCode = 1;
                return;
            }
            request.Message = "";
            request.ErrorCode = 0;
        }

        /// <summary>
        /// The status check comes first, so an agent that does not answer yields a BrowseResponse
        /// whose Message starts with "Error: " instead of a connection exception.
        /// </summary>
        public static BrowseResponse GetDrives(string destinationServer)
        {
            BrowseResponse res = null;
            BrowseRequest request = new BrowseRequest();
            request.DestinationServer = destinationServer.Trim();
            // GetAgentStatus trims its own argument, so passing the untrimmed value reaches the
            // same server.
            AgentStatusDTO status = GetAgentStatus(destinationServer);
            if (!status.IsRunning)
            {
                res = new BrowseResponse();
                res.DestinationServer = destinationServer;
                res.Message = "Error: " + status.Message;
                return res;
            }            
            try
            {
                AgentProxy proxy = new AgentProxy();
                res = proxy.GetDrives(request);
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                throw;
            }
            return res;
        }

        /// <summary>
        /// Uses the same status check as GetDrives. The trimmed path travels in the request's Path
        /// property together with the server.
        /// </summary>
        public static BrowseResponse GetSubdirectories(string destinationServer, string path)
        {
            BrowseResponse res = null;
            BrowseRequest request = new BrowseRequest();
            request.DestinationServer = destinationServer.Trim();
            request.Path = path.Trim();
            AgentStatusDTO status = GetAgentStatus(destinationServer);
            if (!status.IsRunning)
            {
                res = new BrowseResponse();
                res.DestinationServer = destinationServer;
                res.Message = "Error: " + status.Message;
                return res;
            }
            try
            {
                AgentProxy proxy = new AgentProxy();
                res = proxy.GetSubdirectories(request);
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                throw;
            }
            return res;
        }

        /// <summary>
        /// Same status check and request shape as GetSubdirectories; only the agent operation
        /// called differs.
        /// </summary>
        public static BrowseResponse GetFiles(string destinationServer, string path)
        {
            BrowseResponse res = null;
            BrowseRequest request = new BrowseRequest();
            request.DestinationServer = destinationServer.Trim();
            request.Path = path.Trim();
            AgentStatusDTO status = GetAgentStatus(destinationServer);
            if (!status.IsRunning)
            {
                res = new BrowseResponse();
                res.DestinationServer = destinationServer;
                res.Message = "Error: " + status.Message;
                return res;
            }
            try
            {
                AgentProxy proxy = new AgentProxy();
                res = proxy.GetFiles(request);
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                throw;
            }
            return res;
        }
    }
}
