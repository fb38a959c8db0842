// Stand-in for Caliburn.Micro's Message.Attach: "[Event Name] = [Action Method(arg, ...)]" (several separated by ';')
// calls a method of the element's data context (or, bubbling up, of a parent's) when the event is raised. Arguments: "$name" special values
// (MessageBinder.SpecialValues), literals, or the name of a data context property.
using System;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows;

[assembly: System.Windows.Markup.XmlnsDefinition("http://www.caliburnproject.org", "Caliburn.Micro")]

namespace Caliburn.Micro
{
    public static class Message
    {
        public static readonly DependencyProperty AttachProperty =
            DependencyProperty.RegisterAttached("Attach", typeof(string), typeof(Message), new PropertyMetadata(null, OnAttachChanged));

        public static string GetAttach(DependencyObject d) => (string)d.GetValue(AttachProperty);

        public static void SetAttach(DependencyObject d, string value) => d.SetValue(AttachProperty, value);

        private static readonly Regex Trigger = new Regex(@"\[\s*Event\s+(\w+)\s*\]\s*=\s*\[\s*Action\s+(\w+)\s*(?:\((.*?)\))?\s*\]");

        private static void OnAttachChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (!(d is FrameworkElement element) || !(e.NewValue is string text))
            {
                return;
            }
            // Only the full bracketed form is recognised. A bare method name, which Caliburn
            // accepts with the element's default event, matches nothing and attaches no handler.
            foreach (Match match in Trigger.Matches(text))
            {
                var eventInfo = element.GetType().GetEvent(match.Groups[1].Value);
                if (eventInfo == null)
                {
                    continue;
                }
                var methodName = match.Groups[2].Value;
                var arguments = match.Groups[3].Success && match.Groups[3].Value.Trim().Length > 0
                    ? match.Groups[3].Value.Split(',').Select(a => a.Trim()).ToArray()
                    : new string[0];
                var target = new Action<object, object>((sender, args) => Invoke(element, methodName, arguments, args));
                var parameters = eventInfo.EventHandlerType.GetMethod("Invoke").GetParameters()
                    .Select(p => System.Linq.Expressions.Expression.Parameter(p.ParameterType, p.Name)).ToArray();
                var body = System.Linq.Expressions.Expression.Invoke(System.Linq.Expressions.Expression.Constant(target),
                    System.Linq.Expressions.Expression.Convert(parameters[0], typeof(object)),
                    System.Linq.Expressions.Expression.Convert(parameters[1], typeof(object)));
                eventInfo.AddEventHandler(element, System.Linq.Expressions.Expression.Lambda(eventInfo.EventHandlerType, body, parameters).Compile());
            }
        }

        private static void Invoke(FrameworkElement element, string methodName, string[] arguments, object eventArgs)
        {
            // as Caliburn's ActionMessage, the message bubbles up to the first data context that has the method
            // (an item template reaches its view model; $dataContext stays the element's own)
            object target = null;
            System.Reflection.MethodInfo method = null;
            for (DependencyObject current = element; method == null && current != null;
                 current = (current is System.Windows.Media.Visual ? System.Windows.Media.VisualTreeHelper.GetParent(current) : null) ?? LogicalTreeHelper.GetParent(current))
            {
                target = (current as FrameworkElement)?.DataContext;
                method = target?.GetType().GetMethods().FirstOrDefault(m => m.Name == methodName && m.GetParameters().Length == arguments.Length);
            }
            if (method == null)
            {
                // A method that no data context on the way up provides is dropped silently.
                // Caliburn's action message throws an exception in that case by default.
                return;
            }
            var context = new ActionExecutionContext { Source = element, EventArgs = eventArgs, Target = target };
            var values = method.GetParameters().Select((p, i) => Convert(ArgumentValue(arguments[i], context), p.ParameterType)).ToArray();
            method.Invoke(target, values);
        }

        private static object ArgumentValue(string argument, ActionExecutionContext context)
        {
            if (argument.StartsWith("$") && MessageBinder.SpecialValues.TryGetValue(argument, out var special))
            {
                return special(context);
            }
            if (argument.StartsWith("'") && argument.EndsWith("'") && argument.Length >= 2)
            {
                return argument.Substring(1, argument.Length - 2);
            }
            var property = context.Target?.GetType().GetProperty(argument);
            return property != null ? property.GetValue(context.Target) : argument;
        }

        private static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value))
            {
                return value;
            }
            return System.Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, System.Globalization.CultureInfo.InvariantCulture);
        }
    }
}
