/*
 * Declares the WCF operations an agent exposes: auditing a path, testing the connection, uploading
 * a file and running a command as deployment steps, reading and activating agent status, and
 * browsing drives, folders and files. Each operation lists FaultException as its fault contract,
 * so errors reach clients as faults.
 */
using System.ServiceModel;
using DS.Contracts.DataContracts;
using DS.Contracts.DataContracts.Audit;
using DS.Contracts.DataContracts.Deployment;
using System.ServiceModel.Description;
using DS.Contracts.DataContracts.Browse;

namespace DS.Contracts
{
    [ServiceContract]
    public interface IAgentService
    {
        #region Audit methods

        [FaultContract(typeof(FaultException))]
        [OperationContract]
        AuditResponse RunAudit(AuditRequest request);

        #endregion

        #region Deployment methods

        [FaultContract(typeof(FaultException))]
        [OperationContract]
        string TestConnection();

        /// <summary>
        /// The file travels inside the request as a byte array, so the whole file must fit in one
        /// message.
        /// </summary>
        [FaultContract(typeof(FaultException))]
        [OperationContract]
        DeploymentResponse UploadFile(FileTransferRequest request);

        [FaultContract(typeof(FaultException))]
        [OperationContract]
        DeploymentResponse RunCommand(CommandRequest request);

        #endregion

        #region Agent methods

        /// <summary>
        /// Both agent operations take and return AgentStatusDTO, so the reply reports problems
        /// through its ErrorCode and Message instead of a separate response type.
        /// </summary>
        [FaultContract(typeof(FaultException))]
        [OperationContract]
        AgentStatusDTO GetAgentStatus(AgentStatusDTO request);

        [FaultContract(typeof(FaultException))]
        [OperationContract]
        AgentStatusDTO ActivateAgent(AgentStatusDTO request);

        #endregion

        #region Browse methods

        [FaultContract(typeof(FaultException))]
        [OperationContract]
        BrowseResponse GetDrives(BrowseRequest request);

        [FaultContract(typeof(FaultException))]
        [OperationContract]
        BrowseResponse GetSubdirectories(BrowseRequest request);

        [FaultContract(typeof(FaultException))]
        [OperationContract]
        BrowseResponse GetFiles(BrowseRequest request);
        #endregion
    }
}
