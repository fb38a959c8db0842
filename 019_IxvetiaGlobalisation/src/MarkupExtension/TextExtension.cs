/*
 * A XAML markup extension that supplies a localised string for a resource key and pushes it to its
 * target again whenever the global culture changes. ProvideValue records the target object and
 * property and returns the current lookup. The constructor subscribes to
 * GlobalisationSettings.Instance.CultureChanged, and that event later calls UpdateTarget, which
 * writes a fresh lookup into the same property if both targets are still alive.
 */
namespace Ixvetia.Globalisation.MarkupExtension {
    using global::Ixvetia.Globalisation.Settings;
    using global::Ixvetia.Globalisation.Helper;
    
    using System;
    using System.Windows;
    using System.Windows.Markup;
    
    [MarkupExtensionReturnType(typeof(object))]
    [Localizability(LocalizationCategory.NeverLocalize)]
    public class TextExtension : MarkupExtension {

        [ConstructorArgument("key")]
        string ResourceKey { get; set; }

        /// <summary>
        /// Held weakly, so the subscribed extension does not by itself keep the target element
        /// alive; UpdateTarget skips the write once either reference has been collected.
        /// </summary>
        WeakReference<DependencyObject> _targetObject;
        WeakReference<DependencyProperty> _targetProperty;

        public TextExtension(string resourceKey) {
            this.ResourceKey = resourceKey;
            GlobalisationSettings.Instance.CultureChanged += UpdateTarget;
        }


        void UpdateTarget(object sender, EventArgs e) {
            if (_targetObject.TryGetTarget(out DependencyObject dependencyObject)
                && _targetProperty.TryGetTarget(out DependencyProperty dependencyProperty)) {
                // SetValue replaces whatever value the property currently holds with the string
                // for the new culture.
                dependencyObject.SetValue(dependencyProperty, this.Value);
            }
        }

        /// <summary>
        /// Looked up anew on every read, so the result follows the culture current at the time of
        /// the call.
        /// </summary>
        string Value => GlobalisationHelper.LocaliseString(this.ResourceKey, null);

        ~TextExtension() {
        }

        public override object ProvideValue(IServiceProvider serviceProvider) {
            var provideValueTarget = (IProvideValueTarget)serviceProvider.GetService(typeof(IProvideValueTarget));
            // With the `as` cast a target that is not a DependencyObject is stored as null, so
            // TryGetTarget fails later and only the initial value is ever applied.
            this._targetObject = new WeakReference<DependencyObject>(provideValueTarget.TargetObject as DependencyObject);
            this._targetProperty = new WeakReference<DependencyProperty>(provideValueTarget.TargetProperty as DependencyProperty);

            return this.Value;
        }
    }
}
