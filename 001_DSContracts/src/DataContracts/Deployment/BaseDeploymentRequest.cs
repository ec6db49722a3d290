/*
 * Base for a deployment step, either a command or a file transfer, tagged by Type and ordered by
 * Step, so a list of requests can be sorted into run order.
 */
using System;
using System.Runtime.Serialization;

namespace DS.Contracts.DataContracts.Deployment
{
    [DataContract]
    public abstract class BaseDeploymentRequest : BaseDTO, IComparable
    {
        [DataMember]
        public int Step { get; set; }
        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public ProcessType Type { get; set; }

        #region IComparable Members

        /// <summary>
        /// Compares by Step only: step 1 against step 3 gives a negative result. A non-deployment
        /// argument throws InvalidCastException, and null throws NullReferenceException.
        /// </summary>
        public int CompareTo(object obj)
        {
            // Sort by step
            BaseDeploymentRequest request = (BaseDeploymentRequest)obj;
            return (this.Step.CompareTo(request.Step));
        }

        #endregion
    }
}
