/*
 * Asks an agent to audit one path, and every request built in code starts enabled with a fresh
 * GUID string as its ID.
 */
using System;
using System.Runtime.Serialization;

namespace DS.Contracts.DataContracts.Audit
{
    [DataContract]
    public class AuditRequest : BaseDTO
    {
        [DataMember]
        public string Path { get; set; }

        public AuditRequest()
        {
            Enabled = true;
            if (string.IsNullOrEmpty(ID))
            {
                ID = Guid.NewGuid().ToString();
            }
        }
    }
}
