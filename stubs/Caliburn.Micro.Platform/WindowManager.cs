// Stand-in for Caliburn.Micro's WPF window manager: shows a view model in a window, as a dialog or not.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Interop;

namespace Caliburn.Micro
{
    public interface IWindowManager
    {
        /// <summary>Shows the view model modally; returns when the window has closed.</summary>
        Task<bool?> ShowDialogAsync(object rootModel, object context = null, IDictionary<string, object> settings = null);

        /// <summary>Shows the view model in a non-modal window.</summary>
        Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null);
    }

    public class WindowManager : IWindowManager
    {
        /// <summary>
        /// Kept only by this stub: it holds each window while ShowDialog runs, so the close action
        /// in XamlPlatformProvider sets DialogResult only on these windows.
        /// </summary>
        private static readonly HashSet<Window> ModalWindows = new HashSet<Window>();

        internal static bool IsModal(Window window) => ModalWindows.Contains(window);

        public virtual async Task<bool?> ShowDialogAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var window = await CreateWindowAsync(rootModel, true, context, settings);
            ModalWindows.Add(window);
            try
            {
                return window.ShowDialog();
            }
            finally
            {
                ModalWindows.Remove(window);
            }
        }

        public virtual async Task ShowWindowAsync(object rootModel, object context = null, IDictionary<string, object> settings = null)
        {
            var window = await CreateWindowAsync(rootModel, false, context, settings);
            window.Show();
        }

        protected virtual async Task<Window> CreateWindowAsync(object rootModel, bool isDialog, object context, IDictionary<string, object> settings)
        {
            var view = EnsureWindow(rootModel, ViewLocator.LocateForModel(rootModel, null, context), isDialog);
            ViewModelBinder.Bind(rootModel, view, context);

            // Set once from DisplayName, replacing any title; Caliburn.Micro instead binds Title
            // to DisplayName, and only when the title is empty and unbound.
            if (rootModel is IHaveDisplayName haveDisplayName && !string.IsNullOrEmpty(haveDisplayName.DisplayName))
            {
                view.Title = haveDisplayName.DisplayName;
            }
            ApplySettings(view, settings);

            await ScreenExtensions.TryActivateAsync(rootModel);
            if (rootModel is IDeactivate)
            {
                view.Closed += async (sender, args) => await ScreenExtensions.TryDeactivateAsync(rootModel, true);
            }
            if (rootModel is IGuardClose guardClose)
            {
                var closingChecked = false;
                view.Closing += (sender, args) =>
                {
                    if (closingChecked || args.Cancel)
                    {
                        return;
                    }
                    var canClose = guardClose.CanCloseAsync();
                    if (canClose.IsCompleted)
                    {
                        args.Cancel = !canClose.Result;
                        return;
                    }
                    // the guard answers later: keep the window open and close it once it agrees
                    args.Cancel = true;
                    canClose.ContinueWith(t =>
                    {
                        if (t.Status == TaskStatus.RanToCompletion && t.Result)
                        {
                            closingChecked = true;
                            view.Close();
                        }
                    }, TaskScheduler.FromCurrentSynchronizationContext());
                };
            }
            return view;
        }

        protected virtual Window EnsureWindow(object model, object view, bool isDialog)
        {
            if (view is Window window)
            {
                var owner = InferOwnerOf(window);
                // Set for dialogs and plain windows alike; Caliburn.Micro gives a located window
                // an owner only when isDialog is true.
                if (owner != null && !ReferenceEquals(owner, window) && window.Owner == null)
                {
                    window.Owner = owner;
                }
                return window;
            }
            window = new Window
            {
                Content = view,
                SizeToContent = SizeToContent.WidthAndHeight,
                WindowStartupLocation = WindowStartupLocation.CenterOwner
            };
            var inferred = InferOwnerOf(window);
            if (inferred != null)
            {
                window.Owner = inferred;
            }
            else
            {
                window.WindowStartupLocation = WindowStartupLocation.CenterScreen;
            }
            return window;
        }

        /// <summary>The active window of the application (not the window itself) owns a new window.</summary>
        protected virtual Window InferOwnerOf(Window window)
        {
            var application = Application.Current;
            if (application == null)
            {
                return null;
            }
            // Takes MainWindow even if it was never shown; Caliburn.Micro skips it then, as WPF
            // refuses such a window as owner.
            var active = application.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive) ?? application.MainWindow;
            return ReferenceEquals(active, window) ? null : active;
        }

        private static void ApplySettings(object target, IDictionary<string, object> settings)
        {
            if (settings == null)
            {
                return;
            }
            foreach (var pair in settings)
            {
                target.GetType().GetProperty(pair.Key, BindingFlags.Public | BindingFlags.Instance)?.SetValue(target, pair.Value, null);
            }
        }
    }
}
