/*
 * Edits one schema attribute, or the text content, of one or more selected XML elements in a
 * project configuration tree. The constructor resolves the schema node from the first element and
 * runs an initialiser that loads the current value and picks an editor Type. The initialiser shows
 * the multiple-values marker when the selected elements disagree. Edits arrive through the Value,
 * SelectedAllowedValue and SelectedAllowedKey setters and LostFocus, which write to the elements,
 * publish aggregator events and revalidate tree names. In common-ground projects, writes are
 * mapped through the element connection store to each opened project, and the three helper
 * services built here share this instance's state.
 */
#nullable disable
namespace Ixvetia.Standalone.Component.ProjectConfiguration
{
  using Caliburn.Micro;
  using log4net;
  using ILog = log4net.ILog;
  using System;
  using System.Collections.Generic;
  using System.Collections.ObjectModel;
  using System.Linq;
  using System.Threading;
  using System.Threading.Tasks;
  using System.Windows;
  using System.Windows.Controls;
  using System.Windows.Input;
  using Unity;
  using Ixvetia.Globalisation.Helper;
  using Ixvetia.Globalisation.Settings;
  using Ixvetia.Shared;
  using Ixvetia.Shared.CLib;
  using Ixvetia.Shared.Command;
  using Ixvetia.Shared.Exceptions;
  using Ixvetia.Shared.Helper;
  using Ixvetia.Shared.LoggerAdapter;
  using Ixvetia.Shared.NotificationService;
  using Ixvetia.Shared.StringComparer;
  using Ixvetia.Shared.Version;
  using Ixvetia.Shared.XmlAdapter;
  using Ixvetia.Standalone.Assistant.Service;
  using Ixvetia.Standalone.Component.Project;
  using Ixvetia.Standalone.Component.ProjectConfiguration.Model;
  using Ixvetia.Standalone.Component.ProjectConfiguration.Models;
  using Ixvetia.Standalone.Component.ProjectConfiguration.Service;
  using Ixvetia.Standalone.Events;
  using Ixvetia.Standalone.Shared.Caliburn;
  using Ixvetia.Standalone.Shared.Control;
  using Ixvetia.Standalone.Shared.Event;
  using Ixvetia.XmlModel;
  using Ixvetia.XmlModel.Model;
  using Ixvetia.XmlModel.Model.Properties;
  using Ixvetia.XmlModel.Model.SimpleType;
  using Ixvetia.XmlModel.Bralemex;
  using Ixvetia.XmlModel.Bralemex.Service;
  using Ixvetia.XmlModel.XmlCommonGround;
  using Ixvetia.XmlModel.XmlCommonGround.Helper;

  /// <summary>
  /// Handles two message types from the event aggregator: plain events go to the connection
  /// service, and tuple events are passed on only when they belong to this instance's project
  /// configuration.
  /// </summary>
  public class AttributeNodeViewModel :
    GlobalisedScreen,
    IAttributeContainerViewModel,
    IHandle<Event<Tuple<IXmlElement, string>>>,
    IHandle<Ixvetia.Standalone.Events.Event>,
    IDisposable
  {
    private readonly ILog _Logger = (ILog) new DefaultLoggerAdapter(typeof (AttributeNodeViewModel));
    private AttributeNodeBase _Attribute;
    private bool _IsElementContent;
    /// <summary>
    /// Backing field of IsHighlightBlueBorderElement; HighlightAssistant sets it true and then
    /// false through the property.
    /// </summary>
    public bool _IsHighlightBlueBorderElement;
    private bool _IsEnabled = true;
    private bool _IsEdited;
    /// <summary>
    /// Backing field of ClickedValue; the SelectedAllowedKey setter sets it to the chosen key's
    /// RefID, or to the multiple-values marker.
    /// </summary>
    public string _ClickedValue;
    /// <summary>
    /// Current key choice for KeyFilter attributes. SetSelectedAllowedKey changes it without
    /// touching the elements; the SelectedAllowedKey setter also writes it to them.
    /// </summary>
    private MultiProjectNamedReferencedKeyRefTarget _SelectedAllowedKey;
    private string _SelectedAllowedValue;
    /// <summary>
    /// Edit buffer shared by Value, SelectedAllowedValue and LostFocus. When it is null and nothing
    /// has been edited, the Value getter may fall back to DefaultValue.
    /// </summary>
    private string _Value;
    /// <summary>
    /// Set once in the constructor from the first selected element. The constructor throws when it
    /// cannot be resolved, so members used after construction can rely on it being set.
    /// </summary>
    private readonly SchemaElementNode _SchemaNode;
    /// <summary>
    /// Held in a sortable collection so InitialiseAttributes can reorder the key list in place with
    /// the alphanumeric comparer instead of replacing the bound instance.
    /// </summary>
    private readonly SortableObservableCollection<MultiProjectNamedReferencedKeyRefTarget> _AllowedKeys = new SortableObservableCollection<MultiProjectNamedReferencedKeyRefTarget>();

    /// <summary>
    /// The element lists are stored by reference, not copied, and Dispose clears the list passed as
    /// selectedItemElements. The selectedItems entries are paired by index with
    /// selectedItemElements when ref-layer events are published.
    /// </summary>
    public AttributeNodeViewModel(
      ConfigurationProfile config,
      IProjectConfiguration projectConfiguration,
      XmlTreeViewSelectionElementAttributesService xmlTreeViewSelectionElementAttributesService,
      List<XmlTreeModelElement> selectedItems,
      List<IXmlElement> selectedItemElements,
      AttributeNodeBase attribute,
      bool isElementContent)
    {
      // Assigned first because IsFirstGroupName, which the initialisers notify, reads this
      // service.
      this.XmlTreeViewSelectionElementAttributesService = xmlTreeViewSelectionElementAttributesService;
      // The popup model and the three helper services are handed this instance before it is fully
      // set up. They must not rely on Attribute or the schema node while they are being
      // constructed.
      this.PopupOptionsViewModel = new PopupOptionsViewModel(this);
      this.AttributeNodeConnectionService = new AttributeNodeConnectionService(this);
      this.AttributeNodeExtentService = new AttributeNodeExtentService(this);
      this.AttributeNodeKeyReferenceService = new AttributeNodeKeyReferenceService(this);
      this.ConfigurationProfile = config;
      this.ElementsModel = selectedItems;
      this.Elements = selectedItemElements;
      this._IsElementContent = isElementContent;
      // Going through the property setter also raises change notifications for IsPassword and
      // CryptoEnvironmentType. DefaultValue on the next line is read from this attribute, so the
      // order matters.
      this.Attribute = attribute;
      this.DefaultValue = this.Attribute?.GetDefaultValue();
      this.ProjectConfiguration = projectConfiguration;
      // With an empty element list, FirstOrDefault passes null to the schema lookup; a null result
      // ends construction with an XmlSchemaException.
      this._SchemaNode = this.ProjectConfiguration.XsdModel.GetSchemaElementFromNode(Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements));
      if (this._SchemaNode == null)
        throw new XmlSchemaException("SchemaNode not found");
      if (this._IsElementContent)
      {
        this.InitialiseElementContent(null, null);
        // The initialiser is registered again for culture changes, so names, group names and
        // allowed values are rebuilt whenever the language switches, until Dispose removes it.
        CultureChangedEventManager.AddHandler(GlobalisationSettings.Instance, new EventHandler<EventArgs>(this.InitialiseElementContent));
      }
      else
      {
        // Attribute mode loads the value and chooses Type, AllowedValues and AllowedKeys from the
        // schema restriction and annotations. Reregistering for culture changes rebuilds the
        // localised name and the key list.
        this.InitialiseAttributes(null, null);
        CultureChangedEventManager.AddHandler(GlobalisationSettings.Instance, new EventHandler<EventArgs>(this.InitialiseAttributes));
      }
    }

    /// <summary>
    /// The three [Dependency] properties are filled by Unity property injection after the
    /// constructor has run, so the initialiser calls in the constructor must not depend on them.
    /// Code that uses EventAggregator guards it with ?. for that reason.
    /// </summary>
    [Dependency]
    public INotificationService NotificationService { get; set; }

    [Dependency]
    public IEventAggregator EventAggregator { get; set; }

    [Dependency]
    public ProjectService ProjectService { get; set; }

    /// <summary>
    /// Filter setting kept for the connection service; nothing in this class reads it.
    /// </summary>
    public AttributeConnectionFilterType LayerFilterType { get; set; } = AttributeConnectionFilterType.None;

    public AttributeNodeConnectionService AttributeNodeConnectionService { get; private set; }

    public AttributeNodeExtentService AttributeNodeExtentService { get; private set; }

    public AttributeNodeKeyReferenceService AttributeNodeKeyReferenceService { get; private set; }

    public ConfigurationProfile ConfigurationProfile { get; private set; }

    public IProjectConfiguration ProjectConfiguration { get; private set; }

    public AttributeNodeBase Attribute
    {
      get => this._Attribute;
      set
      {
        this._Attribute = value;
        this.NotifyOfPropertyChange<AttributeNodeBase>((System.Linq.Expressions.Expression<Func<AttributeNodeBase>>) (() => this.Attribute));
        this.NotifyOfPropertyChange<bool>((System.Linq.Expressions.Expression<Func<bool>>) (() => this.IsPassword));
        this.NotifyOfPropertyChange<Ixvetia.Shared.CLib.Environment>((System.Linq.Expressions.Expression<Func<Ixvetia.Shared.CLib.Environment>>) (() => this.CryptoEnvironmentType));
      }
    }

    /// <summary>
    /// Null in element-content mode, where no attribute is passed in.
    /// </summary>
    public string AttributeName => this.Attribute?.GetName();

    /// <summary>
    /// Same test as IsHasDefaultValue; both are true only for a non-empty DefaultValue.
    /// </summary>
    public bool HasDefaultValue => !string.IsNullOrEmpty(this.DefaultValue);

    public bool IsResourceAttribute => false;

    public bool IsRequired { get; set; }

    public bool IsOptional { get; set; }

    /// <summary>
    /// False when there is no attribute, so element content is never treated as prohibited.
    /// </summary>
    public bool IsProhibited => this.Attribute != null && this.Attribute.Use == AttributeUse.Prohibited;

    public AttributeUse? UseType => this.Attribute?.Use;

    public bool IsHasDefaultValue => !string.IsNullOrEmpty(this.DefaultValue);

    /// <summary>
    /// An attribute may be left empty when it is optional or has a default. For example, a required
    /// attribute with default "5" can still be empty, but a required one without a default cannot.
    /// </summary>
    public bool IsCanBeEmpty => this.IsOptional || this.IsHasDefaultValue;

    private List<XmlTreeModelElement> ElementsModel { get; }

    public List<IXmlElement> Elements { get; }

    public string Name { get; set; }

    /// <summary>
    /// Uses the language from the configuration profile, whereas Name and the tool-tips use
    /// GlobalisationSettings.Instance.Language.
    /// </summary>
    public string GroupName => this.ProjectConfiguration.BralemexSchema.GetAttributeGroupName(this.Attribute, this.ConfigurationProfile.Language);

    /// <summary>
    /// False when no selection service was passed in, so group headers are not shown in that case.
    /// </summary>
    public bool IsFirstGroupName => this.XmlTreeViewSelectionElementAttributesService != null && this.XmlTreeViewSelectionElementAttributesService.IsFirstAttributeInGroup((IAttributeContainerViewModel) this);

    /// <summary>
    /// Editor kind chosen by the initialisers and SetRestrictionString. It is a plain
    /// auto-property, so callers must call UpdateProperties to refresh bindings after changing it.
    /// </summary>
    public AttributeType Type { get; set; }

    public XmlTreeViewSelectionElementAttributesService XmlTreeViewSelectionElementAttributesService { get; }

    public PopupOptionsViewModel PopupOptionsViewModel { get; }

    public bool IsHighlightBlueBorderElement
    {
      get => this._IsHighlightBlueBorderElement;
      set
      {
        this._IsHighlightBlueBorderElement = value;
        this.NotifyOfPropertyChange<bool>((System.Linq.Expressions.Expression<Func<bool>>) (() => this.IsHighlightBlueBorderElement));
      }
    }

    /// <summary>
    /// The checks run in a fixed order. A layer that is not connected, or a unique key attribute
    /// with keys offered while more than one element is selected, disables the editor even in debug
    /// mode. Debug mode then returns only the stored flag. Otherwise the stored flag, every tree
    /// model element being enabled and a non-zero licence check for the attribute's licence
    /// annotation must all hold.
    /// </summary>
    public bool IsEnabled
    {
      get
      {
        if (this.AttributeNodeConnectionService.IsNotEnabledLayerNotConnected)
          return false;
        // Example: a unique attribute with 4 allowed keys and 3 selected elements is disabled,
        // because one key value cannot be applied to several elements while staying unique.
        if (this.IsUnique && this.AllowedKeys.Count > 0 && this.Elements.Count > 1)
          return false;
        if (this.ConfigurationProfile.IsDebugMode)
          return this._IsEnabled;
        if (this._IsEnabled)
        {
          List<XmlTreeModelElement> elementsModel = this.ElementsModel;
          // A null ElementsModel counts as "all enabled", so only the licence check decides in
          // that case.
          if ((elementsModel != null ? (Enumerable.All<XmlTreeModelElement>((IEnumerable<XmlTreeModelElement>) elementsModel, (Func<XmlTreeModelElement, bool>) (e => e.IsEnabled)) ? 1 : 0) : 1) != 0)
            return this.ConfigurationProfile.LicenseService.CheckLicenseForElementLicenseCode(this.ProjectConfiguration.BralemexSchema.GetLicyByAnnotation(this.Attribute)) != 0;
        }
        return false;
      }
      // Only the stored flag changes; the getter can still report false for the connection,
      // uniqueness or licence reasons above.
      set
      {
        this._IsEnabled = value;
        this.NotifyOfPropertyChange<bool>((System.Linq.Expressions.Expression<Func<bool>>) (() => this.IsEnabled));
      }
    }

    /// <summary>
    /// Hides the user name, and from XSD major 106 the password, of Bralemex elements whose server
    /// is federated. Every other attribute, element content and an empty selection are visible.
    /// </summary>
    public bool IsVisible
    {
      get
      {
        if (this.Attribute != null && Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements) != null)
        {
          bool? bralemexProjectConfiguration = this.ProjectConfiguration?.IsBralemexProjectConfiguration;
          bool flag1 = true;
          // Applies only to Bralemex configurations, to the user name attribute, and to the
          // password attribute from XSD major version 106 on. The && binds tighter than ||, so the
          // version check guards only the password case.
          if (bralemexProjectConfiguration.GetValueOrDefault() == flag1 && bralemexProjectConfiguration.HasValue && (string.Equals(this.Attribute?.GetName(), BralemexSchemaConstants.ATTRIBUTE_USERNAME) || string.Equals(this.Attribute?.GetName(), BralemexSchemaConstants.ATTRIBUTE_PWD) && VersionUtil.GetXsdVersionNumberMajor(this.ProjectConfiguration?.XsdVersionNumber, true) >= 106))
          {
            // When the selected elements disagree on whether they have a server attribute, the
            // attribute stays visible, since one server cannot stand for all of them.
            if (!Enumerable.All<IXmlElement>((IEnumerable<IXmlElement>) this.Elements, (Func<IXmlElement, bool>) (e => e.HasAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER) == Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements).HasAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER))))
              return true;
            string attribute1 = Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements).GetAttribute(BralemexSchemaConstants.ATTRIBUTE_SERVER);
            // Only the first element's server is checked against the application configuration
            // tree from the project service; null links in that chain are passed on as null.
            bool flag2 = new BralemexSchemaApplicationConfigurationService().IsServerOfUrlFederated(this.ProjectService?.SpecialConfigurationManager?.GetApplicationConfigTreeView()?.ProjectConfig, attribute1);
            // Reading this getter can show a warning. This happens for the user-name row of a
            // federated server when the first element already holds a user name or password, and
            // it happens again on each evaluation.
            if (flag2 && string.Equals(this.Attribute?.GetName(), BralemexSchemaConstants.ATTRIBUTE_USERNAME))
            {
              string attribute3 = Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements).GetAttribute(BralemexSchemaConstants.ATTRIBUTE_USERNAME);
              if (!string.IsNullOrEmpty(attribute3) || !string.IsNullOrEmpty(Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements).GetAttribute(BralemexSchemaConstants.ATTRIBUTE_PWD)))
                this.NotificationService.ShowNotificationByMessage(NotificationType.Warning, GlobalisationHelper.LocaliseString("XML_FEDERATED_SERVICE_USERNAME_SET"), false, this.ConfigurationProfile?.IsDebugMode ?? false);
            }
            // Example: server federated gives false (hidden); server not federated gives true.
            return !flag2;
          }
        }
        return true;
      }
    }

    public bool IsDefault { get; set; }

    public string DefaultValue { get; set; }

    public bool IsEdited
    {
      get => this._IsEdited;
      set
      {
        this._IsEdited = value;
        this.NotifyOfPropertyChange<bool>((System.Linq.Expressions.Expression<Func<bool>>) (() => this.IsEdited));
        this.NotifyOfPropertyChange<bool>((System.Linq.Expressions.Expression<Func<bool>>) (() => this.IsNotEditedDefaultValue));
      }
    }

    /// <summary>
    /// True when nothing is buffered or the buffer equals the default. For example, with
    /// DefaultValue "10", the buffer values null and "10" give true and "11" gives false.
    /// </summary>
    public bool IsNotEditedDefaultValue => this._Value == null || string.Equals(this._Value, this.DefaultValue);

    [Ixvetia.Globalisation.Helper.GlobalisationUpdateScreenProperty]
    public string ToolTipFormated => this.Attribute != null ? (this.IsEnabled ? "" : $"{GlobalisationHelper.LocaliseString("XML_DEACTIVATED_LICENSE_WRONG")}\n\n") + this.ProjectConfiguration.BralemexSchema.GetAttributeDocumentationByAnnotation(this.Attribute, GlobalisationSettings.Instance.Language, true) + this.KeyString : "";

    [Ixvetia.Globalisation.Helper.GlobalisationUpdateScreenProperty]
    public string ToolTip => this.Attribute != null ? (this.IsEnabled ? "" : $"{GlobalisationHelper.LocaliseString("XML_DEACTIVATED_LICENSE_WRONG")}\n\n") + this.ProjectConfiguration.BralemexSchema.GetAttributeDocumentationByAnnotation(this.Attribute, GlobalisationSettings.Instance.Language, false) + this.KeyString : "";

    /// <summary>
    /// A new command is built on each read. It always allows execution and completes synchronously
    /// with a finished task.
    /// </summary>
    public ICommand ResetCommand => (ICommand) new DelegatedCommand((DelegatedCommand.DelegateCanExecute) (par => true), (DelegatedCommand.DelegateExecuteDelegator) (par =>
    {
      // Removes the attribute from every selected element, so the schema default applies again.
      this.Elements.ForEach(e => e.RemoveAttribute(this.Attribute?.GetName()));
      this._Value = null;
      // LostFocus runs with a null buffer, so it removes the attribute again. It publishes the
      // change event and revalidates the tree according to its own comparisons.
      this.LostFocus();
      // Clearing IsEdited together with the null buffer lets the Value getter show DefaultValue
      // again for String and CoordFilter types.
      this.IsEdited = false;
      this.NotifyOfPropertyChange<string>((System.Linq.Expressions.Expression<Func<string>>) (() => this.Value));
      return Task.FromResult<int>(0);
    }));

    /// <summary>
    /// Filled by SetRestrictionString, which replaces this instance with a sorted copy rather than
    /// editing it in place.
    /// </summary>
    public ObservableCollection<string> AllowedValues { get; private set; } = new ObservableCollection<string>();

    public bool IsFeatureFilter { get; set; }

    public bool IsMapServiceFilter { get; set; }

    /// <summary>
    /// Runs on the UI thread and gives bindings a true notification followed at once by a false
    /// one. Anything reacting to the change to true fires, while the property ends as false.
    /// </summary>
    public void HighlightAssistant() => DispatcherHelper.ExecuteOnUiThreadSupportTesting((Action) (() =>
    {
      this.IsHighlightBlueBorderElement = true;
      this.IsHighlightBlueBorderElement = false;
    }));

    public bool IsPassword
    {
      get
      {
        AttributeNodeBase attribute = this.Attribute;
        if (attribute == null)
          return false;
        // A null attribute type yields a null nullable, which the comparison below turns into
        // false.
        bool? nullable = attribute.GetAttributeType()?.Contains("encryptedPassword");
        bool flag = true;
        return nullable.GetValueOrDefault() == flag & nullable.HasValue;
      }
    }

    /// <summary>
    /// Non-password attributes report WO_ADMIN; password attributes take the environment from the
    /// schema annotation.
    /// </summary>
    public Ixvetia.Shared.CLib.Environment CryptoEnvironmentType => this.IsPassword && this.Attribute != null ? this.ProjectConfiguration.BralemexSchema.GetCryptoEnvironment(this.Attribute) : Ixvetia.Shared.CLib.Environment.WO_ADMIN;

    /// <summary>
    /// Null ElementsModel gives false. Otherwise non-password attributes give true, and password
    /// attributes give true only below XSD major 105. For example, 104 gives true and 105 gives
    /// false.
    /// </summary>
    public bool UseOldCrypto => this.ElementsModel != null && (!this.IsPassword || VersionUtil.GetXsdVersionNumberMajor(this.ElementsModel?.FirstOrDefault<XmlTreeModelElement>()?.ProjectConfig?.XsdVersionNumber, true) < 105);

    /// <summary>
    /// Uses non-short-circuit | so all three parts are evaluated. Any of these makes the attribute
    /// read-only: a disabled editor; a fixed value or a read-only annotation on the attribute; no
    /// selected elements; or any selected element annotated as read-only.
    /// </summary>
    public bool IsReadOnlyAttribute => !this.IsEnabled | (this.Attribute != null && (!string.IsNullOrEmpty(this.Attribute?.GetFixedValue()) || this.ProjectConfiguration.BralemexSchema.IsReadonlyAttributeByAnnotation(this.Attribute) || this.ProjectConfiguration.BralemexSchema.IsRepmodelReadonlyAttributeByAnnotation(this.Attribute))) | (this.Elements.Count <= 0 || Enumerable.Any<IXmlElement>((IEnumerable<IXmlElement>) this.Elements, (Func<IXmlElement, bool>) (e => this.ProjectConfiguration.BralemexSchema.IsRepmodelReadonlyElementByAnnotation(e))));

    public ObservableCollection<MultiProjectNamedReferencedKeyRefTarget> AllowedKeys => this._AllowedKeys;

    /// <summary>
    /// True for layer-field and WFS feature-type list boxes; InitialiseAttributes skips the normal
    /// type selection for these.
    /// </summary>
    public bool IsEditingAllowed => this.ProjectConfiguration.BralemexSchema.IsLayerFieldListBoxAttributeByAnnotation(this.Attribute) || this.ProjectConfiguration.BralemexSchema.IsWfsFeatureTypeListBoxAttributeByAnnotation(this.Attribute);

    public string ClickedValue
    {
      get => this._ClickedValue;
      set => this._ClickedValue = value;
    }

    /// <summary>
    /// Remembers the old key so PushEventsAfterSetAllowedKey can tell whether anything changed.
    /// Choosing the multiple-values marker only records it in ClickedValue and writes nothing to
    /// the elements.
    /// </summary>
    public MultiProjectNamedReferencedKeyRefTarget SelectedAllowedKey
    {
      get => this._SelectedAllowedKey;
      set
      {
        this.ClickedValue = null;
        MultiProjectNamedReferencedKeyRefTarget selectedAllowedKey = this._SelectedAllowedKey;
        this.SetSelectedAllowedKey(value);
        // Compared by name, so any key whose Name equals the marker text counts as the marker.
        if (string.Equals(this._SelectedAllowedKey?.Name, ResourceNodeViewModel.MultipleValuesString))
        {
          this.ClickedValue = ResourceNodeViewModel.MultipleValuesString;
        }
        else
        {
          this.ClickedValue = this._SelectedAllowedKey?.RefID;
          // Common-ground projects write the key's per-project reference id into each opened
          // project; otherwise the current project's elements are written.
          if (this.IsCommonGroundProject)
            this.SetSelectedAllowedKeyMultiProjects(this._SelectedAllowedKey, selectedAllowedKey);
          else
            this.SetSelectedAllowedKeySingleProject(this._SelectedAllowedKey, selectedAllowedKey);
        }
      }
    }

    /// <summary>
    /// Decides between the multi-project and single-project write paths in the Value and
    /// SelectedAllowedKey setters.
    /// </summary>
    public bool IsCommonGroundProject => this.ProjectConfiguration.ProjectconfigurationType == ProjectconfigurationType.CommonGroundWOProject;

    /// <summary>
    /// Null tree model elements are skipped; nothing happens when ElementsModel is null.
    /// </summary>
    public void ValidateXmlAndReloadNamesInTree() => this.ElementsModel?.ForEach(e => e?.ValidateXmlAndReloadNamesInTree());

    public bool IsMultilineTextbox => this.ProjectConfiguration.BralemexSchema.GetDisplayAsMultilineTextboxLineNumberByAnnotation(this.Attribute) > 1;

    /// <summary>
    /// 22 units per annotated line. For example, 3 lines give 66, and an annotation of 1 line gives
    /// 22 with IsMultilineTextbox false.
    /// </summary>
    public int TextBoxMinHeight => 22 * this.ProjectConfiguration.BralemexSchema.GetDisplayAsMultilineTextboxLineNumberByAnnotation(this.Attribute);

    public void SetApplicationSettingsWOAdminPassword(PasswordChangedEventArgs e)
    {
      // Leading and trailing whitespace is trimmed, and LostFocus writes the new password to the
      // elements at once instead of waiting for focus loss.
      this.Value = e.NewPassword.Trim();
      this.LostFocus();
    }

    public void ApplicationSettingsWOAdminPasswordMatchingChanged(PasswordMatchingEventArgs eventArgs)
    {
      // A null event argument counts as a mismatch, so the ribbon bar and tree view are locked.
      if (eventArgs != null && eventArgs.IsMatching)
        AssistantFunctionService.UnlockAll(this.EventAggregator, this.ProjectConfiguration);
      else
        AssistantFunctionService.LockRibbonBarAndTreeView(this.EventAggregator, this.ProjectConfiguration);
    }

    /// <summary>
    /// Reads Value, so a String attribute showing its default is not reported as empty even though
    /// nothing is stored.
    /// </summary>
    public bool IsValueEmpty => string.IsNullOrEmpty(this.Value);

    public string SelectedAllowedValue
    {
      get => this._SelectedAllowedValue;
      set
      {
        // Only StringFilter editors accept a list selection; other types ignore the assignment.
        if (this.Type != AttributeType.StringFilter)
          return;
        // List entries that start with one of the localised "empty" placeholder texts mean "no
        // value" and are mapped to null.
        if (value != null && (value.StartsWith(GlobalisationHelper.LocaliseString("ATTRIBUTE_VIEW_ATTRIBUTE_EMPTY")) || value.StartsWith(GlobalisationHelper.LocaliseString("ATTRIBUTE_VIEW_ATTRIBUTE_EMPTY_USE_LIST")) || value.StartsWith(GlobalisationHelper.LocaliseString("ATTRIBUTE_VIEW_ATTRIBUTE_EMPTY_USE"))))
          value = null;
        if (string.Equals(value, this._SelectedAllowedValue))
          return;
        string selectedAllowedValue = this._SelectedAllowedValue;
        this._SelectedAllowedValue = value;
        // The multiple-values marker is stored but leaves the elements and bindings untouched, so
        // mixed values are not overwritten by merely showing the marker.
        if (ResourceNodeViewModel.IsMultipleValueString(this._SelectedAllowedValue))
          return;
        this.NotifyOfPropertyChange<string>((System.Linq.Expressions.Expression<Func<string>>) (() => this.SelectedAllowedValue));
        this.NotifyOfPropertyChange<bool>((System.Linq.Expressions.Expression<Func<bool>>) (() => this.IsValueEmpty));
        this.NotifyOfPropertyChange<bool>((System.Linq.Expressions.Expression<Func<bool>>) (() => this.IsDefault));
        if (!this._IsElementContent)
        {
          // An empty choice removes the attribute from every element, so the schema default
          // applies.
          if (string.IsNullOrEmpty(this._SelectedAllowedValue))
          {
            this.SetIsDefault(this._SelectedAllowedValue);
            this.Elements.ForEach(e => e.RemoveAttribute(this.Attribute.GetName()));
          }
          else
          {
            this.Elements.ForEach(e => e.SetAttribute(this.Attribute.GetName(), this.SelectedAllowedValue));
            this.SetIsDefault(this.SelectedAllowedValue);
          }
        }
        else
        {
          // Element content is written to every selected element's inner text, including null.
          this.Elements.ForEach(e => e.InnerText = this.SelectedAllowedValue);
          this.SetIsDefault(this.SelectedAllowedValue);
        }
        if (selectedAllowedValue != this._SelectedAllowedValue)
        {
          this.EventAggregator?.PublishOnUiThreadSupportTesting(new Event(EventType.ProjectConfigurationElementAttributesChanged, this.ProjectConfiguration, null));
          // A new value on a search publisher element invalidates the cached federated-server
          // answers that IsVisible relies on.
          if (Enumerable.Any<IXmlElement>((IEnumerable<IXmlElement>) this.Elements, (Func<IXmlElement, bool>) (e => string.Equals(e.Name, BralemexSchemaConstants.ELEMENT_SEARCH_PUBLISHER))))
            new BralemexSchemaApplicationConfigurationService().ClearIsServerOfUrlFederatedCache();
          this.ValidateXmlAndReloadNamesInTree();
        }
        // Runs on every accepted change so that dependent connection state follows the new value.
        this.AttributeNodeConnectionService.UpdateProperties();
      }
    }

    public string Value
    {
      get
      {
        // Example: Type String, not edited, buffer null, DefaultValue "10" gives "10". With Type
        // TimeStamp, or after an edit, the same state gives null.
        return !this.IsEdited && this._Value == null && (this.Type == AttributeType.String || this.Type == AttributeType.CoordFilter) ? this.DefaultValue : this._Value;
      }
      set
      {
        // Compared before storing so that IsEdited, cache clearing and server updates happen only
        // on a real change. Assigning the same text again still runs SetIsDefault and the
        // notifications.
        bool flag = !string.Equals(this._Value, value);
        this._Value = value;
        // Nothing in this setter sets IsEdited back to false; ResetCommand and ReloadAttribute do
        // that.
        if (flag)
          this.IsEdited = true;
        this.SetIsDefault(value);
        if (this.IsCommonGroundProject)
        {
          // Unlike the single-project path, this branch reads the common-ground configuration
          // without a null check on its result.
          CommonGroundProjectConfiguration groundProjectConfiguration = this.XmlTreeViewSelectionElementAttributesService?.XmlTreeViewModel.CommonSharedProjectConfigurationContainer.CommonGroundProjectConfiguration;
          List<IProjectConfiguration> openedProjects = groundProjectConfiguration.XmlCommonGroundService.OpenedProjects;
          IDictionary<IXmlElement, IXmlElement> connectionStore = groundProjectConfiguration.XmlCommonGroundService.XmlSynchronisationService.ElementConnectionStore;
          foreach (IProjectConfiguration openProject in openedProjects)
          {
            // Maps the selected common-ground elements to the connected elements of one opened
            // project; the loop handles each opened project in turn.
            List<IXmlElement> projectElements = ConnectedXmlElementHelper.GetProjectElementsFromCommonGroundElements(this.Elements, connectionStore, openProject);
            if (flag && Enumerable.Any<IXmlElement>((IEnumerable<IXmlElement>) projectElements, (Func<IXmlElement, bool>) (e => string.Equals(e.Name, BralemexSchemaConstants.ELEMENT_SEARCH_PUBLISHER))))
              new BralemexSchemaApplicationConfigurationService().ClearIsServerOfUrlFederatedCache();
            if (flag && (this.Attribute?.GetName().Equals(BralemexSchemaConstants.ATTRIBUTE_SERVER) ?? false))
            {
              // Server values are trimmed in the buffer after SetIsDefault has already run on the
              // untrimmed text.
              this._Value = this._Value?.Trim();
              // The background task runs LostFocus once for each opened project. It then
              // publishes, on the UI thread, a server-updated event for each connected element
              // with the trimmed value, or the default when that is empty.
              Task.Run((Action) (() =>
              {
                this.LostFocus();
                projectElements.ForEach(e => DispatcherHelper.PublishOnUiThreadSupportTesting(this.EventAggregator, new Ixvetia.Standalone.Shared.Event.Event<Tuple<IXmlElement, string>>(new Tuple<IXmlElement, string>(e, string.IsNullOrEmpty(this._Value) ? this.DefaultValue : this._Value), EventType.AttributeServerValueUpdated, openProject)));
              }));
            }
          }
        }
        else
        {
          if (flag)
          {
            if (Enumerable.Any<IXmlElement>((IEnumerable<IXmlElement>) this.Elements, (Func<IXmlElement, bool>) (e => string.Equals(e.Name, BralemexSchemaConstants.ELEMENT_SEARCH_PUBLISHER))))
              new BralemexSchemaApplicationConfigurationService().ClearIsServerOfUrlFederatedCache();
          }
          if (flag && (this.Attribute?.GetName().Equals(BralemexSchemaConstants.ATTRIBUTE_SERVER) ?? false))
          {
            this._Value = this._Value?.Trim();
            // LostFocus runs off the UI thread here. Each selected element then gets its own
            // server-updated event carrying the value, or DefaultValue when the value is empty.
            Task.Run((Action) (() =>
            {
              this.LostFocus();
              foreach (IXmlElement element in this.Elements)
              {
                IXmlElement xmlElement = element;
                DispatcherHelper.PublishOnUiThreadSupportTesting(this.EventAggregator, new Ixvetia.Standalone.Shared.Event.Event<Tuple<IXmlElement, string>>(new Tuple<IXmlElement, string>(xmlElement, string.IsNullOrEmpty(this._Value) ? this.DefaultValue : this._Value), EventType.AttributeServerValueUpdated, this.ProjectConfiguration));
              }
            }));
          }
        }
        // Popup options are pushed into the popup model and written to the elements right away
        // instead of on focus loss.
        if (this.Type == AttributeType.PopupOptions)
        {
          this.PopupOptionsViewModel.SetValue(value);
          this.LostFocus();
        }
        // The colour and coordinate views are derived from Value, so they are notified on every
        // assignment.
        this.NotifyOfPropertyChange<string>((System.Linq.Expressions.Expression<Func<string>>) (() => this.Value));
        this.NotifyOfPropertyChange<bool>((System.Linq.Expressions.Expression<Func<bool>>) (() => this.IsValueMultipleValueString));
        this.NotifyOfPropertyChange<bool>((System.Linq.Expressions.Expression<Func<bool>>) (() => this.IsValueEmpty));
        this.NotifyOfPropertyChange<string>((System.Linq.Expressions.Expression<Func<string>>) (() => this.ColourValue));
        this.NotifyOfPropertyChange<string>((System.Linq.Expressions.Expression<Func<string>>) (() => this.CoordValueX));
        this.NotifyOfPropertyChange<string>((System.Linq.Expressions.Expression<Func<string>>) (() => this.CoordValueY));
        this.NotifyOfPropertyChange<bool>((System.Linq.Expressions.Expression<Func<bool>>) (() => this.IsDefault));
        this.AttributeNodeConnectionService.UpdateProperties();
      }
    }

    /// <summary>
    /// True when the shown value is the marker that stands for differing values across the
    /// selection.
    /// </summary>
    public bool IsValueMultipleValueString => ResourceNodeViewModel.IsMultipleValueString(this.Value);

    public bool IsUnique => this.Attribute != null && this.Attribute.IsUnique;

    public string UniqueToolTip
    {
      get
      {
        // Looks up the schema attribute with the same name on the element's schema node to get its
        // unique constraints.
        SchemaElementNode schemaNode = this._SchemaNode;
        AttributeNodeBase attributeNodeBase;
        if (schemaNode == null)
        {
          attributeNodeBase = (AttributeNodeBase) null;
        }
        else
        {
          Collection<AttributeNodeBase> attributes = schemaNode.Attributes;
          attributeNodeBase = attributes != null ? Enumerable.FirstOrDefault<AttributeNodeBase>((IEnumerable<AttributeNodeBase>) attributes, (Func<AttributeNodeBase, bool>) (a => string.Equals(a != null ? a.GetName() : null, this.Attribute?.GetName()))) : (AttributeNodeBase) null;
        }
        AttributeNodeBase a1 = attributeNodeBase;
        if (a1 != null)
        {
          // Names containing ":" keep only the text between the first and second colon after the
          // short localised prefix. For example, "Key: Layer id" becomes the prefix, a space and
          // "Layer id". Names without a colon stay as they are, and empty names give "".
          Func<string, string> getUniqueText = (Func<string, string>) (txt => !string.IsNullOrEmpty(txt) ? (!txt.Contains(":") ? txt : GlobalisationHelper.LocaliseString("ATTRIBUTE_VIEW_UNIQUE_TOOLTIP_SHORT") + " " + txt.Split(':')[1].Trim()) : "");
          // Empty entries are dropped and the rest are joined with blank lines. When nothing
          // remains, the generic localised unique tool-tip is returned.
          string s = string.Join("\n\n", Enumerable.Where<string>(Enumerable.Select<UniqueNode, string>((IEnumerable<UniqueNode>) a1.Uniques, (Func<UniqueNode, string>) (u => getUniqueText(BralemexSchema.GetNodeNameByAnnotation(u.Annotations, GlobalisationSettings.Instance.Language, true)))), (Func<string, bool>) (u => !string.IsNullOrEmpty(u))));
          if (!string.IsNullOrEmpty(s))
            return s;
        }
        return GlobalisationHelper.LocaliseString("ATTRIBUTE_VIEW_UNIQUE_TOOLTIP");
      }
    }

    public string TimeStampValue
    {
      // Mixed values show a separate timestamp marker instead of the plain multiple-values text.
      get => !this.IsValueMultipleValueString ? this.Value : ResourceNodeViewModel.MultipleValuesStringTimeStamp;
      set
      {
        // A null assignment leaves the value unchanged, but LostFocus still writes the current
        // buffer.
        if (value != null)
          this.Value = value;
        this.LostFocus();
      }
    }

    public string ColourValue
    {
      // Shows the default colour while no value is set, but stores whatever is assigned and writes
      // it at once through LostFocus.
      get => !string.IsNullOrEmpty(this.Value) ? this.Value : this.DefaultValue;
      set
      {
        this.Value = value;
        this.LostFocus();
      }
    }

    /// <summary>
    /// The value is stored as "X Y" with one space. For example, "12 34" gives "12". With no value
    /// and default "5 7", the result is "5"; with default "5", which has no second part, it is "0".
    /// </summary>
    public string CoordValueX
    {
      get
      {
        if (!string.IsNullOrEmpty(this.Value) && !string.IsNullOrEmpty(this.Value.Split(' ')[0]))
          return this.Value.Split(' ')[0];
        string str;
        if (!string.IsNullOrEmpty(this.DefaultValue) && Enumerable.Count<string>((IEnumerable<string>) this.DefaultValue.Split(' ')) > 1)
        {
          str = this.DefaultValue.Split(' ')[0];
          if (str == null)
            return "";
        }
        else
          str = "0";
        return str;
      }
      set
      {
        // Only digits are kept, so "1a2" becomes "12", and minus signs and decimal points are
        // dropped. If no digit remains, the X part falls back to the default's first part or "0".
        string stringX = new string(Enumerable.ToArray<char>(Enumerable.Where<char>((IEnumerable<char>) value, (Func<char, bool>) (c => char.IsDigit(c)))));
        // Keeps the current Y, or the default Y, or "0". For example, Value "12 34" and input "7x"
        // give "7 34".
        this.Value = string.Format("{0} {1}", (object) (!string.IsNullOrEmpty(stringX) ? stringX : (!string.IsNullOrEmpty(this.DefaultValue) && Enumerable.Count<string>((IEnumerable<string>) this.DefaultValue.Split(' ')) > 1 ? this.DefaultValue.Split(' ')[0] ?? "" : "0")), !string.IsNullOrEmpty(this.Value) && Enumerable.Count<string>((IEnumerable<string>) this.Value.Split(' ')) > 1 ? this.Value.Split(' ')[1] : (!string.IsNullOrEmpty(this.DefaultValue) && Enumerable.Count<string>((IEnumerable<string>) this.DefaultValue.Split(' ')) > 1 ? this.DefaultValue.Split(' ')[1] ?? "" : "0"));
      }
    }

    public string CoordValueY
    {
      get
      {
        // Unlike the X getter, this checks for at least two parts. For example, "12" gives the
        // default's second part or "0", and "12 34" gives "34".
        if (!string.IsNullOrEmpty(this.Value) && Enumerable.Count<string>((IEnumerable<string>) this.Value.Split(' ')) > 1)
          return this.Value.Split(' ')[1];
        string str;
        if (!string.IsNullOrEmpty(this.DefaultValue) && Enumerable.Count<string>((IEnumerable<string>) this.DefaultValue.Split(' ')) > 1)
        {
          str = this.DefaultValue.Split(' ')[1];
          if (str == null)
            return "";
        }
        else
          str = "0";
        return str;
      }
      set
      {
        // Digits only, as in CoordValueX. For example, Value "12 34" and input "-8" give "12 8".
        string stringY = new string(Enumerable.ToArray<char>(Enumerable.Where<char>((IEnumerable<char>) value, (Func<char, bool>) (c => char.IsDigit(c)))));
        this.Value = string.Format("{0} {1}", (object) (!string.IsNullOrEmpty(this.Value) && !string.IsNullOrEmpty(this.Value.Split(' ')[0]) ? this.Value.Split(' ')[0] : (!string.IsNullOrEmpty(this.DefaultValue) && Enumerable.Count<string>((IEnumerable<string>) this.DefaultValue.Split(' ')) > 1 ? this.DefaultValue.Split(' ')[0] ?? "" : "0")), !string.IsNullOrEmpty(stringY) ? (object) stringY : (!string.IsNullOrEmpty(this.DefaultValue) && Enumerable.Count<string>((IEnumerable<string>) this.DefaultValue.Split(' ')) > 1 ? (object) (this.DefaultValue.Split(' ')[1] ?? "") : (object) "0"));
      }
    }

    public string KeyString
    {
      get => this.Type == AttributeType.KeyFilter && this.ConfigurationProfile.IsDebugMode ? "" : "";
    }

    /// <summary>
    /// Runs at construction and again on each culture change. It sets the buffers directly, so
    /// IsEdited stays unchanged and no element is written.
    /// </summary>
    private void InitialiseElementContent(object sender, EventArgs evnt)
    {
      this.Name = GlobalisationHelper.LocaliseString("XMLMODEL_CONTENT_ELEMENT_VIEWNAME");
      this.NotifyOfPropertyChange<string>((System.Linq.Expressions.Expression<Func<string>>) (() => this.Name));
      this.NotifyOfPropertyChange<string>((System.Linq.Expressions.Expression<Func<string>>) (() => this.GroupName));
      this.NotifyOfPropertyChange<bool>((System.Linq.Expressions.Expression<Func<bool>>) (() => this.IsFirstGroupName));
      this.Type = AttributeType.String;
      // When the selected elements' inner texts differ, the multiple-values marker is shown
      // instead of the first element's text.
      string content = Enumerable.All<IXmlElement>((IEnumerable<IXmlElement>) this.Elements, (Func<IXmlElement, bool>) (e => string.Equals(e.InnerText, Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements).InnerText))) ? Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements).InnerText : ResourceNodeViewModel.MultipleValuesString;
      this._SelectedAllowedValue = this._Value = content;
      this.SetIsDefault(this._Value);
      this.IsRequired = this.Attribute?.Use == AttributeUse.Required;
      this.IsOptional = this.Attribute?.Use == AttributeUse.Optional;
      // Only string content with a restriction gets a list or special editor; all other content
      // stays a plain String editor.
      if (this._SchemaNode.SimpleTypeElementRestriction != SchemaSimpleTypeElementRestriction.StringWithRestriction)
        return;
      this.Type = AttributeType.StringFilter;
      this.SetRestrictionString(this._SchemaNode.SimpleTypeElementRestrictionStringWithRestriction, this.Attribute?.Use == AttributeUse.Optional);
    }

    /// <summary>
    /// Returns true when the restriction decides the editor type. It returns false for other
    /// restrictions so the caller can try key references, timestamps or plain strings. Enumerations
    /// are checked before popup options, and popup options before patterns.
    /// </summary>
    public bool SetRestrictionString(SchemaRestrictionString restriction, bool optional)
    {
      if (restriction.IsEnumString())
      {
        this.Type = AttributeType.StringFilter;
        this.AllowedValues.Clear();
        // The list is rebuilt from scratch so culture re-initialisation does not duplicate
        // entries. A null entry is added to offer "no value", and the list is then sorted with the
        // alphanumeric comparer.
        Enumerable.ToList<string>((IEnumerable<string>) restriction.StringEnums).ForEach(t => this.AllowedValues.Add(t));
        this.AllowedValues.Insert(0, null);
        this.AllowedValues = CollectionHelper.ToObservableCollection<string>(Enumerable.OrderBy<string, string>((IEnumerable<string>) this.AllowedValues, a => a, new AlphanumComparator<string>(true)));
        // Added after sorting, so the multiple-values marker sits at the top of the list when the
        // selection disagrees.
        if (ResourceNodeViewModel.IsMultipleValueString(this._SelectedAllowedValue))
          this.AllowedValues.Insert(0, ResourceNodeViewModel.MultipleValuesString);
      }
      else if (BralemexSchemaElementService.IsPopupOption(this.Attribute?.GetName()))
      {
        this.Type = AttributeType.PopupOptions;
        // Shows the stored value, or the default when nothing is stored.
        this.PopupOptionsViewModel.SetValue(this.Value ?? this.DefaultValue);
      }
      else if (restriction.IsPatternString())
      {
        this.Type = AttributeType.StringFilter;
        Collection<string> patterns = restriction.Patterns;
        // Only one pattern is supported; a second one stops initialisation with a GuiException
        // that names the element and attribute.
        if (patterns.Count > 1)
          throw new GuiException(string.Format("{0}.InitialiseAttributes(): Element {1} has more than one restriction pattern in attribute: {2}.", this.GetType(), Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements).Name, this.Attribute?.GetName()));
        // Colour detection needs a non-null attribute; coordinate detection is tried next, and any
        // other pattern falls back to a plain String editor.
        if (this.Attribute != null && BralemexSchemaElementService.IsColourPattern(this.Attribute.GetName(), Enumerable.FirstOrDefault<string>((IEnumerable<string>) patterns)))
          this.Type = AttributeType.ColourFilter;
        else if (BralemexSchemaElementService.IsCoordPattern(this.Attribute?.GetName(), Enumerable.FirstOrDefault<string>((IEnumerable<string>) patterns)))
          this.Type = AttributeType.CoordFilter;
        else
          this.Type = AttributeType.String;
      }
      else
        return false;
      return true;
    }

    /// <summary>
    /// Culture-change adapter: a full re-initialisation, not the layer-only one.
    /// </summary>
    private void InitialiseAttributes(object sender, EventArgs evnt) => this.InitialiseAttributes(false);

    public void InitialiseAttributes(bool onlyLayerAttributes)
    {
      // The layer-only call skips every attribute that is not a layer-field attribute.
      if (onlyLayerAttributes && !this.AttributeNodeConnectionService.IsLayerFieldAttribute)
        return;
      this.Name = this.ProjectConfiguration.BralemexSchema.GenerateAttributeName(this.Attribute, GlobalisationSettings.Instance.Language, this.ConfigurationProfile.IsDebugMode);
      // Cleared first because culture changes call this again and would otherwise append duplicate
      // keys.
      this.AllowedKeys.Clear();
      this.NotifyOfPropertyChange<string>((System.Linq.Expressions.Expression<Func<string>>) (() => this.Name));
      this.NotifyOfPropertyChange<string>((System.Linq.Expressions.Expression<Func<string>>) (() => this.GroupName));
      this.NotifyOfPropertyChange<bool>((System.Linq.Expressions.Expression<Func<bool>>) (() => this.IsFirstGroupName));
      string currentValue = Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements).GetAttribute(this.Attribute?.GetName());
      // The first element's value is used only when every element specifies the attribute.
      if (!Enumerable.All<IXmlElement>((IEnumerable<IXmlElement>) this.Elements, (Func<IXmlElement, bool>) (e => e.IsAttributeSpecified(this.Attribute?.GetName()))))
        currentValue = null;
      // Example with three elements: all specify "a", giving "a"; none specify it, giving null;
      // one lacks it or holds "b", giving the multiple-values marker.
      if (!Enumerable.All<IXmlElement>((IEnumerable<IXmlElement>) this.Elements, (Func<IXmlElement, bool>) (e => string.Equals(e.GetAttribute(this.Attribute?.GetName()), Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements).GetAttribute(this.Attribute?.GetName())) && e.IsAttributeSpecified(this.Attribute?.GetName()) == Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements).IsAttributeSpecified(this.Attribute?.GetName()))))
        currentValue = ResourceNodeViewModel.MultipleValuesString;
      // A fixed schema value fills an empty result, so fixed attributes show their only allowed
      // value.
      if (string.IsNullOrEmpty(currentValue) && !string.IsNullOrEmpty(this.Attribute?.GetFixedValue()))
        currentValue = this.Attribute?.GetFixedValue();
      this._SelectedAllowedValue = this._Value = currentValue;
      this.SetIsDefault(this._Value);
      // Layer, table and WFS list-box annotations register the attribute with the connection
      // service, telling it whether it lists feature services and whether it lists map services.
      if (this.ProjectConfiguration.BralemexSchema.IsTableListBoxAttributeByAnnotation(this.Attribute) || this.ProjectConfiguration.BralemexSchema.IsAllLayersListBoxAttributeByAnnotation(this.Attribute) || this.ProjectConfiguration.BralemexSchema.IsLGroupLayersListBoxAttributeByAnnotation(this.Attribute) || this.ProjectConfiguration.BralemexSchema.IsLayerListBoxAttributeByAnnotation(this.Attribute) || this.ProjectConfiguration.BralemexSchema.IsLayerWithoutAnnotationLayersListBoxAttributeByAnnotation(this.Attribute) || this.ProjectConfiguration.BralemexSchema.IsLayerFieldListBoxAttributeByAnnotation(this.Attribute) || this.ProjectConfiguration.BralemexSchema.IsWfsFeatureTypeListBoxAttributeByAnnotation(this.Attribute))
        this.AttributeNodeConnectionService.SetAsLayerAttribute(this.ProjectConfiguration.BralemexSchema.IsFeatureServiceListBoxAttributeByAnnotation(this.Attribute), this.ProjectConfiguration.BralemexSchema.IsMapServiceListBoxAttributeByAnnotation(this.Attribute));
      this.IsRequired = this.Attribute?.Use == AttributeUse.Required;
      this.IsOptional = this.Attribute?.Use == AttributeUse.Optional;
      // Type selection is skipped for WFS feature-type list boxes, and for layer-field list boxes
      // without key references, so Type keeps its previous value there.
      if ((!this.ProjectConfiguration.BralemexSchema.IsLayerFieldListBoxAttributeByAnnotation(this.Attribute) || this.Attribute?.Restriction is SchemaRestrictionReferenceKeys) && !this.ProjectConfiguration.BralemexSchema.IsWfsFeatureTypeListBoxAttributeByAnnotation(this.Attribute))
      {
        SchemaRestrictionString restrictionString = this.Attribute?.Restriction as SchemaRestrictionString;
        if (restrictionString == null || !this.SetRestrictionString(restrictionString, this.Attribute?.Use == AttributeUse.Optional))
        {
          if (this.Attribute?.Restriction is SchemaRestrictionReferenceKeys)
          {
            // If the selected elements do not reference the same targets, the editor is disabled
            // and no keys are offered; otherwise the key list is filled from the reference
            // targets.
            if (!this.ProjectConfiguration.XmlModel.AreReferencesSame(Enumerable.ToList<Tuple<IXmlElement, AttributeNodeBase>>(Enumerable.Select<IXmlElement, Tuple<IXmlElement, AttributeNodeBase>>((IEnumerable<IXmlElement>) this.Elements, e => new Tuple<IXmlElement, AttributeNodeBase>(e, this.Attribute)))))
              this.IsEnabled = false;
            else
              this.AttributeNodeKeyReferenceService.SetKeyReferences(this.AllowedKeys);
            if (this.Attribute?.Use == AttributeUse.Optional)
            {
              // Optional references get a null entry that means "no reference".
              this.AllowedKeys.Insert(0, (MultiProjectNamedReferencedKeyRefTarget) null);
              // When the null entry is the only one but a value is stored, the key is set through
              // the property setter. That removes the attribute from the elements and publishes
              // the change events.
              if (this.AllowedKeys.Count == 1 && !string.IsNullOrEmpty(this.Value))
                this.SelectedAllowedKey = (MultiProjectNamedReferencedKeyRefTarget) null;
            }
            this.Type = AttributeType.KeyFilter;
          }
          else if (this.ProjectConfiguration.BralemexSchema.IsFieldTimeStampAttributeByAnnotation(this.Attribute))
            this.Type = AttributeType.TimeStamp;
          else
            this.Type = AttributeType.String;
        }
      }
      // Sorted last, after the null entry has been inserted, so the final order is decided by the
      // alphanumeric comparer.
      this._AllowedKeys.Sort(new AlphanumComparator<MultiProjectNamedReferencedKeyRefTarget>(true));
      this.NotifyOfPropertyChange<ObservableCollection<MultiProjectNamedReferencedKeyRefTarget>>((System.Linq.Expressions.Expression<Func<ObservableCollection<MultiProjectNamedReferencedKeyRefTarget>>>) (() => this.AllowedKeys));
    }

    /// <summary>
    /// Re-reads the stored value after outside changes without touching Type or the allowed lists;
    /// the value rules are the same as in InitialiseAttributes.
    /// </summary>
    public void ReloadAttribute()
    {
      string currentValue = Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements).GetAttribute(this.Attribute?.GetName());
      if (!Enumerable.All<IXmlElement>((IEnumerable<IXmlElement>) this.Elements, (Func<IXmlElement, bool>) (e => e.IsAttributeSpecified(this.Attribute?.GetName()))))
        currentValue = null;
      if (!Enumerable.All<IXmlElement>((IEnumerable<IXmlElement>) this.Elements, (Func<IXmlElement, bool>) (e => string.Equals(e.GetAttribute(this.Attribute?.GetName()), Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements).GetAttribute(this.Attribute?.GetName())) && e.IsAttributeSpecified(this.Attribute?.GetName()) == Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements).IsAttributeSpecified(this.Attribute?.GetName()))))
        currentValue = ResourceNodeViewModel.MultipleValuesString;
      // Selects the key whose RefID equals the value without writing to the elements. If the value
      // is not null and no key matches, the earlier selection stays.
      Common.DoWhenNotNull<MultiProjectNamedReferencedKeyRefTarget>(Enumerable.FirstOrDefault<MultiProjectNamedReferencedKeyRefTarget>((IEnumerable<MultiProjectNamedReferencedKeyRefTarget>) this.AllowedKeys, (Func<MultiProjectNamedReferencedKeyRefTarget, bool>) (x => x != null && x.RefID == currentValue)), (Action<MultiProjectNamedReferencedKeyRefTarget>) (k => this.SetSelectedAllowedKey(k)));
      if (currentValue == null)
        this.SetSelectedAllowedKey((MultiProjectNamedReferencedKeyRefTarget) null);
      this._SelectedAllowedValue = this._Value = currentValue;
      // A value counts as edited here when one is stored, so the Value getter will not replace it
      // with the default.
      this.IsEdited = currentValue != null;
      this.SetIsDefault(this._Value);
      this.NotifyOfPropertyChange("SelectedAllowedValue");
      this.NotifyOfPropertyChange("Value");
      this.NotifyOfPropertyChange("IsNotEditedDefaultValue");
    }

    /// <summary>
    /// Only text boxes that have keyboard focus are handled, which ignores bubbling from controls
    /// that do not have it.
    /// </summary>
    public void PreviewTextInput(RoutedEventArgs args, object source, string type)
    {
      TextBox tb = WindowHelper.VisualUpwardSearch<TextBox>(args.OriginalSource as DependencyObject);
      if (tb == null || !tb.IsKeyboardFocusWithin)
        return;
      // Rejected text is replaced by the current Value and the caret moves back one. For example,
      // caret 5 goes to 4, and caret 0 stays at 0.
      if (!this.IsTextAllowed(tb.Text))
      {
        int caretIndex = tb.CaretIndex;
        tb.Text = this.Value;
        tb.CaretIndex = Math.Max(caretIndex - 1, 0);
      }
      else if (this.Type == AttributeType.CoordFilter)
      {
        // Coordinate editors are told apart by the text box name; any other name in a coordinate
        // editor is not stored.
        if (string.Equals(tb.Name, "CoordComboBoxX"))
          this.CoordValueX = tb.Text;
        else if (string.Equals(tb.Name, "CoordComboBoxY"))
          this.CoordValueY = tb.Text;
      }
      else if (!string.Equals(type, "coord"))
        this.Value = tb.Text;
      // Every keystroke starts its own background task that runs LostFocus after one second,
      // whether or not the text was accepted.
      Task.Run((Action) (() =>
      {
        Thread.Sleep(1000);
        this.LostFocus();
      }));
    }

    public void LostFocus()
    {
      // Attribute mode writes the buffer to every selected element; element-content mode writes
      // only the first element.
      if (!this._IsElementContent)
      {
        // Mixed values are never written back, so elements keep their differing values until a
        // real value is entered.
        if (this.IsValueMultipleValueString)
          return;
        bool flag1 = false;
        bool flag2 = false;
        foreach (IXmlElement element in this.Elements)
        {
          IXmlElement e = element;
          string attribute = e.GetAttribute(this.Attribute?.GetName());
          // A null buffer removes the attribute. An empty buffer also removes it unless the schema
          // type is "string" with a default, in which case the empty text is stored explicitly
          // over the default.
          if (this._Value == null || string.IsNullOrEmpty(this._Value) && (!string.Equals(this.Attribute?.GetAttributeType(), "string") || this.Attribute.GetDefaultValue() == null))
            e.RemoveAttribute(this.Attribute?.GetName());
          else
            e.SetAttribute(this.Attribute?.GetName(), this.Value);
          // Revalidation is triggered when the old value was empty or differs; the change event
          // only when it differs.
          if (string.IsNullOrEmpty(attribute) || !attribute.Equals(this.Value))
            flag1 = true;
          if (!attribute.Equals(this.Value))
            flag2 = true;
        }
        if (flag2)
          this.EventAggregator?.PublishOnUiThreadSupportTesting(new Event(EventType.ProjectConfigurationElementAttributesChanged, this.ProjectConfiguration, null));
        if (flag1)
          this.ValidateXmlAndReloadNamesInTree();
      }
      else
      {
        IXmlElement xmlElement = Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements);
        string elementValue = xmlElement?.Value;
        // Only the first selected element's inner text is updated here, unlike the
        // SelectedAllowedValue setter, which writes all of them.
        if (xmlElement != null && string.IsNullOrEmpty(elementValue) || !elementValue.Equals(this.Value))
        {
          xmlElement.InnerText = this.Value;
          this.EventAggregator?.PublishOnUiThreadSupportTesting(new Event(EventType.ProjectConfigurationElementAttributesChanged, this.ProjectConfiguration, null));
          this.ValidateXmlAndReloadNamesInTree();
        }
      }
    }

    /// <summary>
    /// An empty or null value means nothing is stored, so the schema default applies.
    /// </summary>
    public void SetIsDefault(string value)
    {
      this.IsDefault = string.IsNullOrEmpty(value);
      this.NotifyOfPropertyChange<bool>((System.Linq.Expressions.Expression<Func<bool>>) (() => this.IsDefault));
    }

    /// <summary>
    /// Changes only the selection and its notification, without writing to the elements; used when
    /// reloading from the elements.
    /// </summary>
    public void SetSelectedAllowedKey(MultiProjectNamedReferencedKeyRefTarget value)
    {
      this._SelectedAllowedKey = value;
      this.NotifyOfPropertyChange<MultiProjectNamedReferencedKeyRefTarget>((System.Linq.Expressions.Expression<Func<MultiProjectNamedReferencedKeyRefTarget>>) (() => this.SelectedAllowedKey));
    }

    public void SetAndRefreshAttribute(
      IXmlElement e,
      CommonGroundProjectConfigurationContainer commonGroundProjectConfigurationContainer,
      IDictionary<IXmlElement, IXmlElement> connectionStore,
      List<IXmlElement> commonGroundElements)
    {
      // The reference id is resolved for this instance's own project id, and a null key passes
      // null to SetAttribute.
      e.SetAttribute(this.Attribute?.GetName(), this.SelectedAllowedKey?.GetRefId(this.ProjectConfiguration.WOProjectID));
      // Without a common-ground container only the element is written and no events are published.
      if (commonGroundProjectConfigurationContainer == null)
        return;
      IXmlElement groundElementFromProjectElement = ConnectedXmlElementHelper.GetCommonGroundElementFromProjectElement(e, connectionStore);
      // The project-changed event goes to this instance's aggregator and the element-changed event
      // to the common-ground aggregator, for the connected common-ground element.
      this.EventAggregator?.PublishOnUiThreadSupportTesting(new Event(EventType.ProjectConfigurationChanged, (IProjectConfiguration) null, null));
      EventHelper.PublishElementAndParentChanged(groundElementFromProjectElement, commonGroundProjectConfigurationContainer.CommonGroundProjectConfiguration, commonGroundProjectConfigurationContainer.CommonGroundEventAggregator);
    }

    public void RemoveAndRefreshAttribute(
      IXmlElement e,
      CommonGroundProjectConfigurationContainer commonGroundProjectConfigurationContainer,
      IDictionary<IXmlElement, IXmlElement> connectionStore,
      List<IXmlElement> commonGroundElements)
    {
      // Unlike the set path, removal publishes only the element-and-parent change, with no
      // project-changed event.
      e.RemoveAttribute(this.Attribute?.GetName());
      if (commonGroundProjectConfigurationContainer == null)
        return;
      EventHelper.PublishElementAndParentChanged(ConnectedXmlElementHelper.GetCommonGroundElementFromProjectElement(e, connectionStore), commonGroundProjectConfigurationContainer.CommonGroundProjectConfiguration, commonGroundProjectConfigurationContainer.CommonGroundEventAggregator);
    }

    public void SetSelectedAllowedKeySingleProject(
      MultiProjectNamedReferencedKeyRefTarget selectedAllowedKey,
      MultiProjectNamedReferencedKeyRefTarget oldValue)
    {
      // Every link except the first is read without null checks, so a selection service without a
      // tree view model or container cannot be used here.
      CommonGroundProjectConfiguration groundProjectConfiguration = this.XmlTreeViewSelectionElementAttributesService?.XmlTreeViewModel.CommonSharedProjectConfigurationContainer.CommonGroundProjectConfiguration;
      IDictionary<IXmlElement, IXmlElement> connectionStore = groundProjectConfiguration?.XmlCommonGroundService.XmlSynchronisationService.ElementConnectionStore;
      List<IXmlElement> commonGroundElements = ConnectedXmlElementHelper.GetCommonGroundElementsFromProjectElements(this.Elements, connectionStore);
      // Reads the property, which the SelectedAllowedKey setter has already updated by the time
      // this runs.
      if (this.SelectedAllowedKey != null)
      {
        this.Elements.ForEach(e => this.SetAndRefreshAttribute(e, this.XmlTreeViewSelectionElementAttributesService?.XmlTreeViewModel.CommonSharedProjectConfigurationContainer, connectionStore, commonGroundElements));
        this.SetIsDefault(this.SelectedAllowedKey?.GetRefId(this.ProjectConfiguration.WOProjectID));
      }
      else
      {
        this.Elements.ForEach(e => this.RemoveAndRefreshAttribute(e, this.XmlTreeViewSelectionElementAttributesService?.XmlTreeViewModel.CommonSharedProjectConfigurationContainer, connectionStore, commonGroundElements));
        this.SetIsDefault("");
      }
      // Events are pushed after the writes so that listeners see the new attribute values;
      // revalidation runs last.
      this.PushEventsAfterSetAllowedKey(oldValue);
      this.ValidateXmlAndReloadNamesInTree();
    }

    public void SetSelectedAllowedKeyMultiProjects(
      MultiProjectNamedReferencedKeyRefTarget selectedAllowedKey,
      MultiProjectNamedReferencedKeyRefTarget oldValue)
    {
      // Called only for common-ground projects, so the common-ground configuration is expected
      // here and is read without null checks.
      CommonGroundProjectConfiguration groundProjectConfiguration = this.XmlTreeViewSelectionElementAttributesService.XmlTreeViewModel.CommonSharedProjectConfigurationContainer.CommonGroundProjectConfiguration;
      List<IProjectConfiguration> openedProjects = groundProjectConfiguration.XmlCommonGroundService.OpenedProjects;
      IDictionary<IXmlElement, IXmlElement> connectionStore = groundProjectConfiguration.XmlCommonGroundService.XmlSynchronisationService.ElementConnectionStore;
      foreach (IProjectConfiguration projectConfiguration in openedProjects)
      {
        List<IXmlElement> projectElements = ConnectedXmlElementHelper.GetProjectElementsFromCommonGroundElements(this.Elements, connectionStore, projectConfiguration);
        if (this.SelectedAllowedKey != null)
        {
          // The same key resolves to a different reference id for each opened project.
          string val = this.SelectedAllowedKey?.GetRefId(projectConfiguration.WOProjectID);
          foreach (IXmlElement xmlElement in projectElements)
          {
            xmlElement.SetAttribute(this.Attribute?.GetName(), val);
            // Each write is announced through the aggregator belonging to that project.
            EventHelper.PublishElementAndParentChanged(xmlElement, projectConfiguration, this.XmlTreeViewSelectionElementAttributesService.XmlTreeViewModel.CommonSharedProjectConfigurationContainer.GetEventAggregatorByProjectId(projectConfiguration.WOProjectID));
          }
          // Set once per project, so the flag ends up reflecting the last opened project's id.
          this.SetIsDefault(val);
        }
        else
        {
          projectElements.ForEach(e => e.RemoveAttribute(this.Attribute?.GetName()));
          this.SetIsDefault("");
        }
        // Called inside the loop, so the change events are published once per opened project.
        this.PushEventsAfterSetAllowedKey(oldValue);
      }
      this.ValidateXmlAndReloadNamesInTree();
      // After a real key is chosen the selection is uniform, so the multiple-values marker entry
      // is removed from the list.
      if (selectedAllowedKey == null)
        return;
      MultiProjectNamedReferencedKeyRefTarget namedReferencedKeyRefTarget = Enumerable.FirstOrDefault<MultiProjectNamedReferencedKeyRefTarget>((IEnumerable<MultiProjectNamedReferencedKeyRefTarget>) this.AllowedKeys, (Func<MultiProjectNamedReferencedKeyRefTarget, bool>) (k => k != null && string.Equals(k.Name, ResourceNodeViewModel.MultipleValuesString)));
      if (namedReferencedKeyRefTarget == null)
        return;
      this.AllowedKeys.Remove(namedReferencedKeyRefTarget);
      this.NotifyOfPropertyChange<ObservableCollection<MultiProjectNamedReferencedKeyRefTarget>>((System.Linq.Expressions.Expression<Func<ObservableCollection<MultiProjectNamedReferencedKeyRefTarget>>>) (() => this.AllowedKeys));
    }

    private void PushEventsAfterSetAllowedKey(MultiProjectNamedReferencedKeyRefTarget oldValue)
    {
      // Compares references, so the same key object chosen again publishes nothing here. The later
      // ref-mapping and map-service updates still run.
      if (oldValue != this._SelectedAllowedKey)
      {
        this.EventAggregator?.PublishOnUiThreadSupportTesting(new Event(EventType.ProjectConfigurationElementAttributesChanged, this.ProjectConfiguration, null));
        if (Enumerable.Any<IXmlElement>((IEnumerable<IXmlElement>) this.Elements, (Func<IXmlElement, bool>) (e => string.Equals(e.Name, BralemexSchemaConstants.ELEMENT_SEARCH_PUBLISHER))))
          new BralemexSchemaApplicationConfigurationService().ClearIsServerOfUrlFederatedCache();
      }
      // Ref layer, map service and namespace attributes matter only on schema nodes that also
      // carry a layer-field or WFS feature-type list box; those editors are told to reload.
      if ((string.Equals(this.Attribute?.GetName(), BralemexSchemaConstants.ATTRIBUTE_REF_LAYERID_MAPPING) || string.Equals(this.Attribute?.GetName(), BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE) || string.Equals(this.Attribute?.GetName(), BralemexSchemaConstants.ATTRIBUTE_REF_NAMESPACE)) && this._SchemaNode != null && (Enumerable.Any<AttributeNodeBase>((IEnumerable<AttributeNodeBase>) this._SchemaNode.Attributes, (Func<AttributeNodeBase, bool>) (a => this.ProjectConfiguration.BralemexSchema.IsLayerFieldListBoxAttributeByAnnotation(a))) || Enumerable.Any<AttributeNodeBase>((IEnumerable<AttributeNodeBase>) this._SchemaNode.Attributes, (Func<AttributeNodeBase, bool>) (a => this.ProjectConfiguration.BralemexSchema.IsWfsFeatureTypeListBoxAttributeByAnnotation(a)))))
      {
        // ElementsModel and Elements are paired by index, so ElementsModel must hold at least as
        // many entries as Elements, in the same order.
        for (int index = 0; index < this.Elements.Count; ++index)
        {
          if (this.ElementsModel != null)
            DispatcherHelper.PublishOnUiThreadSupportTesting(this.EventAggregator, new Ixvetia.Standalone.Shared.Event.Event<Tuple<XmlTreeModelElement, IXmlElement>>(new Tuple<XmlTreeModelElement, IXmlElement>(this.ElementsModel[index], this.Elements[index]), EventType.AttributeEditorRefLayerIdMappingChanged, this.ProjectConfiguration));
        }
      }
      if (!(this.Attribute?.GetName().Equals(BralemexSchemaConstants.ATTRIBUTE_REF_MAPSERVICE) ?? false))
        return;
      // Publishes the map-service value, or the default when it is empty, for the first selected
      // element from a background task.
      Task.Run((Action) (() =>
      {
        string str = string.IsNullOrEmpty(this._Value) ? this.DefaultValue : this._Value;
        DispatcherHelper.PublishOnUiThreadSupportTesting(this.EventAggregator, new Ixvetia.Standalone.Shared.Event.Event<Tuple<IXmlElement, string>>(new Tuple<IXmlElement, string>(Enumerable.FirstOrDefault<IXmlElement>((IEnumerable<IXmlElement>) this.Elements), str), EventType.AttributeRefMapServiceValueUpdated, this.ProjectConfiguration));
      }));
    }

    /// <summary>
    /// Extent synchronisation is handled entirely by the extent service.
    /// </summary>
    public void SynchroniseExtent() => this.AttributeNodeExtentService.SynchroniseExtent();

    private bool IsTextAllowed(string text)
    {
      // Null text is rejected, so PreviewTextInput restores the current value.
      if (text == null)
        return false;
      // Element content uses the schema content type, attributes use the type name: "long" and
      // "integer" are checked as long, "int" within the int range below.
      if (this._IsElementContent ? this._SchemaNode.SimpleTypeElementRestriction == SchemaSimpleTypeElementRestriction.Long : string.Equals(this.Attribute?.GetAttributeType(), "long") || string.Equals(this.Attribute?.GetAttributeType(), "integer"))
        return long.TryParse(text, out long _);
      if (this._IsElementContent ? this._SchemaNode.SimpleTypeElementRestriction == SchemaSimpleTypeElementRestriction.Integer : string.Equals(this.Attribute?.GetAttributeType(), "int"))
        return long.TryParse(text, out long result) && result >= (long) int.MinValue && result <= (long) int.MaxValue;
      // All other types accept any text.
      return true;
    }

    /// <summary>
    /// Runs the synchronous handler and returns a completed task; the cancellation token is not
    /// observed.
    /// </summary>
    public System.Threading.Tasks.Task HandleAsync(Ixvetia.Standalone.Events.Event message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }

    public void Handle(Ixvetia.Standalone.Events.Event message) => this.AttributeNodeConnectionService.Handle(message);

    public System.Threading.Tasks.Task HandleAsync(Event<Tuple<IXmlElement, string>> message, System.Threading.CancellationToken cancellationToken) { Handle(message); return System.Threading.Tasks.Task.CompletedTask; }

    public void Handle(Event<Tuple<IXmlElement, string>> message)
    {
      // Messages for other project configurations are ignored, compared by reference.
      IProjectConfiguration projectConfiguration = message.ProjectConfiguration;
      IProjectConfiguration xmlModel = this.ProjectConfiguration;
      if (projectConfiguration != xmlModel)
        return;
      this.AttributeNodeConnectionService.HandleProjectConfigChecked(message);
    }

    /// <summary>
    /// Type is a plain auto-property, so callers that change it rely on this to refresh bindings.
    /// </summary>
    public void UpdateProperties()
    {
      this.NotifyOfPropertyChange<AttributeType>((System.Linq.Expressions.Expression<Func<AttributeType>>) (() => this.Type));
      this.NotifyOfPropertyChange<bool>((System.Linq.Expressions.Expression<Func<bool>>) (() => this.IsEnabled));
      this.UpdateGroupProperties();
    }

    public void UpdateGroupProperties()
    {
      this.NotifyOfPropertyChange<string>((System.Linq.Expressions.Expression<Func<string>>) (() => this.GroupName));
      this.NotifyOfPropertyChange<bool>((System.Linq.Expressions.Expression<Func<bool>>) (() => this.IsFirstGroupName));
    }

    /// <summary>
    /// The shared element list is cleared and the culture handler registered by the constructor is removed.
    /// </summary>
    public void Dispose()
    {
      // A new delegate over the same method and target compares equal to the registered one, so
      // removal works. It uses the same flag the constructor used to choose the handler.
      CultureChangedEventManager.RemoveHandler(GlobalisationSettings.Instance, this._IsElementContent ? new EventHandler<EventArgs>(this.InitialiseElementContent) : new EventHandler<EventArgs>(this.InitialiseAttributes));
      this.Elements.Clear();
    }
  }
}
