/*
 * Compares the version written in an application or unknown-type configuration with the schema
 * version number, warns or informs when they differ, and then stamps the schema version into the
 * document. Other configuration types are returned untouched, and no backup is requested.
 */
using System.Collections.Generic;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.Version;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Transformer;

using LA = Payloads.PayloadDecoder;


namespace ConfigurationUpgrades
{
    class VersionChecker : IConfigurationTransformer
    {

        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            return new List<ConfigurationTransformerNeededBackupResult>();
        }

        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            ConfigurationTransformerResult result = new ConfigurationTransformerResult();

            if (databaseToTransform.ProjectconfigurationType == ProjectconfigurationType.ApplicationConfiguration || databaseToTransform.ProjectconfigurationType == ProjectconfigurationType.Unknown)
            {

                string xsdVersion = databaseToTransform.XsdVersionNumber;
                string xmlVersion = BralemexSchema.GetXmlVersion(databaseToTransform.XmlModel);

                // The xsd-named parts are parsed from the document's version and the xml-named
                // parts from the schema version, as the names stand.
                int xsdMaj = VersionUtil.GetXsdVersionNumberMajor(xmlVersion);
                int xsdMin = VersionUtil.GetXsdVersionNumberMinor(xmlVersion);
                int xsdRev = VersionUtil.GetXsdVersionNumberRevision(xmlVersion);

                int xmlMaj = VersionUtil.GetXsdVersionNumberMajor(xsdVersion);
                int xmlMin = VersionUtil.GetXsdVersionNumberMinor(xsdVersion);
                int xmlRev = VersionUtil.GetXsdVersionNumberRevision(xsdVersion);

                // Versions are compared by major, then minor, then revision; this branch runs when
                // the schema version is higher, e.g. document 105.1.0 against schema 106.0.0.
                if (xmlMaj > xsdMaj || (xmlMaj == xsdMaj && xmlMin > xsdMin) || (xmlMaj == xsdMaj && xmlMin == xsdMin && xmlRev > xsdRev))
                {
                    result.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Warning, string.Format(
                            GlobalisationHelper.LocaliseString(LA.KW(), null), databaseToTransform.WOProjectID, BralemexSchema.GetXmlVersion(databaseToTransform.XmlModel), databaseToTransform.XsdVersionNumber)
                    ));

                    result.HasChanges = true;
                }
                else if (xmlMaj < xsdMaj || (xmlMaj == xsdMaj && xmlMin < xsdMin) || (xmlMaj == xsdMaj && xmlMin == xsdMin && xmlRev < xsdRev))
                {

                    // Reached when the document version is higher, e.g. document 107.0.0 against
                    // schema 106.2.5; it is a warning only when the document version string equals
                    // LA.B(), otherwise info.
                    result.Messages.Add(new ConfigurationTransformerMessage((xmlVersion == LA.B() ? ConfigurationTransformerMessageType.Warning : ConfigurationTransformerMessageType.Info), string.Format(
                            GlobalisationHelper.LocaliseString(LA.Kw(), null), databaseToTransform.WOProjectID, BralemexSchema.GetXmlVersion(databaseToTransform.XmlModel), databaseToTransform.XsdVersionNumber)
                    ));

                    result.HasChanges = true;
                }

                // Runs even when both versions are equal, in which case nothing is reported and
                // HasChanges stays false.
                BralemexSchema.SetXmlVersion(databaseToTransform.XmlModel, xsdVersion);

            }

            return result;
        }

    }
}
