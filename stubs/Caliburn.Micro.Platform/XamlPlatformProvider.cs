// Stand-in for Caliburn.Micro's WPF platform provider: UI-thread marshalling over the application dispatcher,
// view load hooks and the close action used by Screen.TryCloseAsync.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Threading;

namespace Caliburn.Micro
{
    public class XamlPlatformProvider : IPlatformProvider
    {
        private readonly Dispatcher _dispatcher;

        public XamlPlatformProvider()
        {
            _dispatcher = Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
        }

        /// <summary>
        /// Always false here; Caliburn.Micro asks WPF's designer properties.
        /// </summary>
        public bool InDesignMode => false;

        public bool PropertyChangeNotificationsOnUIThread => true;

        private bool CheckAccess() => _dispatcher == null || _dispatcher.CheckAccess();

        public void BeginOnUIThread(Action action) => _dispatcher.BeginInvoke(action);

        public Task OnUIThreadAsync(Func<Task> action)
        {
            if (CheckAccess())
            {
                return action();
            }
            return _dispatcher.InvokeAsync(action).Task.Unwrap();
        }

        public void OnUIThread(Action action)
        {
            if (CheckAccess())
            {
                action();
            }
            else
            {
                _dispatcher.Invoke(action);
            }
        }

        /// <summary>
        /// Returns the view unchanged; Caliburn.Micro steps past a view it generated to its
        /// content.
        /// </summary>
        public object GetFirstNonGeneratedView(object view) => view;

        public void ExecuteOnFirstLoad(object view, Action<object> handler)
        {
            if (!(view is FrameworkElement element) || element.IsLoaded)
            {
                handler(view);
                return;
            }
            RoutedEventHandler loaded = null;
            loaded = (sender, args) =>
            {
                element.Loaded -= loaded;
                handler(view);
            };
            element.Loaded += loaded;
        }

        public void ExecuteOnLayoutUpdated(object view, Action<object> handler)
        {
            if (!(view is FrameworkElement element))
            {
                handler(view);
                return;
            }
            EventHandler updated = null;
            updated = (sender, args) =>
            {
                element.LayoutUpdated -= updated;
                handler(view);
            };
            element.LayoutUpdated += updated;
        }

        /// <summary>Closes the window that shows one of the views; a modal window gets the dialog result.</summary>
        public Func<System.Threading.CancellationToken, Task> GetViewCloseAction(object viewModel, ICollection<object> views, bool? dialogResult)
        {
            // Unlike Caliburn.Micro, no conductor parent of the view model is asked first, and a
            // nested view's window is used; a non-modal window is closed rather than given a
            // DialogResult.
            var window = views.Select(v => v as Window ?? (v is DependencyObject d ? Window.GetWindow(d) : null))
                .FirstOrDefault(w => w != null);
            return token =>
            {
                if (window != null)
                {
                    if (dialogResult != null && WindowManager.IsModal(window))
                    {
                        window.DialogResult = dialogResult;
                    }
                    else
                    {
                        window.Close();
                    }
                }
                return Task.CompletedTask;
            };
        }
    }
}
