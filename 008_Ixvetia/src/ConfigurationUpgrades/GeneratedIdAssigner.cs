/*
 * Fills in missing generated key IDs when a configuration is opened. For every schema element,
 * each attribute flagged as a generated unique key is checked on all XML elements of that schema
 * element, and any element lacking it or holding an empty value gets a fresh ID. The number of IDs
 * written is reported in one localised info message, and no backup is requested.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Helper;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Transformer;

using LA = Payloads.PayloadDecoder;

namespace ConfigurationUpgrades
{
    class GeneratedIdAssigner : IConfigurationTransformer
    {
        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            ConfigurationTransformerResult result = new ConfigurationTransformerResult();

            // Runs only for ON_OPEN; every other trigger gets an empty result with HasChanges
            // false.
            if (trigger != TransformTrigger.ON_OPEN) return result;

            int counter = 0;

            databaseToTransform.XsdModel.GetAllElements().ToList().ForEach((schemaElement) =>
            {
                schemaElement.Attributes.Where((a) => a.IsGeneratedUniqueKeyId).ToList().ForEach((attribute) =>
                {
                    // An element with no attributes at all counts as missing the ID, as does one
                    // whose value is null or empty; elements that already hold a value are left
                    // alone.
                    var elements = databaseToTransform.XmlModel.GetElementsFromSchemaElement(schemaElement).Where((e) => !e.HasAttributes || String.IsNullOrEmpty(e.GetAttribute(attribute.GetName()))).ToList();
                    elements.ForEach((element) =>
                    {
                        counter++;
                        result.HasChanges = true;
                        // IDs are generated one at a time, so each call sees the model with the
                        // IDs already written earlier in this loop.
                        element.SetAttribute(attribute.GetName(), BralemexSchema.GetNewGeneratedId(databaseToTransform.XmlModel, attribute.GetName()));
                    });
                });
            });

            // Example: three elements filled gives counter 3, which is formatted into the
            // localised template; when none are filled, no message is added.
            if (counter > 0)
            {
                result.Messages.Add(
                        new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Info, string.Format(
                                    GlobalisationHelper.LocaliseString(LA.Kv(), null), counter)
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
