/*
 * Represents a named schema element whose content model sits in Child, with attributes,
 * annotations, key, keyref and unique constraints, and a Parent link. CreateElement builds the
 * node, binds the constraint lists back to it and makes it Parent of each element in its possible
 * children. It then wraps the node in a SchemaMultiplierNode unless it occurs exactly once. The
 * Parent chain drives the path builders, whose slash-joined name paths are compared with
 * IXmlElement paths, while FindElement walks a slash path downward.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Xml.Schema;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Model.Properties;

namespace Ixvetia.XmlModel.Model
{
    public class SchemaElementNode : SchemaNodeBase, IDefaultAttributeProvider
    {
        private Collection<AnnotationNode> _annotationNodes = new Collection<AnnotationNode>();

        private Collection<AttributeNodeBase> _attributeNodeBases = new Collection<AttributeNodeBase>();
        /// <summary>
        /// Cache for PossibleChildren. It stays null until the property is first read and is not
        /// reset afterwards.
        /// </summary>
        private HashSet<SchemaElementNode> _possibleChildren;

        /// <summary>
        /// The constructor is protected, so instances come from CreateElement or from subclasses. A
        /// new node starts with no restriction and an empty default value.
        /// </summary>
        protected SchemaElementNode(string name)
        {
            Name = name;
            SimpleTypeElementRestriction = SchemaSimpleTypeElementRestriction.None;
            SimpleTypeElementRestrictionDefaultValue = "";
        }

        public SchemaSimpleTypeElementRestriction SimpleTypeElementRestriction { get; set; }

        public string SimpleTypeElementRestrictionDefaultValue { get; set; }

        public SimpleType.SchemaRestrictionString SimpleTypeElementRestrictionStringWithRestriction { get; set; }

        public string Name { get; set; }

        public SchemaNodeBase Child { get; set; }

        public Collection<KeyNode> Keys => _keys;

        internal Collection<KeyRefNode> GetElement()
        {
            return _keyRefs;
        }

        public Collection<AttributeNodeBase> Attributes => _attributeNodeBases;
        public Collection<AnnotationNode> AnnotationElements => _annotationNodes;
        public SchemaElementNode Parent { get; set; }
        private Collection<KeyRefNode> _keyRefs = new Collection<KeyRefNode>();
        private Collection<KeyNode> _keys = new Collection<KeyNode>();
        private Collection<UniqueNode> _uniques = new Collection<UniqueNode>();


        /// <summary>
        /// Replaces the list by reference and points each entry's Element back to this node. A null
        /// list throws in the loop. ChSetUniques and ChSetKeys follow the same rule.
        /// </summary>
        internal void ChSetKeyRefs(Collection<KeyRefNode> keyRefs)
        {
            _keyRefs = keyRefs;
            foreach (var keyReference in keyRefs)
            {
                keyReference.Element = this;
            }
        }

        internal void ChSetUniques(Collection<UniqueNode> uniques)
        {
            _uniques = uniques;
            foreach (var unique in uniques)
            {
                unique.Element = this;
            }
        }

        internal void ChSetKeys(Collection<KeyNode> keys)
        {
            _keys = keys;
            foreach (var key in keys)
            {
                key.Element = this;
            }
        }

        /// <summary>
        /// Child must be set before PossibleChildren is read, because that first read computes and
        /// caches the set from Child. The keys, keyref and unique lists must not be null. The
        /// annotationNodes list is stored as given, and attributeDefault becomes
        /// SimpleTypeElementRestrictionDefaultValue.
        /// </summary>
        internal static SchemaNodeBase CreateElement(HashSet<SchemaNodeBase> allNodeBases,
            string name,
            string attributeDefault, 
            Collection<AnnotationNode> annotationNodes, 
            decimal minOccurs,
            decimal maxOccurs, 
            Collection<KeyNode> keys,
            Collection<KeyRefNode> keyRefNodes,
            Collection<UniqueNode> uniqueNodes,
            SchemaNodeBase childNode)
        {
            var elementNode = new SchemaElementNode(name);
            elementNode._annotationNodes = annotationNodes;
            elementNode.Child = childNode;
            elementNode.SimpleTypeElementRestrictionDefaultValue = attributeDefault;
            elementNode.ChSetKeys(keys);
            elementNode.ChSetKeyRefs(keyRefNodes);
            elementNode.ChSetUniques(uniqueNodes);

            // Each element reachable as a possible child gets this node as Parent, which the path
            // builders later follow upward.
            foreach (var node in elementNode.PossibleChildren)
            {
                node.Parent = elementNode;
            }

            // An element that occurs exactly once is registered and returned as it is. Any other
            // pair, e.g. minOccurs 0 and maxOccurs 1, returns a SchemaMultiplierNode wrapping the
            // element. In that case only the wrapper is added to allNodeBases, which may be null.
            if (minOccurs == 1 && maxOccurs == 1)
            {
                if (allNodeBases != null)
                {
                    allNodeBases.Add(elementNode);
                }

                return elementNode;
            }

            {
                SchemaNodeBase mnode = new SchemaMultiplierNode(minOccurs, maxOccurs, elementNode);
                if (allNodeBases != null)
                {
                    allNodeBases.Add(mnode);
                }

                return mnode;
            }
        }

        /// <summary>
        /// Builds a new collection on every call, holding Child or nothing, so changing the result
        /// does not change the node.
        /// </summary>
        public override Collection<SchemaNodeBase> GetChildren()
        {
            var s = new Collection<SchemaNodeBase>();
            if (Child == null)
            {
                return s;
            }
            s.Add(Child);
            return s;
        }

        /// <summary>
        /// Content is set only through Child, and this call always throws.
        /// </summary>
        public override void AddChild(SchemaNodeBase child)
        {
            throw new Ixvetia.Shared.Exceptions.XmlSchemaException("ELEMENT NODE CANNOT HAVE CHILDREN");
        }

        /// <summary>
        /// Delegates to Child, so a node without content resolves to null instead of to itself.
        /// </summary>
        internal override SchemaNodeBase ResolveNode()
        {
            return Child == null ? null : Child.ResolveNode();
        }

        internal override SchemaElementNode GetFirstElement()
        {
            return this;
        }

        internal override void CollectElements(Collection<SchemaElementNode> elementNode)
        {
            elementNode.Add(this);
        }

        public Collection<AnnotationNode> GetAnnotationsByType(AnnotationNode.AnnotationType type)
        {
            return
                AnnotationElements
                    .Where(a => a.TypeOfAnnotation == type).ToCollection();
        }

        public Collection<AnnotationNode> GetAnnotationsApp()
        {
            return GetAnnotationsByType(AnnotationNode.AnnotationType.AppInfo);
        }

        /// <summary>
        /// returns an app info content by a source
        /// </summary>
        public Collection<string> GetAnnotationsAppInfoBySource(string source)
        {
            return
                GetAnnotationsApp()
                    .Where(a => a.Source != null && a.Source.Equals(source))
                    .Where(a => a.Content != null)
                    .Select(a => a.Content).ToCollection();
        }

        public bool HasAnnotationsAppInfoBySource(string source)
        {
            return GetAnnotationsAppInfoBySource(source).Any();
        }

        /// <summary>
        /// returns an app info content by a source and a content
        /// </summary>
        public Collection<string> GetAnnotationsAppInfoBySourceAndContent(string source, string content)
        {
            // Each returned string equals content, so the result mainly tells how many matching
            // appinfo entries exist.
            return
                GetAnnotationsApp().Where(a => a.Source != null && a.Source.Equals(source))
                    .Where(a => a.Content != null && a.Content.Equals(content)).Select(a => a.Content).ToCollection();
        }

        /// <summary>
        /// Computed lazily from Child by GetPossibleChildren and cached. Later changes to Child do
        /// not reach the cached set.
        /// </summary>
        public HashSet<SchemaElementNode> PossibleChildren
        {
            get
            {
                if (_possibleChildren == null)
                {
                    _possibleChildren = GetPossibleChildren(new HashSet<SchemaElementNode>(), Child);
                }

                return _possibleChildren;
            }
        }

        /// <summary>
        /// Matches one slash-separated segment per level. For "a/b/c" this node must be named "a",
        /// then each ElementChildren entry is tried with "b/c", and the first non-null hit wins.
        /// The result is null when the first segment differs or no child matches the rest. A
        /// trailing slash leaves an empty rest, so "a/" returns this node.
        /// </summary>
        internal SchemaElementNode FindElement(string path)
        {
            var pos = path;
            var rest = "";
            if (path.Contains("/"))
            {
                pos = path.Split('/')[0];
                rest = path.Substring(pos.Length + 1);
            }

            if (Name.Equals(pos))
            {
                if (string.IsNullOrEmpty(rest))
                {
                    return this;
                }

                foreach (var c in ElementChildren)
                {
                    var si = c.FindElement(rest);
                    if (si != null)
                    {
                        return si;
                    }
                }

                return null;
            }

            return null;
        }

        internal Collection<SchemaElementNode> GetElementPath()
        {
            return BuildElementPath(new Collection<SchemaElementNode>(), this);
        }

        /// <summary>
        /// Recurses up to the root before adding, so the list runs root first. For example, root
        /// "a" with child "b" gives [a, b], and GetPathWithSlashes turns the names into "a/b".
        /// </summary>
        internal static Collection<SchemaElementNode> BuildElementPath(
            Collection<SchemaElementNode> path,
            SchemaElementNode node)
        {
            if (node.Parent != null && node.Parent != null)
            {
                BuildElementPath(path, node.Parent);
            }

            path.Add(node);
            return path;
        }

        public string GetPathWithSlashes()
        {
            return string.Join(
                "/"
                , GetNamePath());
        }

        public string GetPathWithSlashesAndEnglishGermanNames(
            string lang,
            Func<string, bool> filterElements = null
        )
        {
            // Each segment has the form "<appinfo content> (<Name>)". When lang does not start
            // with GlobalisationSettings.TWO_LETTER_EN, the first appinfo content is used,
            // otherwise the second. A missing content leaves the text empty, e.g. " (b)". The lang
            // argument must not be null, and filtered names are left out.
            return string.Join(
                "/"
                ,
                GetPathFromParent(null,filterElements).Select(
                    e => $"{(!lang.StartsWith(GlobalisationSettings.TWO_LETTER_EN) ? e.GetAnnotationsApp().FirstOrDefault()?.Content : e.GetAnnotationsApp().Skip(1).FirstOrDefault()?.Content)} ({e.Name})")
            );
        }

        /// <summary>
        /// Walks up the Parent chain and inserts each node at index 0, so the list ends root first.
        /// A filter that returns true drops that node, but the walk still continues past it. A
        /// supplied path list is extended in place.
        /// </summary>
        public List<SchemaElementNode> GetPathFromParent(
            List<SchemaElementNode> path = null,
            Func<string, bool> filterElements = null
        )
        {
            if (path == null)
            {
               path = new List<SchemaElementNode>(); 
            }

            if (filterElements == null || !filterElements(Name))
            {
                path.Insert(0,this);
            }

            if (Parent != null)
            {
                return Parent.GetPathFromParent(path: path,filterElements: filterElements);
            }

            return path;
        }

        internal Collection<string> GetNamePath()
        {
            return BuildElementPath(new Collection<string>(), this);
        }

        internal static Collection<string> BuildElementPath(Collection<string> path,
            SchemaElementNode node)
        {
            if (node.Parent != null && node.Parent != null)
            {
                BuildElementPath(path, node.Parent);
            }

            path.Add(node.Name);
            return path;
        }

        /// <summary>
        /// Counts the chain from this node upward, this node included, and returns true when it
        /// holds at least nrParents nodes. For a node with one parent and no further ancestors, 2
        /// gives true and 3 gives false. Zero or a negative count returns true.
        /// </summary>
        public bool HasNrParents(int nrParents)
        {
            SchemaElementNode parent = this;
            int level = nrParents;
            while (parent != null)
            {
                if (level == 0)
                {
                    break;
                }
                level--;
                parent = parent?.Parent;
            }
            if (level > 0)
            {
                return false;
            }
            return true;

        }

        public override string ToString()
        {
            return "_" + Name + "(" + base.ToString() + ")" + (Child == null ? "" : Child.ToString());
        }

        public bool IsXmlElementMatching(IXmlElement baseElement)
        {
            // Compares the whole slash path for exact equality, so "a/b" does not match "a/b/c".
            return Equals(GetPathWithSlashes(), baseElement.PathStringWithSlashes);
        }

        public bool IsXmlElementContaining(IXmlElement baseElement)
        {
            var comparePath = $"/{GetPathWithSlashes()}/";
            // Both sides get a leading and a trailing slash so that a match starts and ends at a
            // segment boundary, so "/a/b" does not match inside "/a/bc".
            return $"/{baseElement.PathStringWithSlashes}/".Contains(comparePath);
        }

        /// <summary>
        /// The reverse direction of IsXmlElementContaining: true when the element's slash-bounded
        /// path lies within this node's path, e.g. element "a/b" inside own path "a/b/c".
        /// </summary>
        public bool IsContainingXmlElement(IXmlElement baseElement)
        {
            var ownPath = $"/{GetPathWithSlashes()}/";
            var element = $"/{baseElement.PathStringWithSlashes}/";
            return ownPath.Contains(element);
        }

        public string GetAttributeDefaultValue(string attribute)
        {
            // Returns the default of the first attribute whose name matches exactly, or null when
            // none does.
            return Attributes?.Where(p => string.Equals(p.GetName(), attribute)).FirstOrDefault()?.GetDefaultValue();
        }
    }
}
