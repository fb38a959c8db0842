using System.Windows;
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Controls.Forms
{


    /// <summary>
    /// Separator line with an optional label, styled by a type-keyed default style.
    /// </summary>
    public class LabelledFormSeparator : System.Windows.Controls.Control
    {
        /// <summary>
        /// DependencyProperty for <see cref="Label"/> property.
        /// </summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(nameof(Label), typeof(object), typeof(LabelledFormSeparator), new FrameworkPropertyMetadata(null, LabelPropertyChanged));

        static LabelledFormSeparator()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LabelledFormSeparator), new FrameworkPropertyMetadata(typeof(LabelledFormSeparator)));
        }

        /// <summary>
        /// Gets or sets the Label of the LabelledFormSeparator.
        /// </summary>
        public object Label
        {
            get { return (object)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        /// <summary>
        /// Forwards to the instance hook; a sender of another type is ignored.
        /// </summary>
        private static void LabelPropertyChanged(DependencyObject sender, DependencyPropertyChangedEventArgs ev)
        {
            LabelledFormSeparator labelledFormItem = sender as LabelledFormSeparator;
            if (labelledFormItem == null)
                return;
            labelledFormItem.OnLabelChanged(ev.OldValue, ev.NewValue);
        }

        /// <summary>
        /// Called when the Label is changed.
        /// </summary>
        /// <param name="oldLabel">Old value of Label.</param>
        /// <param name="newLabel">New value of Label.</param>
        protected virtual void OnLabelChanged(object oldLabel, object newLabel)
        {
            // Detaching the old label first lets the same object be reassigned without a
            // double-parent error.
            RemoveLogicalChild(oldLabel);
            AddLogicalChild(newLabel);
        }
    }
}
