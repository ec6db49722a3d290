/*
 * A deployment step that carries a script, with the constructor setting Type to Command so that
 * callers need not set it.
 */
using System;
using System.Runtime.Serialization;

namespace DS.Contracts.DataContracts.Deployment
{
    [DataContract]
    public class CommandRequest : BaseDeploymentRequest
    {
        [DataMember]
        public string Script { get; set; }

        public CommandRequest()
        {
            this.Type = ProcessType.Command;
        }
    }
}
