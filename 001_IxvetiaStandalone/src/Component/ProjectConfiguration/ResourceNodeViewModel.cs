/*
 * Edits one localized resource child element, identified by ElementName, across one or more
 * selected parent XML elements at once. Elements resolves the matching resource element under each
 * parent in ParentItemElements and caches it by index. Value holds the text in the project
 * language, and Items holds one EditResourceItem per language the schema offers. When the selected
 * elements disagree, either shows a marker string instead of text. Text-box handlers write into
 * the elements through BralemexSchemaResourceService and publish ProjectModified. In common ground
 * setups they also mirror the change to connected elements or ask for a restart.
 */
using Caliburn.Micro;
using Unity;
using log4net;
using ILog = log4net.ILog;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Globalisation.Settings;
using Ixvetia.Shared;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.Helper;
using Ixvetia.Shared.LoggerAdapter;
using Ixvetia.Shared.NotificationService;
using Ixvetia.Shared.XmlAdapter;
using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
using Ixvetia.Standalone.Component.ProjectConfiguration.Service;
using Ixvetia.Standalone.Events;
using Ixvetia.Standalone.Shared.Caliburn;
using Ixvetia.XmlModel;
using Ixvetia.XmlModel.Model;
using Ixvetia.XmlModel.Model.Properties;
using Ixvetia.XmlModel.Bralemex;
using Ixvetia.XmlModel.Bralemex.Service;
using Ixvetia.XmlModel.XmlModel;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Controls;
using Event = Ixvetia.Standalone.Events.Event;
using Ixvetia.XmlModel.XmlCommonGround;
using Ixvetia.XmlModel.XmlCommonGround.Helper;
using EventType = Ixvetia.Standalone.Shared.Event.EventType;

namespace Ixvetia.Standalone.Component.ProjectConfiguration
{
    public class ResourceNodeViewModel : GlobalisedScreen, IAttributeContainerViewModel
    {
        #region Fields
        /// <summary>
        /// Index i holds the resource element found under ParentItemElements[i]. The Elements
        /// getter keeps the two lists aligned and locks this list while doing so.
        /// </summary>
        private List<IXmlElement> _Elements = new List<IXmlElement>();
        /// <summary>
        /// Resolved in the constructor from the first selected element. The constructor throws if
        /// it is null, so later members use it without checks.
        /// </summary>
        private SchemaElementNode _schemanNode;
        private bool _IsRequired;
        /// <summary>
        /// Backing field for IsHighlightBlueBorderElement. Writing it directly skips the change
        /// notification that the property raises.
        /// </summary>
        public bool _IsHighlightBlueBorderElement;
        /// <summary>
        /// Either the common project-language text, or MultipleValuesString when the selected
        /// elements differ.
        /// </summary>
        private string _value = null;
        private IProjectConfiguration _ProjectConfig;
        private static ILog _Logger = new DefaultLoggerAdapter<ResourceNodeViewModel>();
        #endregion
        #region Properties
        [Dependency]
        public IEventAggregator EventAggregator { get; set; }
        public ConfigurationProfile ConfigurationProfile { get; set; }

        [Dependency]
        public INotificationService NotificationService { get; set; }

        /// <summary>
        /// Tree nodes of the selection. May be null; IsEnabled and UpdateAllLanguages treat null as
        /// "no parents to check".
        /// </summary>
        public List<XmlTreeModelElement> ParentElements { get; }
        
        /// <summary>
        /// One entry per selected element; its order fixes the index order of _Elements.
        /// ReloadValue enumerates it without a null check, so it must be set before the constructor
        /// calls ReloadValue.
        /// </summary>
        public List<IXmlElement> ParentItemElements { get; }
        public string ElementName { get; set; }
        public string AttributeName => ElementName;
        public bool IsResourceAttribute => true;
        public bool IsProhibited => false;
        public AttributeUse UseType => (IsRequired ? AttributeUse.Required : AttributeUse.Optional);
        public string UniqueToolTip => "";
        public bool IsUnique => false;
        public bool IsRequired { get { return _IsRequired; } }

        /// <summary>
        /// Reading Elements here runs the full cache rebuild. The attribute is read-only when it is
        /// disabled or when any element carries the read-only annotation.
        /// </summary>
        public bool IsReadonly => !IsEnabled || Elements.Any(e => _ProjectConfig.BralemexSchema.IsRepmodelReadonlyElementByAnnotation(e));
        public bool IsInDebugMode { get { return ConfigurationProfile.IsDebugMode; } }
        

        /// <summary>
        /// Every read re-checks the cache against the parents, so callers always get elements that
        /// belong to the current parents.
        /// </summary>
        public List<IXmlElement> Elements
        {
            get
            {
                lock (_Elements)
                {
                    for (int i = 0; i < ParentItemElements.Count; i++)
                    {
                        var parentElement = ParentItemElements[i];
                        // A cached entry is reused only if it exists at this index and its parent
                        // still contains it. Example: with three parents and two cached entries, i
                        // = 2 skips this check and falls through to resolution and Add.
                        if (_Elements.Count >= i + 1
                            && parentElement?.IsContainsChild(_Elements[i]) == true)
                        {
                            continue;
                        }

                        var element = new BralemexSchemaResourceService().GetResourceElementFromParent(_ProjectConfig.XmlModel, parentElement, ElementName,
                            () =>
                            {
                                // The callback supplies the position where a missing resource
                                // element goes under the parent.
                                var position = _ProjectConfig.XmlModel.GetAddablePosition(parentElement, parentElement, ElementName, true);
                                // If no addable position is found, the element goes at position 0.
                                // An error notification is shown first, but only when the parent
                                // already has children.
                                if (position == null)
                                {
                                    if (parentElement.Children.Count() != 0)
                                    {
                                        NotificationService.ShowNotificationByMessage(NotificationType.Error, "ResourceNodeViewModel(): Error setting resource: Case not specified: element not complete and more than resources needed");
                                    }
                                    position = 0;
                                }
                                return position.Value;
                            }
                            );
                        // Appends when the cache is shorter than the parent list, otherwise
                        // replaces the stale entry at the same index.
                        if(_Elements.Count <= i)
                        {
                            _Elements.Add(element);
                        }else
                        {
                            _Elements[i] = element;
                        }
                    }
                }

                // This runs outside the lock on every read. Any resolved element with no children
                // gets an empty text set for the first available language.
                var language = _ProjectConfig.BralemexSchema.GetAvailableLanguages().FirstOrDefault();

                if (language != null)
                {
                    foreach (var element in _Elements)
                    {
                        if (element.Children.Count() <= 0)
                        {
                            new BralemexSchemaResourceService().SetResourceNameFromNode(element, "", language, false);
                        }
                    }
                }
                return _Elements;
            }
        }


        public bool IsEnabled
        {
            get
            {
                // Debug mode enables every resource regardless of parent state or license.
                if (ConfigurationProfile.IsDebugMode)
                {
                    return true;
                }
                // All parents must be enabled. Then, for every parent, the schema child named
                // ElementName must exist and its license code must not resolve to NoLicense. A
                // null ParentElements counts as enabled.
                if (ParentElements?.All(p => p.IsEnabled) ?? true)
                {
                    return ParentElements?.All(p =>
                      {
                          // A parent whose schema has no child with this name makes the whole
                          // attribute disabled.
                          SchemaElementNode node = p.SchemaElement.ElementChildren.Where(c => c.Name.Equals(ElementName)).FirstOrDefault();

                          if (node != null)
                          {

                              string licenseCode = node.GetAnnotationsAppInfoBySource(BralemexSchemaConstants.ANNOTATION_SOURCE_LIC).FirstOrDefault();

                              return ConfigurationProfile.LicenseService.CheckLicenseForElementLicenseCode(licenseCode) != Ixvetia.Shared.WoLicense.LicenseElement.NoLicense;
                          }
                          return false;
                      }
                      ) ?? true;
                }
                
                return false;
            }
        }
        public bool IsHighlightBlueBorderElement
        {
            get { return _IsHighlightBlueBorderElement; }
            set
            {
                _IsHighlightBlueBorderElement = value;
                this.NotifyOfPropertyChange(() => IsHighlightBlueBorderElement);
            }
        }
        /// <summary>
        /// Placeholder shown in Value or an item when the selected elements hold different texts.
        /// </summary>
        public static string MultipleValuesString => "~~~~";
        /// <summary>
        /// Second placeholder recognised by IsMultipleValueString alongside MultipleValuesString.
        /// </summary>
        public static string MultipleValuesStringTimeStamp => "253402214400000";

        public bool IsValueMultipleValueString => IsMultipleValueString(Value);

        public static bool IsMultipleValueString(string value)
        {
            return value == MultipleValuesString || value == MultipleValuesStringTimeStamp;
        }
        /// <summary>
        /// The setter raises no change notification; callers call NotifyOfPropertyChange for Value
        /// themselves.
        /// </summary>
        public string Value
        {
            get
            {
                return _value;
            }

            set
            {
                _value = value;
            }
        }
        public string Type => _schemanNode.Name;

        /// <summary>
        /// Takes the first resource child of the schema node, then its locale reference attribute.
        /// Null propagation gives null when either is missing.
        /// </summary>
        private AttributeNodeBase SchemaAttribute => _schemanNode?.ElementChildren?.Where(ec => BralemexSchemaElementService.IsResource(ec.Name)).FirstOrDefault()?.Attributes.FirstOrDefault(ax => ax.GetName().Equals(BralemexSchemaConstants.ATTRIBUTE_RESOURCE_REF_LOCALE));

        /// <summary>
        /// Localized display name. In debug mode the raw element name is appended, e.g. "Label
        /// (ElementName)".
        /// </summary>
        [GlobalisationUpdateScreenProperty]
        public string Name => _ProjectConfig.BralemexSchema.GetNodeNameByAnnotation(_schemanNode, GlobalisationSettings.Instance.Language) + (IsInDebugMode ? " (" + ElementName + ")" : "");
        [GlobalisationUpdateScreenProperty]
        public string ToolTipFormated => (IsEnabled ? "" : GlobalisationHelper.LocaliseString("XML_DEACTIVATED_LICENSE_WRONG") + "\n\n")
            + _ProjectConfig.BralemexSchema.GetNodeDocumentationByAnnotation(_schemanNode, GlobalisationSettings.Instance.Language, false);
        [GlobalisationUpdateScreenProperty]
        public string ToolTip => (IsEnabled ? "" : GlobalisationHelper.LocaliseString("XML_DEACTIVATED_LICENSE_WRONG") + "\n\n")
            + _ProjectConfig.BralemexSchema.GetNodeDocumentationByAnnotation(_schemanNode, GlobalisationSettings.Instance.Language, true);

        /// <summary>
        /// One entry per schema language. New entries are only added through the dispatcher helper,
        /// because UpdateAllLanguages can run on a background task.
        /// </summary>
        public ObservableCollection<EditResourceItem> _items = new ObservableCollection<EditResourceItem>();
        public ObservableCollection<EditResourceItem> Items { get { return _items; } }

        public string GroupName => _ProjectConfig.BralemexSchema.GetResourceGroupName(_schemanNode, ConfigurationProfile.Language);

        /// <summary>
        /// False when no attribute service was supplied.
        /// </summary>
        public bool IsFirstGroupName => XmlTreeViewSelectionElementAttributesService?.IsFirstAttributeInGroup(this) == true;

        public XmlTreeViewSelectionElementAttributesService XmlTreeViewSelectionElementAttributesService { get; }

        #endregion
        #region ctor        
        /// <summary>
        /// Fields are assigned before the schema lookup and ReloadValue, which both depend on them.
        /// ReloadValue is also registered as the culture-change handler.
        /// </summary>
        public ResourceNodeViewModel(ConfigurationProfile configurationProfile, XmlTreeViewSelectionElementAttributesService xmlTreeViewSelectionElementAttributesService, List<XmlTreeModelElement> selectedItems, List<IXmlElement> selectedItemElements, IProjectConfiguration projectConfig, string elementName)
        {
            XmlTreeViewSelectionElementAttributesService = xmlTreeViewSelectionElementAttributesService;
            ConfigurationProfile = configurationProfile;
            _ProjectConfig = projectConfig;
            CultureChangedEventManager.AddHandler(GlobalisationSettings.Instance, ReloadValue);

            ParentElements = selectedItems;
            ParentItemElements = selectedItemElements;
            ElementName = elementName;
            _schemanNode = _ProjectConfig.XsdModel.GetSchemaElementFromNode(selectedItemElements?.FirstOrDefault(), elementName);

            if (_schemanNode == null)
            {
                throw new XmlSchemaException("SchemaNode not found");
            }
            // Null sender and arguments because the handler signature is reused for the first
            // load.
            ReloadValue(null, null);
        }
        #endregion // ctor

        #region Methods

        protected override void OnViewLoaded(object view)
        {
            // Required means the model refuses to remove the first resolved element. Reading
            // Elements here also fills the cache before the background update.
            _IsRequired = !_ProjectConfig.XmlModel.CanRemoveElement(Elements.FirstOrDefault(), BralemexSchema.GetNewGeneratedId);

            this.NotifyOfPropertyChange(() => IsRequired);

            //Special handling because we would have to create many resource items if we do it with multiple values otherwise and for a fast load in first run
            Task.Run(() => { UpdateAllLanguages(false); });
            
        }
        
        /// <summary>
        /// Writes Value into every element in the project language. It does nothing while Value is
        /// the multiple-values marker, so a mixed selection is never overwritten with the
        /// placeholder.
        /// </summary>
        public void SingleLanguageLostFocus(bool validateDocumentAndReloadName = true)
        {
            if (IsValueMultipleValueString)
            {
                return;
            }
            var restartCommonGround = false;
            foreach (var element in Elements)
            {
                string newValue = new BralemexSchemaResourceService().GetResourceFromXmlElement(element, ConfigurationProfile.ProjectLanguage);

                // Example: the stored text is "A" and Value is "B", so the text is written and the
                // restart flag is set. If the stored text and Value are both empty, the text is
                // still written, but string.Equals is true, so no restart follows.
                if (string.IsNullOrEmpty(newValue) || !newValue.Equals(Value))
                {
                    if (!IsValueMultipleValueString)
                    {
                        new BralemexSchemaResourceService().SetResourceNameFromNode(element, Value, ConfigurationProfile.ProjectLanguage, false);
                        this.NotifyOfPropertyChange(() => Value);
                        // Runs once per element that gets written, so every item is refreshed from
                        // the new texts. The flag lets the caller skip validation and name
                        // reloading.
                        UpdateAllLanguages(validateDocumentAndReloadName);
                        if (!string.Equals(newValue, Value))
                            restartCommonGround = true;
                    }
                }
            }
            // The restart and the ProjectModified event are published once after the loop, not per
            // element.
            if(restartCommonGround)
            {
                if(IsCommonGroundProject)
                {
                    RefreshCommonGroundProject();
                }
                EventAggregator?.PublishOnUiThreadSupportTesting(new Event(Ixvetia.Standalone.Shared.Event.EventType.ProjectModified, _ProjectConfig));
            }
        }

        private void RefreshCommonGroundProject()
        {
            // The common ground configuration comes from the tree view's shared container. Its
            // project ID selects which event aggregator receives the restart event.
            CommonGroundProjectConfiguration commonGroundConfiguration = XmlTreeViewSelectionElementAttributesService?.XmlTreeViewModel.CommonSharedProjectConfigurationContainer.CommonGroundProjectConfiguration;
            XmlTreeViewSelectionElementAttributesService?.XmlTreeViewModel.CommonSharedProjectConfigurationContainer.GetEventAggregatorByProjectId(commonGroundConfiguration.WOProjectID)?.PublishOnUiThreadSupportTesting(new Event(Ixvetia.Standalone.Shared.Event.EventType.RestartCommonGroundProject, commonGroundConfiguration));
        }

        public void PreviewTextInput(RoutedEventArgs args, object source)
        {
            // Common ground projects ignore single-language typing here.
            if (IsCommonGroundProject)
                return;
            InputTextChanged(args);
        }

        public void LostFocusInput(RoutedEventArgs args, object source)
        {
            if (IsCommonGroundProject)
                return;
            InputTextChanged(args);
        }

        private void InputTextChanged(RoutedEventArgs args)
        {
            // Walks up the visual tree from the event source to the enclosing TextBox.
            TextBox textBox = WindowHelper.VisualUpwardSearch<TextBox>(args.OriginalSource as DependencyObject);
            // Only Value changes here; writing into the elements is done by
            // SingleLanguageLostFocus. ProjectModified is published on every call, even when the
            // text is unchanged.
            Value = textBox.Text;
            if (IsCommonGroundProject)
            {
                UpdateAllLanguages();
                Items.ToList().ForEach(i => i.UpdateItem());
            }
            EventAggregator?.PublishOnUiThreadSupportTesting(new Event(EventType.ProjectModified, _ProjectConfig));
        }

        public void PreviewTextInputMutliLanguage(RoutedEventArgs args, object source)
        {
            MultiLanguageTextChanged(args);
        }

        public void LostFocusInputMutliLanguage(RoutedEventArgs args, object source)
        {
            MultiLanguageTextChanged(args);

        }

        private void MultiLanguageTextChanged(RoutedEventArgs args)
        {
            // The edited language comes from the TextBox's DataContext. Events from boxes not
            // bound to an EditResourceItem are ignored.
            TextBox textBox = WindowHelper.VisualUpwardSearch<TextBox>(args.OriginalSource as DependencyObject);

            var item = textBox.DataContext as EditResourceItem;
            if (item != null)
            {
                item.Text = textBox.Text;
                // A placeholder typed or left in the box is never written to the elements.
                if (!IsMultipleValueString(item.Text))
                {
                    bool oneLanguageReloaded = false;
                    foreach (var element in Elements)
                    {
                        string oldvalue = new BralemexSchemaResourceService().GetResourceFromXmlElement(element, item.Language);
                        // The text is written to every element, but the follow-up below runs only
                        // for elements whose stored text actually changed.
                        new BralemexSchemaResourceService().SetResourceNameFromNode(element, item.Text, item.Language, false);

                        if (!oldvalue.Equals(item.Text))
                        {
                            CommonGroundProjectConfiguration commonGroundConfiguration = XmlTreeViewSelectionElementAttributesService?.XmlTreeViewModel.CommonSharedProjectConfigurationContainer.CommonGroundProjectConfiguration;
                            List<IProjectConfiguration> projectConfigs = commonGroundConfiguration?.XmlCommonGroundService?.OpenedProjects;
                            // Editing inside a common ground configuration pushes the new text
                            // into each opened project's connected copy of every element.
                            if(this._ProjectConfig is CommonGroundProjectConfiguration) //Apply to every project it is being displayed in xmlTreeView
                            {
                                IDictionary<IXmlElement, IXmlElement> elementConnectionStore = commonGroundConfiguration.XmlCommonGroundService.XmlSynchronisationService.ElementConnectionStore;
                                foreach (IProjectConfiguration additionalProjectConfig in projectConfigs)
                                {

                                    List<IXmlElement> directCommonGroundElements = Elements;
                                    List<IXmlElement> projectExportedCommonGroundElements = new List<IXmlElement>();
                                    foreach (IXmlElement commonGroundElement in directCommonGroundElements)
                                    {
                                        // Maps a common ground element to its counterpart in this
                                        // project through the connection store. Null means that
                                        // project has no counterpart, so it is skipped.
                                        IXmlElement projectExportedElementToChange = ConnectedXmlElementHelper.GetProjectElementFromCommonGroundElement(commonGroundElement, elementConnectionStore, additionalProjectConfig);
                                        if(projectExportedElementToChange != null)
                                            projectExportedCommonGroundElements.Add(projectExportedElementToChange);
                                    }
                                    foreach (IXmlElement projectExportedElementToChange in projectExportedCommonGroundElements)
                                    {
                                        new BralemexSchemaResourceService().SetResourceNameFromNode(projectExportedElementToChange, item.Text, item.Language, false);
                                    }
                                }
                            }
                            else
                            {
                                // From an ordinary project, a change only triggers a common ground
                                // restart when more than one project is open.
                                if(projectConfigs?.Count > 1)
                                {
                                    RefreshCommonGroundProject();
                                }
                            }
                            oneLanguageReloaded = true;
                        }

                    }
                    // ProjectModified is published at most once per edit, however many elements
                    // changed.
                    if (oneLanguageReloaded)
                        EventAggregator?.PublishOnUiThreadSupportTesting(new Event(EventType.ProjectModified, _ProjectConfig));
                }
            }
        }

        public void HighlightAssistant()
        {
            // Setting true and then false raises two notifications, so a bound view sees a pulse
            // without the flag staying set.
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => { IsHighlightBlueBorderElement = true; IsHighlightBlueBorderElement = false; });
        }

        private void ReloadValue(object sender, EventArgs e)
        {
            // Reads straight from the parent elements by ElementName rather than through the
            // cached Elements, so it works before any cache exists.
            List<string> values = ParentItemElements.Select(p => new BralemexSchemaResourceService().GetResourceFromElement(p, ElementName, ConfigurationProfile.ProjectLanguage)).ToList();
            Value = GetStringAllOrMultiValuesString(values);
            
            this.NotifyOfPropertyChange(() => Value);
        }
        
        public void AllLanguagesLostFocus()
        {
            UpdateAllLanguages();
        }
        /// <summary>
        /// Default overload: also validates and reloads names.
        /// </summary>
        public void UpdateAllLanguages()
        {
            UpdateAllLanguages(true);
        }

        /// <summary>
        /// For each schema language, combines the element texts into one value and creates or
        /// updates that language's item. The project-language value also updates Value.
        /// Notifications go through the UI thread, then optional validation follows, and finally
        /// the service-name event is raised.
        /// </summary>
        public void UpdateAllLanguages(bool validateDocumentAndReloadNames)
        {
            foreach (var language in _ProjectConfig.BralemexSchema.GetAvailableLanguages())
            {
                EditResourceItem group = Items.Where(i => i.Language.Equals(language)).FirstOrDefault();

                List<string> values = Elements.Select(e => new BralemexSchemaResourceService().GetResourceFromXmlElement(e, language)).ToList();
                string newValue = GetStringAllOrMultiValuesString(values);

                if (group == null)
                {

                    DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => {
                        Items.Add(new EditResourceItem { Language = language, Text = newValue });
                    });
                }
                else
                {
                    // Example: the item held "Old" and the new value is "New", so ProjectModified
                    // is published. Nothing is published when the item was empty or the new value
                    // is a placeholder.
                    if (!IsMultipleValueString(newValue)
                        && !string.IsNullOrEmpty(group.Text)
                        && !group.Text.Equals(newValue))
                    {
                        //SynchNodeName changed
                        EventAggregator?.PublishOnUiThreadSupportTesting(new Event(EventType.ProjectModified, _ProjectConfig));
                    }
                    group.Text = newValue;
                }

                // Value only takes a concrete project-language text. A placeholder leaves the
                // previous Value in place.
                if (!IsMultipleValueString(newValue) && language.Equals(ConfigurationProfile.ProjectLanguage))
                {
                    Value = newValue;
                }
            }
            // Marshalled because this method is also started from a background task in
            // OnViewLoaded.
            DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => {
                this.NotifyOfPropertyChange(() => Items);
                Items.Where(i => i?.Text != null).ToList().ForEach(i => this.NotifyOfPropertyChange(() => i.Text));
                this.NotifyOfPropertyChange(() => Value);
            });

            // OnViewLoaded passes false, so the first background fill triggers neither name
            // reloading nor document validation.
            if (validateDocumentAndReloadNames && ParentElements != null)
            {
                ParentElements.ForEach(p => p.ReloadNameAndIsConnected());
                //Some Elements change Name over id-ref
                ParentElements?.FirstOrDefault()?.ReloadAllNamesInTree(false);
                // Validation of the whole document is requested once, through the first parent.
                ParentElements?.FirstOrDefault()?.RequestBackgroundValidationOfDocument();
            }

            //Notify servicename changed
            if(!string.IsNullOrEmpty(ElementName) && ElementName.Equals(BralemexSchemaConstants.ATTRIBUTE_SERVICENAME))
            {
                // Listeners to ServiceUsageInfoDataModified are told whenever the service-name
                // resource is refreshed.
                EventAggregator?.PublishOnUiThreadSupportTesting(new Event(EventType.ServiceUsageInfoDataModified));
            }
        }


        /// <summary>
        /// Examples: ["A","A"] gives "A"; ["A","B"] gives the marker; [null,"A"] gives the marker;
        /// an empty list gives null, because All is true on empty input.
        /// </summary>
        private string GetStringAllOrMultiValuesString(List<string> values)
        {
            if (!values.All(v => string.Equals(v, values.FirstOrDefault())))
            {
                return MultipleValuesString;
            }
            else
            {
                return values.FirstOrDefault();
            }
        }

        /// <summary>
        /// Re-raises notifications for the group-derived properties, whose values come from the
        /// schema and the attribute service.
        /// </summary>
        public void UpdateGroupProperties()
        {
            this.NotifyOfPropertyChange(() => GroupName);
            this.NotifyOfPropertyChange(() => IsFirstGroupName);
        }

        /// <summary>
        /// Refreshes items and Value from the elements like UpdateAllLanguages. It also calls
        /// UpdateItem on existing items, but publishes no events and does no validation or name
        /// reloading.
        /// </summary>
        public void ReloadAttribute()
        {
            foreach (var language in _ProjectConfig.BralemexSchema.GetAvailableLanguages())
            {
                EditResourceItem group = Items.Where(i => i.Language.Equals(language)).FirstOrDefault();

                List<string> values = Elements.Select(e => new BralemexSchemaResourceService().GetResourceFromXmlElement(e, language)).ToList();
                string newValue = GetStringAllOrMultiValuesString(values);

                if (group == null)
                {
                    DispatcherHelper.ExecuteOnUiThreadSupportTesting(() => {
                        Items.Add(new EditResourceItem { Language = language, Text = newValue });
                    });
                }
                else
                {
                    group.Text = newValue;
                    group.UpdateItem();
                }

                if (!IsMultipleValueString(newValue) && language.Equals(ConfigurationProfile.ProjectLanguage))
                {
                    Value = newValue;
                    this.NotifyOfPropertyChange("Value");
                }
            }
        }

        /// <summary>
        /// Decides whether text-box edits are handled by the single-language handlers and whether
        /// SingleLanguageLostFocus also restarts the common ground project.
        /// </summary>
        private bool IsCommonGroundProject
        {
            get
            {
                return _ProjectConfig.ProjectconfigurationType == ProjectconfigurationType.CommonGroundWOProject;
            }
        }
        #endregion // Methods

    }
}
