/*
 * NUnit tests for DeploymentProfile and AuditProfile: saving a profile to a file in a fresh folder
 * and loading it back, rejecting a malformed audit file, and editing a deployment's process list
 * by copying, moving, deleting and updating steps. The helper threeSteps builds a shared starting
 * list of three command steps, and order renders that list as one string, so each ordering check
 * is a single string comparison.
 */
using System.IO;
using System.Linq;
using DS.Console;
using DS.Contracts.DataContracts;
using DS.Contracts.DataContracts.Deployment;
using NUnit.Framework;

namespace DS.Tests
{
    public class ProfileTests
    {
        /// <summary>
        /// Builds command steps a, b and c, numbered 1, 2, 3 in that order; each id is first
        /// fetched with GetCommandProcess, so the tests rely on it returning a request for an id
        /// not yet present, which UpdateCommandProcess then adds.
        /// </summary>
        private static DeploymentProfile threeSteps()
        {
            DeploymentProfile profile = new DeploymentProfile();
            foreach (string id in new[] { "a", "b", "c" })
            {
                CommandRequest step = profile.GetCommandProcess(id);
                step.ID = id;
                step.Name = "step " + id;
                step.DestinationServer = "server";
                step.Script = "echo " + id;
                profile.UpdateCommandProcess(step);
            }
            return profile;
        }

        /// <summary>
        /// Joins each process's step number and ID, so steps 1 a and 2 c give "1a,2c".
        /// </summary>
        private static string order(DeploymentProfile profile)
        {
            return string.Join(",", profile.Processes.Select(p => p.Step + p.ID));
        }

        [Test]
        public void DeploymentProfileRoundTripsThroughTheFile()
        {
            // The script "echo <&>" holds characters that markup must escape, so the equality
            // check after reloading shows they survive the file; the two processes are also added
            // out of step order.
            DeploymentProfile profile = new DeploymentProfile { Name = "Deploy", ReportPath = "report.txt", Path = Path.Combine(StandIns.NewFolder(), "deploy.xml") };
            profile.UpdateCommandProcess(new CommandRequest { ID = "1", Step = 2, Name = "run", DestinationServer = "web1", Enabled = true, Script = "echo <&>" });
            profile.UpdateFileTransferProcess(new FileTransferRequest { ID = "2", Step = 1, Name = "copy", DestinationServer = "web2", Enabled = false, SourcePath = @"C:\src", DestinationDirectory = @"D:\dest" });
            profile.Save();

            DeploymentProfile loaded = DeploymentProfile.Load(profile.Path);

            Assert.AreEqual("Deploy", loaded.Name);
            Assert.AreEqual("report.txt", loaded.ReportPath);
            // The transfer was added second but has Step 1, and the test expects it at index 0
            // after loading, ahead of the Step 2 command.
            FileTransferRequest transfer = (FileTransferRequest)loaded.Processes[0];
            Assert.AreEqual(new object[] { "2", 1, "copy", "web2", false, ProcessType.FileTransfer, @"C:\src", @"D:\dest" },
                new object[] { transfer.ID, transfer.Step, transfer.Name, transfer.DestinationServer, transfer.Enabled, transfer.Type, transfer.SourcePath, transfer.DestinationDirectory });
            CommandRequest command = (CommandRequest)loaded.Processes[1];
            Assert.AreEqual(new object[] { "1", 2, "run", "web1", true, ProcessType.Command, "echo <&>" },
                new object[] { command.ID, command.Step, command.Name, command.DestinationServer, command.Enabled, command.Type, command.Script });
        }

        [Test]
        public void AuditProfileRoundTripsThroughTheFile()
        {
            AuditProfile profile = new AuditProfile { Name = "Audit", ReportPath = "report.xml", Path = Path.Combine(StandIns.NewFolder(), "audit.xml") };
            // AddEntity assigns the request ID itself, so the check below compares against the
            // in-memory ID rather than a literal.
            profile.AddEntity("web1", @"C:\Windows\*.dll");
            profile.Save();

            AuditProfile loaded = AuditProfile.Load(profile.Path);

            Assert.AreEqual("Audit", loaded.Name);
            Assert.AreEqual("report.xml", loaded.ReportPath);
            Assert.AreEqual(1, loaded.AuditRequests.Count);
            Assert.AreEqual(profile.AuditRequests[0].ID, loaded.AuditRequests[0].ID);
            Assert.AreEqual("web1", loaded.AuditRequests[0].DestinationServer);
            Assert.AreEqual(@"C:\Windows\*.dll", loaded.AuditRequests[0].Path);
            Assert.AreEqual(ProcessingStatus.Waiting, loaded.AuditRequests[0].Status);
        }

        [Test]
        public void AMalformedAuditProfileIsRejected()
        {
            string path = Path.Combine(StandIns.NewFolder(), "bad.xml");
            // An entity carrying only a path must make Load throw with exactly this message.
            File.WriteAllText(path, "<profile><entities><entity><path>x</path></entity></entities></profile>");

            Assert.That(() => AuditProfile.Load(path), Throws.Exception.With.Message.EqualTo("Invalid file format."));
        }

        [Test]
        public void CopyAppendsAWaitingCopyUnderANewId()
        {
            DeploymentProfile profile = threeSteps();
            // Marking step a Complete lets the final assertion show that copying resets every step
            // to Waiting, not only the copy.
            profile.Processes[0].Status = ProcessingStatus.Complete;

            profile.CopyProcess("a");

            CommandRequest copy = (CommandRequest)profile.Processes[3];
            // With three existing steps, the appended copy becomes step 4 under a new ID while
            // keeping a's name and script.
            Assert.AreEqual(4, copy.Step);
            Assert.AreNotEqual("a", copy.ID);
            Assert.AreEqual("step a", copy.Name);
            Assert.AreEqual("echo a", copy.Script);
            Assert.IsTrue(profile.Processes.All(p => p.Status == ProcessingStatus.Waiting));
        }

        [Test]
        public void MoveSwapsWithTheNeighbourAndStopsAtTheEnds()
        {
            DeploymentProfile profile = threeSteps();

            // Trace from 1a,2b,3c: c up swaps with b giving 1a,2c,3b; a down gives 1c,2a,3b; then
            // c is first and b is last, so those two moves change nothing.
            profile.MoveProcess("c", Direction.Up);
            Assert.AreEqual("1a,2c,3b", order(profile));
            profile.MoveProcess("a", Direction.Down);
            Assert.AreEqual("1c,2a,3b", order(profile));
            profile.MoveProcess("c", Direction.Up);
            profile.MoveProcess("b", Direction.Down);
            Assert.AreEqual("1c,2a,3b", order(profile));
        }

        [Test]
        public void DeleteRenumbersTheRemainingStepsInOrder()
        {
            DeploymentProfile profile = threeSteps();

            // Removing step 2 renumbers c from 3 to 2.
            profile.DeleteProcess("b");

            Assert.AreEqual("1a,2c", order(profile));
        }

        [Test]
        public void EditsResetEnabledStepsAndMarkDisabledOnes()
        {
            DeploymentProfile profile = threeSteps();
            CommandRequest step = profile.GetCommandProcess("b");
            step.Enabled = false;
            step.Message = "old";

            profile.UpdateCommandProcess(step);

            // After the update, enabled steps go back to Waiting with empty messages, while the
            // disabled step b becomes Disabled and keeps "old".
            Assert.AreEqual(new[] { ProcessingStatus.Waiting, ProcessingStatus.Disabled, ProcessingStatus.Waiting }, profile.Processes.Select(p => p.Status));
            Assert.AreEqual(new[] { "", "old", "" }, profile.Processes.Select(p => p.Message));
        }
    }
}
