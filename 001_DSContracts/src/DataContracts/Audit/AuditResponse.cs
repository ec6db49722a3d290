/*
 * Returns the assets an audit found, along with the ID, status and message fields it inherits from
 * BaseDTO.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DS.Contracts.DataContracts.Audit
{
    [DataContract]
    public class AuditResponse : BaseDTO
    {

        [DataMember]
        public List<AssetDTO> Assets { get; set; }

        /// <summary>
        /// A response built in code starts with an empty asset list rather than null.
        /// </summary>
        public AuditResponse()
        {
            if (Assets == null)
                Assets = new List<AssetDTO>();
        }
    }
}
