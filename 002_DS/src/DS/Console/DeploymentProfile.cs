/*
 * Keeps an ordered list of deployment steps, each a command or a file transfer, and edits, stores
 * and runs them. The copy, move, update and delete methods keep Step numbers running from 1 to
 * Count and call InitStatus after each change. Load and Save go through DAL, and each logs and
 * rethrows any failure. RunDeployment resets every status and checks that sources exist and that
 * agents pass ValidateAgents. It then sends the enabled steps in list order through one AgentProxy
 * and stops at the first Failed response. SaveResults writes a text, XML or HTML report of the
 * final statuses, including when a run fails validation or throws.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using DS.Contracts;
using DS.Contracts.DataContracts;
using DS.Contracts.DataContracts.Audit;
using DS.Contracts.DataContracts.Deployment;

namespace DS.Console
{
    /// <summary>
    /// A named profile whose Processes list is the deployment plan, with list order meant to match
    /// each request's Step value.
    /// </summary>
    public class DeploymentProfile : BaseProfile
    {
        #region properties

        public bool IsDirty { get; set; }
        /// <summary>
        /// Written into every report as its "File" entry.
        /// </summary>
        public string Path { get; set; }
        /// <summary>
        /// Written into every report as its "Name" entry.
        /// </summary>
        public string Name { get; set; }
        
        public List<DeploymentResponse> DeploymentResults { get; set; }
        /// <summary>
        /// The steps in run order. Command entries must be CommandRequest objects and file-transfer
        /// entries FileTransferRequest objects, because the methods below cast on Type.
        /// </summary>
        public List<BaseDeploymentRequest> Processes { get; set; }
        /// <summary>
        /// Its extension picks the report format in SaveResults. A null or empty path means no
        /// report is written.
        /// </summary>
        public string ReportPath { get; set; }

        #endregion

        #region constructor

        /// <summary>
        /// Both lists start empty, so Find, Add and Count work on a new profile without null
        /// checks.
        /// </summary>
        public DeploymentProfile()
        {
            this.Processes = new List<BaseDeploymentRequest>();
            this.DeploymentResults = new List<DeploymentResponse>();
        }

        #endregion

        #region methods

        /// <summary>
        /// Appends a duplicate of an existing step at the end of the list. For example, copying
        /// step 2 of 3 adds step 4 with the same name, server and script or paths but a new ID.
        /// </summary>
        public void CopyProcess(string processID)
        {
            // An unknown ID falls back to Command here. The lookup below then returns a fresh blank
            // request, so a blank command step is appended.
            ProcessType type = this.GetProcessType(processID);

            if (type == ProcessType.Command)
            {
                CommandRequest process = this.GetCommandProcess(processID);
                // Because the new GUID matches no existing command step, the update call appends
                // the copy instead of overwriting the source step.
                this.UpdateCommandProcess(new CommandRequest()
                {
                    Step = this.Processes.Count + 1,
                    ID = Guid.NewGuid().ToString(),
                    DestinationServer = process.DestinationServer,
                    Enabled = process.Enabled,
                    MaxAgentRuntime = process.MaxAgentRuntime,
                    Message = process.Message,
                    Name = process.Name,
                    Script = process.Script,
                    Status = process.Status,
                    Type = process.Type
                });

            }
            else
            {
                FileTransferRequest process = this.GetFileTransferProcess(processID);
                this.UpdateFileTransferProcess(new FileTransferRequest()
                {
                    Step = this.Processes.Count + 1,
                    ID = Guid.NewGuid().ToString(),
                    DestinationDirectory = process.DestinationDirectory,
                    DestinationServer = process.DestinationServer,
                    Enabled = process.Enabled,
                    MaxAgentRuntime = process.MaxAgentRuntime,
                    Message = process.Message,
                    Name = process.Name,
                    Status = process.Status,
                    Type = process.Type,
                    SourcePath = process.SourcePath
                });
            }

            // Every public method that changes the list ends with this call, after the steps are
            // in their final order.
            this.InitStatus(this.Processes);
        }

        /// <summary>
        /// Swaps a step with its neighbour by exchanging Step numbers, then re-sorts. For example,
        /// moving step 3 Up gives newStep 2: the step at 2 becomes 3, the moved step becomes 2, and
        /// Sort puts them in that order.
        /// </summary>
        public void MoveProcess(string processID, Direction direction)
        {
            int newStep;
            int currentStep = this.Processes.Find(p => p.ID == processID).Step; 
            newStep = currentStep;

            if (direction == Direction.Down)
            {
                // This bottom check compares against Count, so it relies on Steps being numbered 1
                // to Count.
                if (currentStep == this.Processes.Count)
                    return; // item is already at the bottom

                newStep++;
            }

            if (direction == Direction.Up)
            {
                if (currentStep == 1)
                    return; // item is already at the top

                newStep--;
            }

            // The neighbour has to be found by newStep before the moved step takes that number.
            // Reversing these two lines would make the Find match the moved step itself.
            this.Processes.Find(p => p.Step == newStep).Step = currentStep;
            this.Processes.Find(p => p.ID == processID).Step = newStep;
            // List.Sort uses the request type's default comparison to bring the list back into
            // Step order.
            this.Processes.Sort();

            this.InitStatus<BaseDeploymentRequest>(this.Processes);
        }

        /// <summary>
        /// Returns the stored step with this ID, or a blank enabled step numbered Count + 1 if the
        /// ID is unknown. An ID that belongs to a command step makes the cast throw.
        /// </summary>
        public FileTransferRequest GetFileTransferProcess(string processID)
        {
            FileTransferRequest process = (FileTransferRequest)this.Processes.Find(p => p.ID == processID);

            // The blank request is not added to the list. It becomes part of the profile only when
            // it is passed to UpdateFileTransferProcess.
            if (process == null)
                process = new FileTransferRequest() { Enabled = true, Step = (this.Processes.Count + 1) };

            return process;
        }

        /// <summary>
        /// Copies the editable fields onto the file-transfer step with the same ID, or appends the
        /// given object if no such step exists. Status, Message and MaxAgentRuntime are not copied
        /// onto an existing step.
        /// </summary>
        public void UpdateFileTransferProcess(FileTransferRequest process)
        {
            bool isNew = true;
            List<BaseDeploymentRequest> deployments = this.Processes.FindAll(p => p.Type == ProcessType.FileTransfer);
            // The foreach cast holds only because the list was filtered to FileTransfer steps
            // first.
            foreach (FileTransferRequest deployment in deployments)
            {
                if (deployment.ID == process.ID)
                {
                    isNew = false;
                    deployment.DestinationServer = process.DestinationServer;
                    deployment.DestinationDirectory = process.DestinationDirectory;
                    deployment.SourcePath = process.SourcePath;
                    deployment.Enabled = process.Enabled;
                    deployment.Name = process.Name;
                    deployment.Step = process.Step;
                }
            }

            // The caller's own object becomes the list entry, so later changes to it also change
            // the profile.
            if (isNew)
                this.Processes.Add(process);

            this.InitStatus(this.Processes);
        }

        /// <summary>
        /// Returns the stored command step with this ID, or a blank enabled one numbered Count + 1
        /// that is not added. A file-transfer ID makes the cast throw.
        /// </summary>
        public CommandRequest GetCommandProcess(string processID)
        {
            CommandRequest process = (CommandRequest)this.Processes.Find(p => p.ID == processID);

            if (process == null)
                process = new CommandRequest() { Enabled = true, Step = (this.Processes.Count + 1) };

            return process;
        }

        /// <summary>
        /// Copies the server, enabled flag, name, step and script onto the command step with the
        /// same ID, or appends the given object as a new step.
        /// </summary>
        public void UpdateCommandProcess(CommandRequest process)
        {
            bool isNew = true;
            List<BaseDeploymentRequest> deployments = this.Processes.FindAll(p => p.Type == ProcessType.Command);
            foreach (CommandRequest deployment in deployments)
            {
                if (deployment.ID == process.ID)
                {
                    isNew = false;
                    deployment.DestinationServer = process.DestinationServer;
                    
                    deployment.Enabled = process.Enabled;
                    deployment.Name = process.Name;
                    deployment.Step = process.Step;
                    deployment.Script = process.Script;
                }
            }

            if (isNew)
                this.Processes.Add(process);

            this.InitStatus(this.Processes);
        }

        /// <summary>
        /// Reports the type of the step with this ID. An unknown ID gives Command.
        /// </summary>
        public ProcessType GetProcessType(string processID)
        {
            BaseDeploymentRequest process = this.Processes.Find(p => p.ID == processID);

            ProcessType type = ProcessType.Command;
            if (process != null)
                type = process.Type;

            return type;
        }

        /// <summary>
        /// Loads a profile through DAL and sorts its steps so that list order follows Step. On any
        /// failure, including a null profile from DAL, the message is logged and the same exception
        /// is rethrown.
        /// </summary>
        public static DeploymentProfile Load(string path)
        {
            DeploymentProfile profile = null;
            
            try
            {
                profile = DAL.LoadDeploymentProfile(path);
                profile.Processes.Sort();
            }
            catch(Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                throw;
            }

            return profile;
        }

        /// <summary>
        /// Saves through DAL. Failures are logged and rethrown, so a caller cannot take a failed
        /// save for a successful one.
        /// </summary>
        public void Save()
        {
            try
            {
                DAL.SaveDeploymentProfile(this);
            }
            catch(Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// Checks every enabled file-transfer step and marks each one whose source exists as
        /// neither a file nor a directory as Failed. Every missing source is reported, not only the
        /// first, and FailProcesses runs once at the end if any was missing.
        /// </summary>
        private bool validateSource()
        {
            bool valid = true;

            List<BaseDeploymentRequest> processes = this.Processes.FindAll(p => p.Type == ProcessType.FileTransfer);
            foreach (FileTransferRequest process in processes)
            {
                if (process.Enabled)
                {
                    if (!File.Exists(process.SourcePath) && !Directory.Exists(process.SourcePath))
                    {
                        base.UpdateStatus(this.Processes, process.ID, ProcessingStatus.Failed, "The source file/direcory could not be found: " + process.SourcePath);
                        valid = false;
                    }
                }
            }

            if (!valid)
                this.FailProcesses(Processes);

            return valid;
        }

        /// <summary>
        /// Returns true only if no enabled step came back Failed. A failed check returns false
        /// before any agent call, and an exception is rethrown after the report is written.
        /// </summary>
        public bool RunDeployment()
        {
            bool success = true;

            // Every step is reset to Waiting before checking, so status and messages from an
            // earlier run do not reach the report.
            this.InitStatus<BaseDeploymentRequest>(this.Processes, ProcessingStatus.Waiting);
            if (!validateSource())
            {
                this.SaveResults();
                return false;
            }

            // Agents are checked only after every source path exists. Either failed check writes
            // the report and leaves without contacting any agent.
            if (!this.ValidateAgents(this.Processes))
            {
                this.SaveResults();
                return false;
            }

            // One proxy is shared by every step of this run.
            AgentProxy agent = new AgentProxy();

            try
            {
                // Steps run in list order, which Load and the edit methods keep in Step order.
                foreach (BaseDeploymentRequest process in this.Processes)
                {
                    // The first step that returns Failed stops the run. The remaining steps keep
                    // the state FailProcesses gave them.
                    if (!success)
                        break;

                    switch (process.Type)
                    {
                        case ProcessType.Command:

                            CommandRequest request = (CommandRequest)process;
                            // Disabled steps are skipped and keep the Waiting status set at the
                            // start of the run.
                            if (request.Enabled)
                            {
                                this.UpdateStatus(this.Processes, process.ID, ProcessingStatus.Running, "");
                                // The profile-wide MaxAgentRunTime replaces any value stored on
                                // the step.
                                request.MaxAgentRuntime = this.MaxAgentRunTime;
                                DeploymentResponse processResponse = agent.RunCommand(request);

                                // The status is written to the step whose ID the response returns,
                                // not to the loop variable.
                                this.UpdateStatus(this.Processes, processResponse.ID, processResponse.Status, processResponse.Message);
                                if (processResponse.Status == ProcessingStatus.Failed)
                                {
                                    success = false;
                                    this.FailProcesses(this.Processes);
                                }
                            }

                            break;

                        case ProcessType.FileTransfer:

                            FileTransferRequest fileRequest = (FileTransferRequest)process;
                            if (fileRequest.Enabled)
                            {
                                this.UpdateStatus(this.Processes, process.ID, ProcessingStatus.Running, "");
                                // Builds a temporary zip path from TEMP, adding a backslash only
                                // when one is missing. For example, TEMP "C:\Temp" gives
                                // "C:\Temp\<new guid>.zip".
                                string zipPath = System.Environment.GetEnvironmentVariable("TEMP");
                                if (!zipPath.EndsWith("\\"))
                                    zipPath += "\\";

                                zipPath += Guid.NewGuid() + ".zip";

                                AssetType assetType = this.getAssetType(fileRequest.SourcePath);
                                // A directory is zipped with the recursion flag set. A single file
                                // is zipped from its parent directory with a filter made of its
                                // name followed by "$", without recursion.
                                if (assetType == AssetType.Directory)
                                    Zipper.ZipFiles(fileRequest.SourcePath, zipPath, "", true);
                                else if (assetType == AssetType.File)
                                {
                                    FileInfo file = new FileInfo(fileRequest.SourcePath);
                                    Zipper.ZipFiles(file.DirectoryName, zipPath, file.Name + "$", false);
                                }

                                // The whole zip is read into memory and deleted before the upload,
                                // so only its bytes travel in the request.
                                fileRequest.FileByte = this.getFileBytes(zipPath);
                                File.Delete(zipPath);

                                // process and fileRequest are the same object, so this sets the
                                // runtime on the request being uploaded.
                                process.MaxAgentRuntime = this.MaxAgentRunTime;
                                DeploymentResponse processResponse = agent.UploadFile(fileRequest);

                                this.UpdateStatus(this.Processes, processResponse.ID, processResponse.Status, processResponse.Message);
                                if (processResponse.Status == ProcessingStatus.Failed)
                                {
                                    success = false;
                                    this.FailProcesses(this.Processes);
                                }
                            }
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                success = false;

                // A hostname parse error is replaced by a message pointing at the server names.
                // Any other exception is rethrown unchanged, and in both cases the finally block
                // writes the report first.
                if (ex.Message.Contains("Invalid URI: The hostname could not be parsed."))
                {
                    throw new Exception("One of the Server's defined in the asset request list contains an invalid name or IP.");
                }
                else
                    throw;
            }
            finally
            {
                this.SaveResults();
            }

            return success;
        }

        /// <summary>
        /// Removes the step with this ID, then renumbers the rest 1 to Count. For example, deleting
        /// step 2 from steps 1, 2, 3, 4 leaves 1, 3, 4, which become 1, 2, 3. An unknown ID removes
        /// nothing, but the renumbering still runs.
        /// </summary>
        public void DeleteProcess(string processID)
        {
            //find the process to be deleted
            BaseDeploymentRequest process = this.Processes.Find(p => p.ID == processID);

            //remove it
            this.Processes.Remove(process);
            // Sorting first makes the renumbering follow the old Step order rather than the
            // insertion order.
            this.Processes.Sort();
            int step = 0;
            foreach (BaseDeploymentRequest item in this.Processes)
            {
                item.Step = step + 1;
                step++;
            }
            this.InitStatus<BaseDeploymentRequest>(this.Processes);
        }

        /// <summary>
        /// Reads a whole file into a byte array sized from the stream length. A file too large for
        /// an int makes Convert.ToInt32 throw.
        /// </summary>
        private byte[] getFileBytes(string path)
        {
            FileStream fs = null;
            byte[] file = null;

            try
            {
                fs = File.Open(path, FileMode.Open, FileAccess.Read);
                file = new byte[fs.Length];
                fs.Read(file, 0, Convert.ToInt32(fs.Length));
            }
            catch
            {
                throw;
            }
            finally
            {
                // The stream is closed even when opening or reading throws. The catch block only
                // rethrows.
                if (fs != null)
                    fs.Close();
            }

            return file;
        }

        private AssetType getAssetType(string path)
        {
            AssetType assetType = AssetType.Unknown;
            // Directories are checked first. A path that exists as neither gives Unknown, and
            // then nothing is zipped.
            if (Directory.Exists(path))
                assetType = AssetType.Directory;
            else if (File.Exists(path))
                assetType = AssetType.File;

            return assetType;
        }

        /// <summary>
        /// Writes the report of the current step statuses, replacing any file already at
        /// ReportPath.
        /// </summary>
        public void SaveResults()
        {
            //save the report
            if (string.IsNullOrEmpty(this.ReportPath))
                return;

            string output = "";
            // The check is case-insensitive and looks for ".txt" anywhere in the path before it
            // looks for ".xml". For example, "run.xml.txt" gives text, and a path with neither
            // gives HTML.
            if (this.ReportPath.ToLower().Contains(".txt"))
                output = this.getTXTResults();
            else if (this.ReportPath.ToLower().Contains(".xml"))
                output = this.getXMLResults();
            else 
                output = this.getHTMLResults();

            if (File.Exists(this.ReportPath))
                File.Delete(this.ReportPath);

            File.WriteAllText(this.ReportPath, output);
        }

        /// <summary>
        /// Builds an HTML table with profile header rows and then one row per step, in list order,
        /// with seven columns. Names and messages are inserted as they stand.
        /// </summary>
        private string getHTMLResults()
        {
            StringBuilder html = new StringBuilder();
            // Uses the local time in the current culture's format. The same kind of timestamp is
            // also written into the Date row.
            string header = "Deployment Results - " + DateTime.Now.ToString();

            html.AppendLine("<html>");
            html.AppendLine("<head>");
            html.AppendLine("<style type='text/css'>tr{font-size:8pt; font-family: arial;}</style>");
            html.AppendLine("<title>" + header + "</title>");
            html.AppendLine("</head>");
            html.AppendLine("<body>");
            html.AppendLine("<table style='border-collapse: collapse;' width=100% border=1>");
            html.AppendLine("<tr><td colspan=7><b>Type: Deployment</b></td></tr>");
            html.AppendLine("<tr><td colspan=7><b>Name: " + this.Name + "</b></td></tr>");
            html.AppendLine("<tr><td colspan=7><b>File: " + this.Path + "</b></td></tr>");
            html.AppendLine("<tr><td colspan=7><b>Date: " + DateTime.Now.ToString() + "</b></td></tr>");
            html.AppendLine("<tr><td colspan=7>&nbsp;</td></tr>");
            html.AppendLine("<tr>");
            html.AppendLine("<td NOWRAP><b>Step</b></td>");
            html.AppendLine("<td NOWRAP><b>Desc.</b></td>");
            html.AppendLine("<td NOWRAP><b>Type</b></td>");
            html.AppendLine("<td NOWRAP><b>Target</b></td>");
            html.AppendLine("<td NOWRAP><b>Enabled</b></td>");
            html.AppendLine("<td NOWRAP><b>Status</b></td>");
            html.AppendLine("<td NOWRAP><b>Message</b></td>");
            html.AppendLine("</tr>");

            foreach (BaseDeploymentRequest request in this.Processes)
            {
                html.AppendLine("<tr>");
                html.AppendLine("<td NOWRAP>" + request.Step + "</td>");
                html.AppendLine("<td NOWRAP>" + request.Name + "</td>");
                html.AppendLine("<td NOWRAP>" + request.Type + "</td>");
                html.AppendLine("<td NOWRAP>" + request.DestinationServer + "</td>");
                html.AppendLine("<td NOWRAP>" + request.Enabled + "</td>");
                html.AppendLine("<td NOWRAP>" + request.Status + "</td>");
                html.AppendLine("<td NOWRAP>" + request.Message + "</td>");
                html.AppendLine("</tr>");
            }

            html.AppendLine("</table>");
            html.AppendLine("</body>");
            html.AppendLine("</html>");

            return html.ToString();
        }

        /// <summary>
        /// Builds the same header and per-step fields as the HTML report, as a root element with
        /// one task element per step.
        /// </summary>
        private string getXMLResults()
        {
            StringBuilder xml = new StringBuilder();

            xml.AppendLine("<root>");
            xml.AppendLine("<type>Deployment</type>");
            xml.AppendLine("<name>" + this.Name + "</name>");
            xml.AppendLine("<file>" + this.Path + "</file>");
            xml.AppendLine("<runDate>" + DateTime.Now.ToString() + "</runDate>");
            xml.AppendLine("<tasks>");

            foreach (BaseDeploymentRequest request in this.Processes)
            {
                xml.AppendLine("<task>");
                xml.AppendLine("<step>" + request.Step + "</step>");
                xml.AppendLine("<desc>" + request.Name + "</desc>");
                xml.AppendLine("<type>" + request.Type + "</type>");
                xml.AppendLine("<target>" + request.DestinationServer + "</target>");
                xml.AppendLine("<enabled>" + request.Enabled + "</enabled>");
                xml.AppendLine("<status>" + request.Status + "</status>");
                xml.AppendLine("<message>" + request.Message + "</message>");
                xml.AppendLine("</task>");
            }

            xml.AppendLine("</tasks>");
            xml.AppendLine("</root>");

            return xml.ToString();
        }

        /// <summary>
        /// Builds the same fields as plain "Label: value" lines, with a blank line after the header
        /// and after each step.
        /// </summary>
        private string getTXTResults()
        {
            StringBuilder txt = new StringBuilder();

            txt.AppendLine("Type: Deployment");
            txt.AppendLine("Name: " + this.Name);
            txt.AppendLine("File: " + this.Path + "");
            txt.AppendLine("Date: " + DateTime.Now.ToString());
            txt.AppendLine("");

            foreach (BaseDeploymentRequest request in this.Processes)
            {
                txt.AppendLine("Step: " + request.Step);
                txt.AppendLine("Desc: " + request.Name);
                txt.AppendLine("Type: " + request.Type);
                txt.AppendLine("Target: " + request.DestinationServer);
                txt.AppendLine("Enabled: " + request.Enabled);
                txt.AppendLine("Status: " + request.Status);
                txt.AppendLine("Message: " + request.Message);
                txt.AppendLine("");
            }

            return txt.ToString();
        }

        /// <summary>
        /// Loads the profile at this path and runs it. A load failure is logged and propagates, so
        /// no deployment starts.
        /// </summary>
        public static bool RunUnAttendedDeployment(string profilePath)
        {
            DeploymentProfile profile = DeploymentProfile.Load(profilePath);
            return profile.RunDeployment();
        }

        #endregion
    }
}
