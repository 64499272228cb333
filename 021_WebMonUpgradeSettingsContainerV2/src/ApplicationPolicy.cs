using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR2
{
    /// <summary>
    /// A class describing an application policy.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ApplicationPolicy : BasePolicyData
    {
        /// <summary>
        /// Gets or sets the ActionType associated to a policy.
        /// </summary>
        [DataMember(IsRequired = false)]
        public ApplicationControlAction Action;

        /// <summary>
        /// Gets or sets the target applications.
        /// </summary>
        [DataMember(IsRequired = false)]
        public IEnumerable<Application> TargetApplications;

        /// <summary>
        /// Determines whether two instances of ApplicationPolicy are equal.
        /// </summary>
        /// <param name="other">The application policy to compare against.</param>
        /// <returns>A value indicating whether they are equal or not.</returns>
        public override bool Equals(Object other)
        {
            bool result = false;
            if (other is ApplicationPolicy)
            {
                ApplicationPolicy ap = (ApplicationPolicy)other;

                result = this.ID.Equals(ap.ID) &&
                            this.Action == ap.Action &&
                            object.Equals(this.Name, ap.Name) &&
                            this.IsActive == ap.IsActive;

                if (result)
                {
                    result = (this.TargetApplications == null || ap.TargetApplications == null)
                        ? this.TargetApplications == ap.TargetApplications
                        : this.TargetApplications.Count() == ap.TargetApplications.Count();
                }

                if (result && this.TargetApplications != null)
                {
                    for (int i = 0; i < this.TargetApplications.Count() && result != false; i++)
                    {
                        result = this.TargetApplications.ElementAt(i).Equals(ap.TargetApplications.ElementAt(i));
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Help For Equals Method.
        /// </summary> 
        /// <returns>An object's hashcode.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
