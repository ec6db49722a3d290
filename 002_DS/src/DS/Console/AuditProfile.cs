/*
 * Holds an audit definition, made of a list of server/path requests, runs those requests one at a
 * time through an agent proxy, collects the assets each agent returns, and writes a report of
 * requests and assets. Loading and saving the profile go through DAL, and any error there is
 * logged and rethrown. RunAudit clears the previous results, resets every request's status,
 * validates the agents, then calls the proxy once per request in list order. The report is
 * rewritten after each request and again at the end, so the file on disk follows the run's
 * progress. The report's format is chosen from ReportPath each time it is written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using DS.Contracts;
using DS.Contracts.DataContracts.Audit;
using DS.Contracts.DataContracts;

namespace DS.Console
{
    /// <summary>
    /// Both lists are created in the constructor, so a profile built with new can be run or
    /// reported on without null checks.
    /// </summary>
    public class AuditProfile : BaseProfile
    {

        private delegate bool AuditDelegate();

        /// <summary>
        /// Path to the file
        /// </summary>
        public string Path
        {
            get;
            set;
        }

        /// <summary>
        /// Name of the audit
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// List of assets to process
        /// </summary>
        public List<AuditRequest> AuditRequests
        {
            get;
            set;
        }

        /// <summary>
        /// Assets returned by the agents
        /// </summary>
        public List<AssetDTO> AuditResults
        {
            get;
            set;
        }

        public bool IsDirty
        {
            get;
            set;
        }

        /// <summary>
        /// Path to save the audit results to
        /// </summary>
        public string ReportPath
        {
            get;
            set;
        }

        /// <summary>
        /// The lists start empty. RunAudit with no requests writes a report with headers only and
        /// returns true, unless agent validation fails.
        /// </summary>
        public AuditProfile()
        {
            AuditRequests = new List<AuditRequest>();
            AuditResults = new List<AssetDTO>();
        }

        #region API

        /// <summary>
        /// Adds an audit request for the specified server and path
        /// </summary>
        /// <param name="destinationServer"></param>
        /// <param name="path"></param>
        public void AddEntity(string destinationServer, string path)
        {
            // Only the server and path are set on the new request. InitStatus is then run over the
            // whole list, not just the new entry, after each add.
            AuditRequest request = new AuditRequest { DestinationServer = destinationServer, Path = path };
            AuditRequests.Add(request);
            InitStatus(AuditRequests);
        }

        /// <summary>
        /// Only the exception message is logged. The bare throw rethrows the original exception
        /// with its stack trace, so the caller still sees the failure.
        /// </summary>
        public void Save()
        {
            try
            {
                DAL.SaveAuditProfile(this);
            }
            catch(Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                throw;
            }
        }

        /// <summary>
        /// The null starting value is returned only if DAL itself returns null, because any
        /// exception is logged and rethrown before the return.
        /// </summary>
        public static AuditProfile Load(string path)
        { 
            AuditProfile profile = null;

            try
            {
                profile = DAL.LoadAuditProfile(path);
            }
            catch (Exception ex)
            {
                Logger.Log(ex.Message, LogLevel.Error);
                throw;
            }

            return profile;
        }

        /// <summary>
        /// Runs every request in list order and stops at the first response whose status is Failed.
        /// Returns false on failed agent validation or an agent error; any other exception is
        /// rethrown.
        /// </summary>
        public bool RunAudit()
        {
            // Besides being the return value, this flag guards the loop below. It is set to false
            // on a Failed response or on an exception.
            bool result = true;
            
            // Clearing drops the assets from any earlier run, so the report lists only what this
            // run returns.
            AuditResults.Clear();

            // Every request is reset to Waiting first, so a report written partway through shows
            // which requests were never reached.
            InitStatus(AuditRequests, ProcessingStatus.Waiting);

            //validate the agents. if there is an issue, break
            bool valid = ValidateAgents(AuditRequests);

            // When validation fails, the report is still written so the statuses set during
            // validation are recorded, and no proxy is created.
            if (!valid)
            {
                SaveResults();
                return false;
            }
                        
            try
            {

                AgentProxy proxy;

                try
                {
                    // A single proxy instance is reused for every request in the list.
                    proxy = new AgentProxy();

                    foreach (AuditRequest request in AuditRequests)
                    {
                        if (!result)
                        {
                            break;
                        }

                        // The request is marked Running with an empty message just before its
                        // call. Requests after it stay Waiting.
                        UpdateStatus(AuditRequests, request.ID, ProcessingStatus.Running, "");

                        // The profile-wide MaxAgentRunTime is copied onto each request before it
                        // is sent.
                        request.MaxAgentRuntime = MaxAgentRunTime;
                       
                        AuditResponse response = proxy.RunAudit(request);

                        
                        //grab the assets that were returned
                        foreach (AssetDTO asset in response.Assets)
                        {
                            AuditResults.Add(asset);
                        }

                        // The status is matched by the response's ID, not by request.ID, so the
                        // update lands on whichever request carries that ID.
                        UpdateStatus(AuditRequests, response.ID, response.Status, response.Message);

                        // Rewriting after each request leaves finished requests on disk if a later
                        // call throws.
                        SaveResults();

                        //if we have errored, there is no need to continue, break out of the loop
                        if (response.Status == ProcessingStatus.Failed)
                        {
                            result = false;
                            // FailProcesses is applied to the whole request list before the loop
                            // exits.
                            FailProcesses(AuditRequests);
                            break;
                        }
                    }
                }
                catch (Exception ex)
                {
                    result = false;

                    //try and correlate the error message to something more meaninful
                    if (ex.Message.Contains("Invalid URI: The hostname could not be parsed."))
                    {
                        throw new Exception("One of the Server's defined in the asset request list contains an invalid name or IP.");
                    }
                    else
                        throw;
                }
            }
            finally
            {
                // The finally block runs on both success and exception, so the report is written
                // once more after the last per-request save. If SaveResults throws here, that
                // exception replaces any exception already propagating.
                SaveResults();
            }

            return result;
        }

        /// <summary>
        /// Saves the audit results
        /// </summary>
        public void SaveResults()
        {
            // With no ReportPath, every save is skipped, including those made during RunAudit.
            if (string.IsNullOrEmpty(ReportPath))
            {
                return;
            }

            string content = "";

            // The format is chosen by a substring anywhere in the lowercased path, not by the
            // extension. "Audit.XML" gives XML. "c:\out.txt\report.htm" gives TXT, because ".txt"
            // appears earlier in the path. Any other path gives HTML.
            if (ReportPath.ToLower().Contains(".txt"))
            {
                content = getTXTResults();
            }
            else if (ReportPath.ToLower().Contains(".xml"))
            {
                content = getXMLResults();
            }
            else
            {
                content = getHTMLResults();
            }

            //delete the existing report and save the new one
            if (System.IO.File.Exists(ReportPath))
            {
                // The existing report is replaced as a whole on each save and is never appended
                // to.
                System.IO.File.Delete(ReportPath);
            }

            System.IO.File.WriteAllText(ReportPath, content);
        }

        private string getHTMLResults()
        {
            StringBuilder sb = new StringBuilder();
            // The title and the Date row each read DateTime.Now separately, in local time and the
            // current culture's format, so every rewrite carries a fresh timestamp.
            string header = "Audit Results - " + DateTime.Now;

            sb.AppendLine("<html>");
            sb.AppendLine("<head>");
            sb.AppendLine("<style type='text/css'>tr{font-size:8pt; font-family: arial;}</style>");
            sb.AppendLine("<title>" + header + "</title>");
            sb.AppendLine("</head>");
            sb.AppendLine("<body>");

            sb.AppendLine("<table style='border-collapse: collapse;' width=100% border=1>");

            sb.AppendLine("<tr><td colspan=4><b>Type: Audit</b></td></tr>");
            // Values entered by the user are HTML-encoded, so a name containing "<" or "&" shows
            // as literal text.
            sb.AppendLine("<tr><td colspan=4><b>Name: " + HtmlText(Name) + "</b></td></tr>");
            sb.AppendLine("<tr><td colspan=4><b>File: " + HtmlText(Path) + "</b></td></tr>");
            sb.AppendLine("<tr><td colspan=4><b>Date: " + DateTime.Now.ToString() + "</b></td></tr>");

            sb.AppendLine("<tr><td colspan=4>&nbsp;</td></tr>");

            //requests
            sb.AppendLine("<tr><td colspan=4><b>Requests</b></td></tr>");
            sb.AppendLine("<tr>");
            sb.AppendLine("<td NOWRAP><b>Target</b></td>");
            sb.AppendLine("<td NOWRAP><b>Path</b></td>");
            sb.AppendLine("<td NOWRAP><b>Status</b></td>");
            sb.AppendLine("<td NOWRAP><b>Message</b></td>");
            sb.AppendLine("</tr>");

            foreach (AuditRequest request in AuditRequests)
            {
                sb.AppendLine("<tr>");

                sb.AppendLine("<td NOWRAP>" + HtmlText(request.DestinationServer) + "</td>");
                sb.AppendLine("<td NOWRAP>" + HtmlText(request.Path) + "</td>");
                // Status goes through Convert.ToString, so the row shows the value's ToString
                // form.
                sb.AppendLine("<td NOWRAP>" + HtmlText(request.Status) + "</td>");
                sb.AppendLine("<td NOWRAP>" + HtmlText(request.Message) + "</td>");

                sb.AppendLine("</tr>");
            }

            sb.AppendLine("<tr><td colspan=4>&nbsp;</td></tr>");

            //responses
            sb.AppendLine("<tr><td colspan=4><b>Responses</b></td></tr>");
            sb.AppendLine("<tr>");
            sb.AppendLine("<td NOWRAP><b>Machine</b></td>");
            sb.AppendLine("<td NOWRAP><b>Path</b></td>");
            sb.AppendLine("<td NOWRAP><b>Modifed</b></td>");
            sb.AppendLine("<td NOWRAP><b>Version</b></td>");
            sb.AppendLine("</tr>");

            foreach (AssetDTO asset in AuditResults)
            {
                sb.AppendLine("<tr>");

                sb.AppendLine("<td NOWRAP>" + HtmlText(asset.Server) + "</td>");
                sb.AppendLine("<td NOWRAP>" + HtmlText(asset.Path) + "</td>");
                sb.AppendLine("<td NOWRAP>" + HtmlText(asset.Modified) + "</td>");
                // The trailing &nbsp; gives the cell content even when the version is empty, so it
                // still renders with a border.
                sb.AppendLine("<td NOWRAP>" + HtmlText(asset.Version) + "&nbsp;</td>");

                sb.AppendLine("</tr>");
            }

            sb.AppendLine("</table>");
            sb.AppendLine("</body>");
            sb.AppendLine("</html>");

            return sb.ToString();
        }

        /// <summary>
        /// The XML is built as text, with no XML declaration. Requests and responses both use asset
        /// elements, and an asset's Server value is written under target.
        /// </summary>
        private string getXMLResults()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("<root>");

            sb.AppendLine("<type>Audit</type>");
            sb.AppendLine("<name>" + XmlText(Name) + "</name>");
            sb.AppendLine("<file>" + XmlText(Path) + "</file>");
            // runDate uses the current culture's default date format, not a fixed format.
            sb.AppendLine("<runDate>" + DateTime.Now.ToString() + "</runDate>");
            sb.AppendLine("<requests>");

            foreach (AuditRequest request in AuditRequests)
            {
                sb.AppendLine("<asset>");

                sb.AppendLine("<target>" + XmlText(request.DestinationServer) + "</target>");
                sb.AppendLine("<path>" + XmlText(request.Path) + "</path>");
                sb.AppendLine("<status>" + XmlText(request.Status) + "</status>");
                sb.AppendLine("<message>" + XmlText(request.Message) + "</message>");

                sb.AppendLine("</asset>");
            }

            sb.AppendLine("</requests>");

            sb.AppendLine("<responses>");

            foreach (AssetDTO asset in AuditResults)
            {
                sb.AppendLine("<asset>");

                sb.AppendLine("<target>" + XmlText(asset.Server) + "</target>");
                sb.AppendLine("<path>" + XmlText(asset.Path) + "</path>");
                sb.AppendLine("<modified>" + XmlText(asset.Modified) + "</modified>");
                sb.AppendLine("<version>" + XmlText(asset.Version) + "</version>");

                sb.AppendLine("</asset>");
            }

            sb.AppendLine("</responses>");
            sb.AppendLine("</root>");

            return sb.ToString();
        }

        /// <summary>
        /// Convert.ToString of a null object returns an empty string, so null fields become empty
        /// cells rather than errors.
        /// </summary>
        private static string HtmlText(object value)
        {
            return System.Net.WebUtility.HtmlEncode(Convert.ToString(value));
        }

        private static string XmlText(object value)
        {
            // SecurityElement.Escape replaces <, >, &, " and ' with entities. Input is converted
            // first, so a null value becomes an empty element.
            return System.Security.SecurityElement.Escape(Convert.ToString(value));
        }

        /// <summary>
        /// The text report writes values unescaped, and null values concatenate as empty text.
        /// </summary>
        private string getTXTResults()
        {
            StringBuilder sb = new StringBuilder();

            sb.AppendLine("Type: Audit");
            sb.AppendLine("Name: " + Name);
            sb.AppendLine("File: " + Path);
            sb.AppendLine("Date: " + DateTime.Now.ToString());

            sb.AppendLine("");
            sb.AppendLine("REQUESTS............");
            sb.AppendLine("");

            foreach (AuditRequest request in AuditRequests)
            {
                sb.AppendLine("Target: " + request.DestinationServer);
                sb.AppendLine("Path: " + request.Path);
                sb.AppendLine("Status: " + request.Status);
                sb.AppendLine("Message: " + request.Message);

                sb.AppendLine("");
            }

            sb.AppendLine("RESPONSES............");
            sb.AppendLine("");

            foreach (AssetDTO asset in AuditResults)
            {
                sb.AppendLine("Machine: " + asset.Server);
                sb.AppendLine("Path: " + asset.Path);
                sb.AppendLine("Modified: " + asset.Modified);
                sb.AppendLine("Version: " + asset.Version);

                sb.AppendLine("");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Runs an audit from the console using a profile
        /// </summary>
        /// <param name="profilePath"></param>
        public static bool RunUnAttendedAudit(string profilePath)
        {
            // Errors from Load are logged and rethrown, so they reach the caller. Otherwise the
            // result is RunAudit's success flag.
            AuditProfile profile = AuditProfile.Load(profilePath);
            return profile.RunAudit();
        }

        #endregion

    }
}
