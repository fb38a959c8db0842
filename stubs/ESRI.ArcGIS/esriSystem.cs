// Stand-in for the ArcMap host's ArcObjects (ESRI.ArcGIS.esriSystem), which no registry serves.
// Only the members this project calls.
using System.Collections.Generic;
using System.Linq;

namespace ESRI.ArcGIS.esriSystem
{
    public enum esriExtensionState
    {
        esriESEnabled = 1,
        esriESDisabled = 2,
        esriESUnavailable = 4,
    }

    public interface IExtension
    {
        string Name { get; }
        void Startup(ref object initializationData);
        void Shutdown();
    }

    public interface IExtensionConfig
    {
        string ProductName { get; }
        string Description { get; }
        esriExtensionState State { get; set; }
    }

    public interface IVariantStream
    {
    }

    public interface IPersistVariant
    {
        UID ID { get; }
        void Load(IVariantStream Stream);
        void Save(IVariantStream Stream);
    }

    /// <summary>A VARIANT value: embedded interop types show it as dynamic.</summary>
    public interface UID
    {
        /// <summary>
        /// UID here has only Value; ArcObjects' UID also has SubType, Compare and Generate.
        /// </summary>
        dynamic Value { get; set; }
    }

    public class UIDClass : UID
    {
        public dynamic Value { get; set; }
    }

    public interface IName
    {
        string NameString { get; }
    }

    public interface IPropertySet
    {
        void SetProperty(string Name, object Value);
        object GetProperty(string Name);
        void GetAllProperties(out object names, out object values);
    }

    /// <summary>A property set: names are matched case-insensitively, as in ArcObjects.</summary>
    public class PropertySetClass : IPropertySet
    {
        private readonly Dictionary<string, object> _Properties = new Dictionary<string, object>(System.StringComparer.OrdinalIgnoreCase);

        public void SetProperty(string Name, object Value) => _Properties[Name] = Value;

        public object GetProperty(string Name) => _Properties.TryGetValue(Name, out var value) ? value : null;

        public void GetAllProperties(out object names, out object values)
        {
            names = _Properties.Keys.Cast<object>().ToArray();
            values = _Properties.Values.ToArray();
        }
    }
}
