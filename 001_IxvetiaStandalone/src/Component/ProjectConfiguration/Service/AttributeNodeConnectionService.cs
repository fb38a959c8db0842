/*
 * Configures one attribute node of the project configuration editor as a link to a GIS layer,
 * table, WFS feature type or field, and decides which reference keys it may offer.
 * SetAsLayerAttribute is the entry point. It resets the filter state on the AttributeNodeViewModel
 * and then takes one of two paths, chosen by the attribute's schema annotations. The field path
 * stores the parent layer, table and feature-type ids in private fields and fills the allowed
 * values from the connector. The selection path picks a layer filter type and a map-service id
 * shared by all elements. SetLayerFilter and SetFieldFilter each take one candidate key and use
 * that stored state to decide whether it goes into allowedKeys; keys whose connection cannot be
 * confirmed get a localised suffix. The event handlers rerun the setup, reinitialise the
 * attributes or normalise a server URL.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.Models;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Helper;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Model.SimpleType;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using IConnectorInformationDecorator = Ixvetia.XmlModel.Bralemex.Service.IConnectorInformationDecorator;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
  /// <summary>
  /// Reads the attribute, the project configuration and the profile through the
  /// AttributeNodeViewModel passed to the constructor, so every value below reflects that view
  /// model's current state.
  /// </summary>
  public class AttributeNodeConnectionService : GlobalisedScreen
  {
    /// <summary>
    /// Name of the parent layer element found by RefreshLayerIdAndName; it is passed to the
    /// connector together with the ids.
    /// </summary>
    private string _LayerElementName;
    /// <summary>
    /// Parent layer id. GetParentTableElementAndSetIdsIfTable replaces it with the technical name
    /// of an enclosing search table.
    /// </summary>
    private string _LayerId;
    /// <summary>
    /// Receives the original layer id when the element sits under a search table. SetWfsFeatureType
    /// then overwrites it with a feature-type name when one is found, so the feature type wins.
    /// </summary>
    private string _JdbcTableId;
    /// <summary>
    /// Map service shared by all selected elements, or null when they differ. While it is null,
    /// FilterByTablesOrLayers does not restrict keys by map service.
    /// </summary>
    private string _FilterMapServiceID;
    /// <summary>
    /// Copy of _LayerId made for reference-key attributes; SetFieldFilter compares candidate keys
    /// against it.
    /// </summary>
    private string _FilterLayerOrTableID;

    private AttributeNodeViewModel AttributeNodeViewModel { get; set; }
    private IProjectConfiguration ProjectConfiguration => AttributeNodeViewModel.ProjectConfiguration;

    private AttributeNodeBase Attribute
    {
      get => AttributeNodeViewModel.Attribute;
    }

    private global::Ixvetia.Shared.ConfigurationProfile ConfigurationProfile => AttributeNodeViewModel.ConfigurationProfile;

    /// <summary>
    /// Filled through the out parameter of the connector's IsLayerConnected calls and shown in
    /// ServiceOrLayerNotConnectedText.
    /// </summary>
    private string _LayerOrServiceErrorMessage = "";

    public AttributeNodeConnectionService(AttributeNodeViewModel attributeNodeViewModel)
    {
      AttributeNodeViewModel = attributeNodeViewModel;
    }

    /// <summary>
    /// Set only by SetAsLayerAttribute, which always sets it to false.
    /// </summary>
    public bool IsNotEnabledLayerNotConnected { get; private set; }

    /// <summary>
    /// Three states: null for geolocator fields, whose values come from XSDs rather than a
    /// connector, and true or false after a connector check.
    /// </summary>
    public bool? IsLayerConnected { get; set; }

    public bool IsLayerNotConnectedTextField { get; set; }

    public bool IsLayerFieldAttribute { get; set; }

    public bool IsLayerSearchFieldFromService { get; set; }

    /// <summary>
    /// Answers false unless the elements are search fields. Otherwise it asks the connector whether
    /// the selected allowed value has a field index; a missing decorator also yields false.
    /// </summary>
    public bool HasLayerFieldIndex
    {
      get
      {
        if (!IsLayerSearchFieldFromService)
        {
          return false;
        }

        return ProjectConfiguration?.ConnectorNamesDecorator?.HasFieldIndex(_LayerElementName, _LayerId, _JdbcTableId, AttributeNodeViewModel.SelectedAllowedValue) == true;
      }
    }

    /// <summary>
    /// Empty for non-search fields; when the connector decorator is missing, the null-conditional
    /// chain returns null instead.
    /// </summary>
    public string FieldErrorMessage
    {
      get
      {
        if (!IsLayerSearchFieldFromService)
        {
          return "";
        }

        return ProjectConfiguration?.ConnectorNamesDecorator?.GetFieldError(_LayerElementName, _LayerId, _JdbcTableId, AttributeNodeViewModel.SelectedAllowedValue);
      }
    }

    /// <summary>
    /// A space is put in front of a non-empty message. A message "m" is formatted in as " m", and
    /// an empty message adds nothing.
    /// </summary>
    public string ServiceOrLayerNotConnectedText => string.Format(GlobalisationHelper.LocaliseString("FOOTER_SERVICE_NOT_CONNECTED"), string.IsNullOrEmpty(_LayerOrServiceErrorMessage) ? "" : " " + _LayerOrServiceErrorMessage);

    /// <summary>
    /// Clears the map-service filter and the filter type before anything else, so nothing from a
    /// previous run survives. The field path is checked first and wins when both kinds of
    /// annotation apply. UpdateProperties runs in every case.
    /// </summary>
    public void SetAsLayerAttribute(bool isFeatureServiceOnly, bool isMapServiceOnly)
    {
      IsNotEnabledLayerNotConnected = false;
      _FilterMapServiceID = null;
      AttributeNodeViewModel.LayerFilterType = AttributeConnectionFilterType.None;
      AttributeNodeViewModel.IsFeatureFilter = isFeatureServiceOnly;
      AttributeNodeViewModel.IsMapServiceFilter = isMapServiceOnly;
      if (GetIsFieldAttribute())
      {
        SetAsLayerFieldAttribute();
      }
      else if (GetIsLayerTableSelectionAttribute())
      {
        SetAsLayerTableSelectionAttribute();
      }

      UpdateProperties();
    }

    /// <summary>
    /// The order matters: the layer lookup feeds the field check, the table lookup then overrides
    /// the ids, and the WFS feature type finally overrides _JdbcTableId. Reference-key restrictions
    /// lead to the reference setup; all other restrictions lead to the free-field setup.
    /// </summary>
    private void SetAsLayerFieldAttribute()
    {
      RefreshLayerIdAndName();
      RefreshIsLayerFieldAttribute();
      GetParentTableElementAndSetIdsIfTable();
      SetWfsFeatureType();

      if (Attribute?.Restriction is SchemaRestrictionReferenceKeys)
      {
        SetAsReferenceFieldAttribute();
      }
      else
      {
        SetAsFreeFieldAttribute();
      }
    }

    /// <summary>
    /// Each check overwrites the previous one, so when several annotations match, the last matching
    /// one wins. Table outranks all others.
    /// </summary>
    private void SetAsLayerTableSelectionAttribute()
    {
      if (ProjectConfiguration.BralemexSchema.IsAllLayersListBoxAttributeByAnnotation(Attribute))
      {
        AttributeNodeViewModel.LayerFilterType = AttributeConnectionFilterType.AllLayers;
      }

      if (ProjectConfiguration.BralemexSchema.IsLGroupLayersListBoxAttributeByAnnotation(Attribute))
      {
        AttributeNodeViewModel.LayerFilterType = AttributeConnectionFilterType.GroupLayers;
      }

      if (ProjectConfiguration.BralemexSchema.IsLayerListBoxAttributeByAnnotation(Attribute))
      {
        AttributeNodeViewModel.LayerFilterType = AttributeConnectionFilterType.Layers;
      }

      if (ProjectConfiguration.BralemexSchema.IsLayerWithoutAnnotationLayersListBoxAttributeByAnnotation(Attribute))
      {
        AttributeNodeViewModel.LayerFilterType = AttributeConnectionFilterType.LayersWithoutAnnotationLayers;
      }

      if (ProjectConfiguration.BralemexSchema.IsTableListBoxAttributeByAnnotation(Attribute))
      {
        AttributeNodeViewModel.LayerFilterType = AttributeConnectionFilterType.Table;
      }

      // Example: if all elements resolve to map service A, the filter is A. If one resolves to B,
      // the filter is cleared to null and keys from any service pass.
      _FilterMapServiceID = ProjectConfiguration.BralemexSchema.GetParentMapServiceId(AttributeNodeViewModel.Elements.FirstOrDefault());
      if (!AttributeNodeViewModel.Elements.All(e => string.Equals(ProjectConfiguration.BralemexSchema.GetParentMapServiceId(e), _FilterMapServiceID)))
      {
        _FilterMapServiceID = null;
      }
    }

    /// <summary>
    /// Three outcomes: geolocator fields from the schema, fields from a connected layer, or a plain
    /// text field when no layer is found or it is not connected.
    /// </summary>
    private void SetAsFreeFieldAttribute()
    {
      if (!string.IsNullOrEmpty(_LayerId) && new BralemexSchemaGisServicesService().IsGeolocatorService(_LayerElementName))
      {
        // get fields from geolocator-service xsds instead of connector
        IsLayerConnected = null;
        IsLayerFieldAttribute = false;
        // The field list comes from the fixed simple type geolocator_field_list in the XSD model.
        // The value is required only when the attribute's use is Required.
        var restriction = ProjectConfiguration.XsdModel.GetSimpleType("geolocator_field_list").Restriction as SchemaRestrictionString;
        AttributeNodeViewModel.SetRestrictionString(restriction, Attribute?.Use == AttributeUse.Required);
      }
      else if (!string.IsNullOrEmpty(_LayerId) && ProjectConfiguration?.ConnectorNamesDecorator?.IsLayerConnected(_LayerElementName, _LayerId, _JdbcTableId, out _LayerOrServiceErrorMessage) == true)
      {
        SetAsConnectedFieldAttribute();
      }
      else
      {
        SetAsNotConnectedFieldAttribute();
      }

      // Raised after every branch because the connection check may have changed the error message.
      NotifyOfPropertyChange(() => ServiceOrLayerNotConnectedText);
    }

    /// <summary>
    /// Falls back to a free string so the value can still be typed in while no field list can be
    /// loaded.
    /// </summary>
    private void SetAsNotConnectedFieldAttribute()
    {
      IsLayerConnected = false;
      IsLayerNotConnectedTextField = true;
      NotifyOfPropertyChange(() => IsLayerNotConnectedTextField);
      AttributeNodeViewModel.Type = AttributeType.String;
    }

    /// <summary>
    /// Uses the filterable string type, whose choices are the enumerations collected into the
    /// restriction below.
    /// </summary>
    private void SetAsConnectedFieldAttribute()
    {
      IsLayerConnected = true;
      IsLayerNotConnectedTextField = false;
      NotifyOfPropertyChange(() => IsLayerNotConnectedTextField);
      AttributeNodeViewModel.Type = AttributeType.StringFilter;

      var restriction = new SchemaRestrictionString();
      // Layer field lists come from the connector. The last argument tells it whether the first
      // element is a search-result field.
      if (ProjectConfiguration.BralemexSchema.IsLayerFieldListBoxAttributeByAnnotation(Attribute))
      {
        IConnectorInformationDecorator connectorNamesDecorator = ProjectConfiguration.ConnectorNamesDecorator;
        if (connectorNamesDecorator != null)
        {
          var fields = connectorNamesDecorator.GetFields(_LayerElementName, _LayerId, _JdbcTableId, new BralemexSchemaGisServicesService().IsSearchResultField(AttributeNodeViewModel.Elements.FirstOrDefault()?.Name));
          if (fields?.Count > 0)
          {
            foreach (var field in fields)
            {
              restriction.StringEnums.Add(field);
            }
          }
        }
      }
      else
      {
        // Reached for WFS feature-type lists. Names come from the connector for the parent map
        // service and the namespace referenced by the first element; without a map-service id the
        // restriction stays empty.
        var mapServiceId = ProjectConfiguration.BralemexSchema.GetParentMapServiceId(AttributeNodeViewModel.Elements.FirstOrDefault());
        if (!string.IsNullOrEmpty(mapServiceId))
        {
          List<string> workingNames = ProjectConfiguration?.ConnectorNamesDecorator?.GetWfsFeatureTypes(mapServiceId, new BralemexSchemaWfsService().GetWfsNamespaceUrlById(AttributeNodeViewModel.Elements.FirstOrDefault().OwnerDocument, AttributeNodeViewModel.Elements.FirstOrDefault().GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_NAMESPACE)));
          // Falls back to reading the WFS capabilities when the connector returns no names.
          if (workingNames == null || workingNames.Count <= 0)
          {
            var wfsMapServiceID = AttributeNodeViewModel.Elements.FirstOrDefault().GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE);
            var serviceInformationFromWfsService = new BralemexSchemaWfsService().GetWfsMapServiceUrlById(AttributeNodeViewModel.Elements.FirstOrDefault().OwnerDocument, wfsMapServiceID);
            // Expects exactly three entries: map URL, version and xlink version. With any other
            // count, workingNames keeps the empty or null connector result.
            if (serviceInformationFromWfsService?.Count == 3)
            {
              var configWfsMapUrl = serviceInformationFromWfsService[0];
              var configWfsMapVersion = serviceInformationFromWfsService[1];
              string configWfsXlinkWmsVersion = serviceInformationFromWfsService[2];
              // An empty third entry becomes null; a non-empty one is passed through DP before
              // use.
              configWfsXlinkWmsVersion = string.IsNullOrEmpty(configWfsXlinkWmsVersion) ? null : new global::Ixvetia.Shared.CFacade().DP(configWfsXlinkWmsVersion);
              workingNames = new BralemexSchemaWfsService().GetFeatureTypesFromCapabilities(configWfsMapUrl, configWfsMapVersion, configWfsXlinkWmsVersion);
            }
          }
          // When both sources yield nothing, the restriction is set with no choices.
          workingNames?.ForEach(f => restriction.StringEnums.Add(f));
        }
      }

      AttributeNodeViewModel.SetRestrictionString(restriction, Attribute?.Use == AttributeUse.Required);
      // True only when every element is a search-field element; this gates HasLayerFieldIndex and
      // FieldErrorMessage.
      IsLayerSearchFieldFromService = AttributeNodeViewModel.Elements.All(e => string.Equals(e.Name, BralemexSchemaConstants.ELEMENT_SEARCH_SEARCHFIELD));
      NotifyOfPropertyChange(() => IsLayerSearchFieldFromService);
    }

    /// <summary>
    /// First tries the connection with the table id, then with the layer alone. IsLayerConnected is
    /// only ever set to true here, so a failed check leaves its previous value in place.
    /// </summary>
    private void SetAsReferenceFieldAttribute()
    {
      _FilterLayerOrTableID = _LayerId;
      AttributeNodeViewModel.LayerFilterType = AttributeConnectionFilterType.Fields;
      if (!string.IsNullOrEmpty(_JdbcTableId) && ProjectConfiguration?.ConnectorNamesDecorator?.IsLayerConnected(_LayerElementName, _FilterLayerOrTableID, _JdbcTableId, out _LayerOrServiceErrorMessage) == true)
      {
        IsLayerConnected = true;
      }
      else if (!string.IsNullOrEmpty(_FilterLayerOrTableID) && ProjectConfiguration?.ConnectorNamesDecorator?.IsLayerConnected(_LayerElementName, _FilterLayerOrTableID, null, out _LayerOrServiceErrorMessage) == true)
      {
        IsLayerConnected = true;
      }
    }

    /// <summary>
    /// Only the first element is used. Item1 of the lookup is the layer id and Item2 the layer
    /// element whose name is kept.
    /// </summary>
    private void RefreshLayerIdAndName()
    {
      _LayerId = ProjectConfiguration.BralemexSchema.GetParentLayerId(AttributeNodeViewModel.Elements.FirstOrDefault(), true)?.Item1;
      _LayerElementName = ProjectConfiguration.BralemexSchema.GetParentLayerId(AttributeNodeViewModel.Elements.FirstOrDefault(), true)?.Item2?.Name;
    }

    /// <summary>
    /// A key is accepted when its parent layer is the table id or the filtered layer id. Because
    /// string.Equals(null, null) is true, a key without a parent layer also passes when
    /// _FilterLayerOrTableID is null.
    /// </summary>
    public void SetFieldFilter(MultiProjectNamedReferencedKeyRefTarget keyTarget, ObservableCollection<MultiProjectNamedReferencedKeyRefTarget> allowedKeys)
    {
      if (!string.IsNullOrEmpty(_JdbcTableId) && string.Equals(ProjectConfiguration.BralemexSchema.GetParentLayerId(keyTarget.TargetElement, true)?.Item1, _JdbcTableId))
      {
        allowedKeys.Add(keyTarget);
      }
      else if (string.Equals(ProjectConfiguration.BralemexSchema.GetParentLayerId(keyTarget.TargetElement, true)?.Item1, _FilterLayerOrTableID))
      {
        allowedKeys.Add(keyTarget);
      }
    }

    /// <summary>
    /// Applies rejections in order: feature/map mismatch, root-group identifier, foreign map
    /// service. Only then does FilterByTablesOrLayers decide how the key is added.
    /// </summary>
    public void SetLayerFilter(List<IXmlElement> elements, AttributeConnectionFilterType filterType, bool isFeatureFilter, bool isMapFilter, MultiProjectNamedReferencedKeyRefTarget keyTarget, ObservableCollection<MultiProjectNamedReferencedKeyRefTarget> allowedKeys)
    {
      var isTableMapping = new BralemexSchemaGisServicesService().IsTableMapping(keyTarget?.TargetElement);
      var isFeatureMapping = new BralemexSchemaGisServicesService().IsFeatureMapping(keyTarget?.TargetElement);

      // && binds tighter than ||. A feature-only filter rejects keys that are not feature
      // mappings, and a map-only filter rejects keys that are feature mappings.
      if (isFeatureFilter && !isFeatureMapping || isMapFilter && isFeatureMapping)
      {
        return; // do not mismatch filter of map and feature
      }

      // Null when the target has no layer identifier attribute;
      // IsLayerNotInRootGroupLayerIdentifier then rejects the key under a root group.
      var layerIdentifier = keyTarget?.TargetElement?.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER) == true ? keyTarget?.TargetElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_LAYER_IDENTIFIER) : null;
      var isMappingFiltered = false;
      // The Table filter drops keys that are not table mappings, and every other filter drops
      // table mappings. The later checks still run, but such a key is never added.
      if (IsTableFilterType(filterType))
      {
        if (!isTableMapping)
        {
          isMappingFiltered = true;
        }
      }
      else if (isTableMapping)
      {
        isMappingFiltered = true;
      }

      if (IsLayerNotInRootGroupLayerIdentifier(elements, filterType, layerIdentifier))
      {
        return;
      }

      if (IsLayerGroupOrGroupedLayerFromWrongService(elements, filterType, keyTarget))
      {
        return;
      }

      if (!isMappingFiltered)
      {
        FilterByTablesOrLayers(filterType, keyTarget, allowedKeys);
      }
    }

    /// <summary>
    /// A key from another map service than _FilterMapServiceID is still added, but with the
    /// no-connection marker.
    /// </summary>
    private void FilterByTablesOrLayers(AttributeConnectionFilterType filterType, MultiProjectNamedReferencedKeyRefTarget keyTarget, ObservableCollection<MultiProjectNamedReferencedKeyRefTarget> allowedKeys)
    {
      if (string.IsNullOrEmpty(_FilterMapServiceID) || string.Equals(keyTarget?.TargetElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE), _FilterMapServiceID))
      {
        var errorMessage = "";
        // With no common map service, the key is marked when none of the element names sees its
        // RefID as connected. The error message from this check is discarded.
        if (string.IsNullOrEmpty(_FilterMapServiceID) && !AttributeNodeViewModel.Elements.Select(e => e?.Name).Any(en => ProjectConfiguration?.ConnectorNamesDecorator?.IsLayerConnected(en, keyTarget.RefID, null, out errorMessage) == true))
        {
          AddDebugKeyTargets(keyTarget, allowedKeys);
        }
        else if (filterType == AttributeConnectionFilterType.GroupLayers)
        {
          // Same pattern for each filter type: true adds the key, null adds it with the marker,
          // and false drops it.
          var isLayerGroup = ProjectConfiguration?.ConnectorNamesDecorator?.IsLayerGroupLayer(ProjectConfiguration, keyTarget.RefID, true);
          if (isLayerGroup == true)
          {
            allowedKeys.Add(keyTarget);
          }
          else if (isLayerGroup == null)
          {
            AddDebugKeyTargets(keyTarget, allowedKeys);
          }
        }
        else if (filterType == AttributeConnectionFilterType.Table)
        {
          // Table and Layers both ask IsLayerNormalLayer with the same arguments; only
          // LayersWithoutAnnotationLayers passes true as a second argument.
          var isTable = ProjectConfiguration?.ConnectorNamesDecorator?.IsLayerNormalLayer(keyTarget.RefID);
          if (isTable == true)
          {
            allowedKeys.Add(keyTarget);
          }
          else if (isTable == null)
          {
            AddDebugKeyTargets(keyTarget, allowedKeys);
          }
        }
        else if (filterType == AttributeConnectionFilterType.Layers)
        {
          var isLayer = ProjectConfiguration?.ConnectorNamesDecorator?.IsLayerNormalLayer(keyTarget.RefID);
          if (isLayer == true)
          {
            allowedKeys.Add(keyTarget);
          }
          else if (isLayer == null)
          {
            AddDebugKeyTargets(keyTarget, allowedKeys);
          }
        }
        else if (filterType == AttributeConnectionFilterType.LayersWithoutAnnotationLayers)
        {
          var isLayer = ProjectConfiguration?.ConnectorNamesDecorator?.IsLayerNormalLayer(keyTarget.RefID, true);
          if (isLayer == true)
          {
            allowedKeys.Add(keyTarget);
          }
          else if (isLayer == null)
          {
            AddDebugKeyTargets(keyTarget, allowedKeys);
          }
        }
        else
        {
          // isLayerConnected is compared above to see if a layer is invalid or removed
          if (ProjectConfiguration?.ConnectorNamesDecorator?.IsLayerNormalLayer(keyTarget.RefID) == null)
          {
            // Covers AllLayers, None and Fields: the key is always added and is marked only when
            // the layer kind is unknown.
            keyTarget.NameAddition += $" {GlobalisationHelper.LocaliseString("XML_ATTRIBUTE_NO_CONNECTION_DEBUG")}";
          }
          allowedKeys.Add(keyTarget);
        }
      }
      else
      {
        AddDebugKeyTargets(keyTarget, allowedKeys);
      }    
    }

    /// <summary>
    /// Appends with +=, so marking the same key twice repeats the suffix.
    /// </summary>
    private static void AddDebugKeyTargets(MultiProjectNamedReferencedKeyRefTarget keyTarget, ObservableCollection<MultiProjectNamedReferencedKeyRefTarget> allowedKeys)
    {
      // append string to element name => is_debug
      keyTarget.NameAddition += $" {GlobalisationHelper.LocaliseString("XML_ATTRIBUTE_NO_CONNECTION_DEBUG")}";
      allowedKeys.Add(keyTarget);
    }

    /// <summary>
    /// AllLayers and Fields are never checked here. The result is true only when every element has
    /// a non-empty ancestor map service different from the key's. An empty element list also gives
    /// true, because All is true on an empty sequence.
    /// </summary>
    private bool IsLayerGroupOrGroupedLayerFromWrongService(List<IXmlElement> elements, AttributeConnectionFilterType filterType, MultiProjectNamedReferencedKeyRefTarget keyTarget)
    {
      if (filterType == AttributeConnectionFilterType.Layers ||
          filterType == AttributeConnectionFilterType.LayersWithoutAnnotationLayers ||
          IsTableFilterType(filterType) ||
          filterType == AttributeConnectionFilterType.None ||
          filterType == AttributeConnectionFilterType.GroupLayers)
      {
        var mapServiceOfMapping = keyTarget.TargetElement?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE);
        return elements.All(element =>
        {
          var mapService = element?.GetParentAttributeWithAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE);
          return !string.IsNullOrEmpty(mapService) && !string.Equals(mapService, mapServiceOfMapping);
        });
      }

      return false;
    }

    /// <summary>
    /// Applies to Layers, LayersWithoutAnnotationLayers and GroupLayers, and only when at most one
    /// element is selected.
    /// </summary>
    private bool IsLayerNotInRootGroupLayerIdentifier(List<IXmlElement> elements, AttributeConnectionFilterType filterType, string layerIdentifier)
    {
      // restrict InSpireLayers and InSpireTables to be under a layer group or group of groups
      if (filterType == AttributeConnectionFilterType.Layers ||
          filterType == AttributeConnectionFilterType.LayersWithoutAnnotationLayers ||
          filterType == AttributeConnectionFilterType.GroupLayers)
      {
        if (elements.Count <= 1)
        {
          var layerGroup = new BralemexSchemaLayerLayerGroupService().GetRootLayerGroup(elements.FirstOrDefault());
          // Skipped when the element is itself the root group, or when it has none.
          if (layerGroup != null && layerGroup != elements.FirstOrDefault())
          {
            var layerGroupsIdentifier = new BralemexSchemaGisServicesService().GetLayerIdentifierFromRefLayerId(layerGroup.OwnerDocument, layerGroup.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING));
            // The key's identifier must start with the group identifier followed by "//"; a key
            // without an identifier does not match.
            if (layerGroupsIdentifier != null && layerGroupsIdentifier.Length > 0 && layerIdentifier?.StartsWith(layerGroupsIdentifier + "//") != true)
            {
              return true;
            }
          }
        }
      }

      return false;
    }

    /// <summary>
    /// False when no layer id was found; otherwise true only when every element resolves to the
    /// same parent layer id.
    /// </summary>
    private void RefreshIsLayerFieldAttribute()
    {
      IsLayerFieldAttribute = _LayerId != null && AttributeNodeViewModel.Elements.All(e => string.Equals(ProjectConfiguration.BralemexSchema.GetParentLayerId(e, true)?.Item1, _LayerId));
    }

    /// <summary>
    /// Uses only the first element to find a search table. GetParentTableElementAndSetIdsIfTable
    /// then recomputes IsLayerFieldAttribute by comparing every element's table technical name,
    /// replacing the layer-based result.
    /// </summary>
    private IXmlElement GetParentTableElementAndSetIdsIfTable()
    {
      var tableElement = AttributeNodeViewModel.Elements.FirstOrDefault().ElementsRootToThis.FirstOrDefault(r => string.Equals(r.Name, BralemexSchemaConstants.ELEMENT_SEARCH_TABLE));
      if (tableElement != null)
      {
        _JdbcTableId = _LayerId;
        _LayerId = tableElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME);
        IsLayerFieldAttribute = AttributeNodeViewModel.Elements.All(e => 
          string.Equals(e.ElementsRootToThis.FirstOrDefault(r => string.Equals(r.Name, BralemexSchemaConstants.ELEMENT_SEARCH_TABLE))?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME), _LayerId));
      }

      return tableElement;
    }
    
    /// <summary>
    /// Looks for a feature-type ancestor first. Failing that, it resolves the feature type through
    /// the ref table mapping of an enclosing WFS edit layer.
    /// </summary>
    private void SetWfsFeatureType()
    {
      var featureTypeElement = AttributeNodeViewModel.Elements.FirstOrDefault().ElementsRootToThis.FirstOrDefault(r => string.Equals(r.Name, BralemexSchemaConstants.ELEMENT_SEARCH_FEATURE_TYPE));
      if (featureTypeElement == null)
      {
        var refTableIdMapping = AttributeNodeViewModel.Elements.FirstOrDefault().ElementsRootToThis.FirstOrDefault(
          r => string.Equals(r.Name, BralemexSchemaConstants.ELEMENT_SEARCH_EDITLAYER_WFS))?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_TABLEID_MAPPING);
        if (!string.IsNullOrEmpty(refTableIdMapping))
        {
          featureTypeElement = new BralemexSchemaWfsService().GetXmlFeatureTypeMappingByTableID(AttributeNodeViewModel.Elements.FirstOrDefault().OwnerDocument, refTableIdMapping);
        }
      }

      if (featureTypeElement != null)
      {
        var refNamespacePrefix = "";
        var refNamespaceId = featureTypeElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_NAMESPACE);
        if (!string.IsNullOrEmpty(refNamespaceId))
        {
          refNamespacePrefix = new BralemexSchemaWfsService().GetWfsNamespacePrefixById(AttributeNodeViewModel.Elements.FirstOrDefault().OwnerDocument, refNamespaceId) + ":";
        }

        // Example: namespace prefix ns and technical name roads give ns:roads; without a namespace
        // reference, just roads.
        _JdbcTableId = refNamespacePrefix + featureTypeElement.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_TECHNICAL_NAME);
      }
    }

    /// <summary>
    /// Chooses the field path in SetAsLayerAttribute: a layer field list or a WFS feature-type
    /// list.
    /// </summary>
    private bool GetIsFieldAttribute()
    {
      return ProjectConfiguration.BralemexSchema.IsLayerFieldListBoxAttributeByAnnotation(Attribute) || 
             ProjectConfiguration.BralemexSchema.IsWfsFeatureTypeListBoxAttributeByAnnotation(Attribute);
    }

    /// <summary>
    /// Chooses the selection path; these are the same five annotations
    /// SetAsLayerTableSelectionAttribute maps to filter types.
    /// </summary>
    private bool GetIsLayerTableSelectionAttribute()
    {
      return ProjectConfiguration.BralemexSchema.IsAllLayersListBoxAttributeByAnnotation(Attribute) || 
             ProjectConfiguration.BralemexSchema.IsLGroupLayersListBoxAttributeByAnnotation(Attribute) || 
             ProjectConfiguration.BralemexSchema.IsLayerListBoxAttributeByAnnotation(Attribute) || 
             ProjectConfiguration.BralemexSchema.IsLayerWithoutAnnotationLayersListBoxAttributeByAnnotation(Attribute) || 
             ProjectConfiguration.BralemexSchema.IsTableListBoxAttributeByAnnotation(Attribute);
    }

    public bool IsFieldsFilterType(AttributeConnectionFilterType filterType)
    {
      return filterType == AttributeConnectionFilterType.Fields;
    }

    public bool IsTableFilterType(AttributeConnectionFilterType filterType)
    {
      return filterType == AttributeConnectionFilterType.Table;
    }

    /// <summary>
    /// Leaves out Fields and None.
    /// </summary>
    public bool IsLayerOrTableFilterType(AttributeConnectionFilterType filterType)
    {
      return filterType == AttributeConnectionFilterType.Layers || 
             filterType == AttributeConnectionFilterType.LayersWithoutAnnotationLayers ||
             IsTableFilterType(filterType) ||
             filterType == AttributeConnectionFilterType.GroupLayers ||
             filterType == AttributeConnectionFilterType.AllLayers;
    }

    /// <summary>
    /// Reruns the setup only for layer field lists, and only when this configuration was checked.
    /// The second block runs on every event for the five selection kinds, whatever its type.
    /// </summary>
    public void Handle(Events.Event message)
    {
      if (message.EventType == EventType.ProjectConfigurationChecked && message.ProjectConfiguration == ProjectConfiguration)
      {
        if (ProjectConfiguration.BralemexSchema.IsLayerFieldListBoxAttributeByAnnotation(Attribute))
        {
          // update feature connections to fields and selected attributes of field connections
          SetAsLayerAttribute(ProjectConfiguration.BralemexSchema.IsFeatureServiceListBoxAttributeByAnnotation(Attribute), ProjectConfiguration.BralemexSchema.IsMapServiceListBoxAttributeByAnnotation(Attribute));
        }
      }

      if (ProjectConfiguration.BralemexSchema.IsAllLayersListBoxAttributeByAnnotation(Attribute) ||
          ProjectConfiguration.BralemexSchema.IsLGroupLayersListBoxAttributeByAnnotation(Attribute) ||
          ProjectConfiguration.BralemexSchema.IsLayerListBoxAttributeByAnnotation(Attribute) ||
          ProjectConfiguration.BralemexSchema.IsLayerWithoutAnnotationLayersListBoxAttributeByAnnotation(Attribute) ||
          ProjectConfiguration.BralemexSchema.IsTableListBoxAttributeByAnnotation(Attribute))
      {
        // update key removed from config, extended config
        AttributeNodeViewModel.InitialiseAttributes(true);
      }
    }

    /// <summary>
    /// Acts only when the event carries a reference target for the normalised server attribute of
    /// one of this node's elements.
    /// </summary>
    public void HandleProjectConfigChecked(Event<Tuple<IXmlElement, string>> message)
    {
      if (message.EventType == EventType.ProjectConfigReferenceTarget && Attribute != null)
      {
        if (string.Equals(Attribute?.GetName(), BralemexSchemaConstants.ATTRIBUTE_SERVER_NORMALIZED) && AttributeNodeViewModel.Elements.Any(e => e == message.Data.Item1))
        {
          var lostFocus = false;
          // Sets the normalised URL for each matching element that takes URL normalisation. The
          // OGC map-server and WMTS flags control how it is normalised.
          AttributeNodeViewModel.Elements.Where(e => e == message.Data.Item1).Where(e => UrlNormaliser.IsUrlNormaliseElement(e.Name)).ToList().ForEach(e =>
          {
            AttributeNodeViewModel.Value = ArcGisServerUrlHelper.NormaliseUrl(message.Data.Item2, new BralemexSchemaGisServicesService().IsElementOGCMapServer(e.Name), new BralemexSchemaGisServicesService().IsElementOGCWmtsMapServer(e.Name));
            lostFocus = true;
          });
          // LostFocus runs once, after all values are set, and only if a URL was normalised.
          if (lostFocus)
          {
            AttributeNodeViewModel.LostFocus();
          }
        }
      }
    }

    /// <summary>
    /// Raises notifications for the connection state and the computed properties, which re-read the
    /// connector, and then lets the view model refresh its own properties.
    /// </summary>
    public void UpdateProperties()
    {
      NotifyOfPropertyChange(() => IsLayerConnected);
      NotifyOfPropertyChange(() => IsLayerFieldAttribute);
      NotifyOfPropertyChange(() => HasLayerFieldIndex);
      NotifyOfPropertyChange(() => FieldErrorMessage);
      AttributeNodeViewModel.UpdateProperties();
    }
  }
}
