using System.IO;
using System.ServiceModel;
using DS.Stubs;
using NUnit.Framework;

namespace DS.Tests
{
    /// <summary>
    /// Starts the agent and licence service stand-ins on this machine for every test, and gives
    /// each test a fresh folder to work in.
    /// </summary>
    [SetUpFixture]
    public class StandIns
    {
        public const string NoAgent = "no-agent.invalid";
        private ServiceHost _agent;
        private LicenceService _licence;

        [OneTimeSetUp]
        public void Start()
        {
            _agent = AgentService.Open();
            _licence = LicenceService.Start();
        }

        [OneTimeTearDown]
        public void Stop()
        {
            _licence.Dispose();
            _agent.Close();
        }

        public static string NewFolder()
        {
            string folder = Path.Combine(Path.GetTempPath(), "ds-tests", TestContext.CurrentContext.Test.Name);
            if (Directory.Exists(folder))
            {
                Directory.Delete(folder, true);
            }
            Directory.CreateDirectory(folder);
            return folder;
        }
    }
}
