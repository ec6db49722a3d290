/*
 * A deployment step that sends a file's bytes, source path and target directory to an agent, with
 * Type preset to FileTransfer.
 */
using System;
using System.Runtime.Serialization;

namespace DS.Contracts.DataContracts.Deployment
{
    [DataContract]
    public class FileTransferRequest : BaseDeploymentRequest
    {
        [DataMember]
        public string SourcePath { get; set; }
        [DataMember]
        public string DestinationDirectory { get; set; }
        /// <summary>
        /// Holds the whole file content in memory and inside the message.
        /// </summary>
        [DataMember]
        public Byte[] FileByte { get; set; }

        public FileTransferRequest()
        {
            this.Type = ProcessType.FileTransfer;
        }
    }
}
