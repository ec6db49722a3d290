/*
 * Processing states reported through BaseDTO.Status: stopped, failed, complete, running, disabled
 * or waiting.
 */
using System.Runtime.Serialization;

namespace DS.Contracts.DataContracts
{
    [DataContract]
    public enum ProcessingStatus
    {
        [EnumMember]
        Stopped = 0,
        [EnumMember]
        Failed = 1, 
        [EnumMember]
        Complete = 2,
        [EnumMember]
        Running = 3,
        [EnumMember]
        Disabled = 4,
        [EnumMember]
        Waiting = 5
        
    }
}
