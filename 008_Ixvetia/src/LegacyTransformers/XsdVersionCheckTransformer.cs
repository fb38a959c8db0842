/*
 * Runs when an application configuration or WO project is opened and its upper-cased XSD version
 * equals one fixed value. It checks the AppInfo annotations on the attributes of every schema
 * element against a 45-character limit. Annotations that are too long are formatted into entries
 * and reported together as one error message, unless the list contains any of three specific
 * entries. It never edits the document, never sets HasChanges and never asks for a backup.
 */
using System.Collections.Generic;
using System.Linq;
using Payloads;
using Ixvetia.Shared;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Transformer;

namespace LegacyTransformers
{
    internal class XsdVersionCheckTransformer : IConfigurationTransformer
    {
        /// <summary>
        /// The limit is in characters, and only content longer than it is reported, so exactly 45
        /// characters passes.
        /// </summary>
        private readonly int maxAnnotationLength = 45;

        private int MaxAnnotationLength
        {
            get { return maxAnnotationLength; }
        }

        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            ConfigurationTransformerResult configurationTransformerResult = new ConfigurationTransformerResult();
            if (databaseToTransform.ProjectconfigurationType != ProjectconfigurationType.ApplicationConfiguration
                && databaseToTransform.ProjectconfigurationType != ProjectconfigurationType.WOProject)
            {
                return configurationTransformerResult;
            }

            if (trigger != TransformTrigger.ON_OPEN)
            {
                return configurationTransformerResult;
            }

            // A null version number compares as null and so never matches.
            if (!string.Equals(databaseToTransform.XsdVersionNumber?.ToUpper(), PayloadDecoder.B()))
            {
                return configurationTransformerResult;
            }

            // Elements and the resulting entries are both deduplicated, so the same annotation on
            // several elements is reported once when it formats identically.
            List<string> longAnnotations = databaseToTransform.XsdModel.GetAllElements()
                .Distinct()
                .SelectMany(GetLongAnnotations)
                .Distinct()
                .ToList();

            // If any of the three listed entries is present, the whole error is suppressed,
            // including every other long annotation.
            if (longAnnotations.Count > 0
                && !longAnnotations.Contains(PayloadDecoder.Km())
                && !longAnnotations.Contains(PayloadDecoder.KN())
                && !longAnnotations.Contains(PayloadDecoder.Kn()))
            {
                string message = string.Format(PayloadDecoder.KO(), MaxAnnotationLength, string.Join(", ", longAnnotations));
                configurationTransformerResult.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Error,
                    PayloadDecoder.KM() + message + PayloadDecoder.Ko()));
            }

            return configurationTransformerResult;
        }

        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            return new List<ConfigurationTransformerNeededBackupResult>();
        }

        private IEnumerable<string> GetLongAnnotations(SchemaElementNode element)
        {
            return element.Attributes
                .SelectMany(attribute => attribute.GetAnnotationsByType(AnnotationNode.AnnotationType.AppInfo))
                .Where(IsTooLong)
                .Select(annotation => string.Format(PayloadDecoder.fk(), annotation.Content?.Trim(), annotation.Content.Length));
        }

        private bool IsTooLong(AnnotationNode annotation)
        {
            return annotation.Content != null && annotation.Content.Length > MaxAnnotationLength;
        }
    }
}
