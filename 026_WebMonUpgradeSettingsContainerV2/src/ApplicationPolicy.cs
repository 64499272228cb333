/*
 * Data contract for an application-control policy that pairs an action with a sequence of target
 * applications and inherits ID, name, activity state, users and notification data from
 * BasePolicyData. ApplicationPoliciesList wraps a sequence of these policies for transfer.
 * Equality and hashing look only at ID, Action, Name, IsActive and the target applications in
 * order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2016SR1
{
	[DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
	public class ApplicationPolicy : BasePolicyData        
	{
        [DataMember]
        public ApplicationControlAction Action;

        [DataMember]
        public IEnumerable<Application> TargetApplications = null;

        /// <summary>
        /// Description, IsDefault, Users and PolicyViolationNotification are not compared.
        /// </summary>
        public override bool Equals(object other)
        {
            bool equal = false;
            if (other is ApplicationPolicy)
            {
                ApplicationPolicy xPolicy = (ApplicationPolicy)other;
                // ID is a Guid struct, so calling Equals on it cannot hit a null.
                equal = ID.Equals(xPolicy.ID)
                  && Action == xPolicy.Action
                  && object.Equals(Name, xPolicy.Name)
                  && IsActive == xPolicy.IsActive;
                // If either list is null, the policies are equal only if both are null. Otherwise
                // the counts must match.
                if (equal)
                    equal = (TargetApplications == null || xPolicy.TargetApplications == null)
                        ? TargetApplications == xPolicy.TargetApplications
                        : System.Linq.Enumerable.Count<Application>(TargetApplications) == System.Linq.Enumerable.Count<Application>(xPolicy.TargetApplications);
                // Compares elements by position, so lists [A, B] and [B, A] are unequal. Each pass
                // re-enumerates both sequences through Count and ElementAt.
                if (equal && TargetApplications != null)
                {
                    for (int i = 0; i < System.Linq.Enumerable.Count<Application>(TargetApplications) && equal != false; i++)
                    {
                        equal = System.Linq.Enumerable.ElementAt<Application>(TargetApplications, i).Equals(System.Linq.Enumerable.ElementAt<Application>(xPolicy.TargetApplications, i));
                    }
                }
            }
            return equal;
        }

        /// <summary>
        /// A null target list hashes like an empty one. That keeps equal policies on equal hashes,
        /// although Equals treats a null list and an empty list as different.
        /// </summary>
        public override int GetHashCode()
        {
            unchecked
            {
                int hash = (int)2166136261;
                hash = (hash * 16777619) ^ (!object.ReferenceEquals(null, this.ID) ? this.ID.GetHashCode() : 0);
                hash = (hash * 16777619) ^ (!object.ReferenceEquals(null, Action) ? Action.GetHashCode() : 0);
                hash = (hash * 16777619) ^ (!object.ReferenceEquals(null, Name) ? Name.GetHashCode() : 0);
                hash = (hash * 16777619) ^ (!object.ReferenceEquals(null, IsActive) ? IsActive.GetHashCode() : 0);
                foreach (var app in TargetApplications ?? Enumerable.Empty<Application>())
                {
                    hash = (hash * 16777619) ^ (!object.ReferenceEquals(null, app) ? app.GetHashCode() : 0);
                }
                return hash;
            }
       }
	}

    /// <summary>
    /// Wrapper so a sequence of policies can be sent as one data contract. List is null until
    /// assigned.
    /// </summary>
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public class ApplicationPoliciesList
    {
        [DataMember]
        public IEnumerable<ApplicationPolicy> List = null;
    }
}
