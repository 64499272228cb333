/*
 * Bit-flag set of weekdays stored as a short, so several days combine with bitwise OR.
 */
using System;
using System.Runtime.Serialization;

namespace WebMon.Upgrade.SettingsContainerV2015SR3
{
    [Flags]
    [DataContract(Namespace = "http://www.landetro.com/WebMonitor/Services/")]
    public enum DaysOfTheWeek : short
    {
        /// <summary>
        /// Each day owns one bit, from 1 for Sunday up to 64 for Saturday.
        /// </summary>
        [EnumMember] Sunday = 1,
        [EnumMember] Monday = 2,
        [EnumMember] Tuesday = 4,
        [EnumMember] Wednesday = 8,
        [EnumMember] Thursday = 16,
        [EnumMember] Friday = 32,
        [EnumMember] Saturday = 64,
        /// <summary>
        /// Sum of all seven bits: 1+2+4+8+16+32+64 = 127.
        /// </summary>
        [EnumMember] AllDays = 127,
    }
}
