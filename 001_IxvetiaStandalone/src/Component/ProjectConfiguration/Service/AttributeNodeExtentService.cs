/*
 * Fills one extent coordinate attribute (xmin, xmax, ymin or ymax) of the edited node with the
 * extent that a connected map service reports. SynchroniseExtent finds the service id in one of
 * two places. For OV display extents it uses a sibling element that carries a map-service id
 * attribute; otherwise it uses the project's main map service. It then checks that the service is
 * connected, fetches the extent tuple and hands it to SetExtent. SetExtent picks one array of the
 * tuple by the kind of extent element and writes the matching coordinate into the view model's
 * Value, then calls LostFocus. All state is read through the wrapped AttributeNodeViewModel, and
 * the window is held busy while synchronising.
 */
namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    using System;
    using System.Globalization;
    using System.Linq;
    using Ixvetia.Shared;
    using Ixvetia.Shared.NotificationService;
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.Standalone.Shared.Caliburn;
    using Ixvetia.XmlModel;
    using Ixvetia.XmlModel.Model.Properties;
    using Ixvetia.XmlModel.Bralemex;
    using Ixvetia.XmlModel.Bralemex.Service;

    public class AttributeNodeExtentService : GlobalisedScreen
    {
        /// <summary>
        /// The configuration, project and attribute properties below all read through this view
        /// model, so each access reflects its current state.
        /// </summary>
        private AttributeNodeViewModel AttributeNodeViewModel { get; }

        private ConfigurationProfile ConfigurationProfile => this.AttributeNodeViewModel.ConfigurationProfile;

        private IProjectConfiguration ProjectConfiguration => this.AttributeNodeViewModel.ProjectConfiguration;

        private AttributeNodeBase Attribute => this.AttributeNodeViewModel.Attribute;

        #region constructor

        public AttributeNodeExtentService(AttributeNodeViewModel attributeNodeViewModel)
        {
            this.AttributeNodeViewModel = attributeNodeViewModel;
        }

        #endregion

        public bool IsExtentAttribute
        {
            get
            {
                // Only a single element counts; with zero or several elements the attribute is not
                // an extent attribute, which also makes IsInitialExtentAttribute and
                // IsFullExtentAttribute false.
                if (this.AttributeNodeViewModel.Elements.Count == 1)
                {
                    var elementService = new BralemexSchemaElementService();
                    return
                        elementService.IsExtentAttribute(
                            this.AttributeNodeViewModel.Elements.FirstOrDefault(), Attribute?.GetName());
                }
                return false;
            }
        }

        public bool IsInitialExtentAttribute
        {
            get
            {
                var elementService = new BralemexSchemaElementService();
                var element= this.AttributeNodeViewModel.Elements.FirstOrDefault();

                return elementService.IsInitialExtentElement(element) &&
                    IsExtentAttribute;
            }
        }

        public bool IsFullExtentAttribute
        {
            get
            {
                var elementService = new BralemexSchemaElementService();
                var element = this.AttributeNodeViewModel.Elements.FirstOrDefault();

                return elementService.IsFullExtentElement(element) &&
                       IsExtentAttribute;
            }
        }

        public void SynchroniseExtent()
        {
            // Synchronisation applies only to exactly one element, matching the IsExtentAttribute
            // rule; otherwise it returns before the window is set busy.
            if (this.AttributeNodeViewModel.Elements.Count != 1)
            {
                return;
            }
            
            var element = this.AttributeNodeViewModel.Elements.FirstOrDefault();

            DispatcherHelper.SetWindowBusyState(true);
            // Starts true and is cleared only when a sibling map-service reference supplies the
            // id, so every error message below names the main map service unless that sibling was
            // used.
            var isMainMapServiceReference = true;
            try
            {
                var serviceElementService = new BralemexSchemaElementService();

                string serviceId = null;
                if (serviceElementService.IsOvDisplayExtent(element))
                {
                    // Searches the children of the element's parent for the first one carrying the
                    // map-service id attribute; if found, its id is used in place of the main map
                    // service.
                    var referencedMapServiceElement =
                        element.Parent.EvaluateXPathSingleElement(
                            $"./*[@{BralemexSchemaConstants.ATTRIBUTE_ID_MAPSERVICE}]");
                    if (referencedMapServiceElement != null)
                    {
                        serviceId = referencedMapServiceElement.GetAttribute(
                            BralemexSchemaConstants.ATTRIBUTE_ID_MAPSERVICE);
                        isMainMapServiceReference = false;
                    }
                    else
                    {
                        serviceId = new BralemexSchemaGisServicesService().GetMainMapServiceId(
                            this.ProjectConfiguration?.XmlModel?.XMLDocument);
                    }
                }
                else
                {
                    serviceId = new BralemexSchemaGisServicesService().GetMainMapServiceId(
                        this.ProjectConfiguration?.XmlModel?.XMLDocument);
                }
                
                // A null id means no service could be determined; the user gets an error and no
                // extent is requested.
                if(serviceId == null)
                {
                    var messageKey = isMainMapServiceReference ? "XML_MAIN_MAPSERVICE_NOT_PROVIDED" : "XML_MAPSERVICE_NOT_PROVIDED";
                    this.AttributeNodeViewModel.NotificationService.ShowNotificationByMessageKey(
                        NotificationType.Error,  messageKey);
                    return;
                }

                // Comparing with false means a null ProjectConfiguration or decorator skips this
                // check instead of stopping, and GetExtent below then yields null.
                if (this.ProjectConfiguration?.ConnectorNamesDecorator?.IsMapServiceConnected(serviceId, out _) == false)
                {
                    var messageKey = isMainMapServiceReference ? "XML_MAIN_MAPSERVICE_NOT_CONNECTED" : "XML_MAPSERVICE_NOT_CONNECTED";
                    this.AttributeNodeViewModel.NotificationService.ShowNotificationByMessageKey(
                        NotificationType.Error, messageKey);
                    return;
                }

                // A null extent returns without any notification; the finally block still clears
                // the busy state.
                var extent = this.ProjectConfiguration?.ConnectorNamesDecorator?.GetExtent(serviceId, true);
                if (extent == null)
                {
                    return;
                }

                SetExtent(extent);
            }
            catch (Exception)
            {
                {
                    // Any exception during lookup or writing is reported as a not-connected error,
                    // with the main or referenced variant chosen by the flag as it stood at the
                    // moment of failure.
                    var messageKey = isMainMapServiceReference ? "XML_MAIN_MAPSERVICE_NOT_CONNECTED" : "XML_MAPSERVICE_NOT_CONNECTED";
                    this.AttributeNodeViewModel.NotificationService.ShowNotificationByMessageKey(
                        NotificationType.Error, messageKey);
                    return;
                }
            }
            finally
            {
                // Runs on every exit path, including the early returns and the catch, so the busy
                // state is always reset.
                DispatcherHelper.SetWindowBusyState(false);

            }
        }

        /// <summary>
        /// Only Item3 and Item4 of the five arrays are read, and each array read is indexed 0 to 3
        /// for xmin, xmax, ymin and ymax.
        /// </summary>
        private void SetExtent(Tuple<double?[], double?[], double?[], double?[], double?[]> extent)
        {
            double?[] extentValue = extent.Item3;
            // Initial extent elements take Item4; full extent elements and any other extent keep
            // Item3, the default set above.
            if (IsInitialExtentAttribute)
            {
                extentValue = extent.Item4;
            }
            else if (IsFullExtentAttribute)
            {
                extentValue = extent.Item3;
            }
            else
            {
                extentValue = extent.Item3;
            }

            // The attribute name decides which coordinate is written; a name matching none of the
            // four leaves Value unchanged, though LostFocus is still called.
            if (string.Equals(BralemexSchemaConstants.ATTRIBUTE_XMIN, Attribute.GetName()))
            {
                this.AttributeNodeViewModel.Value = ParseExtentValue(extentValue[0]);
            }

            if (string.Equals(BralemexSchemaConstants.ATTRIBUTE_XMAX, Attribute.GetName()))
            {
                this.AttributeNodeViewModel.Value = ParseExtentValue(extentValue[1]);
            }

            if (string.Equals(BralemexSchemaConstants.ATTRIBUTE_YMIN, Attribute.GetName()))
            {
                this.AttributeNodeViewModel.Value = ParseExtentValue(extentValue[2]); ;
            }

            if (string.Equals(BralemexSchemaConstants.ATTRIBUTE_YMAX, Attribute.GetName()))
            {
                this.AttributeNodeViewModel.Value = ParseExtentValue(extentValue[3]);
            }

            // Runs after the assignment, so the view model's focus-loss handling sees the new
            // value.
            this.AttributeNodeViewModel.LostFocus();
        }

        private string ParseExtentValue(double? extentValue)
        {
            // A missing coordinate keeps the current value instead of clearing it.
            if (extentValue == null)
            {
                return this.AttributeNodeViewModel.Value;
            }

            // Invariant culture keeps the decimal separator independent of the user's locale, e.g.
            // 2600000.5 is written as 2600000.5 rather than 2600000,5.
            return string.Format(CultureInfo.InvariantCulture, "{0}", extentValue);
        }
    }
}
