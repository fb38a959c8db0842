/*
 * Builds the list of key-reference targets that an attribute node may point to, and chooses which
 * entry is selected. The public SetKeyReferences either runs once for the node's own project or,
 * for a common-ground project, maps the node's elements into each opened project and runs the
 * private overload per project on one shared list. The private overload passes a callback to the
 * project's XmlModel.GetReferencesDoAction, which builds a display entry for each target, routes
 * it through the active layer filter and selects it when its reference id matches the node's
 * value. Afterwards the common-ground path prunes entries by how many projects they cover and
 * settles the selection. DefaultValue change notification is raised last.
 */
using Caliburn.Micro;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.Models;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.XmlCommonGround;
using Ixvetia.XmlModel.XmlCommonGround.Helper;
using Ixvetia.XmlModel.XmlModel.Model;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    public class AttributeNodeKeyReferenceService
    {
        /// <summary>
        /// Sole source of state: elements, value, filter settings and project are read from it, and
        /// every selection is written back through its SetSelectedAllowedKey.
        /// </summary>
        private AttributeNodeViewModel AttributeNodeViewModel { get; set; }
        /// <summary>
        /// Yields null when the selection-attributes service is null.
        /// </summary>
        private CommonGroundProjectConfiguration CommonGroundProjectConfiguration => AttributeNodeViewModel.XmlTreeViewSelectionElementAttributesService?.XmlTreeViewModel.CommonSharedProjectConfigurationContainer.CommonGroundProjectConfiguration;
        /// <summary>
        /// Null whenever CommonGroundProjectConfiguration is null.
        /// </summary>
        private List<IProjectConfiguration> OpenedProjects => CommonGroundProjectConfiguration?.XmlCommonGroundService.OpenedProjects;

        public AttributeNodeKeyReferenceService(AttributeNodeViewModel attributeNodeViewModel)
        {
            AttributeNodeViewModel = attributeNodeViewModel;
        }

        /// <summary>
        /// Keeps at most one "multiple values" entry, inserted at index 0 under the current
        /// project's id with no target, so calling this once per reference does not add duplicates.
        /// </summary>
        private void SetMultipleValuesStringAsKeyReference(ObservableCollection<MultiProjectNamedReferencedKeyRefTarget> allowedKeys, IProjectConfiguration projectConfig)
        {
            // Add the @Multiple Values@ to the option of the allowed keys list.
            if (!allowedKeys.Any(a => string.Equals(a.Name, ResourceNodeViewModel.MultipleValuesString)))
            {
                allowedKeys.Insert(0, new MultiProjectNamedReferencedKeyRefTarget(projectConfig.WOProjectID, ResourceNodeViewModel.MultipleValuesString, null));
            }

            // Looks the entry up by name, so an entry inserted by an earlier call is selected
            // rather than a new one.
            var multipleValuesAllowedKey = allowedKeys.FirstOrDefault(a => string.Equals(a.Name, ResourceNodeViewModel.MultipleValuesString));
            
            AttributeNodeViewModel.SetSelectedAllowedKey(multipleValuesAllowedKey);
        }

        /// <summary>
        /// Set key references of the attribute and add them to the allowed keys collection.
        /// </summary>
        /// <param name="allowedKeys">
        /// The key collection the keyref targets should be added to.
        /// </param>
        private void SetKeyReferences(ObservableCollection<MultiProjectNamedReferencedKeyRefTarget> allowedKeys, IProjectConfiguration projectConfig, List<IXmlElement> elements)
        {
            // A null project or element list leaves allowedKeys untouched.
            if (projectConfig == null || elements == null)
                return;

            // Set once any target carries a non-empty extcallid, which enables the suffix cleanup
            // after all references are processed.
            var useExtCallId = false;
            
            // Get all references and show them
            projectConfig.XmlModel.GetReferencesDoAction(
                elements
                    .Select(e => new Tuple<IXmlElement, AttributeNodeBase>(e, AttributeNodeViewModel.Attribute))
                    .ToList(),
                (targetSchemaAttribute, keyRefTarget) =>
                {
                    // Placeholder text used for both column and value when no schema attribute was
                    // found; a null target attribute leaves the name part empty.
                    string columnStr = "SCHEMAATTRIBUTE_FOR_ATTRIBUTE_" + keyRefTarget.TargetAttribute?.Name + "_NOT_FOUND";
                    string value = "SCHEMAATTRIBUTE_FOR_ATTRIBUTE_" + keyRefTarget.TargetAttribute?.Name + "_NOT_FOUND";
                    if (targetSchemaAttribute != null)
                    {
                        // Column text comes from the target element's grandparent and value text
                        // from the target element itself, each built for the UI language and the
                        // project language.
                        columnStr = projectConfig.BralemexSchema.GenerateKeyName(projectConfig, keyRefTarget.TargetElement.GrandParent, GlobalisationSettings.Instance.Language, AttributeNodeViewModel.ConfigurationProfile.ProjectLanguage);
                        value = projectConfig.BralemexSchema.GenerateKeyName(projectConfig, keyRefTarget.TargetElement, GlobalisationSettings.Instance.Language, AttributeNodeViewModel.ConfigurationProfile.ProjectLanguage);

                        // Column text is appended unless it is empty or the grandparent is named
                        // INTERNAL, so value "A" with column "B" shows as "A - B".
                        if (!string.IsNullOrEmpty(columnStr) && keyRefTarget.TargetElement.GrandParent.Name != "INTERNAL")
                        {
                            value += " - " + columnStr;
                        }
                    }
                    var targetsInProjects = new MultiProjectNamedReferencedKeyRefTarget(
                        projectConfig.WOProjectID,
                        value,
                        keyRefTarget
                    );

                    // Without a layer filter every target is added here directly; filtered cases
                    // let the connection service decide whether to add it.
                    if (AttributeNodeViewModel.LayerFilterType == AttributeConnectionFilterType.None)
                    {
                        if (keyRefTarget.TargetElement.Attributes.Any(a => a.Name.Equals("extcallid")))
                        {
                            string extCallIdValue = "";
                            // The same entry is added once per extcallid attribute, and its suffix
                            // holds the last non-empty value seen, so a value of 7 gives " (7)".
                            foreach (var att in keyRefTarget.TargetElement.Attributes.Where(a => a.Name.Equals("extcallid")))
                            {
                                extCallIdValue = att.Value;

                                // Attach $ExtCallId if there is one
                                if(!string.IsNullOrEmpty(extCallIdValue))
                                {
                                    targetsInProjects.NameAddition = " (" + extCallIdValue + ")";
                                    
                                    useExtCallId = true;
                                }

                                allowedKeys.Add(targetsInProjects);
                            }
                        }
                        else
                        {
                            allowedKeys.Add(targetsInProjects);
                        }
                    }
                    else if (AttributeNodeViewModel.AttributeNodeConnectionService.IsFieldsFilterType(AttributeNodeViewModel.LayerFilterType))
                    {
                        // Field filter types hand the entry to the connection service, which owns
                        // the add decision.
                        AttributeNodeViewModel.AttributeNodeConnectionService.SetFieldFilter(targetsInProjects, allowedKeys);
                    }
                    else if (AttributeNodeViewModel.AttributeNodeConnectionService.IsLayerOrTableFilterType(AttributeNodeViewModel.LayerFilterType))
                    {
                        // Layer or table filters also receive the source elements and the feature
                        // and map-service flags.
                        AttributeNodeViewModel.AttributeNodeConnectionService.SetLayerFilter(elements, AttributeNodeViewModel.LayerFilterType, AttributeNodeViewModel.IsFeatureFilter, AttributeNodeViewModel.IsMapServiceFilter, targetsInProjects, allowedKeys);
                    }
                    else
                    {
                        // Any other filter type throws from inside the callback, ending the whole
                        // reference walk.
                        throw new GuiException(string.Format("AttributeLayerFilterType not implemented yet: {0}", AttributeNodeViewModel.LayerFilterType));
                    }

                    // When the node's value is the multiple-values marker, ClickedValue decides:
                    // empty or itself the marker selects the marker entry, otherwise only the
                    // target whose reference id equals it is selected and marked default.
                    if (ResourceNodeViewModel.IsMultipleValueString(AttributeNodeViewModel.Value))
                    {
                        if (!string.IsNullOrEmpty(AttributeNodeViewModel.ClickedValue)
                            && ResourceNodeViewModel.IsMultipleValueString(AttributeNodeViewModel.ClickedValue))
                        {
                            SetMultipleValuesStringAsKeyReference(allowedKeys, projectConfig);
                        }
                        else if (!string.IsNullOrEmpty(AttributeNodeViewModel.ClickedValue))
                        {
                            if (targetsInProjects.GetRefId(projectConfig.WOProjectID).Equals(AttributeNodeViewModel.ClickedValue))
                            {
                                AttributeNodeViewModel.SetSelectedAllowedKey(targetsInProjects);

                                AttributeNodeViewModel.SetIsDefault(AttributeNodeViewModel.ClickedValue);
                            }
                        }
                        else
                        {
                            SetMultipleValuesStringAsKeyReference(allowedKeys, projectConfig);
                        }
                    }
                    else
                    {
                        // Runs for every target, so when several match the value the last one
                        // processed stays selected.
                        if (targetsInProjects.GetRefId(projectConfig.WOProjectID).Equals(AttributeNodeViewModel.Value))
                        {
                            AttributeNodeViewModel.SetSelectedAllowedKey(targetsInProjects);

                            AttributeNodeViewModel.SetIsDefault(AttributeNodeViewModel.Value);
                        }
                    }
                });

            // Drops the extcallid suffix from any entry whose OrigName occurs only once, keeping
            // it where it is needed to tell entries apart: two "Pump" entries keep " (7)" and "
            // (9)", a single "Valve (3)" becomes "Valve". The pairwise scan is quadratic in the
            // list size.
            if(useExtCallId)
            {
                //Remove empty extcallids
                for (int i = 0; i < allowedKeys.Count; i++)
                {
                    var current = allowedKeys[i];
                    bool found = false;
                    for (int ii = 0; ii < allowedKeys.Count; ii++)
                    {
                        if (ii != i)
                        {
                            var second = allowedKeys[ii];
                            if(current.OrigName.Equals(second.OrigName))
                            {
                                found = true;
                                break;
                            }
                        }
                    }
                    if(!found)
                    {
                        current.NameAddition = "";
                    }
                }
            }

        }

        /// <summary>
        /// Set key references of the attribute and add them to the allowed keys collection.
        /// </summary>
        /// <param name="allowedKeys">
        /// The key collection the keyref targets should be added to.
        /// </param>
        public void SetKeyReferences(ObservableCollection<MultiProjectNamedReferencedKeyRefTarget> allowedKeys)
        {
            // Common-ground branch: one shared list is filled across all opened projects, then
            // pruned and reselected.
            if(AttributeNodeViewModel.IsCommonGroundProject)
            {
                // May be null when the common-ground configuration is null.
                var elementConnectionStore = CommonGroundProjectConfiguration?.XmlCommonGroundService.XmlSynchronisationService.ElementConnectionStore;

                foreach (var projectConfig in OpenedProjects)
                {
                    var origElements = AttributeNodeViewModel.Elements;
                    var connectedElements = new List<IXmlElement>();
                    foreach(var origElement in origElements)
                    {
                        // Elements with no counterpart in this project are skipped, so a project
                        // can receive fewer elements than the node holds.
                        var xmlElement = ConnectedXmlElementHelper.GetProjectElementFromCommonGroundElement(origElement, elementConnectionStore, projectConfig);

                        if(xmlElement != null)
                        {
                            connectedElements.Add(xmlElement);
                        }
                    }
                    // The same allowedKeys collection is passed for every project, so entries from
                    // earlier projects are visible to later ones.
                    SetKeyReferences(allowedKeys, projectConfig, connectedElements);
                }

                // Remove multiple values and all references that don't exist in other project configs
                allowedKeys.Where(a => a.TargetAttributes.Count != OpenedProjects.Count)
                    .Where(a => !string.Equals(a.Name, BralemexSchemaConstants.MultipleValuesString)).ToList().ForEach(a => allowedKeys.Remove(a));

                // Set selected allowed key as selected in the list aswell. Prefere @Multiple Values@ over
                // the old selected key because we don't know which project the old one was from.
                foreach (var allowedKey in allowedKeys)
                {
                    // Matches by name because the selected object may not be the instance left in
                    // the list after pruning; with several equal names the last one wins.
                    if (string.Equals(allowedKey?.Name, AttributeNodeViewModel?.SelectedAllowedKey?.Name))
                    {
                        AttributeNodeViewModel.SetSelectedAllowedKey(allowedKey);
                    }
                }

                // In the case that all attributes have the same value set the common keyref and remove
                // @Multiple Values@ from the list.
                var commonKeyRef = allowedKeys.FirstOrDefault(
                    k => k.TargetsInProjects.Count(
                        t => t.Value.IsSelectedKeyRefTarget(AttributeNodeViewModel.AttributeName)
                    ) == OpenedProjects.Count
                );

                // A key reported as selected in as many projects as are open means all projects
                // agree, so the multiple-values entry is removed and that key is selected.
                if (commonKeyRef != null)
                {
                    allowedKeys.Remove(allowedKeys.FirstOrDefault(k => string.Equals(k.Name, ResourceNodeViewModel.MultipleValuesString)));
                    AttributeNodeViewModel.SetSelectedAllowedKey(commonKeyRef);
                }
            }
            else
            {
                // Single-project case uses the node's own configuration and elements unchanged.
                SetKeyReferences(allowedKeys, AttributeNodeViewModel.ProjectConfiguration, AttributeNodeViewModel.Elements);
            }
            
            // Raised once after either branch so bindings to DefaultValue reflect the selection
            // and default calls made above.
            AttributeNodeViewModel.NotifyOfPropertyChange(() => AttributeNodeViewModel.DefaultValue);
        }
    }
}
