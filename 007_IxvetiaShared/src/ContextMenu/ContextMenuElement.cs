using System.Collections.Generic;

namespace Ixvetia.Shared.ContextMenu
{
    /// <summary>
    /// Represents an element in a context menu.
    /// This class encapsulates properties like command, label, image, and tooltip for the menu item.
    /// </summary>
    public class ContextMenuElement
    {
        /// <summary>
        /// Unique identifier for the menu item.
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// Optional image to be displayed alongside the menu item.
        /// </summary>
        public System.Windows.Media.ImageSource ImageSource { get; set; }

        /// <summary>
        /// Gets or sets the text of the menu item.
        /// </summary>
        public string Text { get; set; }

        /// <summary>
        /// Gets or sets the tooltip text of the menu item.
        /// </summary>
        public object ToolTip { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether this menu item is enabled.
        /// </summary>
        public bool IsElementEnabled { get; set; }

        /// <summary>
        /// Gets a value indicating whether the menu item is enabled.
        /// The item is enabled if it has sub-menu items or the command can execute.
        /// </summary>
        public bool IsEnabled
        {
            get
            {
                // Both conditions must hold, so setting IsElementEnabled to false disables the
                // item even when it has children or a runnable command. An item with no children
                // and a null command is always disabled. Because && binds tighter than ||, a
                // non-null command is checked before CanExecute is called with Parameter.
                return IsElementEnabled && (SubContextMenuElements.Count > 0 || Command != null && Command.CanExecute(Parameter) );
            }
        }

        /// <summary>
        /// List of sub-context menu elements. This allows for nested menus.
        /// </summary>
        private List<ContextMenuElement> subContextMenuElements = new List<ContextMenuElement>();

        /// <summary>
        /// Gets the list of sub-context menu elements.
        /// This allows for nested menus.
        /// </summary>
        public List<ContextMenuElement> SubContextMenuElements
        {
            // Only the list reference is read-only; callers add and remove children on this same
            // list, and IsEnabled reads its count each time it is queried.
            get { return subContextMenuElements; }
        }

        /// <summary>
        /// Gets or sets the command parameter associated with this menu item.
        /// </summary>
        public CommandParameter Parameter { get; set; }

        /// <summary>
        /// Gets or sets the text representing the input gesture (e.g., Ctrl+C) associated with this menu item.
        /// </summary>
        public string InputGestureText { get; set; }

        /// <summary>
        /// Gets or sets the command to be executed when this menu item is clicked.
        /// </summary>
        public Command.DelegatedCommand Command { get; set; }

        /// <summary>
        /// Constructor for the ContextMenuElement class.
        /// </summary>
        public ContextMenuElement()
        {
            // Defaults to true so that IsEnabled depends only on children and the command until a
            // caller opts out.
            this.IsElementEnabled = true;
        }

        /// <summary>
        /// Represents the ContextMenuElement by its text.
        /// </summary>
        /// <returns>
        /// Returns the text of the element.
        /// </returns>
        override public string ToString()
        {
            // Returns null when Text has not been set.
            return this.Text;
        }

        /// <summary>
        /// Performs a copy of the ContextMenuElement, creating a new instance with copied properties.
        /// </summary>
        /// <returns>
        /// A new instance of ContextMenuElement with copied properties.
        /// </returns>
        public ContextMenuElement DeepCopy()
        {
            // The copy shares ImageSource, Command, Parameter and ToolTip with this instance
            // rather than cloning them. SubContextMenuElements is not copied, so the new element
            // starts with an empty list and, with no command, reports IsEnabled as false.
            return new ContextMenuElement()
            {
                ImageSource = this.ImageSource,
                Text = this.Text,
                Command = this.Command,
                InputGestureText = this.InputGestureText,
                IsElementEnabled = this.IsElementEnabled,
                Parameter = this.Parameter,
                ToolTip = this.ToolTip,
                Id = this.Id
            };
        }
    }
}
