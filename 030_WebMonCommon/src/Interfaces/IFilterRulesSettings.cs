using System;

namespace WebMon.Common.Interfaces
{
    /// <summary>
    /// The filter rules' settings, handed in by the host that loads the components.
    /// </summary>
    public interface IFilterRulesSettings
    {
        /// <summary>
        /// The rule's place in the order the rules are applied in.
        /// </summary>
        int GetRulePriority(Guid ruleId);
    }
}
