/*
 * Declares the editable model behind one XML document that is bound to an XSD model. The model
 * adds, copies, moves and removes elements while checking them against the schema. It also
 * generates key ids, resolves key references and records actions, and it validates and saves the
 * document. Validation fills Errors and Warnings, signals the count through
 * ValidationErrorsChanged and hands two lists to a completion callback. ElementsChanged carries
 * changed elements. InitXML loads from a path or from a supplied document, either asynchronously
 * or not.
 */
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Validation;
using Ixvetia.XmlModel.XmlDifference.Model;
using Ixvetia.XmlModel.XmlModel.Model;
using Ixvetia.XmlModel.XsdModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Threading.Tasks;
using System.Xml.Schema;

namespace Ixvetia.XmlModel.XmlModel
{
    /// <summary>
    /// The model is IDisposable, so whoever holds it should dispose it when done.
    /// </summary>
    public interface IXmlModel : IDisposable
    {
        /// <summary>
        /// callback when number of errors changed to update the tab header
        /// </summary>
        event Action<int> ValidationErrorsChanged;
        event Action<List<IXmlElement>> ElementsChanged;
        string DocumentPath { get; }
        void EventHasBeenChanged(List<IXmlElement> elements);
        /// <summary>
        /// Errors and Warnings are observable collections, so bound views see each addition and
        /// removal.
        /// </summary>
        ObservableCollection<ValidationError> Errors { get; }
        ObservableCollection<ValidationError> Warnings { get; }
        IXmlDocument XMLDocument { get; set; }
        IXsdModelBase XsdModel { get; set; }
        /// <summary>
        /// The action history is observable as well, so views bound to it track new entries.
        /// </summary>
        ObservableCollection<BaseAction> ActionHistory { get; }

        /// <summary>
        /// The generateIds delegate receives the concrete XmlModel and a string and returns a
        /// string. The XPath overload requires addOnlyIfNotExisting, while the element overload
        /// defaults it to false.
        /// </summary>
        IXmlElement AddElementToParent(string elementName, string parentXPath, bool generateKeyIds, Func<XmlModel, string, string> generateIds, bool addOnlyIfNotExisting);
        IXmlElement AddElementToParent(string elementName, IXmlElement parent, bool generateKeyIds, Func<XmlModel, string, string> generateIds, bool addOnlyIfNotExisting = false);

        /// <summary>
        /// These overloads add a position and an isCloneTest flag that defaults to false.
        /// </summary>
        IXmlElement AddElementToParent(string elementName, string parentXPath, int position, bool generateKeyIds, Func<XmlModel, string, string> generateIds, bool isCloneTest = false);
        IXmlElement AddElementToParent(string elementName, IXmlElement parent, int position, bool generateKeyIds, Func<XmlModel, string, string> generateIds, bool isCloneTest = false);

        /// <summary>
        /// Takes an element that already exists, from another document, instead of creating one by
        /// name.
        /// </summary>
        IXmlElement AddForeignDocumentElementToParent(IXmlElement newElement, IXmlElement parent, int position, bool generateKeyIds, Func<XmlModel, string, string> generateIds);

        bool AreElementsNameSame(IEnumerable<IXmlElement> enumerable);
        bool AreElementsParentsSame(IEnumerable<IXmlElement> enumerable);

        /// <summary>
        /// Returns a nullable int rather than a bool. nrPositions defaults to 1 when only one
        /// position is checked.
        /// </summary>
        int? CanCopyAfter(IXmlElement parent, IXmlElement originalElement, IXmlElement element, int afterPosition, int nrPositions = 1);
        bool CanMoveAfter(IXmlElement parent, List<IXmlElement> elements, int afterPosition);
        bool CanRemoveElement(IXmlElement xmlElement, Func<XmlModel, string, string> generateIds);
        /// <summary>
        /// addElementsToParentIfFailed is optional and null by default, so callers need not supply
        /// a fallback.
        /// </summary>
        bool CanRemoveElements(List<IXmlElement> xmlElement, Func<XmlModel, string, string> generateIds, XmlModel.ChangeParentIfCanNotRemove addElementsToParentIfFailed = null);
        /// <summary>
        /// schemaElement defaults to null, so callers may omit the schema node.
        /// </summary>
        void CreateMinimumSubElementModel(IXmlElement element, Func<XmlModel, string, string> generateIds, SchemaElementNode schemaElement = null);

        void GenerateKeys(IXmlElement rootElement, IXmlElement element, bool recursive, bool onlyGenerateWhenIdExisting, Func<XmlModel, string, string> generateIds);
        int GenerateUniqueId();
        /// <summary>
        /// One overload returns a dictionary of positions keyed by name. The other asks about a
        /// single name and returns a nullable position. Both use the heuristic by default.
        /// </summary>
        Dictionary<string, int> GetAddablePosition(IXmlElement element, IXmlElement orignalElement = null, bool useHeuristic = true);
        int? GetAddablePosition(IXmlElement element, IXmlElement orignalElement, string name, bool useHeuristic = true);
        List<IXmlElement> GetElementsFromSchemaElement(SchemaElementNode element, IXmlElement ownerElement = null);
        List<KeyRefTarget> GetKeyRefTargets(IXmlElement baseElement, AttributeNodeBase attribute);
        List<KeyRefTarget> GetKeyTargets(IXmlElement element, string attributeName);
        IXmlElement GetMovedAfterClone(IXmlElement parent, List<IXmlElement> elements, int afterPosition, bool copy = false);
        List<KeyValuePair<string, decimal>> GetNeededNodesByHeuristic(SchemaNodeBase elementNode, decimal minNr, List<KeyValuePair<string, decimal>> neededNodes = null);
        string GetNewGeneratedId(string addPrefix);
        /// <summary>
        /// Pairs each attribute of the given element-attribute tuples with the key-reference target
        /// that it resolves to.
        /// </summary>
        List<Tuple<AttributeNodeBase, KeyRefTarget>> GetReferences(List<Tuple<IXmlElement, AttributeNodeBase>> baseElements);
        bool AreReferencesSame(List<Tuple<IXmlElement, AttributeNodeBase>> baseElements);
        /// <summary>
        /// Runs the action on each attribute and target pair instead of returning them.
        /// </summary>
        void GetReferencesDoAction(List<Tuple<IXmlElement, AttributeNodeBase>> baseElements, Action<AttributeNodeBase, KeyRefTarget> action);

        System.Collections.ObjectModel.Collection<AttributeNodeBase> GetSchemaAttributes(IXmlElement node);
        /// <summary>
        /// Takes the same error and loaded callback shapes as IProjectConfiguration.Load, plus the
        /// asynchron switch and an optional ready document.
        /// </summary>
        void InitXML(string documentPath, IXsdModelBase xsdModel, IXmlCache xmlCache, Action<string, Exception> errorCallback, Action loadedCallback, bool asynchron, IXmlDocument document = null);
        bool IsElementValidBySubElements(IXmlElement node, IXmlElement orginalNode = null, bool useHeuristic = true, bool logExeptionOnFalse = false);
        void Remove();
        IXmlElement RemoveElementFromParent(IXmlElement removeXMLNode);
        /// <summary>
        /// Save and SaveAs take the same dependencies as validation, including a validation error
        /// factory; SaveAs adds a target path.
        /// </summary>
        void Save(IUIThreadDispatcher uiDispatcher, INotificationService notificationService, ConfigurationProfile configuration, IProjectConfiguration projectConfig, IValidationErrorFactory validationErrorFactory);
        void SaveAs(IUIThreadDispatcher uiDispatcher, INotificationService notificationService, ConfigurationProfile configuration, IProjectConfiguration projectConfig, string path, IValidationErrorFactory validationErrorFactory);
        /// <summary>
        /// The asynchronous and blocking validation methods share one parameter list and differ
        /// only in returning a Task.
        /// </summary>
        Task ValidateDocumentAgainstSchemaAsync(IUIThreadDispatcher uiDispatcher, INotificationService notificationService, ConfigurationProfile configuration, IProjectConfiguration projectConfig, IValidationErrorFactory factory, Action<List<ValidationError>, List<ValidationError>> validationDoneCallback);
        void ValidateDocumentAgainstSchema(IUIThreadDispatcher uiDispatcher, INotificationService notificationService, ConfigurationProfile configuration, IProjectConfiguration projectConfig, IValidationErrorFactory factory, Action<List<ValidationError>, List<ValidationError>> validationDoneCallback);

        void AddAttributesAndChildrenFromExistingToTargetIfPossible(IXmlElement existingElement, IXmlElement newElement);
    }
}
