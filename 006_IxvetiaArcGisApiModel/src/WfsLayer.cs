/*
 * Extends BaseLayer with WFS name, namespace and field list, plus a field error code and message.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using Ixvetia.ArcGisApi.Model.Additional;

namespace Ixvetia.ArcGisApi.Model
{
    [KnownType(typeof(BaseLayer))]
    [DataContract]
    [Serializable]
    public class WfsLayer : BaseLayer, IFieldLayer
    {
        [DataMember]
        public string NameWithNamespace { get; set; }

        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public string Namespace { get; set; }

        [DataMember]
        public List<LayerField> Fields { get; set; }

        [DataMember]
        public FieldErrorType? FieldsError { get; set; }

        private string _FieldsErrorMessage;
        [DataMember]
        public string FieldsErrorMessage
        {
            // Falls back in order: a non-empty stored message, then null when FieldsError is null,
            // then the enum's name. Example: an empty message with FieldsError set returns
            // FieldsError.ToString(). Serialization reads this getter, so a derived name is
            // written out and returns as a stored message.
            get
            {
                if (!String.IsNullOrEmpty(this._FieldsErrorMessage))
                {
                    return this._FieldsErrorMessage;
                }
                else if (this.FieldsError == null)
                {
                    return null;
                }
                else
                {
                    return this.FieldsError.ToString();
                }
            }
            set
            {
                this._FieldsErrorMessage = value;
            }
        }
    }
}
