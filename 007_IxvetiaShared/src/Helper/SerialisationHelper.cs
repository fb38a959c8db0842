using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;

namespace Ixvetia.Shared.Helper
{
    /// <summary>
    /// DataContract serialisation to and from JSON text, JSON files and XML files.
    /// </summary>
    public static class SerialisationHelper
    {
        public static string JsonDataContractSerializeObjectToString<T>(T obj)
        {
            using (MemoryStream stream = new MemoryStream())
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, obj);
                return Encoding.UTF8.GetString(stream.ToArray());
            }
        }

        /// <summary>
        /// defaultValue for null or empty text.
        /// </summary>
        public static T JsonDataContractSerializeStringToObject<T>(string json, T defaultValue = default(T))
        {
            if (string.IsNullOrEmpty(json))
            {
                return defaultValue;
            }
            using (MemoryStream stream = new MemoryStream(Encoding.UTF8.GetBytes(json)))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
        }

        /// <summary>
        /// Writes the object as JSON; the directory is created when missing.
        /// </summary>
        public static void JsonDataContractSerializeObjectToFile<T>(string fileName, T obj)
        {
            string directory = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                new DataContractJsonSerializer(typeof(T)).WriteObject(stream, obj);
            }
        }

        /// <summary>
        /// defaultValue when the file does not exist.
        /// </summary>
        public static T JsonDataContractSerializeFileToObject<T>(string fileName, T defaultValue = default(T))
        {
            if (!File.Exists(fileName))
            {
                return defaultValue;
            }
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read, FileShare.Read))
            {
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(stream);
            }
        }

        /// <summary>
        /// Merges the file with the items: entries stored in the file whose id is not among the
        /// items are added to them, then every item whose type is not in doNotSave is written back
        /// to the file (as a DataContract list). The directory is created when missing.
        /// </summary>
        public static void XmlDataContractSerializeObjectToFileByMerge<T>(string fileName, ConcurrentDictionary<Guid, T> items, Type[] doNotSave) where T : ISerialisationListWithGuID
        {
            DataContractSerializer serializer = new DataContractSerializer(typeof(List<T>));
            if (File.Exists(fileName))
            {
                using (XmlReader reader = XmlReader.Create(fileName, new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null }))
                {
                    List<T> stored = (List<T>)serializer.ReadObject(reader);
                    foreach (T item in stored ?? new List<T>())
                    {
                        items.TryAdd(item.ID, item);
                    }
                }
            }
            List<T> toSave = items.Values.Where(i => doNotSave == null || !doNotSave.Contains(i.GetType())).ToList();
            string directory = Path.GetDirectoryName(fileName);
            if (!string.IsNullOrEmpty(directory))
            {
                Directory.CreateDirectory(directory);
            }
            using (XmlWriter writer = XmlWriter.Create(fileName, new XmlWriterSettings { Indent = true }))
            {
                serializer.WriteObject(writer, toSave);
            }
        }
    }
}
