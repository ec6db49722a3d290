using System.Collections.Generic;
using System.Linq;
using DS.Contracts.DataContracts;

namespace DS.Console
{
    /// <summary>
    /// Status handling shared by the audit and deployment profiles.
    /// </summary>
    public abstract class BaseProfile
    {
        /// <summary>
        /// Runtime limit copied into each request a run sends.
        /// </summary>
        public int MaxAgentRunTime { get; set; }

        public void InitStatus<T>(List<T> list) where T : BaseDTO
        {
            InitStatus(list, ProcessingStatus.Waiting);
        }

        /// <summary>
        /// Enabled items get the status and an empty message; disabled items become Disabled.
        /// </summary>
        public void InitStatus<T>(List<T> list, ProcessingStatus status) where T : BaseDTO
        {
            foreach (T item in list)
            {
                if (item.Enabled)
                {
                    item.Status = status;
                    item.Message = "";
                }
                else
                {
                    item.Status = ProcessingStatus.Disabled;
                }
            }
        }

        public void UpdateStatus<T>(List<T> list, string id, ProcessingStatus status, string message) where T : BaseDTO
        {
            foreach (T item in list.FindAll(p => p.ID == id))
            {
                item.Status = status;
                item.Message = message;
            }
        }

        /// <summary>
        /// Asks each distinct server of the enabled items for its agent once. The items of a server
        /// whose agent is not running fail with the agent's message, and the rest are stopped.
        /// </summary>
        public bool ValidateAgents<T>(List<T> list) where T : BaseDTO
        {
            bool valid = true;
            List<T> enabled = list.FindAll(p => p.Enabled);
            foreach (string server in enabled.Select(p => p.DestinationServer).Distinct())
            {
                AgentStatusDTO status = AgentManager.GetAgentStatus(server);
                if (!status.IsRunning)
                {
                    valid = false;
                    foreach (T item in enabled.FindAll(p => p.DestinationServer == server))
                    {
                        item.Status = ProcessingStatus.Failed;
                        item.Message = status.Message;
                    }
                }
            }
            if (!valid)
            {
                FailProcesses(list);
            }
            return valid;
        }

        /// <summary>
        /// Items that have not run yet are stopped; the others keep their status.
        /// </summary>
        public void FailProcesses<T>(List<T> list) where T : BaseDTO
        {
            foreach (T item in list.FindAll(p => p.Status == ProcessingStatus.Waiting))
            {
                item.Status = ProcessingStatus.Stopped;
                item.Message = "Not run because an earlier step failed.";
            }
        }
    }
}
