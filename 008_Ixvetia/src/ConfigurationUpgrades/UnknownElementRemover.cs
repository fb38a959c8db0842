/*
 * Removes from an opened configuration every XML element the schema model cannot resolve, and
 * every attribute its schema element does not declare, then reports both lists in two localised
 * info messages. The element list is taken once up front, so removing an element while iterating
 * does not change which elements are visited, and descendants of a removed element are still
 * checked. No backup is requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Helper;
using Ixvetia.XmlModel.Transformer;

using LA = Payloads.PayloadDecoder;


namespace ConfigurationUpgrades
{
    class UnknownElementRemover : IConfigurationTransformer
    {
        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            ConfigurationTransformerResult result = new ConfigurationTransformerResult();

            // Only ON_OPEN triggers do anything; others return an empty result.
            if (trigger != TransformTrigger.ON_OPEN) return result;

            var elements = databaseToTransform.XmlModel.XMLDocument.GetElementListRecursive();
            var elementRemoveInfo = new List<string>();
            var attributeRemoveInfo = new List<string>();

            elements.ForEach((xmlElement) =>
            {
                Ixvetia.XmlModel.Model.SchemaElementNode schemaNode = databaseToTransform.XsdModel.GetSchemaElementFromNode(xmlElement);

                if (schemaNode == null)
                {
                    result.HasChanges = true;
                    string elementName = xmlElement.Name;
                    // A name is added once per removed element, so two unknown elements with the
                    // same name appear twice in the message.
                    elementRemoveInfo.Add(elementName);

                    xmlElement.RemoveFromParent();
                }
                else
                {
                    var attributeNames = (from a in schemaNode.Attributes select a.GetName()).ToList();
                    // Attribute names are matched exactly against the names the schema element
                    // declares; undeclared ones are collected into a separate list before any is
                    // removed, so removal does not alter the collection being read.
                    var attributesToRemove = (from attr in xmlElement.Attributes where !attributeNames.Contains(attr.Name) select attr).ToList();

                    attributesToRemove.ForEach((attribute) =>
                    {
                        // Attributes on an element with no parent are kept and not reported.
                        if (xmlElement.Parent == null) return;
                        result.HasChanges = true;
                        string elementName = xmlElement.Name;
                        string attributeName = attribute.Name;
                        // Each entry is the attribute name, LA.HR(), the element name and LA.HS(),
                        // in that order.
                        attributeRemoveInfo.Add(attributeName + LA.HR() + elementName + LA.HS());

                        xmlElement.RemoveAttribute(attributeName);
                    });
                }

            });

            if (elementRemoveInfo.Count > 0)
            {
                result.Messages.Add(
                        new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Info, string.Format(
                                    GlobalisationHelper.LocaliseString(LA.Ku(), null),
                                    string.Join(LA.S(), elementRemoveInfo))
                                    )
                    );
            }

            if (attributeRemoveInfo.Count > 0)
            {
                result.Messages.Add(
                        new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Info, string.Format(
                                    GlobalisationHelper.LocaliseString(LA.KV(), null),
                                    string.Join(LA.S(), attributeRemoveInfo))
                                    )
                    );
            }

            return result;
        }

        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            return new List<ConfigurationTransformerNeededBackupResult>();
        }
    }
}
