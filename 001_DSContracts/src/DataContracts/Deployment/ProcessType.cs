/*
 * Tells which kind of deployment step a BaseDeploymentRequest is: a command or a file transfer.
 */
using System.Runtime.Serialization;

namespace DS.Contracts.DataContracts.Deployment
{
     [DataContract]
    public enum ProcessType
    {
        [EnumMember]
        Command = 0,
        [EnumMember]
        FileTransfer = 1
    }
}
