/*
 * Routes toast notifications to notification areas kept in a static list. Attaching the
 * AdornedToastNotificationArea property to a UI element adds a ToastNotificationAdorner for that
 * area to the element's adorner layer once the element has loaded. An area is removed from the
 * list when its window closes. Show moves onto the manager's dispatcher and then passes the
 * notification to every matching registered area.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Threading;
using Infragistics.Windows.Ribbon;

namespace Ixvetia.Standalone.Shared.ToastNotifications
{
	/// <summary>
	/// Handelt das Anzeigen von Benachrichtigungen
	/// </summary>
	public class ToastNotificationManager
	{
		/// <summary>
		/// Identifiziert eine zugewiesene Nachrichtenzone
		/// </summary>
		public static readonly DependencyProperty AdornedToastNotificationAreaProperty = DependencyProperty
			.RegisterAttached("AdornedToastNotificationArea", typeof(ToastNotificationArea), typeof(ToastNotificationManager),
				new PropertyMetadata(null, OnAdornedToastNotificationAreaChanged));

		/// <summary>
		/// Shared by all manager instances; add and remove lock on the list itself.
		/// </summary>
		private static readonly List<ToastNotificationArea> ToastNotificationAreas =
			new List<ToastNotificationArea>();
		private Dispatcher _dispatcher;

		public static ToastNotificationArea GetAdornedToastNotificationArea(DependencyObject o)
		{
			return (ToastNotificationArea) o.GetValue(AdornedToastNotificationAreaProperty);
		}

		public static void SetAdornedToastNotificationArea(DependencyObject o, ToastNotificationArea value)
		{
			o.SetValue(AdornedToastNotificationAreaProperty, value);
		}

		private static void OnAdornedToastNotificationAreaChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
		{
			if (!(d is UIElement uiElement))
			{
				return;
			}
			// Deferred to Loaded priority so the element is in the visual tree and has an adorner
			// layer; if no layer is found, no adorner is added.
			uiElement.Dispatcher.BeginInvoke(DispatcherPriority.Loaded, (Action) delegate
			{
				var parent = System.Windows.Window.GetWindow(d);
				var layer = AdornerLayer.GetAdornerLayer(uiElement);
				if (layer != null)
				{
					var adorner = new ToastNotificationAdorner(uiElement, e.NewValue as ToastNotificationArea);
					layer.Add(adorner);
					var ribbonWindow = uiElement as RibbonWindowContentHost;
					if (ribbonWindow?.Ribbon?.ApplicationMenu2010 != null)
					{
						// Opening the ribbon's application menu removes the adorner and adds it
						// again, appending it to the end of the layer.
						ribbonWindow.Ribbon.ApplicationMenu2010.Opened += (sender, eventArgs) =>
						{
							ReAddAdorner(adorner);
						};
					}
					if (ribbonWindow?.Ribbon?.ApplicationMenu != null)
					{
						((MenuToolBase) ribbonWindow.Ribbon.ApplicationMenu).Opened += (sender, eventArgs) =>
						{
							ReAddAdorner(adorner);
						};
					}
					
				}
			});
		}

		private static void ReAddAdorner(Adorner adorner)
		{
			AdornerLayer.GetAdornerLayer(adorner.AdornedElement).Remove(adorner);
			AdornerLayer.GetAdornerLayer(adorner.AdornedElement).Add(adorner);
		}

		/// <summary>
		/// Without an argument, falls back to the application dispatcher, then to the current
		/// thread's dispatcher.
		/// </summary>
		public ToastNotificationManager(Dispatcher dispatcher = null)
		{
			dispatcher = dispatcher ?? Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
			_dispatcher = dispatcher;
		}

		internal static void RegisterToastNotificationArea(ToastNotificationArea area)
		{
			lock (ToastNotificationAreas)
			{
				ToastNotificationAreas.Add(area);
			}
			// An area that has not loaded yet may have no window, so the Closed hook is attached
			// after Loaded; a loaded area hooks its window at once.
			if (!area.IsLoaded)
			{
				area.Loaded += (sender, eventArgs) =>
				{
					var window = System.Windows.Window.GetWindow(area);
					if (window != null)
					{
						window.Closed += (o, args) =>
						{
							UnregisterToastNotificationArea(area);
						};
					}
				};
			}
			else
			{
				var window = System.Windows.Window.GetWindow(area);
				if (window != null)
				{
					window.Closed += (sender, eventArgs) =>
					{
						UnregisterToastNotificationArea(area);
					};
				}
			}
		}

		internal static void UnregisterToastNotificationArea(ToastNotificationArea area)
		{
			// Any exception during removal is swallowed.
			try
			{
				lock (ToastNotificationAreas)
				{
					ToastNotificationAreas.Remove(area);
				}
			}
			catch (Exception)
			{
			}
		}

		public void Show(object notification, TimeSpan? duration, string areaName = "",
			Action<MouseButton> onClick = null, Action onClose = null, bool closeOnClick = true)
		{
			// When called from another thread, Show posts itself to the dispatcher and returns
			// without waiting.
			if (!_dispatcher.CheckAccess())
			{
				_dispatcher.BeginInvoke((Action)(() => Show(notification, duration, areaName, onClick, onClose, closeOnClick)));
				return;
			}

			ShowInAreas(notification, duration, areaName, onClick, onClose, closeOnClick);
		}

		private static void ShowInAreas(object notification, TimeSpan? duration = default, string areaName = "", Action<MouseButton> onClick = null, Action onClose = null, bool closeOnClick = true)
		{
			ToastNotificationAreas.ForEach(delegate (ToastNotificationArea area)
			{
				// A null or empty areaName reaches every registered area; otherwise only areas
				// whose Name equals it, e.g. "Main" skips an area named "Side".
				if (string.IsNullOrEmpty(areaName) || areaName.Equals(area.Name))
				{
					area.Show(notification, duration, onClick, onClose, closeOnClick);
				}
			});
		}
	}
}
