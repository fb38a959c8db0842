/*
 * Common data of the key, keyref and unique identity constraints: a name, a selector XPath, field
 * XPaths and the schema element the constraint belongs to, which is assigned after construction.
 */
namespace Ixvetia.XmlModel.Model.Properties
{
    using System.Collections.ObjectModel;

    public abstract class KeyNodeBase
    {
        private SchemaElementNode _element;
        private string _name = string.Empty;

        private string _selectorXPath = string.Empty;

        internal KeyNodeBase(string name, string selectorXPath, Collection<string> fieldXPath)
        {
            _name = name;
            // The selector is trimmed but the name is kept as given; a null selector throws here.
            _selectorXPath = selectorXPath.Trim();
            FieldXPath = fieldXPath;
        }

        public string Name
        {
            get { return _name; }
        }

        public string SelectorXPath
        {
            get { return _selectorXPath; }
        }

        public Collection<string> FieldXPath { get; }

        public SchemaElementNode Element
        {
            get { return _element; }
            set { _element = value; }
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
