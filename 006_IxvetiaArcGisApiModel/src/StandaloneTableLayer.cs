using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.ArcGisApi.Model.Additional;

namespace Ixvetia.ArcGisApi.Model
{
    [KnownType(typeof(GeometryType))]
    [KnownType(typeof(FieldErrorType))]
    [KnownType(typeof(BaseLayer))]
    [KnownType(typeof(LayerField))]
    [KnownType(typeof(DataSourceLayer))]
    [DataContract]
    [System.Serializable()]
    public class StandaloneTableLayer : DataSourceLayer, IFieldLayer
    {
        // additional properties
        private string _FieldsErrorMessage;

        /// <summary>
        /// Fields always starts as an empty list so callers can add to it without a null check.
        /// </summary>
        public StandaloneTableLayer()
        {
            if (Fields == null)
                Fields = new List<LayerField>();
        }

        [DataMember]
        public string AliasName { get; set; }

        /// <summary>
        /// table name can be null if a table is from a query layer
        /// in query layers, we count it in the geoprocessing tool as a standalone table, but we
        /// use LayerSqlQuery for it. So our view will ignore it, that is why we don't have the ability to edit it.
        /// Instead we will run export geoprocessing tools on it, which is impossible for such tables.
        /// In service directory json query layer tables will look similar to regular tables.
        /// </summary>
        [DataMember]
        public string TableName { get; set; }

        /// <summary>
        /// True when the table name ends in "_attach" in any case; a null name gives false.
        /// </summary>
        public bool IsAttachedTable
        {
            get
            {
                return TableName?.ToLower()?.EndsWith("_attach") == true;
            }
        }

        /// <summary>
        /// True only when TableName is set; per the summary above it is null for tables from a
        /// query layer.
        /// </summary>
        public bool IsDataSourceValid
        {
            get
            {
                return TableName != null;
            }
        }

        [DataMember]
        public List<LayerField> Fields { get; set; }

        [DataMember]
        public FieldErrorType? FieldsError { get; set; }

        [DataMember]
        public string FieldsErrorMessage
        {
            get
            {
                // A message set explicitly wins; otherwise the enum name of FieldsError is used,
                // or null when neither is set.
                if (!string.IsNullOrEmpty(_FieldsErrorMessage))
                    return _FieldsErrorMessage;
                return FieldsError?.ToString();
            }

            set { _FieldsErrorMessage = value; }
        }
    }
}
