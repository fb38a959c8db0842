/*
 * Shows a dialog listing the web client links for one project, either after publishing or just as
 * a URL list, and can export or copy a rendered QR code. ShowDialog takes the project id and
 * optional project configuration, reads simple credentials from the configuration unless the
 * profile is UM-synchronised, then opens the dialog on the UI thread and starts a one-shot close
 * timer. Every link property is computed on demand from ConfigurationProfile.WOUrl, ProjectId and
 * the credential query suffix, so setting ProjectId is what refreshes the bound links. Opening a
 * link can also close the dialog, depending on a flag kept in a small file on disk.
 */
using System;
using System.IO;
using System.Timers;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Caliburn.Micro;
using Unity;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Standalone.Shared;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.Standalone.Shared.FileDialogs;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.ProjectPublished
{
    /// <summary>
    /// Screen whose lifetime is bounded both by the close timer armed in ShowDialog and by the link
    /// clicks routed through OpenUrl.
    /// </summary>
    public class ProjectPublishedViewModel : GlobalisedScreen
    {
        #region Constructors

        #endregion

        #region Variables

        /// <summary>
        /// One-shot timer configured in ShowDialog; when it fires, the screen is closed without
        /// user action.
        /// </summary>
        private Timer _Timer = new Timer();
        /// <summary>
        /// Auto-close delay: 45000 ms, i.e. 45 seconds after ShowDialog starts the timer.
        /// </summary>
        private const int _CloseTimeMs = 45000;

        #endregion

        #region Dependencies

        // WindowManager
        [Dependency]
        public IWindowManager WindowManager { get; set; }

        [Dependency]
        public INotificationService NotificationService { get; set; }

        [Dependency]
        public ConfigurationProfile ConfigurationProfile { get; set; }

        #endregion

        #region Properties

        /// <summary>
        /// Persisted user choice stored as the literal text "true" or "false" in a file under the
        /// common UI data directory.
        /// </summary>
        public bool AlwaysCloseAfterClickOnLinks
        {
            get
            {
                var filePath = Path.Combine(Configuration.WOAuthorAppDirectoryUIDataCommon, $"PUBLISH_PROJECT_ALWAYS_CLOSE_CLICK_LINK.json");
                // No file yet means the default is true, so links close the dialog until the user
                // stores "false"; any content other than exactly "true" reads as false.
                if (!File.Exists(filePath)) return true;
                    return string.Equals(File.ReadAllText(filePath), "true");
            }
            set
            {
                File.WriteAllText(Path.Combine(Configuration.WOAuthorAppDirectoryUIDataCommon, "PUBLISH_PROJECT_ALWAYS_CLOSE_CLICK_LINK.json"), 
                    value ? "true" : "false");
            }
        }
        /// <summary>
        /// Chooses the window title; it is set in ShowDialog from the caller's flag.
        /// </summary>
        public bool HasBeenPublished { get; private set; }

        /// <summary>
        /// Before publishing the dialog is titled as a plain URL list, afterwards as the publish
        /// result.
        /// </summary>
        public override string DisplayName
        {
            get
            {
                if (!HasBeenPublished)
                    return GlobalisationHelper.LocaliseString("APPLICATION_PROJECT_URLS");
                return GlobalisationHelper.LocaliseString("APPLICATION_PROJECT_PUBLISH");
            }
        }

        /// <summary>
        /// False when the profile has no WOUrl, in which case every link below would start with
        /// only what AddSlashToUrlIfNotExist returns for an empty value.
        /// </summary>
        public bool IsWOUrlConfigured => !string.IsNullOrEmpty(ConfigurationProfile.WOUrl);
        public bool HasMobileLicense => ConfigurationProfile.LicenseService.HasMobileLicense;
        public bool HasFlexLicense => ConfigurationProfile.LicenseService.HasFlexLicense;

        private string Username { get; set; }
        private string Password { get; set; }

        /// <summary>
        /// URL project id
        /// </summary>
        private string _ProjectId;
        /// <summary>
        /// Query value inserted unencoded into every link, so changing it must refresh every
        /// property derived from it.
        /// </summary>
        public string ProjectId
        {
            get => _ProjectId;
            set
            {
                // The link getters read this field lazily, so the change notifications below make
                // bindings call them again with the new id.
                _ProjectId = value;

                NotifyOfPropertyChange(() => WebOfficeCoreUrl);
                NotifyOfPropertyChange(() => WebOfficeHtmlUrl);
                NotifyOfPropertyChange(() => WebOfficeCoreLegacyUrl);
                NotifyOfPropertyChange(() => WebOfficeAutoUrl);
                NotifyOfPropertyChange(() => WebOfficeMobileUrl);
                NotifyOfPropertyChange(() => WebOfficeFlexUrl);

                NotifyOfPropertyChange(() => QRCodeDataMobile);
                NotifyOfPropertyChange(() => QRCodeDataFlex);

            }
        }

        /// <summary>
        /// Query suffix appended to every link; empty unless both credentials are present.
        /// </summary>
        public string PasswordUrl
        {
            get
            {
                // Both values are needed: a username without a password (or the reverse) adds
                // nothing, and the link opens without login data.
                if(!string.IsNullOrEmpty(Username) && !string.IsNullOrEmpty(Password))
                    return "&user=" + UrlHelper.UrlEncode(Username, false) + "&password=" + UrlHelper.UrlEncode(Password, false);
                return "";
            }
        }

        /// <summary>
        /// Every link shares one shape, base URL plus endpoint plus project and client parameters
        /// plus PasswordUrl; e.g. ProjectId "P1" without credentials gives
        /// "&lt;base&gt;synserver?project=P1&amp;client=core".
        /// </summary>
        public string WebOfficeCoreUrl =>
            string.Format("{0}synserver?project={1}&client=core{2}",
                UrlHelper.AddSlashToUrlIfNotExist(ConfigurationProfile.WOUrl),

                // the url encoding below does not work because webdisplay can't deal with these characters, so no Url.Encode here
                ProjectId,
                
                PasswordUrl);


        public string WebOfficeHtmlUrl =>
            string.Format("{0}synserver?project={1}&client=html{2}",
                UrlHelper.AddSlashToUrlIfNotExist(ConfigurationProfile.WOUrl),

                // the url encoding below does not work because webdisplay can't deal with these characters, so no Url.Encode here
                ProjectId,
                
                PasswordUrl);


        public string WebOfficeCoreLegacyUrl =>
            string.Format("{0}synserver?project={1}&client=coresyn{2}",
                UrlHelper.AddSlashToUrlIfNotExist(ConfigurationProfile.WOUrl),

                // the url encoding below does not work because webdisplay can't deal with these characters, so no Url.Encode here
                ProjectId,
                
                PasswordUrl);

        /// <summary>
        /// Unlike the other links this one targets externalcall.jsp instead of synserver, with
        /// client=auto.
        /// </summary>
        public string WebOfficeAutoUrl =>
            string.Format("{0}externalcall.jsp?project={1}&client=auto{2}",
                UrlHelper.AddSlashToUrlIfNotExist(ConfigurationProfile.WOUrl),

                // the url encoding below does not work because webdisplay can't deal with these characters, so no Url.Encode here
                ProjectId,
                
                PasswordUrl);

        public string WebOfficeMobileUrl =>
            string.Format("{0}synserver?project={1}&client=mobile{2}",
                UrlHelper.AddSlashToUrlIfNotExist(ConfigurationProfile.WOUrl),

                // the url encoding below does not work because webdisplay can't deal with these characters, so no Url.Encode here
                ProjectId,
                
                PasswordUrl);

        public string WebOfficeFlexUrl =>
            string.Format("{0}synserver?project={1}&client=flex{2}",
                UrlHelper.AddSlashToUrlIfNotExist(ConfigurationProfile.WOUrl),

                // the url encoding below does not work because webdisplay can't deal with these characters, so no Url.Encode here
                ProjectId,
                
                PasswordUrl);

        /// <summary>
        /// Display-only copies limited through ShortStringMiddle to 160; the open actions and QR
        /// data always use the full URLs.
        /// </summary>
        public string WebOfficeCoreUrlShort => StringHelper.ShortStringMiddle(WebOfficeCoreUrl, 160);

        public string WebOfficeHtmlUrlShort => StringHelper.ShortStringMiddle(WebOfficeHtmlUrl, 160);

        public string WebOfficeCoreLegacyUrlShort => StringHelper.ShortStringMiddle(WebOfficeCoreLegacyUrl, 160);

        public string WebOfficeAutoUrlShort => StringHelper.ShortStringMiddle(WebOfficeAutoUrl, 160);

        public string WebOfficeFlexUrlShort => StringHelper.ShortStringMiddle(WebOfficeFlexUrl, 160);

        public string WebOfficeMobileUrlShort => StringHelper.ShortStringMiddle(WebOfficeMobileUrl, 160);

        /// <summary>
        /// QR codes encode the full Flex and Mobile links, credentials included when PasswordUrl is
        /// not empty.
        /// </summary>
        public string QRCodeDataFlex => WebOfficeFlexUrl;

        public string QRCodeDataMobile => WebOfficeMobileUrl;

        #endregion

        #region Methods

        /// <summary>
        /// Entry point: prepares credentials, id and title, arms the close timer, then shows this
        /// screen as a dialog.
        /// </summary>
        public void ShowDialog(string projectId, IProjectConfiguration projectConfiguration, bool hasBeenPublished)
        {
            // Cleared first so credentials from a previously shown project never end up in this
            // project's links, including when reading them fails.
            Username = "";
            Password = "";
            try
            {
                // Credentials come from the project XML only when a configuration is supplied and
                // the profile is not UM-synchronised; otherwise links carry no user or password.
                if (projectConfiguration != null && !ConfigurationProfile.IsUMSynchronised)
                {
                    var credentials = new BralemexSchemaProjectService().GetXmlProjectSimpleUserNamePassword(projectConfiguration.XsdModel, projectConfiguration.XmlModel);
                    Username = credentials.Item1?.Trim();
                    Password = credentials.Item2?.Trim();
                }
            }
            catch (Exception exception)
            {
                // A read failure is only reported; the dialog still opens, with links lacking
                // credentials.
                NotificationService.ShowNotificationByException(NotificationType.Error, exception, true, false);
            }

            // Set after the credentials so the notifications raised here make bindings recompute
            // links with the new PasswordUrl.
            ProjectId = projectId;

            NotifyOfPropertyChange(() => IsWOUrlConfigured);
            HasBeenPublished = hasBeenPublished;

            // AutoReset false makes the timer fire once, 45 s after this call, rather than
            // repeatedly.
            _Timer.AutoReset = false;
            _Timer.Interval = _CloseTimeMs;
            _Timer.Elapsed += Timer_Elapsed;
            _Timer.Start();

            // The dialog is shown on the UI thread, and ShowDialogAsync is not awaited, so
            // ShowDialog returns without waiting for the dialog to close.
            Execute.OnUIThread(() =>
            {
                WindowManager.ShowDialogAsync(this);
            });
        }

        /// <summary>
        /// Runs when the one-shot timer expires and closes the screen.
        /// </summary>
        private void Timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            TryCloseAsync(true);
        }

        

        /// <summary>
        /// Renders the given element (the QR code view) to a PNG and writes it to a file the user
        /// picks; fileType only shapes the suggested file name.
        /// </summary>
        public void ExportToFile(FrameworkElement element, string fileType)
        {
            // Bitmap sized to the element's actual layout size rounded to whole pixels, at 96 DPI,
            // so one pixel equals one device-independent unit.
            var renderTargetBitmap = new RenderTargetBitmap((int) Math.Round(element.ActualWidth), (int) Math.Round(element.ActualHeight), 96d, 96d, PixelFormats.Default);
            var drawingVisual = new DrawingVisual();

            using (var drawingContext = drawingVisual.RenderOpen())
            {
                // Painting a VisualBrush of the element into a rectangle at the origin places its
                // content at (0,0) in the bitmap, whatever its offset within its parent.
                var visualBrush = new VisualBrush(element);
                drawingContext.DrawRectangle(visualBrush, null, new Rect(new Point(), new Size(element.ActualWidth, element.ActualHeight)));
            }

            renderTargetBitmap.Render(drawingVisual);

            // Encoding is prepared before the save dialog, so a cancelled dialog only discards the
            // in-memory image.
            var pngImage = new PngBitmapEncoder();
            pngImage.Frames.Add(BitmapFrame.Create(renderTargetBitmap));
            // Suggested name, e.g. fileType "mobile" and ProjectId "P1" give
            // "weboffice_mobile_qrcode_P1.png".
            var saveDialog = Caliburn.Micro.IoC.Get<IFileDialogsService>().SaveDialog(FileDialogTargetType.All, null, null,
                "weboffice_" + fileType + "_qrcode_" + ProjectId + ".png");
            // A null result means the user cancelled; nothing is written and no notification
            // appears.
            if (saveDialog == null) return;
            try
            {
                // FileMode.Create overwrites an existing file at the chosen path.
                using (var stream =
                    new FileStream(saveDialog, FileMode.Create))
                {
                    pngImage.Save(stream);
                    stream.Flush();
                    stream.Close();
                }

                NotificationService.ShowNotificationByMessage(NotificationType.Info, string.Format(
                    GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_VIEW_QR_EXPORT_SUCCESSFULLY")));
            }
            catch (Exception e)
            {
                // Write errors are reported with the exception message inserted into the localised
                // error text.
                NotificationService.ShowNotificationByMessage(NotificationType.Error, string.Format(
                    GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_VIEW_QR_EXPORT_ERROR"), e.Message));
            }
        }

        /// <summary>
        /// Copies the rendered element to the clipboard and then reports success.
        /// </summary>
        public void CopyToClipboard(FrameworkElement element)
        {
            ClipboardHelper.CopyUIElementToClipboard(element);

            // The success message follows the helper call without any result check.
            NotificationService.ShowNotificationByMessage(NotificationType.Success,
                GlobalisationHelper.LocaliseString("BRIBERO_PUBLISH_PROJECT_VIEW_QR_COPY_TO_CLIPBOARD_SUCCESS"));
        }

        public void OpenWebOfficeCore() { OpenUrl(WebOfficeCoreUrl); }

        public void OpenWebOfficeHtml() { OpenUrl(WebOfficeHtmlUrl); }

        public void OpenWebOfficeCoreLegacy() { OpenUrl(WebOfficeCoreLegacyUrl); }

        public void OpenWebOfficeAuto() { OpenUrl(WebOfficeAutoUrl); }

        public void OpenWebOfficeMobile() { OpenUrl(WebOfficeMobileUrl); }

        public void OpenWebOfficeFlex() { OpenUrl(WebOfficeFlexUrl); }

        /// <summary>
        /// Shared by all link actions: opens the full URL, then closes the dialog when the
        /// persisted flag (default true) says so.
        /// </summary>
        private void OpenUrl(string url)
        {
            UrlHelper.OpenURL(url);
            // Reads the flag file again on each click, so a change made elsewhere takes effect on
            // the next link.
            if(AlwaysCloseAfterClickOnLinks) TryCloseAsync(true);
        }

        #endregion
    }
}
