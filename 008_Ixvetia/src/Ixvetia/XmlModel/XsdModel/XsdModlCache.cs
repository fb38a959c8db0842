/*
 * Keeps two caches of target references keyed by name: an in-memory one holding TargetReference
 * sets and a file-backed one holding each reference flattened to five strings.
 * ReadSchemaKeysFromFileCache loads the file cache for a schema, and WriteSchemaKeysToFileCache
 * saves it after AddTargetReferenceEntryToFileCache calls. Both use a JSON file whose name derives
 * from the schema and the configured version number. Errors while reading or writing files are
 * logged as warnings, not thrown.
 */
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.XmlModel.Model.Properties;
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Schema;

namespace Ixvetia.XmlModel.XsdModel
{
    public class XsdModlCache
    {
        private readonly ILog logger = new Shared.LoggerAdapter.DefaultLoggerAdapter<XsdModelBase>();
        /// <summary>
        /// Per key, tuples of schema element name, its slash-separated name path, base element
        /// name, its path and the attribute node name, in that order.
        /// </summary>
        private Dictionary<string, List<System.Tuple<string, string, string, string, string>>> _cacheTargetReferenceFileCache =
            new Dictionary<string, List<Tuple<string, string, string, string, string>>>();

        /// <summary>
        /// Holds the TargetReference sets themselves; nothing here writes it to disk.
        /// </summary>
        private readonly Dictionary<string, HashSet<TargetReference>> _cacheTargetReferenceRamCache =
            new Dictionary<string, HashSet<TargetReference>>();

        public HashSet<TargetReference> GetAttributesEntryInRamCache(string keyName)
        {
            // Returns null when the key is absent.
            return _cacheTargetReferenceRamCache.ContainsKey(keyName)
                ? _cacheTargetReferenceRamCache[keyName]
                : null;
        }

        public List<Tuple<string, string, string, string, string>> GetTargetReferenceInFileCache(string keyName)
        {
            return HasTargetReferenceEntryInFileCache(keyName)
                ? _cacheTargetReferenceFileCache[keyName]
                : null;
        }

        public bool HasAttributesEntryInRamCache(string keyName)
        {
            return _cacheTargetReferenceRamCache.ContainsKey(keyName);
        }

        public bool HasTargetReferenceEntryInFileCache(string keyName)
        {
            return _cacheTargetReferenceFileCache.ContainsKey(keyName);
        }

        public void AddAttributesEntryToRamCache(string keyName, HashSet<TargetReference> elements)
        {
            // The first set stored under a key stays; later calls with the same key are ignored.
            if (!HasAttributesEntryInRamCache(keyName))
            {
                _cacheTargetReferenceRamCache.Add(keyName, elements);
            }
        }

        public void AddTargetReferenceEntryToFileCache(string keyName, HashSet<TargetReference> elements)
        {
            // Unlike the RAM cache, an existing entry is replaced.
            if (_cacheTargetReferenceFileCache.ContainsKey(keyName))
            {
                _cacheTargetReferenceFileCache.Remove(keyName);
            }

            _cacheTargetReferenceFileCache.Add(keyName, elements.Select(a =>
                new Tuple<string, string, string, string, string>(
                    a.AttributeNodeBase.SchemaElement.Name,
                    Shared.XmlAdapter.XmlElement.GetPathStringWithSlashes(a.AttributeNodeBase.SchemaElement.GetNamePath().ToList()),
                    a.BaseElement.Name,
                    Shared.XmlAdapter.XmlElement.GetPathStringWithSlashes(a.BaseElement.GetNamePath().ToList()),
                    a.AttributeNodeBase.GetName())).ToList());
        }

        public bool ReadSchemaKeysFromFileCache(XmlSchema schema)
        {
            try
            {
                // A missing file returns false without touching the current file cache.
                if (File.Exists(GetSchemaFileCachePath(schema)))
                {
                    var deserializedData = new List<string[][]>();
                    deserializedData = SerialisationHelper.JsonDataContractSerializeFileToObject(GetSchemaFileCachePath(schema), deserializedData);
                    // Existing entries are dropped once the file is found, before any row is read,
                    // so a failure while parsing leaves only the rows read so far.
                    _cacheTargetReferenceFileCache = new Dictionary<string, List<Tuple<string, string, string, string, string>>>();
                    foreach (var item in deserializedData)
                    {
                        // Each row is [[key], [five strings]], the layout
                        // WriteSchemaKeysToFileCache produces; rows sharing a key are regrouped
                        // into one list.
                        string keyName = item[0][0];
                        var valueItem = new Tuple<string, string, string, string, string>(item[1][0], item[1][1], item[1][2], item[1][3], item[1][4]);
                        if (_cacheTargetReferenceFileCache.ContainsKey(keyName))
                        {
                            _cacheTargetReferenceFileCache[keyName].Add(valueItem);
                        }
                        else
                        {
                            _cacheTargetReferenceFileCache.Add(keyName, new List<Tuple<string, string, string, string, string>>() { valueItem });
                        }
                    }
                    return true;
                }
            }
            catch (Exception)
            {
                // Any failure, including a malformed row, is logged with the cache path and
                // reported as false.
                logger.Warn(Ixvetia.XmlModel.Globalisation.Messages.ErrorCache1 + GetSchemaFileCachePath(schema) + Globalisation.Messages.ErrorCache2);
            }
            return false;
        }

        public string GetSchemaFileCachePath(XmlSchema schema)
        {
            // The name is formatted from XsdModelBase.XmlSchemaToHash(schema), the configured
            // version number and the extension, so a different hash result or version reads and
            // writes a different file.
            return Path.Combine(
                Shared.Configuration.WOAuthorAppDirectorySchemaCache,
                string.Format(Globalisation.Messages.SchemaFileName, XsdModelBase.XmlSchemaToHash(schema), Shared.Configuration.VersionNumber, Globalisation.Messages.SchemaFileExtension)
            );
        }

        public void WriteSchemaKeysToFileCache(XmlSchema schema)
        {
            try
            {
                // cleanup old files in cache
                foreach (var file in Directory.GetFiles(Shared.Configuration.WOAuthorAppDirectorySchemaCache))
                {
                    // Every file in the cache directory created at least 90 days before now is
                    // deleted before writing; a failed delete is logged and the loop continues.
                    var maximumAgeOfFilesInDays = 90;
                    DateTime aDayAgo = DateTime.Now.AddDays(-maximumAgeOfFilesInDays);
                    if (File.GetCreationTime(file) <= aDayAgo)
                    {
                        try
                        {
                            File.Delete(file);
                        }
                        catch (Exception)
                        {
                            logger.Warn(Globalisation.Messages.WarnCache1 + file + Globalisation.Messages.WarnCache2);
                        }
                    }
                }
                List<string[][]> schemaKeys =
                    new List<string[][]>();
                // Flattens each key's list into one row per tuple, so a key with two tuples writes
                // two rows, each starting with that key.
                foreach (var key in _cacheTargetReferenceFileCache.Keys)
                {
                    foreach (var item in _cacheTargetReferenceFileCache[key])
                    {
                        schemaKeys.Add(new string[2][] { new string[1] { key }, new string[5] { item.Item1, item.Item2, item.Item3, item.Item4, item.Item5 } });
                    }
                }
                SerialisationHelper.JsonDataContractSerializeObjectToFile(GetSchemaFileCachePath(schema), schemaKeys);
            }
            catch (Exception)
            {
                // Any failure, including Directory.GetFiles throwing for a missing cache
                // directory, is only logged.
                logger.Warn(string.Format(Globalisation.Messages.ErrorCache3, schema));
            }
        }
    }
}
