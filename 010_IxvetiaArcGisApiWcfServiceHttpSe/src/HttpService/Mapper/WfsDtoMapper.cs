/*
 * Converts a WFS capabilities DTO into map metadata and WfsLayer entries. MapWfsToMap copies the
 * operations and version, collects namespace URIs, then hands each feature type to
 * MapFeatureTypeToLayer. That method maps the fields whose type string is non-empty. Fields are
 * classified by a case-insensitive prefix match on their type string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Shared.Helper;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.Mapper
{
  public class WfsDtoMapper
  {
    /// <summary>
    /// These prefixes are compared against the lowercased field type. Any type starting with
    /// "xsd_int" is already numeric, including "xsd_integer".
    /// </summary>
    public static readonly string FEATURETYPE_XSD_INTEGER = "xsd_integer";
    public static readonly string FEATURETYPE_XSD_INT = "xsd_int";
    public static readonly string FEATURETYPE_XSD_FLOAT = "xsd_float";
    public static readonly string FEATURETYPE_XSD_LONG = "xsd_long";
    public static readonly string FEATURETYPE_XSD_DECIMAL = "xsd_decimal";
    public static readonly string FEATURETYPE_XSD_DOUBLE = "xsd_double";
    public static readonly string FEATURETYPE_GLM = "gml_";

    public void MapWfsToMap(Map m, WfsDto dto, Func<string, Guid> idByUriGenerator)
    {
      m.HttpCapabilities = dto.FeatureTypeOperations?.ToArray();
      m.WfsOperations = dto.Operations?.ToArray();
      m.Version = dto.Version;
      // Null or empty URIs are removed and duplicates collapsed. For example, feature types in
      // namespaces A, A and none give [A].
      m.Namespaces = dto.FeatureTypes?.Select(ft => ft._Namespace?.Uri)?.Where(f => !string.IsNullOrEmpty(f))?.Distinct()?.ToArray();
      dto.FeatureTypes?.ForEach(
        ft =>
          {
            m.Layers.Add(MapFeatureTypeToLayer(ft, m.Name, idByUriGenerator));
          });
    }

    internal WfsLayer MapFeatureTypeToLayer(WfsFeatureTypeDto featureType, string mapname, Func<string, Guid> idByUriGenerator)
    {
      // Name and TotalPath use the cut value, while NameWithNamespace keeps the full name and
      // DisplayName takes the title.
      string displayName = StringHelper.CutBefore(featureType.Name, ":", false, true);
      WfsLayer resultLayer = new WfsLayer
      {
        Name = displayName,
        TotalPath = new List<string> { displayName },
        NameWithNamespace = featureType.Name,
        DisplayName = featureType.Title,
      };
      // The generator input is the cut name alone, because TotalPath has a single element.
      resultLayer.Id = idByUriGenerator($"{string.Join(",", resultLayer.TotalPath)}");
      resultLayer.MapName = mapname;
      resultLayer.Visibility = true;
      resultLayer.Fields = new List<LayerField>();
      resultLayer.Expanded = true;
      resultLayer.Namespace = featureType?._Namespace?.Uri;

      int inx = -1;
      // Fields with a null or empty Type are skipped. inx starts at -1 and is pre-incremented, so
      // the first kept field gets index 0.
      featureType.Fields.Where(field => !string.IsNullOrEmpty(field.Type)).
        ToList().
        ForEach(field => resultLayer.Fields.Add(MapFeatureTypeField(++inx, field)));

      return resultLayer;
    }

    internal LayerField MapFeatureTypeField(int fieldInx, WfsFeatureTypeFieldDto field)
    {
      return new LayerField
      {
        Name = field.Name,
        Alias = field.Name,
        Type = field.Type,
        IsJoinedField = false,
        IsEnabled = true,
        IsObjectIdField = false,
        IsNumType = IsFieldTypeNumeric(field.Type),
        IsAnyShapeField = IsFieldShapeField(field.Type),
        IsShapeField = IsFieldShapeField(field.Type)
      };
    }

    /// <summary>
    /// The type is lowercased before matching, so "XSD_Double" counts as numeric. A null type gives
    /// false.
    /// </summary>
    internal bool IsFieldTypeNumeric(string fieldType)
    {
      return
        fieldType?.ToLower()?.StartsWith(FEATURETYPE_XSD_INTEGER) == true ||
        fieldType?.ToLower()?.StartsWith(FEATURETYPE_XSD_INT) == true ||
        fieldType?.ToLower()?.StartsWith(FEATURETYPE_XSD_FLOAT) == true ||
        fieldType?.ToLower()?.StartsWith(FEATURETYPE_XSD_LONG) == true ||
        fieldType?.ToLower()?.StartsWith(FEATURETYPE_XSD_DECIMAL) == true ||
        fieldType?.ToLower()?.StartsWith(FEATURETYPE_XSD_DOUBLE) == true
        ;
    }

    /// <summary>
    /// Any type beginning with "gml_", in any letter case, is flagged as both a shape field and an
    /// any-shape field.
    /// </summary>
    internal bool IsFieldShapeField(string fieldType)
    {
      return fieldType?.ToLower()?.StartsWith(FEATURETYPE_GLM) == true;
    }
  }
}
