/*
 * Pairs a name with the type of limited entity it names.
 */
using System;

namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    public class LimitedEntity
    {
        public LimitedEntityType Type { get; set; }
        public string Name { get; set; }
    }
}
