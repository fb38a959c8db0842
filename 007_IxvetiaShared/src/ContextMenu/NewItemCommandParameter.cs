namespace Ixvetia.Shared.ContextMenu
{
    /// <summary>
    /// Represents the command parameter for creating a new item in the context menu.
    /// </summary>
    public class NewItemCommandParameter : CommandParameter
    {
        /// <summary>
        /// The name of the element to be created.
        /// </summary>
        public string ElementName { get; set;  }

        /// <summary>
        /// The position where the new element should be placed.
        /// </summary>
        public int Position { get; set; }


        /// <summary>
        /// Initializes a new instance of the <see cref="NewItemCommandParameter"/> class.
        /// </summary>
        /// <param name="elementName">The name of the element to be created.</param>
        /// <param name="position">The position where the new element should be placed.</param>
        public NewItemCommandParameter(string elementName, int position)
        {
            // The name is stored as given; null or empty values are not rejected here.
            this.ElementName = elementName;
            // Any int is accepted, including negative numbers, and both properties remain settable
            // after construction.
            this.Position = position;
        }
    }
}
