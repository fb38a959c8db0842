/*
 * Expander that overrides its default style key to its own type, so a theme style targeting
 * FormExpander applies to it.
 */
using System.Windows;
using System.Windows.Controls;

namespace Ixvetia.Standalone.Shared.Controls.Forms
{

    public class FormExpander : Expander
    {
        static FormExpander()
        {
            DefaultStyleKeyProperty.OverrideMetadata(typeof(FormExpander), new FrameworkPropertyMetadata(typeof(FormExpander)));
        }
    }
}
