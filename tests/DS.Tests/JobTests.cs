/*
 * NUnit tests that drive the console's unattended runs, agent browsing, licence calls, report
 * writing and zipping against the agent at localhost and the licence service. Each test starts
 * from a fresh folder holding src/a.txt and src/sub/b.txt. The tests check both the files left on
 * disk and the statuses and messages the profiles record, including failures for a server with no
 * agent and for a failing step.
 */
using System.IO;
using System.Linq;
using DS.Console;
using DS.Contracts;
using DS.Contracts.DataContracts;
using DS.Contracts.DataContracts.Audit;
using DS.Contracts.DataContracts.Browse;
using DS.Contracts.DataContracts.Deployment;
using NUnit.Framework;

namespace DS.Tests
{
    /// <summary>
    /// The console's jobs against the agent and licence service stand-ins.
    /// </summary>
    public class JobTests
    {
        private string _folder;

        [SetUp]
        public void MakeFolder()
        {
            // Each test gets its own folder from StandIns.NewFolder, so files one test writes
            // cannot satisfy another test's assertions.
            _folder = StandIns.NewFolder();
            Directory.CreateDirectory(Path.Combine(_folder, "src", "sub"));
            File.WriteAllText(Path.Combine(_folder, "src", "a.txt"), "a");
            File.WriteAllText(Path.Combine(_folder, "src", "sub", "b.txt"), "b");
        }

        private string file(params string[] parts)
        {
            // Joins parts under the test folder; for example, file("src", "a.txt") gives
            // _folder/src/a.txt, and with no parts it gives the folder itself.
            return Path.Combine(new[] { _folder }.Concat(parts).ToArray());
        }

        private DeploymentProfile deployment(string server, string source, string script)
        {
            // Step 1 unpacks source into out and step 2 runs the script. The out folder is not
            // created here, so a test can tell from its absence that no upload happened.
            DeploymentProfile profile = new DeploymentProfile { Name = "deploy", Path = file("deploy.xml"), ReportPath = file("report.txt") };
            profile.UpdateFileTransferProcess(new FileTransferRequest { ID = "copy", Step = 1, Enabled = true, DestinationServer = server, SourcePath = source, DestinationDirectory = file("out") });
            profile.UpdateCommandProcess(new CommandRequest { ID = "run", Step = 2, Enabled = true, DestinationServer = server, Script = script });
            return profile;
        }

        [Test]
        public void UnattendedAuditReportsTheAgentsAssets()
        {
            AuditProfile profile = new AuditProfile { Name = "audit", Path = file("audit.xml"), ReportPath = file("report.txt") };
            profile.AddEntity("localhost", file("src"));
            // A folder entry and a wildcard entry, which is why the report must hold exactly two
            // lines starting with "Status: Complete", one for each entry.
            profile.AddEntity("localhost", file("src", "sub", "*.txt"));
            profile.Save();

            // The -A switch takes the profile's path, so Save has to come first. Run gives 0 on
            // success and 1 for an unknown switch or a missing profile, as the next test checks.
            Assert.AreEqual(0, new UnattendedProcess(new[] { "-A", profile.Path }).Run());

            string report = File.ReadAllText(profile.ReportPath);
            StringAssert.Contains("Path: " + file("src", "a.txt"), report);
            StringAssert.Contains("Path: " + file("src", "sub", "b.txt"), report);
            Assert.AreEqual(2, report.Split('\n').Count(l => l.StartsWith("Status: Complete")));
        }

        [Test]
        public void UnattendedDeploymentUnpacksTheSourceThenRunsTheCommand()
        {
            // The command reads out/sub/b.txt, which exists only if step 1 unpacked the subfolder,
            // so copied.txt holding "b" proves both the order of the steps and the depth of the
            // unpack.
            DeploymentProfile profile = deployment("localhost", file("src"), "cat " + file("out", "sub", "b.txt") + " > " + file("out", "copied.txt"));
            profile.Save();

            Assert.AreEqual(0, new UnattendedProcess(new[] { "-D", profile.Path }).Run());

            Assert.AreEqual("a", File.ReadAllText(file("out", "a.txt")));
            Assert.AreEqual("b", File.ReadAllText(file("out", "copied.txt")));
            StringAssert.Contains("Status: Complete", File.ReadAllText(profile.ReportPath));
        }

        [Test]
        public void UnattendedRunRejectsAnUnknownSwitchOrAMissingProfile()
        {
            Assert.AreEqual(1, new UnattendedProcess(new[] { "-X", file("src", "a.txt") }).Run());
            Assert.AreEqual(1, new UnattendedProcess(new[] { "-A", file("missing.xml") }).Run());
        }

        [Test]
        public void TheAgentIsBrowsed()
        {
            // The agent reports a single "/" root; together with the cat and touch scripts, this
            // means these tests hold only on a Unix machine.
            Assert.AreEqual(new[] { "/" }, AgentManager.GetDrives("localhost").Folders.Select(f => f.Path));

            BrowseResponse directory = AgentManager.GetSubdirectories("localhost", file("src"));
            Assert.AreEqual(new[] { "sub" }, directory.Folders.Select(f => f.Name));
            Assert.AreEqual(new[] { "a.txt" }, directory.Files);

            BrowseResponse files = AgentManager.GetFiles("localhost", file("src", "sub"));
            Assert.AreEqual(new[] { "b.txt" }, files.Files);
            Assert.IsEmpty(files.Folders);
        }

        [Test]
        public void BrowsingAServerWithNoAgentGivesAnErrorMessage()
        {
            BrowseResponse response = AgentManager.GetDrives(StandIns.NoAgent);

            // Unlike the audit failure further down, the browse message keeps its "Error: "
            // prefix.
            StringAssert.StartsWith("Error: The Agent Service does not appear to be running", response.Message);
        }

        [Test]
        public void TheLicenceServiceRefusesToActivateTheAgent()
        {
            AgentStatusDTO status = AgentManager.ActivateAgent("localhost", "code");

            Assert.AreEqual(1, status.ErrorCode);
            StringAssert.StartsWith("Error: The licence service stand-in activates no agent", status.Message);
            // The agent's state is read back through a separate GetAgentStatus call, so a refused
            // activation must leave the agent itself inactive, not just the returned status.
            Assert.IsFalse(AgentManager.GetAgentStatus("localhost").IsActivated);
        }

        [Test]
        public void TheLicenceServiceRefusesToRegisterAndNoCodeIsSaved()
        {
            ConsoleManager manager = new ConsoleManager();

            StringAssert.StartsWith("Error: The licence service stand-in registers no one", manager.RegisterUser("User@Example.com"));
            // Where no code was saved, null and an empty string both pass, because of the ?? "".
            Assert.IsEmpty(manager.GetActivationCode() ?? "");
        }

        [Test]
        public void TheServedVersionFileOffersAnUpdate()
        {
            Assert.IsTrue(new ConsoleManager().UpdatesAvailable());
        }

        [Test]
        public void RequestsOfAServerWithNoAgentFailAndTheReportIsWritten()
        {
            // With no Path and no Save, RunAudit works on the profile held in memory and still
            // writes the report to ReportPath.
            AuditProfile profile = new AuditProfile { ReportPath = file("report.txt") };
            profile.AddEntity(StandIns.NoAgent, file("src"));

            Assert.IsFalse(profile.RunAudit());

            Assert.AreEqual(ProcessingStatus.Failed, profile.AuditRequests[0].Status);
            StringAssert.StartsWith("The Agent Service does not appear to be running", profile.AuditRequests[0].Message);
            StringAssert.Contains("Status: Failed", File.ReadAllText(profile.ReportPath));
        }

        [Test]
        public void AMissingSourceFailsItsStepAndNothingRuns()
        {
            DeploymentProfile profile = deployment("localhost", file("missing"), "touch " + file("ran"));

            Assert.IsFalse(profile.RunDeployment());

            // Step 1 fails on the missing source, and step 2 is marked Stopped instead of being
            // run; the absence of the ran file confirms that it never ran.
            Assert.AreEqual(new[] { ProcessingStatus.Failed, ProcessingStatus.Stopped }, profile.Processes.Select(p => p.Status));
            StringAssert.Contains("could not be found", profile.Processes[0].Message);
            Assert.IsFalse(File.Exists(file("ran")));
        }

        [Test]
        public void AStepTheAgentFailsStopsTheRest()
        {
            DeploymentProfile profile = deployment("localhost", file("src"), "echo broken >&2; exit 3");
            // Moving run up makes the failing command step 1, so the upload is Stopped and out is
            // never created.
            profile.MoveProcess("run", Direction.Up);

            Assert.IsFalse(profile.RunDeployment());

            Assert.AreEqual(new[] { ProcessingStatus.Failed, ProcessingStatus.Stopped }, profile.Processes.Select(p => p.Status));
            // The message is "Exit code", then the code, then the trimmed output of both streams;
            // here the output is only the stderr line "broken".
            Assert.AreEqual("Exit code 3: broken", profile.Processes[0].Message);
            Assert.IsFalse(Directory.Exists(file("out")));
        }

        [Test]
        public void TheReportFormatFollowsTheReportPath()
        {
            DeploymentProfile profile = deployment("localhost", file("src"), "true");
            foreach (string name in new[] { "r.TXT", "r.xml", "r.html" })
            {
                profile.ReportPath = file(name);
                // The format follows the extension, and r.TXT shows the match ignores case: text
                // for .txt, XML for .xml and HTML for .html.
                profile.SaveResults();
            }

            StringAssert.StartsWith("Type: Deployment", File.ReadAllText(file("r.TXT")));
            StringAssert.StartsWith("<root>", File.ReadAllText(file("r.xml")));
            StringAssert.StartsWith("<html>", File.ReadAllText(file("r.html")));
        }

        [Test]
        public void ZipFileTakesOnlyTheTopLevelOfTheFolder()
        {
            // The zip takes only the files lying directly in src, so unpacking gives a.txt but no
            // sub/b.txt, unlike the deployment upload above, which carries sub/b.txt into out.
            Zipper.ZipFile(file("src"), file("src.zip"));
            Zipper.UnZipFiles(file("src.zip"), file("out"), "");

            Assert.AreEqual("a", File.ReadAllText(file("out", "a.txt")));
            Assert.IsFalse(File.Exists(file("out", "sub", "b.txt")));
        }
    }
}
