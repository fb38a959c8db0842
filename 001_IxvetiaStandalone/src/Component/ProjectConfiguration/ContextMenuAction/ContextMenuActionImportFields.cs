/*
 * For a search fields, input field list or result fields element, adds an item that brings the
 * element's child fields in line with the fields of the matching layer on a live map connection.
 * The item is enabled only when at most one item is selected, the element or a parent is
 * connected, and an error-free connection for the element's map id holds a layer whose identifier
 * matches, ignoring case. Running it first adds each layer field missing from the XML. It then
 * deletes children whose selfield names no layer field and refreshes and validates if anything
 * changed. Finally it reports the count of added plus deleted fields.
 */
using System.Collections.Generic;
using Ixvetia.Shared.Command;
using Ixvetia.Shared.ContextMenu;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.ArcGisApi.Model.Additional;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Component.Project.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction.Services;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.Globalisation;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Globalisation.Helper;
using System.Linq;
using Ixvetia.Standalone.Shared.Event;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.ContextMenuAction
{
	public class ContextMenuActionImportFields : IContextMenuAction
	{
		public void AddToContextMenuListIfNecessary(
			XmlTreeViewService service, XmlTreeModelElement element, List<XmlTreeModelElement> allSelectedItems, 
			EsriConnectorProjectConnectionManager esriConnectorProjectConnectionManager, 
			IList<ContextMenuElement> contextItems)
		{
			// Imports any undefined fields in search fields, input field list and result fields
			// Delete import fields in in search fields | input fields list but not in the map layer
			if (element != null)
			{
				// No item is added for any other element kind.
				if (BralemexSchemaElementService.IsSearchFields(element.Element) ||
				    BralemexSchemaElementService.IsInputFieldList(element.Element) ||
				    BralemexSchemaElementService.IsResultFields(element.Element))
				{
					// Both ids are read once when the menu is built and captured by the enabled
					// check and the action.
					string projectServiceId = element.MapIdFromThisOrParent;
					string layerIdentifier = element.LayerIdentifierFromThisOrParent;

					contextItems.Add(null);
					var contextAction = new ContextMenuElement()
					{
						Text = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_IMPORT_FIELDS"),
						Parameter = null,
						ToolTip = GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_IMPORT_FIELDS"),
						Command = new DelegatedCommand(
							t => allSelectedItems.Count <= 1 && element.IsServiceOrLayerOrFromParentConnected &&
							     esriConnectorProjectConnectionManager.EsriConnectionsThreadSafeCopy.Any(ec =>
							       !ec.HasError && string.Equals(ec.ProjectServiceID, projectServiceId) &&
							       ec.Map.Layers.Any(l => string.Equals(l.LayerIdentifier?.ToLower(), layerIdentifier?.ToLower()))),
							async o =>
							{
								// The action looks the connection up again, taking the first
								// error-free one with the project service id.
								var connectionList = esriConnectorProjectConnectionManager.EsriConnectionsThreadSafeCopy;
								var esriConnection = connectionList.FirstOrDefault(ec => 
									!ec.HasError && string.Equals(ec.ProjectServiceID, projectServiceId));
								if (esriConnection != null)
								{
									// Both identifiers are lower-cased before comparing, so
									// "Roads" matches "roads", and two null identifiers match each
									// other.
									var layer = esriConnection.Map.Layers.FirstOrDefault(layer =>
										string.Equals(layer.LayerIdentifier?.ToLower(), layerIdentifier?.ToLower()));
									if (layer != null)
									{
										int fieldsImportedOrDeleted = 0;
										var tempList = new List<LayerField>();
										// A layer that is not an IFieldLayer skips both passes,
										// leaving the count at 0, and the info message still
										// appears.
										var fieldLayer = layer as IFieldLayer;
										if (fieldLayer != null)
										{
											// Object id fields are always kept and shape fields
											// are dropped, except for result fields, which keep
											// every field. For example, a layer with OBJECTID,
											// SHAPE and NAME gives OBJECTID and NAME to search
											// fields, and all three to result fields.
											fieldLayer.Fields.Where(f => f.IsObjectIdField || !f.IsAnyShapeField || BralemexSchemaElementService.IsResultFields(element.Element))
											.ToList().ForEach(field => tempList.Add(field));

											foreach (var field in tempList)
											{
												// A field is counted only when AddFieldIfNotExisting
												// reports that it added something.
												if (new BralemexSchemaFieldService().AddFieldIfNotExisting(element.ProjectConfig.XmlModel, element.ConfigurationProfile.ProjectLanguage, element.Element, field.Name, field.Alias))
												{
													fieldsImportedOrDeleted++;
												}
											}

											// This walks the XML children, not the tree-model
											// children; it maps each child to its tree node
											// further down.
											foreach (var subField in element.Element.Children)
											{
												bool found = false;
												// A child without a selfield attribute counts as
												// found and is never deleted.
												var fieldName = subField.GetAttribute("selfield", true);
												if (!string.IsNullOrEmpty(fieldName))
												{
													foreach(var field in tempList)
													{
														// Field names are compared exactly, including case,
														// unlike the layer identifier above.
														if(fieldName == field.Name)
														{
															found = true;
															break;
														}
													}
												}
												else
												{
													found = true;
												}

												if (!found)
												{
													XmlTreeModelElement foundElToDelete = null;
													// The tree node to delete is the first child whose
													// element's outer XML equals this XML child.
													foreach (var el in element.Children)
													{
														if (el.Element.IsOutherXmlEquals(subField))
														{
															foundElToDelete = el;
															break;
														}
													}

													List<XmlTreeModelElement> selectedItems = new List<XmlTreeModelElement>();
													selectedItems.Add(foundElToDelete);

													// DeleteElements takes a set of tree nodes, so the
													// single match is wrapped into a one-item set.
													await new DeleteService().DeleteElements(
														service,
														service.EventAggregator, 
														element.ProjectConfig, selectedItems.ToHashSet(),
														true, true);
													fieldsImportedOrDeleted++;
												}
											}
										}

										// The element is refreshed, validated and announced only
										// when at least one field was added or deleted.
										if (fieldsImportedOrDeleted > 0)
										{
											// Ensure everything is up to date
											await element.RefreshElementAndValidateDocumentAsync(true, true, true, true);

											DispatcherHelper.PublishOnUiThreadSupportTesting(element.EventAggregator,
												new Events.Event(EventType.MainProjectTreeViewChanged, element.ProjectConfig));
										}

										// The localized message takes the count as its format
										// argument, so it shows 0 when nothing changed.
										element.NotificationService.ShowNotificationByMessage(NotificationType.Info, 
											string.Format(GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CONTEXTMENU_IMPORT_FIELDS_SUCCESS"), fieldsImportedOrDeleted));
									}
									else
									{
										element.NotificationService.ShowNotificationByMessage(NotificationType.Error,
											"No layer for this layer identifier. This should never happen");
									}
								}
								else
								{
									element.NotificationService.ShowNotificationByMessage(NotificationType.Error,
										"No connection to map. This should never happen");
								}

								return 0;
							})
					};
					contextItems.Add(contextAction);
				}
			}
		}
	}
}
