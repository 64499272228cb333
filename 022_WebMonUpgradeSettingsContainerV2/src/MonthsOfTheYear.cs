/*
 * Flag set of calendar months stored as a short, so several months combine with bitwise OR into
 * one value.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015
{
    [Flags]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum MonthsOfTheYear : short
    {
        [EnumMember] January = 1,
        [EnumMember] February = 2,
        [EnumMember] March = 4,
        [EnumMember] April = 8,
        [EnumMember] May = 16,
        [EnumMember] June = 32,
        [EnumMember] July = 64,
        [EnumMember] August = 128,
        [EnumMember] September = 256,
        [EnumMember] October = 512,
        [EnumMember] November = 1024,
        [EnumMember] December = 2048,
        /// <summary>
        /// 4095 has all twelve month bits set (1 + 2 + ... + 2048), the same as OR-ing every month.
        /// </summary>
        [EnumMember] AllMonths = 4095,
    }
}
