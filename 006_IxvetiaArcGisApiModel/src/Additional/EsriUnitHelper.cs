/*
 * Pulls the unit name out of a WKT-style projection string and turns unit names into EsriUnits
 * values. ParseEsriUnits returns a bare name such as degree, and MapStringToEsriUnits can classify
 * that name. The two methods share no state, and the class logger is used only to warn about
 * unknown names.
 */
#nullable enable
using log4net;
using System;
using System.Text.RegularExpressions;
using Ixvetia.Shared.LoggerAdapter;


namespace Ixvetia.ArcGisApi.Model.Additional
{
    // https://developers.arcgis.com/documentation/common-data-types/projection-object.htm
    // Taken from http://resources.arcgis.com/EN/HELP/MAIN/10.1/0001/0001000004sp000000.htm

    public static class EsriUnitHelper
    {
        private static readonly ILog _Logger = new DefaultLoggerAdapter(typeof(EsriUnitHelper));

        // Takes string like 'GEOGCS["WGS 84",DATUM["WGS_1984",SPHEROID["WGS 84",6378137,298.257223563,AUTHORITY["EPSG","7030"]],AUTHORITY["EPSG","6326"]],PRIMEM["Greenwich",0,AUTHORITY["EPSG","8901"]],UNIT["degree",0.01745329251994328,AUTHORITY["EPSG","9122"]],AXIS["Lat",NORTH],AXIS["Long",EAST],AUTHORITY["EPSG","4326"]]' as input and finds defined unit from it. Like: degree and returns: 'degree'
        public static string? ParseEsriUnits(string? prjString)
        {
            if (!string.IsNullOrEmpty(prjString))
            {
                // A match needs a name made only of letters, digits and quotes, followed directly
                // by a comma. A name that contains a space, underscore or dot does not match at
                // all, and in that case null is returned.
                MatchCollection match = Regex.Matches(prjString, @"UNIT\[[a-zA-Z0-9'\""]+,", RegexOptions.IgnoreCase);
                if (match.Count > 0)
                {
                    // CS_PROJECTED-s contain 2. units, CS: and Linear,
                    // we are assuming that the Linear is always the last one
                    return match[match.Count - 1].Groups[0].Value.Replace("\"", "").Replace("'", "").Replace(",", "").Replace("UNIT[", "");
                }
            }

            return null;
        }


        /// <summary>
        /// The name is lowercased first, then tested by substring in a fixed order and only after
        /// that by exact value. Order matters: "nauticalmile" also contains "mile", so it has to be
        /// tested before mile or it would map to esriMiles.
        /// </summary>
        public static EsriUnits? MapStringToEsriUnits(String? name)
        {
            name = name?.ToLower();

            if (name?.Contains("foot") == true || name?.Contains("feet") == true)
            {
                return EsriUnits.esriFeet;
            }

            // Only the plural matches, so a bare "yard" falls through to the unknown-unit warning.
            if (name?.Contains("yards") == true)
            {
                return EsriUnits.esriYards;
            }

            if (name?.Contains("nauticalmile") == true)
            {
                return EsriUnits.esriNauticalMiles;
            }

            if (name?.Contains("mile") == true)
            {
                return EsriUnits.esriMiles;
            }

            if (name?.Contains("inch") == true)
            {
                return EsriUnits.esriInches;
            }

            // Null or empty input returns null and logs nothing. Any other name left over, such as
            // "radian", is logged as a warning and returns esriUnknownUnits.
            switch (name)
            {
                case "m":
                case "meter":
                case "metre":
                    return EsriUnits.esriMeters;
                case "degree":
                case "grad":
                    return EsriUnits.esriDecimalDegrees;
                case null:
                case "":
                    return null;
                default:
                    _Logger.Warn("GetEsriUnit(): Unknown unit " + name);
                    return EsriUnits.esriUnknownUnits;
            }
        }
    }
}
