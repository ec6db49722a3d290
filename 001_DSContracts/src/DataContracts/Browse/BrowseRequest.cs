/*
 * Carries the path that an agent's browse operation should list, along with the shared BaseDTO
 * fields.
 */
using System.Runtime.Serialization;

namespace DS.Contracts.DataContracts.Browse
{
    [DataContract]
    public class BrowseRequest : BaseDTO
    {
        [DataMember]
        public string Path { get; set; }
    }
}
