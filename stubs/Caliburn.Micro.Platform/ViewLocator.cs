// Stand-in for Caliburn.Micro's ViewLocator: finds the view type of a view model by name
// ("...ViewModel" -> "...View") in the assemblies the bootstrapper selects, and creates the view.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Caliburn.Micro
{
    /// <summary>Stand-in: the assemblies searched for views.</summary>
    public static class AssemblySource
    {
        public static readonly List<System.Reflection.Assembly> Instance = new List<System.Reflection.Assembly>();
    }

    public static class ViewLocator
    {
        /// <summary>Gives the view type for a view model type (null when none exists).</summary>
        public static Func<Type, DependencyObject, object, Type> LocateTypeForModelType = (modelType, displayLocation, context) =>
        {
            var name = modelType.FullName;
            if (name == null)
            {
                return null;
            }
            var tick = name.IndexOf('`');
            if (tick >= 0)
            {
                name = name.Substring(0, tick);
            }
            var candidates = new List<string>();
            if (name.EndsWith("ViewModel"))
            {
                candidates.Add(name.Substring(0, name.Length - "Model".Length));
            }
            candidates.Add(name + "View");
            if (context != null)
            {
                candidates = candidates.Select(c => c.Substring(0, c.LastIndexOf('.') + 1) + context).ToList();
            }
            var assemblies = AssemblySource.Instance.Concat(new[] { modelType.Assembly }).Distinct();
            return candidates.Select(c => assemblies.Select(a => a.GetType(c)).FirstOrDefault(t => t != null))
                .FirstOrDefault(t => t != null && typeof(UIElement).IsAssignableFrom(t));
        };

        /// <summary>Creates a new view of a view model (a closed window cannot be shown again); a text block tells when none is found.</summary>
        public static UIElement LocateForModel(object model, DependencyObject displayLocation, object context)
        {
            var viewType = LocateTypeForModelType(model.GetType(), displayLocation, context);
            if (viewType == null)
            {
                return new TextBlock { Text = "Cannot find view for " + model.GetType() + "." };
            }
            var view = (UIElement)Activator.CreateInstance(viewType);
            viewType.GetMethod("InitializeComponent", Type.EmptyTypes)?.Invoke(view, null);
            return view;
        }
    }
}
