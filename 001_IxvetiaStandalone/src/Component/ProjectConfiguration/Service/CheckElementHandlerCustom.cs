/*
 * Adapts the element-checking handler so that the work done on confirmation is a delegate supplied
 * by the caller. The target-element source and the optional checkability filter are handed to the
 * base class.
 */
using Caliburn.Micro;
using System;
using System.Collections.Generic;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{

    public class CheckElementHandlerCustom : BaseCheckElementHandler
    {
        /// <summary>
        /// Receives the target elements and the checked tree elements when the check is confirmed.
        /// </summary>
        private Action<List<CheckElementServiceTargetElement>, List<XmlTreeModelElement>> DoActionaction { get; }

        public CheckElementHandlerCustom(
            string key,
            Action<List<CheckElementServiceTargetElement>, List<XmlTreeModelElement>> doAction,
            Func<List<CheckElementServiceTargetElement>> getTargetElements,
            Func<IXmlElement, bool> isElementCheckableFilter = null)
            : base(GlobalisationHelper.LocaliseString("PROJECTTREEVIEW_CHECKELEMENTS"), key, true, getTargetElements, isElementCheckableFilter)
        {
            DoActionaction = doAction;
        }

        public override void DoAction(INotificationService notificationService, IEventAggregator eventAggregator,
            ConfigurationProfile configurationProfile, IProjectConfiguration projectConfig, List<CheckElementServiceTargetElement> targetElements, List<XmlTreeModelElement> checkedElements)
        {
            // Only the two lists reach the delegate; the notification service, event aggregator,
            // profile and project configuration are ignored.
            DoActionaction.Invoke(targetElements, checkedElements);
        }

    }
}
