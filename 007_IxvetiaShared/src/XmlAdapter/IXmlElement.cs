/*
 * Disposable wrapper contract for an XML element that adds System.Xml-style navigation and editing
 * on wrapper types. It exposes tree access through parent, grandparent, root, children and
 * root-to-element paths, typed attribute reads with defaults, child insertion, removal and
 * movement, XPath and name searches, several cloning variants and string serialisation. Edits tie
 * into history through the HistoryChanged event, an IgnoreHistoryChanges flag, and IDisposable
 * results from LockHistoryChanges and GroupHistory that fit a using block.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using Ixvetia.Shared.XmlAdapter.History.Events;

namespace Ixvetia.Shared.XmlAdapter
{
	public interface IXmlElement : IDisposable
	{
		event HistoryEventHandler HistoryChanged;

		IEnumerable<IXmlAttribute> Attributes { get; }
		bool HasAttributes { get; }
		string InnerText { get; set; }
		string InnerXml { get; }
		string LocalName { get; }
		long Id { get; }
		string Name { get; }
		List<IXmlElement> Children { get; }
		int ChildrenCount { get; }
		IXmlDocument OwnerDocument { get; }
		IXmlElement Parent { get; }
		IXmlElement CloneNode(bool deep);
		List<IXmlElement> ElementsRootToThis { get; }
		IXmlElement RootParent { get; }
		List<String> NamesRootToThis { get; }
		String PathStringWithSlashes { get; }
		string OuterXml { get; }
		string NameAndAttributes { get; }
		String Value { get; }
		IXmlElement GrandParent { get; }
		IXmlElement FirstChild { get; }
		IXmlElement LastChild { get; }

		void InsertAfter(IXmlElement elementToAdd, IXmlElement refChildrenAfterWhichShouldBeAdded);
		void InsertBefore(IXmlElement elementToAdd, IXmlElement refChildrenAfterWhichShouldBeAdded);

		/// <summary>
		/// The flag defaults to false; a later overload takes an IDefaultAttributeProvider so
		/// defaults come from a provider instead.
		/// </summary>
		String GetAttribute(String name, bool returnEmptyWhenNotSpecified = false);
		/// <summary>
		/// Returns a nullable int, and the default the caller passes is itself null unless given.
		/// </summary>
		int? GetIntAttribute(String name, int? defaultValue = null);
		String GetAttribute(IDefaultAttributeProvider schemaElementNode, String name);
		IXmlAttribute GetAttributeNode(String name);
		bool HasAttribute(String name);
		void RemoveAttribute(String name);
		/// <summary>
		/// removeWhenEmpty defaults to false and the namespace URL to null; a second overload
		/// writes a bool value.
		/// </summary>
		void SetAttribute(String name, String value, bool removeWhenEmpty = false, string namespaceUrl = null);
		void SetAttribute(String name, bool value);

		void GetElementListRecursive(List<IXmlElement> list);
		List<IXmlElement> GetChildrenRecursiveDeepSearch();

		IXmlElement GetChildElementAt(int position);

		/// <summary>
		/// Position is a long that defaults to -1; the AddChildElementToEnd pair takes the same
		/// element or name inputs without a position.
		/// </summary>
		IXmlElement AddChildElement(IXmlElement element, long position = -1);

		IXmlElement AddChildElement(String elementName, long position = -1);

		IXmlElement AddChildElementToEnd(String elementName);

		IXmlElement AddChildElementToEnd(IXmlElement element);

		IXmlElement GetParentByName(String elementName, bool includeSelf = false);

		IXmlElement GetParentWithAttribute(String attributeName, bool includeSelf = false);

		string GetParentAttributeWithAttribute(String attributeName, bool includeSelf = false);

		List<IXmlElement> EvaluateXPath(string query, XmlNamespaceManager nsManager = null);
		IXmlElement EvaluateXPathSingleElement(string query, XmlNamespaceManager nsManager = null);

		String GetSchemaElementPath(IXmlElement parent = null);
		bool IsOutherXmlEquals(IXmlElement child);

		bool IsInParentOfAnyElementListElement(List<IXmlElement> listWithParents);

		bool IsInParentOfElement(IXmlElement element);
		string ElementSchemaPath { get; }
		string ElementKey { get; }
		bool IgnoreHistoryChanges { get; set; }

		int GetPositionOfElementInParent();
		string GetCurrentElementPath();
		/// <summary>
		/// Path lookup with an optional parent and two opt-in fallbacks, all of them off or null by
		/// default.
		/// </summary>
		IXmlElement SearchElementByElementPath(String nodePath, IXmlElement parentForPath = null, bool alsoTryWithDocumentRoot = false, bool alsoTryEndsWidth = false);

		/// <summary>
		/// Three bool readers: nullable by name, nullable with a default provider, and non-nullable
		/// with an explicit default as the first argument.
		/// </summary>
		bool? GetBoolAttribute(string attributeName);

		bool? GetBoolAttribute(IDefaultAttributeProvider schemaElementNode, string attributeName);

		bool GetBoolAttribute(bool defaultValue, string attributeName);

		void RemoveChild(IXmlElement child);

		void RemoveChildAt(int index);

		void RemoveFromParent(bool removeParentIfEmpty = false);

		bool IsAttributeSpecified(String attributeName);

		bool IsTargetElementOrItsParentThis(IXmlElement target);

		IXmlElement ImportNode(IXmlElement xmlElement, bool isDeep);

		/// <summary>
		/// Returns IDisposable, so the lock can be scoped with a using block; GroupHistory below
		/// has the same shape with a description.
		/// </summary>
		IDisposable LockHistoryChanges();

		string GetXmlElementString();

		IXmlElement GetCloneWithoutChildElements(List<IXmlElement> elementsToRemove);

		IXmlElement GetXmlElementAtDepth(int depth);

		int GetDepth();

		/// <summary>
		/// Both parameters are optional and default to null.
		/// </summary>
		IXmlElement CloneNodeAndNextChilds(List<IXmlElement> doNotCloneChildrens = null, string cloneToParent = null);

		List<IXmlAttribute> SearchValueInAttributesRecursive(string value, List<IXmlAttribute> elements = null);

		IXmlElement GetParentCloneWithoutNode();
		IXmlElement GetChildBefore();
		void RemoveAllChildren();
		/// <summary>
		/// elementsToParent defaults to null and depth to 3.
		/// </summary>
		string GetXmlStringFromParent(List<IXmlElement> elementsToParent = null, int depth = 3);

		bool IsContainsChild(IXmlElement child);

		IDisposable GroupHistory(string description);

		string GetXmlString();

		void MoveInParent(int pos);

		/// <summary>
		/// Overload of MoveInParent that adds a checkForLyName flag.
		/// </summary>
		void MoveInParent(int pos, bool checkForLyName);

		List<IXmlElement> SearchChildrenByNameBreadthFirst(string name);

		bool HasChildByName(string elementName);

		void RemoveChilden(string elementName);

		IXmlElement GetFirstChildByName(string elementName);

		IXmlElement ReplaceName(string newName);
	}
}
