/*
 * Builds and serves an in-memory model of an XML schema: registries of named elements, simple
 * types, keys, keyrefs and uniques, which a subclass fills in LoadSchema. InitSchema first
 * registers built-in simple types and then runs LoadSchema on its own thread. The callback it
 * hands to LoadSchema maps each registered element by its slash path and runs FinishInit, which
 * links every keyref, key and unique to its target attributes through FindTargetReferenceForKey,
 * backed by a RAM cache and a per-schema file cache. Afterwards, lookups by path, name, XPath and
 * annotation read these registries, with XPath and annotation results memoized per start element.
 * Problems found along the way are gathered in SchemaWarnings, and LoadedSignal is released after
 * the loaded callback has run.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Schema;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Model.SimpleType;
using Ixvetia.XmlModel.Bralemex;

namespace Ixvetia.XmlModel.XsdModel
{
  public abstract class XsdModelBase : IXsdModelBase
  {
    /// <summary>
    /// Only used divided by ten: elements for which HasNrParents(50) is true get no key-resolution
    /// warnings in FindTargetReferenceForKey.
    /// </summary>
    public static readonly int MaxRecursionDepth = 500;
    protected Ixvetia.Shared.XmlAdapter.IXmlDocument schemaDocument;
    private readonly ILog log = (ILog) new DefaultLoggerAdapter<XsdModelBase>();
    /// <summary>
    /// Filled by the subclass; it is the source for namedElementPathMap and for every scan over all
    /// elements.
    /// </summary>
    protected HashSet<SchemaNodeBase> namedElementRegistry = new HashSet<SchemaNodeBase>();
    /// <summary>
    /// Keyed by the slash-joined name path of each registered node and filled after LoadSchema, so
    /// path lookups return nothing before that point; two nodes with the same path leave the later
    /// one.
    /// </summary>
    protected Dictionary<string, SchemaNodeBase> namedElementPathMap = new Dictionary<string, SchemaNodeBase>();
    /// <summary>
    /// Built-in entries are added with Dictionary.Add, so a name that is already present makes the
    /// add throw ArgumentException.
    /// </summary>
    protected Dictionary<string, SchemaSimpleType> namedSimpleTypeRegistry = new Dictionary<string, SchemaSimpleType>();
    protected Dictionary<string, UniqueNode> uniqueRegistry = new Dictionary<string, UniqueNode>();
    protected Dictionary<string, KeyRefNode> keyReferencesRegistry = new Dictionary<string, KeyRefNode>();
    protected Dictionary<string, KeyNode> keyRegistry = new Dictionary<string, KeyNode>();
    private System.Xml.Schema.XmlSchema schema;
    /// <summary>
    /// Created with initial count 0 and maximum 1, so anyone waiting on it blocks until FinishInit
    /// releases it once.
    /// </summary>
    private SemaphoreSlim loadedSignal;
    private List<string> schemaWarnings = new List<string>();
    /// <summary>
    /// Maps a start element, then a path, to the result collection; the same collection instance is
    /// returned on every hit, so changing it changes later results.
    /// </summary>
    private readonly Dictionary<SchemaElementNode, Dictionary<string, Collection<SchemaElementNode>>> findElementByXPathCache = new Dictionary<SchemaElementNode, Dictionary<string, Collection<SchemaElementNode>>>();
    private readonly Dictionary<SchemaElementNode, Dictionary<string, Collection<SchemaElementNode>>> findAttributesWithAnnotation = new Dictionary<SchemaElementNode, Dictionary<string, Collection<SchemaElementNode>>>();
    private readonly XsdModlCache keyTargetReferenceCache = new XsdModlCache();

    public string SchemaFileName => this.Schema == null ? null : this.Schema.SourceUri;

    public string SchemaFileNameLocal => this.SchemaFileName == null ? null : new Uri(this.SchemaFileName).LocalPath;

    public System.Xml.Schema.XmlSchema Schema
    {
      get => this.schema;
      set => this.schema = value;
    }

    public SemaphoreSlim LoadedSignal
    {
      get => this.loadedSignal;
      set => this.loadedSignal = value;
    }

    public List<string> SchemaWarnings
    {
      get => this.schemaWarnings;
      private set => this.schemaWarnings = value;
    }

    /// <summary>
    /// Blocks until LoadSchema returns; with asynchron false it also waits for FinishInit and the
    /// loaded callback.
    /// </summary>
    public void InitSchema(
      System.Xml.Schema.XmlSchema schema,
      Action<string, Exception> errorCallback,
      Action loadedCallback,
      bool asynchron)
    {
      this.LoadedSignal = new SemaphoreSlim(0, 1);
      this.Schema = schema;
      // Built-in simple types are registered before LoadSchema runs, so the subclass can already
      // look them up by name.
      this.AddBralemexKeyRefType();
      this.AddDeprecatedType();
      this.AddRequestTypes();
      // LoadSchema runs on a dedicated thread with a 2,097,152-byte (2 MiB) stack and is joined
      // right after starting.
      Thread loadThread = new Thread((ThreadStart) (() => this.LoadSchema(errorCallback, (Action) (() =>
      {
        // Runs only when LoadSchema invokes its callback; it maps the element's name path (root to
        // element) to the node.
        foreach (SchemaNodeBase schemaNodeBase in this.namedElementRegistry)
          this.namedElementPathMap[XmlElement.GetPathStringWithSlashes(schemaNodeBase.GetElement().GetNamePath().ToList<string>())] = schemaNodeBase;
        // When asynchron is true this thread is not joined, so the loaded callback and the
        // LoadedSignal release can come after InitSchema has returned.
        Thread thread = new Thread((ThreadStart) (() => this.FinishInit(schema, loadedCallback, asynchron)));
        thread.Start();
        if (!asynchron)
          thread.Join();
        this.log.Debug("ready to process");
      }))), 2097152);
      loadThread.Start();
      loadThread.Join();
    }

    protected abstract void LoadSchema(Action<string, Exception> errorCallback, Action loadedCallback);

    private void FinishInit(System.Xml.Schema.XmlSchema schema, Action loadedCallback, bool asynchron)
    {
      TimeHelper.TimedFunction tf = (TimeHelper.TimedFunction) (() =>
      {
        // Whether the file cache could be read becomes the useCache flag for every resolution that
        // follows; keyrefs are resolved first, then keys, then uniques.
        bool cacheLoaded = this.keyTargetReferenceCache.ReadSchemaKeysFromFileCache(schema);
        this.AddKeyReferenceTargetReferences(cacheLoaded);
        this.AddKeyTargetReferences(cacheLoaded);
        this.AddUniqueTargetReferences(cacheLoaded);
        // The file cache is written only when it was not read, and only after all three passes, so
        // entries queued by FindTargetReferenceForKey are in it.
        if (cacheLoaded)
          return;
        this.keyTargetReferenceCache.WriteSchemaKeysToFileCache(schema);
      });
      TimeHelper.MeasureTimeDebug(tf, "Time to load key cache for schemafile", true);
      this.log.Debug("Schemafinishinit done");
      // In both branches the callback runs before Release, so a waiter on LoadedSignal sees its
      // effects; the synchronous branch runs it on a joined thread.
      if (asynchron)
      {
        Action action = loadedCallback;
        if (action != null)
          action();
        this.LoadedSignal.Release();
      }
      else
      {
        Thread thread = new Thread((ThreadStart) (() =>
        {
          Action action = loadedCallback;
          if (action != null)
            action();
          this.LoadedSignal.Release();
        }));
        thread.Start();
        thread.Join();
      }
    }

    /// <summary>
    /// Maps a schema validation event's severity to the matching log level, using a new logger for
    /// each event.
    /// </summary>
    protected static void ValidationCallback(
      object sender,
      System.Xml.Schema.ValidationEventArgs args)
    {
      if (args.Severity == XmlSeverityType.Warning)
        new DefaultLoggerAdapter(typeof (XsdModelBase)).Warn(args.Message);
      else if (args.Severity == XmlSeverityType.Error)
        new DefaultLoggerAdapter(typeof (XsdModelBase)).Error(args.Message);
      else
        new DefaultLoggerAdapter(typeof (XsdModelBase)).Info(args.Message);
    }

    public HashSet<SchemaNodeBase> NamedElementRegistry => this.namedElementRegistry;

    /// <summary>
    /// For an attribute restricted by SchemaRestrictionReferenceKeys, each keyref's Refer name is
    /// turned into its KeyNode, and GetKeyByName throws if any name is unknown; any other attribute
    /// yields an empty list.
    /// </summary>
    public List<KeyNode> GetKeyFromAttributeIfExist(
      AttributeNodeBase attribute)
    {
      return attribute.Restriction != null && attribute.Restriction is SchemaRestrictionReferenceKeys ? ((SchemaRestrictionReferenceKeys) attribute.Restriction).GetKeyReferences().Select<KeyRefNode, KeyNode>((Func<KeyRefNode, KeyNode>) (kryRefNode => this.GetKeyByName(kryRefNode.Refer))).ToList<KeyNode>() : new List<KeyNode>();
    }

    /// <summary>
    /// Linear scan over all keyrefs with an ordinal, case-sensitive comparison of Refer against
    /// name.
    /// </summary>
    public List<KeyRefNode> GetKeyRefsByKeyName(string name) => this.keyReferencesRegistry.Where<KeyValuePair<string, KeyRefNode>>((Func<KeyValuePair<string, KeyRefNode>, bool>) (x => x.Value.Refer.Equals(name))).Select<KeyValuePair<string, KeyRefNode>, KeyRefNode>((Func<KeyValuePair<string, KeyRefNode>, KeyRefNode>) (x => x.Value)).ToList<KeyRefNode>();

    public UniqueNode GetUniqueByName(string name)
    {
      if (!this.uniqueRegistry.ContainsKey(name))
        throw new XmlSchemaException(string.Format(Messages.ExceptionNameNotDefinedInSchema, this.GetType(), name));
      return this.uniqueRegistry[name];
    }

    public List<string> GetKeyNames() => this.keyRegistry.Select<KeyValuePair<string, KeyNode>, string>((Func<KeyValuePair<string, KeyNode>, string>) (x => x.Key)).ToList<string>();

    public List<string> GetKeyRefNames() => this.keyReferencesRegistry.Select<KeyValuePair<string, KeyRefNode>, string>((Func<KeyValuePair<string, KeyRefNode>, string>) (x => x.Key)).ToList<string>();

    public KeyNode GetKeyByName(string name)
    {
      if (!this.keyRegistry.ContainsKey(name))
        throw new XmlSchemaException(string.Format(Messages.ExceptionNameNotDefinedInSchema, this.GetType(), name));
      return this.keyRegistry[name];
    }

    /// <summary>
    /// Memoized per start element and path, so a given path is resolved only once per element.
    /// </summary>
    public Collection<SchemaElementNode> FindSchemaElementByXPath(
      SchemaElementNode startElement,
      string path)
    {
      if (this.findElementByXPathCache.ContainsKey(startElement) && this.findElementByXPathCache[startElement].ContainsKey(path))
        return this.findElementByXPathCache[startElement][path];
      Collection<SchemaElementNode> schemaElements = this.FindSchemaElementByXpathRecursive(new Collection<SchemaElementNode>(), startElement, path);
      if (!this.findElementByXPathCache.ContainsKey(startElement))
        this.findElementByXPathCache.Add(startElement, new Dictionary<string, Collection<SchemaElementNode>>());
      this.findElementByXPathCache[startElement].Add(path, schemaElements);
      return schemaElements;
    }

    /// <summary>
    /// Starts from every registered element that has no Parent and concatenates their results in
    /// registry order.
    /// </summary>
    public Collection<SchemaElementNode> FindSchemaElementsByAttributeWithAnnotation(
      string annotation)
    {
      List<SchemaElementNode> res = new List<SchemaElementNode>();
      foreach (SchemaNodeBase schemaNodeBase in this.NamedElementRegistry)
      {
        if (schemaNodeBase is SchemaElementNode schemaElementNode && schemaElementNode.Parent == null)
        {
          Collection<SchemaElementNode> collection = this.FindSchemaElementsByAttributeWithAnnotation(schemaElementNode, annotation);
          if (collection != null)
            res.AddRange((IEnumerable<SchemaElementNode>) collection);
        }
      }
      return new Collection<SchemaElementNode>((IList<SchemaElementNode>) res);
    }

    public Collection<SchemaElementNode> FindSchemaElementsByAttributeWithAnnotation(
      SchemaElementNode startElement,
      string annotation)
    {
      if (this.findAttributesWithAnnotation.ContainsKey(startElement) && this.findAttributesWithAnnotation[startElement].ContainsKey(annotation))
        return this.findAttributesWithAnnotation[startElement][annotation];
      Collection<SchemaElementNode> attributesWithAnnotationRecursive = this.FindSchemaElementsByAttributeWithAnnotationRecursive(new Collection<SchemaElementNode>(), startElement, annotation);
      if (!this.findAttributesWithAnnotation.ContainsKey(startElement))
        this.findAttributesWithAnnotation.Add(startElement, new Dictionary<string, Collection<SchemaElementNode>>());
      this.findAttributesWithAnnotation[startElement].Add(annotation, attributesWithAnnotationRecursive);
      return attributesWithAnnotationRecursive;
    }

    /// <summary>
    /// Pre-order walk: a node is added before its descendants when any of its attributes carries an
    /// annotation with the given source.
    /// </summary>
    private Collection<SchemaElementNode> FindSchemaElementsByAttributeWithAnnotationRecursive(
      Collection<SchemaElementNode> tmp,
      SchemaElementNode actNode,
      string annotation)
    {
      if (actNode.Attributes.Any<AttributeNodeBase>((Func<AttributeNodeBase, bool>) (a => a.HasAnnotationsBySource(annotation))))
        tmp.Add(actNode);
      foreach (SchemaElementNode childNode in actNode.ElementChildren)
        this.FindSchemaElementsByAttributeWithAnnotationRecursive(tmp, childNode, annotation);
      return tmp;
    }

    /// <summary>
    /// Resolves a limited path syntax against one node and appends matches to tmp; unsupported
    /// forms add nothing and record a warning instead.
    /// </summary>
    private Collection<SchemaElementNode> FindSchemaElementByXpathRecursive(
      Collection<SchemaElementNode> tmp,
      SchemaElementNode actNode,
      string path)
    {
      // Every occurrence of PATH_PREFIX is removed, not only a leading one, before trimming.
      path = path.Replace(Constants.PATH_PREFIX, Constants.EMPTY).Trim();
      if (path.Contains("|"))
      {
        // Each alternative is resolved against the same node and appended, so a node matched by
        // two alternatives appears twice.
        foreach (string path1 in path.Split('|'))
          this.FindSchemaElementByXpathRecursive(tmp, actNode, path1.Trim());
      }
      else
      {
        // flag1 means the path contains any slash; flag2 means no slash appears before the final
        // character, e.g. "a/b" gives flag1 true and flag2 false.
        bool flag1 = path.Contains("/");
        bool flag2 = flag1 && !path.Substring(0, path.Length - 1).Contains("/");
        // Checked in order: the current-node token, then the two prefixed forms and then a plain
        // child name (all without slashes), and finally the single slash form handled below.
        if (path.Equals(Constants.PATH_CURRENT_NODE))
          tmp.Add(actNode);
        else if (path.StartsWith(Constants.PATH_RESERVED) && !flag1)
          actNode.SelectElementsByPath(path.Substring(3, path.Length - 3), false, true).ToList<SchemaElementNode>().ForEach((Action<SchemaElementNode>) (x => tmp.Add(x)));
        else if (path.StartsWith(Constants.PATH_ARC_CHAR) && !flag1)
          actNode.SelectElementsByPath(path.Substring(2, path.Length - 2), false, false).ToList<SchemaElementNode>().ForEach((Action<SchemaElementNode>) (x => tmp.Add(x)));
        else if (!flag1)
        {
          actNode.GetChildrenByName(path, false, false).ToList<SchemaElementNode>().ForEach((Action<SchemaElementNode>) (y => tmp.Add(y)));
        }
        else
        {
          // Drops the last two and first three characters, then adds the element children of each
          // match rather than the matches themselves.
          if (path.StartsWith(Constants.PATH_RESERVED) & flag2 && path.EndsWith(Constants.ATTRIBUTEINDICATOR))
          {
            path = path.Substring(0, path.Length - 2);
            actNode.SelectElementsByPath(path.Substring(3, path.Length - 3), false, true).ToList<SchemaElementNode>().ForEach((Action<SchemaElementNode>) (x => x.ElementChildren.ToList<SchemaElementNode>().ForEach((Action<SchemaElementNode>) (child => tmp.Add(child)))));
          }
          else
          {
            // Any other path with a slash is not resolved; the message goes both to SchemaWarnings
            // and to the error log.
            string message = string.Format(Messages.LogPathFindingProblem, actNode.Name, path);
            this.SchemaWarnings.Add(message);
            this.log.Error(message);
          }
        }
      }
      return tmp;
    }

    /// <summary>
    /// Tries three sources in turn: the RAM cache, then the file cache rebuilt against the current
    /// element map, and finally a fresh computation from the schema.
    /// </summary>
    public HashSet<TargetReference> FindTargetReferenceForKey(
      KeyNodeBase keyNode,
      bool useCache = true)
    {
      HashSet<TargetReference> attributesEntryInRamCache;
      // A RAM hit returns the shared cached set itself.
      if (useCache && (attributesEntryInRamCache = this.keyTargetReferenceCache.GetAttributesEntryInRamCache(keyNode.Name)) != null)
        return attributesEntryInRamCache;
      // flag means "compute from the schema"; it is cleared when a file entry exists and set again
      // when a cached element path is missing from the map.
      bool flag = true;
      if (useCache && this.keyTargetReferenceCache.HasTargetReferenceEntryInFileCache(keyNode.Name))
      {
        flag = false;
        try
        {
          HashSet<TargetReference> targetReferenceSet = new HashSet<TargetReference>();
          foreach (Tuple<string, string, string, string, string> tupleInFileCache in this.keyTargetReferenceCache.GetTargetReferenceInFileCache(keyNode.Name))
          {
            // Item2 is the path of the element holding the attribute, Item4 the path of the base
            // element and Item5 the attribute name; a missing Item4 path throws inside the try, so
            // the catch below logs and falls through to recomputation.
            if (!this.namedElementPathMap.ContainsKey(tupleInFileCache.Item2))
            {
              flag = true;
            }
            else
            {
              SchemaNodeBase schemaNodeBase1 = this.namedElementPathMap[tupleInFileCache.Item2]?.GetElement();
              SchemaNodeBase schemaNodeBase2 = this.namedElementPathMap[tupleInFileCache.Item4]?.GetElement();
              if (schemaNodeBase1 != null && schemaNodeBase1 is SchemaElementNode && (schemaNodeBase2 != null && schemaNodeBase2 is SchemaElementNode))
              {
                // Entries whose attribute name or element kinds no longer match are dropped
                // silently without forcing recomputation.
                AttributeNodeBase attributeNodeBase = ((IEnumerable<AttributeNodeBase>) ((SchemaElementNode) schemaNodeBase1).Attributes).FirstOrDefault<AttributeNodeBase>((Func<AttributeNodeBase, bool>) (att => tupleInFileCache.Item5.Equals(att.GetName())));
                if (attributeNodeBase != null)
                  targetReferenceSet.Add(new TargetReference()
                  {
                    AttributeNodeBase = attributeNodeBase,
                    BaseElement = (SchemaElementNode) schemaNodeBase2
                  });
              }
            }
          }
          // Only when every cached Item2 path was found is the rebuilt set promoted to the RAM
          // cache and returned.
          if (!flag)
          {
            this.keyTargetReferenceCache.AddAttributesEntryToRamCache(keyNode.Name, targetReferenceSet);
            return targetReferenceSet;
          }
        }
        catch (Exception ex)
        {
          this.log.Error((object) ("Problem reading cache, trying again: " + ex.Message));
        }
      }
      HashSet<TargetReference> experssionTargetReferences = new HashSet<TargetReference>();
      // Covers every registered element with the key's element name, wherever it sits, pairing
      // each one with each field path.
      foreach (SchemaElementNode schemaElementNode in this.namedElementRegistry.OfType<SchemaElementNode>().Where<SchemaElementNode>((Func<SchemaElementNode, bool>) (element => element.Name.Equals(keyNode.Element.Name))).ToList<SchemaElementNode>())
      {
        foreach (string path in keyNode.FieldXPath)
        {
          // The attribute name is the field path with every ATTRIBUTEINDICATOR removed; the
          // selector does not depend on the field, so from the second field on the memoized XPath
          // result is reused.
          string effectivePath = path.Replace(Constants.ATTRIBUTEINDICATOR, Constants.EMPTY);
          string path1 = keyNode.SelectorXPath;
          Collection<SchemaElementNode> targetCandidates = this.FindSchemaElementByXPath(schemaElementNode, path1);
          // An empty selector result is reported unless the element has at least MaxRecursionDepth
          // / 10 = 50 parents.
          if (targetCandidates.Count == 0 && !schemaElementNode.HasNrParents(XsdModelBase.MaxRecursionDepth / 10))
          {
            string message = string.Format(Messages.ErrorKeyGetElementNameForXpath, keyNode.Name, keyNode.Element.Name, path1, effectivePath, schemaElementNode?.Name);
            this.SchemaWarnings.Add(message);
            if (Configuration.IsXmlWarnProblem)
              this.log.Warn(message);
          }
          bool flag1 = false;
          foreach (SchemaElementNode actNode in targetCandidates)
          {
            AttributeNodeBase attributeNodeBase = ((IEnumerable<AttributeNodeBase>) actNode.Attributes).FirstOrDefault<AttributeNodeBase>((Func<AttributeNodeBase, bool>) (a => a.GetName().Equals(effectivePath)));
            if (attributeNodeBase == null)
            {
              if (!actNode.HasNrParents(XsdModelBase.MaxRecursionDepth / 10))
              {
                string message = string.Format(Messages.ErrorKeyGetAttributeForXpath, keyNode.Name, schemaElementNode.Name, path1, effectivePath, actNode?.Name, effectivePath);
                this.SchemaWarnings.Add(message);
                if (Configuration.IsXmlWarnProblem)
                  this.log.Warn(message);
              }
            }
            else
            {
              // BaseElement is the element the key scope was resolved from, not the candidate that
              // owns the attribute.
              TargetReference targetReference = new TargetReference()
              {
                AttributeNodeBase = attributeNodeBase,
                BaseElement = schemaElementNode
              };
              flag1 = true;
              if (!experssionTargetReferences.Contains(targetReference))
                experssionTargetReferences.Add(targetReference);
            }
          }
          // Reported when the selector found elements but none of them had the field attribute.
          if (!flag1 && targetCandidates.Count > 0)
          {
            string message = string.Format(Messages.ErrorKeyUnkown, keyNode.Name);
            this.SchemaWarnings.Add(message);
            if (Configuration.IsXmlWarnProblem)
              this.log.Warn(message);
          }
        }
      }
      // Stored in both caches even when useCache was false, empty sets included, so later calls
      // for this name hit the RAM cache.
      this.keyTargetReferenceCache.AddAttributesEntryToRamCache(keyNode.Name, experssionTargetReferences);
      this.keyTargetReferenceCache.AddTargetReferenceEntryToFileCache(keyNode.Name, experssionTargetReferences);
      return experssionTargetReferences;
    }

    /// <summary>
    /// Warns once per attribute name and element name about ref-prefixed attributes that lack a
    /// SchemaRestrictionReferenceKeys restriction, skipping the excluded search and mapping element
    /// names and any element whose first path element is not named ELEMENT_SYNXML.
    /// </summary>
    public void AddAttributeRefsWithoutReferenceWarnings()
    {
      this.NamedElementRegistry.OfType<SchemaElementNode>().Where<SchemaElementNode>((Func<SchemaElementNode, bool>) (element => !string.Equals(element.Name, BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE))).Where<SchemaElementNode>((Func<SchemaElementNode, bool>) (element => element.Attributes.Any<AttributeNodeBase>((Func<AttributeNodeBase, bool>) (attribute => attribute.GetName().StartsWith(BralemexSchemaConstants.ATTRIBUTE_REF) && !(attribute.Restriction is SchemaRestrictionReferenceKeys))))).Where<SchemaElementNode>((Func<SchemaElementNode, bool>) (element => !string.Equals(element.Name, BralemexSchemaConstants.ELEMENT_SEARCH_LAYERID_MAPPING))).Where<SchemaElementNode>((Func<SchemaElementNode, bool>) (element => !string.Equals(element.Name, BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_LAYERID_MAPPING))).Where<SchemaElementNode>((Func<SchemaElementNode, bool>) (element => !string.Equals(element.Name, BralemexSchemaConstants.ATTRIBUTE_LAYERID_MAPPING))).Where<SchemaElementNode>((Func<SchemaElementNode, bool>) (element => string.Equals(element.GetPathFromParent().FirstOrDefault<SchemaElementNode>().Name, BralemexSchemaConstants.ELEMENT_SYNXML))).SelectMany<SchemaElementNode, AttributeNodeBase>((Func<SchemaElementNode, IEnumerable<AttributeNodeBase>>) (element => element.Attributes.Where<AttributeNodeBase>((Func<AttributeNodeBase, bool>) (attribute => attribute.GetName().StartsWith(BralemexSchemaConstants.ATTRIBUTE_REF) && !(attribute.Restriction is SchemaRestrictionReferenceKeys))))).DistinctBy<AttributeNodeBase, string>((Func<AttributeNodeBase, string>) (x => x.GetName() + x.SchemaElement.Name)).Select<AttributeNodeBase, string>((Func<AttributeNodeBase, string>) (attribute => Messages.WarningAttributeRefWithoutKeyDefinition + attribute.GetName() + Messages.WarningAttributeInElement + attribute.SchemaElement.GetPathWithSlashes() + Constants.WARNOUTRO)).Distinct<string>().ToList<string>().ForEach(new Action<string>(this.AddWarnings));
    }

    /// <summary>
    /// Warns about attributes with no restriction, no type, no generated unique key id and neither
    /// the ref nor the selfield name prefix; messages name only the element, and Distinct removes
    /// repeated text.
    /// </summary>
    public void AddAttributeWithoutTypeWarnings()
    {
      this.NamedElementRegistry.OfType<SchemaElementNode>().Where<SchemaElementNode>((Func<SchemaElementNode, bool>) (element => !string.Equals(element.Name, BralemexSchemaConstants.ELEMENT_SEARCH_RESOURCE))).Where<SchemaElementNode>((Func<SchemaElementNode, bool>) (element => element.Attributes.Any<AttributeNodeBase>((Func<AttributeNodeBase, bool>) (attribute => attribute.Restriction == null && !attribute.IsGeneratedUniqueKeyId && string.IsNullOrEmpty(attribute.GetAttributeType()) && !attribute.GetName().StartsWith(BralemexSchemaConstants.ATTRIBUTE_REF) && !attribute.GetName().StartsWith(BralemexSchemaConstants.ATTRIBUTE_SELFIELD))))).SelectMany<SchemaElementNode, AttributeNodeBase>((Func<SchemaElementNode, IEnumerable<AttributeNodeBase>>) (element => element.Attributes.Where<AttributeNodeBase>((Func<AttributeNodeBase, bool>) (attribute => attribute.Restriction == null && !attribute.IsGeneratedUniqueKeyId && string.IsNullOrEmpty(attribute.GetAttributeType()) && !attribute.GetName().StartsWith(BralemexSchemaConstants.ATTRIBUTE_REF) && !attribute.GetName().StartsWith(BralemexSchemaConstants.ATTRIBUTE_SELFIELD))))).Select<AttributeNodeBase, string>((Func<AttributeNodeBase, string>) (attribute => Messages.WarningAttributeRefWithoutKeyDefinition + attribute.GetName() + Messages.WarningAttributeInElement + attribute.SchemaElement.Name + Messages.WarningFullAttribute)).Distinct<string>().ToList<string>().ForEach(new Action<string>(this.AddWarnings));
    }

    /// <summary>
    /// Adds each resolved target to the key's own TargetReferences, with no check for targets
    /// already present there.
    /// </summary>
    private void AddKeyTargetReferences(bool cacheLoaded)
    {
      foreach (KeyNode keyNode in this.keyRegistry.Values)
      {
        foreach (TargetReference targetReference in this.FindTargetReferenceForKey((KeyNodeBase) keyNode, cacheLoaded))
          keyNode.TargetReferences.Add(targetReference);
      }
    }

    /// <summary>
    /// Runs on a task that is waited for, so unique links are complete before the file cache is
    /// written and LoadedSignal is released.
    /// </summary>
    private void AddUniqueTargetReferences(bool cacheLoaded)
    {
      // Task.Wait rethrows any failure wrapped in an AggregateException, so a failing unique
      // resolution stops FinishInit before the cache write.
      System.Threading.Tasks.Task.Run((Action) (() =>
      {
        foreach (UniqueNode uniqueNode in this.uniqueRegistry.Values)
        {
          foreach (TargetReference targetReference in this.FindTargetReferenceForKey((KeyNodeBase) uniqueNode, cacheLoaded))
            targetReference.AttributeNodeBase.Uniques.Add(uniqueNode);
        }
      })).Wait();
    }

    /// <summary>
    /// Each resolved target attribute receives the keyref as a key restriction through
    /// AddKeyRestriction.
    /// </summary>
    private void AddKeyReferenceTargetReferences(bool cacheLoaded)
    {
      foreach (KeyRefNode keyRefNode in this.keyReferencesRegistry.Values)
      {
        foreach (TargetReference targetReference in this.FindTargetReferenceForKey((KeyNodeBase) keyRefNode, cacheLoaded))
          targetReference.AttributeNodeBase.AddKeyRestriction(keyRefNode);
      }
    }

    private void AddWarnings(string msg) => this.SchemaWarnings.Add(msg.ToString());

    /// <summary>
    /// Registers the given restriction as the simple type named Messages.TypeString.
    /// </summary>
    private void Add(SchemaRestrictionString stringRestriction) => this.namedSimpleTypeRegistry.Add(Messages.TypeString, new SchemaSimpleType((SchemaRestrictionBase) stringRestriction));

    private void AddDeprecatedType() => this.namedSimpleTypeRegistry.Add("COMPRESSIONSCHEMA", new SchemaSimpleType((SchemaRestrictionBase) new SchemaRestrictionString()));

    /// <summary>
    /// That string type is limited to the two enumeration values EXPRESSION and SELECTION.
    /// </summary>
    private void AddBralemexKeyRefType()
    {
      SchemaRestrictionString stringRestriction = new SchemaRestrictionString();
      stringRestriction.StringEnums.Add("EXPRESSION");
      stringRestriction.StringEnums.Add("SELECTION");
      this.Add(stringRestriction);
    }

    /// <summary>
    /// Each request type name is registered as a string type with a new, empty
    /// SchemaRestrictionString.
    /// </summary>
    private void AddRequestTypes()
    {
      this.namedSimpleTypeRegistry.Add(Constants.NAME_XML_REQUEST_TYPE, new SchemaSimpleType((SchemaRestrictionBase) new SchemaRestrictionString()));
      this.namedSimpleTypeRegistry.Add(Constants.NAME_XML_REQUEST_HTTP_METHOD_TYPE, new SchemaSimpleType((SchemaRestrictionBase) new SchemaRestrictionString()));
      this.namedSimpleTypeRegistry.Add(Constants.NAME_SYNXML_REQUEST_TYPE, new SchemaSimpleType((SchemaRestrictionBase) new SchemaRestrictionString()));
      this.namedSimpleTypeRegistry.Add(Constants.NAME_XML_REQUEST_ACCESS_TYPE, new SchemaSimpleType((SchemaRestrictionBase) new SchemaRestrictionString()));
      this.namedSimpleTypeRegistry.Add(Constants.NAME_XML_REQUEST_CONDITION_CATEGORY, new SchemaSimpleType((SchemaRestrictionBase) new SchemaRestrictionString()));
      this.namedSimpleTypeRegistry.Add(Constants.NAME_XML_REQUEST_MESSAGE_TYPE, new SchemaSimpleType((SchemaRestrictionBase) new SchemaRestrictionString()));
    }

    /// <summary>
    /// The dictionary indexer throws KeyNotFoundException for an unregistered name.
    /// </summary>
    public SchemaSimpleType GetSimpleType(string name) => this.namedSimpleTypeRegistry[name];

    public SchemaElementNode GetSchemaElementFromNode(IXmlElement element) => this.GetSchemaElementFromNode(element, null);

    /// <summary>
    /// Builds the element's root-to-element name path, plus the optional child name, and looks it
    /// up; it returns null for an empty path, an unmapped path or a mapped null.
    /// </summary>
    public SchemaElementNode GetSchemaElementFromNode(IXmlElement element, string children)
    {
      List<string> children1 = element.NamesRootToThis;
      if (!string.IsNullOrEmpty(children))
        children1.Add(children);
      if (children1.Count == 0)
        return (SchemaElementNode) null;
      string stringWithSlashes = XmlElement.GetPathStringWithSlashes(children1);
      if (!this.namedElementPathMap.ContainsKey(stringWithSlashes))
        return (SchemaElementNode) null;
      SchemaNodeBase schemaNodeBase = this.namedElementPathMap[stringWithSlashes];
      return schemaNodeBase == null ? (SchemaElementNode) null : schemaNodeBase.GetElement();
    }

    public Collection<string> GetAnnotationsBySource(
      AttributeNodeBase attributeNode,
      string source)
    {
      return attributeNode == null ? new Collection<string>() : attributeNode.GetAnnotationsBySource(source);
    }

    public Collection<string> GetAnnotationsBySource(IXmlElement element, string source)
    {
      SchemaElementNode element1 = this.GetSchemaElementFromNode(element, null);
      return element1 == null ? new Collection<string>() : element1.GetAnnotationsAppInfoBySource(source);
    }

    public Collection<string> GetAnnotationsBySourceAndContent(
      AttributeNodeBase attribute,
      string source,
      string content)
    {
      return attribute == null ? new Collection<string>() : attribute.GetAnnotationsBySourceAndContent(source, content);
    }

    public Ixvetia.Shared.XmlAdapter.IXmlDocument SchemaDocument => this.schemaDocument;

    /// <summary>
    /// Plain string suffix test on "/" plus the key, evaluated lazily: for a key "a/b", the names
    /// "b", "a/b" and "/a/b" all match.
    /// </summary>
    public IEnumerable<SchemaNodeBase> GetSchemaElementNodesByName(string name) => this.namedElementPathMap.Where<KeyValuePair<string, SchemaNodeBase>>((Func<KeyValuePair<string, SchemaNodeBase>, bool>) (x => ("/" + x.Key).EndsWith(name))).Select<KeyValuePair<string, SchemaNodeBase>, SchemaNodeBase>((Func<KeyValuePair<string, SchemaNodeBase>, SchemaNodeBase>) (x => x.Value));

    public List<SchemaElementNode> GetAllElements() => this.namedElementRegistry.OfType<SchemaElementNode>().ToList<SchemaElementNode>();

    /// <summary>
    /// Hashes the serialized schema text, so two schemas that write out identically get the same
    /// hash.
    /// </summary>
    public static string XmlSchemaToHash(System.Xml.Schema.XmlSchema schema) => new CryptoFacade().GetHashSum(XsdModelBase.XmlSchemaToString(schema));

    /// <summary>
    /// Needs the full slash path key, not a bare element name.
    /// </summary>
    public bool IsElementInSchema(string elementName) => this.namedElementPathMap.ContainsKey(elementName);

    /// <summary>
    /// Writes the schema into a memory stream, rewinds it to the start and reads it back as text.
    /// </summary>
    public static string XmlSchemaToString(System.Xml.Schema.XmlSchema schema)
    {
      string str = null;
      using (MemoryStream memoryStream = new MemoryStream(1024))
      {
        schema.Write((Stream) memoryStream);
        memoryStream.Seek(0L, SeekOrigin.Begin);
        using (StreamReader streamReader = new StreamReader((Stream) memoryStream))
          str = streamReader.ReadToEnd();
      }
      return str;
    }

    /// <summary>
    /// Takes the first name match whose GetElement is not null, in the dictionary's enumeration
    /// order; null if there is none.
    /// </summary>
    public SchemaElementNode GetSchemaElementByName(string name) => this.GetSchemaElementNodesByName(name).Select(x => x.GetElement()).FirstOrDefault(x => x != null);
  }
}
