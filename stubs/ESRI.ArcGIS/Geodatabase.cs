// Stand-in for the ArcMap host's ArcObjects (ESRI.ArcGIS.Geodatabase), which no registry serves.
// Only the members this project calls.
using ESRI.ArcGIS.esriSystem;
using ESRI.ArcGIS.Geometry;

namespace ESRI.ArcGIS.Geodatabase
{
    public enum esriWorkspaceType
    {
        esriFileSystemWorkspace = 0,
        esriLocalDatabaseWorkspace = 1,
        esriRemoteDatabaseWorkspace = 2,
    }

    /// <summary>
    /// Only these five types, with ArcObjects' numbers; String (4), OID, Geometry and the other
    /// field types have no name here.
    /// </summary>
    public enum esriFieldType
    {
        esriFieldTypeSmallInteger = 0,
        esriFieldTypeInteger = 1,
        esriFieldTypeSingle = 2,
        esriFieldTypeDouble = 3,
        esriFieldTypeDate = 5,
    }

    public interface IWorkspaceFactory
    {
        UID GetClassID();
    }

    public interface IWorkspace
    {
        IPropertySet ConnectionProperties { get; }
        esriWorkspaceType Type { get; }
        IWorkspaceFactory WorkspaceFactory { get; }
    }

    public interface IDataset
    {
        string Name { get; }
        IName FullName { get; }
        IWorkspace Workspace { get; }
    }

    public interface IGeoDataset
    {
        ISpatialReference SpatialReference { get; }
    }

    public interface IField
    {
        string Name { get; }
        esriFieldType Type { get; }
    }

    public interface IFields
    {
        int FindField(string Name);
    }

    public interface IFieldInfo
    {
        string Alias { get; }
        bool Visible { get; }
    }

    public interface IIndex
    {
        IFields Fields { get; }
    }

    public interface IEnumIndex
    {
        void Reset();
        IIndex Next();
    }

    public interface IIndexes
    {
        int IndexCount { get; }
        IIndex get_Index(int Index);
        IEnumIndex FindIndexesByFieldName(string FieldName);
    }

    public interface ITable
    {
        IFields Fields { get; }
        string OIDFieldName { get; }
        IIndexes Indexes { get; }
    }

    public interface IFeatureClass
    {
        esriGeometryType ShapeType { get; }
        string AliasName { get; }
        IFields Fields { get; }
        IField LengthField { get; }
        IField AreaField { get; }
        string OIDFieldName { get; }
        string ShapeFieldName { get; }
        IIndexes Indexes { get; }
    }

    public interface IRelQueryTable
    {
        ITable SourceTable { get; }
    }
}
