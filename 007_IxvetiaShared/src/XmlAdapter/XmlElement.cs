/*
 * Wraps a System.Xml.XmlElement behind IXmlElement and adds navigation, attribute access, XPath
 * search, cloning and editing. Wrappers for parents, children, attributes and the owning document
 * come from an optional IXmlCache when one is supplied, and otherwise from the Wrap extension
 * methods. Structural and attribute edits lock the owner XmlDocument and report a history item.
 * That item goes to the innermost open HistoryChangeGrouping, or else raises HistoryChanged,
 * unless IgnoreHistoryChanges is set. Parent and depth are cached per wrapper and looked up again
 * when the inner node's ParentNode changes. Schema paths are cached in MemoryCache.Default.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Caching;
using System.Text;
using System.Xml;
using Ixvetia.CustomTypes.GlobalisedStrings;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.XmlAdapter.History.Events;

namespace Ixvetia.Shared.XmlAdapter
{
    /// <summary>
    /// Ref: https://msdn.microsoft.com/en-us/library/system.xml.xmlelement%28v=vs.110%29.aspx
    /// </summary>
    public class XmlElement : IXmlElement, IDisposable
    {
        /// <summary>
        /// Chached at first Depth call and reseted only if the element will be moved in an other parent element
        /// </summary>
        private int? _cachedDepth;

        /// <summary>
        /// Optional source of wrappers for related nodes. When it is null, Children, Parent,
        /// Attributes, OwnerDocument and the XPath methods build wrappers through the Wrap
        /// extension methods instead.
        /// </summary>
        private IXmlCache _xmlCache;

        private System.Xml.XmlElement _xmlElement;

        /// <summary>
        /// Cached parent wrapper. It stays valid only while _parentElementInnerObject is still the
        /// inner node's ParentNode, and both Parent and GetDepth test that pair before reusing
        /// cached values.
        /// </summary>
        private IXmlElement _parentElement;

        private System.Xml.XmlElement _parentElementInnerObject;

        private bool _disposed;

        /// <summary>
        /// Raised by SendHistoryChanged only when no HistoryChangeGrouping is open on this wrapper
        /// and IgnoreHistoryChanges is false.
        /// </summary>
        public event HistoryEventHandler HistoryChanged;

        /// <summary>
        /// Top of every path GetSchemaElementPath builds without a stopping parent, and the prefix
        /// SearchElementByElementPath tries when alsoTryWithDocumentRoot is set.
        /// </summary>
        public static readonly string NodeDocumentElementNameTarget = GlobalisedString.Common.DocumentParameterTagName;

        public static readonly string NodePathSeperator = GlobalisedString.Xml.NodePathSeperator;

        public static readonly string NodeQuanitifierSeperator = GlobalisedString.Xml.NodeQuanitifierSeperator;

        public static readonly string NodeDocumentElementName = GlobalisedString.Common.DocumentParameterTagName;

        /// <summary>
        /// Process-wide counter for Id. It is incremented under _currentIdLock so wrappers created
        /// on different threads never get the same Id.
        /// </summary>
        private static long _currentId = 0;
        private static readonly object _currentIdLock = new object();

        /// <summary>
        /// When true, edits still change the XML but produce no history item. CloneNode and
        /// GetCloneWithoutChildElements set it on the copies they return, and HistoryChangeLock
        /// sets it for the length of a using block.
        /// </summary>
        public bool IgnoreHistoryChanges
        {
            get;
            set;
        }

        /// <summary>
        /// Distinct for every wrapper instance, even when two wrappers share one inner node.
        /// ElementKey pairs it with the node's hash code.
        /// </summary>
        public long Id
        {
            get;
            private set;
        }

        /// <summary>
        /// The constructor saves the current IgnoreHistoryChanges and sets it to true; Dispose
        /// restores the saved value. Because the old value is restored rather than cleared, nested
        /// locks unwind correctly: an inner lock disposed inside an outer one leaves the flag true
        /// until the outer lock ends.
        /// </summary>
        public class HistoryChangeLock : IDisposable
        {
            private IXmlElement _target;
            private bool _oldHistoryState;

            public HistoryChangeLock(IXmlElement target)
            {
                _target = target;

                _oldHistoryState = _target.IgnoreHistoryChanges;
                _target.IgnoreHistoryChanges = true;
            }

            public void Dispose()
            {
                _target.IgnoreHistoryChanges = _oldHistoryState;
            }
        }

        /// <summary>
        /// While a grouping is open, SendHistoryChanged adds the target's history items to this
        /// group instead of raising HistoryChanged. The constructor pushes the grouping onto the
        /// target's stack. Dispose pops it and sends the whole group as one item, which lands in an
        /// enclosing grouping if one is still open.
        /// </summary>
        public class HistoryChangeGrouping : IDisposable
        {
            private XmlElement _target;

            private History.Model.GroupedHistoryItem _groupedHistoryItem;

            public History.Model.GroupedHistoryItem GroupedHistoryItem
            {
                get
                {
                    return _groupedHistoryItem;
                }
            }

            public HistoryChangeGrouping(string description, XmlElement target)
            {
                _target = target;

                _groupedHistoryItem = new History.Model.GroupedHistoryItem(description);

                target._historyChangeGroupings.Push(this);
            }

            public void Dispose()
            {
                // Groupings must be disposed in reverse order of creation. Disposing an outer
                // grouping while an inner one is open pops the inner one and throws here.
                if (_target._historyChangeGroupings.Pop() != this)
                {
                    throw new InvalidOperationException(GlobalisedString.Exceptions.ExceptionPopedNoItemWasThisOne);
                }

                // Sent after the pop, so the group goes to the next grouping down the stack, or
                // out through HistoryChanged when none is left. An empty group is still sent.
                _target.SendHistoryChanged(_groupedHistoryItem);
            }
        }

        /// <summary>
        /// Most members read the inner node directly, so LocalName, Attributes, ChildrenCount and
        /// the attribute setters throw NullReferenceException when it is null. Name, OuterXml,
        /// Value, Children and HasAttribute check for null instead.
        /// </summary>
        public System.Xml.XmlElement InnerObject
        {
            get
            {
                return this._xmlElement;
            }

            set
            {
                _xmlElement = value;
            }
        }

        #region Attributes implementation

        public string InnerXml {
            get {

                return InnerObject.InnerXml;
            }
        }

        public bool HasAttributes {
            get {
                return InnerObject.HasAttributes;
            }
        }

        /// <summary>
        /// Builds a new list on each read and skips attributes whose wrapper comes back null.
        /// Because the list is separate from the node's attribute collection, removing attributes
        /// while looping over it does not disturb the loop.
        /// </summary>
        public IEnumerable<IXmlAttribute> Attributes
        {
            get
            {
                List<IXmlAttribute> attributes = new List<IXmlAttribute>();
                for (int i = 0; i < InnerObject.Attributes.Count; i++)
                {
                    IXmlAttribute xmlAttribute = _xmlCache != null ? _xmlCache.GetXmlAttribute(InnerObject.Attributes[i]) : InnerObject.Attributes[i].WrapXmlAttribute();
                    if (xmlAttribute != null)
                    {
                        attributes.Add(xmlAttribute);
                    }
                }

                return attributes;
            }
        }

        #endregion

        #region Elements child implementation

        /// <summary>
        /// Open groupings, innermost on top. SendHistoryChanged adds items to the top one.
        /// </summary>
        private Stack<HistoryChangeGrouping> _historyChangeGroupings = new Stack<HistoryChangeGrouping>();

        /// <summary>
        /// Counts only element nodes; text, comment and other nodes are skipped, unlike
        /// ChildrenCount, which counts every child node. Each read builds a new list, so repeated
        /// Children[i] calls rebuild it each time.
        /// </summary>
        public List<IXmlElement> Children
        {
            get
            {
                if (InnerObject == null)
                {
                    return new List<IXmlElement>();
                }

                return GetChildren(InnerObject.ChildNodes);
            }
        }

        /// <summary>
        /// Takes the next Id under the shared lock. xmlCache may be null, in which case related
        /// wrappers are built through the Wrap extension methods.
        /// </summary>
        internal XmlElement(System.Xml.XmlElement innerObject, IXmlCache xmlCache)
        {
            InnerObject = innerObject;

            lock (_currentIdLock)
            {
                Id = _currentId++;
            }

            _xmlCache = xmlCache;
        }

        /// <summary>
        /// Checks whether this element is among the entries of element's ElementsRootToThis after
        /// TakeAllButLast is applied. Contains uses Equals, which matches wrappers by their inner
        /// node.
        /// </summary>
        public bool IsInParentOfElement(IXmlElement element)
        {
            return element.ElementsRootToThis.TakeAllButLast().Contains(this);
        }

        public bool IsInParentOfAnyElementListElement(List<IXmlElement> elementList)
        {
            return elementList.Any(IsInParentOfElement);
        }

        /// <summary>
        /// Compares serialized markup, so two distinct nodes with identical XML text count as
        /// equal.
        /// </summary>
        public bool IsOutherXmlEquals(IXmlElement elementB)
        {
            return string.Equals(OuterXml, elementB.OuterXml);
        }

        /// <summary>
        /// Keeps only System.Xml.XmlElement items from the live node list and wraps each one
        /// through the cache when there is one.
        /// </summary>
        private List<IXmlElement> GetChildren(XmlNodeList childNodes)
        {
            List<IXmlElement> elements = new List<IXmlElement>();
            var childNodesEnumerator = childNodes.GetEnumerator();

            childNodesEnumerator.Reset();

            while (childNodesEnumerator.MoveNext())
            {
                object item = childNodesEnumerator.Current;
                if (item is System.Xml.XmlElement)
                {
                    elements.Add(_xmlCache != null ? _xmlCache.GetXmlElement((System.Xml.XmlElement)item) : ((System.Xml.XmlElement)item).WrapXmlElement());
                }
            }

            return elements;
        }

        /// <summary>
        /// Pre-order traversal: this element is added before its descendants, so the list follows
        /// document order.
        /// </summary>
        public void GetElementListRecursive(List<IXmlElement> list)
        {
            list.Add(this);

            Children.ToList().ForEach(child => child.GetElementListRecursive(list));
        }

        /// <summary>
        /// Runs the same traversal from each child, so the result holds every descendant element
        /// but not this one.
        /// </summary>
        public List<IXmlElement> GetChildrenRecursiveDeepSearch()
        {
            List<IXmlElement> list = new List<IXmlElement>();
            Children.ForEach(child => child.GetElementListRecursive(list));
            return list;
        }

        public IXmlDocument OwnerDocument
        {
            get
            {
                if (_xmlCache == null)
                {
                    return InnerObject.OwnerDocument.WrapXmlDocument();
                }

                return _xmlCache.GetXmlDocument(InnerObject.OwnerDocument);
            }
        }

        /// <summary>
        /// Climbs ParentNode past any non-element ancestors and returns the first element found. It
        /// returns null when the chain ends first, for example for an element directly under the
        /// document node or a detached one.
        /// </summary>
        internal static System.Xml.XmlElement FindParentElement(XmlNode node)
        {
            if (node == null)
            {
                return null;
            }

            if (node.ParentNode != null)
            {
                if (node.ParentNode is System.Xml.XmlElement)
                {
                    return node.ParentNode as System.Xml.XmlElement;
                }

                return FindParentElement(node.ParentNode);
            }

            //Node doesn't have Parent
            return null;
        }

        /// <summary>
        /// Reuses the cached wrapper while ParentNode is still the same object as at the last
        /// lookup. After a move the reference differs, and the parent is found and wrapped again;
        /// this also lets GetDepth see that its cached value is stale.
        /// </summary>
        public IXmlElement Parent
        {
            get
            {
                if (InnerObject?.ParentNode == null)
                {
                    return null;
                }

                if (InnerObject.ParentNode == _parentElementInnerObject)
                {
                    return _parentElement;
                }

                var parentNode = FindParentElement(InnerObject);

                _parentElement = _xmlCache != null ? _xmlCache.GetXmlElement(parentNode) : parentNode.WrapXmlElement();
                _parentElementInnerObject = parentNode;
                return _parentElement;
            }
        }

        public IXmlElement GrandParent
        {
            get
            {
                return Parent?.Parent;
            }
        }

        public string LocalName
        {
            get
            {
                return InnerObject.LocalName;
            }
        }

        public string Name
        {
            get
            {
				//Document tag Is null
                return InnerObject?.Name;
            }
        }

        public string InnerText {
            get {
                return InnerObject.InnerText;
            }

            set {
                InnerObject.InnerText = value;
            }
        }

        /// <summary>
        /// LocalName of each element from the topmost ancestor down to this one, for example
        /// ["root", "a", "b"] for b under a under root.
        /// </summary>
        public List<string> NamesRootToThis
        {
            get
            {
                return ElementsRootToThis.Select(x => x.LocalName).ToList();
            }
        }

        public string PathStringWithSlashes
        {
            get
            {
                return GetPathStringWithSlashes(NamesRootToThis);
            }
        }

        public string OuterXml
        {
            get
            {
				//Document tag Is null
                return InnerObject?.OuterXml;
            }
        }

        /// <summary>
        /// Gives Name followed by the attribute values only, not the attribute names, separated by
        /// spaces. For example, &lt;item id="3" color="red"/&gt; gives "item 3 red".
        /// </summary>
        public string NameAndAttributes {
            get
            {
                return string.Join(" ", new List<string> { Name }.Concat(Attributes.Select(attr => attr.Value)));
            }
        }

        public string Value
        {
            get
            {
				//Document tag Is null
                return InnerObject?.Value;
            }
        }

        /// <summary>
        /// Compares the parent's LocalName and otherwise continues upward through the two-argument
        /// overload. This element itself is never a candidate.
        /// </summary>
        public IXmlElement GetParentByName(string name)
        {
            if(this == null || Parent == null)
            {
                return null;
            }

            if(Parent.LocalName.Equals(name))
            {
                return Parent;
            }
          
            return Parent?.GetParentByName(name, false);
        }

        /// <summary>
        /// Appends each item plus "/" and then cuts the last slash. An empty list gives "", and
        /// ["a","b"] gives "a/b".
        /// </summary>
        public static string GetPathStringWithSlashes(List<string> list)
        {
            var result = "";
            foreach (string item in list)
            {
                result = result + item + "/";
            }

            return result.Length > 0 ? result.Substring(0, result.Length - 1) : "";
        }

        /// <summary>
        /// Follows Parent until it is null, inserting each element at the front. Index 0 is
        /// therefore the topmost element and the last entry is this one.
        /// </summary>
        public List<IXmlElement> ElementsRootToThis
        {
            get
            {
                List<IXmlElement> elements = new List<IXmlElement>();

                for (IXmlElement item = this; item != null; item = item.Parent)
                {
                    elements.Insert(0, item);
                }

                return elements;
            }
        }

        /// <summary>
        /// The copy is made under the owner-document lock and has history switched off, so edits to
        /// it are not recorded. A node copied by CloneNode has no parent until it is inserted
        /// somewhere.
        /// </summary>
        public IXmlElement CloneNode(bool deep)
        {
            lock (InnerObject.OwnerDocument)
            {
                var element = _xmlCache != null ? _xmlCache.GetXmlElement(InnerObject.CloneNode(deep) as System.Xml.XmlElement) : (InnerObject.CloneNode(deep) as System.Xml.XmlElement).WrapXmlElement();
                
                element.IgnoreHistoryChanges = true;
                return element;
            }
        }

        /// <summary>
        /// System.Xml GetAttribute already returns "" for a missing attribute. The flag also
        /// returns "" for an attribute that exists only as a schema default, where GetAttribute
        /// would return the default value.
        /// </summary>
        public string GetAttribute(string name, bool returnEmptyWhenNotSpecified = false)
        {
            if (returnEmptyWhenNotSpecified && !IsAttributeSpecified(name))
            {
                return "";
            }

            return InnerObject.GetAttribute(name);
        }

        public IXmlAttribute GetAttributeNode(string name)
        {
            if (_xmlCache == null)
            {
                return InnerObject.GetAttributeNode(name).WrapXmlAttribute();
            }

            return _xmlCache.GetXmlAttribute(InnerObject.GetAttributeNode(name));
        }

        /// <summary>
        /// A null inner node, or any exception from the lookup, yields false.
        /// </summary>
        public bool HasAttribute(string name)
        {
            try
            {
                return InnerObject?.HasAttribute(name) ?? false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Only an explicitly specified attribute is removed and recorded; a missing or
        /// default-only attribute is left alone with no history item. The old value is read first
        /// so the AttributeRemovedHistoryItem can carry it.
        /// </summary>
        public void RemoveAttribute(string name)
        {
            lock (InnerObject.OwnerDocument)
            {
                if (GetAttributeNode(name)?.Specified ?? false)
                {
                    string oldValue = InnerObject.GetAttribute(name);
                    InnerObject.SetAttribute(name, string.Empty);
                    InnerObject.RemoveAttribute(name);
                    SendHistoryChanged(() => new History.Model.AttributeRemovedHistoryItem(this, name, oldValue));
                }
            }
        }

        /// <summary>
        /// When removeIfEmpty is set and value is null or empty, this becomes a RemoveAttribute
        /// call, which records its own history item.
        /// </summary>
        public void SetAttribute(string name, string value, bool removeIfEmpty = false, string namespaceUrl = null)
        {
            lock (InnerObject.OwnerDocument)
            {
                if (removeIfEmpty && string.IsNullOrEmpty(value))
                {
                    RemoveAttribute(name);
                    return;
                }

                // isSpecified is null when the attribute is absent, false when it exists only as a
                // default, and true when set explicitly; oldValue is "" for an absent attribute.
                // Both are read before the write so the history item gets the previous state.
                bool? isSpecified = GetAttributeNode(name)?.Specified;
                var oldValue = InnerObject.GetAttribute(name);

                if (namespaceUrl != null)
                {
                    InnerObject.SetAttribute(name, namespaceUrl, value);
                }
                else
                {
                    InnerObject.SetAttribute(name, value);
                }

                // An unchanged value records nothing unless the attribute was default-only.
                // Traces: an absent attribute set to "x" with removeIfEmpty false has isSpecified
                // null and oldValue "", so it sends AttributeChangedHistoryItem from "" to "x".
                // The same call with removeIfEmpty true fails the inner test because oldValue is
                // empty, so it sends AttributeAddedHistoryItem. A default-only attribute always
                // gives AttributeAddedHistoryItem.
                if (oldValue != value || isSpecified == false)
                {
                    if ((!removeIfEmpty || !string.IsNullOrEmpty(oldValue)) && isSpecified != false)
                    {
                        SendHistoryChanged(() => new History.Model.AttributeChangedHistoryItem(this, name, oldValue, value));
                    }
                    else
                    {
                        SendHistoryChanged(() => new History.Model.AttributeAddedHistoryItem(this, name, value));
                    }
                }
            }
        }

        /// <summary>
        /// Both arguments must be this wrapper type (refChild may be null) because their inner
        /// nodes are needed. With a null refChild, XmlNode.InsertAfter puts the element first. The
        /// history item stores the element's position after insertion.
        /// </summary>
        public void InsertAfter(IXmlElement element, IXmlElement refChild)
        {
            if (element is XmlElement == false || (refChild is XmlElement == false && refChild != null))
            {
                throw new Exception(GlobalisedString.Xml.NodeMustByFromTypeXmlNode);
            }

            lock (InnerObject.OwnerDocument)
            {
                InnerObject.InsertAfter((element as XmlElement)?.InnerObject, (refChild as XmlElement)?.InnerObject);
                SendHistoryChanged(() => new History.Model.XmlElementAddedHistoryItem(this, element, element.GetPositionOfElementInParent()));
            }
        }

        /// <summary>
        /// Same checks as InsertAfter. With a null refChild, XmlNode.InsertBefore appends the
        /// element as the last child; the -1 position defaults below rely on this to reach the end.
        /// </summary>
        public void InsertBefore(IXmlElement element, IXmlElement refChild)
        {
            if (element is XmlElement == false || (refChild is XmlElement == false && refChild != null))
            {
                throw new Exception(GlobalisedString.Xml.NodeMustByFromTypeXmlNode);
            }

            lock (InnerObject.OwnerDocument)
            {
                InnerObject.InsertBefore((element as XmlElement)?.InnerObject, (refChild as XmlElement)?.InnerObject);
                SendHistoryChanged(() => new History.Model.XmlElementAddedHistoryItem(this, element, element.GetPositionOfElementInParent()));
            }
        }

        /// <summary>
        /// Creates the element in this element's document under the document lock, then places it
        /// by position. With three child elements: position 3 or 5 inserts after child 2, so it
        /// goes at the end; position 1 goes before child 1. The default -1 finds no child, so
        /// InsertBefore gets null and appends. With no children, InsertAfter gets null and puts the
        /// element first, the only slot.
        /// </summary>
        public IXmlElement AddChildElement(string elementName, long position = -1)
        {
            // Throws unless OwnerDocument is this library's XmlDocument wrapper, whose InnerObject
            // provides CreateElement.
            if (OwnerDocument is XmlDocument == false)
            {
                throw new Exception(GlobalisedString.Xml.NodeMustByFromTypeXmlDocument);
            }
            IXmlElement element;

            lock (InnerObject.OwnerDocument)
            {
                element = _xmlCache != null ? _xmlCache.GetXmlElement(((XmlDocument)OwnerDocument).InnerObject.CreateElement(elementName)) : ((OwnerDocument as XmlDocument).InnerObject.CreateElement(elementName)).WrapXmlElement();
            }

            int count = Children.Count();
            if (position >= count)
            {
                InsertAfter(element, GetChildElementAt(Math.Max(count - 1, 0)));
            }
            else
            {
                InsertBefore(element, GetChildElementAt((int)position));
            }

            return element;
        }

        /// <summary>
        /// Passing the current count takes the position &gt;= count branch, which inserts after the
        /// last child element.
        /// </summary>
        public IXmlElement AddChildElementToEnd(string elementName)
        {
            return AddChildElement(elementName, Children.Count());
        }

        /// <summary>
        /// Any position outside 0..count-1, including the default -1, makes GetChildElementAt
        /// return null, so InsertBefore appends. Otherwise the element lands before the child now
        /// at that index.
        /// </summary>
        public IXmlElement AddChildElement(IXmlElement element, long position = -1)
        {
            InsertBefore(element, GetChildElementAt((int)position));
            return element;
        }

        /// <summary>
        /// LastOrDefault is null when there are no child elements; InsertAfter then puts the
        /// element first, which is also the end.
        /// </summary>
        public IXmlElement AddChildElementToEnd(IXmlElement element)
        {
            InsertAfter(element, Children.LastOrDefault());
            return element;
        }

        /// <summary>
        /// Out-of-range positions, negative ones included, return null instead of throwing. The
        /// insert methods use that null to choose between append and prepend.
        /// </summary>
        public IXmlElement GetChildElementAt(int position)
        {
            if (position > -1 && position < Children.Count)
            {
                return Children[position];
            }

            return null;
        }

        /// <summary>
        /// With includeSelf, this element's own LocalName is tested first. Otherwise the search
        /// starts at the parent and recurses upward, returning null once the chain ends.
        /// </summary>
        public IXmlElement GetParentByName(string elementName, bool includeSelf = false)
        {
            if (includeSelf && string.Equals(LocalName, elementName))
            {
                return this;
            }

            if (Parent == null)
            {
                return null;
            }

            if (Parent is XmlElement && string.Equals(Parent.LocalName, elementName))
            {
                return Parent;
            }

            return Parent.GetParentByName(elementName, false);
        }

        /// <summary>
        /// Same upward walk as GetParentByName but tests HasAttribute. For example, in
        /// root[lang]/a/b, calling this on b returns root.
        /// </summary>
        public IXmlElement GetParentWithAttribute(string attributeName, bool includeSelf = false)
        {
            if (includeSelf && HasAttribute(attributeName))
            {
                return this;
            }

            if (Parent == null)
            {
                return null;
            }

            if (Parent is XmlElement && Parent.HasAttribute(attributeName))
            {
                return Parent;
            }

            return Parent.GetParentWithAttribute(attributeName);
        }

        /// <summary>
        /// Returns the attribute's value from the nearest element found by GetParentWithAttribute,
        /// or null when no element in the chain has it.
        /// </summary>
        public string GetParentAttributeWithAttribute(string attributeName, bool includeSelf = false)
        {
            IXmlElement element = GetParentWithAttribute(attributeName, includeSelf);
            if (element != null)
            {
                return element.GetAttribute(attributeName);
            }
            return null;
        }

        /// <summary>
        /// Drops results that are not elements, such as attribute or text nodes. Any failure, such
        /// as a malformed query, is rethrown as XmlSchemaException with the query, this element's
        /// Name and the inner message.
        /// </summary>
        public List<IXmlElement> EvaluateXPath(string query, XmlNamespaceManager nsManager = null)
        {
            try
            {
                if (nsManager == null)
                {
                    return InnerObject.SelectNodes(query).OfType<System.Xml.XmlElement>().Select(x => WrapXmlElement(x)).ToList();
                }

                return InnerObject.SelectNodes(query, nsManager).OfType<System.Xml.XmlElement>().Select(x => WrapXmlElement(x)).ToList();
            }
            catch (Exception ex)
            {
                throw new XmlSchemaException(GlobalisedString.Xml.NodeExceptionOnEvaluateXPath + query + GlobalisedString.Xml.NodeExceptionOnEvaluateXPathWhile + Name + GlobalisedString.Xml.NodeExceptionOnEvaluateXPathClosingBracket + ex.Message);
            }
        }

        private IXmlElement WrapXmlElement(System.Xml.XmlElement innerObject)
        {
            if (_xmlCache == null)
            {
                return innerObject.WrapXmlElement();
            }

            return _xmlCache.GetXmlElement(innerObject);
        }

        /// <summary>
        /// Casts the first node the query matches to System.Xml.XmlElement before wrapping it.
        /// Errors are rethrown the same way as in EvaluateXPath.
        /// </summary>
        public IXmlElement EvaluateXPathSingleElement(string query, XmlNamespaceManager nsManager = null)
        {
            try
            {
                if (nsManager == null)
                {
                    return _xmlCache != null ? _xmlCache.GetXmlElement(InnerObject.SelectSingleNode(query) as System.Xml.XmlElement) : (InnerObject.SelectSingleNode(query) as System.Xml.XmlElement).WrapXmlElement();
                }

                return _xmlCache != null ? _xmlCache.GetXmlElement(InnerObject.SelectSingleNode(query, nsManager) as System.Xml.XmlElement) : (InnerObject.SelectSingleNode(query, nsManager) as System.Xml.XmlElement).WrapXmlElement();
            }
            catch (Exception ex)
            {
                throw new XmlSchemaException(GlobalisedString.Xml.NodeExceptionOnEvaluateXPathSingleElement + query + GlobalisedString.Xml.NodeExceptionOnEvaluateXPathWhile + Name + GlobalisedString.Xml.NodeExceptionOnEvaluateXPathClosingBracket + ex.Message);
            }
        }

        public string GetSchemaElementPath(IXmlElement parent = null)
        {
            return GetSchemaElementPath(this, parent);
        }

        public string ElementSchemaPath
        {
            get
            {
                return GetSchemaElementPath(null);
            }
        }

        /// <summary>
        /// ChildrenCount counts all child nodes. An element holding only text passes this test and
        /// then gets null from its empty Children list.
        /// </summary>
        public IXmlElement FirstChild
        {
            get
            {
                if (ChildrenCount == 0)
                {
                    return null;
                }

                return Children.FirstOrDefault();
            }
        }

        public IXmlElement LastChild
        {
            get
            {
                if (ChildrenCount == 0)
                {
                    return null;
                }

                return Children.LastOrDefault();
            }
        }

        /// <summary>
        /// The first entry of ElementsRootToThis, which is this element itself when it has no
        /// parent.
        /// </summary>
        public IXmlElement RootParent
        {
            get
            {
                List<IXmlElement> elements = ElementsRootToThis;
                if (elements == null)
                {
                    return null;
                }

                return elements.FirstOrDefault();
            }
        }

        public int ChildrenCount
        {
            get
            {
                return InnerObject.ChildNodes.Count;
            }
        }

        /// <summary>
        /// Id makes the key unique per wrapper, and the hash code ties it to the inner node.
        /// GetSchemaElementPath uses it in its cache keys.
        /// </summary>
        public string ElementKey => string.Format("{0}:{1}", Id, GetHashCode());

        /// <summary>
        /// The result is cached process-wide in MemoryCache.Default, keyed on both ElementKeys and the
        /// element's own path segment, for two hours. The recursion climbs Parent until it reaches
        /// parent, which contributes only its LocalName. With no parent given, the chain ends in
        /// NodeDocumentElementNameTarget.
        /// Each level adds its GetCurrentElementPath segment.
        /// </summary>
        public string GetSchemaElementPath(IXmlElement element, IXmlElement parent = null)
        {
            // The key includes the element's current path segment, which contains its position in
            // the parent. Moving the element among its siblings therefore gives a new key, so the
            // cached path for the old position is not returned.
            string key = GlobalisedString.Xml.NodeGetSchemaElementPath + element?.ElementKey + element?.GetCurrentElementPath() + parent?.ElementKey;
            string elementPath = element != null ? MemoryCache.Default.Get(key) as string : null;

            if (elementPath == null)
            {
                if (element == null)
                {
                    elementPath = NodeDocumentElementNameTarget;
                }
                else if (element.Equals(parent))
                {
                    elementPath = element.LocalName;
                }
                else
                {
                    // Recurses on the parent first, so for a chain doc/a/b the path of a is built
                    // and cached before b's segment is added.
                    elementPath = String.Format(GlobalisedString.Xml.NodeGetSchemaElementPathFormat, GetSchemaElementPath(element?.Parent, parent), element.GetCurrentElementPath());
                }

                if (elementPath != null)
                {
                    MemoryCache.Default.Set(key, elementPath, DateTimeOffset.Now.AddHours(2));
                }
            }
            
            return elementPath;
        }

        /// <summary>
        /// Index among the parent's element children, with text nodes not counted. Returns -1 when
        /// there is no parent or no match; matching uses Equals by inner node.
        /// </summary>
        public int GetPositionOfElementInParent()
        {
            if (Parent == null)
            {
                return -1;
            }

            int i = 0;
            foreach (IXmlElement child in Parent.Children)
            {
                if (child.Equals(this))
                {
                    return i;
                }

                i++;
            }

            return -1;
        }

        /// <summary>
        /// Passes the quantifier separator, the position from GetPositionOfElementInParent (-1
        /// without a parent), the path separator and LocalName to the configured format string.
        /// </summary>
        public string GetCurrentElementPath()
        {
            return string.Format(GlobalisedString.Xml.NodeGetCurrentElementPath, NodeQuanitifierSeperator, this?.GetPositionOfElementInParent(), NodePathSeperator, LocalName);
        }

        /// <summary>
        /// Only the last segment of elementPath becomes an XPath step after "//", which searches
        /// the whole document, not just below this element. Each candidate is accepted by the first
        /// test that passes: an exact schema-path match, a suffix match when alsoTryEndsWidth is
        /// set, or a match with the document root name prefixed when alsoTryWithDocumentRoot is
        /// set. Null means no candidate passed.
        /// </summary>
        public IXmlElement SearchElementByElementPath(string elementPath, IXmlElement parentForPath = null, bool alsoTryWithDocumentRoot = false, bool alsoTryEndsWidth = false)
        {
            string queryString = elementPath.Split(new[] { NodePathSeperator }, StringSplitOptions.RemoveEmptyEntries).LastOrDefault();
            List<IXmlElement> elementList = EvaluateXPath("//" + queryString);

            foreach (Ixvetia.Shared.XmlAdapter.IXmlElement element in elementList)
            {
                // Check if schema path is the same
                if (string.Equals(element.GetSchemaElementPath(parentForPath), elementPath))
                {
                    return element;
                }

                // Check if path ends with search path
                if (alsoTryEndsWidth && elementPath?.EndsWith(element.GetSchemaElementPath(parentForPath)) == true)
                {
                    return element;
                }

                // Check if schema path topmost item to document
                if (alsoTryWithDocumentRoot && string.Equals(element.GetSchemaElementPath(parentForPath), NodeDocumentElementNameTarget + GlobalisedString.Xml.NodePathSeperator + elementPath))
                {
                    return element;
                }
            }

            return null;
        }

        /// <summary>
        /// Falls back to the provider's default for both a missing and an explicitly empty
        /// attribute.
        /// </summary>
        public string GetAttribute(IDefaultAttributeProvider schemaElementNode, string name)
        {
            var attributeValue = GetAttribute(name, false);
            if(schemaElementNode != null && string.IsNullOrEmpty(attributeValue))
            {
                   return schemaElementNode.GetAttributeDefaultValue(name);
            }

            return attributeValue;
        }

        /// <summary>
        /// Only exact matches of the configured true and false strings count. Any other value,
        /// including a missing attribute, gives null.
        /// </summary>
        public bool? GetBoolAttribute(string attributeName)
        {
            if (string.Equals(GetAttribute(attributeName, false), GlobalisedString.Xml.NodeGetBoolAttributeTrueString))
            {
                return true;
            }

            if (string.Equals(GetAttribute(attributeName, false), GlobalisedString.Xml.NodeGetBoolAttributeFalseString))
            {
                return false;
            }

            return null;
        }

        /// <summary>
        /// Matches the same way as the nullable overload but returns defaultValue for anything
        /// else.
        /// </summary>
        public bool GetBoolAttribute(bool defaultValue, string attributeName)
        {
            if (string.Equals(GetAttribute(attributeName, false), GlobalisedString.Xml.NodeGetBoolAttributeTrueString))
            {
                return true;
            }

            if (string.Equals(GetAttribute(attributeName, false), GlobalisedString.Xml.NodeGetBoolAttributeFalseString))
            {
                return false;
            }

            return defaultValue;
        }

        public IXmlElement ImportNode(IXmlElement xmlElement, bool isDeep)
        {
            return OwnerDocument.ImportNode(xmlElement, isDeep);
        }

        /// <summary>
        /// When a provider is given and the attribute is missing or empty, the result is never
        /// null: it is true only if the provider's default equals the true string.
        /// </summary>
        public bool? GetBoolAttribute(IDefaultAttributeProvider schemaElementNode , string attributeName)
        {
            string attributeValue = GetAttribute(attributeName, false);

            if (schemaElementNode != null && string.IsNullOrEmpty(attributeValue))
            {
                return schemaElementNode.GetAttributeDefaultValue(attributeName) == GlobalisedString.Xml.NodeGetBoolAttributeTrueString;
            }

            if (string.Equals(attributeValue, GlobalisedString.Xml.NodeGetBoolAttributeTrueString))
            {
                return true;
            }

            if (string.Equals(attributeValue, GlobalisedString.Xml.NodeGetBoolAttributeFalseString))
            {
                return false;
            }

            return null;
        }

        /// <summary>
        /// Writes the configured true or false string, so the GetBoolAttribute overloads read it
        /// back.
        /// </summary>
        public void SetAttribute(string name, bool value)
        {
            SetAttribute(name, value ? GlobalisedString.Xml.NodeGetBoolAttributeTrueString : GlobalisedString.Xml.NodeGetBoolAttributeFalseString);
        }

        /// <summary>
        /// Ignored unless child is this wrapper type with an inner node. The position is taken
        /// before the removal, while the child is still in the parent, and is stored in the history
        /// item.
        /// </summary>
        public void RemoveChild(IXmlElement child)
        {
            if ((child as XmlElement)?.InnerObject != null)
            {
                lock (InnerObject.OwnerDocument)
                {
                    int oldPosition = child.GetPositionOfElementInParent();
                    InnerObject.RemoveChild((child as XmlElement).InnerObject);
                    SendHistoryChanged(() => new History.Model.XmlElementRemovedHistoryItem(this, child, oldPosition));
                }
            }
        }

        /// <summary>
        /// Indexes element children only. An index at or beyond their count does nothing.
        /// </summary>
        public void RemoveChildAt(int index)
        {
            if (Children.Count > index)
            {
                RemoveChild(Children[index]);
            }
        }

        /// <summary>
        /// After this element is removed, an emptied parent is removed too, but only one level up:
        /// the parent's own call uses the default false. ChildrenCount includes text nodes, so a
        /// parent left with only text is kept.
        /// </summary>
        public void RemoveFromParent(bool removeParentIfEmpty = false)
        {
            if (Parent != null)
            {
                var parent = Parent;
                parent.RemoveChild(this);

                if (removeParentIfEmpty && parent.ChildrenCount == 0)
                {
                    parent.RemoveFromParent();
                }
            }
        }

        /// <summary>
        /// Missing attributes and values int.TryParse rejects both give defaultValue. For example,
        /// "12" gives 12 and "12a" gives defaultValue.
        /// </summary>
        public int? GetIntAttribute(string name, int? defaultValue = null)
        {
            if (!HasAttribute(name))
            {
                return defaultValue;
            }

            int result;
            if (!int.TryParse(GetAttribute(name), out result))
            {
                return defaultValue;
            }

            return result;
        }

        /// <summary>
        /// True only when the attribute node exists and was set explicitly rather than supplied as
        /// a schema default.
        /// </summary>
        public bool IsAttributeSpecified(string attributeName)
        {
            return InnerObject?.GetAttributeNode(attributeName)?.Specified ?? false;
        }

        /// <summary>
        /// True when targetElement is this element or has this element among its ancestors.
        /// </summary>
        public bool IsTargetElementOrItsParentThis(IXmlElement targetElement)
        {
            if (Equals(targetElement))
            {
                return true;
            }

            if (targetElement.Parent != null)
            {
                return IsTargetElementOrItsParentThis(targetElement.Parent);
            }

            return false;
        }

        /// <summary>
        /// Serializes this element and its content with indentation. The writer is flushed before
        /// the StringBuilder is read so that everything written is in the returned string.
        /// </summary>
        public string GetXmlElementString()
        {
            using (var sb = new StringWriterWithEncoding(Encoding.UTF8))
            using (XmlWriter writer = XmlWriter.Create(sb, new XmlWriterSettings { Indent = true, IndentChars = GlobalisedString.Xml.NodeSingleTabSpace, Encoding = Encoding.UTF8 }))
            {
                InnerObject.WriteTo(writer);
                writer.Flush();
                return sb.GetStringBuilder().ToString();
            }
        }

        /// <summary>
        /// Returns this element or the ancestor at the given depth, where an element without a
        /// parent has depth 1. For example, an element at depth 4 asked for depth 2 climbs two
        /// parents; asked for depth 5, it returns null.
        /// </summary>
        public IXmlElement GetXmlElementAtDepth(int depth)
        {
            int currentDepth = GetDepth();
            if (currentDepth < depth)
            {
                return null;
            }

            if (currentDepth == depth)
            {
                return this;
            }

            return Parent?.GetXmlElementAtDepth(depth);
        }

        /// <summary>
        /// The cached value is reused only while the inner node's parent is still the node recorded
        /// by the last Parent lookup. Otherwise the depth is the parent's depth plus one. The
        /// Parent call here refreshes that record, so the next call can use the cache.
        /// </summary>
        public int GetDepth()
        {
            if (_cachedDepth != null)
            {
                if (InnerObject?.ParentNode != null && InnerObject.ParentNode == _parentElementInnerObject)
                {
                    return _cachedDepth.Value;
                }
            }

            int depth = Parent == null ? 0 : Parent.GetDepth();
            _cachedDepth = depth + 1;
            return _cachedDepth.Value;
        }

        /// <summary>
        /// Returns a deep copy with history switched off, minus the copies of the given elements.
        /// Returns null if the inner node is missing or any element to remove has no parent.
        /// </summary>
        public IXmlElement GetCloneWithoutChildElements(List<IXmlElement> elementsToRemove)
        {
            if (InnerObject == null || elementsToRemove.Any(xmlElement => xmlElement.Parent == null))
            {
                return null;
            }

            IXmlElement clone;
            lock (InnerObject.OwnerDocument)
            {
                clone = (_xmlCache != null ? _xmlCache.GetXmlElement(InnerObject.CloneNode(true) as System.Xml.XmlElement) : (InnerObject.CloneNode(true) as System.Xml.XmlElement).WrapXmlElement());
                clone.IgnoreHistoryChanges = true;
            }

            // Each element's position is taken in its own parent and used as an index into the
            // clone's children. All targets are resolved before any removal, so the indexes do not
            // shift: removing children 1 and 3 of five leaves the copies of 0, 2 and 4. Positions
            // with no matching clone child are skipped.
            elementsToRemove.Distinct().Select(child => child.GetPositionOfElementInParent()).ToList()
                .Select(pos => clone.GetChildElementAt(pos)).Where(x => x != null).ToList()
                .ForEach(element => clone.RemoveChild(element));

            return clone;
        }

        /// <summary>
        /// Collects each attribute whose value equals value exactly. The XPath finds matching
        /// elements anywhere in the document, this element is added if its own attributes match,
        /// and the attributes are then filtered again. An empty value returns the passed list, or a
        /// new empty one, unchanged.
        /// </summary>
        public List<IXmlAttribute> SearchValueInAttributesRecursive(string value, List<IXmlAttribute> elements = null)
        {
            if (elements == null)
            {
                elements = new List<IXmlAttribute>();
            }

            if (string.IsNullOrEmpty(value))
            {
                return elements;
            }

            List<IXmlElement> list = EvaluateXPath("//*[@*=" + ToXPathLiteral(value) + "]");
            if (Attributes.Where(xmlAttribute => !string.IsNullOrEmpty(xmlAttribute.Value) && string.Equals(xmlAttribute.Value, value)).Count() > 0)
            {
                list.Add(this);
            }

            return list.SelectMany(child => child.Attributes.Where(xmlAttribute => !string.IsNullOrEmpty(xmlAttribute.Value) && string.Equals(xmlAttribute.Value, value))).ToList();
        }

        /// <summary>
        /// XPath 1.0 string literals have no escape character, so the quote type is chosen by
        /// content. abc becomes 'abc', it's becomes "it's", and a value with both quotes, such as
        /// a'b"c, becomes concat('a',"'",'b"c').
        /// </summary>
        private static string ToXPathLiteral(string value)
        {
            if (!value.Contains("'"))
            {
                return "'" + value + "'";
            }

            if (!value.Contains("\""))
            {
                return "\"" + value + "\"";
            }

            return "concat('" + value.Replace("'", "',\"'\",'") + "')";
        }

        public IXmlElement CloneNodeAndNextChilds(List<IXmlElement> doNotCloneChildrens)
        {
            return CloneNodeAndNextChilds(doNotCloneChildrens, null);
        }

        /// <summary>
        /// Accepts wrappers or raw System.Xml.XmlElement on either side and compares the underlying
        /// nodes, so two wrappers for one node are equal, and a wrapper equals its own node. Two
        /// nulls are equal; any other type gives false.
        /// </summary>
        public static bool IsXmlElementEquals(object objA, object objB)
        {
            if (objA == null)
            {
                return objB == null;
            }

            if (objB == null)
            {
                return objA == null;
            }

            if (objB is System.Xml.XmlElement)
            {
                if (objA is System.Xml.XmlElement)
                {
                    return objA.Equals(objB);
                }

                if (objA is XmlElement)
                {
                    return (objA as XmlElement).InnerObject?.Equals(objB) ?? false;
                }
            }

            if (objB is XmlElement)
            {
                if (objA is XmlElement)
                {
                    return (objA as XmlElement).InnerObject?.Equals((objB as XmlElement).InnerObject) ?? false;
                }

                if (objA is System.Xml.XmlElement)
                {
                    return (objA as System.Xml.XmlElement).Equals((objB as XmlElement).InnerObject);
                }
            }

            return false;
        }

        /// <summary>
        /// Makes a shallow copy of this element and appends a shallow copy of each child element
        /// not in doNotCloneChildrens. Grandchildren are not copied. The copies keep their order
        /// because AddChildElement with the default position appends, and they have history
        /// switched off.
        /// </summary>
        public IXmlElement CloneNodeAndNextChilds(List<IXmlElement> doNotCloneChildrens = null, string cloneToParent = null)
        {
            if (doNotCloneChildrens == null)
            {
                doNotCloneChildrens = new List<IXmlElement>();
            }

            IXmlElement cloneElement = CloneNode(false);

            foreach (IXmlElement item in Children)
            {
                if (!doNotCloneChildrens.Contains(item))
                {
                    cloneElement.AddChildElement(item.CloneNode(false));
                }
            }

            // When cloneToParent names an element in the chain, each pass wraps the previous copy
            // in a shallow copy of the next ancestor, until the copy at the top has that name. The
            // bottom copy is returned, and its Parent chain reaches the copy named cloneToParent.
            if (!string.IsNullOrEmpty(cloneToParent) && ElementsRootToThis.Any(element => string.Equals(element.Name, cloneToParent)))
            {
                var currentParentElementsToClone = Parent;
                var currentPreviousClonedElement = cloneElement;

                while (currentParentElementsToClone != null && !string.Equals(currentPreviousClonedElement.Name, cloneToParent))
                {
                    currentParentElementsToClone.CloneNode(false).AddChildElement(currentPreviousClonedElement);
                    currentPreviousClonedElement = currentPreviousClonedElement.Parent;

                    currentParentElementsToClone = currentParentElementsToClone.Parent;
                }
            }

            return cloneElement;
        }

        /// <summary>
        /// Deep-copies the parent and removes from the copy the child at this element's index,
        /// found by comparing inner nodes. The copy has history switched off, so the removal is not
        /// recorded.
        /// </summary>
        public IXmlElement GetParentCloneWithoutNode()
        {
            if(this == null || Parent == null)
            {
                return null;
            }

            var parentClone = Parent.CloneNode(true);
            int i  = 0;
            for (i = 0; i < Parent.ChildrenCount; i++)
            {
                object item = Parent.Children.ElementAt(i);
                if (InnerObject.Equals((item as XmlElement).InnerObject))
                {
                    break;
                }
            }

            parentClone.RemoveChild(parentClone.Children.ElementAt(i));

            return parentClone;
        }

        /// <summary>
        /// Returns the previous sibling element, or null when this element is first or has no
        /// parent. IndexOf uses Equals, which matches by inner node.
        /// </summary>
        public IXmlElement GetChildBefore()
        {
            if(Parent == null)
            {
                return null;
            }

            int itemIndex = Parent.Children.ToList().IndexOf(this);
            if (itemIndex > 0)
            {
                return Parent.Children.ToList()[itemIndex - 1];
            }

            return null;
        }

        /// <summary>
        /// Iterates a separate list so the removals do not affect the loop. Each removal records
        /// its own history item.
        /// </summary>
        public void RemoveAllChildren()
        {
            Children.ToList().ForEach(xmlElement => RemoveChild(xmlElement));
        }

        /// <summary>
        /// Builds a new element with the new name in the same document, appends deep copies of the
        /// child elements and copies attribute names and values. It then swaps the new element into
        /// the parent in place of this one. Text nodes are not copied. The swap is done on the
        /// System.Xml nodes, so this element records no history for it, and this wrapper still
        /// points at the detached old node.
        /// </summary>
        public IXmlElement ReplaceName(string newName)
        {
            IXmlElement newElement;

            lock (InnerObject.OwnerDocument)
            {
                newElement = _xmlCache != null ? _xmlCache.GetXmlElement(((XmlDocument)OwnerDocument).InnerObject.CreateElement(newName)) : (((XmlDocument)OwnerDocument).InnerObject.CreateElement(newName)).WrapXmlElement();

                foreach (IXmlElement xmlElement in Children)
                {
                    newElement.AddChildElementToEnd(xmlElement.CloneNode(true));
                }

                foreach (IXmlAttribute xmlElement in Attributes)
                {
                    newElement.SetAttribute(xmlElement.Name, xmlElement.Value);
                }

                (Parent as XmlElement).InnerObject.ReplaceChild((newElement as XmlElement).InnerObject, InnerObject);
            }

            return newElement;
        }

        public bool IsContainsChild(IXmlElement child)
        {
            return Children.Contains(child);
        }

        /// <summary>
        /// Replaces the inner markup with "[]" to show only the tag. For example, &lt;a
        /// x="1"&gt;&lt;b/&gt;&lt;/a&gt; becomes &lt;a x="1"&gt;[]&lt;/a&gt;; an element without
        /// content is returned as is.
        /// </summary>
        public string GetXmlString()
        {
            string outerXml = InnerObject.OuterXml;

            if (string.IsNullOrEmpty(InnerObject.InnerXml))
            {
                return outerXml;
            }

            return outerXml.Replace(InnerObject.InnerXml, "[]");
        }

		/// <summary>
		/// Renders the chain from the top element down to this one and leaves out siblings. Each
		/// level's inner XML is replaced by a newline, the next level's rendering and another
		/// newline, and indentation grows by three spaces per level. For root/a, root's opening tag
		/// is indented by three spaces, a by six, and root's closing tag by three.
		/// </summary>
		public string GetXmlStringFromParent(List<IXmlElement> elementsToParent = null, int depth = 3)
        {
            if (elementsToParent == null)
            {
                elementsToParent = ElementsRootToThis;
            }

            IXmlElement element = elementsToParent.Count > 0 ? elementsToParent[0] : null;
            if (element != null)
            {
                if (!string.IsNullOrEmpty(element.InnerXml))
                {
                    return GetDepthSpace(depth) + element.OuterXml.Replace(element.InnerXml, Environment.NewLine + GetXmlStringFromParent(elementsToParent.Skip(1).ToList(), depth + 3) + Environment.NewLine + GetDepthSpace(depth));
                }

                return GetDepthSpace(depth) + element.OuterXml;
            }

            return "";
        }

        private string GetDepthSpace(int depth)
        {
            string space = "";
            for (int i = 0; i < depth; i++)
            {
                space += " ";
            }

            return space;
        }

        /// <summary>
        /// Moves this element within its parent as one history group. After the removal, pos drops
        /// by one if the element was before it, and the element goes directly after the child at
        /// pos. With five children, index 1 to pos 3 ends at index 3, and index 2 to pos 0 ends at
        /// index 1. If no child is at pos, InsertAfter gets null and puts the element first.
        /// </summary>
        public void MoveInParent(int pos)
        {
            // Remove element
            IXmlElement parent = Parent;
            if (parent == null)
            {
                throw new XmlSchemaException(string.Format(GlobalisedString.Xml.NodeMoveMoveInParentParentIsNullExceptionFormat, typeof(XmlElement).ToString(), Name));
            }
            int index = parent.Children.ToList().IndexOf(this);
            if (index < 0)
            {
                throw new XmlSchemaException(string.Format(GlobalisedString.Xml.NodeMoveMoveInParentElementNotFoundExceptionFormat, typeof(XmlElement).ToString(), Name));
            }
            // The removal and the insert both go through the parent, so they are collected into
            // this grouping and recorded as one item.
            using (parent.GroupHistory(GlobalisedString.Xml.NodeMoveMoveInParentHistory))
            {
                parent.RemoveChild(this);
                if (index < pos)
                {
                    pos--;
                }

                parent.InsertAfter(this, parent.GetChildElementAt(pos));
            }
        }

        /// <summary>
        /// Same move as the one-argument overload. When checkForLyName is set and the first child's
        /// Name equals GlobalisedString.Common.EmptyLy, pos is first raised by one, so positions
        /// are counted past that first child.
        /// </summary>
        public void MoveInParent(int pos, bool checkForLyName)
        {
            // Remove element
            IXmlElement parent = Parent;
            if (parent == null)
            {
                throw new XmlSchemaException(string.Format(GlobalisedString.Xml.NodeMoveMoveInParentParentIsNullExceptionFormat, typeof(XmlElement).ToString(), Name));
            }
            int index = parent.Children.ToList().IndexOf(this);
            if (index < 0)
            {
                throw new XmlSchemaException(string.Format(GlobalisedString.Xml.NodeMoveMoveInParentElementNotFoundExceptionFormat, typeof(XmlElement).ToString(), Name));
            }

            if(checkForLyName && parent.Children[0].Name == GlobalisedString.Common.EmptyLy)
            {
                pos++;
            }

            using (parent.GroupHistory(GlobalisedString.Xml.NodeMoveMoveInParentHistory))
            {
                parent.RemoveChild(this);
                if (index < pos)
                {
                    pos--;
                }

                parent.InsertAfter(this, parent.GetChildElementAt(pos));
            }
        }

        /// <summary>
        /// A wrapper that is null or has no inner node counts as equal to null; otherwise the
        /// result follows Equals by inner node. The this == null tests elsewhere in the class use
        /// this operator.
        /// </summary>
        public static bool operator ==(XmlElement obj1, object obj2)
        {
            if (obj1?.InnerObject == null)
            {
                return (obj2 as XmlElement)?.InnerObject == null;
            }

            return obj1.Equals(obj2);
        }

        /// <summary>
        /// A wrapper that is null or has no inner node is unequal to anything non-null.
        /// </summary>
        public static bool operator !=(XmlElement obj1, Object obj2)
        {
            if (obj1?.InnerObject == null)
            {
                return obj2 != null;
            }

            return !obj1.Equals(obj2);
        }

        /// <summary>
        /// Compares the qualified Name, prefix included, whereas SearchChildrenByNameBreadthFirst
        /// compares LocalName.
        /// </summary>
        public bool HasChildByName(string elementName)
        {
            return Children.Any(xmlElement => string.Equals(xmlElement.Name, elementName));
        }

        public IXmlElement GetFirstChildByName(string elementName)
        {
            return Children.FirstOrDefault(xmlElement => string.Equals(xmlElement.Name, elementName));
        }

        /// <summary>
        /// Visits the tree level by level starting with this element. This element is included if
        /// its own LocalName matches, and shallower matches come before deeper ones.
        /// </summary>
        public List<IXmlElement> SearchChildrenByNameBreadthFirst(string name)
        {
            var foundElements = new List<IXmlElement>();
            var queue = new Queue<IXmlElement>();
            queue.Enqueue(this);

            while (queue.Count > 0)
            {
                var currentElement = queue.Dequeue();
                if (currentElement.LocalName.Equals(name))
                {
                    foundElements.Add(currentElement);
                }

                foreach (var child in currentElement.Children)
                {
                    queue.Enqueue(child);
                }
            }

            return foundElements;
        }

        /// <summary>
        /// Removes one matching child per call and recurses until none is left. Each removal is
        /// recorded separately in history.
        /// </summary>
        public void RemoveChilden(string elementName)
        {
            GetFirstChildByName(elementName)?.RemoveFromParent();
            if (HasChildByName(elementName))
            {
                RemoveChilden(elementName);
            }
        }

        public override bool Equals(object obj)
        {
            return XmlElement.IsXmlElementEquals(this, obj);
        }

        /// <summary>
        /// Consistent with Equals: wrappers for the same node share that node's hash code, and a
        /// wrapper with no inner node returns -1.
        /// </summary>
        public override int GetHashCode()
        {
            if (InnerObject == null)
            {
                return -1;
            }

            return InnerObject.GetHashCode();
        }

        public override string ToString()
        {
            return Name;
        }

        #endregion

        #region IDisposable Support
        public void Dispose()
        {
            Dispose(true);
        }

        /// <summary>
        /// Marks the wrapper as disposed first, so later calls return at once. With recursive set,
        /// the child and attribute wrappers from Children and Attributes are disposed and the inner
        /// node is removed from the cache; otherwise only the flag is set.
        /// </summary>
        public void Dispose(bool recursive)
        {
            if (_disposed)
            {
                return;
            }

            _disposed = true;
            if (recursive)
            {
                foreach (IXmlElement child in Children)
                {
                    child.Dispose();
                }

                foreach (IXmlAttribute child in Attributes)
                {
                    child.Dispose();
                }

                _xmlCache?.Remove(InnerObject);
            }
        }
        #endregion

        /// <summary>
        /// Items are dropped when IgnoreHistoryChanges is set. Otherwise the innermost open
        /// grouping collects them, and HistoryChanged is raised only when no grouping is open.
        /// </summary>
        private void SendHistoryChanged(History.Model.IHistoryItem historyItem)
        {
            if (!IgnoreHistoryChanges)
            {
                if (_historyChangeGroupings.Count > 0)
                {
                    _historyChangeGroupings.Peek().GroupedHistoryItem.AddItem(historyItem);
                }
                else
                {
                    HistoryChanged?.Invoke(this, new XmlElementHistoryEventArgs(historyItem));
                }
            }
        }

        /// <summary>
        /// The factory runs only when history is not ignored, so no item is built for edits on
        /// clones or under a HistoryChangeLock.
        /// </summary>
        private void SendHistoryChanged(Func<History.Model.IHistoryItem> historyItemCreater)
        {
            if (!IgnoreHistoryChanges)
            {
                SendHistoryChanged(historyItemCreater());
            }
        }

        public IDisposable LockHistoryChanges()
        {
            return new HistoryChangeLock(this);
        }

        /// <summary>
        /// Use in a using block, and dispose nested groupings before outer ones.
        /// </summary>
        public IDisposable GroupHistory(string description)
        {
            return new HistoryChangeGrouping(description, this);
        }
    }
}
