// Stand-in for the ArcGIS Pro host's SDK (ArcGIS.Desktop.Framework and .Contracts, .Dialogs, .Threading.Tasks): modules,
// buttons, galleries, custom controls, customization filters, notifications, message boxes and the queued task.
// There is no ribbon or window: a host loads the add-ins' modules (AddModule, from their Config.daml ids), creates their
// plug-ins and drives them (Button.Execute, Gallery.OpenDropDown/Click); notifications and questions go to the console.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq.Expressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using ArcGIS.Desktop.Framework.Contracts;

namespace ArcGIS.Desktop.Framework
{
    public enum ApplicationTheme
    {
        Default,
        Dark
    }

    public class Notification
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public string ImageUrl { get; set; }
    }

    public static class FrameworkApplication
    {
        private static readonly Dictionary<string, Func<Module>> ModuleFactories = new Dictionary<string, Func<Module>>();
        private static readonly Dictionary<string, Module> Modules = new Dictionary<string, Module>();
        private static readonly List<CustomizationFilter> Filters = new List<CustomizationFilter>();

        public static ApplicationTheme ApplicationTheme { get; set; } = ApplicationTheme.Default;

        /// <summary>Host side: declares a module of an add-in by its Config.daml id; it is created on the first FindModule.</summary>
        public static void AddModule(string id, Func<Module> create)
        {
            lock (Modules) ModuleFactories[id] = create;
        }

        /// <summary>Returns the module with the Config.daml id, creating it on first use; null for an unknown id.</summary>
        public static Module FindModule(string id)
        {
            Func<Module> create;
            lock (Modules)
            {
                if (Modules.TryGetValue(id, out var module)) return module;
                if (!ModuleFactories.TryGetValue(id, out create)) return null;
            }
            var created = create();
            lock (Modules)
            {
                if (Modules.TryGetValue(id, out var module)) return module;
                Modules[id] = created;
            }
            return created;
        }

        /// <summary>Host side: unloads every loaded module (Uninitialize) as Pro does when it closes.</summary>
        public static void Close()
        {
            List<Module> modules;
            lock (Modules)
            {
                modules = new List<Module>(Modules.Values);
                Modules.Clear();
            }
            foreach (var module in modules) module.Unload();
        }

        public static void AddNotification(Notification notification)
        {
            Console.WriteLine($"[Notification] {notification.Title}: {notification.Message}");
        }

        public static void RegisterCustomizationFilter(CustomizationFilter filter)
        {
            lock (Filters) Filters.Add(filter);
        }

        public static void UnregisterCustomizationFilter(CustomizationFilter filter)
        {
            lock (Filters) Filters.Remove(filter);
        }

        /// <summary>Asks every registered filter; false when one of them blocks the command.</summary>
        internal static bool MayExecute(string id)
        {
            CustomizationFilter[] filters;
            lock (Filters) filters = Filters.ToArray();
            foreach (var filter in filters)
                if (!filter.CommandToExecute(id)) return false;
            return true;
        }
    }
}

namespace ArcGIS.Desktop.Framework.Contracts
{
    public abstract class Module
    {
        protected virtual bool CanUnload() => true;

        protected virtual void Uninitialize()
        {
        }

        internal void Unload()
        {
            if (CanUnload()) Uninitialize();
        }
    }

    public abstract class CustomizationFilter
    {
        protected virtual bool OnCommandToExecute(string ID) => true;

        internal bool CommandToExecute(string id) => OnCommandToExecute(id);
    }

    public abstract class PlugIn : INotifyPropertyChanged
    {
        private bool _enabled = true;

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>The Config.daml id; the host sets it when it creates the plug-in.</summary>
        public string ID { get; set; }

        public bool Enabled
        {
            get => _enabled;
            set => SetProperty(ref _enabled, value, () => Enabled);
        }

        protected void SetProperty<T>(ref T field, T value, Expression<Func<T>> property)
        {
            field = value;
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(((MemberExpression)property.Body).Member.Name));
        }
    }

    public abstract class Button : PlugIn
    {
        protected virtual void OnClick()
        {
        }

        /// <summary>Host side: a click; a disabled button ignores it, and the customization filters are asked first.</summary>
        public void Execute()
        {
            if (Enabled && FrameworkApplication.MayExecute(ID)) OnClick();
        }
    }

    public class GalleryItem
    {
        public GalleryItem(string text, object icon = null, string tooltip = null, string group = null)
        {
            Text = text;
        }

        public string Text { get; }
        public string Caption => Text;
    }

    public abstract class Gallery : PlugIn
    {
        public ObservableCollection<object> ItemCollection { get; } = new ObservableCollection<object>();

        public object SelectedItem { get; set; }

        protected void Add(object item) => ItemCollection.Add(item);

        protected void RemoveAt(int index) => ItemCollection.RemoveAt(index);

        protected void ClearSelection() => SelectedItem = null;

        protected virtual void OnDropDownOpened()
        {
        }

        protected virtual void OnClick(GalleryItem item)
        {
        }

        /// <summary>Host side: the user opens the gallery's drop-down.</summary>
        public void OpenDropDown() => OnDropDownOpened();

        /// <summary>Host side: the user picks an item; the customization filters are asked first.</summary>
        public void Click(GalleryItem item)
        {
            SelectedItem = item;
            if (FrameworkApplication.MayExecute(ID)) OnClick(item);
        }
    }

    public abstract class CustomControl : PlugIn
    {
    }
}

namespace ArcGIS.Desktop.Framework.Dialogs
{
    public static class MessageBox
    {
        /// <summary>No window: the question is written to the console and answered with the default result.</summary>
        public static MessageBoxResult Show(string messageText, string caption, MessageBoxButton button, MessageBoxImage icon, MessageBoxResult defaultResult)
        {
            Console.WriteLine($"[MessageBox] {caption}: {messageText} -> {defaultResult}");
            return defaultResult;
        }
    }
}

namespace ArcGIS.Desktop.Framework.Threading.Tasks
{
    /// <summary>
    /// Runs work on the one main CIM thread, in the order queued; work queued from that thread runs at once.
    /// </summary>
    public static class QueuedTask
    {
        private static readonly BlockingCollection<Action> Queue = new BlockingCollection<Action>();
        private static readonly Thread MainCimThread = StartThread();

        private static Thread StartThread()
        {
            var thread = new Thread(() =>
            {
                foreach (var work in Queue.GetConsumingEnumerable()) work();
            }) { IsBackground = true, Name = "QueuedTask MCT" };
            thread.Start();
            return thread;
        }

        private static bool OnWorker => Thread.CurrentThread == MainCimThread;

        public static Task Run(Action action)
        {
            var completion = new TaskCompletionSource<object>(TaskCreationOptions.RunContinuationsAsynchronously);
            Action work = () =>
            {
                try
                {
                    action();
                    completion.SetResult(null);
                }
                catch (Exception ex)
                {
                    completion.SetException(ex);
                }
            };
            if (OnWorker) work();
            else Queue.Add(work);
            return completion.Task;
        }
    }
}
