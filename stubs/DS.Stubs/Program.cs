// Starts the two stand-ins of this folder on this machine: AgentService (the agent that runs on
// each target machine) and LicenceService (the vendor's licence web service). Neither is part of
// this repository; these stand in for them so that the console can be run and tested here.
using System;
using System.ServiceModel;
using System.Threading;

namespace DS.Stubs
{
    public static class Program
    {
        public static void Main()
        {
            using (ServiceHost agent = AgentService.Open())
            using (LicenceService licence = LicenceService.Start())
            {
                System.Console.WriteLine("Agent stand-in: " + agent.Description.Endpoints[0].Address);
                System.Console.WriteLine("Licence service stand-in: " + licence.Url);
                Thread.Sleep(Timeout.Infinite);
            }
        }
    }
}
