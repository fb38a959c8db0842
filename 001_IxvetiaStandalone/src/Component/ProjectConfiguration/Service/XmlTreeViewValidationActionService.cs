/*
 * Keeps a display copy of the project XML model's action history. ActionHistoryChanged has the
 * signature of a collection-changed handler. It updates each action's message for the project
 * language, then rebuilds ActionHistory with the actions that are not hidden.
 */
using Caliburn.Micro;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.Validation;
using Ixvetia.XmlModel.XmlDifference.Model;
using System.Collections.ObjectModel;
using System.Linq;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Service
{
    public class XmlTreeViewValidationActionService : GlobalisedScreen
    {
        public XmlTreeViewModel XmlTreeViewModel { get; private set; }

        /// <summary>
        /// Get-only and cleared and refilled in place, so observers of this instance see each
        /// rebuild through its change events.
        /// </summary>
        public ObservableCollection<BaseAction> ActionHistory { get; } = new ObservableCollection<BaseAction>();

        public XmlTreeViewValidationActionService(XmlTreeViewModel xmlTreeViewModel)
        {
            XmlTreeViewModel = xmlTreeViewModel;
        }

        internal void ActionHistoryChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Always refresh UI texts.
            XmlTreeViewModel.ProjectConfig.XmlModel.ActionHistory.ToList().ForEach(a =>
            {
                a.UpdateMessage(XmlTreeViewModel.ProjectConfig, XmlTreeViewModel.ConfigurationProfile.ProjectLanguage);
            });

            // Collect filtered list in new collection.
            ActionHistory.Clear();
            // Order follows the model's history; hidden actions still get their messages updated
            // above.
            XmlTreeViewModel.ProjectConfig.XmlModel.ActionHistory.Where(a => !a.IsHidden).ToList().ForEach(a =>
            {
                ActionHistory.Add(a);
            });
        }
    }
}
