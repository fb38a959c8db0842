/*
 * Builds and holds a selectable tree of ArcGIS REST services. The main constructor filters a flat
 * service list by the requested service type. It splits each service name on '/' into folder nodes
 * and a leaf that carries the service, all under a root named "Services". Every node gets the
 * root's DeselectAllItems as its deselect action and the caller's callback as its select action,
 * so selecting a leaf first clears the whole tree and then reports the leaf. The recursive
 * properties flatten the tree in pre-order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.HttpClient.ArcGisServer;
using Ixvetia.Shared;
using Action = System.Action;

namespace Ixvetia.Standalone.Shared.Wizard.MapService.Model
{
    public class ServiceItem : global::Caliburn.Micro.Screen
    {
        private string _name;
        private string _displayName;
        /// <summary>
        /// Null for the root and folder nodes; only leaves carry a service.
        /// </summary>
        private ArcGisRestService _service;
        private bool _isItemSelected;

        private Action _deselectAction;
        private Action<ServiceItem> _selectAction;

        public string Name { get => _name; private set => _name = value; }
        public string DisplayName { get => _displayName; private set => _displayName = value; }
        public ArcGisRestService Service { get => _service; private set => _service = value; }


        public bool IsRunning
        {
            get
            {
                // Nodes without a service count as running. Otherwise the status is compared in
                // lower case, so "Running" and "RUNNING" both count but "Stopped" does not.
                return Service == null ? true : string.Equals(Service.Status.ToLower(), "running");
            }
        }



        public bool IsItemSelected
        {
            get => _isItemSelected;
            // Raises no change notification; SelectItem and DeselectAllItems notify after setting
            // it.
            set => _isItemSelected = value;
        }

        public Action DeselectAction
        {
            get => _deselectAction;
            private set => _deselectAction = value;
        }

        public Action<ServiceItem> SelectAction
        {
            get => _selectAction;
            private set => _selectAction = value;
        }


        /// <summary>
        /// Initialised here so nodes built with the parameterless constructor start with an empty
        /// child list.
        /// </summary>
        private List<ServiceItem> _childServices = new List<ServiceItem>();

        public ServiceItem()
        {
        }

        public ServiceItem(ArcGisRestServices services, ArcGisMapServiceType type, Action<ServiceItem> itemSelected)
        {
            _childServices = new List<ServiceItem>();

            this.SelectAction = itemSelected;
            this.DeselectAction = DeselectAllItems;

            this.Name = "Services";

            // Failures inside the lambda are captured so the remaining services are still
            // processed; only the last captured failure is rethrown after the loop.
            Exception eceptionInLampda = null;

            services.Services.ForEach(service =>
            {
                try
                {
                    // Each case returns from the lambda, skipping the service, when its type does
                    // not fit; ARCGIS_ALL_SERVICE keeps every service.
                    switch (type)
                    {
                        case ArcGisMapServiceType.ARCGIS_MAP_SERVICE:
                            if (!string.Equals(service.Type, ArcGisServerConstants.MAPSERVER) ||
                                 string.Equals(service.Name, ArcGisServerConstants.NAME_SYNOUTPUTSERVICE))
                                { return; }
                            break;
                        case ArcGisMapServiceType.ARCGIS_MAP_OR_FEATURE_SERVICE:
                            if ((!string.Equals(service.Type, ArcGisServerConstants.MAPSERVER) &&
                                 !string.Equals(service.Type, ArcGisServerConstants.FEATURESERVER)) ||
                                 string.Equals(service.Name, ArcGisServerConstants.NAME_SYNOUTPUTSERVICE))
                                { return; }
                            break;
                        case ArcGisMapServiceType.ARCGIS_FEATURE_SERVICE:
                            if (!string.Equals(service.Type, ArcGisServerConstants.FEATURESERVER))
                                { return; }
                            break;
                        case ArcGisMapServiceType.ARCGIS_IMAGE_SERVICE:
                            if (!string.Equals(service.Type, ArcGisServerConstants.IMAGESERVER))
                                { return; }
                            break;
                        case ArcGisMapServiceType.ARCGIS_SYNOUTPUT_SERVICE:
                            // With the feature flag set, synoutput listings also require the
                            // gateway capability; without the flag, any map server qualifies.
                            if (!string.Equals(service.Type, ArcGisServerConstants.MAPSERVER) || 
                                (FeatureFlags.IsSynOutputServerRetrieved && !service.SynSoeGatewayCapable))
                                { return; }
                            break;
                        case ArcGisMapServiceType.ARCGIS_GEO_SERVICE:
                            if (!string.Equals(service.Type, ArcGisServerConstants.GEOMETRYSERVER))
                                { return; }
                            break;
                        case ArcGisMapServiceType.ARCGIS_VECTORTILE_SERVICE:
                            if (!string.Equals(service.Type, ArcGisServerConstants.VECTORTILESERVER))
                                { return; }
                            break;
                        case ArcGisMapServiceType.ARCGIS_GP_SERVICE:
                            if (!string.Equals(service.Type, ArcGisServerConstants.GPSERVER))
                                { return; }
                            break;
                        case ArcGisMapServiceType.ARCGIS_PRINT_SERVICES:
                            if (!string.Equals(service.Type, ArcGisServerConstants.GPSERVER))
                                { return; }
                            break;
                        case ArcGisMapServiceType.ARCGIS_ALL_SERVICE:
                            break;
                        default:
                            // An unsupported type skips every service, so the recorded error
                            // surfaces after the loop.
                            eceptionInLampda = new Exception($"Internal exception. Unsupported ArcGisMapServiceType {type}");
                            return;
                    }

                    var currentTreeItem = this;
                    // All segments but the last are folders. For example, "A/B/Svc" finds or
                    // creates A under the root and B under A, then adds the leaf Svc to B; a name
                    // without '/' goes straight under the root.
                    var serviceSplit = service.Name.Split('/');
                    for (int i = 0; i < serviceSplit.Length - 1; i++)
                    {
                        var previousTreeItem = currentTreeItem;
                        // Reuses an existing child with the same name, so services in one folder
                        // share a node.
                        currentTreeItem = currentTreeItem.ChildServices
                            .FirstOrDefault(currentChild => string.Equals(serviceSplit[i], currentChild.Name));
                        if (currentTreeItem == null)
                        {
                            // Folder nodes have no service, so SelectItem ignores them and
                            // IsRunning reports them as running.
                            var intermediateNode = new ServiceItem()
                            {
                                Name = serviceSplit[i],
                                DisplayName = serviceSplit[i],
                                DeselectAction = this.DeselectAction,
                                SelectAction = itemSelected
                            };
                            previousTreeItem.ChildServices.Add(intermediateNode);
                            currentTreeItem = intermediateNode;
                        }
                    }
                    // For the map-or-feature type the display name appends the service type in
                    // parentheses, so a service named Roads shows as Roads followed by its type,
                    // since this mode lists both kinds.
                    currentTreeItem.ChildServices.Add(new ServiceItem()
                    {
                        Name = serviceSplit.LastOrDefault(),
                        DisplayName =
                            type == ArcGisMapServiceType.ARCGIS_MAP_OR_FEATURE_SERVICE ? 
                            serviceSplit.LastOrDefault() + " (" + service.Type + ")" : serviceSplit.LastOrDefault(),
                        Service = service,
                        DeselectAction = this.DeselectAction,
                        SelectAction = itemSelected
                    });
                }
                catch (Exception ex)
                {
                    eceptionInLampda = ex;
                }
            });

            // Thrown only after the tree is built, so services processed before and after the
            // failure are already in it.
            if (eceptionInLampda != null )
            {
                throw eceptionInLampda;
            }
        }

        public void SelectItem()
        {
            // Folder nodes and the root cannot be selected.
            if (this.Service == null) return;
            // The tree is cleared before this item is marked; otherwise the clear would unmark it
            // again.
            this.DeselectAction();
            this.IsItemSelected = true;
            this.NotifyOfPropertyChange(() => this.IsItemSelected);
            this.SelectAction(this);
        }
         

        public void DeselectAllItems()
        {
            IsItemSelected = false;
            this.NotifyOfPropertyChange(() => this.IsItemSelected);
            // Recurses depth-first through all descendants.
            ChildServices.ForEach(child => child.DeselectAllItems());
        }

        public List<ArcGisRestService> ServicesRecursive
        {
            get
            {
                // Pre-order: this node's service, if any, then each child's services in list
                // order; folders add nothing of their own.
                var services = new List<ArcGisRestService>();
                if (this.Service != null) { services.Add(this.Service); }
                ChildServices.ForEach(child => services.AddRange(child.ServicesRecursive));
                return services;
            }
        }

        public List<ServiceItem> ChildServices { get => _childServices; private set => _childServices = value; }

        public List<ServiceItem> ChildServicesRecursive
        {
            get
            {
                var serviceItems = new List<ServiceItem>();
                // The child list is initialised, so this adds the node itself and then all
                // descendants in pre-order, root and folders included.
                if(ChildServices != null) { serviceItems.Add(this); }
                ChildServices.ForEach(child => serviceItems.AddRange(child.ChildServicesRecursive));
                return serviceItems;
            }
        }
    }
}
