/*
 * Serializable feature layer model that extends the data source layer with an alias, selection
 * symbology, geometry type, units, a feature class name and a field list with its own error state.
 * When reporting field errors, a stored error message takes precedence over the error type, and
 * the type's name is used only when no message is stored.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.ArcGisApi.Model.Additional;

namespace Ixvetia.ArcGisApi.Model
{
    [KnownType(typeof(LayerField))]
    [KnownType(typeof(BaseLayer))]
    [KnownType(typeof(DataSourceLayer))]
    [KnownType(typeof(GeometryType))]
    [KnownType(typeof(FieldErrorType))]
    [DataContract]
    [System.Serializable()]
    public class FeatureLayer : DataSourceLayer, IFieldLayer
    {
        // additional properties
        private string _FieldsErrorMessage;

        /// <summary>
        /// Nothing sets Fields before this point, so the check always passes and every constructed
        /// layer starts with an empty field list instead of null.
        /// </summary>
        public FeatureLayer()
		{
            if (Fields == null)
                Fields = new List<LayerField>();
		}

		[DataMember]
		public string AliasName { get; set; }

        [DataMember]
        public string SelectionSymbolName { get; set; }

        [DataMember]
        public GeometryType GeometryType { get; set; }

        [DataMember]
        public string[] SelectionSymbol { get; set; }

        [DataMember]
        public EsriUnits? Units { get; set; }

        [DataMember]
        public string SelectionColor { get; set; }

        [DataMember]
        public string FeatureClassName { get; set; }

        /// <summary>
        /// True only when FeatureClassName is set.
        /// </summary>
        public bool IsDataSourceValid
        {
            get
            {
                return FeatureClassName != null;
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
                // An empty string counts as unset, so the getter falls through to the error type's
                // name; with neither set, the result is null.
                if (!string.IsNullOrEmpty(_FieldsErrorMessage))
                    return _FieldsErrorMessage;
                return FieldsError?.ToString();
            }

            set { _FieldsErrorMessage = value; }
        }
    }
}
