/*
 * Gallery of text fields that places a caption element and a value element on the active layout.
 * Its entries come from two sources: a fixed list of function fields handed to the base gallery,
 * and generic elements read over a WCF duplex client from the print templates of the connected
 * WebOffice author instance. On each drop-down opening, the base rebuilds the fixed entries, then
 * this class reloads the dynamic ones and appends them. Each dynamic entry is colored enabled or
 * disabled by whether the layout already holds one of its two elements. A click creates both text
 * elements at computed positions and selects them, unless either already exists.
 */
using System;
using System.Collections.Generic;
using System.Windows.Media;
using ArcGIS.Core.Geometry;
using ArcGIS.Desktop.Layouts;
using JalsaTix.Printing.Pro.Desktop.Author.Fields;
using JalsaTix.Printing.Pro.Desktop.Author.Helper;
using Ixvetia.ArcGisApi.WcfClient.Extern;
using Ixvetia.ArcGisApi.WcfClient.Extern.DuplexServiceReference;
using Ixvetia.ArcGisApi.Model.WebOffice;
using Ixvetia.Shared.NotificationService;

namespace JalsaTix.Printing.Pro.Desktop.Author
{
    internal class FunctionFieldGallery : AuthorGallery<FunctionFieldGalleryItem>
    {
        /// <summary>
        /// Fixed fields returned by GetFields; built once in the constructor and reused on every
        /// opening.
        /// </summary>
        private readonly IEnumerable<FunctionField> _defaultFunctionFields;

        public FunctionFieldGallery() : this(PrintingAuthorModule.Current.GM.Notification)
        {
        }

        /// <summary>
        /// Dynamic entries from the author templates; rebuilt on each load and appended to the
        /// gallery after the fixed ones.
        /// </summary>
        private readonly List<FunctionFieldGalleryItem> _dynamicItems = new List<FunctionFieldGalleryItem>();

        /// <summary>Initializes a new instance of the <see cref="FunctionFieldGallery" /> class. </summary>
        public FunctionFieldGallery(INotificationService notificationService)
            : base(notificationService)
        {
            // Loads the dynamic entries once at construction; they are loaded again on every
            // drop-down opening.
            LoadDynamicItemsFromWebOfficeAuthor();
            // Each entry pairs a display name with the technical names of its caption element and
            // its value element.
            _defaultFunctionFields = new List<FunctionField>
            {
                new FunctionField("Creation Date", "createdat_caption", "createdat_value", notificationService),
                new FunctionField("Creator", "creator_caption", "creator_value", notificationService),
                new FunctionField("Organisation", "orgname_caption", "orgname_value", notificationService),
                new FunctionField("Title", "title_caption", "title_value", notificationService),
                new FunctionField("Address", "orgadr_caption", "orgadr_value", notificationService),
                new FunctionField("Disclaimer", "disclaimer_caption", "disclaimer_value", notificationService),
                new FunctionField("Scale", "scale_caption", "scale_value", notificationService),
                new FunctionField("Overview Scale", "scale_caption_ov", "scale_value_ov", notificationService),
                new FunctionField("Current Map View", "syn_mapview_caption", "syn_mapview", notificationService),
                new FunctionField("Page Number", "syn_index_caption", "syn_index", notificationService),
                new FunctionField("Copyright", "syn_copyright_caption", "syn_copyright", notificationService),
                new FunctionField("Forename", "user_given_name_caption", "user_given_name_value", notificationService),
                new FunctionField("Surname", "user_sur_name_caption", "user_sur_name_value", notificationService),
                new FunctionField("Phone", "phone_caption", "phone_value", notificationService),
                new FunctionField("Cellphone", "mobilephone_caption", "mobilephone_value", notificationService),
                new FunctionField("Fax", "fax_caption", "fax_value", notificationService),
                new FunctionField("E-Mail", "email_caption", "email_value", notificationService),
                new FunctionField("Company", "user_company_caption", "user_company_value", notificationService),
                new FunctionField("Division", "user_division_caption", "user_division_value", notificationService),
                new FunctionField("Department", "user_department_caption", "user_department_value", notificationService),
                new FunctionField("Country", "user_country_caption", "user_country_value", notificationService),
                new FunctionField("Street", "user_street_address_caption", "user_street_address_value", notificationService),
                new FunctionField("Zip Code", "user_zipcode_caption", "user_zipcode_value", notificationService),
                new FunctionField("City", "user_city_caption", "user_city_value", notificationService),
                new FunctionField("Coordinate System", "syn_crs_caption", "syn_crs", notificationService),
            };
        }

        private void LoadDynamicItemsFromWebOfficeAuthor()
        {
            Debug("Start loading dynamic function field elements from WO author standalone!");
            try
            {
                WcfHelper.Using(WcfHelper.GetDuplexClient(), client =>
                {
                    Debug("Connection with WO author standalone established!");

                    // If getting the client throws, this callback never runs and the earlier
                    // entries stay; a failure after this Clear leaves only the entries added up to
                    // that point.
                    _dynamicItems.Clear();

                    var captions = new List<string>();
                    var values = new List<string>();

                    // Lazy sequence: the service call runs when the loop below starts enumerating,
                    // still inside the connection callback.
                    var printTemplateLists = GetRelevantWebOfficeAuthorPrintTemplates(client);
                    var layoutView = CreateLayoutView();

                    foreach (var printTemplateList in printTemplateLists)
                        foreach (var printTemplate in printTemplateList.PrintTemplates)
                            foreach (var element in printTemplate.PrintGenericElements)
                            {
                                // An element is skipped if either of its names was seen before.
                                // Both lists are updated before the check, so a skipped element
                                // can still block later ones. Example: after A (field f1, caption
                                // c1), B (f1, c2) is skipped but records c2, so C (f3, c2) is
                                // skipped too.
                                var ignore = false;

                                if (!captions.Contains(element.TechnicalNameField))
                                    captions.Add(element.TechnicalNameField);
                                else
                                    ignore = true;

                                if (!values.Contains(element.TechnicalNameCaption))
                                    values.Add(element.TechnicalNameCaption);
                                else
                                    ignore = true;

                                if (ignore)
                                {
                                    Debug("Element '" + element.TechnicalNameField + "' already exists! So ignore it!");
                                    continue;
                                }

                                // The layout view fetched once above is reused for every element's
                                // enabled check.
                                var item = CreateFunctionFieldGaleryItem(element, layoutView);
                                _dynamicItems.Add(item);
                            }
                });
            }
            catch (Exception ex)
            {
                Error("Common error at loading dynamic function field elements from WO author standalone! Error message: " + ex.Message);
            }
            Debug("Finish loading dynamic function field elements from WO author standalone!");
        }

        private IEnumerable<PrintTemplateList> GetRelevantWebOfficeAuthorPrintTemplates(IDuplexService client)
        {
            foreach (var pt in client.GetWebOfficeAuthorPrintTemplates())
            {
                // Only template lists tied to this instance pass through; the rest are logged and
                // dropped.
                if (!pt.IsConnectedWithInstance)
                {
                    Debug("TemplateList is not for this instance! So ignore it!");
                    continue;
                }
                yield return pt;
            }
        }

        private FunctionFieldGalleryItem CreateFunctionFieldGaleryItem(PrintGenericElement element, IBraleMexLayoutView view)
        {
            FunctionFieldGalleryItem item;
            // Either element already on the layout greys out the entry, since a click would then
            // create nothing.
            if (AtLeastOneLayoutElementAlreadyExistsInTemplate(view, element.TechnicalNameCaption, element.TechnicalNameField))
            {
                Debug("Create disabled dynamic function field element '" + element.TechnicalNameField + "' in " + ThemeProvider.Name + " theme!");
                item = CreateFunctionFieldGalleryItem(element, ThemeProvider.DisabledColored);
            }
            else
            {
                Debug("Create enabled dynamic function field element '" + element.TechnicalNameField + "' in " + ThemeProvider.Name + " theme!");
                item = CreateFunctionFieldGalleryItem(element, ThemeProvider.EnabledColored);
            }
            return item;
        }

        private static FunctionFieldGalleryItem CreateFunctionFieldGalleryItem(PrintGenericElement element, SolidColorBrush color)
        {
            var text = "";
            // Every English caption overwrites the text, so the last one wins; with none, or an
            // empty one last, the caption's technical name is used. Example: captions de "Titel"
            // and en "Title" give "Title" and the tooltip "Create a text element for Title.".
            foreach (var resource in element.TextElementCaption)
            {
                if (resource.Language == "en")
                    text = resource.Value;
            }

            if (string.IsNullOrEmpty(text))
            {
                text = element.TechnicalNameCaption;
            }

            // The caption's technical name becomes the item's Name and the field's becomes
            // TechnicalNameValue; CreateElementOnLayout reads them back in those roles.
            return new FunctionFieldGalleryItem(element.TechnicalNameCaption, element.TechnicalNameField, color, text, null,
                string.Format("Create a text element for {0}.", text), "");
        }

        protected override void OnDropDownOpened()
        {
            // The base clears the gallery and adds the fixed fields first, so the dynamic entries
            // land after them.
            base.OnDropDownOpened();
            var layoutView = CreateLayoutView();
            // Reloading here picks up template changes and creates new item instances before they
            // are appended.
            LoadDynamicItemsFromWebOfficeAuthor();
            AddDynamicElementsFromWebOfficeAuthor(layoutView);
        }

        private void AddDynamicElementsFromWebOfficeAuthor(IBraleMexLayoutView view)
        {
            Debug("Start filling function field gallery!");
            try
            {
                foreach (var item in _dynamicItems)
                {
                    // Recolors against the current layout, since elements may have been added or
                    // deleted since the entry was built.
                    if (AtLeastOneLayoutElementAlreadyExistsInTemplate(view, item.Name, item.TechnicalNameValue))
                    {
                        Debug(string.Format("Set disabled function field element '{0}' in {1} theme as {2}!", item.TechnicalNameValue, ThemeProvider.Name, ThemeProvider.DisabledColored.Color));
                        item.SetForeGround(ThemeProvider.DisabledColored);
                    }
                    else
                    {
                        Debug(string.Format("Set enabled function field element '{0}' in {1} theme as {2}!", item.TechnicalNameValue, ThemeProvider.Name, ThemeProvider.EnabledColored.Color));
                        item.SetForeGround(ThemeProvider.EnabledColored);
                    }

                    // Each entry is added even when disabled; only its color marks the state.
                    Add(item);
                }
            }
            catch (Exception ex)
            {
                Error("Common error within filling function field gallery! Error message: " + ex.Message);
            }
            Debug("Finish filling function field gallery!");
        }

        protected override IEnumerable<AuthorField<FunctionFieldGalleryItem>> GetFields()
        {
            return _defaultFunctionFields;
        }

        /// <summary>
        /// Called from the base class inside QueuedTask.Run, so the layout API calls below run on
        /// the Pro worker thread.
        /// </summary>
        protected override void CreateElementOnLayout(FunctionFieldGalleryItem item, IBraleMexLayoutView view)
        {
            var technicalCaptionName = item.Name;
            var technicalValueName = item.TechnicalNameValue;

            // Name holds the caption's technical name and TechnicalNameValue the field's; without
            // both there is nothing to place.
            if (string.IsNullOrEmpty(technicalCaptionName) || string.IsNullOrEmpty(technicalValueName))
            {
                Warning("Called with an unknown function field element item! It will be ignored!");
                return;
            }

            Debug("Element '" + technicalValueName + "' doesn't exist, so create it!");

            // Both positions are computed before the existence check; a null position for either
            // also stops creation.
            var elementPositioner = new ElementPositioner(view.Layout);
            var positionCaption = elementPositioner.CalculatePositionForCaption();
            var positionValue = elementPositioner.CalculatePositionForValue();

            // check again if an element in the view was created between menu opening and gallery item click)
            if (positionCaption == null || positionValue == null || AtLeastOneLayoutElementAlreadyExistsInTemplate(view, technicalCaptionName, technicalValueName))
            {
                Debug("Element '" + technicalValueName + "' does already exist, so do not create it!");
                return;
            }

            var coordinateCaption = new Coordinate2D(positionCaption.PosX, positionCaption.PosY);
            var coordinateValue = new Coordinate2D(positionValue.PosX, positionValue.PosY);

            // Caption first, then value; each element is named with its technical name, the same
            // names the existence checks receive.
            CreateTextElementAtLayout(view, coordinateCaption, technicalCaptionName);
            CreateTextElementAtLayout(view, coordinateValue, technicalValueName);

            // Selects the new pair by the names just assigned.
            view.SelectElements(new[] { technicalCaptionName, technicalValueName });
        }

        private void CreateTextElementAtLayout(IBraleMexLayoutView layoutView, Coordinate2D positionCaption, string elementTechnicalNameCaption)
        {
            // Trim removes braces only at the ends: "{scale_value}" is shown as "<scale_value>"
            // while the element keeps the name "{scale_value}".
            var normalizedName = elementTechnicalNameCaption.Trim(new[] { '{', '}' });
            var textElement = LayoutElementFactory.Instance.CreatePointTextGraphicElement(layoutView.Layout, positionCaption, "<" + normalizedName + ">");
            SetElementName(textElement, elementTechnicalNameCaption);
        }
    }
}
