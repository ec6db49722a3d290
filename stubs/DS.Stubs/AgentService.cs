// Stand-in for the agent service that runs on each target machine (not in this repository). It
// serves IAgentService over net.tcp on this machine and does each job here for real: it audits,
// unpacks, runs commands and lists folders on this machine.
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.ServiceModel;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using DS.Contracts;
using DS.Contracts.DataContracts;
using DS.Contracts.DataContracts.Audit;
using DS.Contracts.DataContracts.Browse;
using DS.Contracts.DataContracts.Deployment;

namespace DS.Stubs
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class AgentService : IAgentService
    {
        // The Explorer's image list: 1 Drive, 2 ClosedFolder, 3 OpenFolder.
        private const int Drive = 1, ClosedFolder = 2, OpenFolder = 3;
        private bool _activated;
        private string _activationCode;

        /// <summary>
        /// Opens the service at net.tcp://localhost:agentTCPPort/AgentService with the AgentBinding
        /// of the config.
        /// </summary>
        public static ServiceHost Open()
        {
            int port = Convert.ToInt32(ConfigurationManager.AppSettings["agentTCPPort"]);
            ServiceHost host = new ServiceHost(new AgentService());
            host.AddServiceEndpoint(typeof(IAgentService), new NetTcpBinding("AgentBinding"), "net.tcp://localhost:" + port + "/AgentService");
            host.Open();
            return host;
        }

        public string TestConnection()
        {
            return "OK";
        }

        public AgentStatusDTO GetAgentStatus(AgentStatusDTO request)
        {
            return new AgentStatusDTO
            {
                DestinationServer = request.DestinationServer,
                MachineID = Environment.MachineName,
                Version = typeof(AgentService).Assembly.GetName().Version.ToString(),
                IsRunning = true,
                IsActivated = _activated,
                ActivationCode = _activationCode
            };
        }

        /// <summary>
        /// The console asks this only after the licence service has approved the code.
        /// </summary>
        public AgentStatusDTO ActivateAgent(AgentStatusDTO request)
        {
            _activationCode = request.ActivationCode;
            _activated = true;
            return GetAgentStatus(request);
        }

        public AuditResponse RunAudit(AuditRequest request)
        {
            AuditResponse response = reply(new AuditResponse(), request);
            string path = local(request.Path);
            string[] files = new string[0];
            AssetType type = AssetType.Unknown;
            if (Directory.Exists(path))
            {
                type = AssetType.Directory;
                files = Directory.GetFiles(path);
            }
            else if (File.Exists(path))
            {
                type = AssetType.File;
                files = new string[] { path };
            }
            else if (path.IndexOfAny("*?".ToCharArray()) >= 0 && Directory.Exists(Path.GetDirectoryName(path)))
            {
                type = AssetType.WildCard;
                files = Directory.GetFiles(Path.GetDirectoryName(path), Path.GetFileName(path));
            }
            if (type != AssetType.Directory && files.Length == 0)
            {
                response.Status = ProcessingStatus.Failed;
                response.Message = "No file or directory was found at " + request.Path + ".";
            }
            foreach (string file in files)
            {
                FileInfo info = new FileInfo(file);
                response.Assets.Add(new AssetDTO
                {
                    Server = Environment.MachineName,
                    Path = file,
                    Directory = info.DirectoryName,
                    FileName = info.Name,
                    Size = info.Length.ToString(),
                    Modified = info.LastWriteTime,
                    Version = FileVersionInfo.GetVersionInfo(file).FileVersion,
                    AssetType = type
                });
            }
            return response;
        }

        /// <summary>
        /// Unpacks the zipped bytes into the destination directory, creating it.
        /// </summary>
        public DeploymentResponse UploadFile(FileTransferRequest request)
        {
            DeploymentResponse response = reply(new DeploymentResponse(), request);
            string zip = Path.GetTempFileName();
            try
            {
                File.WriteAllBytes(zip, request.FileByte);
                string destination = local(request.DestinationDirectory);
                Directory.CreateDirectory(destination);
                Zipper.UnZipFiles(zip, destination, "");
            }
            catch (Exception ex)
            {
                response.Status = ProcessingStatus.Failed;
                response.Message = ex.Message;
            }
            finally
            {
                File.Delete(zip);
            }
            return response;
        }

        /// <summary>
        /// Runs the script through this machine's shell and waits for it.
        /// </summary>
        public DeploymentResponse RunCommand(CommandRequest request)
        {
            DeploymentResponse response = reply(new DeploymentResponse(), request);
            bool windows = Path.DirectorySeparatorChar == '\\';
            string script = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + (windows ? ".cmd" : ".sh"));
            try
            {
                File.WriteAllText(script, request.Script);
                ProcessStartInfo start = new ProcessStartInfo(windows ? "cmd.exe" : "/bin/sh", (windows ? "/c " : "") + "\"" + script + "\"");
                start.UseShellExecute = false;
                start.RedirectStandardOutput = true;
                start.RedirectStandardError = true;
                using (Process process = Process.Start(start))
                {
                    Task<string> error = process.StandardError.ReadToEndAsync();
                    string output = process.StandardOutput.ReadToEnd() + error.Result;
                    process.WaitForExit();
                    if (process.ExitCode != 0)
                    {
                        response.Status = ProcessingStatus.Failed;
                        response.Message = "Exit code " + process.ExitCode + ": " + output.Trim();
                    }
                }
            }
            catch (Exception ex)
            {
                response.Status = ProcessingStatus.Failed;
                response.Message = ex.Message;
            }
            finally
            {
                File.Delete(script);
            }
            return response;
        }

        public BrowseResponse GetDrives(BrowseRequest request)
        {
            BrowseResponse response = reply(new BrowseResponse(), request);
            // A Unix machine has one root; its other mount points are folders under it.
            string[] drives = Path.DirectorySeparatorChar == '/' ? new string[] { "/" } : Directory.GetLogicalDrives();
            foreach (string drive in drives)
            {
                response.Folders.Add(new Folder { Path = drive, Name = drive, ImageIndex = Drive, SelectIndex = Drive });
            }
            return response;
        }

        public BrowseResponse GetSubdirectories(BrowseRequest request)
        {
            return browse(request, true);
        }

        public BrowseResponse GetFiles(BrowseRequest request)
        {
            return browse(request, false);
        }

        private static BrowseResponse browse(BrowseRequest request, bool withFolders)
        {
            BrowseResponse response = reply(new BrowseResponse(), request);
            try
            {
                DirectoryInfo directory = new DirectoryInfo(local(request.Path));
                foreach (FileInfo file in directory.GetFiles().OrderBy(f => f.Name))
                {
                    response.Files.Add(file.Name);
                }
                foreach (DirectoryInfo folder in withFolders ? directory.GetDirectories().OrderBy(f => f.Name) : Enumerable.Empty<DirectoryInfo>())
                {
                    response.Folders.Add(new Folder { Path = folder.FullName, Name = folder.Name, ImageIndex = ClosedFolder, SelectIndex = OpenFolder });
                }
            }
            catch (Exception ex)
            {
                response.Status = ProcessingStatus.Failed;
                response.Message = "Error: " + ex.Message;
            }
            return response;
        }

        /// <summary>
        /// Echoes the request's ID and server; the status is Complete until a job says otherwise.
        /// </summary>
        private static T reply<T>(T response, BaseDTO request) where T : BaseDTO
        {
            response.ID = request.ID;
            response.DestinationServer = request.DestinationServer;
            response.Enabled = request.Enabled;
            response.Status = ProcessingStatus.Complete;
            response.Message = "";
            return response;
        }

        /// <summary>
        /// The console sends Windows paths; on a Unix machine their backslashes are separators, and
        /// the Explorer's "/\tmp" is /tmp.
        /// </summary>
        private static string local(string path)
        {
            return Path.DirectorySeparatorChar == '/' ? Regex.Replace(path, @"[\\/]+", "/") : path;
        }
    }
}
