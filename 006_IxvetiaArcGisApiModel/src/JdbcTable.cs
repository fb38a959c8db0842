/*
 * Serializable table layer with a field list, field error state and schema naming, where a stored
 * field error message overrides the error type's name.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.ArcGisApi.Model.Additional;

namespace Ixvetia.ArcGisApi.Model
{
	[KnownType(typeof(LayerField))]
	[KnownType(typeof(FieldErrorType))]
	[KnownType(typeof(BaseLayer))]
	[DataContract]
	[System.Serializable()]
	public class JdbcTable : BaseLayer, IFieldLayer
	{
		// additional properties
		private string _FieldsErrorMessage;
		
		public JdbcTable()
		{
			if (Fields == null)
				Fields = new List<LayerField>();
		}

		[DataMember]
		public bool IsFieldsQueriedFromService { get; set; }

		[DataMember]
		public List<LayerField> Fields { get; set; }

		[DataMember]
		public FieldErrorType? FieldsError { get; set; }

		[DataMember]
		public string FieldsErrorMessage
		{
			get
			{
				// An empty message counts as unset, so the getter falls back to the error type's
				// name, or returns null if neither is set.
				if (!string.IsNullOrEmpty(_FieldsErrorMessage))
					return _FieldsErrorMessage;
				return FieldsError?.ToString();
			}

			set { _FieldsErrorMessage = value; }
		}

		[DataMember]
		public string SchemaName { get; set; }

		[DataMember]
		public string OwnerName { get; set; }

		public string FullSchemaName {
			get {
				// With owner dbo and schema roads, this gives dbo.roads; without an owner, it
				// returns SchemaName alone.
				if(!string.IsNullOrEmpty(OwnerName))
				{
					return OwnerName + "." + SchemaName;
				}
				return SchemaName;
			}
		}
	}
}
