/*
 * Reads and writes deployment and audit profiles as small XML files. The Save methods build the
 * XML text by hand with a StringBuilder, wrap each value in CDATA, and overwrite the file at
 * profile.Path. The Load methods parse the same layouts back with XmlDocument and XPath. A
 * deployment profile holds processes that are either command requests or file transfer requests,
 * chosen by the type element. An audit profile holds entities with a server, a path and an
 * optional id. Load failures propagate: the deployment loader rethrows the original exception,
 * while the audit loader throws a generic "Invalid file format." exception instead.
 */
using System;
using System.IO;
using DS.Contracts;
using DS.Contracts.DataContracts;
using DS.Contracts.DataContracts.Deployment;
using DS.Contracts.DataContracts.Audit;
using System.Xml;

namespace DS.Console
{
    public sealed class DAL
    {
        #region Constructors        

        /// <summary>
        /// A private constructor means no instances can be made; every member is static.
        /// </summary>
        private DAL()
        {
        }

        #endregion        

        #region Public Methods        

        /// <summary>
        /// Element names here must match the XPath names in LoadDeploymentProfile. Each process is
        /// written as destinationServer, name, enabled, id, step and type, followed by either
        /// script or destinationPath and sourcePath.
        /// </summary>
        public static void SaveDeploymentProfile(DeploymentProfile profile)
        {            
            System.Text.StringBuilder builder = new System.Text.StringBuilder();            
            builder.AppendLine("<profile>");
            builder.AppendLine("    <name><![CDATA[" + profile.Name + "]]></name>");
            builder.AppendLine("    <reportPath><![CDATA[" + profile.ReportPath + "]]></reportPath>");
            builder.AppendLine("    <processes>");
            foreach (BaseDeploymentRequest req in profile.Processes)
            {
                builder.AppendLine("      <process>");
                builder.AppendLine("        <destinationServer><![CDATA[" + req.DestinationServer + "]]></destinationServer>");
                builder.AppendLine("        <name><![CDATA[" + req.Name + "]]></name>");
                // The bool is written through string concatenation as "True" or "False", which
                // Convert.ToBoolean reads back on load.
                builder.AppendLine("        <enabled><![CDATA[" + req.Enabled + "]]></enabled>");
                builder.AppendLine("        <id><![CDATA[" + req.ID + "]]></id>");                
                // Step is written as a decimal number and read back with Convert.ToInt32.
                builder.AppendLine("        <step><![CDATA[" + req.Step + "]]></step>");
                // The enum name is written, for example "Command". Load parses it
                // case-insensitively with Enum.Parse.
                builder.AppendLine("        <type><![CDATA[" + req.Type.ToString() + "]]></type>");
                // Every type other than Command is cast to FileTransferRequest. Load makes the same
                // split.
                if (req.Type == ProcessType.Command)
                {
                    builder.AppendLine("        <script><![CDATA[" + ((CommandRequest)req).Script + "]]></script>");
                }
                else
                {
                    // The destinationPath element carries DestinationDirectory, and the loader
                    // maps it back to the same property.
                    builder.AppendLine("        <destinationPath><![CDATA[" + ((FileTransferRequest)req).DestinationDirectory + "]]></destinationPath>");
                    builder.AppendLine("        <sourcePath><![CDATA[" + ((FileTransferRequest)req).SourcePath + "]]></sourcePath>");                                        
                }
                builder.AppendLine("       </process>");
            }
            builder.AppendLine("    </processes>");
            builder.AppendLine("</profile>");            
            // The false argument means an existing file is overwritten, not appended to; a missing
            // file is created.
            using (StreamWriter stream = new StreamWriter(profile.Path, false))
            {
                stream.Write(builder.ToString());
            }
        }

        public static DeploymentProfile LoadDeploymentProfile(string path)
        {
            DeploymentProfile profile = new DeploymentProfile();
            profile.Path = path;
            try
            {
                XmlDocument doc = new XmlDocument();                
                // A null XmlResolver stops the document from fetching external DTDs or entities
                // while it loads.
                doc.XmlResolver = null;
                doc.Load(path);
                XmlElement root = doc.DocumentElement;
                // The name element is required. If /profile/name is absent, SelectSingleNode
                // returns null, reading InnerText throws, and the whole load fails.
                profile.Name = root.SelectSingleNode("/profile/name").InnerText;
                // reportPath is optional. The empty catch leaves ReportPath at its default when
                // the element is missing.
                try
                {
                    profile.ReportPath = root.SelectSingleNode("/profile/reportPath").InnerText;
                }
                catch
                {
                }
                // The XPath is absolute, so it searches from the document root even though it is
                // called on root. Every child of each processes element is read as one process.
                XmlNodeList nodes = root.SelectNodes("/profile/processes");
                foreach (XmlNode node in nodes)
                {
                    XmlNodeList childNodes = node.ChildNodes;
                    foreach (XmlNode item in childNodes)
                    {
                        // Child element names are resolved relative to each process node.
                        // Enum.Parse ignores case here, so "command" and "Command" both work. An
                        // unknown type name throws and aborts the load.
                        string type = item.SelectSingleNode("type").InnerText;
                        ProcessType pType = (ProcessType)Enum.Parse(typeof(ProcessType), type, true);
                        // As in SaveDeploymentProfile, any type other than Command becomes a
                        // FileTransferRequest.
                        if (pType == ProcessType.Command)
                        {
                            CommandRequest req = new CommandRequest();
                            req.Type = pType;
                            req.DestinationServer = item.SelectSingleNode("destinationServer").InnerText;
                            // enabled must be text Convert.ToBoolean accepts, such as "True" or
                            // "false", and step must parse as an int. Anything else throws a
                            // FormatException.
                            req.Enabled = Convert.ToBoolean(item.SelectSingleNode("enabled").InnerText);
                            req.ID = item.SelectSingleNode("id").InnerText;
                            req.Name = item.SelectSingleNode("name").InnerText;
                            req.Step = Convert.ToInt32(item.SelectSingleNode("step").InnerText);
                            req.Script = item.SelectSingleNode("script").InnerText;
                            profile.Processes.Add(req);
                        }
                        else
                        {
                            FileTransferRequest req = new FileTransferRequest();
                            req.Type = pType;
                            req.DestinationServer = item.SelectSingleNode("destinationServer").InnerText;
                            req.Enabled = Convert.ToBoolean(item.SelectSingleNode("enabled").InnerText);
                            req.ID = item.SelectSingleNode("id").InnerText;
                            req.Name = item.SelectSingleNode("name").InnerText;
                            req.Step = Convert.ToInt32(item.SelectSingleNode("step").InnerText);
                            req.DestinationDirectory = item.SelectSingleNode("destinationPath").InnerText;
                            req.SourcePath = item.SelectSingleNode("sourcePath").InnerText;
                            profile.Processes.Add(req);
                        }
                    }
                }

            }
            catch
            {
                profile = new DeploymentProfile();
                // throw; passes the original exception, such as a FormatException from a bad
                // enabled value, to the caller unchanged.
                throw;                
            }
            return profile;
        }

        /// <summary>
        /// Mirrors LoadDeploymentProfile for the entities and entity layout written by
        /// SaveAuditProfile.
        /// </summary>
        public static AuditProfile LoadAuditProfile(string path)
        {
            AuditProfile profile = new AuditProfile();
            profile.Path = path;
            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(path);
                XmlElement root = doc.DocumentElement;
                profile.Name = root.SelectSingleNode("/profile/name").InnerText;
                try
                {
                    profile.ReportPath = root.SelectSingleNode("/profile/reportPath").InnerText;
                }
                catch
                {
                }
                XmlNodeList nodes = root.SelectNodes("/profile/entities");
                foreach (XmlNode node in nodes)
                {
                    XmlNodeList childNodes = node.ChildNodes;
                    foreach (XmlNode item in childNodes)
                    {
                        // server and path are required for each entity. Every new request starts
                        // in Waiting status.
                        AuditRequest req = new AuditRequest { DestinationServer = item.SelectSingleNode("server").InnerText, Path = item.SelectSingleNode("path").InnerText, Status = ProcessingStatus.Waiting };                        
                        try
                        {
                            // A missing id element makes InnerText throw, and a fresh GUID is
                            // assigned instead, so entities without an id still get a unique ID.
                            req.ID = item.SelectSingleNode("id").InnerText;
                        }
                        catch
                        {
                            req.ID = Guid.NewGuid().ToString();
                        }
                        profile.AuditRequests.Add(req);
                    }
                }

            }
            catch
            {
                profile = new AuditProfile();
                // Any failure, including a missing server or path, surfaces as this single generic
                // exception, and the original cause is not attached to it.
                throw new Exception("Invalid file format.");
            }            
            return profile;
        }

        /// <summary>
        /// Exact, case-sensitive match. Any other text, including null, maps to Unknown.
        /// </summary>
        private static AssetType getAssetType(string assetType)
        {            
            if (assetType == "File")
            {
                return AssetType.File;
            }
            if (assetType == "Directory")
            {
                return AssetType.Directory;
            }
            return AssetType.Unknown;
        }

        /// <summary>
        /// Writes id, server and path for each entity. Status is not stored; the loader sets it
        /// back to Waiting.
        /// </summary>
        public static void SaveAuditProfile(AuditProfile profile)
        {
            System.Text.StringBuilder builder = new System.Text.StringBuilder();
            builder.AppendLine("<profile>");
            builder.AppendLine("    <name><![CDATA[" + profile.Name + "]]></name>");
            builder.AppendLine("    <reportPath><![CDATA[" + profile.ReportPath + "]]></reportPath>");
            builder.AppendLine("    <entities>");
            foreach (AuditRequest req in profile.AuditRequests)
            {
                builder.AppendLine("      <entity>");
                builder.AppendLine("        <id><![CDATA[" + req.ID + "]]></id>");
                builder.AppendLine("        <server><![CDATA[" + req.DestinationServer + "]]></server>");
                builder.AppendLine("        <path><![CDATA[" + req.Path + "]]></path>");                
                builder.AppendLine("      </entity>");
            }
            builder.AppendLine("    </entities>");
            builder.AppendLine("</profile>");
            using (StreamWriter stream = new StreamWriter(profile.Path, false))
            {
                stream.Write(builder.ToString());
            }
        }

        #endregion        
    }
}
