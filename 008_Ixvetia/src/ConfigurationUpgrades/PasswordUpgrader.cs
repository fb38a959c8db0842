/*
 * Converts stored passwords to a new format, either for real or as a dry run that only reports
 * whether changes would happen. For documents whose version major is 105 or more, a provider check
 * on nodes selected by an XPath gates the whole conversion and may also append text to those
 * nodes. Each non-empty password attribute is passed through CFacade.OldP2NewP; successes are
 * counted and, in the real run, written back, while failures become warnings. GetNeededBackup uses
 * the dry run to decide whether one backup is needed, and TransformToNew runs the real conversion
 * on every trigger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.Version;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Helper;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Transformer;

using LA = Payloads.PayloadDecoder;

namespace ConfigurationUpgrades
{
    class PasswordUpgrader : IConfigurationTransformer
    {

        /// <summary>
        /// Returns true only when at least one selected node contains one of the five checked
        /// markers and also LA.Kz(), and no such node contains LA.kA(). Matching nodes that lack
        /// LA.kA() get LA.ka() appended, but only when toNew is true, so the dry run leaves the
        /// document unchanged.
        /// </summary>
        private bool HasDbProviderWithoutCreatableDatabase(IProjectConfiguration databaseToTransform, bool toNew)
        {

            bool containsOldProvider = false;
            bool containsNewProviderWithoutCreatableDatabase = false;

            // The XPath runs on the underlying System.Xml node behind the adapter element, so the
            // results are XmlNode objects whose InnerText can be edited in place.
            var provider = NodeHelper.EvaluateXPath((databaseToTransform.XmlModel.XMLDocument.DocumentElement as Ixvetia.Shared.XmlAdapter.XmlElement).InnerObject, LA.KT());

            foreach (XmlNode attr in provider)
            {
                if (attr.InnerText.Contains(LA.KX()) ||
                    attr.InnerText.Contains(LA.Kx()) ||
                    attr.InnerText.Contains(LA.KY()) ||
                    attr.InnerText.Contains(LA.Ky()) ||
                    attr.InnerText.Contains(LA.KZ()))
                {

                    if (attr.InnerText.Contains(LA.Kz()))
                    {

                        if (!attr.InnerText.Contains(LA.kA()))
                        {
                            if (toNew) attr.InnerText += LA.ka();
                        }
                        else
                        {
                            containsNewProviderWithoutCreatableDatabase = true;
                        }
                        containsOldProvider = true;
                    }

                }
            }

            return containsOldProvider && !containsNewProviderWithoutCreatableDatabase;
        }

        private ConfigurationTransformerResult PasswordConvert(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, bool toNew)
        {
            ConfigurationTransformerResult result = new ConfigurationTransformerResult();

            // Below major 105 the provider check is skipped and passwords are always scanned; from
            // 105 on, a failed check returns an empty result, and a passed check marks the result
            // as changed before any password is looked at, so the dry run then asks for a backup
            // even if no password converts.
            if (VersionUtil.GetXsdVersionNumberMajor(BralemexSchema.GetXmlVersion(databaseToTransform.XmlModel)) >= 105)
            {
                if (!HasDbProviderWithoutCreatableDatabase(databaseToTransform, toNew)) return result;
                result.HasChanges = true;
            }

            int counter = 0;
            // loop over all passwords
            foreach (IXmlElement pwd in databaseToTransform.XmlModel.XMLDocument.DocumentElement.EvaluateXPath(
                                                        string.Format(LA.kB(),
                                                        BralemexSchemaConstants.ATTRIBUTE_PWD
                                                        )))
            {
                string oldPassword = pwd.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD);
                if (!string.IsNullOrEmpty(oldPassword))
                {
                    try
                    {

                        // The crypto environment is looked up per element and attribute; a null
                        // return and any thrown exception are both reported with the same warning
                        // carrying the node name and its XML.
                        var newpw = new CFacade().OldP2NewP(oldPassword, databaseToTransform.BralemexSchema.GetCryptoEnvironment(pwd, BralemexSchemaConstants.ATTRIBUTE_PWD));

                        if (newpw != null)
                        {
                            // In the dry run the attribute is not written, but HasChanges and the
                            // counter still move so GetNeededBackup can see the outcome.
                            if (toNew) pwd.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD, newpw);

                            result.HasChanges = true;

                            counter++;
                        }
                        else
                        {
                            result.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Warning, string.Format(
                            GlobalisationHelper.LocaliseString(LA.kb()), databaseToTransform.BralemexSchema.GenerateNodeName(databaseToTransform, pwd, Ixvetia.Globalisation.Settings.GlobalisationSettings.Instance.Language, configuration.ProjectLanguage, true), pwd.GetXmlString())
                            ));
                        }
                    }
                    catch (Exception)
                    {
                        result.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Warning, string.Format(
                            GlobalisationHelper.LocaliseString(LA.kb()), databaseToTransform.BralemexSchema.GenerateNodeName(databaseToTransform, pwd, Ixvetia.Globalisation.Settings.GlobalisationSettings.Instance.Language, configuration.ProjectLanguage, true), pwd.GetXmlString())
                        ));
                    }
                }
            }

            if (counter > 0)
            {
                result.Messages.Add(
                        new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Info, string.Format(
                                    GlobalisationHelper.LocaliseString(LA.kC()), counter)
                                    )
                    );
            }

            return result;
        }

        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            return PasswordConvert(configuration, databaseToTransform, true);
        }

        /// <summary>
        /// Calls PasswordConvert with toNew false, so any warnings from that pass are dropped and
        /// only HasChanges is used.
        /// </summary>
        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            if (PasswordConvert(configuration, databaseToTransform, false).HasChanges)
                return new List<ConfigurationTransformerNeededBackupResult>() {
                    new ConfigurationTransformerNeededBackupResult(databaseToTransform, LA.kc())
                };

            return new List<ConfigurationTransformerNeededBackupResult>();
        }
    }
}
