/*
 * Holds one cleanup category choice with its display name, tooltip and include flag, and converts
 * between the CleanupType enum and localised label text in both directions. CleanupTypeString
 * turns the enum into a label, and GetCleanupTypeFromString turns a label back into the enum. Both
 * use the same resource keys, which must stay in step for a label to round-trip.
 */
using System;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.XmlModel.Bralemex.Model
{
    public class CleanupTypeDto
    {
        /// <summary>
        /// If true: include in cleanup
        /// </summary>
        public bool UseForCleanUp { get; set; }

        public string Name { get; set; }

        public string ToolTip { get; set; }

        public CleanupType CleanupType { get; set; }

        /// <summary>
        /// Any value not named in the switch, including All and Unknown, falls to the default and
        /// gets the "Cleanup.All" label. An Unknown DTO therefore shows the All label, and that
        /// label parses back as All.
        /// </summary>
        public string CleanupTypeString
        {
            get
            {
                switch (CleanupType)
                {
                    case CleanupType.Layers:
                        return GlobalisationHelper.LocaliseString("Cleanup.Layers");
                    case CleanupType.MapServices:
                        return GlobalisationHelper.LocaliseString("Cleanup.Mapservices");
                    case CleanupType.MapViews:
                        return GlobalisationHelper.LocaliseString("Cleanup.Mapviews");
                    case CleanupType.Tables:
                        return GlobalisationHelper.LocaliseString("Cleanup.Tables");
                    case CleanupType.NoType:
                        return GlobalisationHelper.LocaliseString("Cleanup.NoType");
                    default:
                        return GlobalisationHelper.LocaliseString("Cleanup.All");
                }
            }
        }

        public CleanupTypeDto(CleanupType type, string name, string toolTip, bool useForCleanUp)
        {
            CleanupType = type;
            Name = name;
            ToolTip = toolTip;
            UseForCleanUp = useForCleanUp;
        }

        /// <summary>
        /// Lowercases both sides before comparing, so "LAYERS" matches a label localised as
        /// "Layers". Null, empty, whitespace or unmatched input gives Unknown. The checks run in
        /// order from All, so if two keys localise to the same text the earlier check wins.
        /// </summary>
        public CleanupType GetCleanupTypeFromString(string ctString)
        {
            if (string.IsNullOrWhiteSpace(ctString))
            {
                return CleanupType.Unknown;
            }

            if (ctString.ToLower() == GlobalisationHelper.LocaliseString("Cleanup.All").ToLower())
            {
                return CleanupType.All;
            }
            
            if (ctString.ToLower() == GlobalisationHelper.LocaliseString("Cleanup.Layers").ToLower())
            {
                return CleanupType.Layers;
            }

            if (ctString.ToLower() == GlobalisationHelper.LocaliseString("Cleanup.Mapservices").ToLower())
            {
                return CleanupType.MapServices;
            }

            if (ctString.ToLower() == GlobalisationHelper.LocaliseString("Cleanup.Mapviews").ToLower())
            {
                return CleanupType.MapViews;
            }

            if (ctString.ToLower() == GlobalisationHelper.LocaliseString("Cleanup.Tables").ToLower())
            {
                return CleanupType.Tables;
            }

            if (ctString.ToLower() == GlobalisationHelper.LocaliseString("Cleanup.NoType").ToLower())
            {
                return CleanupType.NoType;
            }

            return CleanupType.Unknown;
        }
    }
}
