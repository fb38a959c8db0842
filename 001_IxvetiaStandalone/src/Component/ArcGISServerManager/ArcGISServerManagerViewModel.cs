/*
 * Lets the user pick the server of one of the publisher users, opens its manager page through
 * UrlHelper.OpenURL on OK, and closes the dialog on either button.
 */
using Caliburn.Micro;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Unity;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel.Bralemex.Model;

namespace Ixvetia.Standalone.Component.ArcGISServerManager
{
    public class ArcGISServerManagerViewModel : GlobalisedScreen
    {
        [Dependency]
        public IWindowManager WindowManager { get; set; }

        [Dependency]
        public INotificationService NotificationService { get; set; }

        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        public ObservableCollection<string> ArcGisServerUrls { get; } = new ObservableCollection<string>();
        public string SelectedArcGisServerUrl { get; set; }

        /// <summary>
        /// Rebuilds the list on the UI thread: each user adds one entry, duplicates included, with
        /// manager appended after the slash handling. The first entry is preselected, or none when
        /// the list is empty.
        /// </summary>
        public void ShowDialog(List<PublisherUser> users)
        {
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() =>
            {
                ArcGisServerUrls.Clear();
                users.ForEach(u => ArcGisServerUrls.Add(UrlHelper.AddSlashToUrlIfNotExist(u.ServerUrl) + "manager"));
                SelectedArcGisServerUrl = ArcGisServerUrls.FirstOrDefault();
                // The property raises no change notification of its own, so the view is told here
                // before the dialog opens.
                NotifyOfPropertyChange(() => SelectedArcGisServerUrl);
                WindowManager.ShowDialogAsync(this);
            }, false);
        }

        public void OkClicked()
        {
            UrlHelper.OpenURL(SelectedArcGisServerUrl);
            // Cancel closes the same way, so the close result does not tell the two buttons apart.
            TryCloseAsync(true);
        }

        public void CancelClicked()
        {
            TryCloseAsync(true);
        }
    }
}
