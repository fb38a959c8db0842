/*
 * Converts a JDBC schema listing into JdbcTable layers that are appended to a Map.
 * MapSchemaListToMap passes every table of every schema through MapTable, which builds a base
 * table, maps its typed columns to fields and attaches any matching index warning. It then adds an
 * error-only table for each table warning that matches no layer already in the map. Map-wide
 * renumbering runs last. Every layer id comes from the caller's generator, applied to the layer's
 * path.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Helper;
using Ixvetia.WebOffice.Rest.Model;

namespace Ixvetia.ArcGisApi.WcfService.HttpService.HttpService.Mapper
{
  public class JdbcDtoMapper
  {
    internal void MapSchemaListToMap(Map m, SchemaListDto resultDto, bool isFieldsQueriedFromService, Func<string, Guid> idByUriGenerator)
    {
      // When Schemas is null, nothing is added: no tables, no warning tables and no renumbering.
      if (resultDto.Schemas != null)
      {
        foreach (SchemaDto schema in resultDto.Schemas)
        {
          if (schema.Tables != null)
          {
            foreach (TableDto table in schema.Tables)
            {
              m.Layers.Add(MapTable(m, resultDto, schema, table, isFieldsQueriedFromService, idByUriGenerator));
            }
          }
        }

        // This runs after every table has been added, so warnings are matched against the layers
        // just created as well as any earlier ones.
        MapTablesWithWarnings(m, resultDto, idByUriGenerator);
        // This is called once, after all layers, including warning tables, have been added.
        m.UpdateLayerDepthFirstNr(false);
      }
    }

    private void MapTablesWithWarnings(Map m, SchemaListDto resultDto, Func<string, Guid> idByUriGenerator)
    {
      if (resultDto?.Warnings == null) return;
      // DistinctBy keeps the first warning per ElementId. For example, two unmatched warnings for
      // "S.T" produce one table that carries the first warning's description.
      List<Tuple<WarningDto, BaseLayer>> warningAndLayers = resultDto.Warnings?.
        Where(w => string.Equals(w.Type, "JDBC_TABLE_WARNING")).
        DistinctBy(w => w.ElementId).
        Select(w => new Tuple<WarningDto, BaseLayer>(w, m.Layers.FirstOrDefault(l => string.Equals(l.LayerIdentifier, w.ElementId)))).
        ToList();

      IEnumerable<WarningDto> tablesWithoutSchema = warningAndLayers?.
        Where(w => w.Item2 == null).
        Select(w => w.Item1);

      if(tablesWithoutSchema!=null)
      {
        foreach (WarningDto w in tablesWithoutSchema)
        {
          // No TableDto exists for these entries, so the element id serves as both the full name
          // and the display name.
          JdbcTable table = CreateBaseTable(m, w.ElementId, w.ElementId, idByUriGenerator);
          table.ErrorMessage = w.Description;
          m.Layers.Add(table);
        }
      }
    }

    internal JdbcTable MapTable(
      Map m,
      SchemaListDto resultDto,
      SchemaDto schema,
      TableDto table,
      bool isFieldsQueriedFromService,
      Func<string, Guid> idByUriGenerator)
    {
      JdbcTable resultTable = CreateBaseTable(m, table.FullName, table.Name, idByUriGenerator);
      resultTable.SchemaName = schema.Name;
      resultTable.OwnerName = schema.Owner;
      resultTable.IsFieldsQueriedFromService = isFieldsQueriedFromService;

      // inx starts at -1 and is pre-incremented, so the first mapped column gets index 0. Columns
      // with a null Type are dropped before they take an index.
      int inx = -1;
      table.Columns?.
        Where(field => field.Type != null)?.
        ToList()?.
        ForEach(field => resultTable.Fields.Add(MapFeatureTypeField(++inx, field, table.Indexes)));

      // Only the first JDBC_INDEX_WARNING whose ElementId equals this table's FullName is used.
      WarningDto indexWarningForTable = resultDto.Warnings?.
        Where(w => string.Equals(w.Type, "JDBC_INDEX_WARNING")).
        FirstOrDefault(w => string.Equals(w.ElementId, table.FullName));

      if (indexWarningForTable != null)
      {
        // The message is a localised prefix, a space and the trimmed description. It is then
        // copied onto every field already mapped.
        resultTable.FieldsErrorMessage = GlobalisationHelper.LocaliseString("WCF_CONNECTION_HTTP_JDBC_INDEX_FAILED") + " " + indexWarningForTable?.Description?.Trim();
        resultTable.Fields.ForEach(f => f.ErrorMessage = resultTable.FieldsErrorMessage);
      }

      return resultTable;
    }

    internal LayerField MapFeatureTypeField(int fieldInx, ColumnDto field, List<IndexDto> indices)
    {
      return new LayerField
      {
        Name = field.Name,
        Alias = field.Name,
        Type = field.Type?.ToString() ?? "ESRI_FIELD_TYPE_STRING",
        IsJoinedField = false,
        IsEnabled = true,
        HasIndex = indices.Any(i => i.Fields.Any(f => string.Equals(f?.ToLower(), field.Name.ToLower()))),
        IsObjectIdField = IsFieldObjectId(field.Type),
        IsNumType = IsFieldTypeNumeric(field.Type),
        IsAnyShapeField = IsFieldShapeField(field.Type),
        IsShapeField = IsFieldShapeField(field.Type)
      };
    }

    /// <summary>
    /// Only Integer, Float and Number count as numeric; a null type gives false.
    /// </summary>
    internal bool IsFieldTypeNumeric(ColumnDto.TypeEnum? fieldType)
    {
      return
        fieldType == ColumnDto.TypeEnum.Integer ||
        fieldType == ColumnDto.TypeEnum.Float ||
        fieldType == ColumnDto.TypeEnum.Number;
    }

    internal bool IsFieldShapeField(ColumnDto.TypeEnum? fieldType)
    {
      return fieldType == ColumnDto.TypeEnum.Geometry;
    }

    /// <summary>
    /// Rowid columns are the ones flagged as object-id fields.
    /// </summary>
    internal bool IsFieldObjectId(ColumnDto.TypeEnum? fieldType)
    {
      return fieldType == ColumnDto.TypeEnum.Rowid;
    }

    private JdbcTable CreateBaseTable(Map m, string fullName, string name, Func<string, Guid> idByUriGenerator)
    {
      JdbcTable resultLayer = new JdbcTable
      {
        TotalPath = new List<string> { fullName },
        MapName = m.Name,
        FieldsError = null,
        DisplayName = name,
        Visibility = true,
      };
      // TotalPath has one element, so the generator receives the bare full name, for example
      // "SCHEMA.TABLE".
      resultLayer.Id = idByUriGenerator($"{string.Join(",", resultLayer.TotalPath)}");
      resultLayer.Fields = new List<LayerField>();
      resultLayer.Expanded = true;

      return resultLayer;
    }
  }
}
