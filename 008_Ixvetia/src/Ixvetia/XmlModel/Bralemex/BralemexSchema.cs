using Ixvetia.Globalisation.Helper;
using Ixvetia.Globalisation.Settings;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Model.SimpleType;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XmlModel;
using Ixvetia.XmlModel.XmlModel.Model;
using Ixvetia.XmlModel.XsdModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.Design;
using System.IO;
using System.Linq;
using static Ixvetia.XmlModel.Model.Properties.AttributeNode;
using static Ixvetia.XmlModel.Model.SchemaElementNode;
using static Ixvetia.XmlModel.Bralemex.BralemexSchemaConstants;
using static Ixvetia.XmlModel.Bralemex.Service.BralemexSchemaElementService;
using CoreEnvironment = Ixvetia.Shared.CLib.Environment;

namespace Ixvetia.XmlModel.Bralemex {
    /// <summary>
    /// Holds one XSD model and reads schema facts from it; the static members work on the documents
    /// or schema models passed to them and never touch the XsdModel property.
    /// </summary>
    public class BralemexSchema {

        #region Attributes

        /// <summary>
        /// Backing store for XsdModel; it stays null after the parameterless constructor until the
        /// property is set.
        /// </summary>
        private IXsdModelBase xsdModel;

        /// <summary>
        /// Schema model that nearly every instance method dereferences; while it is null those
        /// calls throw, and GetAttributeGroupNameDe is the only one that checks it and returns null
        /// instead.
        /// </summary>
        public IXsdModelBase XsdModel {
            get { return xsdModel; }
            set {
                xsdModel = value;
            }
        }

        private readonly log4net.ILog logger = new Ixvetia.Shared.LoggerAdapter.DefaultLoggerAdapter<BralemexSchema>();
        #endregion

        #region Constructors

        /// <summary>
        /// Leaves XsdModel unset, so the caller must assign it before using any schema lookup.
        /// </summary>
        public BralemexSchema() {
        }

        /// <summary>
        /// Binds the schema model once at creation, which is the usual way to get a ready-to-use
        /// instance.
        /// </summary>
        public BralemexSchema(IXsdModelBase xsdSchemaModel) {
            XsdModel = xsdSchemaModel;
        }

        #endregion
        #region public methode

        /// <summary>
        /// Returns the string enumeration of the schema's local-list simple type, which is the set
        /// of locale codes the schema accepts. Each call looks the type up again, so callers in
        /// loops pay for a fresh lookup every time.
        /// </summary>
        public Collection<string> GetAvailableLanguages() {
            var localListSimpleType = XsdModel.GetSimpleType(BralemexSchemaConstants.SIMPLE_TYPE_NAME_LOCAL_LIST);
            if (localListSimpleType == null)
                throw new XmlSchemaException(Locale.Current().ExceptionLocaleNotFound +$"in {GetType()}");
            if (localListSimpleType.Restriction == null)
                throw new XmlSchemaException(Locale.Current().ExceptionSimpleTypeRestrictionNull + $"in {GetType()}");
            // Only a string restriction carries enumeration values; any other restriction kind
            // falls through to the exception below.
            if (localListSimpleType.Restriction is SchemaRestrictionString stringRestriction) {
                return stringRestriction.StringEnums;
            }
            throw new XmlSchemaException($"{GetType()} Simple Type not implemented for Restriction: {localListSimpleType.Restriction}");
        }

        /// <summary>
        /// Exact, case-sensitive match against the schema's locale list; a language differing only
        /// in letter case is not found. Each call re-reads the list through GetAvailableLanguages.
        /// </summary>
        public bool IsLanguageInRefLocale(string language) => GetAvailableLanguages().Any(l => l.Equals(language));

        /// <summary>
        /// Writes the version onto the document root, but only when the root already carries a
        /// non-empty version attribute; a root without that attribute, or with an empty one, is
        /// left unchanged.
        /// </summary>
        public static void SetXmlVersion(IXmlModel model, string version) {
            IXmlElement root = model.XMLDocument.DocumentElement;
            if (root == null)
                throw new XmlSchemaException(Locale.Current().ExceptionDocumentElementNull);
            // The existing value is read first, so this method updates a version but never
            // introduces one.
            if (!string.IsNullOrEmpty(root.GetAttribute(ATTRIBUTE_SYNXML_VERSION)))
                root.SetAttribute(ATTRIBUTE_SYNXML_VERSION, version);
        }
        /// <summary>
        /// Both convenience overloads forward a null argument as a null document, which ends in the
        /// exception of the document overload rather than a null reference.
        /// </summary>
        public static string GetXmlVersion(IXmlElement element) => GetXmlVersion(element?.OwnerDocument);
        public static string GetXmlVersion(IXmlModel model) => GetXmlVersion(model?.XMLDocument);
        /// <summary>
        /// Reads the version attribute from the root element; a missing document or root raises an
        /// XmlSchemaException, while a root without the attribute yields whatever GetAttribute
        /// returns for an absent name.
        /// </summary>
        public static string GetXmlVersion(IXmlDocument document) {
            var root = document?.DocumentElement;
            if (root == null)
                throw new XmlSchemaException(Locale.Current().ExceptionDocumentElementNull);
            return root.GetAttribute(ATTRIBUTE_SYNXML_VERSION);
        }

        /// <summary>
        /// Reads the version declared by the schema itself, as the default value of the version
        /// attribute on the application configuration root element, instead of the version of any
        /// XML instance.
        /// </summary>
        public static string GetVersionNumberApplication(IXsdModelBase xsdSchemaModel) {
            if (xsdSchemaModel != null) {
                // Only the first schema node with the root name is examined, and it must be a
                // SchemaElementNode; any other node type counts as not found.
                var rootNode = xsdSchemaModel.GetSchemaElementNodesByName(BralemexSchemaConstants.ELEMENT_APPLICATIONCONFIGURATIONCONFIGURATION_ROOT).FirstOrDefault() as SchemaElementNode;
                if (rootNode != null) {
                    var versionAttribute = rootNode.Attributes.FirstOrDefault(a => a.GetName().Equals(BralemexSchemaConstants.ATTRIBUTE_APPLICATION_CONFIG_VERSION));
                    if (versionAttribute != null)
                        return versionAttribute.GetDefaultValue();
                }
            }
            // Any missing piece, whether a null model, no root node or no version attribute, ends
            // here with the shared unknown-version string.
            return BralemexSchemaConstants.VERSION_UNKNOWN_STRING;
        }

        /// <summary>
        /// Same lookup as GetVersionNumberApplication, but for the project schema root element and
        /// its version attribute, returning the schema's default value for that attribute.
        /// </summary>
        public static string GetVersionNumber(IXsdModelBase xsdSchemaModel) {
            if (xsdSchemaModel != null) {
                var rootNode = xsdSchemaModel.GetSchemaElementNodesByName(BralemexSchemaConstants.ELEMENT_SYNXML).FirstOrDefault() as SchemaElementNode;
                if (rootNode != null) {
                    var versionAttribute = rootNode.Attributes.FirstOrDefault(a => a.GetName().Equals(BralemexSchemaConstants.ATTRIBUTE_SYNXML_VERSION));
                    if (versionAttribute != null)
                        return versionAttribute.GetDefaultValue();
                }
            }
            return BralemexSchemaConstants.VERSION_UNKNOWN_STRING;
        }

        /// <summary>
        /// Value present in the XML wins, even if it is empty; only when the attribute node is
        /// absent does the schema default apply.
        /// </summary>
        public string GetValueOrDefaultAttributeValue(IXmlElement element, string attribute) {
            var xmlAttribute = element.GetAttributeNode(attribute);
            // An attribute written as an empty string still counts as present here, so its empty
            // value is returned without consulting the schema.
            if (xmlAttribute != null)
                return xmlAttribute.Value;
            var defaultValue = GetDefaultAttributeValue(element, attribute);
            return defaultValue;
        }

        /// <summary>
        /// Looks up the schema element that matches the XML element and returns the default value
        /// of the named attribute declaration. An element the schema does not know raises an
        /// exception, while an attribute the schema does not declare yields an empty string.
        /// </summary>
        public string GetDefaultAttributeValue(IXmlElement element, string attribute) {
            var elementNode = XsdModel.GetSchemaElementFromNode(element);
            if (elementNode == null)
                throw new XmlSchemaException($"SchemaElementNode for IXmlElements with name {element.NamesRootToThis} could not be found");

            // Attribute names are matched exactly and case-sensitively; the first declaration with
            // that name is used.
            var attributeNode = elementNode.Attributes.FirstOrDefault(a => a.GetName().Equals(attribute));
            if (attributeNode != null) {
                return attributeNode.GetDefaultValue();
            }

            //Fallback when No Default Value in Schema
            var defaultAttribute = "";

            // Empty string is the fallback for attributes without a schema declaration, so callers
            // cannot tell it apart from a declared empty default.
            return defaultAttribute;
        }

        /// <summary>
        /// Turns the object-name annotations of an element's schema node into a list of display
        /// strings. Each annotation value selects one strategy: the element's own annotated name, a
        /// key reference that is followed and resolved recursively, an ancestor named by an
        /// upper-case value, layer-mapping special cases, resource children in the requested
        /// language, or a plain attribute value. When nothing is produced the annotated element
        /// name is returned, so a non-empty list comes back whenever the schema element and the
        /// project's XML model exist.
        /// </summary>
        public List<string> GetProducedObjectNames(IProjectConfiguration projectConfiguration, IXmlElement element, string language, string projectLanguage, bool generateReferences = true, Func<IXmlElement, string, List<string>> getNameFromCommonElement = null) {
            List<string> objectNames = new List<string>();
            // An element unknown to the schema, or a project without an XML model, gives an empty
            // list, which callers such as GenerateKeyName treat as the cue for their own fallback
            // text.
            var schemaElement = XsdModel.GetSchemaElementFromNode(element);
            if (schemaElement == null)
                return objectNames;
            if (projectConfiguration.XmlModel == null) {
                return new List<string>();
            }

            // Annotation values are handled in order and their results are appended in that order,
            // which later becomes the order of the ": " joined parts of a generated name.
            foreach (string objectName in GetObjectNamesByAnnotation(element)) {
                // The element marker yields the schema node's own localised name instead of any
                // value taken from the XML.
                if (objectName.Equals(ANNOTATION_VALUE_OBJECTNAME_ELEMENT)) {
                    objectNames.Add(GetNodeNameByAnnotation(schemaElement, language));
                }
                else if (objectName.StartsWith(ANNOTATION_VALUE_OBJECTNAME_REF)) {
                    // References are followed only when generateReferences is true; otherwise a
                    // localised placeholder word stands in for the referenced name, which keeps a
                    // name path from walking the whole reference graph.
                    if (generateReferences) {
                        //Element was a common Element 
                        if (getNameFromCommonElement != null && string.Equals(element.GetAttribute(objectName), BralemexSchemaConstants.MultipleValuesString)) {
                            // The callback handles elements that stand for several merged
                            // elements, marked by the multiple-values string in the reference
                            // attribute; a null result adds nothing.
                            var nameFromCommonElement = getNameFromCommonElement(element, objectName);
                            if (nameFromCommonElement != null) {
                                objectNames.AddRange(nameFromCommonElement);
                            }
                        }
                        else {
                            // Every key target of the reference attribute is resolved by recursing
                            // into the target element. The recursion does not pass
                            // getNameFromCommonElement on, so deeper levels always resolve
                            // references through the XML model.
                            projectConfiguration.XmlModel?.GetKeyTargets(element, objectName)?.ForEach(referencedElement => {
                                if (referencedElement != null) {
                                    objectNames.AddRange(GetProducedObjectNames(projectConfiguration, referencedElement.TargetElement, language, projectLanguage, generateReferences));
                                }
                            });
                        }
                    }
                    else {
                        // With references disabled a fixed localised word is added, so the result
                        // still shows that a name would be generated there.
                        objectNames.Add(GlobalisationHelper.LocaliseString(Locale.Current().MetainformationWordGeneratedName));
                    }
                }
                else {
                    // For the simple-type marker a non-empty inner text is used directly as the
                    // name and the rest of this iteration is skipped; an empty inner text falls
                    // through to the name-based handling below.
                    if (string.Equals(objectName, BralemexSchemaConstants.ANNOTATION_VALUE_OBJECTNAME_SIMPLETYPE)) {
                        if (!string.IsNullOrEmpty(element?.InnerText)) //Value is directly available
                        {
                            if (schemaElement != null) {
                                var simpleTypeRestrictions = schemaElement.SimpleTypeElementRestriction;
                                objectNames.Add(element.InnerText);
                                continue;
                            }
                        }
                    }
                    // A value that stays the same when upper-cased, such as "ABC", is read as the
                    // name of an ancestor element, and that ancestor's produced names are added in
                    // place of this element's.
                    if (objectName.Equals(objectName.ToUpper())) {
                        // GetParentByName finds the ancestor; if none exists nothing is added for
                        // this value.
                        var parent = element.GetParentByName(objectName);
                        if (parent != null)
                            objectNames.AddRange(GetProducedObjectNames(projectConfiguration, parent, language, projectLanguage, generateReferences));
                    }
                    else {
                        // On a layer-id mapping element the layer identifier attribute is rendered
                        // through LayerIdentifierToDisplayName, so feature-layer identifiers get
                        // the localised feature-layer wording.
                        if (objectName.ToLower().Equals(ATTRIBUTE_LAYER_IDENTIFIER)) {
                            if (string.Equals(element?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_MAPPING)) {
                                objectNames.Add(LayerIdentifierToDisplayName(element.GetAttribute(objectName)));
                                continue;
                            }
                        }
                        // On a layer-id mapping element the feature flag is shown as the localised
                        // word for layer or table instead of its raw boolean text.
                        if (objectName.ToLower().Equals(ATTRIBUTE_IS_FEATURE)) {
                            if (string.Equals(element?.Name, BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_MAPPING)) {
                                // The provider answers false for a missing attribute, so a mapping
                                // without the feature flag is described as a table.
                                if (element.GetBoolAttribute(new FunctionAttributeProvider(s => ATTRIBUTE_VALUE_FALSE), ATTRIBUTE_IS_FEATURE).Value) {
                                    objectNames.Add(Locale.Current().WordLayer);
                                }
                                else {
                                    objectNames.Add(Locale.Current().WordTable);
                                }

                                continue;
                            }
                        }
                        // Generic lookup for a lower- or mixed-case value: first in resource
                        // children with a matching locale, then in the element's own attribute,
                        // then in a resource of another locale as a marked fallback.
                        if (objectName.ToLower().Equals(objectName.ToLower())) {
                            // Set once a resource in the project language has been taken; it stops
                            // later resource matches and skips the attribute and fallback branches
                            // below.
                            bool valueFound = false;
                            // Holds the value of the first resource child that has a ref-locale
                            // attribute, whatever its locale, to be shown only when neither a
                            // project-language resource nor an attribute value exists.
                            string backupResult = string.Empty;

                            //Search only in following Element after the current one that are not identified by a "ref" element but by the name.
                            //This is needed because we have 2 possibilities to get the values: one where "ref" is the name and one where it is the "ID" of a following element

                            // Test for "Title" in Project along with "Resource"
                            foreach (IXmlElement child in element.Children) {
                                // Breadth-first search below each direct child for elements named
                                // like the annotation value, whose children are the per-locale
                                // resource entries.
                                foreach (IXmlElement resourceChild in child.SearchChildrenByNameBreadthFirst(objectName)) {
                                    // Each resource entry carries a ref-locale and a value
                                    // attribute; the two checks below read them.
                                    foreach (IXmlElement schemaChild in resourceChild.Children) {
                                        //value secondary Ref-Locale found + input Ref-Locale equals secondary Ref-Locale + Resource-Value is given - DE
                                        if (!valueFound && IsLanguageInRefLocale(language) && schemaChild.GetAttribute(ATTRIBUTE_RESOURCE_REF_LOCALE).Equals(projectLanguage) && !string.IsNullOrEmpty(schemaChild.GetAttribute(ATTRIBUTE_RESOURCE_VALUE))) {
                                            // Taken only when the requested language is a schema
                                            // locale, the entry's ref-locale equals the project
                                            // language and the value is non-empty; for example a
                                            // German-language project takes the entry whose
                                            // ref-locale is that project language.
                                            objectNames.Add(schemaChild.GetAttribute(ATTRIBUTE_RESOURCE_VALUE));
                                            valueFound = true;
                                        }
                                        //value secondary Ref-Locale and input Ref-Locale are differing + Resource-Value is given - EN (or other)
                                        if (!valueFound && string.IsNullOrEmpty(backupResult) && schemaChild.HasAttribute(ATTRIBUTE_RESOURCE_REF_LOCALE)) {
                                            // A later entry can still replace an empty backup,
                                            // because the check above looks at whether
                                            // backupResult is empty rather than whether one was
                                            // seen.
                                            backupResult = schemaChild.GetAttribute(ATTRIBUTE_RESOURCE_VALUE);
                                        }
                                    }
                                }
                            }
                            // The attribute lookup only runs when no project-language resource
                            // matched, so a resource value always wins over an attribute with the
                            // same name.
                            if (!valueFound && element.HasAttribute(objectName)) //Search in Attributes 
                            {
                                // Schema attribute names are compared case-insensitively here
                                // because the annotation value may differ in case from the
                                // declaration.
                                var attribute = schemaElement.Attributes.FirstOrDefault(a => a.GetName().ToLower().Equals(objectName.ToLower()));
                                // For attributes annotated as a layer-field list box, the stored
                                // field name is swapped for the field alias from the connector
                                // names decorator, using the service name and id found by
                                // GetParentLayerId.
                                if (projectConfiguration.ConnectorNamesDecorator != null && attribute!=null && IsLayerFieldListBoxAttributeByAnnotation(attribute)) {
                                    // GetParentLayerId returns the id as Item1 and the element
                                    // holding it as Item2, and the element's name is passed as the
                                    // first argument; either can be null if no ancestor carries a
                                    // layer or table reference.
                                    var names = projectConfiguration.ConnectorNamesDecorator.GetFieldAliasName(GetParentLayerId(element, true)?.Item2?.Name, GetParentLayerId(element, true)?.Item1, null, element.GetAttribute(objectName));
                                    if (!string.IsNullOrEmpty(names))
                                    {
                                        objectNames.Add(names);
                                    }
                                    else
                                    {
                                        objectNames.Add(element.GetAttribute(objectName));
                                    }
                                }
                                else
                                {
                                    objectNames.Add(element.GetAttribute(objectName));
                                }

                            }
                            else if (!valueFound && !string.IsNullOrEmpty(backupResult))//Search in other (following!) Element 
                            {
                                // Resource value of another locale, wrapped with the localised
                                // ref-locale word and the project language so the user can see the
                                // text is not in the project language.
                                objectNames.Add($"({backupResult} ({GlobalisationHelper.LocaliseString(Locale.Current().WordRefLocale)}: {projectLanguage}))");
                            }
                        }
                        else {
                            throw new XmlSchemaException($"Name for output coud not be generated because GetElementObjectNames of Schemanodebase:{GetType()} could not handle {objectName} from {element.Name}");
                        }
                    }
                }
            }

            // No strategy produced anything, for example an element without object-name
            // annotations, so the single annotated element name is returned instead of an empty
            // list.
            if (objectNames.Count == 0)
                //Worst case just send back Element name itself
                return new List<string>(new string[] { GetNodeNameByAnnotation(element, language), });

            return objectNames;
        }


        /// <summary>
        /// Walks up from the element until it finds an element carrying a map-service id, a
        /// map-service reference or a database connection reference, and returns that value;
        /// reaching above the root gives null.
        /// </summary>
        public string GetParentMapServiceId(IXmlElement element) {
            // The null check ends the recursion once Parent runs past the document root.
            if (element == null)
                return null;
            else if (!element.HasAttribute(ATTRIBUTE_REF_MAPSERVICE) && !element.HasAttribute(ATTRIBUTE_ID_MAPSERVICE) && !element.HasAttribute(ATTRIBUTE_REF_DB_CONNECT))
                return GetParentMapServiceId(element?.Parent);
            else {
                // Precedence when several attributes exist on one element: own map-service id
                // first, then database connection reference, then map-service reference.
                if (element.HasAttribute(ATTRIBUTE_ID_MAPSERVICE)) {
                    return element.GetAttribute(ATTRIBUTE_ID_MAPSERVICE);
                }
                if (element.HasAttribute(ATTRIBUTE_REF_DB_CONNECT)) {
                    return element.GetAttribute(ATTRIBUTE_REF_DB_CONNECT);
                }
                return element.GetAttribute(ATTRIBUTE_REF_MAPSERVICE);
            }
        }

        /// <summary>
        /// Walks up the ancestors until an element names a layer, table, feature layer or database
        /// connection, and returns that value together with the element that carries it, so callers
        /// get both the id and the context it came from. Null is returned when no ancestor
        /// qualifies.
        /// </summary>
        public Tuple<string, IXmlElement> GetParentLayerId(IXmlElement element, bool allowTable = true) {
            if (element == null)
                return null;
            else
            if (string.Equals(element.Name, BralemexSchemaConstants.ELEMENT_SEARCH_GEOLOCATOR)) {
                // Geolocators keep their service in a child element, so the child's map-service id
                // is returned and the child is the reported element; a geolocator without that
                // child falls through to the normal attribute checks.
                var serviceElement = element.Children.FirstOrDefault(child => string.Equals(child.Name, BralemexSchemaConstants.ELEMENT_SEARCH_GEOLOCATOR_SERVICE));
                if (serviceElement != null) {
                    return new Tuple<string, IXmlElement>(serviceElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_ID_MAPSERVICE), serviceElement);
                }
            }
            // A table id counts only on feature-type elements; on other elements it does not stop
            // the walk, which then continues with the parent.
            if (!(element.HasAttribute(ATTRIBUTE_REF_LAYERID_MAPPING) || (element.HasAttribute(ATTRIBUTE_ID_TABLE) && string.Equals(element.Name, BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPE)) || element.HasAttribute(ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING) || element.HasAttribute(ATTRIBUTE_REF_DB_CONNECT) || element.HasAttribute(ATTRIBUTE_REF_TABLEID_MAPPING)))
                return GetParentLayerId(element.Parent, allowTable);
            else {
                // Precedence on a qualifying element: feature-type table id, then database
                // connection reference, then layer-id mapping reference, then table-id mapping
                // reference, and finally the feature layer-id mapping reference, the only
                // remaining attribute that can have passed the check above.
                if (element.HasAttribute(ATTRIBUTE_ID_TABLE) && string.Equals(element.Name, BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPE)) {
                    return new Tuple<string, IXmlElement>(element.GetAttribute(ATTRIBUTE_ID_TABLE), element);
                }
                if (element.HasAttribute(ATTRIBUTE_REF_DB_CONNECT)) {
                    return new Tuple<string, IXmlElement>(element.GetAttribute(ATTRIBUTE_REF_DB_CONNECT), element);
                }
                if (element.HasAttribute(ATTRIBUTE_REF_LAYERID_MAPPING)) {
                    return new Tuple<string, IXmlElement>(element.GetAttribute(ATTRIBUTE_REF_LAYERID_MAPPING), element);
                }
                if (element.HasAttribute(ATTRIBUTE_REF_TABLEID_MAPPING)) {
                    return new Tuple<string, IXmlElement>(element.GetAttribute(ATTRIBUTE_REF_TABLEID_MAPPING), element);
                }
                else {
                    return new Tuple<string, IXmlElement>(element.GetAttribute(ATTRIBUTE_REF_FEATURE_LAYERID_MAPPING), element);
                }
            }
        }


        /// <summary>
        /// Returns every annotation value with the object-name source for the element's schema
        /// node; GetProducedObjectNames walks these values in order.
        /// </summary>
        public Collection<string> GetObjectNamesByAnnotation(IXmlElement e) => XsdModel.GetAnnotationsBySource(e, ANNOTATION_VALUE_OBJECTNAME);

        /// <summary>
        /// True only for elements inside a rep-model or basemap model subtree whose schema node has
        /// the rep-model readonly annotation; everywhere else the annotation is ignored.
        /// </summary>
        public bool IsRepmodelReadonlyElementByAnnotation(IXmlElement e) {
            //Routine for nodes that are not in Repmodel or Basemaps but have readonly annotation regarding Repmodels or Basemaps, though

            var namesRootToThis = e.NamesRootToThis;
            // The last two names of the path, the element itself and its parent, are dropped
            // before the ancestor test, so only higher levels decide. For a path A, B, C, D only A
            // and B are searched; paths of two names or fewer become empty and give false.
            namesRootToThis = namesRootToThis.Take(namesRootToThis.Count - 2).ToList();
            //Ignore Resources, since they are always written during save no matter what

            if (!namesRootToThis.Contains(ELEMENT_SEARCH_REPMODELSMODEL) && !namesRootToThis.Contains(BralemexSchemaConstants.ELEMENT_SEARCH_BASEMAP_MODEL_BLANK) && !namesRootToThis.Contains(BralemexSchemaConstants.ELEMENT_SEARCH_BASEMAP_MODEL)) { return false; }
            // Presence of any readonly annotation value is enough; its content is not read.
            return XsdModel.GetAnnotationsBySource(e, ANNOTATION_VALUE_REPMODEL_READONLY).Count > 0;
        }

        /// <summary>
        /// Reads the licence from an XML attribute whose name is the licence annotation source, and
        /// substitutes the localised none word when it is missing or empty.
        /// </summary>
        public string GetLicyByAnnotation(IXmlElement e) {
            string licyFromAnnotation = e.GetAttribute(ANNOTATION_SOURCE_LIC);
            if (!string.IsNullOrEmpty(licyFromAnnotation))
                return licyFromAnnotation;
            return Locale.Current().WordNone;
        }


        /// <summary>
        /// Each of these crypto-environment checks only tests whether the attribute's schema node
        /// carries at least one annotation with the given source.
        /// </summary>
        public bool IsCryptoEnvironmentUMDBByAnnocation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySource(e, ANNOTATION_CRYPTO_ENVIRONMENT_UMDB_ATTR).Count > 0;
        /// <summary>
        /// Same rule as the element overload, but the licence comes from the first licence
        /// annotation on the schema attribute instead of an XML attribute.
        /// </summary>
        public string GetLicyByAnnotation(AttributeNodeBase e) {
            string licyFromAnnotation = XsdModel.GetAnnotationsBySource(e, ANNOTATION_SOURCE_LIC).FirstOrDefault();
            if (!string.IsNullOrEmpty(licyFromAnnotation))
                return licyFromAnnotation;
            return Locale.Current().WordNone;
        }
        /// <summary>
        /// Same presence test as the UMDB check, for the admin crypto environment.
        /// </summary>
        public bool IsCryptoEnvironmentWOAdminByAnnocation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySource(e, ANNOTATION_CRYPTO_ENVIRONMENT_WOADMIN_ATTR).Count > 0;
        /// <summary>
        /// Same presence test, for the user crypto environment.
        /// </summary>
        public bool IsCryptoEnvironmentWOUserByAnnocation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySource(e, ANNOTATION_CRYPTO_ENVIRONMENT_WOUSER_ATTR).Count > 0;

        /// <summary>
        /// Presence-only annotation checks: a value with the given source anywhere on the attribute
        /// makes the result true, whatever its content.
        /// </summary>
        public bool IsReadonlyAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySource(e, ANNOTATION_VALUE_READONLY_ATTR).Count > 0;

        /// <summary>
        /// Presence-only check for attributes that the annotation marks as not shown in the wizard.
        /// </summary>
        public bool IsNoWizzardAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySource(e, ANNOTATION_VALUE_NO_WIZARD_ATTR).Count > 0;

        /// <summary>
        /// Attribute counterpart of IsRepmodelReadonlyElementByAnnotation: the last two path
        /// entries are removed, then the rep-model or basemap ancestor test and the readonly
        /// annotation test are applied the same way.
        /// </summary>
        public bool IsRepmodelReadonlyAttributeByAnnotation(AttributeNodeBase e) {
            // Routine for nodes that are not in repmodel but have readonly annotation regarding repmodels, though

            var namesRootToThis = e.NamesRootToThis;
            //Ignore "defaultValue" and Attributenames, since the schema is not propnly setup: they are not seen as children of the AttributeNode

            namesRootToThis = namesRootToThis.Take(namesRootToThis.Count - 2).ToList();

            if (!namesRootToThis.Contains(ELEMENT_SEARCH_REPMODELSMODEL) && !namesRootToThis.Contains(BralemexSchemaConstants.ELEMENT_SEARCH_BASEMAP_MODEL_BLANK) && !namesRootToThis.Contains(BralemexSchemaConstants.ELEMENT_SEARCH_BASEMAP_MODEL)) { return false; }
            return XsdModel.GetAnnotationsBySource(e, ANNOTATION_VALUE_REPMODEL_READONLY).Count > 0;
        }

        /// <summary>
        /// Presence-only check for the multiline textbox annotation; its content, the line count,
        /// is read by the next method.
        /// </summary>
        public bool IsDisplayAsMultilineTextboxAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySource(e, ANNOTATION_VALUE_DISPLAYASMULTILINETEXTBOX_ATTR).Count > 0;

        /// <summary>
        /// Returns the line count for a multiline textbox from the annotation content. For example
        /// content "5" gives 5, while a non-numeric content such as "abc" or a missing annotation
        /// gives 1.
        /// </summary>
        public int GetDisplayAsMultilineTextboxLineNumberByAnnotation(AttributeNodeBase e) {
            // Attributes without the multiline annotation are single-line, so 1 is returned
            // without parsing.
            if (!IsDisplayAsMultilineTextboxAttributeByAnnotation(e))
                return 1;
            string decorationNumber = XsdModel.GetAnnotationsBySource(e, ANNOTATION_VALUE_DISPLAYASMULTILINETEXTBOX_ATTR).FirstOrDefault();
            // Only the first annotation value is parsed; unparsable content falls back to one line
            // instead of raising an error.
            if (!string.IsNullOrEmpty(decorationNumber) && int.TryParse(decorationNumber, out int number))
                return number;
            else
                return 1;
        }

        /// <summary>
        /// Marks schema nodes as not yet implemented; this overload looks up the node through the
        /// XML element, the SchemaElementNode overload reads the node's annotations directly.
        /// </summary>
        public bool IsNyiAttributeByAnnotation(IXmlElement e) => XsdModel.GetAnnotationsBySource(e, ANNOTATION_VALUE_NOT_YET_IMPLEMENTED).Count > 0;

        /// <summary>
        /// Used by GetAllowedPossibleChildren to hide child elements that the annotation marks as
        /// not yet implemented.
        /// </summary>
        public bool IsNyiElementByAnnotation(SchemaElementNode e) => e.GetAnnotationsAppInfoBySource(ANNOTATION_VALUE_NOT_YET_IMPLEMENTED).Count > 0;
        public bool IsNyiAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySource(e, ANNOTATION_VALUE_NOT_YET_IMPLEMENTED).Count > 0;

        /// <summary>
        /// Presence-only check for the unique-value annotation on an attribute.
        /// </summary>
        public bool IsUniqueAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySource(e, ANNOTATION_VALUE_UNIQUE).Count > 0;
        /// <summary>
        /// Client support checks by annotation presence, one pair for the flex client and one for
        /// the mobile client, each for XML elements and for schema attributes.
        /// </summary>
        public bool IsFlexClientSupportedAttributeByAnnotation(IXmlElement e) => XsdModel.GetAnnotationsBySource(e, ANNOTATION_VALUE_FLEX_SUPPORTED).Count > 0;
        public bool IsMobileClientSupportedAttributeByAnnotation(IXmlElement e) => XsdModel.GetAnnotationsBySource(e, ANNOTATION_VALUE_MOBILE_SUPPORTED).Count > 0;

        public bool IsFlexClientSupportedAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySource(e, ANNOTATION_VALUE_FLEX_SUPPORTED).Count > 0;
        public bool IsMobileClientSupportedAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySource(e, ANNOTATION_VALUE_MOBILE_SUPPORTED).Count > 0;

        /// <summary>
        /// Unlike the presence checks, these compare both the annotation source and its content, so
        /// one list-box or GUI-control annotation source can mark many different control kinds.
        /// </summary>
        public bool IsFieldTimeStampAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySourceAndContent(e, ANNOTATION_SOURCE_GUI_CONTROL_TYPE, ANNOTATION_VALUE_GUI_CONTROL_TYPE_ATTR_TIMESTAMP_FIELD).Count > 0;

        /// <summary>
        /// GetProducedObjectNames uses this check to decide whether to swap a stored field name for
        /// its alias.
        /// </summary>
        public bool IsLayerFieldListBoxAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySourceAndContent(e, ANNOTATION_SOURCE_LISTBOX, ANNOTATION_VALUE_LISTBOX_ATTR_LAYER_FIELD).Count > 0;
        public bool IsTableListBoxAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySourceAndContent(e, ANNOTATION_SOURCE_LISTBOX, ANNOTATION_VALUE_LISTBOX_ATTR_TABLE).Count > 0;
        public bool IsFeatureServiceListBoxAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySourceAndContent(e, ANNOTATION_SOURCE_LISTBOX, ANNOTATION_VALUE_LISTBOX_ATTR_FEATURESERVICE).Count > 0;
        public bool IsMapServiceListBoxAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySourceAndContent(e, ANNOTATION_SOURCE_LISTBOX, ANNOTATION_VALUE_LISTBOX_ATTR_MAPSERVICE).Count > 0;
        public bool IsWfsFeatureTypeListBoxAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySourceAndContent(e, ANNOTATION_SOURCE_LISTBOX, ANNOTATION_VALUE_LISTBOX_ATTR_WFS_FEATURE_TYPE).Count > 0;

        /// <summary>
        /// Further list-box kinds selected by the content of the list-box annotation: all layers,
        /// group layers, plain layers and layers without annotation layers.
        /// </summary>
        public bool IsAllLayersListBoxAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySourceAndContent(e, ANNOTATION_SOURCE_LISTBOX, ANNOTATION_VALUE_LISTBOX_ATTR_ALL_LAYERS).Count > 0;
        public bool IsLGroupLayersListBoxAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySourceAndContent(e, ANNOTATION_SOURCE_LISTBOX, ANNOTATION_VALUE_LISTBOX_ATTR_GROUP_LAYERS).Count > 0;
        public bool IsLayerListBoxAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySourceAndContent(e, ANNOTATION_SOURCE_LISTBOX, ANNOTATION_VALUE_LISTBOX_ATTR_LAYER).Count > 0;
        public bool IsLayerWithoutAnnotationLayersListBoxAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySourceAndContent(e, ANNOTATION_SOURCE_LISTBOX, ANNOTATION_VALUE_LISTBOX_ATTR_LAYER_WITHOUT_ANNOTATION_LAYERS).Count > 0;

        /// <summary>
        /// Picks the group name for an attribute by language: only the English culture constant
        /// selects the English group, every other value, including null, selects the German one.
        /// </summary>
        public string GetAttributeGroupName(AttributeNodeBase e, string language) {
            if (e == null)
                return string.Empty;
            else {
                // Comparison is exact, so a language code that only differs in case from the
                // English culture constant is routed to the German group.
                if (!string.Equals(language, GlobalisationSettings.CULTURE_EN))
                    return GetAttributeGroupNameDe(e);
                else
                    return GetAttributeGroupNameEn(e);
            }
        }
        /// <summary>
        /// Same language rule as GetAttributeGroupName, applied to the group annotations of a
        /// schema element.
        /// </summary>
        public string GetResourceGroupName(SchemaElementNode e, string language) {
            if (e == null)
                return string.Empty;
            else {
                if (!string.Equals(language, GlobalisationSettings.CULTURE_EN))
                    return GetResourceGroupNameDe(e);
                else
                    return GetResourceGroupNameEn(e);
            }
        }
        /// <summary>
        /// First German group annotation of the element, or null when there is none.
        /// </summary>
        private string GetResourceGroupNameDe(SchemaElementNode i) {
            var group = i.GetAnnotationsAppInfoBySource(ANNOTATION_SOURCE_GROUP_DE);
            if (group == null) {
                return null;
            }
            return group.FirstOrDefault();
        }
        private string GetResourceGroupNameEn(SchemaElementNode i) {
            var group = i.GetAnnotationsAppInfoBySource(ANNOTATION_SOURCE_GROUP_EN);
            if (group == null) {
                return null;
            }
            return group.FirstOrDefault();
        }
        /// <summary>
        /// Returns the first German group annotation of the attribute; a null XsdModel or a null
        /// annotation collection gives null instead of an exception.
        /// </summary>
        public string GetAttributeGroupNameDe(AttributeNodeBase e) {
            var model = XsdModel;
            if (model == null)
                return null;

            var groups = model.GetAnnotationsBySource(e, ANNOTATION_SOURCE_GROUP_DE);
            if (groups == null) {
                return null;
            }
            return groups.FirstOrDefault();
        }

        /// <summary>
        /// English counterpart of GetAttributeGroupNameDe, without the model null check, so it
        /// throws when XsdModel is unset.
        /// </summary>
        public string GetAttributeGroupNameEn(AttributeNodeBase e) {
            var group = XsdModel.GetAnnotationsBySource(e, ANNOTATION_SOURCE_GROUP_EN);
            if (group == null) {
                return null;
            }
            return group.FirstOrDefault();
        }

        public bool IsCatalogListBoxAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySourceAndContent(e, ANNOTATION_SOURCE_LISTBOX, ANNOTATION_VALUE_LISTBOX_ATTR_CATALOG).Count > 0;

        public bool IsNoSpaceAutotrimmingAttributeByAnnotation(AttributeNodeBase e) => XsdModel.GetAnnotationsBySourceAndContent(e, ANNOTATION_SOURCE_FORMATTING, ANNOTATION_VALUE_DO_NOT_TRIM_SPACES).Count > 0;


        public bool IsAttributeAutogenerateUniqueID(AttributeNodeBase e) => e.GetName().StartsWith(ATTRIBUTE_ID_AUTO_GENERATED) && e.Use == AttributeUse.Required;

        public static bool IsAttributeAutogenerateUniqueID(string attributeName) => attributeName?.StartsWith(ATTRIBUTE_ID_AUTO_GENERATED) == true && !ATTRIBUTE_ID_AUTO_GENERATED_EXCEPTIONS.ToList().Any(e => string.Equals(attributeName, e));

        /// <summary>
        /// Annotated display name of the element's schema node, or the raw XML element name when
        /// the schema does not know the element.
        /// </summary>
        public string GetNodeNameByAnnotation(IXmlElement e, string language) {
            var nodeName = e.Name;
            var schemaNode = XsdModel.GetSchemaElementFromNode(e);
            if (schemaNode != null)
                nodeName = GetNodeNameByAnnotation(schemaNode, language);

            return nodeName;
        }

        /// <summary>
        /// Builds a key label by joining the produced object names with ": ". For example names
        /// "Roads" and "Main" give "Roads: Main".
        /// </summary>
        public string GenerateKeyName(IProjectConfiguration projectConfiguration, IXmlElement element, string language, string projectLanguage) {
            // A null element skips the lookup; the fallback label is then built from empty parts.
            List<string> objectNames = element != null ? GetProducedObjectNames(projectConfiguration, element, language, projectLanguage) : null;
            // GetProducedObjectNames only returns an empty list when the schema element or the
            // project's XML model is missing, so that is when the fallback below is used.
            if (objectNames != null && objectNames.Count > 0) {
                return string.Join(": ", objectNames);
            }
            else {
                // In debug mode the raw element name is appended after a dash, so labels also show
                // the underlying XML name.
                string debugNodeNames = ProjectConfigurationDatabase.DEBUG_MODE ? "-" + element?.Name : string.Empty;
                return $"{(element != null ? GetNodeNameByAnnotation(element, language) : string.Empty)} ({Locale.Current().WordNewEntry} {debugNodeNames})";
            }
        }

        /// <summary>
        /// Creates a layer-id mapping for a service under the internal section of the document, or
        /// returns null when an equal mapping already exists. Feature services use the separate
        /// feature-layer list and mapping element only when the schema version does not put feature
        /// layers into the normal layer mapping.
        /// </summary>
        public IXmlElement CreateNewXmlLayerMappingsByServiceID(IXmlModel xmlModel, string xsdSchemaVersion, string projectServiceID, bool isFeatureService, string newIdentifier, bool isTable, bool? isGroupLayer, bool? isAnnotationLayer) {
            //auxiliary variable
            bool isNewFeatureMode = new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(xsdSchemaVersion);

            // The XPath comes from a locale format string filled with the internal element name;
            // if it matches nothing, the method throws a root-not-found error.
            string xPath = string.Format(Locale.Current().MetaDataExportPatternXpathTwoPlaceholders, ELEMENT_SYNXML_INTERNAL);

            // Only the first matching element is used as the container for the mapping list.
            IXmlElement internalElement = xmlModel.XMLDocument.EvaluateXPathSingleElement(xPath, null);
            if (internalElement != null) {
                // Plain services always use the layer-id list; feature services use it too in the
                // newer mode, otherwise the feature-layer-id list.
                string elementNameListElement = (!isFeatureService || isNewFeatureMode) ? BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_LIST : BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_LAYERID_LIST;

                // The list element is created on demand, so the first mapping of a document also
                // creates its list container.
                IXmlElement layerIdList = internalElement.Children.FirstOrDefault(e => string.Equals(elementNameListElement, e.Name)) ?? internalElement.AddChildElement(elementNameListElement);
                if (layerIdList != null) {
                    string elementName = (!isFeatureService || isNewFeatureMode) ? BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_MAPPING : BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_LAYERID_MAPPING;

           

                    // Duplicate guard: an existing mapping for the same identifier, service and
                    // table flag stops creation and the method returns null, so callers must
                    // handle null as already present.
                    if (new BralemexSchemaGisServicesService().HasMappingListMapping(layerIdList, newIdentifier, projectServiceID, isTable, false)) {
                        return null;
                    }

                    // The mapping is inserted at position 0 of the list with generated ids,
                    // required sub-elements and resource locales, through the position overload
                    // below.
                    var layerMapping = AddElementToParentWithSubElementsAndResources(xmlModel, elementName, layerIdList, 0, true, ProjectconfigurationType.WOProject, false);
                    layerMapping.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER, newIdentifier);
                    layerMapping.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE, projectServiceID);
                    // The flags are written through the service with the schema version, which
                    // decides how each flag is stored for that version.
                    new BralemexSchemaGisServicesService().SetIsTable(xsdSchemaVersion, layerMapping, isTable);
                    new BralemexSchemaGisServicesService().SetIsFeature(xsdSchemaVersion, layerMapping, isFeatureService);
                    new BralemexSchemaGisServicesService().SetIsGroup(xsdSchemaVersion, layerMapping, isGroupLayer);
                    new BralemexSchemaGisServicesService().SetIsAnnotation(xsdSchemaVersion, layerMapping, isAnnotationLayer);

                    return layerMapping;
                }
                else {
                    throw new XmlSchemaException(Locale.Current().ExceptionXpathCouldNotBeCast + $"{elementNameListElement}");
                }

            }
            else {
                throw new XmlSchemaException(Locale.Current().ExceptionRootNodeNotFound);
            }

        }

        /// <summary>
        /// Display path from the document root to the element, each level named by GenerateNodeName
        /// and joined with " - ", for example "Project - Maps - Roads".
        /// </summary>
        public string GenerateNodeNamePath(IProjectConfiguration projectConfiguration, IXmlElement element, string language, string projectLanguage, bool generateReferences = true) => String.Join(" - ", element.ElementsRootToThis.Select(e => $"{GenerateNodeName(projectConfiguration, e, language, projectLanguage, generateReferences)}"));

        /// <summary>
        /// Combines the element's annotated name with its produced object names, in the form name,
        /// then a parenthesised debug part, then " - " and the object names joined with ": ".
        /// Object names equal to the element name are left out, so an element whose produced name
        /// is its own name is not shown twice.
        /// </summary>
        public string GenerateNodeName(IProjectConfiguration projectConfiguration, IXmlElement node, string language, string projectLanguage, bool generateReferences = true, Func<IXmlElement, string, List<string>> getNameFromCommonElement = null) {
            List<string> objectNames = node != null ? GetProducedObjectNames(projectConfiguration, node, language, projectLanguage, generateReferences, getNameFromCommonElement) : null;
            string debugNodeNames = ProjectConfigurationDatabase.DEBUG_MODE ? "-" + node?.Name : string.Empty;
            // The annotated name is computed for every call; a null node gives an empty name.
            var nodeName = (node != null ? GetNodeNameByAnnotation(node, language) : string.Empty).Trim(new[] { ':', ' ', });
            // Leading and trailing colons and spaces are trimmed after joining, which removes the
            // separators left behind by empty parts. For example with debug off, node name "Layer"
            // and object names "Layer" and "Roads" give "Layer () - Roads".
            if (objectNames != null && objectNames.Count > 0) {
                string objectNameDescriptions = $"{nodeName} ({debugNodeNames}) - {string.Join(": ", objectNames.Where(n => !n.Equals(nodeName)))}";
                return objectNameDescriptions.Trim(new[] { ':', ' ', });
            }
            else {
                string objectNameDescriptions = $"{nodeName} ({debugNodeNames})";
                return objectNameDescriptions.Trim(new[] { ':', ' ', });
            }
        }

        /// <summary>
        /// Variant that takes the schema node explicitly, so the name comes from that node even
        /// when it is not the one the schema would find for the element. A null element gives an
        /// empty object name list and only the node name is shown, without trimming or filtering.
        /// </summary>
        public string GenerateNodeName(IProjectConfiguration projectConfiguration, IXmlElement element, SchemaElementNode node, string language, string projectLanguage) {
            List<string> objectNames = element == null ? new List<string>() : GetProducedObjectNames(projectConfiguration, element, language, projectLanguage);
            string debugNodeNames = ProjectConfigurationDatabase.DEBUG_MODE ? "-" + node.Name : string.Empty;
            if (objectNames != null && objectNames.Count > 0) {
                string objectNameDescriptions = $"{GetNodeNameByAnnotation(node, language)} ({debugNodeNames}) - {string.Join(": ", objectNames)}";
                return objectNameDescriptions;
            }
            else {
                string objectNameDescriptions = $"{GetNodeNameByAnnotation(node, language)} ({debugNodeNames})";
                return objectNameDescriptions;
            }
        }

        /// <summary>
        /// Display name of an XML element's attribute by its schema declaration; an attribute the
        /// schema does not declare is shown as "Attribut" with the raw name in brackets.
        /// </summary>
        public string GenerateNodeAttributeName(IXmlElement element, string name, string language, bool debugMode) {
            AttributeNodeBase attributeNode = XsdModel.GetSchemaElementFromNode(element).Attributes.FirstOrDefault(a => a.GetName().Equals(name));
            if (attributeNode != null) {
                return GenerateAttributeName(attributeNode, language, debugMode);
            }
            else {
                return $"Attribut ({name})";
            }

        }

        /// <summary>
        /// In debug mode the raw attribute name is appended in brackets after the display name.
        /// </summary>
        public string GenerateAttributeName(AttributeNodeBase node, string language, bool debugMode) {
            if (debugMode) {
                return $"{GetAttributeName(node, language)} ({node.GetName()})";
            }
            return GetAttributeName(node, language);
        }

        /// <summary>
        /// Attribute names come from the AppInfo annotations by position: the first is the German
        /// name and the second the English name. For example appinfo "Titel", "Title" with English
        /// gives "Title"; English with only one appinfo, or any other language, falls back to the
        /// schema attribute name.
        /// </summary>
        public string GetAttributeName(AttributeNodeBase attribute, string language) {
            var Nodes = attribute.GetAnnotationsByType(AnnotationNode.AnnotationType.AppInfo);
            // Language codes are compared exactly with the German and English constants, so other
            // spellings reach the fallback.
            if (Nodes.Count > 0 && language.Equals(BralemexSchemaConstants.LANGUAGE_GERMAN)) {
                return Nodes[0].Content;
            }
            if (Nodes.Count > 1 && language.Equals(BralemexSchemaConstants.LANGUAGE_ENGLISH)) {
                return Nodes[1].Content;
            }
            //Else Worst Case Fallback: Name of the Element
            return attribute.GetName();
        }

        /// <summary>
        /// Documentation text for an XML element through its schema node; when the schema does not
        /// know the element the element name is used as the text. Without format only outer
        /// whitespace is trimmed, with format each line is trimmed as well.
        /// </summary>
        public string GetNodeDocumentationByAnnotation(IXmlElement e, string language, bool format) {
            string nodeDocumentation = e.Name;
            var schemaNode = XsdModel.GetSchemaElementFromNode(e);
            if (schemaNode != null)
                nodeDocumentation = GetNodeDocumentationByAnnotation(schemaNode, language, false);

            if (!format) {
                return nodeDocumentation.Trim();
            }
            else {
                return FormatDocumentation(nodeDocumentation);
            }
        }

        /// <summary>
        /// Splits on line feeds, trims every line and rejoins with the platform newline. For
        /// example "  a\r\n   b  " gives "a" and "b" on two lines, because trimming also removes
        /// the carriage return.
        /// </summary>
        static public string FormatDocumentation(string documentation) => String.Join(Environment.NewLine, documentation.Split('\n').Select(t => t.Trim()).ToArray()).Trim();

        /// <summary>
        /// Finds documentation for an attribute in three steps: an annotation whose language tag
        /// equals the requested language, then by position with German first and English second,
        /// then the attribute name.
        /// </summary>
        public string GetAttributeDocumentationByAnnotation(AttributeNodeBase attribute, string language, bool format) {
            //Preferred: Documentation Language and needed language fit together
            var nodeOptions = attribute.GetAnnotationsByType(AnnotationNode.AnnotationType.Documentation);
            // A language tag match wins regardless of position, so tagged documentation works for
            // languages other than German and English.
            foreach (AnnotationNode node in nodeOptions) {
                if (node.Language != null && node.Language.Equals(language)) {
                    return format ? FormatDocumentation(node.Content) : node.Content;
                }
            }

            //Second Option: Take Annotation by position
            if (nodeOptions.Count > 0 && language.Equals(BralemexSchemaConstants.LANGUAGE_GERMAN)) {
                // Position fallback only helps German and English, and English needs at least two
                // documentation annotations.
                return format ? FormatDocumentation(nodeOptions[0].Content) : nodeOptions[0].Content;
            }
            if (nodeOptions.Count > 1 && language.Equals(BralemexSchemaConstants.LANGUAGE_ENGLISH)) {
                return format ? FormatDocumentation(nodeOptions[1].Content) : nodeOptions[1].Content;
            }

            //Else Worst Case Fallback: Name of the Element
            return format ? FormatDocumentation(attribute.GetName()) : attribute.GetName();
        }

        /// <summary>
        /// Same three-step search as for attributes, but the final fallback is the localised none
        /// word instead of the element name.
        /// </summary>
        public string GetNodeDocumentationByAnnotation(SchemaElementNode element, string language, bool format) {
            //Preferred: Documentation Language and needed language fit together  
            var nodeOptions = element.GetAnnotationsByType(AnnotationNode.AnnotationType.Documentation);
            foreach (AnnotationNode node in nodeOptions) {
                if (node.Language != null && node.Language.Equals(language)) {
                    return format ? FormatDocumentation(node.Content) : node.Content;
                }
            }

            //Second Option: Take Annotation by position
            if (nodeOptions.Count > 0 && language.Equals(BralemexSchemaConstants.LANGUAGE_GERMAN)) {
                return format ? FormatDocumentation(nodeOptions[0].Content) : nodeOptions[0].Content;
            }
            if (nodeOptions.Count > 1 && language.Equals(BralemexSchemaConstants.LANGUAGE_ENGLISH)) {
                return format ? FormatDocumentation(nodeOptions[1].Content) : nodeOptions[1].Content;
            }

            //Else Worst Case Fallback
            return Locale.Current().WordNone;
        }

        /// <summary>
        /// Annotated names of each schema element on the path to this element, joined with " - ".
        /// </summary>
        public string GetSchemaElementPathByAnnotation(SchemaElementNode element, string language) => String.Join(" - ", element.GetElementPath().Select(e => $"{GetNodeNameByAnnotation(e, language)}"));

        /// <summary>
        /// Annotated name of a schema element in the requested language, or its raw name when
        /// annotations exist but none fits the language. For example English with a single appinfo
        /// annotation returns the raw name, because the helper returns null in that case.
        /// </summary>
        public string GetNodeNameByAnnotation(SchemaElementNode element, string language) {
            var elementNodes = element.GetAnnotationsByType(AnnotationNode.AnnotationType.AppInfo);
            string nameOfElement = GetNodeNameByAnnotation(elementNodes, language, true);
            if (!string.IsNullOrEmpty(nameOfElement))
                return nameOfElement;
            else
                return element.Name;
        }

        /// <summary>
        /// Picks the German name at index 0 or the English one at index 1. For other cases: no
        /// annotations at all give the localised none word, even when returnNullWhenNotFound is
        /// set; otherwise the flag chooses between null and the first annotation.
        /// </summary>
        public static string GetNodeNameByAnnotation(Collection<AnnotationNode> elements, string language, bool returnNullWhenNotFound) {
            if (elements.Count > 0 && language.Equals(BralemexSchemaConstants.LANGUAGE_GERMAN)) {
                return elements[0].Content;
            }
            if (elements.Count > 1 && language.Equals(BralemexSchemaConstants.LANGUAGE_ENGLISH)) {
                return elements[1].Content;
            }
            //Else Worst Case Fallback: Name of the Element
            return elements.Count > 0 ? returnNullWhenNotFound ? null : elements[0].Content : Locale.Current().WordNone;
        }


        /// <summary>
        /// Names of the tool elements below the web GIS tools schema element, leaving out custom
        /// tools; throws when the schema has no such element.
        /// </summary>
        public string[] GetToolElementNames() {
            var webGisToolsElement = XsdModel.GetSchemaElementNodesByName(BralemexSchemaConstants.ELEMENT_SYNXML_WEBGIS_TOOLS).FirstOrDefault();
            if (webGisToolsElement == null)
                throw new XmlSchemaException(Locale.Current().ExceptionWebgisToolsElementNotFound);
            // Only direct schema children that are SchemaElementNode are considered, and each name
            // must pass IsTool and fail IsCustomTool.
            return webGisToolsElement.ElementChildren.OfType<SchemaElementNode>().Select(e => e.Name).Where(e => IsTool(e) && !IsCustomTool(e)).ToArray();
        }
        #endregion
        #region static methodes
        /// <summary>
        /// Returns the fixed value of the element's licence attribute in the schema; a missing
        /// declaration raises an exception naming the element.
        /// </summary>
        static public string GetLicense(SchemaElementNode element) {
            var licenceAttribute = element.Attributes.FirstOrDefault(a => a.GetName().Equals(ATTRIBUTE_LIC));
            if (licenceAttribute == null)
                throw new XmlSchemaException( string.Format(Locale.Current().ExceptionElementDoesNotHaveLicense,typeof(BralemexSchema),element.Name));
            return licenceAttribute.GetFixedValue();
        }

        /// <summary>
        /// Loads the file, lets the project service add missing schema information, and writes the
        /// file back only if the service reports a change. Any failure while reading, updating or
        /// saving is logged and swallowed, so callers get no signal apart from the log.
        /// </summary>
        public static void AddMissingWoInformationIfNeeded(string path) {
            try {
                // The whole file text is read into memory before parsing.
                Ixvetia.Shared.XmlAdapter.XmlDocument document = new Ixvetia.Shared.XmlAdapter.XmlDocument(File.ReadAllText(path));

                // Saving only on a reported change leaves unchanged files untouched.
                if (new BralemexSchemaProjectService().AddBralemexSchemaInformation(document))
                { 
                    new DefaultLoggerAdapter<BralemexSchema>().Info("Updating Project to Schema Version.");
                    document.Save(path);
                }
            }
            catch (Exception ex)
            {
                new DefaultLoggerAdapter<BralemexSchema>().Error(Locale.Current().ExceptionVersionCouldNotBeUpdated + ex.Message );
            }
        }

        /// <summary>
        /// Rewrites an identifier that contains the feature-layer postfix as its text before the
        /// postfix, a space, the localised feature-layer word and the text after the postfix;
        /// identifiers without the postfix are returned unchanged.
        /// </summary>
        public static string LayerIdentifierToDisplayName(string layerIdentifier) {
            // Empty parts are removed by the split, so an identifier that starts with the postfix
            // puts its suffix text in the place of the name.
            if (layerIdentifier.Contains(Configuration.FeatureLayerPostFix)) {
                string featureLayerName = layerIdentifier.Split(new string[] { Configuration.FeatureLayerPostFix }, StringSplitOptions.RemoveEmptyEntries).FirstOrDefault();
                string featureLayerSuffix = layerIdentifier.Split(new string[] { Configuration.FeatureLayerPostFix }, StringSplitOptions.RemoveEmptyEntries).Skip(1).FirstOrDefault();
                layerIdentifier = featureLayerName + " " + Locale.Current().WordFeatureLayer + featureLayerSuffix + " )";
            }
            return layerIdentifier;
        }

        /// <summary>
        /// Id callback passed to the model when elements are created: the layer-id mapping
        /// attribute gets the localised layer-id word as argument, every other attribute gets an
        /// empty string.
        /// </summary>
        public static string GetNewGeneratedId(IXmlModel model, string attributeName) {
            return model.GetNewGeneratedId(string.Equals(attributeName, BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING) ? Locale.Current().WordLayerID : string.Empty);
        }

        /// <summary>
        /// A document counts as a project when its root element carries the project root name; a
        /// null document or root gives false.
        /// </summary>
        public static bool IsWOProject(IXmlDocument xmlDocument) {
            if (xmlDocument == null || xmlDocument.DocumentElement == null) {
                return false;
            }
            else {
                return xmlDocument.DocumentElement.Name.Equals(BralemexSchemaConstants.ELEMENT_SYNXML);
            }
        }
        /// <summary>
        /// Finds the schema declaration of the named attribute on the element and maps its type to
        /// a crypto environment; an unknown element or attribute raises an exception.
        /// </summary>
        public CoreEnvironment GetCryptoEnvironment(IXmlElement element, string attributeName) {
            SchemaElementNode xsdSchemaModelElement = XsdModel.GetSchemaElementFromNode(element);
            if (xsdSchemaModelElement == null) {
                throw new XmlSchemaException($"Schema for {element.Name} could not be retrieved.");
            }
            var possibleAttributeSchemaModels = xsdSchemaModelElement.Attributes.Where(a => a.GetName().Equals(attributeName));
            AttributeNodeBase xsdSchemModelAttribute = possibleAttributeSchemaModels.FirstOrDefault();
            if (xsdSchemModelAttribute == null) {
                throw new XmlSchemaException($"SchemaAttribute for {attributeName} in {element.Name} could not be retrieved.");
            }
            return GetCryptoEnvironment(xsdSchemModelAttribute);
        }
        /// <summary>
        /// The attribute type is compared with the three crypto annotation constants for UMDB, user
        /// and admin; any other type raises an exception, so only attributes of these types may be
        /// passed.
        /// </summary>
        public CoreEnvironment GetCryptoEnvironment(AttributeNodeBase attribute) {
            if (attribute.GetAttributeType().Equals(ANNOTATION_CRYPTO_ENVIRONMENT_UMDB_ATTR)) {
                return CoreEnvironment.WO_UMDB;
            }
            else if (attribute.GetAttributeType().Equals(ANNOTATION_CRYPTO_ENVIRONMENT_WOUSER_ATTR)) {
                return CoreEnvironment.WO_USER;
            }
            else if (attribute.GetAttributeType().Equals(ANNOTATION_CRYPTO_ENVIRONMENT_WOADMIN_ATTR)) {
                return CoreEnvironment.WO_ADMIN;
            }
            else
                throw new XmlSchemaException($"Cryptoenvironment not found for {attribute.GetAttributeType()}.");
        }

        /// <summary>
        /// True for the four element names that denote tables: generic, map-service table,
        /// feature-service table and editing feature-service table.
        /// </summary>
        public bool IsParentTable(string layerElementName) => string.Equals(layerElementName, ELEMENT_SEARCH_TABLE) || string.Equals(layerElementName, ELEMENT_SEARCH_TABLE_ARCGIS_MAPSERVICE) || string.Equals(layerElementName, ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE) || string.Equals(layerElementName, ELEMENT_SEARCH_TABLE_ARCGIS_FEATURESERVICE_EDITING);


        /// <summary>
        /// Forwards to the schema model, so it throws when XsdModel is unset.
        /// </summary>
        public bool IsElementInSchema(string elementName) => XsdModel.IsElementInSchema(elementName);

        /// <summary>
        /// A document is an application configuration only if its root element has the expected
        /// name and its schema file has the same base name as the application configuration file;
        /// the same two-part test is repeated for the proxy, planning and mobile configurations
        /// below.
        /// </summary>
        public static bool IsApplicationConfiguration(IXmlModel xmlModel) {
            if (xmlModel == null || xmlModel.XsdModel == null || xmlModel.XMLDocument == null) {
                return false;
            }
            // Extensions are ignored on both sides, so only the base file names must match.
            bool isWOaConfiguration = Path.GetFileNameWithoutExtension(xmlModel.XsdModel.SchemaFileName).Equals(Path.GetFileNameWithoutExtension(ConfigurationProfile.WOApplicationConfigurationFileName));
            return xmlModel.XMLDocument.DocumentElement.Name.Equals(ELEMENT_APPLICATIONCONFIGURATIONCONFIGURATION_ROOT) & isWOaConfiguration;
        }
        public static bool IsEsriProxyConfiguration(IXmlModel xmlModel) {
            if (xmlModel == null || xmlModel.XsdModel == null || xmlModel.XMLDocument == null) {
                return false;
            }
            bool isWOaConfiguration = Path.GetFileNameWithoutExtension(xmlModel.XsdModel.SchemaFileName).Equals(Path.GetFileNameWithoutExtension(ConfigurationProfile.WOEsriProxyConfigurationFileName));
            return xmlModel.XMLDocument.DocumentElement.Name.Equals(ELEMENT_ESRI_PROXYCONFIGURATION_ROOT) & isWOaConfiguration;
        }
        public static bool IsPlanningInformationConfiguration(IXmlModel xmlModel) {
            if (xmlModel == null || xmlModel.XsdModel == null || xmlModel.XMLDocument == null) {
                return false;
            }
            bool isWOaConfiguration = Path.GetFileNameWithoutExtension(xmlModel.XsdModel.SchemaFileName).Equals(Path.GetFileNameWithoutExtension(ConfigurationProfile.PlanningInformationSchemaFileName));
            return xmlModel.XMLDocument.DocumentElement.Name.Equals(ELEMENT_PLANNINGINFORMATION_ROOT) & isWOaConfiguration;
        }
        internal static bool IsMobilePlusConfiguration(IXmlModel xmlModel) {
            if (xmlModel == null || xmlModel.XsdModel == null || xmlModel.XMLDocument == null) {
                return false;
            }
            bool isMobilePlusConfiguration = Path.GetFileNameWithoutExtension(xmlModel.XsdModel.SchemaFileName).Equals(Path.GetFileNameWithoutExtension(ConfigurationProfile.MobilePlusConfigurationFileExtension));
            return xmlModel.XMLDocument.DocumentElement.Name.Equals(ELEMENT_MOBILEPLUSCONFIGURATION_ROOT) & isMobilePlusConfiguration;
        }


        /// <summary>
        /// Resolves the parent by an XPath relative to the document element and then adds the
        /// element there. For example with root element "root", the path "root/a/b" is shortened to
        /// "a/b" first, because the XPath is evaluated from the root element itself.
        /// </summary>
        public IXmlElement AddElementToParentWithSubElementsAndResources(IXmlModel model, string elementName, string parentXPath, bool generateKeyIds, ProjectconfigurationType projectconfigurationType, bool onlyAddIfNotExisting = false) {
            //Sometimes the Path for the File Changes or is inconsistend: Remove Parent of XPath if this is identically with Name of Document Element
            if (string.Equals(parentXPath.Split('/')[0], model.XMLDocument.DocumentElement.Name)) {
                // Only the first segment is dropped and only if it equals the root name; other
                // absolute forms are passed through as they are.
                parentXPath = string.Join("/", parentXPath.Split('/').Skip(1));
            }

            // A path that matches nothing returns null instead of throwing, so the caller must
            // check the result.
            IXmlElement parent = model.XMLDocument.DocumentElement.EvaluateXPathSingleElement(parentXPath);
            if (parent == null) {
                return null;
            }
            // With onlyAddIfNotExisting an existing first child of that name is returned
            // unchanged, and the flag is not forwarded because the check has already been done.
            if (onlyAddIfNotExisting) {
                var element = parent.Children.FirstOrDefault(c => string.Equals(c?.Name, elementName));
                if (element != null)
                    return element;
            }
            return AddElementToParentWithSubElementsAndResources(model, elementName, parent, generateKeyIds, projectconfigurationType, false);
        }

        /// <summary>
        /// Adds the element at the position the model allows for it below the parent. When the
        /// schema does not allow the name there, the result is an existing child of that name if
        /// onlyAddIfNotExisting is set, otherwise null.
        /// </summary>
        public IXmlElement AddElementToParentWithSubElementsAndResources(IXmlModel model, string elementName, IXmlElement parent, bool generateKeyIds, ProjectconfigurationType projectconfigurationType, bool onlyAddIfNotExisting = false) {
            // The model reports, per element name, the index at which that element may be inserted
            // below this parent.
            var addablePosition = model.GetAddablePosition(parent);
            if (addablePosition.ContainsKey(elementName))
                return AddElementToParentWithSubElementsAndResources(model, elementName, parent, addablePosition[elementName], generateKeyIds, projectconfigurationType, onlyAddIfNotExisting);
            // Allows callers to ask for an element that may not be added again, for example
            // because its maximum count is reached, and still get the one already there.
            if (onlyAddIfNotExisting)
                return parent.Children.FirstOrDefault(c => string.Equals(c.Name, elementName));

            return null;
        }

        /// <summary>
        /// Plain insert without the sub-element, toolbar and resource handling of
        /// AddElementToParentWithSubElementsAndResources; returns null when the schema does not
        /// allow the name below this parent.
        /// </summary>
        public IXmlElement AddElementToParent(IXmlModel model, string elementName, IXmlElement parent, bool generateKeyIds, ProjectconfigurationType projectconfigurationType, bool onlyAddIfNotExisting = false) {
            var addablePosition = model.GetAddablePosition(parent);
            if (addablePosition.ContainsKey(elementName)) {
                return model.AddElementToParent(elementName, parent, addablePosition[elementName], generateKeyIds, GetNewGeneratedId, onlyAddIfNotExisting);
            }
            return null;
        }

        /// <summary>
        /// Core insert: reuses an existing child when requested, otherwise adds a new element at
        /// the given position, then fills in what a new element needs, which is either toolbar
        /// content or the minimal required sub-elements with resource locales.
        /// </summary>
        public IXmlElement AddElementToParentWithSubElementsAndResources(IXmlModel model, string elementName, IXmlElement parent, int position, bool generateKeyIds = true, ProjectconfigurationType projectconfigurationType = ProjectconfigurationType.WOProject, bool onlyAddIfNotExisting = false) {
            IXmlElement element = null;
            if (onlyAddIfNotExisting)
                element = parent.Children.FirstOrDefault(c => string.Equals(c.Name, elementName));


            // GetNewGeneratedId is passed as callback so id attributes are filled as the element
            // is created.
            IXmlElement newElement = element ?? model.AddElementToParent(elementName, parent, position, generateKeyIds, GetNewGeneratedId);
            // A new publisher invalidates the cache of federated server URLs held by the
            // application configuration service.
            if (elementName.Equals(ELEMENT_SEARCH_PUBLISHER)) {
                //New Publisher: Is Server of Url Catch must me cleared
                new BralemexSchemaApplicationConfigurationService().ClearIsServerOfUrlFederatedCache();
            }

            // Project toolbars get their tool elements from the tool service; this replaces the
            // generic minimum sub-element creation for that case.
            if (projectconfigurationType == ProjectconfigurationType.WOProject && elementName.Equals(ELEMENT_SEARCH_TOOLBAR)) {
                new BralemexSchemaToolService().CreateToolbarElements(this, model, newElement);
            }
            else {
                // The minimum sub-element model also runs on a reused existing element, and every
                // new resource then gets the current culture as its locale.
                model.CreateMinimumSubElementModel(newElement, GetNewGeneratedId);
                SetResourceElementsToDefaultLocaleInElementRecursive(newElement);
            }


            return newElement;
        }

        /// <summary>
        /// Collects what must be deleted with an element. For tools this adds the tool buttons that
        /// refer to the tool id; for map services in a map collection it adds the layer-id mappings
        /// of that service. A button or mapping is replaced by its parent group when nothing else
        /// in the group would remain.
        /// </summary>
        public HashSet<IXmlElement> GetElementToDeleteWithBralemexSpecificToDelete(IXmlModel xmlModel, IXmlElement elementToRemove, bool removeBralemexSpecific) {
            if (elementToRemove == null)
                return new HashSet<IXmlElement>() { elementToRemove };
            IXmlElement parent = elementToRemove.Parent;

            var resultingElementsToDelete = new HashSet<IXmlElement>();
            resultingElementsToDelete.Add(elementToRemove);
            // Tool buttons are found by an XPath built from a locale format with the button
            // element, its tool reference attribute and the tool's id.
            if (removeBralemexSpecific && IsTool(elementToRemove.Name)) {
                string id = elementToRemove.GetAttribute(ATTRIBUTE_ID);
                xmlModel.XMLDocument.DocumentElement.EvaluateXPath(string.Format(Locale.Current().XpathSelectToolButtonsAttributeEltqAttributeFieldRemove, ELEMENT_SEARCH_TOOL_BUTTON, ATTRIBUTE_REF_TOOL_BASE, id))
                    .ForEach(i => {
                        resultingElementsToDelete.Add(i);
                        //Last Element in this Group beside the one to be deleted: Delete Group as well
                        if (i.Parent.Children?.Count == 1) {
                            // A button that is the only child of its group is swapped for the
                            // group, so no empty group is left behind.
                            resultingElementsToDelete.Remove(i);
                            resultingElementsToDelete.Add(i.Parent);
                        }
                    }
                );
            }
            else if (removeBralemexSpecific && parent != null && IsMapCollection(parent.Name) && !string.IsNullOrEmpty(elementToRemove.GetAttribute(ATTRIBUTE_ID_MAPSERVICE))) {
                // Only children of a map collection that carry a map-service id reach this branch;
                // the id is then used to find the mappings that reference it.
                string mapServiceId = elementToRemove.GetAttribute(ATTRIBUTE_ID_MAPSERVICE);

                //Delete the corresponding LayerIDListenElement to the Service
                string layerIdListElementName;
                string layerIdListMappingElementName;
                // Feature services use the separate feature-layer list and mapping elements only
                // when the document does not keep feature layers in the normal layer mapping,
                // mirroring CreateNewXmlLayerMappingsByServiceID.
                if (elementToRemove.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_AGS_FEATURE_SERVICE) && !new BralemexSchemaGisServicesService().IsUseFeatureLayersInLayerMapping(xmlModel?.XMLDocument)) {
                    layerIdListElementName = BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_LAYERID_LIST;
                    layerIdListMappingElementName = BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_LAYERID_MAPPING;
                }
                else {
                    layerIdListElementName = BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_LIST;
                    layerIdListMappingElementName = BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_MAPPING;
                }
                // The XPath is built from a locale format string filled with list name, mapping
                // name, map-service reference attribute and service id.
                var x = xmlModel.XMLDocument.DocumentElement.EvaluateXPath(string.Format(Locale.Current().ExceptionXmlIsNotDocumentElementFormatExplanation, layerIdListElementName, layerIdListMappingElementName, ATTRIBUTE_REF_MAPSERVICE, mapServiceId));
                // Mappings are processed one by one, and each check sees the ones already
                // collected, so the group is chosen as soon as its last remaining mapping is
                // reached.
                x.OfType<IXmlElement>().ToList().ForEach(i => {
                    resultingElementsToDelete.Add(i);
                    //All other Elements in this Group are deleted as well: Delete Group instead
                    var parentChildren = i.Parent?.Children;
                    // When every sibling of a mapping is already in the set, the parent list
                    // replaces this mapping. For example a list with mappings m1 and m2 of the
                    // same service ends with the list itself in the set after m2 is processed.
                    if (parentChildren != null && CollectionHelper.IsEmpty(parentChildren.Where(c => !resultingElementsToDelete.Contains(c)))) {
                        resultingElementsToDelete.Remove(i);
                        resultingElementsToDelete.Add(i.Parent);
                    }
                }
                );
            }
            return resultingElementsToDelete;
        }

        /// <summary>
        /// Deletes the element together with its dependents and returns the elements the model
        /// reports back, typically parents that need refreshing; the set removes duplicates when
        /// several deletions share a parent.
        /// </summary>
        public HashSet<IXmlElement> RemoveElementFromParentBralemexSpecificReturnParentToRefresh(IXmlModel xmlModel, IXmlElement elementToRemove, bool removeBralemexSpecific) {
            if (elementToRemove == null) {
                throw new XmlSchemaException(string.Format(Locale.Current().ExceptionIXmlElementForRemoveIsNull, GetType()));
            }
            // A root element has no parent and is never removed; an empty set is returned for it.
            var toRemove = elementToRemove.Parent;
            if (elementToRemove.Parent == null) {
                return new HashSet<IXmlElement>();
            }

            HashSet<IXmlElement> updateElement = new HashSet<IXmlElement>();
            // The collected set is copied to a list first, so removals cannot change the
            // collection being iterated.
            GetElementToDeleteWithBralemexSpecificToDelete(xmlModel, elementToRemove, removeBralemexSpecific).ToList()
                    .ForEach(i => updateElement.Add(xmlModel.RemoveElementFromParent(i)));

            return updateElement;
        }

        /// <summary>
        /// Asks the model whether all elements can be removed, giving it the id generator and the
        /// resource-name lookup so it can check against the schema's resource rules.
        /// </summary>
        public bool AreElementsDeleteableWithResources(IXmlModel model, List<IXmlElement> elements) {
            return model.CanRemoveElements(elements, GetNewGeneratedId, GetPossibleResourceNames);
        }

        public bool IsElementDeleteableWithResources(IXmlModel model, IXmlElement element) {
            return AreElementsDeleteableWithResources(model, new List<IXmlElement>() { element });
        }
        /// <summary>
        /// Gives every resource element below the new element the current culture as its ref-locale
        /// when it has none. Resource elements are not searched further, and any other child,
        /// including a resource that already has a locale, is descended into.
        /// </summary>
        public void SetResourceElementsToDefaultLocaleInElementRecursive(IXmlElement newElement) {
            if (newElement == null) {
                return;
            }
            foreach (IXmlElement child in newElement.Children) {
                // Existing locale values are kept, so only freshly created resources receive the
                // current culture.
                if (child.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE) && string.IsNullOrEmpty(child.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE))) {
                    child.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE, Locale.Current().CultureName);
                }
                else {
                    SetResourceElementsToDefaultLocaleInElementRecursive(child);
                }
            }
        }
        /// <summary>
        /// Filters the schema's candidate children for an element. A query directly below a
        /// geolocator may only get query-result and query-name children, and candidates annotated
        /// as not yet implemented are dropped for every element.
        /// </summary>
        public List<SchemaElementNode> GetAllowedPossibleChildren(IXmlElement element, HashSet<SchemaElementNode> possibleChildren) {
            //Specific Behavior for Query element

            if (element.GetParentCloneWithoutNode() != null && element.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_QUERY) && element.GetParentCloneWithoutNode().Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_GEOLOCATOR)) {
                //Geolocator queries alsways address querys so QueryResult ad QueryName are only possible: remove all other options for new Node
                possibleChildren = CollectionHelper.ToHashSet(possibleChildren.Where(i => i.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_QUERYRESULTS) || i.Name.Equals(BralemexSchemaConstants.ELEMENT_SEARCH_QUERYNAME)));
            }

            //Remove All possible Childs that are not yet supported by Current Client type without a warning
            return possibleChildren.Where(i => !IsNyiElementByAnnotation(i)).ToList();
        }

        /// <summary>
        /// Returns the allowed export file types as the string enumeration of the schema's export
        /// output simple type; a missing type, or a type without string enumeration values, raises
        /// an exception.
        /// </summary>
        public IEnumerable<string> GetExportOutputFileTypeList() {
            SchemaSimpleType supportedExportOutputFiletypesList = XsdModel.GetSimpleType(BralemexSchemaConstants.SIMPLE_TYPE_EXPORT_OUTPUT_FILETYPE_LIST);
            if (supportedExportOutputFiletypesList == null) {
                throw new XmlSchemaException( Locale.Current().ExceptionTypeNotFound+ BralemexSchemaConstants.SIMPLE_TYPE_EXPORT_OUTPUT_FILETYPE_LIST );
            }
            // A non-string restriction yields null from the cast and is treated like missing
            // enumeration values.
            if((supportedExportOutputFiletypesList.Restriction as SchemaRestrictionString)?.StringEnums==null) {
                throw new XmlSchemaException(Locale.Current().ExceptionStringEnumsNull );
            }
            return (supportedExportOutputFiletypesList.Restriction as SchemaRestrictionString).StringEnums;
        }
        /// <summary>
        /// Resource names that the resource service allows for the element below the given parent,
        /// reduced to plain names for the model's delete check.
        /// </summary>
        private List<string> GetPossibleResourceNames(IXmlElement element, IXmlElement parent) => new BralemexSchemaResourceService().GetPossibleResourceNames(XsdModel, element, parent).Select(i => i.Name).ToList();

        #endregion

    }
}
