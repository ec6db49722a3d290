/*
 * Holds the fields shared by the audit, browse and deployment requests and responses: an ID,
 * target server, enabled flag, processing status, message and a maximum agent runtime.
 */
using System.Runtime.Serialization;

namespace DS.Contracts.DataContracts
{
     [DataContract]
    public abstract class BaseDTO
    {
         [DataMember]
         public string ID { get; set; }
         [DataMember]
         public string DestinationServer { get; set; }
         [DataMember]
         public bool Enabled { get; set; }
         [DataMember]
         public ProcessingStatus Status { get; set; }
         [DataMember]
         public string Message { get; set; }
        [DataMember]
        public int MaxAgentRuntime { get; set; }

    }
}
