using System.Windows;
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Controls.Forms
{


    /// <summary>
    /// Content control with an extra Label slot; the label is kept in the logical tree so it
    /// inherits resources and data context.
    /// </summary>
    public class LabelledFormItem : ContentControl
    {
        /// <summary>
        /// DependencyProperty for <see cref="Label"/> property.
        /// </summary>
        public static readonly DependencyProperty LabelProperty = DependencyProperty.Register(nameof(Label), typeof(object), typeof(LabelledFormItem), new FrameworkPropertyMetadata(null, LabelPropertyChanged));

        static LabelledFormItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(LabelledFormItem), new FrameworkPropertyMetadata(typeof(LabelledFormItem)));
        }

        /// <summary>
        /// Gets or sets the Label of the LabelledFormItem.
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
            LabelledFormItem labelledFormItem = sender as LabelledFormItem;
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
            // The old label leaves the logical tree before the new one joins, so a label object
            // moved between items is not parented twice.
            RemoveLogicalChild(oldLabel);
            AddLogicalChild(newLabel);
        }
    }
}
