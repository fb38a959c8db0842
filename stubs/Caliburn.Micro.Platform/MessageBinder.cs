// Stand-in for Caliburn.Micro's MessageBinder: the table of special action parameter values.
using System;
using System.Collections.Generic;
using System.Windows;

namespace Caliburn.Micro
{
    /// <summary>Stand-in: what an action handler is called with.</summary>
    public class ActionExecutionContext
    {
        public FrameworkElement Source { get; set; }

        public object EventArgs { get; set; }

        public object Target { get; set; }
    }

    public static class MessageBinder
    {
        /// <summary>Values of "$name" action parameters, by lower-case name.</summary>
        public static readonly IDictionary<string, Func<ActionExecutionContext, object>> SpecialValues =
            new Dictionary<string, Func<ActionExecutionContext, object>>(StringComparer.OrdinalIgnoreCase)
            {
                { "$eventargs", c => c.EventArgs },
                { "$source", c => c.Source },
                { "$datacontext", c => c.Source?.DataContext }
            };
    }
}
