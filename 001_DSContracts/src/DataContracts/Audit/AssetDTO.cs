/*
 * Describes one audited item by server, path, directory, file name, size, modification time,
 * version and asset kind, as a WCF data contract that audit responses return in a list.
 */
using System;
using System.Runtime.Serialization;

namespace DS.Contracts.DataContracts.Audit
{
    [DataContract]
    public class AssetDTO
    {
        [DataMember]
        public string Server { get; set; }
        [DataMember]
        public string Path { get; set; }
        [DataMember]
        public string Directory { get; set; }
        [DataMember]
        public string FileName { get; set; }
        [DataMember]
        public string Size { get; set; }
        [DataMember]
        public DateTime Modified { get; set; }
        [DataMember]
        public string Version { get; set; }
        [DataMember]
        public AssetType AssetType { get; set; }
    }
}
