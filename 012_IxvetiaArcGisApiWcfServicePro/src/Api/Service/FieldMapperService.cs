/*
 * Builds the LayerField list for a layer model from ArcGIS fields, flagging numeric, joined,
 * shape-related and object ID fields, visibility, and whether each field has an index.
 * SetFieldInfo first collects special field names from the feature class definition or standalone
 * table and works out whether the display table is joined. It then walks the fields once, calling
 * the CheckIndex methods for the index flag. Lookups that throw are caught and either leave a name
 * null or record a FieldErrorType on the field, so the run continues.
 */
using ArcGIS.Core.Data;
using ArcGIS.Desktop.Mapping;
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;

namespace Ixvetia.ArcGisApi.WcfService.Pro.Api.Service
{
	public class FieldMapperService
    {
		/// <summary>
		/// Overwrites layerModel.Fields with a new list. A null layerModel returns before anything
		/// is touched, and an empty field list leaves Fields empty with FieldsError set to MISSING;
		/// fields itself must not be null.
		/// </summary>
		public void SetFieldInfo(IFieldLayer layerModel, IReadOnlyList<ArcGIS.Core.Data.Field> fields, List<FieldDescription> fieldDescriptions, IDisplayTable featLayerOrTable = null, FeatureClassDefinition featureClassDefinition = null, StandaloneTable standaloneTable = null)
        {
            if (layerModel is null)
            {
                return;
            }

            layerModel.Fields = new List<LayerField>();

            bool isAllJoinedFields = false;

            if (fields.Count <= 0)
            {
                layerModel.FieldsError = FieldErrorType.MISSING;
                return;
            }

			string areaField = null;
			string lenField = null;
            string objectIdField = null;

            // Object ID name taken from the standalone table; if a feature class definition is
            // also given, its OID field replaces this one.
            if (standaloneTable != null)
            {
                objectIdField = standaloneTable.GetFieldDescriptions().Where(fc => fc.Type == FieldType.OID).Select(fc => fc.Name?.ToLower()).FirstOrDefault();
            }

            if (featureClassDefinition != null)
            {
				// Each name is read in its own try, so one failing call leaves only that name
				// null; names are lowercased to compare with lowercased field names.
				try
				{
					areaField = featureClassDefinition.GetAreaField()?.ToLower();
				}
				catch (Exception)
				{
				}

				try
                {
                    objectIdField = featureClassDefinition.GetObjectIDField()?.ToLower();
                }
                catch (Exception)
                {
				}

				try
				{
					lenField = featureClassDefinition.GetLengthField()?.ToLower();
				}
				catch (Exception)
				{
				}
			}

            Table featLayerTable = null;
            Table joinedTable = null;
            string dsSourceName = null;
            // The layer counts as joined only when its table reports a join and GetJoin returns
            // one; a null table or any exception means not joined.
            featLayerTable = featLayerOrTable?.GetTable();

            bool isJoinedLayer = true;
            if (featLayerTable is null)
            {
                isJoinedLayer = false;
            }
            else
            {
                try
                {
                    if (featLayerTable.IsJoinedTable())
                    {
                        var joineed = featLayerTable.GetJoin();
                        if (joineed is null)
                        {
                            isJoinedLayer = false;
                        }
                        else
                        {
							joinedTable = joineed.GetJoinedTable();
							// dsSourceName is set only for a joined layer, and it gates the
							// joined-field flag below.
							dsSourceName = joinedTable.GetName();
						}
					}
                    else
                    {
                        isJoinedLayer = false;
                    }
                }
                catch (Exception)
                {
                    isJoinedLayer = false;
				}
            }

            int index = -1;
            fields.ToList().ForEach(delegate (ArcGIS.Core.Data.Field field)
            {
                index++;

                var fieldModel = new LayerField();
                layerModel.Fields.Add(fieldModel);

                // Date is counted as numeric here alongside the float and integer types.
                fieldModel.IsNumType = field.FieldType == FieldType.Date ||
                    field.FieldType == FieldType.Double ||
                    field.FieldType == FieldType.Single ||
                    field.FieldType == FieldType.SmallInteger ||
                    field.FieldType == FieldType.Integer;

				// A field is flagged joined when its name lacks the joined table's name as prefix;
				// e.g. with joined table Owners, Parcels.ID is flagged and Owners.Name is not.
				if ((isJoinedLayer || isAllJoinedFields) && dsSourceName != null && !field.Name.ToLower().StartsWith($"{dsSourceName.ToLower()}."))
                {
                    fieldModel.IsJoinedField = true;
                }

                var fieldNameLower = field.Name.ToLower();
                // Shape-derived fields are recognised by fixed names plus the definition's own
                // area and length field names; a null areaField or lenField never matches.
                if (string.Equals(fieldNameLower, "shape") ||
					string.Equals(fieldNameLower,areaField) ||
					string.Equals(fieldNameLower, lenField) ||
					string.Equals(fieldNameLower, "shape.area") ||
					string.Equals(fieldNameLower, "shape_area") ||
					string.Equals(fieldNameLower, "shape.length") ||
					string.Equals(fieldNameLower, "shape_length") ||
					string.Equals(fieldNameLower, "shape.len") )
				{
                    fieldModel.IsAnyShapeField = true;
                }

                // False whenever no object ID name was found.
                fieldModel.IsObjectIdField = string.Equals(objectIdField, fieldNameLower);

                fieldModel.Name = field.Name;
                // With no descriptions every field is enabled; otherwise a field needs a visible
                // description whose name matches ignoring case.
                fieldModel.IsEnabled = fieldDescriptions == null || fieldDescriptions.Any(fd => string.Equals(fd.Name?.ToLower(), fieldModel.Name?.ToLower()) && fd.IsVisible);
                fieldModel.Alias = field.AliasName;

                // The definition's shape field gets a spatial index check; every other field gets
                // an attribute index check.
                if (featureClassDefinition != null && string.Equals(featureClassDefinition.GetShapeField().ToLower(), fieldNameLower))
                {
                    fieldModel.IsShapeField = true;
					try
					{
						fieldModel.HasIndex = this.CheckIndexSpatial(featureClassDefinition);
					}
					catch (Exception)
					{
						// Index check failures are stored on the field rather than thrown.
						fieldModel.Error = FieldErrorType.UNKNOWN_SPATIAL_INDEX_ERROR;
					}
				}
                else
                {
                    fieldModel.IsShapeField = false;
					try
					{
                        if (featureClassDefinition != null)
                        {
                            fieldModel.HasIndex = this.CheckIndexAttributive(featureClassDefinition, field.Name);
                        }

                        // When both sources are given, the standalone table's result overwrites
                        // the feature class one.
                        if (standaloneTable != null)
                        {
                            fieldModel.HasIndex = this.CheckIndexAttributive(standaloneTable.GetTable().GetDefinition(), field.Name);
                        }
					}
					catch (Exception)
					{
						fieldModel.Error = FieldErrorType.UNKNOWN_INDEX_ERROR;
					}
				}
			});
        }

		/// <summary>
		/// If the indexes cannot be read, the field is reported as indexed; otherwise it is indexed
		/// when any index contains it.
		/// </summary>
		public bool CheckIndexAttributive(FeatureClassDefinition featureClassDefinition, string fieldName)
		{
			IReadOnlyList<ArcGIS.Core.Data.Index> indexes = null;
			try
			{
				indexes = featureClassDefinition.GetIndexes();
			}
			catch (Exception)
			{
                return true;
			}

			return indexes.Any(i => i.FindField(fieldName) >= 0);
		}

        /// <summary>
        /// Same rule for a plain table, but the field match goes through HasFieldIndex and ignores
        /// case.
        /// </summary>
        public bool CheckIndexAttributive(TableDefinition tableDefinition, string fieldName)
		{
			IReadOnlyList<ArcGIS.Core.Data.Index> indexes = null;
			try
			{
				indexes = tableDefinition.GetIndexes();
			}
			catch (Exception)
			{
                return true;
            }

			return indexes.Any(i => this.HasFieldIndex(i.GetFields(), fieldName));
		}

        /// <summary>
        /// Returns false for null or empty inputs rather than throwing.
        /// </summary>
        private bool HasFieldIndex(IReadOnlyList<ArcGIS.Core.Data.Field> fields, string fieldName)
        {
            if (fields is null || fieldName is null || fields.Count == 0)
            {
                return false;
            }

			return fields.Any(field => string.Equals(field.Name, fieldName, StringComparison.InvariantCultureIgnoreCase));
		}

		/// <summary>
		/// Also reports true when indexes cannot be read. A spatial index is detected as an index
		/// whose name equals the shape field name exactly, case included.
		/// </summary>
		public bool CheckIndexSpatial(FeatureClassDefinition featureClassDefinition)
		{
			IReadOnlyList<ArcGIS.Core.Data.Index> indexes = null;
			try
			{
				indexes = featureClassDefinition.GetIndexes();
			}
			catch (Exception)
			{
				return true;
			}

			var shapeFieldName = featureClassDefinition.GetShapeField();
			return indexes.Any(i => string.Equals(i.GetName(), shapeFieldName));
		}
    }
}
