using System.Windows;

#region Refactored

namespace Ixvetia.Shared
{
    /// <summary>
    /// AEC and product feature flags.
    /// </summary>
    public static class FeatureFlags
    {
        /// <summary>
        /// Starts false, and nothing in this class ever sets it. Any other code can set it at
        /// runtime because it is a public static field, not a property.
        /// </summary>
        public static bool IsSynOutputServerRetrieved = false;

        /// <summary>
        /// Sets the minimum supported webOffice rest version: yyyyMMdd. Used in conjunction with the 2 properties below.
        /// </summary>
        public static int MinWebOfficeRestVersionDateNeeded { get { return 20180920; } }

        /// <summary>
        /// Sets the minimum supported webOffice rest version: xxx.yyy.zzz.
        /// </summary>
        public static int MinWebOfficeRestVersionNeeded { get { return 106002000; } }

        /// <summary>
        /// Sets the minimum supported webOffice rest version for ConvertImport using wohm format: yyyyMMdd.
        /// </summary>
        public static int MinWebOfficeRestVersionNeededForConvertWebMaps { get { return 20190730; } }

        /// <summary>
        /// Sets the minimum supported webOffice rest version for printing style templates: yyyyMMdd.
        /// </summary>
        public static int MinWebOfficeRestVersionNeededForPrintingTemplates { get { return 20190801; } }

        /// <summary>
        /// Enables both HID 45362 (multiproject edit) and HID 45363 (api cleanup).
        /// </summary>
        public static bool IsOpenMultiProjectEnabled0046969 { get { return _IsOpenMultiProjectEnabled0046969; } set { _IsOpenMultiProjectEnabled0046969 = value; } }
        /// <summary>
        /// Backing field for IsOpenMultiProjectEnabled0046969. It is public, so code can set it
        /// directly as well as through the property, and both routes change the same value. It
        /// starts true, so multi-project editing is on unless something turns it off at runtime. It
        /// is a plain static with no locking, so every thread shares one value.
        /// </summary>
        public static bool _IsOpenMultiProjectEnabled0046969 = true;

        /// <summary>
        /// Use lowercase layer ids to match webapp viewer due to data sources being case sensitive in enterprise geodatabases.
        /// </summary>
        public static bool IsUseLowercaseLayerIds { get { return false; } }

        /// <summary>
        /// Using HID 47445 method to add or move elements to and from groups.
        /// </summary>
        public static bool IsOpenMultiProjectDisabledAddOrMoveElements0047445 { get { return true; } }
    }
}

#endregion // Refactored
