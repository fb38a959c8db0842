/*
 * Reads and writes map extents in a project configuration's XML as four doubles in the order xmin,
 * xmax, ymin, ymax. GetExtent finds an extent element by name through an XPath lookup and parses
 * its four coordinate attributes. SetFullExtent gets the full-extent element under the webgis
 * projectconfig from the schema helper, writes the array into it in the same order, and then calls
 * the optional refresh callback. Both methods swallow every exception: GetExtent returns null and
 * SetFullExtent leaves the document as far as it got.
 */
namespace Ixvetia.XmlModel.Bralemex.Service
{
    using Ixvetia.Shared.LoggerAdapter;
    using XmlModel;
    using System;
    using System.Globalization;

    /// <summary>
    /// Handles architectural setExtentsFullButton logic
    /// </summary>
    public class BralemexSchemaExtentService
    {
        /// <summary>
        /// Description: Log4net
        /// </summary>
        private static readonly DefaultLoggerAdapter<BralemexSchemaExtentService> Logger = new DefaultLoggerAdapter<BralemexSchemaExtentService>();

        /// <summary>
        /// Returns the extent of a projectConfiguration
        /// </summary>
        /// <param name="projectConfiguration"></param>
        /// <param name="extentName">syn:webgis/projectconfig/extents/extent (@name = ...)</param>
        /// <returns></returns>
        public double[] GetExtent(IProjectConfiguration projectConfiguration, string extentName)
        {
            // Any exception returns null, such as a null configuration or an attribute that is not
            // a number.
            try {
                Ixvetia.Shared.XmlAdapter.IXmlElement extentsFullButton = projectConfiguration.XmlModel.XMLDocument.EvaluateXPathSingleElement(string.Format(XmlConstants.XPATH_BRALEMEX_SCHEMA_EXTENTS_AND_EXTENT_WITH_NAME_ATTRIBUTE, extentName));
                if (extentsFullButton == null) {
                    return null;
                }
                // A new array holds zeros, so an element that lacks any of the four attributes
                // yields {0, 0, 0, 0} rather than null.
                double[] extent = new double[4];
                if (!extentsFullButton.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_XMIN)
                    || !extentsFullButton.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_XMAX)
                    || !extentsFullButton.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_YMIN)
                    || !extentsFullButton.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_YMAX)) {
                    return extent;
                }

                // Attention: Automatically uses mt decimalwert therefore mst convert it w/ invariant culture
                extent[0] = Convert.ToDouble(extentsFullButton.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_XMIN, false), CultureInfo.InvariantCulture);
                // With the invariant culture, "1234.5" reads as 1234.5 even when the current
                // culture uses a comma as its decimal separator.
                extent[1] = Convert.ToDouble(extentsFullButton.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_XMAX, false), CultureInfo.InvariantCulture);
                extent[2] = Convert.ToDouble(extentsFullButton.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_YMIN, false), CultureInfo.InvariantCulture);
                extent[3] = Convert.ToDouble(extentsFullButton.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_YMAX, false), CultureInfo.InvariantCulture);
                return extent;
            }
            catch {
                return null;
            }
        }

        /// <summary>
        /// Sets the extent of a projectConfiguration
        /// </summary>
        /// <param name="schema">Schema</param>
        /// <param name="xmlModel"></param>
        /// <param name="extent">[left, right, bottom, top]</param>
        /// <param name="refreshElementEvent">Report to presentation that a element was edited</param>
        public void SetFullExtent(BralemexSchema schema, IXmlModel xmlModel, double[] extent, Action<Ixvetia.Shared.XmlAdapter.IXmlElement> refreshElementEvent = null)
        {
            // With a null extent the document is not touched. An array shorter than four throws at
            // the first missing index, and the empty catch hides it after the earlier attributes
            // were written.
            if (extent == null) {
                return;
            }
            try {
                Ixvetia.Shared.XmlAdapter.IXmlElement subElement = schema.AddElementToParentWithSubElementsAndResources(xmlModel, BralemexSchemaConstants.ELEMENT_SEARCH_FULL_EXTENT, BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_PROJECTCONFIG, false, ProjectconfigurationType.WOProject, true);

                // Writing with the invariant culture puts a '.' decimal point in the XML, so
                // GetExtent's invariant parse reads back the same value.
                subElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_XMIN, extent[0].ToString(CultureInfo.InvariantCulture), false);
                subElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_XMAX, extent[1].ToString(CultureInfo.InvariantCulture), false);
                subElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_YMIN, extent[2].ToString(CultureInfo.InvariantCulture), false);
                subElement.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_YMAX, extent[3].ToString(CultureInfo.InvariantCulture), false);

                // The callback runs only after all four attributes are set, so the element it
                // receives is complete.
                if (refreshElementEvent != null) {
                    refreshElementEvent(subElement);
                }
            }
            catch { }
        }
    }
}
