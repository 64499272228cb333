/*
 * The current time behind an interface, so a caller can be given a fixed clock.
 */
using System;

namespace WebMon.Common.Interfaces
{
    public interface ITime
    {
        DateTime GetCurrentTime();
    }
}
