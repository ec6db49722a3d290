/*
 * Holds a browse result, with child folders as Folder records and files as plain strings; the
 * constructor creates both lists empty, so callers can add to them without checking for null.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace DS.Contracts.DataContracts.Browse
{
    [DataContract]
    public class BrowseResponse : BaseDTO
    {
        [DataMember]
        public List<Folder> Folders { get; set; }
        [DataMember]
        public List<string> Files { get; set; }

        public BrowseResponse()
        {
            Folders = new List<Folder>();
            Files = new List<string>();
        }
    }

    /// <summary>
    /// One folder entry, with its path, display name and the SelectIndex and ImageIndex values.
    /// </summary>
    [DataContract]
    public class Folder
    {
        [DataMember]
        public string Path { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public int SelectIndex { get; set; }
        [DataMember]
        public int ImageIndex { get; set; }
    }
}
