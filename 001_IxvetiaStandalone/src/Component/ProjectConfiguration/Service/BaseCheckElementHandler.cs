/*
 * Defines the common shape of a check-element action: a localised name, a key, a button mode, a
 * factory for target elements and a filter deciding which tree elements can be checked. Subclasses
 * implement DoAction, which receives the targets and the checked elements. Subclasses may also
 * override IsElementCheckable to add their own rules before the filter is applied.
 */
namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    using System.Collections.Generic;
    using Ixvetia.Shared;
    using Ixvetia.Shared.NotificationService;
    using Ixvetia.Shared.XmlAdapter;
    using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
    using Ixvetia.XmlModel;
    using System;
    using Caliburn.Micro;

    public abstract class BaseCheckElementHandler
    {
        public abstract void DoAction(INotificationService notificationService, IEventAggregator eventAggregator, ConfigurationProfile configurationProfile,
            IProjectConfiguration projectConfig, List<CheckElementServiceTargetElement> targetElements,
            List<XmlTreeModelElement> checkedElementsRecursive);

        /// <summary>
        /// Set only by the constructor; this class stores the factory but never invokes it.
        /// </summary>
        public Func<List<CheckElementServiceTargetElement>> GetTargetElements { get; private set; }

        public Func<IXmlElement, bool> IsElementCheckableFilter { get; set; }

        public string Name { get; private set; }

        public string Key { get; private set; }

        public bool IsUsingAssistantInsteadOkButton { get; private set; }

        public BaseCheckElementHandler(string name, string key, bool isUsingAssistantInsteadOkButton, Func<List<CheckElementServiceTargetElement>> getTargetElements, Func<IXmlElement, bool> isElementCheckableFilter = null)
        {
            this.IsUsingAssistantInsteadOkButton = isUsingAssistantInsteadOkButton;
            this.Name = name;
            this.Key = key;
            this.GetTargetElements = getTargetElements;

            // A null filter is replaced by one that accepts every element, so IsElementCheckable
            // can always call it.
            if (isElementCheckableFilter == null)
            {
                this.IsElementCheckableFilter = x => true;
            }
            else
            {
                this.IsElementCheckableFilter = isElementCheckableFilter;
            }
        }

        /// <summary>
        /// The two setters invert the flag: showing the button means not using the assistant in its
        /// place.
        /// </summary>
        public void SetButtonToShow() { this.IsUsingAssistantInsteadOkButton = false; }

        public void SetButtonNotToShow() { this.IsUsingAssistantInsteadOkButton = true; }

        public virtual bool IsElementCheckable(XmlTreeModelElement element, Func<IXmlElement, bool> checkableFilter)
        {
            // Passes the inner XML element, or null when the tree element itself is null, so the
            // filter has to cope with null.
            return checkableFilter(element?.Element);
        }
    }
}
