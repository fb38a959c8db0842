/*
 * Keeps the integration wizard's selections between pages and wraps the search-result XML it works
 * with. IntegrationWizardState stores the chosen element, datasource, search result, integration
 * type, display mode and key-configuration settings, and derives boolean flags from the selected
 * string keys. ResultField is a bindable row: editing it raises a property change and then asks
 * the owning page's wizard to update itself. SearchResult pairs a search-result element with its
 * localized name.
 */
using Caliburn.Micro;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Shared.Wizard;
using System;
using System.Collections.ObjectModel;
using System.Linq.Expressions;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.Standalone.Component.IntegrationWizard.Model;
using Ixvetia.Standalone.Shared;
using System.Windows;

namespace Ixvetia.Standalone.Component.IntegrationWizard.Model {
    /// <summary>
    /// Each Is… flag is an ordinal, case-sensitive comparison against a fixed key, so a null or
    /// differently cased key makes the flag false. Because the keys within a group differ, at most
    /// one flag per group is true at a time.
    /// </summary>
    public class IntegrationWizardState : WizardState {
        public IXmlElement SelectedIntegrationElement { get; set; }
        public IXmlElement SelectedIntegrationElementPropertyClone { get; set; }
        public ObservableCollection<IXmlElement> AllIntegrationElements { get; } = new ObservableCollection<IXmlElement>();
        public string SelectedDatasourceType { get; internal set; }
        public bool IsSelectLayer => string.Equals(SelectedDatasourceType, "INTEGRATION_WIZARD_QUERYRESULTS_LAYER");
        public bool IsSelectTable => string.Equals(SelectedDatasourceType, "INTEGRATION_WIZARD_QUERYRESULTS_TABLE");
        public bool IsSelectJdbc => string.Equals(SelectedDatasourceType, "INTEGRATION_WIZARD_QUERYRESULTS_TABLE_JDBC");

        public SearchResult SelectedSearchResult { get; set; }
        public ObservableCollection<SearchResult> SearchResults { get; } = new ObservableCollection<SearchResult>();

        public Datasource SelectedDatasource { get; set; }
        public ObservableCollection<Datasource> Datasources { get; } = new ObservableCollection<Datasource>();
        public ObservableCollection<Datasource> FilteredDatasources { get; } = new ObservableCollection<Datasource>();

        public string SelectedType { get; internal set; }

        public bool IsHyperlink => string.Equals(SelectedType, "INTEGRATION_WIZARD_INTEGRATIONTYPE_HYPERLINK");
        public bool IsExternalApplication => string.Equals(SelectedType, "INTEGRATION_WIZARD_INTEGRATIONTYPE_EXTERNAL_APPLICATION");

        public bool IsProOffice => string.Equals(SelectedType,
            "INTEGRATION_WIZARD_INTEGRATIONTYPE_PROOFFICE");

        /// <summary>
        /// Starts at the iframe key, so IsIFrame is true and IsPopup false before any display mode
        /// is chosen. The internal setters limit changes of the three selection keys to this
        /// assembly.
        /// </summary>
        public string SelectedDisplayMode { get; internal set; } =
            "INTEGRATION_WIZARD_DISPLAYMODE_IFRAME";

        public bool IsIFrame => string.Equals(SelectedDisplayMode, "INTEGRATION_WIZARD_DISPLAYMODE_IFRAME");
        public bool IsPopup => string.Equals(SelectedDisplayMode, "INTEGRATION_WIZARD_DISPLAYMODE_POPUP");

        public KeyConfigurationTypeEnum KeyConfigurationType { get; set; }
        public ObservableCollection<ResultField> IntegrationKeyConfigurationResultFields { get; } = new ObservableCollection<ResultField>();
        public string IntegrationKeyConfigurationHttpParameterName { get; set; }
        public bool IsIntegrationKeyConfigurationShowFieldName { get; set; }
        public string IntegrationKeyConfigurationDelimiter { get; set; }

        public string FilterLayerText { get; set; }
    }

    /// <summary>
    /// Setting ResultFieldElement or HTTPParameterName calls ViewModel.Wizard.UpdateWizard, so
    /// ViewModel and its Wizard must be non-null before either setter is used.
    /// </summary>
    public class ResultField : Caliburn.Micro.Screen {
        public SelectIntegrationKeyConfigurationPageViewModel ViewModel { get; set; }
        public IXmlElement ResultFieldElement {
            get {
                return _ResultFieldElement;
            }
            set {
                _ResultFieldElement = value;
                NotifyOfPropertyChange(() => ResultFieldElement);
                ViewModel.Wizard.UpdateWizard();
            }
        }

        public ObservableCollection<IXmlElement> ResultFieldList { get; } = new ObservableCollection<IXmlElement>();

        public string HTTPParameterName {
            get {
                return _HttpParameterName;
            }
            set {
                _HttpParameterName = value;
                NotifyOfPropertyChange(() => HTTPParameterName);
                ViewModel.Wizard.UpdateWizard();
            }
        }

        /// <summary>
        /// Unlike the other two properties, this setter only notifies the view and does not trigger
        /// a wizard update.
        /// </summary>
        public bool EnableDeleteButton {
            get {
                return _EnableDeleteButton;
            }
            set {
                _EnableDeleteButton = value;
                NotifyOfPropertyChange(() => EnableDeleteButton);
            }
        }

        public bool _EnableDeleteButton = true;

        private IXmlElement _ResultFieldElement;
        private string _HttpParameterName;

        /// <summary>
        /// The constructor writes the backing fields directly, so construction raises no change
        /// notification and no wizard update. This matters because ViewModel is assigned only after
        /// those fields are set.
        /// </summary>
        public ResultField(IXmlElement resultFieldElement, string httpParameterName, SelectIntegrationKeyConfigurationPageViewModel viewModel) {
            _ResultFieldElement = resultFieldElement;
            _HttpParameterName = httpParameterName;
            ViewModel = viewModel;
        }

        /// <summary>
        /// Reads the referenced result-field id from c and finds the matching result-field element
        /// anywhere below searchResult by XPath. With a reference value of rf1, the predicate
        /// becomes [@&lt;id attribute&gt;='rf1']. A null searchResult gives a null element, and a
        /// null c gives a null parameter name; the row is built in both cases.
        /// </summary>
        public static ResultField GetResultFieldFromAvailableByRefId(SelectIntegrationKeyConfigurationPageViewModel selectIntegrationKeyConfigurationPageViewModel, IXmlElement searchResult, IXmlElement c) {
            string refresultfield =
                            c?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_REF_RESULTFIELD, false);
            return new ResultField(
                            searchResult?.EvaluateXPathSingleElement(
                                ".//" + BralemexSchemaConstants.ELEMENT_SEARCH_RESULTFIELD + "[@" +
                                BralemexSchemaConstants.ATTRIBUTE_ID_RESULTFIELD + "='" + refresultfield +
                                "']", null),
                            c?.GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PARAMETERNAME, false),
                            selectIntegrationKeyConfigurationPageViewModel);
        }
    }

    /// <summary>
    /// Name is computed once in the constructor, each time with a new search service. Assigning
    /// Element later does not refresh Name.
    /// </summary>
    public class SearchResult {
        public SearchResult(IXmlElement layerElement, string projectLanguage) {
            Element = layerElement;
            Name = new BralemexSchemaSearchService().GetSearchResultNameOrDefault(layerElement, projectLanguage);
        }

        public IXmlElement Element { get; set; }
        public string Name { get; set; }
    }
}
