/*
 * When an application configuration or WO project is opened, deletes XML comments that contain a
 * marker constant and reports one info message per removed comment. It never asks for a backup.
 * Other triggers and other configuration types leave the document untouched.
 */
using System.Collections.Generic;
using System.Xml;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Transformer;
using Ixvetia.XmlModel.XmlModel;

namespace ConfigurationUpgrades
{
    internal class RemoveMarkerCommentsTransformer : IConfigurationTransformer
    {
        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            return new List<ConfigurationTransformerNeededBackupResult>();
        }

        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            ConfigurationTransformerResult configurationTransformerResult = new ConfigurationTransformerResult();
            if (trigger != TransformTrigger.ON_OPEN)
            {
                return configurationTransformerResult;
            }


            if (databaseToTransform.ProjectconfigurationType == ProjectconfigurationType.ApplicationConfiguration
                || databaseToTransform.ProjectconfigurationType == ProjectconfigurationType.WOProject)
            {
                // Works on the underlying System.Xml document. The XPath takes only comments whose
                // parent element is itself inside another element, so comments directly under the
                // root element are not matched.
                XmlNodeList xmlNodeList = (databaseToTransform.XmlModel.XMLDocument as Ixvetia.Shared.XmlAdapter.XmlDocument).InnerObject.SelectNodes("//*/*/comment()");
                for (int i = 0; i < xmlNodeList.Count; i++)
                {
                    if (xmlNodeList[i] is XmlComment comment)
                    {
                        // A comment with a null value is treated as not containing the marker.
                        if (comment.Value?.Contains(BralemexSchemaConstants.TRANSFORME_IS_POINT) ?? false)
                        {
                            configurationTransformerResult.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Info,
                                GlobalisationHelper.LocaliseString(
                                    LocalisationResources.LocalisationResources.ConfigurationTransformerRemoveDefaultFlagComment_info)));
                            // The message is added before each removal, so three marked comments
                            // give three identical info messages.
                            comment.ParentNode.RemoveChild(comment);
                            configurationTransformerResult.HasChanges = true;
                        }
                    }
                }
            }

            return configurationTransformerResult;
        }
    }
}
