/*
 * Client wrapper over a WCF net.tcp channel to the remote agent service. Each public operation
 * creates a fresh channel factory and channel for the request's DestinationServer, makes one call,
 * and tears both down in a finally block, so the three fields only ever hold the current call's
 * objects. The port comes from the agentTCPPort app setting and the binding from the AgentBinding
 * configuration entry. GetAgentStatus probes with TestConnection first and reports a not-running
 * status instead of throwing when the probe fails. Other operations log failures and rethrow them.
 */
using System;
using System.ServiceModel;
using DS.Contracts;
using DS.Contracts.DataContracts;
using DS.Contracts.DataContracts.Audit;
using DS.Contracts.DataContracts.Deployment;
using DS.Contracts.DataContracts.Browse;
using System.Configuration;

namespace DS.Console
{
    public sealed class AgentProxy : IDisposable
    {
        /// <summary>
        /// _channel is the same object as _proxy, seen as ICommunicationObject for state checks and
        /// closing. _factory is torn down separately in serviceClose.
        /// </summary>
        private ICommunicationObject _channel;
        private ChannelFactory<IAgentService> _factory;
        private IAgentService _proxy;

        public AgentProxy()
        {
        }

        private void serviceOpen(string server)
        {
            if (_channel != null)
            {
                serviceClose();
            }
            int port = Convert.ToInt32(ConfigurationManager.AppSettings["agentTCPPort"]);
            NetTcpBinding tcp = new NetTcpBinding("AgentBinding");
            EndpointAddress addr = new EndpointAddress("net.tcp://" + server + ":" + port + "/AgentService");
            _factory = new ChannelFactory<IAgentService>(tcp, addr);
            // Right after creation the channel gets a 20-minute OperationTimeout, so each call on
            // it may run that long before timing out.
            _proxy = _factory.CreateChannel();
            ((IContextChannel)_proxy).OperationTimeout = new TimeSpan(0, 20, 0);
            _channel = _proxy as ICommunicationObject;
        }

        private void serviceClose()
        {
            // An opened channel is closed and a faulted one, which cannot be closed, is aborted. The
            // factory goes with it, because the next call makes a new one.
            if (_channel != null && (_channel.State == CommunicationState.Opened))
            {
                _channel.Close();
            }
            else if (_channel != null && _channel.State == CommunicationState.Faulted)
            {
                _channel.Abort();
            }
            if (_factory != null)
            {
                // Abort is used on the factory because it returns at once and does not throw, even
                // if the factory is faulted.
                _factory.Abort();
            }
        }

        #region Proxy Methods

        /// <summary>
        /// The channel is opened, used for one call and then closed. The finally block closes it
        /// whether the call returns or throws, and it runs after the exception has been logged and
        /// rethrown.
        /// </summary>
        public AuditResponse RunAudit(AuditRequest request)
        {
            try
            {
                serviceOpen(request.DestinationServer);
                return _proxy.RunAudit(request);
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                throw;
            }
            finally
            {
                serviceClose();
            }
        }

        public DeploymentResponse UploadFile(FileTransferRequest request)
        {
            DeploymentResponse res;
            try
            {
                serviceOpen(request.DestinationServer);
                res = _proxy.UploadFile(request);
                // On success serviceClose runs here and again in finally. The second run finds the
                // channel already Closed, skips both state branches and only aborts the factory.
                serviceClose();
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                throw;
            }
            finally
            {
                serviceClose();
            }
            return res;
        }

        public DeploymentResponse RunCommand(CommandRequest request)
        {
            DeploymentResponse res;
            try
            {
                serviceOpen(request.DestinationServer);
                res = _proxy.RunCommand(request);
                serviceClose();
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                throw;
            }
            finally
            {
                serviceClose();
            }
            return res;
        }

        /// <summary>
        /// The request object itself is first filled in as the failure result: IsRunning false,
        /// ErrorCode 1 and a not-running message. It is returned unchanged if the TestConnection
        /// probe fails. Only when the probe succeeds is the real status call made, and its reply
        /// replaces the object.
        /// </summary>
        public AgentStatusDTO GetAgentStatus(AgentStatusDTO request)
        {
            AgentStatusDTO res = request;
            res.IsRunning = false;
            res.ErrorCode = 1;
            res.Message = "The Agent Service does not appear to be running on " + request.DestinationServer + ".";
            // agentRunning opens and closes its own channel, so the probe and the status call use
            // two separate connections.
            res.IsRunning = agentRunning(res.DestinationServer);
            try
            {
                if (res.IsRunning)
                {
                    serviceOpen(request.DestinationServer);
                    res = _proxy.GetAgentStatus(request);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                throw;
            }
            finally
            {
                serviceClose();
            }
            return res;
        }

        public AgentStatusDTO ActivateAgent(AgentStatusDTO request)
        {
            AgentStatusDTO res = request;
            try
            {
                serviceOpen(request.DestinationServer);               
                res = _proxy.ActivateAgent(request);
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                throw;
            }
            finally
            {
                serviceClose();
            }
            return res;
        }

        /// <summary>
        /// Returns false instead of throwing when the channel cannot be opened or TestConnection
        /// fails, for example when nothing answers at the address. The error is still logged.
        /// </summary>
        private bool agentRunning(string destinationServer)
        {
            bool res = true;
            try
            {                
                serviceOpen(destinationServer);
                _proxy.TestConnection();
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                res = false;
            }
            finally
            {
                serviceClose();
            }
            return res;
        }

        /// <summary>
        /// Uses the same open, call, close pattern. The result is whatever the agent returns. On
        /// failure the exception is logged, the channel is closed in finally, and the exception
        /// then leaves the method.
        /// </summary>
        public BrowseResponse GetDrives(BrowseRequest request)
        {
            BrowseResponse res = null;
            try
            {
                serviceOpen(request.DestinationServer);
                res = _proxy.GetDrives(request);
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                throw;
            }
            finally
            {
                serviceClose();
            }
            return res;
        }

        public BrowseResponse GetSubdirectories(BrowseRequest request)
        {
            BrowseResponse res = null;
            try
            {
                serviceOpen(request.DestinationServer);
                res = _proxy.GetSubdirectories(request);
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                throw;
            }
            finally
            {
                serviceClose();
            }
            return res;
        }

        public BrowseResponse GetFiles(BrowseRequest request)
        {
            BrowseResponse res = null;
            try
            {
                serviceOpen(request.DestinationServer);
                res = _proxy.GetFiles(request);
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                throw;
            }
            finally
            {
                serviceClose();
            }
            return res;
        }

        #endregion

        #region IDisposable Members

        /// <summary>
        /// Dispose only tears down a channel left open. Each operation already closes its own, so
        /// after a normal call this just aborts the factory again.
        /// </summary>
        public void Dispose()
        {
            serviceClose();
        }

        #endregion
    }
}
