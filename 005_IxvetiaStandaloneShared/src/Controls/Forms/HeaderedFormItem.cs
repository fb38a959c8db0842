/*
 * HeaderedContentControl whose default style key is its own type, so WPF looks up a theme style
 * keyed to HeaderedFormItem instead of the base style.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Controls.Forms
{

    public class HeaderedFormItem : HeaderedContentControl
    {
        static HeaderedFormItem()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(HeaderedFormItem), new FrameworkPropertyMetadata(typeof(HeaderedFormItem)));
        }
    }
}
