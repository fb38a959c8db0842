using System;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using log4net;
using log4net.Config;
using log4net.Repository;
using JalsaTix.Printing.Pro.Desktop.Author.Helper;
using JalsaTix.Printing.Pro.Desktop.Author.Services;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.NotificationService.Services;
using GlobalisationService = JalsaTix.Printing.Pro.Desktop.Author.Services.GlobalisationService;
using LoggerService = JalsaTix.Printing.Pro.Desktop.Author.Services.LoggerService;

namespace JalsaTix.Printing.Pro.Desktop.Author
{
    /// <summary> Defines global methods usable for the whole addin. </summary>
    public class GlobalMethods : IPositioner
    {
        #region private constants

        private const string ConfigurationDir = @"Config";
        private const string ConfigurationLogFileName = @"JalsaTix.Printing.Pro.Desktop.Author.log4net.config";
        private const string LoggingRepository = @"JalsaTixPrintingAuthorRepository";

        #endregion

        #region public properties

        /// <summary> Gets the current project directory where the addin resides </summary>
        public static string ProjectDir
        {
            get
            {
                // GetCallingAssembly is the assembly of the method that reads this property, so
                // the directory can differ when the getter is called from another assembly.
                string path = Assembly.GetCallingAssembly().Location;

                // Only a backslash counts as the separator, so a path with forward slashes only is
                // returned unchanged.
                int index = path.LastIndexOf(@"\", StringComparison.Ordinal);

                // With no separator the whole location is returned as the directory. For
                // "C:\AddIns\x.dll" the result is "C:\AddIns".
                return index < 0 ? path : path.Substring(0, index);
            }
        }

        /// <summary> Notfication service </summary>
        public INotificationService Notification { get; internal set; } = CreateToastNotificationService();

        #endregion

        #region public methods

        /// <summary> Initializes the logging facility </summary>
        public void InitLogger()
        {
            // The repository is fetched or created by name, so repeated calls share one
            // repository.
            ILoggerRepository repository = GetRepository();

            // An existing configuration is reset first, so calling this again re-reads the
            // configuration file.
            if (repository.Configured) repository.ResetConfiguration();

            // After a reset this check no longer returns early; it only stops here if the reset
            // left the repository configured.
            if (repository.Configured)
                return;

            // The configuration file is expected in the Config folder next to the calling
            // assembly, for example
            // "<ProjectDir>\Config\JalsaTix.Printing.Pro.Desktop.Author.log4net.config".
            string configurationPath = ProjectDir + @"\" + ConfigurationDir + @"\" + ConfigurationLogFileName;

            if (File.Exists(configurationPath))
            {
                // ConfigureAndWatch reloads the logging settings whenever the file changes while
                // the add-in runs.
                XmlConfigurator.ConfigureAndWatch(new FileInfo(configurationPath));
            }
            else
            {
                // Without the file, log4net falls back to its basic console configuration, so
                // logging still works.
                BasicConfigurator.Configure();
            }
        }

        #endregion

        #region private methods

        /// <summary>
        /// Returns the named repository. If it cannot be fetched, a new repository with that name
        /// is created.
        /// </summary>
        private static ILoggerRepository GetRepository()
        {
            try
            {
                return LogManager.GetRepository(LoggingRepository);
            }
            catch
            {
                return LogManager.CreateRepository(LoggingRepository);
            }
        }

        private static ToastNotificationService CreateToastNotificationService()
        {
            // Without a running WPF application there is no dispatcher, so notifications go to a
            // no-op action and are dropped.
            Action<Action> dispatcher = Application.Current?.Dispatcher != null ? Application.Current.Dispatcher.Invoke : CreateNullAction();

            return new ToastNotificationService("JalsaTix Printing Author Notification", new GlobalisationService(), new LoggerService(), true, null, dispatcher);
        }

        /// <summary>
        /// Used as the dispatcher when no WPF application exists; the action it receives is never
        /// run.
        /// </summary>
        private static Action<Action> CreateNullAction()
        {
            return action => { };
        }

        /// <summary> Method <b>DetermineExtentInMiddle</b> determines an extent and returns it for an element which should be placed in the exact
        /// middle of a layout. This means this method calculates the
        /// remaining free area for the n-axis and p-axis around the given element size with the given layout size.
        /// <para> In other words: This calculates the area which an element consumes. It has the same center as the given layout. </para>
        /// <para> This can be used to generate the area of a legend on the layout or the image to show the current map extent.
        /// </para>
        /// </summary>
        /// <param name="layoutWidth"> Layout width in centimeter </param>
        /// <param name="layoutHeight"> Layout height in centimeter </param>
        /// <param name="elementWidth"> The width of the element which should be placed on the layout </param>
        /// <param name="elementHeight"> The height of the element which should be placed on the layout</param>
        /// <returns> ElementExtent - Area which is on the n-axis and p-axis around the given element size in the middle of the given layout</returns>
        public IElementExtent DetermineExtentInMiddle(double layoutWidth, double layoutHeight, double elementWidth, double elementHeight)
        {
            Notification.ShowNotificationByMessage(NotificationType.Debug, "Start determination of the extent in the middle of the layout!");

            // Only NaN is rejected. Infinity and negative sizes pass through and produce
            // non-finite or inverted extents.
            if (double.IsNaN(layoutWidth) || double.IsNaN(layoutHeight) || double.IsNaN(elementWidth) || double.IsNaN(elementHeight))
            {
                Notification.ShowNotificationByMessage(NotificationType.Error, "At least one of the given dimensions is an invalid double value! Return null!");
                return null;
            }

            Notification.ShowNotificationByMessage(NotificationType.Debug, $"layoutWidth: {layoutWidth}, layoutHeight: {layoutHeight}, elementWidth: {elementWidth}, elementHeight: {elementHeight}");

            // Bottom left
            double xMin = layoutWidth - layoutWidth / 2 - elementWidth / 2;
            double yMin = layoutHeight - layoutHeight / 2 - elementHeight / 2;

            // Top right
            double xMax = layoutWidth - layoutWidth / 2 + elementWidth / 2;
            double yMax = layoutHeight - layoutHeight / 2 + elementHeight / 2;

            ElementExtent extent = new ElementExtent(xMin, xMax, yMin, yMax);

            Notification.ShowNotificationByMessage(NotificationType.Debug, $"Return with result extent xMin = {xMin}, yMin =  = {yMin}, xMax = {xMax}, yMax = {yMax}");

            return extent;
        }

        /// <summary> Method <b>DetermineExtentFillLayout</b> determines an extent and returns it for an element which should fill the whole layout with a
        /// buffer.
        /// <para>
        /// This can be used to generate a map frame which is filled with the maximum extent of the map and fully covers the layout.
        /// </para></summary>
        /// <param name="layoutWidth">Layout width in centimeter</param>
        /// <param name="layoutHeight">Layout height in centimeter</param>
        /// <param name="buffer">Buffer from the edge in centimeters</param>
        /// <returns> ElementExtent - Area which extends the layout, only loosening it by the buffer</returns>
        public IElementExtent DetermineExtentFillLayout(double layoutWidth, double layoutHeight, double buffer)
        {
            Notification.ShowNotificationByMessage(NotificationType.Debug, "Start determination of the extent which fills whole layout!");

            // Only NaN is rejected. A buffer larger than half the layout size gives xMin greater
            // than xMax.
            if (double.IsNaN(layoutWidth) || double.IsNaN(layoutHeight) || double.IsNaN(buffer))
            {
                Notification.ShowNotificationByMessage(NotificationType.Error, "At least one of the given dimensions is an invalid double value! Return null!");
                return null;
            }

            Notification.ShowNotificationByMessage(NotificationType.Debug, $"layoutWidth: {layoutWidth}, layoutHeight: {layoutHeight}, buffer: {buffer}");

            // Bottom left
            double xMin = buffer;
            double yMin = buffer;

            // Top right
            double xMax = layoutWidth - buffer;
            double yMax = layoutHeight - buffer;

            ElementExtent extent = new ElementExtent(xMin, xMax, yMin, yMax);

            Notification.ShowNotificationByMessage(NotificationType.Debug, $"Return with result extent xMin = {xMin}, yMin =  = {yMin}, xMax = {xMax}, yMax = {yMax}");

            return extent;
        }

        /// <summary> Method <b>DeterminePositionForCaption</b> determines a position for an element which is the caption for another element like in a legend.
        /// This mean: It has to look good with all other elements.
        /// <para> This can be used to generate the position of the caption for the legend! </para>
        /// </summary>
        /// <param name="layoutWidth">Layout width in centimeter</param>
        /// <param name="layoutHeight">Layout height in centimeter</param>
        /// <param name="averageCaptionWidth">The average width of all caption text elements which should be added</param>
        /// <param name="averageCaptionHeight">The average height of all caption text elements which should be added</param>
        /// <returns>ElementPosition - Position for a caption element with the average size of all caption elements</returns>
        public IElementPosition DeterminePositionForCaption(double layoutWidth, double layoutHeight, double averageCaptionWidth, double averageCaptionHeight)
        {
            Notification.ShowNotificationByMessage(NotificationType.Debug, "Start determination of the position for caption text element!");

            if (double.IsNaN(layoutWidth) || double.IsNaN(layoutHeight) || double.IsNaN(averageCaptionWidth) || double.IsNaN(averageCaptionHeight))
            {
                Notification.ShowNotificationByMessage(NotificationType.Error, "At least one of the given dimensions is an invalid double value! Return null!");
                return null;
            }

            Notification.ShowNotificationByMessage(NotificationType.Debug, $"layoutWidth: {layoutWidth}, layoutHeight: {layoutHeight}, averageCaptionWidth: {averageCaptionWidth}, averageCaptionHeight: {averageCaptionHeight}");

            // The caption is offset half its height above the layout centre. Layout 200 x 100 with
            // caption 40 x 10 gives position (80, 55).
            double xPos = layoutWidth - (layoutWidth / 2) - (averageCaptionWidth / 2);
            double yPos = layoutHeight - (layoutHeight / 2) + (averageCaptionHeight / 2);

            ElementPosition position = new ElementPosition(xPos, yPos);

            Notification.ShowNotificationByMessage(NotificationType.Debug, $"Return with result position xPos = {xPos}, yPos =  = {yPos}");

            return position;
        }

        /// <summary> Method <b>DeterminePositionForValue</b> determines a position for an element which is the value for another element like a factor in a legend.
        /// This mean: It has to look good with all other elements
        /// <para> This can be used to generate the position of the caption for the legend! </para>
        /// </summary>
        /// <param name="layoutWidth">Layout width in centimeter</param>
        /// <param name="layoutHeight">Layout height in centimeter</param>
        /// <param name="averageValueWidth">The average width of all value text elements which should be added</param>
        /// <param name="averageValueHeight">The average height of all value text elements which should be added</param>
        /// <returns>ElementPosition - Position for an value element with the average size of all caption elements</returns>
        public IElementPosition DeterminePositionForValue(double layoutWidth, double layoutHeight, double averageValueWidth, double averageValueHeight)
        {
            Notification.ShowNotificationByMessage(NotificationType.Debug, "Start determination of the position for value text element!");

            if (double.IsNaN(layoutWidth) || double.IsNaN(layoutHeight) || double.IsNaN(averageValueWidth) || double.IsNaN(averageValueHeight))
            {
                Notification.ShowNotificationByMessage(NotificationType.Error, "At least one of the given dimensions is an invalid double value! Return null!");
                return null;
            }

            Notification.ShowNotificationByMessage(NotificationType.Debug, $"layoutWidth: {layoutWidth}, layoutHeight: {layoutHeight}, averageValueWidth: {averageValueWidth}, averageValueHeight: {averageValueHeight}");

            // The value is offset half its height below the centre, mirroring the caption. Layout
            // 200 x 100 with value 40 x 10 gives (80, 45).
            double xPos = layoutWidth - (layoutWidth / 2) - (averageValueWidth / 2);
            double yPos = layoutHeight - (layoutHeight / 2) - (averageValueHeight / 2);

            ElementPosition position = new ElementPosition(xPos, yPos);

            Notification.ShowNotificationByMessage(NotificationType.Debug, $"Return with result position xPos = {xPos}, yPos =  = {yPos}");

            return position;
        }

        /// <summary> Method <b>PackUriForDarkResource</b> creates a Pack URI for a specific resource stored on the add-ins dark images.
        /// <para>This can be used to generate a URI to an image that should only be used for dark backgrounds or a dark design.
        /// </para>
        /// </summary>
        /// <param name="resourceName">The name of the requested ressource</param>
        /// <returns> A Pack URI for a dark image </returns>
        public Uri PackUriForDarkResource(string resourceName)
        {
            Notification.ShowNotificationByMessage(NotificationType.Debug, "Start determination of the pack URI for dark image!");

            // An empty name is also rejected, although the message mentions only null.
            if (string.IsNullOrEmpty(resourceName))
            {
                Notification.ShowNotificationByMessage(NotificationType.Error, "The given name of the image resource is null! Return null!");
                return null;
            }

            // The URI needs the assembly's short name. CodeBase is a file URI, and the name
            // without extension is taken from it.
            string binaryName = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);

            Notification.ShowNotificationByMessage(NotificationType.Debug, $"Return with pack uri '{$"pack://application:,,,/{binaryName};component/DarkImages/{resourceName}"}'");

            // The resource is expected under the DarkImages folder of this assembly and must be
            // compiled as a Resource.
            return new Uri($"pack://application:,,,/{binaryName};component/DarkImages/{resourceName}", UriKind.Absolute);
        }

        /// <summary> Method <b>BuildDarkImage</b> builds a new image source with a Pack URI for a specific uri stored in the add-in assemblies images
        /// resource.
        /// <para>This can used used to generate the image source for a image in the resource file for an image for a dark design</para>
        /// </summary>
        /// <param name="imageName">The name of the requested ressource</param>
        /// <returns> The image source of a dark image </returns>
        public ImageSource BuildDarkImage(string imageName)
        {
            Notification.ShowNotificationByMessage(NotificationType.Debug, "Start building of dark image!");

            Uri packUri = PackUriForDarkResource(imageName);

            if (packUri == null)
            {
                Notification.ShowNotificationByMessage(NotificationType.Error, "No pack URI returned! Return null!");
                return null;
            }

            Notification.ShowNotificationByMessage(NotificationType.Debug, "Return with new builded dark image from pack URI!");

            // BitmapImage resolves the pack URI. A resource that does not exist fails here or at
            // load time, not when the URI is built.
            return new BitmapImage(packUri);
        }

        /// <summary> Method <b>PackUriForResource</b> creates a Pack URI for a specific resource stored on the add-ins import platform icons.
        /// <para>This can be used to generate a URI to an image that should only be used on import platform</para>
        /// </summary> 
        /// <param name="resourceName">The name of the requested ressource</param>
        /// <returns> A Pack URI for a specific uri stored on the add-ins import platform icons </returns>
        public Uri PackUriForResource(string resourceName)
        {
            Notification.ShowNotificationByMessage(NotificationType.Debug, "Start determination of the pack URI for default image!");

            if (string.IsNullOrEmpty(resourceName))
            {
                Notification.ShowNotificationByMessage(NotificationType.Error, "The given name of the image resource is null! Return null!");
                return null;
            }

            string binaryName = Path.GetFileNameWithoutExtension(Assembly.GetExecutingAssembly().CodeBase);

            Notification.ShowNotificationByMessage(NotificationType.Debug, $"Return with pack uri '{$"pack://application:,,,/{binaryName};component/Images/{resourceName}"}'");

            // Same layout as the dark variant, but the resource is read from the Images folder.
            return new Uri($"pack://application:,,,/{binaryName};component/Images/{resourceName}", UriKind.Absolute);
        }

        /// <summary> Method <b>BuildImage</b> builds a new image source with a Pack URI for a specific uri stored in the add-in assemblies images
        /// resource.
        /// <para>This can used used to generate the image source for a image in the resource file for an image for a default design</para>
        /// </summary>
        /// <param name="imageName">The name of the requested ressource</param>
        /// <returns> The image source of a default image </returns>
        public ImageSource BuildImage(string imageName)
        {
            Notification.ShowNotificationByMessage(NotificationType.Debug, "Start building of default image!");

            Uri packUri = PackUriForResource(imageName);

            if (packUri == null)
            {
                Notification.ShowNotificationByMessage(NotificationType.Error, "No pack URI returned! Return null!");
                return null;
            }

            Notification.ShowNotificationByMessage(NotificationType.Debug, "Return with new builded default image from pack URI!");

            return new BitmapImage(packUri);
        }

        #endregion
    }
}
