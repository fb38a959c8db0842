/*
 * Wraps an ArcGIS Pro layout view so the add-in can read its size in millimeters, reach its
 * layout, check whether a named element exists and select elements by name. Every element lookup
 * goes through FindElement, which searches the view's layout by name. Progress and failures are
 * reported through the injected notification service instead of being thrown. The existence check
 * returns a three-state answer, and selection quietly skips names that are empty or not found.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ArcGIS.Desktop.Core;
using ArcGIS.Desktop.Layouts;
using JalsaTix.Printing.Pro.Desktop.Author.Helper;
using Ixvetia.Shared.NotificationService;
using Element = ArcGIS.Desktop.Layouts.Element;
using Layout = ArcGIS.Desktop.Layouts.Layout;
using LayoutView = ArcGIS.Desktop.Layouts.LayoutView;

namespace JalsaTix.Printing.Pro.Desktop.Author
{
    public class BraleMexLayoutView : IBraleMexLayoutView
    {
        /// <summary>
        /// Every member reads through this view and its Layout; the constructor stores it without
        /// checking it.
        /// </summary>
        private readonly LayoutView _layoutView;
        private readonly INotificationService _notificationService;

        public BraleMexLayoutView(LayoutView layoutView, INotificationService notificationService)
        {
            _layoutView = layoutView;
            _notificationService = notificationService;
        }

        public double WidthInMilimeter
        {
            // The view's raw width is treated as a value in the page's units and converted by
            // CalcInMilimeter; the height below works the same way.
            get { return CalcInMilimeter(_layoutView.Width()); }
        }

        public double HeightInMilimeter
        {
            get { return CalcInMilimeter(_layoutView.Height()); }
        }

        public Layout Layout
        {
            get { return _layoutView.Layout; }
        }

        private double CalcInMilimeter(double value)
        {
            // Converts from the units of the layout's page, so a page set up in another unit still
            // yields millimeters to callers.
            return _layoutView.Layout.GetPage().Units.ConvertToMilimeters(value);
        }

        private Element FindElement(string elementName)
        {
            return _layoutView.Layout.FindElement(elementName);
        }

        /// <summary>
        /// Returns true when an element with this name is found and false when it is not. It
        /// returns null when the name is null or empty, or when the lookup throws, so callers must
        /// treat null as "unknown" rather than as false.
        /// </summary>
        public bool? DoesElementAlreadyExists(string elementName)
        {
            _notificationService.ShowNotificationByMessage(NotificationType.Debug,
                "Start check if a layout element already exists in the layout!");

            if (string.IsNullOrEmpty(elementName))
            {
                _notificationService.ShowNotificationByMessage(NotificationType.Error,
                    "No valid element name was passed to the method! Return null!");

                return null;
            }


            // A failing lookup is caught here and turned into an error notification and a null
            // result.
            try
            {
                if (FindElement(elementName) == null)
                {
                    _notificationService.ShowNotificationByMessage(NotificationType.Debug,
                        "Element '" + elementName + "' does not exist in given layout! Return false!");

                    return false;
                }
                else
                {
                    _notificationService.ShowNotificationByMessage(NotificationType.Debug,
                                    "Element '" + elementName + "' already exist in given layout! Return true!");

                    return true;
                }       
            }
            catch (Exception e)
            {
                _notificationService.ShowNotificationByMessage(NotificationType.Error,
                    "Common error occurred! Error message: " + e.Message);

                return null;
            }
        }

        /// <summary>
        /// Each name is resolved by ElementByName and unresolved names are dropped. For example,
        /// ("Legend", "", "Missing") selects a single element if Legend exists. A null array makes
        /// Select throw, and the catch below reports it.
        /// </summary>
        public void SelectElements(params string[] elementNames)
        {
            _notificationService.ShowNotificationByMessage(NotificationType.Debug,
                "Start select of specific layout elements!");

            try
            {
                List<Element> elementsToBeSelected = elementNames
                                                     .Select(ElementByName)
                                                     .Where(e => e != null)
                                                     .ToList();

                // Returns before the view's SelectElements is called, so the view is never asked
                // to select an empty list.
                if (!elementsToBeSelected.Any())
                {
                    _notificationService.ShowNotificationByMessage(NotificationType.Debug,
                        "None of the given elements found on the layout! Nothing to be selected!");
                    return;
                }

                _notificationService.ShowNotificationByMessage(NotificationType.Debug,
                    $"Select {elementsToBeSelected.Count} elements on the layout!");
                _layoutView.SelectElements(elementsToBeSelected);
            }
            catch (Exception e)
            {
                _notificationService.ShowNotificationByMessage(NotificationType.Error,
                    "Common error occurred! Error message: " + e.Message);
            }
        }

        /// <summary>
        /// Resolves one name for SelectElements and returns null for an empty name or a missing
        /// element so the Where filter drops it. Only empty names and hits are reported; misses are
        /// silent.
        /// </summary>
        private Element ElementByName(string elementName)
        {
            if (string.IsNullOrEmpty(elementName))
            {
                _notificationService.ShowNotificationByMessage(NotificationType.Debug,
                    "Empty element name not allowed!");
                return null;
            }

            Element element = FindElement(elementName);
            if (element == null)
            {
                return null;
            }

            _notificationService.ShowNotificationByMessage(NotificationType.Debug,
                "Given element '" + elementName + "' found on the layout! Added to elements to be selected!");
            return element;
        }
    }
}
