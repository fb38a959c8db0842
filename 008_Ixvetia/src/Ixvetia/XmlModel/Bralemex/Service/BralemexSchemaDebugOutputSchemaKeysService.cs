/*
 * Builds a plain-text debug report of the identity constraints in the project's XSD model. For
 * each key name it writes the key's selector and fields and its target references, then every key
 * reference that points to that key, together with the target references the model finds for it.
 * All text is joined into one string through localised format entries, and the finished report is
 * returned.
 */
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XmlModel;
using XmlHandler.Globalisation;

namespace Ixvetia.XmlModel.Bralemex.Service
{
    /// <summary>
    /// Provides a debug output of the schema keys and their key references. 
    /// </summary>
    public class BralemexSchemaDebugOutputSchemaKeysService
    {




        /// <summary>
        /// Lists all keys with their key references and target references.
        /// </summary>
        /// <param name="projectConfig"></param>
        /// <returns></returns>
        public string GetKeyKeyRefString(IProjectConfiguration projectConfig)
        {
            // Text is appended here for every key; if the model has no key names, the method
            // returns an empty string.
            string referenceList = string.Empty;
            List<string> keyNames = projectConfig.XsdModel.GetKeyNames();
            foreach (string keyName in keyNames)
            {

                KeyNode key = projectConfig.XsdModel.GetKeyByName(keyName);
                // A key can have several field XPaths, so they are joined with the E2 separator to
                // fill one format placeholder.
                referenceList += string.Format(Localisation.@For(@".XmlM.Bralemex.BralemexSchemaDebugOutputSchemaKeysService.E1"), keyName, key.SelectorXPath, string.Join(Localisation.@For(@".XmlM.Bralemex.BralemexSchemaDebugOutputSchemaKeysService.E2"), key.FieldXPath));
                foreach (TargetReference targetReference in key.TargetReferences)
                {
                    // Each target reference is written as its schema element path, attribute name
                    // and base element path.
                    referenceList += string.Format(Localisation.@For(@".XmlM.Bralemex.BralemexSchemaDebugOutputSchemaKeysService.E3"), targetReference.AttributeNodeBase.SchemaElement.GetPathWithSlashes(), targetReference.AttributeNodeBase.GetName(), targetReference.BaseElement.GetPathWithSlashes());
                }
                referenceList += Localisation.@For(@".XmlM.Bralemex.BralemexSchemaDebugOutputSchemaKeysService.E4");
                // Key references are found by the key's name, not through the key node itself.
                foreach (KeyRefNode keyRef in projectConfig.XsdModel.GetKeyRefsByKeyName(keyName))
                {
                    referenceList += string.Format(
                        Localisation.@For(@".XmlM.Bralemex.BralemexSchemaDebugOutputSchemaKeysService.E5"),
                        keyRef.Name, keyRef.Element.GetPathWithSlashes(), keyRef.SelectorXPath, string.Join(Localisation.@For(@".XmlM.Bralemex.BralemexSchemaDebugOutputSchemaKeysService.E2"), keyRef.FieldXPath));
                    // These target references are computed by the model from the key reference, so
                    // they can differ from the key's own list.
                    foreach (TargetReference targetReference in projectConfig.XsdModel.FindTargetReferenceForKey(keyRef))
                    {
                        referenceList += string.Format(Localisation.@For(@".XmlM.Bralemex.BralemexSchemaDebugOutputSchemaKeysService.E7"), targetReference.AttributeNodeBase.SchemaElement.GetPathWithSlashes(), targetReference.AttributeNodeBase.GetName(), targetReference.BaseElement.GetPathWithSlashes());
                    }

                }

                // This wraps all the text collected so far, not only the current key. With two
                // keys, the first key's text ends up inside the E8 format twice.
                referenceList = string.Format(Localisation.@For(@".XmlM.Bralemex.BralemexSchemaDebugOutputSchemaKeysService.E8"), referenceList);
            }

            return referenceList;
        }
    }
}
