/*
 * Builds the field descriptions for a layer or standalone table model from ArcMap's field
 * metadata. For layers, SetFieldInfo resets the model, then runs SetFieldInfoInternal either
 * inline or on a thread-pool task it waits for, and finally overlays the result cached for that
 * layer. SetFieldInfoInternal walks the ordered field infos, matches each one to a field by alias,
 * classifies it (numeric, joined, shape, object id) and asks the index checkers whether it is
 * indexed. Standalone tables use the same alias matching in their own overload, without the cache.
 * The cache and the running-task counter are static, so every instance and thread shares them.
 */
using ESRI.ArcGIS.Carto;
using ESRI.ArcGIS.Geodatabase;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Shared;
using Ixvetia.Shared.LoggerAdapter;
using System;
using System.Collections.Concurrent;
using System.Threading.Tasks;

namespace Ixvetia.ArcGisApi.WcfService.ArcMap.Api.Service {
    public class FieldMapperService {
        private static log4net.ILog _log = new DefaultLoggerAdapter<FieldMapperService>();

        /// <summary>
        /// Maps each layer object to the model from its last run of SetFieldInfoInternal that
        /// reached the end. The model itself is stored, not a copy of its fields.
        /// </summary>
        private static ConcurrentDictionary<ILayer, IFieldLayer> _Cache = new ConcurrentDictionary<ILayer, IFieldLayer>();
        /// <summary>
        /// Counts background field reads that are in progress. The counter is changed only under a
        /// lock on _Cache.
        /// </summary>
        private static int tasksRunning = 0;
        public void SetFieldInfo(IFieldLayer layerModel, ILayer arcMapLayer) {
            if (layerModel == null) {
                return;
            }

            // Fields and FieldsError are reset first, so a run that returns early leaves an empty
            // list and only the error it sets.
            layerModel.Fields = new System.Collections.Generic.List<LayerField>();
            layerModel.FieldsError = null;

            //Run async to prevent fast invokes of arcmap soapui GET requests deadlocking arcmap
            if (new Random().Next(4) == 0) {
                // Roughly one call in four, drawn by Random.Next(4) == 0, is run on a task, and
                // only while the counter is at two or less; every other call runs inline on the
                // calling thread.
                if (tasksRunning <= 2) {
                    // The call waits for the background task, so the caller gets the fields and
                    // the model is not written after it returns.
                    Task.Run(() => {
                        lock (_Cache) {
                            tasksRunning++;
                        }

                        this.SetFieldInfoInternal(layerModel, arcMapLayer);

                        lock (_Cache) {
                            tasksRunning--;
                        }
                    }).Wait();
                }
                else {
                    this.SetFieldInfoInternal(layerModel, arcMapLayer);
                }
            }
            else {
                this.SetFieldInfoInternal(layerModel, arcMapLayer);
            }

            // Copies cached results over whatever was just set, so a run that fails returns the
            // fields of the layer's last good run.
            if (_Cache.ContainsKey(arcMapLayer)) {
                // This overlay runs after both the inline and the task path, since each path has
                // finished by this point.
                layerModel.Fields = _Cache[arcMapLayer].Fields;
                layerModel.FieldsError = _Cache[arcMapLayer].FieldsError;
            }
        }

        /// <summary>
        /// Error outcomes go to layerModel.FieldsError: CannotBeConverted for unsupported or empty
        /// layers, and Internal for any exception. Only a run that gets through every field info
        /// reaches the cache write at the end.
        /// </summary>
        public void SetFieldInfoInternal(IFieldLayer layerModel, ILayer arcMapLayer) {
            try {
                IOrderedLayerFields orderedFieldsInfoLayer;
                ILayerFields fieldLayer;
                bool isFeatureLayer = false;
                IFeatureLayer featureLayer = null;

                // The geo feature layer is checked before the plain feature layer, so only the geo
                // branch sets isFeatureLayer.
                if (arcMapLayer is IGeoFeatureLayer) {
                    IGeoFeatureLayer geoFeatureLayer = arcMapLayer as IGeoFeatureLayer;
                    if (geoFeatureLayer == null || geoFeatureLayer.DisplayFeatureClass == null) {
                        layerModel.FieldsError = FieldErrorType.CannotBeConverted;
                        return;
                    }

                    isFeatureLayer = true;
                    orderedFieldsInfoLayer = (IOrderedLayerFields)arcMapLayer;
                    fieldLayer = (ILayerFields)arcMapLayer;
                }
                else if (arcMapLayer is IFeatureLayer) {
                    featureLayer = arcMapLayer as IFeatureLayer;
                    if (featureLayer == null || featureLayer.FeatureClass == null) {
                        layerModel.FieldsError = FieldErrorType.CannotBeConverted;
                        return;
                    }

                    // Reading the feature class's Fields makes a failing feature class throw here,
                    // and the outer catch then sets Internal.
                    _ = featureLayer.FeatureClass.Fields;
                    orderedFieldsInfoLayer = (IOrderedLayerFields)arcMapLayer;
                    fieldLayer = (ILayerFields)arcMapLayer;
                }
                else { 
                    layerModel.FieldsError = FieldErrorType.CannotBeConverted;
                    return;
                }

                // A layer with no field infos is reported as CannotBeConverted rather than as an
                // empty field list.
                if (orderedFieldsInfoLayer.FieldInfos.Count <= 0) {
                    layerModel.FieldsError = FieldErrorType.CannotBeConverted;
                    return;
                }

                // featureLayer is assigned again so that both layer branches have it for the
                // FeatureClass reads further down.
                featureLayer = arcMapLayer as IFeatureLayer;

                IDisplayTable displayTable = (IDisplayTable)arcMapLayer;

                bool isJointWithTable = false;

                ITable tableJointedShape = null;
                IRelQueryTable relQueryTable = null;
                IDataset datasetFulljointedTable = null;

                // DisplayTable is the table the layer draws from. When it is a RelQueryTable the
                // layer has a join, and the source table's dataset name is kept for the
                // joined-field test.
                tableJointedShape = displayTable.DisplayTable;

                //Check if feature layer is joined with a non geographic table
                isJointWithTable = true;
                if (tableJointedShape == null) {
                    isJointWithTable = false;
                }
                else {
                    relQueryTable = tableJointedShape as IRelQueryTable;
                    if (relQueryTable == null) {
                        isJointWithTable = false;
                    }
                    else {
                        datasetFulljointedTable = (IDataset)relQueryTable.SourceTable;
                    }
                }

                System.Collections.Generic.List<LayerField> layerFieldModels = new System.Collections.Generic.List<LayerField>();

                //Loop over ALL field INFO
                for (int i = 0; i < orderedFieldsInfoLayer.FieldInfos.Count; i++) {
                    //Try to find the matching field info
                    IField foundArcMapField = null;

                    IFieldInfo currentArcMapField = null;

                    try {
                        bool foundField = false;
                        // i is the position in the ordered field infos, which is the display
                        // order. It becomes FieldInx below.
                        currentArcMapField = orderedFieldsInfoLayer.FieldInfos[i];

                        for (int j = 0; j < fieldLayer.FieldCount; j++) {
                            // The alias comparison is exact and case-sensitive. When aliases
                            // repeat, the first field with that alias wins.
                            if (fieldLayer.get_FieldInfo(j).Alias == currentArcMapField.Alias) {
                                foundArcMapField = fieldLayer.get_Field(j);
                                foundField = true;
                                break;
                            }
                        }

                        if (!foundField) {
                            foundArcMapField = null;
                        }
                    }
                    catch (ArgumentException) {
                    }

                    // Infos that match no field, or that throw an ArgumentException, are skipped.
                    // FieldInx values of the fields that are kept can then have gaps, for example
                    // 0, 1, 3.
                    if (foundArcMapField != null) {
                        IField lengthField = null;
                        IField areaField = null;

                        LayerField layerFieldModel = new LayerField();

                        // Date counts as numeric here together with the double, single and integer
                        // types.
                        layerFieldModel.IsNumType = foundArcMapField.Type == esriFieldType.esriFieldTypeDate ||
                                   foundArcMapField.Type == esriFieldType.esriFieldTypeDouble ||
                                   foundArcMapField.Type == esriFieldType.esriFieldTypeSingle ||
                                   foundArcMapField.Type == esriFieldType.esriFieldTypeInteger ||
                                   foundArcMapField.Type == esriFieldType.esriFieldTypeSmallInteger;

                        // The dataset name is compared case-insensitively as a prefix with a dot.
                        // With a source dataset "Parcels", "PARCELS.AREA" is not a joined field,
                        // while "Owners.NAME" is.
                        if ((isJointWithTable | isFeatureLayer) && 
                            datasetFulljointedTable != null && 
                            !foundArcMapField.Name.ToLower().StartsWith(datasetFulljointedTable.Name.ToLower() + ".")) {
                            layerFieldModel.IsJoinedField = true;
                        }

                        //Figure out of this is the shape field
                        try {
                            // The length and area fields are read inside a try, so a failure
                            // leaves both empty and only the fixed names below are matched.
                            lengthField = featureLayer.FeatureClass.LengthField;
                            areaField = featureLayer.FeatureClass.AreaField;
                        }
                        catch (Exception) {
                        }

                        string lengthFieldShortName = "";
                        string areaFieldShortName = "";

                        if (lengthField != null) {
                            lengthFieldShortName = lengthField.Name;
                        }

                        if (areaField != null) {
                            areaFieldShortName = areaField.Name;
                        }

                        string fieldNameLe = foundArcMapField.Name.ToLower();

                        // The name is lowercased before it is compared. For example "SHAPE_Length"
                        // becomes "shape_length" and is marked as a shape field.
                        if (fieldNameLe.Equals("shape") ||
                            fieldNameLe.Equals(lengthFieldShortName) ||
                            fieldNameLe.Equals(areaFieldShortName) ||
                            fieldNameLe.Equals("shape.area") ||
                            fieldNameLe.Equals("shape_area") ||
                            fieldNameLe.Equals("shape.length") ||
                            fieldNameLe.Equals("shape_length") ||
                            fieldNameLe.Equals("shape.len")) {
                            layerFieldModel.IsAnyShapeField = true;
                        }

                        // OIDFieldName is lowercased for the comparison. If it is null,
                        // Equals(null) returns false.
                        layerFieldModel.IsObjectIdField = fieldNameLe.Equals(featureLayer.FeatureClass.OIDFieldName?.ToLower());

                        // The info's Visible flag feeds both IsEnabled and IsFieldShown.
                        layerFieldModel.IsEnabled = currentArcMapField.Visible;
                        layerFieldModel.IsFieldShown = currentArcMapField.Visible;

                        layerFieldModel.FieldInx = i;
                        layerFieldModel.Name = foundArcMapField.Name;
                        layerFieldModel.Alias = currentArcMapField.Alias;

                        // Only the feature class's real geometry field gets IsShapeField and the
                        // spatial index check. The area and length fields go to the attribute
                        // check.
                        if (featureLayer.FeatureClass.ShapeFieldName.ToLower().Equals(fieldNameLe)) {
                            layerFieldModel.IsShapeField = true;
                            try {
                                layerFieldModel.HasIndex = this.CheckIndexSpatial(featureLayer.FeatureClass);
                            }
                            catch (Exception) {
                                // A failed index check marks only this field with CannotBeChecked
                                // and leaves HasIndex at its default. The other fields are still
                                // processed.
                                layerFieldModel.Error = FieldErrorType.CannotBeChecked;
                            }
                        }
                        else {
                            layerFieldModel.IsShapeField = false;

                            try {
                                layerFieldModel.HasIndex = this.CheckIndexAttributive(featureLayer.FeatureClass, foundArcMapField.Name);
                            }
                            catch (Exception) {
                                layerFieldModel.Error = FieldErrorType.CannotBeChecked;
                            }
                        }

                        layerFieldModels.Add(layerFieldModel);
                    }
                }

                layerModel.Fields = layerFieldModels;

                // The model is stored only after the whole loop has finished. Early returns and
                // exceptions leave the earlier cache entry in place.
                _Cache[arcMapLayer] = layerModel;
            }
            catch (Exception) {
                layerModel.FieldsError = FieldErrorType.Internal;
            }
        }

        /// <summary>
        /// Handles a standalone table without the cache or the task path. Geometry flags stay
        /// false, and only the attribute index check is used.
        /// </summary>
        public void SetFieldInfo(IFieldLayer layerModel, IStandaloneTable arcMapTable) {
            if (layerModel == null) {
                return;
            }

            IOrderedLayerFields orderedFieldsInfoLayer = arcMapTable as IOrderedLayerFields;
            ITableFields fieldLayer = arcMapTable as ITableFields;
            IFields fields = null;

            if (arcMapTable != null) {
                fields = arcMapTable.Table?.Fields;
            }

            // Fields is reset before the checks, so an early return leaves an empty list.
            layerModel.Fields = new System.Collections.Generic.List<LayerField>();
            if (arcMapTable == null || arcMapTable == null) {
                layerModel.FieldsError = FieldErrorType.CannotBeConverted;
                return;
            }
            else if (orderedFieldsInfoLayer.FieldInfos.Count <= 0) {
                layerModel.FieldsError = FieldErrorType.CannotBeConverted;
                return;
            }

            ITable table = null;
            IRelQueryTable relQueryTable = null;
            IDataset dataset = null;

            // The table fields object is cast to IDisplayTable so that the join detection can work
            // the same way as for layers.
            table = ((IDisplayTable)fieldLayer).DisplayTable;

            bool isJointWithTable = true;
            if (table == null) {
                isJointWithTable = false;
            }
            else {
                relQueryTable = table as IRelQueryTable;
                if (relQueryTable == null) {
                    isJointWithTable = false;
                }
                else {
                    dataset = (IDataset)relQueryTable.SourceTable;
                }
            }

            System.Collections.Generic.List<LayerField> layerFieldModels = new System.Collections.Generic.List<LayerField>();

            //Loop over ALL field INFO
            for (int i = 0; i < orderedFieldsInfoLayer.FieldInfos.Count; i++) {
                //Try to find the matching field info
                IField foundArcMapField = null;

                IFieldInfo currentArcMapField = null;

                try {
                    bool foundField = false;
                    currentArcMapField = orderedFieldsInfoLayer.FieldInfos[i];

                    for (int j = 0; j < fieldLayer.FieldCount; j++) {
                        if (fieldLayer.get_FieldInfo(j).Alias == currentArcMapField.Alias) {
                            foundArcMapField = fieldLayer.get_Field(j);
                            foundField = true;
                            break;
                        }
                    }

                    if (!foundField) {
                        foundArcMapField = null;
                    }
                }
                catch (ArgumentException) {
                }

                if (foundArcMapField != null) {
                    LayerField layerFieldModel = new LayerField();

                    layerFieldModel.IsNumType = foundArcMapField.Type == esriFieldType.esriFieldTypeDate ||
                               foundArcMapField.Type == esriFieldType.esriFieldTypeDouble ||
                               foundArcMapField.Type == esriFieldType.esriFieldTypeSingle ||
                               foundArcMapField.Type == esriFieldType.esriFieldTypeInteger ||
                               foundArcMapField.Type == esriFieldType.esriFieldTypeSmallInteger;

                    // Unlike the layer overload, only an actual join can set IsJoinedField here.
                    if (isJointWithTable && dataset != null && !foundArcMapField.Name.ToLower().StartsWith(dataset.Name.ToLower() + ".")) {
                        layerFieldModel.IsJoinedField = true;
                    }

                    //Normal fields are always attributive
                    string fieldNameLe = foundArcMapField.Name.ToLower();
                    layerFieldModel.IsAnyShapeField = false;
                    layerFieldModel.IsObjectIdField = fieldNameLe.Equals(arcMapTable.Table.OIDFieldName?.ToLower());

                    layerFieldModel.IsEnabled = currentArcMapField.Visible;
                    layerFieldModel.IsFieldShown = currentArcMapField.Visible;

                    layerFieldModel.FieldInx = i;
                    layerFieldModel.Name = foundArcMapField.Name;
                    layerFieldModel.Alias = currentArcMapField.Alias;

                    layerFieldModel.IsShapeField = false;
                    try {
                        // arcMapTable.Table is an ITable, so the public ITable overload of
                        // CheckIndexAttributive runs here.
                        layerFieldModel.HasIndex = this.CheckIndexAttributive(arcMapTable.Table, foundArcMapField.Name);
                    }
                    catch (Exception) {
                        layerFieldModel.Error = FieldErrorType.CannotBeChecked;
                    }

                    layerFieldModels.Add(layerFieldModel);
                }

                layerModel.Fields = layerFieldModels;
            }
        }

        /// <summary>
        /// Returns true as soon as any index of the table contains the field, using FindField !=
        /// -1. A table with no indexes returns false.
        /// </summary>
        public bool CheckIndexAttributive(ITable table, string fieldName) {
            IIndexes tableIndexes = null;

            try {
                tableIndexes = table.Indexes;
            }
            catch (Exception) {
                return true; // If indexes cannot be accessed, assume no issue
            }

            // Each index's Fields may be null. That index is then skipped and does not count as a
            // match.
            for (int i = 0; i < tableIndexes.IndexCount; i++) {
                IIndex tableIndex = tableIndexes.get_Index(i);
                IFields tableIndexFields = tableIndex.Fields;

                if (tableIndexFields != null && tableIndexFields.FindField(fieldName) != -1) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Chosen by overload resolution when an IFeatureClass is passed. Its outcomes are the same
        /// as the ITable version: true on a match or when the indexes can't be read, false
        /// otherwise.
        /// </summary>
        private bool CheckIndexAttributive(IFeatureClass featureClass, string fieldName) {
            IIndexes featureClassIndexes = null;

            try {
                featureClassIndexes = featureClass.Indexes;
            }
            catch (Exception) {
                return true;
            }

            for (int i = 0; i < featureClassIndexes.IndexCount; i++) {
                IIndex featureClassIndex = featureClassIndexes.get_Index(i);
                IFields featureClassIndexFields = featureClassIndex.Fields;

                if (featureClassIndexFields != null && featureClassIndexFields.FindField(fieldName) != -1) {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Any index that covers the shape field counts, whatever its kind. True means at least one
        /// such index was found, or the indexes couldn't be read.
        /// </summary>
        private bool CheckIndexSpatial(IFeatureClass featureClass) {
            IIndexes featureClassIndexes = null;

            try {
                featureClassIndexes = featureClass.Indexes;
            }
            catch (Exception) {
                //If indexes cannot be accessed fine
                return true;
            }

            string shapeField = featureClass.ShapeFieldName;

            IEnumIndex spatialIndexs = featureClassIndexes.FindIndexesByFieldName(shapeField);
            // Reset puts the enumerator at its start, so Next returns the first matching index, or
            // null when there is none.
            spatialIndexs.Reset();
            IIndex spatialIndex = spatialIndexs.Next();

            return spatialIndex != null;
        }
    }
}
