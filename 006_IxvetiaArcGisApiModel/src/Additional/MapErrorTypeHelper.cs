/*
 * Converts integer error codes to MapErrorType and turns undefined or failing values into
 * UnknownError.
 */
namespace Ixvetia.ArcGisApi.Model.Additional
{
    using System;

    public static class MapErrorTypeHelper
    {
        public static MapErrorType? GetMapErrorTypeFromInteger(int? errorCode)
        {
            // A null code stays null rather than becoming UnknownError.
            MapErrorType? mapError = null;

            if (errorCode != null)
            {
                mapError = MapErrorTypeHelper.GetMapErrorTypeFromInteger(errorCode.Value);
            }
            return mapError;
        }

        public static MapErrorType GetMapErrorTypeFromInteger(int integerValue)
        {
            MapErrorType mapError;
            try
            { 
               // IsDefined needs an exact declared member, so an undeclared code yields
               // UnknownError instead of an unnamed cast value.
               mapError = Enum.IsDefined(typeof(MapErrorType), integerValue) ? (MapErrorType) integerValue : MapErrorType.UnknownError;
            }
            catch (Exception)
            {
               // Any exception from the check also yields UnknownError.
               mapError = MapErrorType.UnknownError;
            }

            return mapError;
        }
    }
}
