// Stand-in for Caliburn.Micro's ConventionManager and ViewModelBinder: binds the named elements of a view to the
// view model's properties and methods of the same name (x:Name convention).
using System;
using System.Collections;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Caliburn.Micro
{
    public static class ConventionManager
    {
        /// <summary>Called for each convention binding of a property; lets the application set validation.</summary>
        public static Action<Binding, Type, PropertyInfo> ApplyValidation = (binding, viewModelType, property) =>
        {
            // Only INotifyDataErrorInfo is handled. Caliburn's default also sets
            // ValidatesOnDataErrors when the view model implements IDataErrorInfo.
            if (typeof(System.ComponentModel.INotifyDataErrorInfo).IsAssignableFrom(viewModelType))
            {
                binding.ValidatesOnNotifyDataErrors = true;
            }
        };

        internal static DependencyProperty DefaultProperty(FrameworkElement element)
        {
            switch (element)
            {
                case TextBox _: return TextBox.TextProperty;
                case TextBlock _: return TextBlock.TextProperty;
                case ToggleButton _: return ToggleButton.IsCheckedProperty;
                case ButtonBase _: return ContentControl.ContentProperty;
                case Selector _: return ItemsControl.ItemsSourceProperty;
                case ItemsControl _: return ItemsControl.ItemsSourceProperty;
                case ContentControl _: return View.ModelProperty;
                case Image _: return Image.SourceProperty;
                case RangeBase _: return RangeBase.ValueProperty;
                case DatePicker _: return DatePicker.SelectedDateProperty;
                case PasswordBox _: return null;
                default: return FrameworkElement.DataContextProperty;
            }
        }

        internal static string Singularize(string name)
        {
            if (name.EndsWith("ies")) return name.Substring(0, name.Length - 3) + "y";
            if (name.EndsWith("s")) return name.Substring(0, name.Length - 1);
            return name;
        }
    }

    public static class ViewModelBinder
    {
        /// <summary>Sets the view's data context, binds its named elements and attaches the view to the model.</summary>
        public static void Bind(object viewModel, DependencyObject view, object context)
        {
            if (view is FrameworkElement element)
            {
                element.DataContext = viewModel;
                BindNamedElements(viewModel, element);
            }
            if (viewModel is IViewAware viewAware)
            {
                viewAware.AttachView(view, context);
            }
        }

        private static void BindNamedElements(object viewModel, FrameworkElement view)
        {
            var type = viewModel.GetType();
            foreach (var element in NamedElements(view))
            {
                var name = element.Name;
                var method = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .Where(m => m.Name == name && m.ReturnType != typeof(string) && !m.IsSpecialName)
                    .OrderBy(m => m.GetParameters().Length).FirstOrDefault();
                // Only buttons and menu items get a same-named method attached here. Caliburn also
                // attaches such methods to other elements through each element type's default
                // event, such as SelectionChanged on a selector or TextChanged on a text box.
                if (method != null && (element is ButtonBase || element is MenuItem))
                {
                    BindAction(viewModel, method, element);
                    continue;
                }
                var path = name.Replace('_', '.');
                var property = type.GetProperty(path.Split('.')[0], BindingFlags.Public | BindingFlags.Instance);
                if (property == null)
                {
                    continue;
                }
                var target = ConventionManager.DefaultProperty(element);
                if (target == null || element.GetBindingExpression(target) != null)
                {
                    continue;
                }
                var binding = new Binding(path)
                {
                    Mode = property.CanWrite && target != View.ModelProperty && target != ItemsControl.ItemsSourceProperty ? BindingMode.TwoWay : BindingMode.OneWay,
                    UpdateSourceTrigger = UpdateSourceTrigger.PropertyChanged
                };
                ConventionManager.ApplyValidation(binding, type, property);
                element.SetBinding(target, binding);

                if (element is Selector selector && selector.GetBindingExpression(Selector.SelectedItemProperty) == null)
                {
                    var selected = new[] { "Selected" + ConventionManager.Singularize(name), "Active" + ConventionManager.Singularize(name), "Current" + ConventionManager.Singularize(name) }
                        .Select(n => type.GetProperty(n)).FirstOrDefault(p => p != null);
                    if (selected != null)
                    {
                        selector.SetBinding(Selector.SelectedItemProperty, new Binding(selected.Name) { Mode = selected.CanWrite ? BindingMode.TwoWay : BindingMode.OneWay });
                    }
                }
                if (element is ItemsControl items && items.ItemTemplate == null && string.IsNullOrEmpty(items.DisplayMemberPath) && items.ItemTemplateSelector == null)
                {
                    items.ItemTemplate = View.DefaultItemTemplate;
                }
            }
        }

        private static void BindAction(object viewModel, MethodInfo method, FrameworkElement button)
        {
            var click = button is MenuItem ? MenuItem.ClickEvent : ButtonBase.ClickEvent;
            button.AddHandler(click, (RoutedEventHandler)((sender, args) =>
            {
                var parameters = method.GetParameters();
                // Each argument comes only from the event args, the parameter's declared default
                // or the type's default value. Caliburn instead fills a parameter from the named
                // view element or special value that matches the parameter's name.
                var values = parameters.Select(p => typeof(RoutedEventArgs).IsAssignableFrom(p.ParameterType) ? args
                    : p.HasDefaultValue ? p.DefaultValue
                    : p.ParameterType.IsValueType ? Activator.CreateInstance(p.ParameterType) : null).ToArray();
                method.Invoke(viewModel, values);
            }));
            var guard = viewModel.GetType().GetProperty("Can" + method.Name);
            if (guard != null && guard.PropertyType == typeof(bool))
            {
                button.SetBinding(UIElement.IsEnabledProperty, new Binding(guard.Name));
            }
        }

        private static System.Collections.Generic.IEnumerable<FrameworkElement> NamedElements(DependencyObject root)
        {
            foreach (var child in LogicalTreeHelper.GetChildren(root).OfType<DependencyObject>())
            {
                if (child is FrameworkElement element && !string.IsNullOrEmpty(element.Name))
                {
                    yield return element;
                }
                // a nested view (user control, window) binds its own view model
                if (child is UserControl || child is Window)
                {
                    continue;
                }
                foreach (var nested in NamedElements(child))
                {
                    yield return nested;
                }
            }
        }
    }

    /// <summary>Stand-in: attached property that shows a view model through its located view.</summary>
    public static class View
    {
        public static readonly DependencyProperty ModelProperty =
            DependencyProperty.RegisterAttached("Model", typeof(object), typeof(View), new PropertyMetadata(null, OnModelChanged));

        public static object GetModel(DependencyObject d) => d.GetValue(ModelProperty);

        public static void SetModel(DependencyObject d, object value) => d.SetValue(ModelProperty, value);

        internal static readonly DataTemplate DefaultItemTemplate = CreateDefaultItemTemplate();

        private static DataTemplate CreateDefaultItemTemplate()
        {
            var factory = new FrameworkElementFactory(typeof(ContentControl));
            factory.SetBinding(ModelProperty, new Binding());
            return new DataTemplate { VisualTree = factory };
        }

        private static void OnModelChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is ContentControl host))
            {
                return;
            }
            var model = e.NewValue;
            if (model == null || model is string || model.GetType().IsPrimitive || model is UIElement)
            {
                host.Content = model;
                return;
            }
            var view = ViewLocator.LocateForModel(model, host, null);
            if (view is TextBlock && !(model is IViewAware))
            {
                host.Content = model.ToString();
                return;
            }
            ViewModelBinder.Bind(model, view, null);
            host.Content = view;
        }
    }
}
