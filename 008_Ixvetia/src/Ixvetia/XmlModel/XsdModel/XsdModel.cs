/*
 * Turns a compiled XmlSchema into a tree of schema nodes and can cache the finished model by
 * schema hash. CreateNewXsdModelCached returns a cached model or starts loading a new one. The
 * overridden LoadSchema parses the schema file into a DOM, registers named simple types, and then
 * walks every global element through GetSchemaModel. GetSchemaModel recurses over elements,
 * complex types, extensions, sequences, choices and all-groups, and wraps each group in a
 * multiplier node that holds its occurrence bounds. Element nodes get attributes and simple-type
 * data through AddAnnotation and the AddAnnotationAttribute overloads, and get their key, keyref
 * and unique constraints from helpers that also fill shared registries. The static
 * LoadSchema(string) compiles a schema file into the XmlSchema that the cache method expects.
 */
using AttributeMerging;
using log4net;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Shared.XmlAdapter.History.Service;
using Ixvetia.XmlModel.Helper;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Model.SimpleType;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Schema;
using XmlSchemaException = Ixvetia.Shared.Exceptions.XmlSchemaException;

namespace Ixvetia.XmlModel.XsdModel
{
    /// <summary>
    ///     In diesem Modul wird das XML-Schema in eine interne Repräsentation überführt. Diese Klasse erkennt und verwendet
    ///     das bereits gecachte Schema.
    /// </summary>
    public class XsdModel : XsdModelBase
    {
        /// <summary>
        /// Shared by all instances and used for the null-schema error and the cache-miss debug
        /// messages.
        /// </summary>
        private static ILog Logger = new DefaultLoggerAdapter<XsdModel>();
        /// <summary>
        /// Process-wide map from the hash computed by XsdModelBase.XmlSchemaToHash to a model,
        /// shared by every caller of CreateNewXsdModelCached. Nothing in this class removes
        /// entries, so a cached model stays for the life of the process.
        /// </summary>
        private static Dictionary<string, XsdModel> ModelCache = new Dictionary<string, XsdModel>();

        /// <summary>
        ///     Instanzen dieser Klasse erstellen und im Cache vorhalten. Gecachte Instanzen werden sofort zurückgegeben. Sollten
        ///     Instanzen noch nicht im Cache vorhanden sein, so stehen hier 2 Möglichkeiten:
        ///     <para>
        ///         1. Asynchrones laden. Die Funktion kehrt sofort mit einem unvollständigen Schemaobject an den Aufrufer zurück.
        ///         Dieser
        ///         muss anschließend den verwendeten Callback auswerten.
        ///     </para>
        ///     <para>
        ///         2. Synchrones laden. Die Funktion kehrt erst zurück, wenn alle Modelldaten vorhanden sind. Das Laden der einzelnen
        ///         Modellelemente geschieht dabei selbst asynchron. Der Aufrufer erhält ein fertiges Modell zurück, welcher den
        ///         verwendeten Callback nicht auswerten muss.
        ///     </para>
        /// </summary>
        /// <param name="schema">XmlSchema</param>
        /// <param name="errorCallback">Error callback will be called if an error occurred during the loading process.</param>
        /// <param name="loadedCallback">Der Callback wird aufgerufen, wenn der Ladevorgang abgeschlossen ist.</param>
        /// <param name="asynchron">true=asynchrones Laden, die Funktion kehrt sofort zurück; false=syncrones laden, die Funktion kehrt zurück, wenn das Laden abgeschlossen ist.</param>
        /// <exception cref="XmlSchemaException"></exception>
        /// <returns>XsdModel</returns>
        public static XsdModel CreateNewXsdModelCached(XmlSchema schema, Action<string, Exception> errorCallback, Action<XsdModel> loadedCallback, bool asynchron)
        {
            // A null schema is logged and rejected with XmlSchemaException before any hashing, and
            // neither callback runs.
            if (schema == null)
            {
                Logger.Error(string.Format(Strings.xsdModel_xsdModel_schema_argument_darf_nicht_null_sein));
                throw new XmlSchemaException(Strings.xsdModel_xsdModel_schema_argument_null);
            }
            // The hash is the cache key. A null hash skips the lookup entirely, so such a schema
            // is always built anew.
            var hash = XsdModelBase.XmlSchemaToHash(schema);
            if (hash != null)
            {
                // On a hit, loadedCallback runs synchronously on the caller's thread before the
                // cached instance is returned, whatever asynchron says. errorCallback is never
                // called on this path.
                if (ModelCache.ContainsKey(hash))
                {
                    if (loadedCallback != null)
                    {
                        loadedCallback(ModelCache[hash]);
                    }

                    return ModelCache[hash];
                }

                Logger.Debug(string.Format(Strings.xsdModel_xsdModel_noch_nicht_gecached__schema0, schema.SourceUri));
            }
            else
            {
                Logger.Debug(Strings.xsdModel_xsdModel_noch_nicht_gecached_uri__null);
            }

            // On a miss a fresh model is created. The lambda below, not this method, stores it in
            // ModelCache and then forwards it to the caller's loadedCallback.
            var newModel = new XsdModel();
            newModel.InitSchema(schema, errorCallback, () =>
            {
                // A model is cached only when the schema has a SourceUri. Caching is not tied to hash
                // being non-null, so the two checks must stay consistent. A model is cached only
                // after its loading has finished successfully.
                if (schema.SourceUri != null)
                    ModelCache[hash] = newModel;

                if (loadedCallback != null)
                {
                    loadedCallback(newModel);
                }
            }, asynchron);

            // The same instance returned here is later passed to loadedCallback and, when
            // SourceUri is set, stored in the cache, so a caller may keep either reference.
            return newModel;
        }
        /// <summary>
        ///     This function will be called asynchron
        /// </summary>
        /// <param name="errorCallback">Error callback will be called if an error occurred during the loading process.</param>
        /// <param name="loadedCallback">This callback will be called on finish loading.</param>
        /// <exception cref="XmlSchemaException">wenn das Schema nicht gültig ist</exception>
        protected override void LoadSchema(Action<string, Exception> errorCallback, Action loadedCallback)
        {
            try
            {
                // The schema file's own text is parsed into an XmlDocument, separate from the
                // compiled Schema object model that the rest of this method walks.
                schemaDocument = new XmlCache(null).GetXmlDocument(new System.Xml.XmlDocument());
                // SchemaFileName is treated as a URI and turned into a local path. A string the
                // Uri constructor rejects, such as a bare relative path, throws here and is
                // reported through errorCallback by the catch below.
                var reader = new StreamReader(new Uri(SchemaFileName).LocalPath);
                var content = reader.ReadToEnd();
                reader.Close();
                schemaDocument.LoadXml(content);

                //
                // SimpleTypes
                //
                foreach (XmlSchemaType schemaType in Schema.SchemaTypes.Values)
                    if (schemaType is XmlSchemaSimpleType ss)
                    {
                        // Every named simple type is registered before any element is built,
                        // because attribute types given by name are looked up in
                        // namedSimpleTypeRegistry during the element walk. A named simple type
                        // whose restriction base is not supported throws here and aborts the whole
                        // load.
                        AddNamedSimpleType(ss);
                    }

                //
                // Elements
                //
                foreach (var name in Schema.Elements.Names)
                    GetSchemaModel(0, Schema.Elements.Values.OfType<XmlSchemaElement>().Where(f => f.Name.Equals(((XmlQualifiedName)name).Name)).FirstOrDefault());

                // Runs only after every global element has been walked without an exception.
                loadedCallback?.Invoke();
            }
            catch (Exception ex)
            {
                // Every exception from reading, parsing or walking ends here. It goes to
                // errorCallback with a null message, and loadedCallback is not invoked.
                errorCallback?.Invoke(null, ex);
            }
        }

        /// <summary>
        ///     Recursively builds the schema model.
        /// </summary>
        /// <exception cref="XmlSchemaException">Wenn Fehler im Schema erkannt wurden.</exception>
        public SchemaNodeBase GetSchemaModel(int modelDepth, XmlSchemaObject schemaObject)
        {
            // Null input, such as a failed lookup by name further down, yields a null node rather
            // than an error.
            if (schemaObject == null)
            {
                return null;
            }

            // Abbruchbedingung für Rekursion überprüfen
            if (modelDepth > MaxRecursionDepth && schemaObject is XmlSchemaElement)
            {
                return null;
            }

            //-----------------------------
            // Element
            //-----------------------------
            if (schemaObject is XmlSchemaElement schemaElement)
                if (schemaElement.RefName == null || schemaElement.RefName.IsEmpty)
                {
                    // A local declaration walks its compiled ElementSchemaType, named or
                    // anonymous, two levels deeper. A simple type yields null, so a text-only
                    // element gets no child model.
                    var childModel = GetSchemaModel(modelDepth + 2, schemaElement.ElementSchemaType);
                    // AddAnnotation then copies attributes and simple-type restriction data from
                    // that same compiled type onto the node that CreateElement returns.
                    return AddAnnotation(SchemaElementNode.CreateElement(
                        namedElementRegistry,
                        schemaElement.Name,
                        schemaElement.DefaultValue,
                        GetAnnotationElements(schemaElement.Annotation),
                        schemaElement.MinOccurs,
                        schemaElement.MaxOccurs,
                        GetKeyNodes(schemaElement.Constraints),
                        GetKeyRefNodes(schemaElement.Constraints),
                        GetUniqueNodes(schemaElement.Constraints),
                        childModel), schemaElement.ElementSchemaType);
                }
                else
                {
                    // A reference is resolved to the global element with the same local name and
                    // built two levels deeper. If that element is not found or is cut off by
                    // depth, recursionModel is null.
                    var recursionModel = GetSchemaModel(modelDepth + 2, Schema.Elements.Values.OfType<XmlSchemaElement>().Where(f => f.Name.Equals(schemaElement.RefName.Name)).FirstOrDefault());
                    // When the global element yields a SchemaElementNode, that node is reused
                    // inside a multiplier that holds the reference's own minOccurs and maxOccurs.
                    // For example, ref with maxOccurs="unbounded" repeats the global element
                    // without building a copy.
                    if (recursionModel is SchemaElementNode)
                    {
                        return new SchemaMultiplierNode(schemaElement.MinOccurs, schemaElement.MaxOccurs, recursionModel);
                    }
                    // Otherwise a new element named after the reference is built, with
                    // recursionModel as its child and no named-element registry. Its attributes
                    // come from the global declaration through AddAnnotation, which follows only
                    // that declaration's inline anonymous type.
                    return AddAnnotation(SchemaElementNode.CreateElement(
                        null,
                        schemaElement.RefName.Name,
                        schemaElement.DefaultValue,
                        GetAnnotationElements(schemaElement.Annotation),
                        schemaElement.MinOccurs,
                        schemaElement.MaxOccurs,
                        GetKeyNodes(schemaElement.Constraints),
                        GetKeyRefNodes(schemaElement.Constraints),
                        GetUniqueNodes(schemaElement.Constraints),
                        recursionModel), Schema.Elements.Values.OfType<XmlSchemaElement>().Where(f => f.Name.Equals(schemaElement.RefName.Name)).FirstOrDefault());
                }
            else if (schemaObject is XmlSchemaSimpleType)
            {
                // A simple type has no child structure; its facets are handled by
                // AddAnnotationAttribute instead.
                return null;
            }
            else if (schemaObject is XmlSchemaComplexType schemaComplexType)
            {
                // complexcontent
                if (schemaComplexType.Particle == null)
                {
                    // A complex type with neither a particle nor a content model is empty and
                    // falls through to the final return null.
                    if (schemaComplexType.ContentModel != null)
                    {
                        // Complex content passes through at the same depth, because only elements
                        // and group items raise the depth.
                        return GetSchemaModel(modelDepth, schemaComplexType.ContentModel);
                    }
                }
                else
                    return GetSchemaModel(modelDepth, schemaComplexType.Particle);
            }
            else if (schemaObject is XmlSchemaComplexContent schemaComplexContent)
            {
                // Complex content must wrap an extension or restriction, so null content is
                // treated as a schema error.
                if (schemaComplexContent.Content != null)
                {
                    return GetSchemaModel(modelDepth, schemaComplexContent.Content);
                }
                else
                {
                    throw new XmlSchemaException(string.Format(Strings.xsdModel_null_Content_in_XmlSchemaComplexType, GetType(), schemaComplexContent.ToString()));
                }
            }
            else if (schemaObject is XmlSchemaComplexContentExtension schemaComplexTypeExtension)
            {
                // For an extension, the base type's model is built first, then the extension's own
                // particle, and the two are merged.
                SchemaNodeBase baseNode = null;
                if (schemaComplexTypeExtension.BaseTypeName != null)
                {
                    // The base type is found among the global types by local name. If nothing
                    // matches, baseNode stays null and the extension stands alone.
                    baseNode = GetSchemaModel(modelDepth, Schema.SchemaTypes.Values.OfType<XmlSchemaType>().Where(f => f.Name.Equals(schemaComplexTypeExtension.BaseTypeName.Name)).FirstOrDefault());
                }

                if (schemaComplexTypeExtension.Particle != null)
                {
                    var newBaseNode = GetSchemaModel(modelDepth, schemaComplexTypeExtension.Particle);
                    // Wenn es bereits ein Basisknoten gibt, dann wird dieser mit dem neuen erweitert.
                    if (baseNode != null )
                    {
                        // When the base resolves to a sequence, the extension's whole model is
                        // appended as one trailing child and the base node is returned. This
                        // matches XSD, where derived content follows base content: a base sequence
                        // (a,b) extended by sequence (c) becomes (a,b,(c)).
                        if (baseNode.ResolveNode() is SchemaSequenceNode node )
                        {
                            node.AddChild(newBaseNode);
                            return baseNode;
                        }
                        else if (baseNode.ResolveNode().GetType() == newBaseNode.ResolveNode().GetType())
                        {
                            if (baseNode.ResolveNode() is CompositeNode baseCompositeNode)
                            {
                                var newCompositeNode = (CompositeNode)newBaseNode.ResolveNode();
                                baseCompositeNode.GetChildren().ToList().ForEach(f => newCompositeNode.AddChild(f));
                            }
                        }
                        else
                        {
                            // A base that is not a sequence and whose node type differs from the
                            // extension's cannot be merged. The load is aborted with a message
                            // naming the base type and both node types.
                            throw new XmlSchemaException(string.Format(Strings.xsdModel_CreateNewSchemaModel_in__0_fehlt_OrRelation_fuerdie_XML_Dar_kein_Basisknoten_exitiert_muss_ein_OrRelation_existieren_Die_komplette_Schemastruktur_mit_Basisknoten_1_Kindknoten_2_3, GetType(), schemaComplexTypeExtension.BaseTypeName.Name, baseNode.ResolveNode().GetType(), newBaseNode.ResolveNode().GetType()));
                        }
                    }
                    return newBaseNode;
                }
                else if (baseNode != null)
                {
                    // An extension without a particle only adds attributes, so the base model is
                    // used unchanged. With neither a particle nor a base, the result is null.
                    return baseNode;
                }
                else
                {
                    return null;
                }
            }
            //-----------------------------
            // Sequence   Bsp.: <xsd:sequence><xsd:element ref="technicaldataroot0"/> <- min/max occurs 
            // <xsd:element ref="technicaldataroot1"> <- min/max occurs
            //-----------------------------
            else if (schemaObject is XmlSchemaSequence schemaSequence)
            {
                // Each item is built one level deeper and kept in schema order. The multiplier
                // carries the group's own minOccurs and maxOccurs, separate from those of its
                // items.
                var schemaObjectCollection = schemaSequence.Items;
                SchemaNodeBase schemaNodeBase = new SchemaSequenceNode();
                foreach (var schemaObject1 in schemaObjectCollection)
                {
                    schemaNodeBase.AddChild(GetSchemaModel(modelDepth + 1, schemaObject1));
                }

                return new SchemaMultiplierNode(schemaSequence.MinOccurs, schemaSequence.MaxOccurs, schemaNodeBase);
            }
            //-----------------------------
            // Choice
            //-----------------------------
            else if (schemaObject is XmlSchemaChoice schemaChoice)
            {
                var schemaObjectCollection = schemaChoice.Items;
                SchemaNodeBase schemaNodeBase = new CompositeNode();
                // A one-item choice has nothing to choose between, so it is reduced to a
                // multiplier around that item with the choice's bounds.
                if (schemaObjectCollection.Count == 1)
                {
                    return new SchemaMultiplierNode(schemaChoice.MinOccurs, schemaChoice.MaxOccurs, GetSchemaModel(modelDepth + 1, schemaObjectCollection[0]));
                }
                // Each alternative becomes one child of the composite node.
                foreach (var schemaObject1 in schemaObjectCollection)
                {
                    schemaNodeBase.AddChild(GetSchemaModel(modelDepth + 1, schemaObject1));
                }
                return new SchemaMultiplierNode(schemaChoice.MinOccurs, schemaChoice.MaxOccurs, schemaNodeBase);
            }
            //-----------------------------
            // All
            //-----------------------------
            else if (schemaObject is XmlSchemaAll schemaAll)
            {
                // A one-item all-group is reduced the same way as a one-item choice.
                if (schemaAll.Items.Count == 1)
                {
                    return new SchemaMultiplierNode(schemaAll.MinOccurs, schemaAll.MaxOccurs, GetSchemaModel(modelDepth + 1, schemaAll.Items[0]));
                }

                // xs:all allows any order, so it is modelled as a composite of orderings, with
                // each list returned by PermuteSchemaObjectList becoming one sequence. Every
                // ordering rebuilds its items through GetSchemaModel, so item models are not
                // shared between alternatives and the node count grows with the number of
                // orderings.
                var schemaObjectCollectionPermutation = XsdModelHelper.PermuteSchemaObjectList(schemaAll.Items);
                SchemaNodeBase schemaNodeBase = new CompositeNode();
                foreach (var schemaObjectList in schemaObjectCollectionPermutation)
                {
                    var schemaNodeBaseSeqence = new SchemaSequenceNode();
                    foreach (var schemaObject1 in schemaObjectList)
                        schemaNodeBaseSeqence.AddChild(GetSchemaModel(modelDepth + 1, schemaObject1));
                    schemaNodeBase.AddChild(schemaNodeBaseSeqence);
                }
                return new SchemaMultiplierNode(schemaAll.MinOccurs, schemaAll.MaxOccurs, schemaNodeBase);
            }
            else
            {
                // Any other object, such as xs:any, a group reference, simple content or a
                // complex-content restriction, ends the load here with that object's type in the
                // message.
                throw new XmlSchemaException(string.Format(Strings.xsdModel_Konnte_XmlSchemaObject__0__nicht_verarbeiten__1_, GetType(), schemaObject.GetType()));
            }

            // Reached only from the complex-type branch, when the type has neither a particle nor
            // a content model.
            return null;
        }

        /// <summary>
        ///     Fügt Elemente in erweiternem ComplexType als Attribute hinzu.
        /// </summary>
        /// <param name="childModel"></param>
        /// <param name="schemaAnnotated"></param>
        /// <returns></returns>
        private SchemaNodeBase AddAnnotation(SchemaNodeBase childModel, XmlSchemaObject schemaAnnotated)
        {
            // Attribute data goes onto the element node itself, or onto the element that a
            // multiplier wraps. Passing true lets AddAnnotationAttribute unwrap one
            // XmlSchemaElement. The input node is returned unchanged so the call can wrap
            // CreateElement directly.
            if (childModel is SchemaElementNode)
            {
                AddAnnotationAttribute(true, (SchemaElementNode)childModel, schemaAnnotated);
            }
            // betrifft die hinzufügung von attributen für multiple elemente
            else if (childModel is SchemaMultiplierNode)
            {
                if (((SchemaMultiplierNode)childModel).Child is SchemaElementNode)
                {
                    AddAnnotationAttribute(true, (SchemaElementNode)((SchemaMultiplierNode)childModel).Child, schemaAnnotated);
                }
                else
                {
                    throw new XmlSchemaException(string.Format(Strings.xsdModel_AddAnnotation0__SchemaMultiplierNode_ist_kein_SchemaElementNode__1_, GetType(), childModel.GetType()));
                }
            }
            else
            {
                // Any other node kind, such as a composite or sequence node, cannot carry
                // attributes and aborts the load.
                throw new XmlSchemaException(string.Format(Strings.xsdModel_Keine_Behandlung_vorhanden_fuer_atomare_Knoten___0__Schema_Objekt__1__childModel__0__3, GetType(), childModel.GetType()));
            }

            return childModel;
        }

        /// <summary>
        ///     ParseConstraints
        ///     Spezifiziert die eindeutigkeit eines Elementes
        /// </summary>
        /// <param name="constraints"></param>
        private Collection<KeyNode> GetKeyNodes(XmlSchemaObjectCollection constraints)
        {
            // Each xs:key becomes a KeyNode holding its selector and field XPaths in declaration
            // order. keyRegistry keeps the first node seen for a name, so a later key with the
            // same name is still returned for this element but is not registered. Null or empty
            // constraints give an empty collection.
            Collection<KeyNode> keyNodes = new Collection<KeyNode>();
            if (constraints != null && constraints.Count > 0)
                foreach (XmlSchemaKey xmlSchemaKey in constraints.OfType<XmlSchemaKey>())
                {
                    Collection<string> xpathCollection = new Collection<string>();
                    foreach (XmlSchemaObject field in xmlSchemaKey.Fields)
                    {
                        // Identity-constraint fields are XPath objects in the schema object model,
                        // so the cast takes each field's XPath text.
                        XmlSchemaXPath xmlSchemaXPath = (XmlSchemaXPath)field;
                        xpathCollection.Add(xmlSchemaXPath.XPath);
                    }
                    KeyNode keyNode = new KeyNode(xmlSchemaKey.Name, xmlSchemaKey.Selector.XPath, xpathCollection);
                    if (!keyRegistry.ContainsKey(xmlSchemaKey.Name))
                    {
                        keyRegistry.Add(xmlSchemaKey.Name, keyNode);
                    }
                    keyNodes.Add(keyNode);
                }

            return keyNodes;
        }

        /// <summary>
        ///     ParseConstraints
        ///     Spezifiziert die eindeutigkeit eines Elementes
        /// </summary>
        /// <param name="constraints"></param>
        private Collection<UniqueNode> GetUniqueNodes(XmlSchemaObjectCollection constraints)
        {
            // Works like GetKeyNodes, except each UniqueNode also carries the constraint's
            // annotations. uniqueRegistry likewise keeps the first node for each name.
            var uniqueNodes = new List<UniqueNode>();
            if (constraints != null && constraints.Count > 0)
                foreach (var xmlSchemaUnique in constraints.OfType<XmlSchemaUnique>())
                {
                    var xpathCollection = new Collection<string>();
                    foreach (XmlSchemaObject field in xmlSchemaUnique.Fields)
                    {
                        var xmlSchemaXPath = (XmlSchemaXPath)field;
                        xpathCollection.Add(xmlSchemaXPath.XPath);
                    }
                    var uniqueNode = new UniqueNode(xmlSchemaUnique.Name, GetAnnotationElements(xmlSchemaUnique.Annotation), xmlSchemaUnique.Selector.XPath, xpathCollection);
                    if (!uniqueRegistry.ContainsKey(xmlSchemaUnique.Name))
                    {
                        uniqueRegistry.Add(xmlSchemaUnique.Name, uniqueNode);
                    }
                    uniqueNodes.Add(uniqueNode);
                }

            return uniqueNodes.ToCollection();
        }
        /// <summary>
        ///     ParseConstraints
        /// </summary>
        /// <param name="constraints"></param>
        private Collection<KeyRefNode> GetKeyRefNodes(XmlSchemaObjectCollection constraints)
        {
            // Works like GetKeyNodes, but each KeyRefNode also stores the local name of the
            // constraint it refers to, in the same form as the keys of keyRegistry.
            // keyReferencesRegistry keeps the first node for each name.
            var keyRefNodes = new List<KeyRefNode>();
            if (constraints != null && constraints.Count > 0)
                foreach (var xmlSchemaKeyRef in constraints.OfType<XmlSchemaKeyref>())
                {
                    var xpathCollection = new Collection<string>();
                    foreach (XmlSchemaObject field in xmlSchemaKeyRef.Fields)
                    {
                        var xmlSchemaXPath = (XmlSchemaXPath)field;
                        xpathCollection.Add(xmlSchemaXPath.XPath);
                    }
                    var keyRefNode = new KeyRefNode(xmlSchemaKeyRef.Name, xmlSchemaKeyRef.Refer.Name, xmlSchemaKeyRef.Selector.XPath, xpathCollection);
                    if (!keyReferencesRegistry.ContainsKey(xmlSchemaKeyRef.Name))
                    {
                        keyReferencesRegistry.Add(xmlSchemaKeyRef.Name, keyRefNode);
                    }
                    keyRefNodes.Add(keyRefNode);
                }

            return keyRefNodes.ToCollection();
        }
        /// <summary>
        ///     Parsed die Erweiterten Elements eines XmlSchemaComplexTypeExtension
        /// </summary>
        /// <param name="schemaElementNode"></param>
        private void AddAnnotationAttribute(bool shouldIEnumerate, SchemaElementNode schemaElementNode, XmlSchemaObject schemaObject)
        {
            // A null object ends the walk. This happens for an element without an inline type, a
            // complex type with no content, or an extension whose base name is not found.
            if (schemaObject == null)
            {
                return;
            }

            //-----------------------------
            // Element
            //-----------------------------
            if (schemaObject is XmlSchemaElement)
            {
                // Only the first call may pass through an element declaration. An element reached
                // later with false is ignored, so a nested element's attributes never land on this
                // node.
                if (!shouldIEnumerate)
                {
                    return;
                }
                var schemaElement = (XmlSchemaElement)schemaObject;
                // Only SchemaType, the inline anonymous type, is followed. An element typed by
                // name has a null SchemaType and adds nothing here.
                AddAnnotationAttribute(false, schemaElementNode, schemaElement.SchemaType);
                return;
            }
            //-----------------------------
            // ComplexType
            //-----------------------------
            else if (schemaObject is XmlSchemaComplexType schemaComplexType)
            {
                // Attributes declared directly on the complex type are added before its content
                // model is followed for extension attributes.
                AddAnnotationAttribute(schemaElementNode, schemaComplexType.Attributes);
                // <xs:complexContent>
                if (schemaComplexType.Particle == null)
                {
                    if (schemaComplexType.ContentModel != null)
                    {
                        AddAnnotationAttribute(false, schemaElementNode, schemaComplexType.ContentModel);
                        return;
                    }
                }
                else
                {
                    // A particle leads only to the sequence, choice or all branch, which adds
                    // nothing. A group reference here would reach the final else and throw.
                    AddAnnotationAttribute(false, schemaElementNode, schemaComplexType.Particle);
                    return;
                }

            }
            else if (schemaObject is XmlSchemaComplexContent)
            {
                var schemaComplexContent = (XmlSchemaComplexContent)schemaObject;
                if (schemaComplexContent.Content != null)
                {
                    AddAnnotationAttribute(false, schemaElementNode, schemaComplexContent.Content);
                    return;
                }
                else
                {
                    throw new XmlSchemaException(string.Format(Strings.xsdModel_null_Content_in_XmlSchemaComplexType__0_, GetType(), schemaComplexContent.ToString()));
                }
            }
            //-----------------------------------
            // Extension <xs:complexContent>*<xs:extension>
            //-----------------------------------
            else if (schemaObject is XmlSchemaComplexContentExtension)
            {
                var schemaComplexTypeExtension = (XmlSchemaComplexContentExtension)schemaObject;
                // atrribute verarbeiten
                AddAnnotationAttribute(schemaElementNode, schemaComplexTypeExtension.Attributes);
                // The extension's own attributes are added before the base type's. The base is
                // resolved by local name and walked with its own content, so a chain of extensions
                // collects attributes from every level. An empty base name gives null and stops at
                // 443.
                var baseNode = !schemaComplexTypeExtension.BaseTypeName.IsEmpty ? Schema.SchemaTypes.Values.OfType<XmlSchemaType>().Where(f => schemaComplexTypeExtension.BaseTypeName.Name.Equals(f.Name)).FirstOrDefault() : null;
                var node = schemaComplexTypeExtension.Particle;

                AddAnnotationAttribute(false, schemaElementNode, baseNode);
                // The particle adds nothing unless it is something other than a sequence, choice
                // or all, in which case the final else throws.
                AddAnnotationAttribute(false, schemaElementNode, node);
                return;
            }
            //-----------------------------
            // SimpleType
            //-----------------------------
            else if (schemaObject is XmlSchemaSimpleType schemaSimpleType)
            {
                // Facets are read from the simple type's content, and empty content leaves the
                // node untouched. Lists and unions reach the final else and throw.
                if (schemaSimpleType.Content != null)
                {
                    AddAnnotationAttribute(false, schemaElementNode, schemaSimpleType.Content);
                    return;
                }
            }
            //-----------------------------
            // XmlSchemaSimpleTypeRestriction
            // <xs:simpleType><xs:restriction base="xs:string">...</xs:restriction></xs:simpleType>
            //-----------------------------
            else if (schemaObject is XmlSchemaSimpleTypeRestriction)
            {
                var xmlSchemaSimpleTypeRestriction = (XmlSchemaSimpleTypeRestriction)schemaObject;
                // Only the local name of the base type selects the value kind; its namespace is
                // not checked.
                var baseTypeName = xmlSchemaSimpleTypeRestriction.BaseTypeName.Name;
                // For this base, two XPath queries built from the element's name are run against
                // SchemaDocument, with the schema prefix bound to the namespace given in Strings.
                if (baseTypeName.Equals(Strings.xsdModel_xmlSchemaSimpleTypeRestriction_xsd_string))
                {
                    schemaElementNode.SimpleTypeElementRestriction = SchemaSimpleTypeElementRestriction.String;
                    var xmlNamespaceManager = new XmlNamespaceManager(SchemaDocument.NameTable);
                    xmlNamespaceManager.AddNamespace(Strings.xsdModel_xsd_prefix, Strings.xsdModel_xmlSchemaSimpleTypeRestriction_xsd_string_namespace);
                    var hasName = SchemaDocument.DocumentElement.EvaluateXPathSingleElement(string.Format(Strings.xsdModel_XPath_CommentMayBeCard_hasName__0, schemaElementNode.Name), xmlNamespaceManager) != null;
                    var hasValue = SchemaDocument.DocumentElement.EvaluateXPathSingleElement(string.Format(Strings.xsdModel_XPath_CommentMayBeCard_hasValue__0, schemaElementNode.Name), xmlNamespaceManager) != null;
                    // Exactly one query must match. If hasName is true and hasValue false, the
                    // element becomes StringWithRestriction with a SchemaRestrictionStringBoolean.
                    // If only hasValue matches, it keeps String. Both or neither throw an error
                    // naming the element.
                    if (!hasName && !hasValue
                        || hasName && hasValue)
                    {
                        throw new XmlSchemaException(string.Format(Strings.xsdModel_XPath_Named_suchindermenge_or_value_suchindermenge_darf_nicht_nicht_leer_sein_, schemaElementNode.Name));
                    }
                    if (hasName)
                    {
                        schemaElementNode.SimpleTypeElementRestriction = SchemaSimpleTypeElementRestriction.StringWithRestriction;
                        schemaElementNode.SimpleTypeElementRestrictionStringWithRestriction = new SchemaRestrictionStringBoolean(xmlSchemaSimpleTypeRestriction, null);
                    }
                }
                else if (baseTypeName.Equals(Strings.xsdModel_xsd_long))
                {
                    // long and int bases set a numeric kind and stop; their facets are not
                    // recorded on the node.
                    schemaElementNode.SimpleTypeElementRestriction = SchemaSimpleTypeElementRestriction.Long;
                    return;
                }
                else if (baseTypeName.Equals(Strings.xsdModel_xsd_int))
                {
                    schemaElementNode.SimpleTypeElementRestriction = SchemaSimpleTypeElementRestriction.Integer;
                    return;
                }
                else if (baseTypeName.Equals(Strings.xsdModel_xsd_string))
                {
                    // The other string base makes the element a restricted string, with a
                    // SchemaRestrictionString built from this restriction's facets.
                    schemaElementNode.SimpleTypeElementRestriction = SchemaSimpleTypeElementRestriction.StringWithRestriction;
                    schemaElementNode.SimpleTypeElementRestrictionStringWithRestriction = new SchemaRestrictionString(xmlSchemaSimpleTypeRestriction, null);
                }
                else
                {
                    // Any other base name fails the load, and the message names that base type.
                    throw new XmlSchemaException(string.Format(Strings.xsdModel_0__BaseTypeName__1__in_XmlSchemaSimpleTypeRestriction_wird_nicht_unterstuetzt_, baseTypeName, schemaObject.GetType()));
                }
            }
            else if (schemaObject is XmlSchemaSequence || schemaObject is XmlSchemaChoice || schemaObject is XmlSchemaAll)
            {
                // Keine Behandlung der Schema Elements noetig, wird spaeter behandelt. In diesem Memberfunktion werden 
                // Information fuer Attribute verarbeitet.
                return;
            }
            else
            {
                // Any object type not handled above, such as a list or union, aborts the load.
                throw new XmlSchemaException(string.Format(Strings.xsdModel_FEHLER_0_schemaObject__1__nicht_verarbeitet_, GetType(), schemaObject.GetType()));

            }
        }
        /// <summary>
        ///     Parsed den ComplexType 'XmlSchemaElement'
        /// </summary>
        /// <param name="schemaElementNode"></param>
        /// <param name="xmlSchemaObjectCollection"></param>
        private void AddAnnotationAttribute(SchemaElementNode schemaElementNode, XmlSchemaObjectCollection xmlSchemaObjectCollection)
        {
            // Each item must be an attribute declaration. An attribute group reference is a
            // different annotated type and throws at 626.
            foreach (XmlSchemaObject schemaObject in xmlSchemaObjectCollection)
            {
                var anno = (XmlSchemaAnnotated)schemaObject;
                if (anno is XmlSchemaAttribute xmlSchemaAttribute)
                {
                    // Use Attribute
                    if (xmlSchemaAttribute.RefName != null && !xmlSchemaAttribute.RefName.IsEmpty)
                    {
                        // A referencing attribute is replaced by the global declaration with the
                        // same local name, so the node below is built from that global
                        // declaration. An unknown name throws.
                        var attr = Schema.Attributes.Values.OfType<XmlSchemaAttribute>().Where(f => xmlSchemaAttribute.RefName.Name.Equals(f.Name)).FirstOrDefault();
                        if (attr == null)
                        {
                            throw new XmlSchemaException(string.Format(Strings.xsdModel_ReferenceAttribute_0____1__kann_nicht_ermittelt_werden__1_, GetType(), xmlSchemaAttribute.RefName.Name));
                        }
                        else
                        {
                            xmlSchemaAttribute = attr;
                        }

                    }
                    // Stays null for built-in types and for attributes that declare no type at
                    // all.
                    SchemaSimpleType schemaSimpleType = null;
                    // Auflösen des Types. 3 Möglichkeiten: Verwendung des Types aus der Registry, neues Erstellen oder leerer Typ
                    if (xmlSchemaAttribute.SchemaTypeName != null && !xmlSchemaAttribute.SchemaTypeName.IsEmpty)
                    {// referenzierter Type
                        // A referenced type must already be in namedSimpleTypeRegistry, which
                        // LoadSchema fills with the named simple types before any element is
                        // built. A built-in type such as a plain xs:string attribute gets a null
                        // SchemaSimpleType. Any other missing name throws KeyNotFoundException.
                        if (xmlSchemaAttribute.SchemaTypeName.Namespace != XmlSchema.Namespace)
                            schemaSimpleType = namedSimpleTypeRegistry[xmlSchemaAttribute.SchemaTypeName.Name];
                    }
                    else if (xmlSchemaAttribute.SchemaType != null)
                    {// lokaler Type
                        // An inline type has no name, so AddNamedSimpleType builds it without
                        // adding it to the registry.
                        schemaSimpleType = AddNamedSimpleType(xmlSchemaAttribute.SchemaType);
                    }

                    // One AttributeNode is appended per declaration, in declaration order, with
                    // the element node passed as its owner.
                    schemaElementNode.Attributes.Add(new AttributeNode(schemaElementNode, xmlSchemaAttribute, schemaSimpleType));
                }
                else
                {
                    throw new XmlSchemaException(string.Format(Strings.xsdModule_AnnotatedElementNode_0__Type_1__nicht_verarbeitet_, GetType(), anno.GetType()));
                }
            }
        }
        /// <summary>
        /// Fuegt einen XmlSchemaSimpleType zur Registry hinzu
        /// </summary>
        /// <param name="xmlSchemaSimpleType"></param>
        /// <returns></returns>
        private SchemaSimpleType AddNamedSimpleType(XmlSchemaSimpleType xmlSchemaSimpleType)
        {
            // A simple type without content cannot be resolved, and the error names the type.
            if (xmlSchemaSimpleType.Content == null)
            {
                throw new XmlSchemaException(string.Format(Strings.xsdModel_Typename_0__nicht_aufloesbar__Schema_Object_Content_ist_null_, GetType(), xmlSchemaSimpleType.Name));
            }
            switch (xmlSchemaSimpleType.Content)
            {
                case XmlSchemaSimpleTypeRestriction _:
                    {
                        var content = (XmlSchemaSimpleTypeRestriction)xmlSchemaSimpleType.Content;

                        // Only a restriction whose base local name equals this string constant is
                        // supported. It becomes a SchemaSimpleType wrapping a
                        // SchemaRestrictionString together with the type's annotation.
                        if (content.BaseTypeName.Name.Equals(Strings.xsdModel_xsd_string))
                        {
                            var newType = new SchemaSimpleType(new SchemaRestrictionString(content, xmlSchemaSimpleType.Annotation));
                            // Named types are stored by local name so attribute types referenced
                            // by name can be found. Anonymous types are returned without being
                            // stored.
                            if (xmlSchemaSimpleType.Name != null)
                                namedSimpleTypeRegistry.Add(xmlSchemaSimpleType.Name, newType);
                            return newType;
                        }

                        // Any other restriction base fails, and the message shows the base name or
                        // the null text from Strings.
                        throw new XmlSchemaException(string.Format(Strings.xsdModel_schemaObject_basetype__0__darf_nicht_ungleich__1__sein_f_Name__2__, GetType(), content.BaseTypeName != null ? content.BaseTypeName.Name : Strings.xsdModel_null, xmlSchemaSimpleType.Name));
                    }
                default:
                    // List and union content are not supported and abort the load.
                    throw new XmlSchemaException(string.Format(Strings.xsdModel_XmlSchemaSimpleType___0___enth_lt_SchemaType__1_, GetType(), xmlSchemaSimpleType.Content.GetType(), xmlSchemaSimpleType.Name));
            }
        }

        /// <summary>
        ///     Wandelt den Schema-Standard XmlSchemaAnnotation in eine Collection.
        /// </summary>
        /// <param name="schemaAnnotation"></param>
        /// <returns></returns>
        public static Collection<AnnotationNode> GetAnnotationElements(
           XmlSchemaAnnotation schemaAnnotation)
        {
            // A null annotation gives an empty collection, so callers can pass an Annotation
            // property without checking it first.
            var docElements = new Collection<AnnotationNode>();
            if (schemaAnnotation == null)
            {
                return docElements;
            }
            foreach (var xmlSchemaObject in schemaAnnotation.Items)
            {
                // An appinfo entry gets no language, while a documentation entry keeps its
                // xml:lang value. Both keep their source and their markup nodes converted by
                // NodeHelper.
                if (xmlSchemaObject is XmlSchemaAppInfo)
                {
                    var xmlSchemaAppInfo = (XmlSchemaAppInfo)xmlSchemaObject;
                    docElements.Add(new AnnotationNode(
                        AnnotationNode.AnnotationType.AppInfo,
                        null,
                        xmlSchemaAppInfo.Source,
                        NodeHelper.GetNodeList(xmlSchemaAppInfo.Markup)));
                }
                else if (xmlSchemaObject is XmlSchemaDocumentation)
                {
                    var xmlSchemaDocumentation = (XmlSchemaDocumentation)xmlSchemaObject;
                    docElements.Add(new AnnotationNode(
                        AnnotationNode.AnnotationType.Documentation,
                        xmlSchemaDocumentation.Language,
                        xmlSchemaDocumentation.Source,
                        NodeHelper.GetNodeList(xmlSchemaDocumentation.Markup)));
                }
                else
                {
                    // Any other annotation item type aborts the load.
                    throw new XmlSchemaException(string.Format(Strings.xsdModel_Element__0__des_XmlSchemaAnnotation_nicht_zugeordnet, xmlSchemaObject.GetType()));
                }
            }

            return docElements;
        }

        /// <summary>
        /// Loads the raw xml schema
        /// </summary>
        /// <param name="file">uri path to schema file</param>
        /// <returns></returns>
        public static XmlSchema LoadSchema(string file)
        {
            Logger.Debug(string.Format(Strings.xsdModel_Start_cs_Schema_Load__0_, file));
            // ValidationCallback receives the warnings and errors raised during both Add and
            // Compile below.
            var schemaSet = new XmlSchemaSet();
            schemaSet.ValidationEventHandler += ValidationCallback;
            // A null target namespace makes the set take the namespace declared in the file
            // itself.
            schemaSet.Add(null, file);
            // Compiling fills post-compilation properties such as ElementSchemaType, which
            // GetSchemaModel depends on.
            schemaSet.Compile();

            // Returns the first schema the set yields, or null if it holds none.
            return schemaSet.Schemas().OfType<XmlSchema>().FirstOrDefault();
        }
        
        /// <summary>
        ///     ctor
        /// </summary>
        protected XsdModel()
        {
        }
    }
}
