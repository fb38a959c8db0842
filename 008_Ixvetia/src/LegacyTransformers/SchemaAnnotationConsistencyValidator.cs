/*
 * Blocks the open of an application configuration or WO project whose XSD version is 1.0.9 when
 * German and English labels in the schema do not map one to one. For every distinct schema element
 * it checks the owning element of each multilingual attribute. If the element itself has group
 * annotations, it also checks the element's parent. HasInconsistentLabels builds both label lists
 * and HasConflictingLabels compares them. All findings go into one error message, and no backup is
 * ever needed because nothing is changed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Transformer;
using Payloads;

namespace LegacyTransformers
{
    /// <summary>
    /// Checks if in group or group layer multilingual attributes or element have different labels for app lang de or en
    /// </summary>
    internal class SchemaAnnotationConsistencyValidator : IConfigurationTransformer
    {
        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration configurationModel, TransformTrigger transformTrigger)
        {
            var result = new ConfigurationTransformerResult();
            
            if (configurationModel.ProjectconfigurationType != ProjectconfigurationType.ApplicationConfiguration && configurationModel.ProjectconfigurationType != ProjectconfigurationType.WOProject)
            {
                return result;
            }

            if (transformTrigger != TransformTrigger.ON_OPEN)
            {
                return result;
            }

            // A null version gives null after the ?. call, which is not equal to the string, so
            // the check is skipped.
            if (!string.Equals(configurationModel.XsdVersionNumber?.ToUpper(), "1.0.9"))
            {
                return result;
            }
            
            // Each finding reads "SchemaElement-attributeName" for an attribute, or parent and
            // element names joined by the PayloadDecoder.fi() separator for a group element. The
            // final Distinct removes findings that several elements produce from the same owner.
            var invalidElements = configurationModel.XsdModel.GetAllElements()
                .Distinct()
                .SelectMany(element =>
                {
                    var labels = element.Attributes.Where(IsMultilingualAttribute)
                        .Where(IsInvalidSchemaElement)
                        .Select(attribute =>
                        {
                            return attribute.SchemaElement.Name + "-" + attribute.GetName()?.Trim();
                        })
                        .ToList();

                    if (element.HasAnnotationsAppInfoBySource(BralemexSchemaConstants.ANNOTATION_SOURCE_GROUP_DE) || element.HasAnnotationsAppInfoBySource(BralemexSchemaConstants.ANNOTATION_SOURCE_GROUP_EN))
                    {
                        // The parent is checked because an element with group annotations is
                        // itself one of the parent's labelled children.
                        if (HasInconsistentLabels(element.Parent))
                        {
                            labels.Add(element?.Parent?.Name + PayloadDecoder.fi() + element.Name);
                        }
                    }
                    return labels;
                })
                .Distinct()
                .ToList();

            if (invalidElements.Count > 0)
            {
                // For example, two findings give "[Layer-title,Layer-name]" appended to the log
                // message text.
                var invalidElementString = "[" + string.Join(",", invalidElements) + "]";
                result.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Error, DetailedConfigurationTransformerLogMessage.LOG0048_UPDATE_CANCELED_INCOMPATIBLE_LABEL_VALUES + invalidElementString));
            }

            return result;
        }

        private static bool IsMultilingualAttribute(AttributeNodeBase attribute)
        {
            return attribute.HasAnnotationsBySource(BralemexSchemaConstants.ANNOTATION_SOURCE_GROUP_DE) || attribute.HasAnnotationsBySource(BralemexSchemaConstants.ANNOTATION_SOURCE_GROUP_EN);
        }

        private bool IsInvalidSchemaElement(AttributeNodeBase attribute)
        {
            return HasInconsistentLabels(attribute.SchemaElement);
        }

        /// <summary>
        /// Checks if the german and english labels of the attributes and child elements of an element do not match one to one
        /// </summary>
        private bool HasInconsistentLabels(SchemaElementNode element)
        {
            // A root element has no parent, so it is treated as consistent.
            if (element == null)
            {
                return false;
            }

            // Index i holds the same attribute or child element in both lists, so a position pairs
            // its German label with its English label. Attributes come first, then children, and a
            // missing annotation gives null.
            var germanLabels = element.Attributes.Select(attribute => attribute.GetAnnotationsBySource(BralemexSchemaConstants.ANNOTATION_SOURCE_GROUP_DE).FirstOrDefault())
                .Concat(element.ElementChildren.Select(child => child.GetAnnotationsAppInfoBySource(BralemexSchemaConstants.ANNOTATION_SOURCE_GROUP_DE).FirstOrDefault()))
                .ToList();
            var englishLabels = element.Attributes.Select(attribute => attribute.GetAnnotationsBySource(BralemexSchemaConstants.ANNOTATION_SOURCE_GROUP_EN).FirstOrDefault())
                .Concat(element.ElementChildren.Select(child => child.GetAnnotationsAppInfoBySource(BralemexSchemaConstants.ANNOTATION_SOURCE_GROUP_EN).FirstOrDefault()))
                .ToList();

            if (germanLabels.Count != englishLabels.Count)
            {
                return true;
            }
            return HasConflictingLabels(germanLabels, englishLabels);
        }

        /// <summary>
        /// Fails when two positions share a German label but not the English one, or the reverse.
        /// For example, German [Name, Name] with English [Name, Title] fails at i=0, j=1. Two nulls
        /// count as equal. Every pair is compared, so the work grows with the square of the label
        /// count. The loops use the German count for both lists, which is only valid after the
        /// length check in the caller.
        /// </summary>
        private static bool HasConflictingLabels(List<string> germanLabels, List<string> englishLabels)
        {
            for (int i = 0; i < germanLabels.Count; i++)
            {
                for (int j = 0; j < germanLabels.Count; j++)
                {
                    if (string.Equals(germanLabels[i], germanLabels[j]) && !string.Equals(englishLabels[i], englishLabels[j]))
                    {
                        return true;
                    }
                    if (!string.Equals(germanLabels[i], germanLabels[j]) && string.Equals(englishLabels[i], englishLabels[j]))
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration, IProjectConfiguration configurationModel, TransformTrigger transformTrigger)
        {
            return new List<ConfigurationTransformerNeededBackupResult>();
        }
    }
}
