/*
 * Supplies the local current time as one shared MEF ITime instance.
 */
using System;
using System.ComponentModel.Composition;
using WebMon.Common.Interfaces;

namespace WebMon.JustInTime
{
    [PartCreationPolicy(CreationPolicy.Shared)]
    [Export(typeof(ITime))]
    public class TimeProvider : ITime
    {
        public DateTime GetCurrentTime()
        {
            return DateTime.Now;
        }
    }
}
