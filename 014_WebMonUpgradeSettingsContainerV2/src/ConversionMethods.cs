namespace WebMon.Upgrade.SettingsContainerV2013SR1
{
    /// <summary>
    /// Helper class providing conversions from values stored in db to more readable format.
    /// </summary>
    internal static class ConversionMethods
    {
        /// <summary>
        /// Converts entity type to the UserEntityType enum.
        /// </summary>
        /// <param name="entityType">entity type.</param>
        /// <returns>user entity type.</returns>
        public static UserEntityType ToUserEntityType(this string entityType)
        {
            switch (entityType.ToLowerInvariant())
            {
                case "ip":
                    return UserEntityType.IPAddress;
                case "user":
                    return UserEntityType.User;
                case "group":
                    return UserEntityType.Group;
                default:
                    throw new System.ArgumentOutOfRangeException("Invalid user entity type - " + entityType);
            }
        }

        /// <summary>
        /// Converts integer value returned from DB into WebFilteringPolicyAction.
        /// </summary>
        /// <param name="actionType">action type.</param>
        /// <returns>WebFilteringPolicyAction object.</returns>
        public static WebFilteringPolicyAction ToWebFilteringPolicyAction(this int actionType)
        {
            switch (actionType)
            {
                case 0:
                    return WebFilteringPolicyAction.Allow;
                case 2:
                    return WebFilteringPolicyAction.Block;
                case 3:
                    return WebFilteringPolicyAction.Quarantine;
                case 4:
                    return WebFilteringPolicyAction.Warn;
                default:
                    throw new System.ArgumentOutOfRangeException("Invalid web filtering policy action - " + actionType);
            }
        }

        /// <summary>
        /// Converts integer value returned from DB into PolicyAction.
        /// </summary>
        /// <param name="actionType">action type.</param>
        /// <returns>PolicyAction object.</returns>
        public static PolicyAction ToSecurityPolicyAction(this int actionType)
        {
            switch (actionType)
            {
                case 0:
                    return PolicyAction.WarnAndAllow;
                case 1:
                    return PolicyAction.BlockAndQuarantine;
                case 2:
                    return PolicyAction.BlockAndDelete;
                default:
                    throw new System.ArgumentOutOfRangeException("Invalid virus scanning policy action - " + actionType);
            }
        }

        /// <summary>
        /// Converts period identifier retrieved from DB to Browsing Policy period.
        /// </summary>
        /// <param name="period">string representation of period.</param>
        /// <returns>BrowsingPolicyTimePeriod enum value.</returns>
        public static BrowsingPolicyTimePeriod ToBrowsingPolicyTimePeriod(this string period)
        {
            switch (period.ToLowerInvariant())
            {
                case "day":
                    return BrowsingPolicyTimePeriod.Day;
                case "week":
                    return BrowsingPolicyTimePeriod.Week;
                case "month":
                    return BrowsingPolicyTimePeriod.Month;
                default:
                    throw new System.ArgumentOutOfRangeException("Invalid BrowsingPolicyTimePeriod string - " + period);
            }
        }

        /// <summary>
        /// Converts limited entity type retrieved from DB to strongly typed enum value.
        /// </summary>
        /// <param name="type">string representation of limited entity type.</param>
        /// <returns>LimitedEntityType enum value.</returns>
        public static LimitedEntityType ToLimitedEntityType(this string type)
        {
            switch (type.ToLowerInvariant())
            {
                case "site":
                    return LimitedEntityType.Site;
                case "category":
                    return LimitedEntityType.Category;
                default:
                    throw new System.ArgumentOutOfRangeException("Invalid LimitedTypeEntity string - " + type);
            }
        }

        /// <summary>
        /// Converts integer value retrieved from DB to download control policy action.
        /// </summary>
        /// <param name="actionType">Integer representation of action type.</param>
        /// <returns>PolicyAction enum.</returns>
        public static PolicyAction ToDownloadControlPolicyAction(this int actionType)
        {
            switch (actionType)
            {
                case 0:
                    return PolicyAction.Allow;
                case 2:
                    return PolicyAction.BlockAndDelete;
                case 3:
                    return PolicyAction.BlockAndQuarantine;
                default:
                    throw new System.ArgumentOutOfRangeException("Invalid download control policy action - " + actionType);
            }
        }

        /// <summary>
        /// Converts integer value representing Policy action retrieved from DB to actual policy action.
        /// </summary>
        /// <param name="action">Action in integer format.</param>
        /// <returns>Policy action.</returns>
        public static PolicyAction ToPolicyAction(this int action)
        {
            if (action == 2)
            {
                return PolicyAction.Block;
            }

            return PolicyAction.Allow; 
        }

        /// <summary>
        /// Converts string representation of media type from FireWall DB to MediaType.
        /// </summary>
        /// <param name="mediaType">Media type representation.</param>
        /// <returns>Media type.</returns>
        public static StreamingMediaType ToMediaType(this string mediaType)
        {
            switch (mediaType)
            {
                case "1":
                    return StreamingMediaType.StreamingCategories;
                case "2":
                    return StreamingMediaType.Applications;
                case "3":
                default:
                    return StreamingMediaType.Generic;
            }
        }
    }
}
