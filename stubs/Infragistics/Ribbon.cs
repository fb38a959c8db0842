// Stand-in for the Infragistics WPF ribbon (Infragistics.Windows.Ribbon): plain WPF controls with only the
// members the Standalone uses.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://infragistics.com/Ribbon", "Infragistics.Windows.Ribbon")]
[assembly: XmlnsDefinition("http://infragistics.com/Editors", "Infragistics.Controls.Editors")]

namespace Infragistics.Windows.Ribbon
{
    /// <summary>Stand-in: the ribbon window is a plain window.</summary>
    public class XamRibbonWindow : Window
    {
    }

    /// <summary>Stand-in: hosts the ribbon and the window content.</summary>
    public class RibbonWindowContentHost : ContentControl
    {
        public static readonly DependencyProperty RibbonProperty =
            DependencyProperty.Register(nameof(Ribbon), typeof(XamRibbon), typeof(RibbonWindowContentHost));

        public XamRibbon Ribbon
        {
            get => (XamRibbon)GetValue(RibbonProperty);
            set => SetValue(RibbonProperty, value);
        }
    }

    /// <summary>Stand-in: the ribbon shows its 2010 application menu.</summary>
    public class XamRibbon : ContentControl
    {
        public static readonly DependencyProperty ApplicationMenu2010Property =
            DependencyProperty.Register(nameof(ApplicationMenu2010), typeof(ApplicationMenu2010), typeof(XamRibbon),
                new PropertyMetadata(null, (d, e) => ((XamRibbon)d).Content = e.NewValue));

        public ApplicationMenu2010 ApplicationMenu2010
        {
            get => (ApplicationMenu2010)GetValue(ApplicationMenu2010Property);
            set => SetValue(ApplicationMenu2010Property, value);
        }

        public static readonly DependencyProperty ApplicationMenuProperty =
            DependencyProperty.Register(nameof(ApplicationMenu), typeof(ApplicationMenu), typeof(XamRibbon));

        public ApplicationMenu ApplicationMenu
        {
            get => (ApplicationMenu)GetValue(ApplicationMenuProperty);
            set => SetValue(ApplicationMenuProperty, value);
        }
    }

    /// <summary>Stand-in: the 2010 application menu is a tab control whose tabs are its items.</summary>
    public class ApplicationMenu2010 : TabControl
    {
        public static readonly RoutedEvent OpenedEvent =
            EventManager.RegisterRoutedEvent(nameof(Opened), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ApplicationMenu2010));

        public event RoutedEventHandler Opened
        {
            add => AddHandler(OpenedEvent, value);
            remove => RemoveHandler(OpenedEvent, value);
        }

        public static readonly RoutedEvent ClosedEvent =
            EventManager.RegisterRoutedEvent(nameof(Closed), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(ApplicationMenu2010));

        /// <summary>Stand-in: raised when the user presses Escape in the menu (the real menu closes then).</summary>
        public event RoutedEventHandler Closed
        {
            add => AddHandler(ClosedEvent, value);
            remove => RemoveHandler(ClosedEvent, value);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.Key == Key.Escape)
            {
                RaiseEvent(new RoutedEventArgs(ClosedEvent, this));
            }
        }

        public object SelectedTabItem
        {
            get => SelectedItem;
            set => SelectedItem = value;
        }

        public ApplicationMenu2010()
        {
            Loaded += (sender, args) => RaiseEvent(new RoutedEventArgs(OpenedEvent, this));
        }
    }

    /// <summary>Stand-in: one tab of the 2010 application menu.</summary>
    public class ApplicationMenu2010Item : TabItem
    {
    }

    /// <summary>Stand-in: base of the ribbon's drop-down tools.</summary>
    public class MenuToolBase : MenuItem
    {
        public event EventHandler<RoutedEventArgs> Opened;

        protected override void OnSubmenuOpened(RoutedEventArgs e)
        {
            base.OnSubmenuOpened(e);
            Opened?.Invoke(this, e);
        }
    }

    /// <summary>Stand-in: the ribbon's classic application menu.</summary>
    public class ApplicationMenu : MenuToolBase
    {
    }
}
