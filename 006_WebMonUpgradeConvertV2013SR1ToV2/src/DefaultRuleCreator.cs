using System;

namespace WebMon.Upgrade.ConvertV2013SR1ToV2015
{
    using v2015 = WebMon.Upgrade.SettingsContainerV2015;

    /// <summary>
    /// Creates the default rule that 2015 expects last in the list: it allows what no other rule
    /// matched.
    /// </summary>
    class DefaultRuleCreator
    {
        public v2015.Rule DefaultRule { get; private set; }

        public void CreateDefaultRule()
        {
            DefaultRule = new v2015.Rule
            {
                Action = v2015.FinalAction.Allow,
                RuleInfo = new v2015.RuleInfo
                {
                    Id = Guid.NewGuid(),
                    Name = "Default",
                    IsEnabled = true,
                    LastModified = DateTime.Now,
                    Priority = BasePolicyBuilder.Priority++,
                    Behavior = v2015.RuleBehavior.Default
                },
                Version = Converter.Version2015
            };
        }
    }
}
