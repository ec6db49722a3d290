/*
 * Classifies an AssetDTO as a directory, a file, a wildcard pattern or unknown, and exposes each
 * member to WCF callers.
 */
using System.Runtime.Serialization;

namespace DS.Contracts.DataContracts.Audit
{
     [DataContract]
    public enum AssetType
    {
        [EnumMember]
        Directory = 0,
        [EnumMember]
        File = 1,
        [EnumMember]
        WildCard = 2,
        [EnumMember]
        Unknown = 3
    }
}
