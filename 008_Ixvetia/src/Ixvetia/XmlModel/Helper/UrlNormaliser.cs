/*
 * Decides which schema element names have urls that need normalising, by exact comparison against
 * a fixed list of service element constants. Only the decision is made here; no url is rewritten
 * in this code.
 */
using Ixvetia.Shared.Exceptions;
using Ixvetia.XmlModel.Bralemex;

namespace Ixvetia.XmlModel.Helper
{
    /// <summary>
        /// Normalises or rewrites published urls.
        /// </summary>
        public static class UrlNormaliser
            
        {
            /// <summary>
            /// Tags whose urls have to be normalised.
            /// </summary>
            public static bool IsUrlNormaliseElement(string element)
            {
                // Compares with ordinal, case-sensitive string equality against 19 constants. A
                // name that differs only in case or has extra whitespace returns false. A new
                // element type to normalise must be added to this chain, and the first match ends
                // the evaluation.
                return element == BralemexSchemaConstants.ELEMENT_SEARCH_OGC_MAPSERVICE ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_OGC_MAPSERVICE_WMTS ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_WFS_SERVICE ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_OSM_MAPSERVICE ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_FEATURE_SERVICE ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_VECTOR_TILE_SERVICE ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_SERVICE ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_EXTRACT_SERVICE ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_PRINT_SERVICE ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_MAPEXPORT_GPSERVICE ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_MAPEXPORT_SERVICE ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_DYNAMIC_SERVICE ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_EPAPER_SERVICE ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_NETWORKSERVICE ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_HOSTED_SERVICE ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_ONPREMISE_IMAGE_SERVICE ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_GPSERVICE ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_GPPRINTINGTOOLS ||
                       element == BralemexSchemaConstants.ELEMENT_SEARCH_AGS_REST_GEOMETRYSERVICE;
            }
}
}
