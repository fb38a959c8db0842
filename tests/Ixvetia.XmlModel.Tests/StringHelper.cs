namespace Ixvetia.XmlModel.Tests
{
    /// <summary>
    /// Names, values and expected XML of the first commit's common-ground test.
    /// </summary>
    internal static class StringHelper
    {
        internal static string GetProjectElementName() => "project";

        internal static string GetQueryElementName() => "query";

        /// <summary>The element each simple project document starts with.</summary>
        internal static string GetSimpleProject() => GetProjectElementName();

        internal static string GetProjectAndQueryElementXml() => "<project /><query />";

        internal static string GetProjectOnlyXml() => "<query />";

        internal static string GetInputSpatialReferenceAttributeName() => "inSR";

        internal static string GetOutputSpatialReferenceAttributeName() => "outSR";

        internal static string GetLatLonWkidString() => "4326";

        internal static string GetAlternateLatLonWkidString() => "4258";

        /// <summary>The value the merge writes where the documents differ.</summary>
        internal static string GetBlankAttributeValue() => "@+-#-NOT_EQUAL-#-+@";
    }
}
