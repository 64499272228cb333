/*
 * Converts a reputation index filter from the older settings container to the newer one, widening
 * it to fixed bands: Start snaps to the lower bound of the band holding it, End to that band's
 * upper bound, and a null filter stays null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WebMon.Upgrade.ConvertV2016SR1ToV11
{
    static class ReputationIndexFilterConverter
    {
        internal static WebMon.Upgrade.SettingsContainerV11.ReputationIndexFilter Convert(
            WebMon.Upgrade.SettingsContainerV2016SR1.ReputationIndexFilter source)
        {
            if (source != null)
            {
                return new WebMon.Upgrade.SettingsContainerV11.ReputationIndexFilter()
                {
                    Start = Adjust(source.Start, AdjustToBoundary.Min),
                    End = Adjust(source.End, AdjustToBoundary.Max)
                };
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Inclusive bands as lower-to-upper pairs covering 0..100 without gaps; e.g. 45 falls in
        /// 21..60, so a Start of 45 becomes 21 and an End of 45 becomes 60.
        /// </summary>
        private static readonly Dictionary<UInt32, UInt32> ranges = new Dictionary<UInt32, UInt32>()
        {
            { 0, 20 }, { 21, 60 }, { 61, 80 }, { 81, 100 }
        };

        private enum AdjustToBoundary { Min, Max };

        private static UInt32 Adjust(UInt32 value, AdjustToBoundary adjustTo)
        {
            UInt32 a;
            UInt32 b;
            UInt32 adjusted;
            foreach (var i in ranges)
            {
                a = i.Key;
                b = i.Value;

                if (value >= a && value <= b)
                {
                    adjusted = (adjustTo == AdjustToBoundary.Min) ? a : b;
                    return adjusted;
                }
            }

            // Only values above 100 get here, so a Start above 100 drops to 0 and an End is capped
            // at 100.
            if (adjustTo == AdjustToBoundary.Min)
            {
                return 0;
            }
            else
            {
                return 100;
            }
        }
    }
}
