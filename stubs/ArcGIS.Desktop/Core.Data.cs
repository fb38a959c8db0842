// Stand-in for the ArcGIS Pro host's SDK (ArcGIS.Core.Data): tables, feature classes, their definitions, fields and indexes,
// built in memory (the constructors are what a stand-in project uses to describe its data).
using System;
using System.Collections.Generic;
using System.Linq;

namespace ArcGIS.Core.Data
{
    public enum FieldType
    {
        SmallInteger,
        Integer,
        Single,
        Double,
        String,
        Date,
        OID,
        Geometry
    }

    public class Field
    {
        /// <summary>
        /// This constructor exists only in this stub. The SDK builds fields from the stored data
        /// and offers no public constructor; it reads the name through GetName.
        /// </summary>
        public Field(string name, FieldType fieldType, string aliasName = null)
        {
            Name = name;
            FieldType = fieldType;
            AliasName = aliasName ?? name;
        }

        public string Name { get; }
        public string AliasName { get; }
        public FieldType FieldType { get; }
    }

    public class Index
    {
        private readonly string _name;
        private readonly IReadOnlyList<Field> _fields;

        public Index(string name, params Field[] fields)
        {
            _name = name;
            _fields = fields;
        }

        public string GetName() => _name;

        public IReadOnlyList<Field> GetFields() => _fields;

        /// <summary>Position of the named field in the index (case-insensitive), -1 when absent.</summary>
        public int FindField(string name)
        {
            for (var i = 0; i < _fields.Count; i++)
                if (string.Equals(_fields[i].Name, name, StringComparison.OrdinalIgnoreCase)) return i;
            return -1;
        }
    }

    public class TableDefinition
    {
        private readonly IReadOnlyList<Field> _fields;
        private readonly IReadOnlyList<Index> _indexes;

        public TableDefinition(IEnumerable<Field> fields, IEnumerable<Index> indexes = null)
        {
            _fields = fields.ToList();
            _indexes = (indexes ?? Enumerable.Empty<Index>()).ToList();
        }

        public IReadOnlyList<Field> GetFields() => _fields;

        public IReadOnlyList<Index> GetIndexes() => _indexes;
    }

    public class FeatureClassDefinition : TableDefinition
    {
        private readonly string _shapeField;

        /// <summary>
        /// This stub returns whatever name the constructor was given, "SHAPE" unless another is
        /// passed, and never checks that such a field exists. The SDK reads the shape field from
        /// the stored feature class.
        /// </summary>
        public FeatureClassDefinition(IEnumerable<Field> fields, IEnumerable<Index> indexes = null, string shapeField = "SHAPE") : base(fields, indexes)
        {
            _shapeField = shapeField;
        }

        public string AreaField { get; set; }
        public string LengthField { get; set; }

        public string GetShapeField() => _shapeField;

        public string GetObjectIDField() => GetFields().FirstOrDefault(f => f.FieldType == FieldType.OID)?.Name;

        public string GetAreaField() => AreaField;

        public string GetLengthField() => LengthField;
    }

    public class Join
    {
        private readonly Table _joinedTable;

        public Join(Table joinedTable)
        {
            _joinedTable = joinedTable;
        }

        public Table GetJoinedTable() => _joinedTable;
    }

    public class Table
    {
        private readonly string _name;
        private readonly TableDefinition _definition;

        public Table(string name, TableDefinition definition)
        {
            _name = name;
            _definition = definition;
        }

        /// <summary>Set when this table is the result of a join.</summary>
        public Join Join { get; set; }

        public string GetName() => _name;

        public TableDefinition GetDefinition() => _definition;

        public bool IsJoinedTable() => Join != null;

        public Join GetJoin() => Join;
    }

    public class FeatureClass : Table
    {
        public FeatureClass(string name, FeatureClassDefinition definition) : base(name, definition)
        {
        }

        public new FeatureClassDefinition GetDefinition() => (FeatureClassDefinition)base.GetDefinition();
    }
}
