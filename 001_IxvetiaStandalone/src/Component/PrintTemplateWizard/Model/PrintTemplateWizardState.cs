/*
 * Carries the data gathered by the print template wizard: the print templates, general text fields
 * each paired with a nullable changeable flag, output formats and the chosen print service. Beyond
 * storage it computes only HashSum, a summary of the templates marked for applying.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Ixvetia.ArcGisApi.Model;
using Ixvetia.Standalone.Shared.Wizard;

namespace Ixvetia.Standalone.Component.PrintTemplateWizard.Model
{
    public class PrintTemplateWizardState : WizardState
    {
        #region Mandantory data
        /// <summary>
        /// The setter is internal, so only this assembly can replace the collection; other code can
        /// only change its contents.
        /// </summary>
        public ObservableCollection<PrintTemplate> PrintTemplates { get; internal set; } = new ObservableCollection<PrintTemplate>();
        #endregion Mandantory data

        #region Optional general data
        public string OriginalHashSum { get; set; }
        /// <summary>
        /// Joins the HashSum of each template with IsApply set, in collection order. Two applied
        /// templates with hashes a1 and b2 give "a1,b2", and none gives an empty string.
        /// OriginalHashSum is a separate settable value that this class never updates.
        /// </summary>
        public string HashSum => string.Join(",", PrintTemplates.Where(p => p.IsApply).Select(p => p.HashSum)) ?? "";
        public bool IsUseNoneEsriPrint { get; internal set; }
        public string DefaultOutputFormatState { get; set; }
        public string Title { get; internal set; }
        public string Creator { get; internal set; }
        public string Organisation { get; internal set; }
        public string Address { get; internal set; }
        public string Author { get; internal set; }
        public string Copyright { get; internal set; }
        public string Disclaimer { get; internal set; }
        public string Logo { get; internal set; }
        /// <summary>
        /// Nullable flags keep a third state, null, apart from an explicit true or false.
        /// </summary>
        public bool? IsTitleChangeable { get; internal set; }
        public bool? IsCreatorChangeable { get; internal set; }
        public bool? IsOrganisationChangeable { get; internal set; }
        public bool? IsAddressChangeable { get; internal set; }
        public bool? IsAuthorChangeable { get; internal set; }
        public bool? IsCopyrightChangeable { get; internal set; }
        public bool? IsDisclaimerChangeable { get; internal set; }
        /// <summary>
        /// Unlike most members here the setter is public, so code outside the assembly can replace
        /// the whole list.
        /// </summary>
        public ObservableCollection<OutputFormatState> OutputFormatStates { get; set; } = new ObservableCollection<OutputFormatState>();
        public bool IsPrintScalesDifferentBetweenPrintTemplates { get; set; }
        #endregion Optional general data

        #region Optional PrintService data
        public string SelectedPrintServiceUrl { get; internal set; }
        public string SelectedPrintServiceUsername { get; internal set; }
        public bool SelectedPrintServiceIsFederatedServer { get; internal set; }
        /// <summary>
        /// The password and the decrypted password are stored as separate values; this class does
        /// not derive one from the other.
        /// </summary>
        public string SelectedPrintServicePassword { get; internal set; }
        public string SelectedPrintServicePasswordDecrypted { get; internal set; }
        public string SelectedPrintServiceName { get; internal set; }
        public Map SelectedPrintServiceMap { get; internal set; }
        public bool IsUseExistingService { get; internal set; }
        public bool SelectedPrintServiceIsFederated { get; internal set; }
        public string SelectedPrintServiceMapExportTask { get; set; }
        public string SelectedPrintServiceGetLayoutTemplateInfoTask { get; set; }
        #endregion Optional PrintService data
    }
}
