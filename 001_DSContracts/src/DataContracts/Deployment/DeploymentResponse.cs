/*
 * Reply to the upload and command operations, adding nothing beyond BaseDTO's ID, status and
 * message.
 */
using System.Runtime.Serialization;

namespace DS.Contracts.DataContracts.Deployment
{
    [DataContract]
    public class DeploymentResponse : BaseDTO
    {
        public DeploymentResponse()
        {
        }
    }
}
