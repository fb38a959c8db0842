/*
 * Models one search result of a layer as a Caliburn.Micro screen: its name, the XML element it was
 * loaded from if any, and its ordered field elements. The move commands of the selected field are
 * exposed again at this level so the view can bind to them. Selecting a field refreshes every
 * field's command state and raises notifications for the four commands and the selection.
 */
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Input;
using Caliburn.Micro;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Crypto;
using Ixvetia.Shared.XmlAdapter;

namespace Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Model
{
    public class SearchResultElement : Screen
    {
        private SearchResultFieldElement _SelectedSearchResultFieldElement;

        /// <summary>
        /// Concatenates the name with the field hashes, with no separator, so both a rename and a
        /// change to any field change the hash.
        /// </summary>
        public string OriginalHashValue => new CryptoFacade().GetHashSum(Name
                                                                         + string.Join("",SearchResultFieldElements.Select(sr => sr.OriginalHashValue).ToList()));

        public ObservableCollection<SearchResultFieldElement> SearchResultFieldElements { get; } = new ObservableCollection<SearchResultFieldElement>();

        public SearchResultFieldElement SelectedSearchResultFieldElement
        {
            get
            {
                return this._SelectedSearchResultFieldElement;
            }

            set
            {
                this._SelectedSearchResultFieldElement = value;
                // The setter raises no notification of its own because UpdateSearchResultCommands
                // raises it for SelectedSearchResultFieldElement.
                this.UpdateSearchResultCommands();
            }
        }

        /// <summary>
        /// These are null while no field is selected.
        /// </summary>
        public ICommand MoveItemUpCommand => this.SelectedSearchResultFieldElement?.MoveItemUpCommand;
        public ICommand MoveItemTopCommand => this.SelectedSearchResultFieldElement?.MoveItemTopCommand;
        public ICommand MoveItemDownCommand => this.SelectedSearchResultFieldElement?.MoveItemDownCommand;
        public ICommand MoveItemBottomCommand => this.SelectedSearchResultFieldElement?.MoveItemBottomCommand;

        public string LayerId { get; set; }

        public IXmlElement ExistingSearchResultElement { get; set; }

        public string Name { get; set; }

        public string OriginalName { get; set; }

        public bool IsEdited { get; set; }

        public bool ShowAllFields
        {
            get => this.SearchResultFieldElements.All(sr => sr.IsShowField);

            set
            {
                // The assigned value is ignored and the state is toggled: if all fields are shown,
                // all are hidden, otherwise all are shown. With no fields, All returns true, so
                // the property stays true.
                if (this.ShowAllFields)
                {
                    this.SearchResultFieldElements.ToList().ForEach(f => f.IsShowField = false);
                }
                else if (!this.ShowAllFields)
                {
                    this.SearchResultFieldElements.ToList().ForEach(f => f.IsShowField = true);
                }

                this.NotifyOfPropertyChange(() => this.ShowAllFields);
            }
        }

        public override string ToString()
        {
            // Unedited results display the localised "new search result" text instead of their
            // name.
            if (this.IsEdited)
            {
                return this.Name;
            }

            return GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_NEW_SEARCHRESULT");
        }

        public void UpdateSearchResultCommands()
        {
            // Every field refreshes its command state first, so the command notifications that
            // follow report current availability.
            this.SearchResultFieldElements.ToList().ForEach(r => r.UpdateSearchResultCommand());
            this.NotifyOfPropertyChange(() => this.MoveItemUpCommand);
            this.NotifyOfPropertyChange(() => this.MoveItemTopCommand);
            this.NotifyOfPropertyChange(() => this.MoveItemDownCommand);
            this.NotifyOfPropertyChange(() => this.MoveItemBottomCommand);
            this.NotifyOfPropertyChange(() => this.SelectedSearchResultFieldElement);
        }
    }
}
