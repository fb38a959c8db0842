using System.Collections.Generic;
using Ixvetia.ArcGisApi.Model.Additional;

namespace Ixvetia.ArcGisApi.Model
{
    /// <summary>
    /// A layer or table that carries a field list (feature, WFS and standalone table layers).
    /// </summary>
    public interface IFieldLayer
    {
        List<LayerField> Fields { get; set; }

        FieldErrorType? FieldsError { get; set; }
    }
}
