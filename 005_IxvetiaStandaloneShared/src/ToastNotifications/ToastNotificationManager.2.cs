/*
 * Shows toast notifications in every registered ToastNotificationArea, or only in the one with a
 * given name. Setting the attached AdornedToastNotificationArea property on an element places a
 * ToastNotificationAdorner for that area on the element's adorner layer. Areas add themselves
 * through Register and drop out when their window closes. The list is static, so every manager
 * instance shows into the same areas, and Show moves onto the manager's dispatcher before touching
 * any area.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Threading;
using Infragistics.Windows.Ribbon;
using Ixvetia.Standalone.Shared.Event;
using Ixvetia.XmlModel;

namespace Ixvetia.Standalone.Shared.ToastNotifications
{
    public class ToastNotificationManager
    {
        #region fields

        private readonly Dispatcher dispatcher;

        #endregion

        #region attached props

        public static readonly DependencyProperty AdornedToastNotificationAreaProperty =
            DependencyProperty.RegisterAttached (
                "AdornedToastNotificationArea",
                typeof (ToastNotificationArea),
                typeof (ToastNotificationManager),
                new PropertyMetadata (null, Callback));

        public static ToastNotificationArea GetAdornedToastNotificationArea (DependencyObject o)
        {
            return (ToastNotificationArea) o.GetValue (AdornedToastNotificationAreaProperty);
        }

        public static void SetAdornedToastNotificationArea (DependencyObject o, ToastNotificationArea value)
        {
            o.SetValue (AdornedToastNotificationAreaProperty, value);
        }

        private static void Callback(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var element = d as UIElement;
            if (element == null)
                return;

            // The adorner work is deferred to Loaded priority so it runs once the element's tree
            // can supply an adorner layer; if none is found, no adorner is added.
            element.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action)(() =>
            {                
                var window = Window.GetWindow(d);
                var layer = AdornerLayer.GetAdornerLayer(element);
                if (layer == null) 
                    return;

                var adorner = new ToastNotificationAdorner(element, e.NewValue as ToastNotificationArea);
                layer.Add(adorner);

                // a ribbon application menu steals focus, which triggers the closing of the notifications 
                var ribbon = element as RibbonWindowContentHost;
                if (ribbon?.Ribbon?.ApplicationMenu2010 != null)
                    ribbon.Ribbon.ApplicationMenu2010.Opened += (o, args) => MoveToTop (adorner);

                if (ribbon?.Ribbon?.ApplicationMenu != null)
                    ribbon.Ribbon.ApplicationMenu.Opened += (o, args) => MoveToTop (adorner);
            }));
        }

        /// <summary>
        /// Removing and re-adding puts the adorner last among the layer's children, so it is drawn
        /// above the other adorners there.
        /// </summary>
        private static void MoveToTop (Adorner adorner)
        {
            // move passed adorner to top of adorner layer, cheap way
            var layer = AdornerLayer.GetAdornerLayer ((Visual) adorner.AdornedElement);
            layer.Remove (adorner);
            layer.Add (adorner);
        }

        #endregion

        #region toast notification areas

        /// <summary>
        /// Keeps track of all availiable toastareas
        /// </summary>
        private static readonly List<ToastNotificationArea> ToastAreas = new List<ToastNotificationArea> ();

        public ToastNotificationManager (Dispatcher dispatcher = null)
        {
            // The parameter shadows the field, so this line only resolves the fallback: the given
            // dispatcher, else the application's, else the one for the calling thread.
            dispatcher = dispatcher ?? Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
            
            this.dispatcher = dispatcher;
        }

        internal static void Register(ToastNotificationArea area)
        {
            lock (ToastAreas)
                ToastAreas.Add(area);

            // Window.GetWindow finds no window before the area is loaded, so in that case the
            // Closed hook is attached from the Loaded handler.
            if (!area.IsLoaded)
            {
                area.Loaded += (o, e) => {
                    var window = Window.GetWindow(area);
                    if (window != null)
                        window.Closed += (o1, a) => Unregister(area);
                };
            }
            else
            {
                var window = Window.GetWindow(area);
                if(window != null)
                    window.Closed += (o, e) => Unregister(area); 
            }
        }

        internal static void Unregister (ToastNotificationArea area)
        {
            // Any exception from the removal is swallowed, so unregistering never throws into the
            // window's Closed handler.
            try
            {
                lock (ToastAreas)
                    ToastAreas.Remove (area);
            }
            catch (Exception)
            {
            }
        }

        #endregion

        public void Show (object notification, TimeSpan? duration, string areaName = "", Action<MouseButton> onClick = null, Action onClose = null, bool closeOnClick = true)
        {
            // Calls from another thread are re-posted to the dispatcher and return at once, so the
            // notification appears asynchronously.
            if (!dispatcher.CheckAccess ())
            {
                dispatcher.BeginInvoke ((Action) (() => this.Show (notification, duration, areaName, onClick, onClose, closeOnClick)));
                return;
            }

            ShowInAreas (notification, duration, areaName, onClick, onClose, closeOnClick);
        }

        /// <summary>
        /// Shows the given notification for the given duration
        /// </summary>
        /// <param name="notification"></param>
        /// <param name="duration">If null, won't close the notification automatically</param>
        /// <param name="areaName"></param>
        /// <param name="onClick">Action that occurs when notification is clicked</param>
        /// <param name="onClose"></param>
        /// <param name="closeOnClick"></param>
        private static void ShowInAreas(object notification, TimeSpan? duration = null, string areaName = "", 
            Action<MouseButton> onClick = null, Action onClose = null, bool closeOnClick = true)
        {
            ToastAreas.ForEach (area =>
            {
                // A null or empty name targets all areas. Otherwise string.Equals compares
                // ordinally and case-sensitively, so "Main" matches an area named Main but not one
                // named main.
                if (string.IsNullOrEmpty (areaName) || areaName.Equals (area.Name))
                    area.Show (
                        notification,
                        duration,
                        onClick,
                        onClose, 
                        closeOnClick);
            }
            );
        }
    }
}
