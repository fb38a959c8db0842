using Ixvetia.Shared;
using Ixvetia.Shared.XmlAdapter;

namespace Ixvetia.Standalone.Component.SelectQueryLayerWizard.Model
{
    /// <summary>
    /// Imprementation of search category.
    /// </summary>
    public class SearchCategory
    {
        /// <summary>
        /// Original hash value initial instance.
        /// </summary>
        public string OriginalHashValue
        {
            // The hash is computed once at construction from the initial IsNew and name, so it keeps
            // the original state even after the existing element is set or cleared.
            get;
        }

        /// <summary>
        /// The existing search result element.
        /// </summary>
        public IXmlElement? ExistingElement { get; set; }

        /// <summary>
        /// The selected search category label.
        /// </summary>
        public string SearchCategoryName { get; private set; }

        /// <summary>
        /// Returns whether the search category is old existing or new.
        /// </summary>
        public bool IsNew { get => this.ExistingElement == null; }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="searchCategory">Name of search category.</param>
        /// <param name="existingElement">XML element of existing element.</param>
        public SearchCategory(string searchCategory, IXmlElement? existingElement)
        {
            // The name is only set here, so a category keeps its label for its lifetime and
            // lookups by name stay stable.
            this.SearchCategoryName = searchCategory;
            // Passing null marks the category as new, since IsNew is derived from this element.
            this.ExistingElement = existingElement;
            this.OriginalHashValue = new CryptoFacade()
                .GetHashSum(
                    $"{this.IsNew.ToString()}" +
                    $"{this.SearchCategoryName}");
        }

        /// <summary>
        /// Returns the value of search category.
        /// </summary>
        /// <returns>Name of search category.</returns>
        public override string? ToString()
        {
            return this.SearchCategoryName;
        }
    }
}
