/*
 * Provides the wizard page for a ProOffice integration. The user picks an entity, a base address,
 * a key suffix, a call type and whether the user context is passed, and the page composes the call
 * address from them. Results go into WizardState.SelectedIntegrationElementPropertyClone, the
 * working copy shared with the other integration pages. On opening, ReloadValues fills the entity
 * list and creates that copy, then applies defaults or splits the existing integration's address
 * into its parts. UpdatePage, run by the call type setter, writes the address into the copy and
 * rebuilds this page's summary chapter.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Component.IntegrationWizard.Model;
using Ixvetia.Standalone.Shared.Wizard;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.Globalisation.Helper;

namespace Ixvetia.Standalone.Component.IntegrationWizard
{
    public class ProOfficePageViewModel : WizardPageViewModel<WizardViewModel<IntegrationWizardState>, IntegrationWizardState>
    {
        #region Properties

        [GlobalisationUpdateScreenProperty]
        public override string PageName => GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_PROOFFICE");
        #endregion

        #region Overrides

        /// <summary>
        /// Next needs a selected entity and a base address. The BaseUrl getter turns null into an
        /// empty string, so one emptiness check covers both cases.
        /// </summary>
        public override bool IsNextPageAllowed()
        {
            return SelectedProOfficeEntity != null && !string.IsNullOrEmpty(BaseUrl);
        }

        public override bool IsPageStillValidAfterWizardClosed()
        {
            return true;
        }

        #endregion

        #region p/field

        private ProOfficeEntity _SelectedProOfficeEntity;
        private string _BaseUrl = "";
        private string _GisKey = "";

        public CallTypeEnum _CallType;
        public YesNoEnum _IsXSynLogin;

        /// <summary>
        /// Null when the wizard is not an IntegrationWizard or has no loading tree view.
        /// </summary>
        IProjectConfiguration ProjectConfiguration => (Wizard as IntegrationWizard)?.LoadingTreeview?.ProjectConfig;

        public ObservableCollection<ProOfficeEntity> ProOfficeEnties { get; } = new ObservableCollection<ProOfficeEntity>();

        public ProOfficeEntity SelectedProOfficeEntity
        {
            get => _SelectedProOfficeEntity;
            // HasChanges is raised only for a different reference, but the name, icon,
            // notifications and wizard update run on every assignment. The name is "ProOffice "
            // plus the German or English entity label, chosen by culture. A null entity yields
            // "ProOffice " alone. The IntegrationName setter decides whether the name is actually
            // stored.
            set
            {
                if (_SelectedProOfficeEntity != value)
                {
                    HasChanges = true;
                }
                _SelectedProOfficeEntity = value;
                IntegrationName = "ProOffice " +  (GlobalisationHelper.IsCultureDe ? SelectedProOfficeEntity?.EntityDE : SelectedProOfficeEntity?.EntityEN);


                if (SelectedProOfficeEntity != null && SelectedProOfficeEntity.LogoUrl != null)
                {
                    // do not set HasChanges here, or change projectConfig!
                    WizardState?.SelectedIntegrationElementPropertyClone?.SetAttribute("extapp_icon",
                                                                                  SelectedProOfficeEntity.LogoUrl);
                }

                NotifyOfPropertyChange(() => SelectedProOfficeEntity);
                NotifyOfPropertyChange(() => Url);
                Wizard.UpdateWizard();
            }
        }

        public string BaseUrl
        {
            get => _BaseUrl ?? "";
            set
            {
                // Does not set HasChanges. A new base reaches the stored address only when
                // UpdatePage next writes Url.
                _BaseUrl = value;
                NotifyOfPropertyChange(() => BaseUrl);
                NotifyOfPropertyChange(() => Url);
                Wizard.UpdateWizard();
            }
        }

        public string GisKey
        {
            get => _GisKey;
            set
            {
                // Neither marks changes nor updates the wizard; it only refreshes Url.
                _GisKey = value;
                NotifyOfPropertyChange(() => GisKey);
                NotifyOfPropertyChange(() => Url);
            }
        }


        public CallTypeEnum CallType
        {
            get => _CallType;
            set
            {
                // HasChanges and IsCallChangedOrNew are set only on a real change. UpdatePage runs
                // on every assignment, and that is how the address reaches the copy after loading
                // or defaulting.
                if (_CallType != value)
                {
                    HasChanges = true;
                    IsCallChangedOrNew = true;
                }
                _CallType = value;
                NotifyOfPropertyChange(() => CallType);
                NotifyOfPropertyChange(() => Url);
                UpdatePage();
            }
        }

        public YesNoEnum IsXSynLogin
        {
            // Reads from the working copy. The "is true" test maps both a missing copy and a false
            // attribute to NO.
            get => WizardState.SelectedIntegrationElementPropertyClone?.GetBoolAttribute(false,
                                                                                         BralemexSchemaConstants.ATTRIBUTE_PROVIDE_USERCONTEXT) is true
                       ? YesNoEnum.YES
                       : YesNoEnum.NO;
            set
            {
                // Without a working copy the value is dropped. Otherwise HasChanges is set even
                // when the value is unchanged.
                if (WizardState.SelectedIntegrationElementPropertyClone != null)
                {
                    HasChanges = true;
                    WizardState.SelectedIntegrationElementPropertyClone.SetAttribute(BralemexSchemaConstants.ATTRIBUTE_PROVIDE_USERCONTEXT,
                                                                                     value == YesNoEnum.YES);
                }

                NotifyOfPropertyChange(() => IsXSynLogin);
            }
        }

        public string Url
        {
            get
            {
                // DIRECT uses objectcall.aspx and any other call type uses GeoManWidget.aspx. For
                // example, after the base part, DIRECT with FnParameter F and key "&key=K" appends
                // "objectcall.aspx?fn=F&key=K". A null entity leaves the fn value empty.
                var call = "objectcall.aspx";
                if (CallType != CallTypeEnum.DIRECT)
                {
                    call = "GeoManWidget.aspx";
                }
                var url =  StringHelper.AddCharsAtEndIfMissing(BaseUrl, "/") + call + "?fn="
                                                                            + SelectedProOfficeEntity?.FnParameter +
                                                                            GisKey;
                return url;
            }
        }

        public string IntegrationName
        {
            // Reads the original element, not the copy, in the project language. Returns empty
            // when no integration is selected, which is the case for a new one.
            get => WizardState?.SelectedIntegrationElement != null ?
                    new BralemexSchemaResourceService().GetResourceFromElement(WizardState.SelectedIntegrationElement,
                                                                               BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNAPPNAME,
                                                                               Wizard.ConfigurationProfile.ProjectLanguage) : "";
            set
            {
                // Writes only when a copy exists and the integration had no name when the page
                // loaded. An existing name is therefore not overwritten by selecting an entity.
                if (WizardState.SelectedIntegrationElementPropertyClone != null
                    && string.IsNullOrEmpty(IntegrationNameOnInit))
                {
                    HasChanges = true;
                    new BralemexSchemaResourceService().SetResourceNameFromParentNode(ProjectConfiguration.XmlModel,
                                                                                      WizardState.SelectedIntegrationElementPropertyClone,
                                                                                      value,
                                                                                      Wizard.ConfigurationProfile.ProjectLanguage,
                                                                                      BralemexSchemaConstants.ELEMENT_SEARCH_EXTERNAPPNAME,
                                                                                      false);
                }
            }
        }

        /// <summary>
        /// Captured in ReloadValues before defaults or parsing run; it gates the IntegrationName
        /// setter.
        /// </summary>
        public string IntegrationNameOnInit { get; private set; }

        #endregion

        #region Overrides

        public override void OpenedFirstTimeOrPageNotValidAfterWizardClosed()
        {
            ReloadValues();
        }

        #endregion

        #region Wizard pages methods

        private void ReloadValues()
        {
            // The entity list must be filled before defaults or parsing look up entities. The copy
            // must exist before the setters write into it and before IntegrationNameOnInit is
            // captured.
            ReloadEntities();

            SelectIntegrationPropertiesViewModel.CreateOfIntegrationElementPropertyClone(ProjectConfiguration, WizardState);
            IntegrationNameOnInit = IntegrationName;
            // No selected element means a new integration.
            if (WizardState.SelectedIntegrationElement == null)
            {
                SetDefault();
            }
            else
            {
                SetAlreadyExisting();
            }

            NotifyOfPropertyChange(() => Url);
        }

        private void SetAlreadyExisting()
        {
            bool? offline = null;
            string appendix = null;

            // Copied through the setter, which writes the value into the working copy and sets
            // HasChanges.
            IsXSynLogin = WizardState.SelectedIntegrationElement.GetBoolAttribute(false,
                                                                                  BralemexSchemaConstants
                                                                                      .ATTRIBUTE_PROVIDE_USERCONTEXT)
                              ? YesNoEnum.YES
                              : YesNoEnum.NO;
            var currentUrl = WizardState.SelectedIntegrationElement.GetAttribute(BralemexSchemaConstants
                                                                                     .ATTRIBUTE_EXTERNAL_APP_URL,
                                                                                 false);


            BaseUrl = currentUrl;
            // Both file names are searched case-insensitively. BaseUrl keeps everything before the
            // name, including its trailing slash.
            int contains = BaseUrl.ToLower().IndexOf("objectcall.aspx");
            if (contains != -1)
            {
                BaseUrl = BaseUrl.Substring(0, contains);
                offline = true;
            }
            else
            {
                contains = BaseUrl.ToLower().IndexOf("geomanwidget.aspx");
                if (contains != -1)
                {
                    BaseUrl = BaseUrl.Substring(0, contains);
                    offline = false;
                }
            }

            // Entity matching is a case-sensitive substring test, and the first listed entity that
            // matches wins. When neither file name occurs, the entity keeps its current value.
            if (offline != null)
            {
                SelectedProOfficeEntity =
                    ProOfficeEnties.FirstOrDefault(e => currentUrl.Contains(e.FnParameter));
            }

            if (SelectedProOfficeEntity != null)
            {
                // This search is case-insensitive; everything after the fn value becomes the key.
                contains = currentUrl.ToLower().IndexOf(SelectedProOfficeEntity.FnParameter.ToLower());
                if (contains != -1)
                {
                    appendix = currentUrl.Substring(contains +
                                                    SelectedProOfficeEntity.FnParameter.Length);
                }
            }
            
            // The key is set before CallType, whose setter writes the address into the clone.
            if (appendix != null)
            {
                GisKey = appendix;
            }

            // With no recognised file name, offline is null, the call type falls to GIS_WIDGET and
            // BaseUrl keeps the full address. The flag is cleared afterwards because the setter
            // may have set it while loading.
            CallType = (offline == true) ? CallTypeEnum.DIRECT : CallTypeEnum.GIS_WIDGET;
            IsCallChangedOrNew = false;
        }

        private void SetDefault()
        {
            // Placeholder values for the user to replace. The name is cleared, then the first
            // entity is selected last so its setter builds the name and icon. An empty entity list
            // leaves nothing selected, which blocks Next.
            BaseUrl = "https://<server>/<Instance>";
            GisKey = "&key=GISKey";
            CallType = CallTypeEnum.DIRECT;
            IsCallChangedOrNew = true;
            IntegrationName = null;

            SelectedProOfficeEntity = ProOfficeEnties.FirstOrDefault();
        }

        private void ReloadEntities()
        {
            // Cleared first so that reopening the page does not duplicate entities.
            ProOfficeEnties.Clear();
            DefinedProOfficeEntity.Entities.ForEach(e => { ProOfficeEnties.Add(e); });
        }
        #endregion

        #region Wizard summary methods

        private void UpdateUrl()
        {
            // HasChanges is raised only when the composed address differs ordinally from the
            // stored one, yet the address is written either way.
            if (WizardState.SelectedIntegrationElementPropertyClone != null)
            {
                if (!string.Equals(Url,
                                   WizardState?.SelectedIntegrationElementPropertyClone?.GetAttribute(BralemexSchemaConstants
                                                                                                          .ATTRIBUTE_EXTERNAL_APP_URL, false)))
                {
                    HasChanges = true;
                }

                WizardState.SelectedIntegrationElementPropertyClone.SetAttribute(BralemexSchemaConstants
                                                                                     .ATTRIBUTE_EXTERNAL_APP_URL,
                                                                                 Url);
            }
        }

        private void UpdateSummary()
        {
            // The chapter is removed and refilled on every update, so its entries follow the
            // current values. Any call type other than DIRECT gets the object-call label.
            Wizard.RemoveSummaryChaper(this, "INTEGRATION_WIZARD_PROOFFICE");
            Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_PROOFFICE", "INTEGRATION_WIZARD_PROOFFICE_URL_CALL",
                                                                         Url);


            Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_PROOFFICE", "INTEGRATION_WIZARD_INTEGRATION_SHOW_FIELD_NAME",
                                                                         SelectedProOfficeEntity?.ToString());

            Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_PROOFFICE", "INTEGRATION_WIZARD_PROOFFICE_GISKEY",
                                                                         GisKey);

            Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_PROOFFICE", "INTEGRATION_WIZARD_PROOFFICE_SYN_LOGIN",
                                                                         IsXSynLogin == YesNoEnum.YES
                                                                             ? "✓"
                                                                             : "🚫");

            Wizard.SetSummaryValue(this, "INTEGRATION_WIZARD_PROOFFICE", "INTEGRATION_WIZARD_PROOFFICE_CALL_TYPE",
                                                                         CallType == CallTypeEnum.DIRECT
                                                                             ? GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_PROOFFICE_CALL_TYPE_DIRECT")
                                                                             : GlobalisationHelper.LocaliseString("INTEGRATION_WIZARD_PROOFFICE_CALL_TYPE_OBJECT"));
        }

        public override void UpdatePage()
        {
            // Notifications come first. Then the address is written to the copy before the summary
            // and the base update run.
            NotifyOfPropertyChange(() => Url);
            NotifyOfPropertyChange(() => IsXSynLogin);
            NotifyOfPropertyChange(() => CallType);
            UpdateUrl();
            UpdateSummary();
            base.UpdatePage();
        }
        #endregion

        #region other methods

        /// <summary>
        /// Starts true. SetAlreadyExisting clears it after loading, and a real call type change or
        /// SetDefault sets it again.
        /// </summary>
        public bool IsCallChangedOrNew { get; internal set; } = true;

        #endregion

    }
}
