/*
 * Removes every edit tool action whose name attribute equals the 'assign' constant from WO project
 * configurations when they are opened. GetNeededBackup and TransformToNew apply the same gate, a
 * WO project and the ON_OPEN trigger. GetNeededBackup stops at the first match to decide whether a
 * backup entry is needed. TransformToNew removes all matches and reports one localised info
 * message.
 */
using System.Collections.Generic;
using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.XmlModel.Transformer;

namespace Ixvetia.XmlModel.ConfigurationTransformer._109
{
    /// <summary>
    /// Deleted the edit action 'assign' as it's no longer allowed.
    /// </summary>
    public class ConfigurationTransformerDeleteEditActionAssign : IConfigurationTransformer
    {
        /// <summary>
        /// Stops at the first match, which is enough for the backup check.
        /// </summary>
        private IXmlElement getActionAssignElement(IProjectConfiguration projectConfiguration)
        {
            foreach (IXmlElement node in projectConfiguration.XmlModel.XMLDocument.EvaluateXPath(Ixvetia.XmlModel.Resources.EDIT_TOOL_ACTIONS_XPATH))
            {
                // HasAttribute is tested first so GetAttributeNode is only called when the
                // attribute exists.
                if (node.HasAttribute(Ixvetia.XmlModel.Resources.ATTRIBUTE_NAME) && node.GetAttributeNode(Ixvetia.XmlModel.Resources.ATTRIBUTE_NAME).Value == Ixvetia.XmlModel.Resources.EDIT_TOOL_ACTIONS_ASSIGN)
                {
                    return node;
                }
            }
            return null;
        }

        /// <summary>
        /// Same test as above, but collects every match so all of them can be removed.
        /// </summary>
        private List<IXmlElement> getActionAssignElements(IProjectConfiguration projectConfiguration)
        {
            List<IXmlElement> returnList = new List<IXmlElement>();
            foreach (IXmlElement node in projectConfiguration.XmlModel.XMLDocument.EvaluateXPath(Ixvetia.XmlModel.Resources.EDIT_TOOL_ACTIONS_XPATH))
            {
                if (node.HasAttribute(Ixvetia.XmlModel.Resources.ATTRIBUTE_NAME) && node.GetAttributeNode(Ixvetia.XmlModel.Resources.ATTRIBUTE_NAME).Value == Ixvetia.XmlModel.Resources.EDIT_TOOL_ACTIONS_ASSIGN)
                {
                    returnList.Add(node);
                }
            }
            return returnList;
        }
        public List<ConfigurationTransformerNeededBackupResult> GetNeededBackup(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            List<ConfigurationTransformerNeededBackupResult> list = new List<ConfigurationTransformerNeededBackupResult>();
            // Other project types or triggers return an empty list, so no backup is requested.
            if (databaseToTransform.ProjectconfigurationType != ProjectconfigurationType.WOProject || trigger != TransformTrigger.ON_OPEN)
            {
                return list;
            }
            if (getActionAssignElement(databaseToTransform) != null)
            {
                list.Add(new ConfigurationTransformerNeededBackupResult(databaseToTransform, Ixvetia.XmlModel.Resources.CONFIGURATION_TRANSFORM_BACKUP_MESSAGE_DELETE_EDIT_ACTION_ASSIGN));
                return list;
            }


            return list;
        }

        public ConfigurationTransformerResult TransformToNew(ConfigurationProfile configuration, IProjectConfiguration databaseToTransform, TransformTrigger trigger)
        {
            ConfigurationTransformerResult result = new ConfigurationTransformerResult();
            if (databaseToTransform.ProjectconfigurationType != ProjectconfigurationType.WOProject || trigger != TransformTrigger.ON_OPEN)
            {
                return result;
            }
            List<IXmlElement> toDelete = getActionAssignElements(databaseToTransform);

            var isChanged = false;
	        // An empty list leaves isChanged false, so the result reports no changes and no
	        // message.
	        if (toDelete != null && toDelete.Count > 0)
	        {
                foreach (var objangle in toDelete)
                {
                    isChanged = true;
                    // remove the elemnents
                    objangle.RemoveFromParent(true);
                }
            }

            // notify the user of the change
            if (isChanged)
            {
                // The first two characters of the configuration language are used as the language
                // code, for example "de-CH" becomes "de".
                string language = configuration.Language.Substring(0, 2);
                string message = Ixvetia.Globalisation.Helper.GlobalisationHelper.LocaliseString(Ixvetia.XmlModel.Resources.CONFIGURATION_TRANSFORM_MESSAGE_DELETE_EDIT_ACTION_ASSIGN, language);
                result.HasChanges = true;
                result.Messages.Add(new ConfigurationTransformerMessage(ConfigurationTransformerMessageType.Info, message));
            }                 

            return result;
        }
    }
}
