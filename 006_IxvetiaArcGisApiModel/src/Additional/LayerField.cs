/*
 * Describes one layer field as a serializable data contract with naming, display and type flags, a
 * position index and an optional error whose message falls back to the error type's name.
 */
namespace Ixvetia.ArcGisApi.Model.Additional
{
    using System;
    using System.Runtime.Serialization;

    [Serializable]
    [DataContract]
    public class LayerField
    {
        private string _FieldError;

        [DataMember]
        public string Name { get; set; }
        [DataMember]
        public bool IsFieldShown { get; set; } = true;
        [DataMember]
        public string Alias { get; set; }
        [DataMember]
        public bool IsShapeField { get; set; }
        [DataMember]
        public bool IsEnabled { get; set; }
        [DataMember]
        public bool IsAnyShapeField { get; set; }
        [DataMember]
        public bool IsObjectIdField { get; set; }
        [DataMember]
        public bool IsNumType { get; set; }
        [DataMember]
        public bool HasIndex { get; set; }
        [DataMember]
        public bool IsJoinedField { get; set; }
        [DataMember]
        public string Type { get; set; }
        [DataMember]
        public int FieldInx { get; set; } = Int32.MaxValue;

        [DataMember]
        public FieldErrorType? Error { get; set; }

        [DataMember]
        public string ErrorMessage
        {
            // A non-empty explicit message wins; otherwise the Error enum's name is returned, or
            // null when Error is also null. Since this getter is serialized, the fallback text is
            // written out and then read back as an explicit message.
            get { return !string.IsNullOrEmpty(_FieldError) ? _FieldError : Error?.ToString(); }
            set { _FieldError = value; }
        }
    }
}
