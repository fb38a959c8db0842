/*
 * Geometry types of feature layers, kept as a serialisable data contract so that both ends
 * exchange the same numbers. The members carry explicit values because these values are what
 * travels over the wire.
 */
using System.Runtime.Serialization;

namespace Ixvetia.ArcGisApi.Model.Additional
{
    /// <summary>
    /// Geometry type of a feature layer; names and values of esriGeometryType (wire values of the
    /// generated client copy).
    /// </summary>
    [DataContract(Name = "GeometryType", Namespace = "http://schemas.datacontract.org/2004/07/Ixvetia.ArcGisApi.Model.Additional")]
    public enum GeometryType : int
    {
        /// <summary>
        /// Null is 0, so an unset or default value reads as no geometry.
        /// </summary>
        [EnumMember] esriGeometryNull = 0,
        [EnumMember] esriGeometryPoint = 1,
        [EnumMember] esriGeometryMultipoint = 2,
        [EnumMember] esriGeometryPolyline = 3,
        [EnumMember] esriGeometryPolygon = 4,
        [EnumMember] esriGeometryEnvelope = 5,
        [EnumMember] esriGeometryPath = 6,
        [EnumMember] esriGeometryAny = 7,
        /// <summary>
        /// The numbering skips 8, 10 and 12, so members must keep their explicit values; letting
        /// them number themselves in order would shift every later value.
        /// </summary>
        [EnumMember] esriGeometryMultiPatch = 9,
        [EnumMember] esriGeometryRing = 11,
        [EnumMember] esriGeometryLine = 13,
        [EnumMember] esriGeometryCircularArc = 14,
        [EnumMember] esriGeometryBezier3Curve = 15,
        [EnumMember] esriGeometryEllipticArc = 16,
        [EnumMember] esriGeometryBag = 17,
        [EnumMember] esriGeometryTriangleStrip = 18,
        [EnumMember] esriGeometryTriangleFan = 19,
        [EnumMember] esriGeometryRay = 20,
        [EnumMember] esriGeometrySphere = 21,
        [EnumMember] esriGeometryTriangles = 22,
    }
}
