/*
 * Holds the editable state of one print template in the print template wizard and keeps it in step
 * with the template's XML element. The constructor reads the element through
 * BralemexSchemaPrintService into a set of scale flags, a name, a category and three option flags,
 * then records a checksum of that state. Each property setter raises a change notification and
 * asks the owning page view model to refresh its view and summary; the scale flags also rebuild
 * the list of default scale choices. GeneratedPrintScale turns the flags back into a
 * pipe-separated code string with the chosen default first, and SummaryString renders the same
 * state as localised text.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Shared.Crypto;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;

namespace Ixvetia.Standalone.Component.PrintTemplateWizard.Model
{
    /// <summary>
    /// One row of the wizard's template list. Every setter calls back into
    /// PrintTemplatePageViewModel, so an instance needs that view model for as long as it is
    /// edited.
    /// </summary>
    public class PrintTemplate : GlobalisedScreen
    {
        /// <summary>
        /// Backing fields are public. Writing one directly skips both the change notification and
        /// the page refresh, which the constructor relies on when it copies values read from the
        /// element.
        /// </summary>
        public bool _IsHighResolution;
        public bool _IsSerialPrint;
        public bool _IsIndexPlot;
        public string _PlotCategory;
        public string _Name;
        public bool _IsApply;
        public string _SelectedDefaultPrintScale;
        /// <summary>
        /// One flag per scale choice. Each flag is paired by its digits or letters with a code in
        /// the stored scale string, such as _Is250 with "250" and _IsFreeScale with "FS", in
        /// UpdateElement and GeneratePrintScaleString.
        /// </summary>
        public bool _IsCurrentScale, _IsCurrentExtent, _IsFreeScale, _Is250, _Is500, _Is1000, _Is2000, _Is5000, _Is10000, _Is100000, _Is1000000, _Is10000000, _Is25000, _Is50000, _Is250000, _Is500000, _Is2500000, _Is5000000, _Is7500000;

        public PrintTemplate(PrintTemplatePageViewModel printTemplatePageViewModel, string projectLanguage, List<string> availableCategories, IXmlElement existingElement = null, string name = null)
        {
            // Created before UpdateElement runs, because the scale setters it calls go through
            // UpdateDefaultPrintScales, which clears and refills this collection.
            DefaultPrintScales = new ObservableCollection<string>();
            // Must be assigned before UpdateElement, since every setter it triggers calls
            // UpdateViewModelAndSummary on this view model.
            PrintTemplatePageViewModel = printTemplatePageViewModel;
            ExistingElement = existingElement;
            AvailableCategories = availableCategories;

            // Loads the scale flags and the default scale even when there is no element, so a new
            // template starts from whatever the print service returns for a null element.
            UpdateElement(existingElement);

            // Set through the field, so marking an existing template as applied raises no
            // notification or refresh during construction.
            _IsApply = ExistingElement != null;

            if (ExistingElement != null)
            {
                // Name, category and option flags are read only for an existing element, and they
                // are written to the fields so no refresh is fired for each one.
                _Name = new BralemexSchemaPrintService().GetPrintTemplateName(ExistingElement, projectLanguage);
                // The wizard is cast with as and read through null-conditionals. If it is not a
                // PrintTemplateWizard, or has no project configuration, the print service is given
                // a null XML model.
                _PlotCategory = new BralemexSchemaPrintService().GetPrintTemplateCategory((printTemplatePageViewModel.Wizard as PrintTemplateWizard)?.ProjectConfiguration?.XmlModel, ExistingElement, projectLanguage);
                _IsHighResolution = new BralemexSchemaPrintService().GetIsHighResolution(ExistingElement);
                _IsSerialPrint = new BralemexSchemaPrintService().GetIsPrintTemplateSeriesPrint(ExistingElement);
                _IsIndexPlot = new BralemexSchemaPrintService().GetIsPrintTemplateIndexPlot(ExistingElement);
            }
            else
            {
                // For a new template, a given name is used both as the display name and as the
                // page id, replacing the id that UpdateElement read for the missing element.
                if (!string.IsNullOrEmpty(name))
                {
                    _Name = name;
                    PrintPageId = name;
                }
            }

            // The baseline checksum is taken here, after UpdateElement and the name and category
            // fields above are filled in. Moving this line changes which state later counts as
            // unchanged when compared with HashSum.
            OriginalHashSum = HashSum;
        }

        public List<string> AvailableCategories { get; }

        public string OriginalHashSum { get; set; }

        /// <summary>
        /// Recomputed on every read from nine values joined with no separator: page id, stored
        /// scale string, the element's XML, name, the three option flags as "True" or "False",
        /// category and selected default key. The scale check boxes enter it only through the
        /// stored PrintScales text and the selected default.
        /// </summary>
        public string HashSum
        {
            get
            {
                return new CryptoFacade().GetHashSum(string.Format("{0}{1}{2}{3}{4}{5}{6}{7}{8}", PrintPageId, PrintScales, ExistingElement?.OuterXml, Name, IsHighResolution, IsSerialPrint, IsIndexPlot, PlotCategory, SelectedDefaultPrintScale));
            }
        }

        public PrintTemplatePageViewModel PrintTemplatePageViewModel { get; private set; }
        public IXmlElement ExistingElement { get; private set; }
        /// <summary>
        /// Filled from the element's template name in UpdateElement, or from the name argument for
        /// a new template.
        /// </summary>
        public string PrintPageId { get; set; }
        /// <summary>
        /// Raw scale string as read from the element, codes separated by '|'. Ticking check boxes
        /// does not rewrite it; GeneratedPrintScale builds the new string.
        /// </summary>
        public string PrintScales { get; set; }

        public bool IsHighResolution
        {
            get
            {
                return _IsHighResolution;
            }
            set
            {
                _IsHighResolution = value;
                NotifyOfPropertyChange(() => IsHighResolution);
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool IsSerialPrint
        {
            get
            {
                return _IsSerialPrint;
            }
            set
            {
                _IsSerialPrint = value;
                NotifyOfPropertyChange(() => IsSerialPrint);
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool IsIndexPlot
        {
            get
            {
                return _IsIndexPlot;
            }
            set
            {
                _IsIndexPlot = value;
                NotifyOfPropertyChange(() => IsIndexPlot);
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public string PlotCategory
        {
            get
            {
                return _PlotCategory;
            }
            set
            {
                _PlotCategory = value;
                NotifyOfPropertyChange(() => PlotCategory);
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public string Name
        {
            get
            {
                return _Name;
            }
            set
            {
                _Name = value;
                NotifyOfPropertyChange(() => Name);
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        /// <summary>
        /// Marks whether this template is to be applied. It starts true only when the template was
        /// built from an existing element.
        /// </summary>
        public bool IsApply
        {
            get
            {
                return _IsApply;
            }
            set
            {
                _IsApply = value;
                NotifyOfPropertyChange(() => IsApply);
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        /// <summary>
        /// Holds localisation keys rather than scale codes, in the fixed order set by
        /// UpdateDefaultPrintScales. It offers only the scales currently ticked.
        /// </summary>
        public ObservableCollection<string> DefaultPrintScales { get; }

        public string SelectedDefaultPrintScale
        {
            get
            {
                return _SelectedDefaultPrintScale;
            }
            set
            {
                // The comparison is made before the field is overwritten. UpdateDefaultPrintScales
                // often writes back the value already held, and this check keeps those writes from
                // refreshing the page again.
                var hasValueChanged = !string.Equals(_SelectedDefaultPrintScale, value);
                _SelectedDefaultPrintScale = value;
                // The notification is raised even when the value is unchanged, so bound controls
                // re-read it after the list was cleared and refilled.
                NotifyOfPropertyChange(() => SelectedDefaultPrintScale);

                if (hasValueChanged)
                {
                    PrintTemplatePageViewModel.UpdateViewModelAndSummary();
                }
            }
        }

        /// <summary>
        /// The setters for this flag and every scale flag below follow the same order: store,
        /// notify, rebuild the default choices (which may move the selected default and refresh
        /// once), then refresh the page.
        /// </summary>
        public bool IsCurrentScale
        {
            get
            {
                return _IsCurrentScale;
            }
            set
            {
                _IsCurrentScale = value;
                NotifyOfPropertyChange(() => IsCurrentScale);
                // Unticking the scale that was the default makes the rebuild below fall back to
                // the first scale still ticked.
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool IsCurrentExtent
        {
            get
            {
                return _IsCurrentExtent;
            }
            set
            {
                _IsCurrentExtent = value;
                NotifyOfPropertyChange(() => IsCurrentExtent);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool IsFreeScale
        {
            get
            {
                return _IsFreeScale;
            }
            set
            {
                _IsFreeScale = value;
                NotifyOfPropertyChange(() => IsFreeScale);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        /// <summary>
        /// Numeric scale flag. Like the others, setting it refreshes the page even when the value
        /// did not change.
        /// </summary>
        public bool Is250
        {
            get
            {
                return _Is250;
            }
            set
            {
                _Is250 = value;
                NotifyOfPropertyChange(() => Is250);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool Is500
        {
            get
            {
                return _Is500;
            }
            set
            {
                _Is500 = value;
                NotifyOfPropertyChange(() => Is500);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool Is1000
        {
            get
            {
                return _Is1000;
            }
            set
            {
                _Is1000 = value;
                NotifyOfPropertyChange(() => Is1000);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool Is2000
        {
            get
            {
                return _Is2000;
            }
            set
            {
                _Is2000 = value;
                NotifyOfPropertyChange(() => Is2000);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool Is5000
        {
            get
            {
                return _Is5000;
            }
            set
            {
                _Is5000 = value;
                NotifyOfPropertyChange(() => Is5000);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool Is10000
        {
            get
            {
                return _Is10000;
            }
            set
            {
                _Is10000 = value;
                NotifyOfPropertyChange(() => Is10000);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool Is100000
        {
            get
            {
                return _Is100000;
            }
            set
            {
                _Is100000 = value;
                NotifyOfPropertyChange(() => Is100000);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool Is1000000
        {
            get
            {
                return _Is1000000;
            }
            set
            {
                _Is1000000 = value;
                NotifyOfPropertyChange(() => Is1000000);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool Is10000000
        {
            get
            {
                return _Is10000000;
            }
            set
            {
                _Is10000000 = value;
                NotifyOfPropertyChange(() => Is10000000);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool Is25000
        {
            get
            {
                return _Is25000;
            }
            set
            {
                _Is25000 = value;
                NotifyOfPropertyChange(() => Is25000);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool Is50000
        {
            get
            {
                return _Is50000;
            }
            set
            {
                _Is50000 = value;
                NotifyOfPropertyChange(() => Is50000);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool Is250000
        {
            get
            {
                return _Is250000;
            }
            set
            {
                _Is250000 = value;
                NotifyOfPropertyChange(() => Is250000);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool Is500000
        {
            get
            {
                return _Is500000;
            }
            set
            {
                _Is500000 = value;
                NotifyOfPropertyChange(() => Is500000);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool Is2500000
        {
            get
            {
                return _Is2500000;
            }
            set
            {
                _Is2500000 = value;
                NotifyOfPropertyChange(() => Is2500000);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool Is5000000
        {
            get
            {
                return _Is5000000;
            }
            set
            {
                _Is5000000 = value;
                NotifyOfPropertyChange(() => Is5000000);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        public bool Is7500000
        {
            get
            {
                return _Is7500000;
            }
            set
            {
                _Is7500000 = value;
                NotifyOfPropertyChange(() => Is7500000);
                UpdateDefaultPrintScales();
                PrintTemplatePageViewModel.UpdateViewModelAndSummary();
            }
        }

        /// <summary>
        /// Rebuilds the default scale choices from the ticked flags and keeps the current default
        /// if it is still offered. For example, with FS and 500 ticked and 500 selected, unticking
        /// 500 leaves only the free-scale key, which becomes the default. With nothing ticked the
        /// default becomes null.
        /// </summary>
        public void UpdateDefaultPrintScales()
        {
            // Saved before Clear, because clearing a bound collection may cause the view to reset
            // the selection.
            var tempDefaultPrintScale = SelectedDefaultPrintScale;
            DefaultPrintScales.Clear();

            // The order of these checks sets both the order shown in the list and which entry
            // becomes the fallback default: free scale, current extent, current scale, then
            // numeric scales from small to large.
            if (IsFreeScale)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_FREE_SCALE");
            }

            if (IsCurrentExtent)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_CURRENT_EXTENT");
            }
            if (IsCurrentScale)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_CURRENT_SCALE");
            }
            if (Is250)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_250");
            }
            if (Is500)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_500");
            }
            if (Is1000)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_1000");
            }
            if (Is2000)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_2000");
            }
            if (Is5000)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_5000");
            }
            if (Is10000)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_10000");
            }
            if (Is25000)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_25000");
            }
            if (Is50000)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_50000");
            }
            if (Is100000)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_100000");
            }
            if (Is250000)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_250000");
            }
            if (Is500000)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_500000");
            }
            if (Is1000000)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_1000000");
            }
            if (Is2500000)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_2500000");
            }
            if (Is5000000)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_5000000");
            }
            if (Is7500000)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_7500000");
            }
            if (Is10000000)
            {
                DefaultPrintScales.Add("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_10000000");
            }

            // Assigning through the property lets its equality check decide whether the page must
            // refresh again.
            if (DefaultPrintScales.Contains(tempDefaultPrintScale))
            {
                SelectedDefaultPrintScale = tempDefaultPrintScale;
            }
            else
            {
                SelectedDefaultPrintScale = DefaultPrintScales.FirstOrDefault();
            }
        }

        /// <summary>
        /// Reads the stored scale codes into the flags and picks the default, which is taken to be
        /// the first code in the stored string. GeneratedPrintScale writes the default first, so a
        /// saved template reloads with the same default.
        /// </summary>
        private void UpdateElement(IXmlElement existingElement)
        {
            PrintScales = new BralemexSchemaPrintService().GetPrintScales(existingElement);
            PrintPageId = new BralemexSchemaPrintService().GetPrintTemplateName(ExistingElement);
            PrintScales = new BralemexSchemaPrintService().GetPrintScales(ExistingElement);
            // Splits the stored text into codes; for example, "500|FS|250" gives "500", "FS" and
            // "250". The ?? gives an empty list if CollectionHelper returns null.
            var printScales = CollectionHelper.ToList<string>(PrintScales.Split('|')) ?? new List<string>();
            // Contains here tests whole list entries, not substrings, so a "500" code does not
            // tick 2500000 or 5000. Each assignment goes through its setter, so loading fires a
            // notification, a rebuild of the choices and a page refresh per flag.
            IsCurrentExtent = printScales.Contains("CE");
            IsCurrentScale = printScales.Contains("CS");
            IsFreeScale = printScales.Contains("FS");
            Is250 = printScales.Contains("250");
            Is500 = printScales.Contains("500");
            Is1000 = printScales.Contains("1000");
            Is2000 = printScales.Contains("2000");
            Is5000 = printScales.Contains("5000");
            Is10000 = printScales.Contains("10000");
            Is25000 = printScales.Contains("25000");
            Is50000 = printScales.Contains("50000");
            Is100000 = printScales.Contains("100000");
            Is250000 = printScales.Contains("250000");
            Is500000 = printScales.Contains("500000");
            Is1000000 = printScales.Contains("1000000");
            Is2500000 = printScales.Contains("2500000");
            Is5000000 = printScales.Contains("5000000");
            Is7500000 = printScales.Contains("7500000");
            Is10000000 = printScales.Contains("10000000");
            // Rebuilt once more after all flags are set, so the choice list reflects the full set
            // before the stored default is matched against it.
            UpdateDefaultPrintScales();
            var defaultScale = printScales.FirstOrDefault();

            if (defaultScale != null)
            {
                // Numeric codes are matched by key suffix; for example, "500" matches the key
                // ending in "_500". The leading underscore keeps "500" from matching the
                // "_2500000" key. Letter codes never match this way, since their keys end in words
                // rather than codes.
                var defaultPrintScale = DefaultPrintScales.FirstOrDefault(p => p.EndsWith("_" + defaultScale));

                if (defaultPrintScale != null)
                {
                    SelectedDefaultPrintScale = defaultPrintScale;
                }
                else
                {
                    // Letter codes are mapped by hand to their keys. Each is applied only if that
                    // key is in the list, so a default code whose flag is not ticked leaves the
                    // selection made by UpdateDefaultPrintScales.
                    if (string.Equals("FS", defaultScale) && DefaultPrintScales.Contains("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_FREE_SCALE"))
                    {
                        SelectedDefaultPrintScale = "WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_FREE_SCALE";
                    }

                    if (string.Equals("CE", defaultScale) && DefaultPrintScales.Contains("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_CURRENT_EXTENT"))
                    {
                        SelectedDefaultPrintScale = "WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_CURRENT_EXTENT";
                    }

                    if (string.Equals("CS", defaultScale) && DefaultPrintScales.Contains("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_CURRENT_SCALE"))
                    {
                        SelectedDefaultPrintScale = "WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_CURRENT_SCALE";
                    }
                }
            }
        }

        /// <summary>
        /// Produces the scale string to store, with the default first. For example, with FS, CE,
        /// 250 and 500 ticked and 500 as default, the sort keys are 1, 1, 250 and -1, giving
        /// "500|FS|CE|250".
        /// </summary>
        public string GeneratedPrintScale
        {
            get
            {
                var printScales = GeneratePrintScaleString();
                // OrderBy is a stable sort, so codes with equal keys, such as the letter codes,
                // keep the order GeneratePrintScaleString gave them.
                return string.Join("|", printScales.OrderBy(p => OrderPrintScale(p)));
            }
        }

        /// <summary>
        /// Gives a sort key for one scale code: -1 for the selected default, the number itself for
        /// numeric codes, and 1 for any other code. Every numeric code used here is above 1, so
        /// letter codes sort after the default and before all numbers.
        /// </summary>
        private int OrderPrintScale(string p)
        {
            // The default is held as a localisation key, so the key prefix is removed to compare
            // it with the bare code. For example, "..._PRINT_SCALES_500" becomes "500". The letter
            // keys, such as "FREE_SCALE", are mapped to their codes, such as "FS".
            var startsWithDefault = string.Equals(p, SelectedDefaultPrintScale?.Replace("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_", "").Replace("FREE_SCALE", "FS").Replace("CURRENT_EXTENT", "CE").Replace("CURRENT_SCALE", "CS"));

            // Only the default can score -1, so it always sorts to the front, where UpdateElement
            // looks for it on reload.
            if (startsWithDefault)
            {
                return -1;
            }

            var parsable = int.TryParse(p, out int result);

            if (parsable)
            {
                return result;
            }

            return 1;
        }

        /// <summary>
        /// Builds the multi-line summary shown for this template: a name line, a scales line, and,
        /// when IsUseNoneEsriPrint is set on the page, an options line and a category line.
        /// </summary>
        public string SummaryString
        {
            get
            {
                var printScaleTranslationStrings = GetPrintScaleTranslationStrings();
                // With no scale ticked the scales line shows "-". Otherwise it lists the localised
                // scales in the fixed flag order, then the localised default in parentheses.
                var translatedPrintScales = printScaleTranslationStrings != null && printScaleTranslationStrings.Any() ?
                    string.Join(", ", printScaleTranslationStrings) + " (Default: " + GlobalisationHelper.LocaliseString(SelectedDefaultPrintScale) + ")"
                    : "-";
                var name = GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINTTEMPLATES_NAME") + ": " + Name + "\n";
                var scales = GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES") + ": " + translatedPrintScales + "\n";
                // Each ticked option adds its localised text followed by ", ". For example, high
                // resolution with index plot gives "High resolution, Index plot, " before CutLast
                // is given the trailing separator.
                var isHighResolution = IsHighResolution ? GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINTTEMPLATES_HIGH_RESOLUTION") + ", " : "";
                var isNotHighResolution = isHighResolution;
                var scalesPrintScales = isNotHighResolution +
                    (IsSerialPrint ? GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINTTEMPLATES_PRINT_SERIES") + ", " : "") +
                    (IsIndexPlot ? GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINTTEMPLATES_SERIAL_INDEX_PLOT") + ", " : "");
                // The category is preceded by a line break only when some option text came before
                // it.
                var printCategory = (string.IsNullOrEmpty(scalesPrintScales) ? "" : Environment.NewLine) + GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINTTEMPLATES_PLOTCATEGORY") + ": " + PlotCategory + "\n";

                // When IsUseNoneEsriPrint is false, only the high-resolution text follows the
                // scale line, and serial print, index plot and category are left out.
                return PrintTemplatePageViewModel.IsUseNoneEsriPrint ? name + scales + scalesPrintScales.CutLast(", ") + printCategory : name + scales + isNotHighResolution.CutLast(", ");
            }
        }

        /// <summary>
        /// Collects the codes of all ticked scales in the same fixed order as the choice list.
        /// GeneratedPrintScale then sorts them, and this order breaks ties among the letter codes.
        /// </summary>
        private List<string> GeneratePrintScaleString()
        {
            var printScales = new List<string>();

            if (IsFreeScale)
            {
                printScales.Add("FS");
            }

            if (IsCurrentExtent)
            {
                printScales.Add("CE");
            }
            if (IsCurrentScale)
            {
                printScales.Add("CS");
            }
            if (Is250)
            {
                printScales.Add("250");
            }
            if (Is500)
            {
                printScales.Add("500");
            }
            if (Is1000)
            {
                printScales.Add("1000");
            }
            if (Is2000)
            {
                printScales.Add("2000");
            }
            if (Is5000)
            {
                printScales.Add("5000");
            }
            if (Is10000)
            {
                printScales.Add("10000");
            }
            if (Is25000)
            {
                printScales.Add("25000");
            }
            if (Is50000)
            {
                printScales.Add("50000");
            }
            if (Is100000)
            {
                printScales.Add("100000");
            }
            if (Is250000)
            {
                printScales.Add("250000");
            }
            if (Is500000)
            {
                printScales.Add("500000");
            }
            if (Is1000000)
            {
                printScales.Add("1000000");
            }
            if (Is2500000)
            {
                printScales.Add("2500000");
            }
            if (Is5000000)
            {
                printScales.Add("5000000");
            }
            if (Is7500000)
            {
                printScales.Add("7500000");
            }
            if (Is10000000)
            {
                printScales.Add("10000000");
            }

            return printScales;
        }

        /// <summary>
        /// Localises each ticked scale in the same order as DefaultPrintScales, so the summary
        /// lists scales in the order the default choices are offered. The list is empty, never
        /// null, when nothing is ticked.
        /// </summary>
        private List<string> GetPrintScaleTranslationStrings()
        {
            var printScales = new List<string>();

            if (IsFreeScale)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_FREE_SCALE"));
            }

            if (IsCurrentExtent)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_CURRENT_EXTENT"));
            }
            if (IsCurrentScale)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_CURRENT_SCALE"));
            }
            if (Is250)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_250"));
            }
            if (Is500)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_500"));
            }
            if (Is1000)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_1000"));
            }
            if (Is2000)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_2000"));
            }
            if (Is5000)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_5000"));
            }
            if (Is10000)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_10000"));
            }
            if (Is25000)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_25000"));
            }
            if (Is50000)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_50000"));
            }
            if (Is100000)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_100000"));
            }
            if (Is250000)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_250000"));
            }
            if (Is500000)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_500000"));
            }
            if (Is1000000)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_1000000"));
            }
            if (Is2500000)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_2500000"));
            }
            if (Is5000000)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_5000000"));
            }
            if (Is7500000)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_7500000"));
            }
            if (Is10000000)
            {
                printScales.Add(GlobalisationHelper.LocaliseString("WIZARD_CONFIGURE_PRINTTEMPLATES_PRINT_SCALES_10000000"));
            }

            return printScales;
        }
    }
}
