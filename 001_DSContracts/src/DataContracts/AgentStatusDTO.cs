/*
 * Carries an agent's machine ID, version, target server, activation and running state, plus an
 * error code and message, as a WCF data contract that the agent status and activation operations
 * both take and return.
 */
using System;
using System.Runtime.Serialization;

namespace DS.Contracts.DataContracts
{
    [DataContract]
    public class AgentStatusDTO
    {
        [DataMember]
        public string MachineID { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public string DestinationServer { get; set; }
        [DataMember]
        public bool IsActivated { get; set; }
        [DataMember]
        public bool IsRunning { get; set; }
        [DataMember]
        public string ActivationCode { get; set; }
        [DataMember]
        public int ErrorCode { get; set; }
        [DataMember]
        public string Message { get; set; }

        /// <summary>
        /// These defaults apply only to objects built in code, because the data contract serializer
        /// does not run constructors when it deserializes.
        /// </summary>
        public AgentStatusDTO()
        {
            Message = "";
            ErrorCode = 0;
            IsActivated = false;
        }
    }
}
