/*
 * Holds one text id with, for each client (Core, HTML, Flex), the shipped text, the user's custom
 * text and an availability flag, and exposes change checks and reset commands for data binding. A
 * null custom text means the entry inherits the shipped text. Setting CustomTextCore or
 * CustomTextFlex to null turns on the matching inheritance flag, and turning a flag on clears any
 * non-empty custom text. Every custom-text or flag setter ends in UpdateTexts, which raises change
 * notifications for all derived properties so bound views refresh together.
 */
using System.Threading.Tasks;
using System.Windows.Input;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Command;
using Ixvetia.Shared.Helper;

namespace Ixvetia.WebOffice.Model
{
    /// <summary>
    /// Single text entry
    /// represents a locale texttable entry.
    /// </summary>
    public class WebOfficeTextEntry : NotifyPropertyChangedModelElement
    {
        /// <summary>TakeOriginalCore</summary>
        public ICommand TakeOriginalCore
        {
            get
            {
                // A new command is built on every get, and its can-execute check always returns
                // true, so the button is never disabled.
                return new DelegatedCommand(
                    (par) =>
                    {
                        return true;
                    },
                    (par) =>
                    {
                        // Assigns through the property, not the field, so the inheritance flag and
                        // notifications follow. A non-null original sets the flag to false, while
                        // a null original marks the entry as inherited.
                        CustomTextCore = this.WebOfficeTextCore;
                        return Task.FromResult(0);
                    });
            }
        }

        /// <summary>TakeOriginalHtml</summary>
        public ICommand TakeOriginalHtml
        {
            get
            {
                return new DelegatedCommand(
                    (par) =>
                    {
                        return true;
                    },
                    (par) =>
                    {
                        CustomTextHtml = this.WebOfficeTextHtml;
                        return Task.FromResult(0);
                    });
            }
        }

        /// <summary>TakeOriginalFlex</summary>
        public ICommand TakeOriginalFlex
        {
            get
            {
                return new DelegatedCommand(
                    (par) =>
                    {
                        return true;
                    },
                    (par) =>
                    {
                        CustomTextFlex = this.WebOfficeTextFlex;
                        return Task.FromResult(0);
                    });
            }
        }

        /// <summary>ID</summary>
        public string Id { get; set; }
        /// <summary>
        /// These backing fields are public. Writing them directly skips the flag update and
        /// UpdateTexts, so no bound view hears the change.
        /// </summary>
        public string _CustomTextFlex = "";
        public string _CustomTextCore = "";
        public string _CustomTextHtml = "";

        /// <summary>CustomTextFlex</summary>
        public string CustomTextFlex
        {
            get
            {
                return _CustomTextFlex;
            }

            set
            {
                _CustomTextFlex = value;
                // Only null counts as inherited. Any other value, including an empty string, is
                // kept as the user's own text and turns the flag off.
                IsFlexInheritedNotUsedIfNotAvailable = value == null;
                UpdateTexts();
            }
        }

        /// <summary>CustomTextCore</summary>
        public string CustomTextCore
        {
            get
            {
                return _CustomTextCore;
            }

            set
            {
                _CustomTextCore = value;
                IsCoreInheritedNotUsedIfNotAvailable = value == null;
                UpdateTexts();
            }
        }

        /// <summary>CustomTextHtml</summary>
        public string CustomTextHtml
        {
            get
            {
                return _CustomTextHtml;
            }

            set
            {
                // HTML has no inheritance flag, so a null value is stored as it is and only the
                // notifications run.
                _CustomTextHtml = value;
                UpdateTexts();
            }
        }

        /// <summary>CustomTextAll</summary>
        public string CustomTextAll
        {
            get
            {
                // When HTML is unavailable, a localized notice is shown instead of the custom
                // text, so this value is for display only.
                if (!IsAvailableHtml)
                {
                    return GlobalisationHelper.LocaliseString("RIBBONBAR_WO_TAB_EXTRAS_GROUP_CUSTOM_NOT_AVAILABLE_FOR_CLIENT_HTML");
                }
                return CustomTextHtml;
            }
        }

        /// <summary>
        /// Is the user text different from core text
        /// </summary>
        public bool IsChangedCore
        {
            get
            {
                // Uses ordinal string inequality, so a null custom text against a non-null
                // original counts as changed. IsChangedCoreAndNotInherited filters out that case.
                return this.WebOfficeTextCore != this.CustomTextCore;
            }
        }

        /// <summary>
        /// Is the user text different from core text and not inherited
        /// </summary>
        public bool IsChangedCoreAndNotInherited
        {
            get
            {
                // Example: an original "Save" and a custom "Store" with the flag off gives true.
                // With the custom text null, IsChangedCore is still true, but the flag is on, so
                // this returns false.
                return IsChangedCore && !this.IsCoreInheritedNotUsedIfNotAvailable;
            }
        }

        /// <summary>
        /// Is the user text different from original
        /// </summary>
        public bool IsChangedHtml
        {
            get
            {
                return this.WebOfficeTextHtml != this.CustomTextHtml;
            }
        }

        /// <summary>
        /// Is the user text different from flex text
        /// </summary>
        public bool IsChangedFlex
        {
            get
            {
                // Same ordinal comparison as IsChangedCore. A null CustomTextFlex from inheritance
                // therefore reads as changed unless IsChangedFlexAndNotInherited is used.
                return this.WebOfficeTextFlex != this.CustomTextFlex;
            }
        }

        /// <summary>
        /// Is the user text different from flex text and not inherited
        /// </summary>
        public bool IsChangedFlexAndNotInherited
        {
            get
            {
                return IsChangedFlex && !this.IsFlexInheritedNotUsedIfNotAvailable;
            }
        }

        /// <summary>Original Text</summary>
        public string WebOfficeTextCore { get; set; }

        /// <summary>Original Text</summary>
        public string WebOfficeTextHtml { get; set; }

        /// <summary>Original Text</summary>
        public string WebOfficeTextFlex { get; set; }

        /// <summary>IsAvailableFlex</summary>
        public bool IsAvailableFlex { get; set; }

        /// <summary>IsAvailableHtml</summary>
        public bool IsAvailableHtml { get; set; }

        /// <summary>IsAvailableCore</summary>
        public bool IsAvailableCore { get; set; }

        /// <summary>IsAvailableCoreOrHtml</summary>
        public bool IsAvailableCoreOrHtml
        {
            get
            {
                // Derived from two auto-properties that raise no notifications themselves. It
                // refreshes in the view only when UpdateTexts runs.
                return IsAvailableCore || IsAvailableHtml;
            }
        }

        /// <summary>IsAvailableFlexOrHtml</summary>
        public bool IsAvailableFlexOrHtml
        {
            get
            {
                return IsAvailableFlex || IsAvailableHtml;
            }
        }

        /// <summary>Flag</summary>
        public bool _IsFlexInheritedNotUsedIfNotAvailable = true;

        /// <summary>Flag</summary>
        public bool IsFlexInheritedNotUsedIfNotAvailable
        {
            get
            {
                return _IsFlexInheritedNotUsedIfNotAvailable;
            }
            set
            {
                _IsFlexInheritedNotUsedIfNotAvailable = value;
                // Turning inheritance on discards a non-empty custom text. The nested set runs the
                // CustomTextFlex setter, which sets this flag to true again; that inner call stops
                // here because the text is now null. This means UpdateTexts runs more than once.
                if (value && !string.IsNullOrEmpty(CustomTextFlex))
                {
                    CustomTextFlex = null;
                }
                UpdateTexts();
            }
        }

        /// <summary>Flag</summary>
        public bool _IsCoreInheritedNotUsedIfNotAvailable = true;

        /// <summary>Flag</summary>
        public bool IsCoreInheritedNotUsedIfNotAvailable
        {
            get
            {
                return _IsCoreInheritedNotUsedIfNotAvailable;
            }
            set
            {
                _IsCoreInheritedNotUsedIfNotAvailable = value;
                // Same pattern as the Flex flag: the custom core text becomes null, and the
                // re-entrant set of this flag ends because the text is already null.
                if (value && !string.IsNullOrEmpty(CustomTextCore))
                {
                    CustomTextCore = null;
                }
                UpdateTexts();
            }
        }

        /// <summary>
        /// WebOfficeTextFlexTooltip
        /// </summary>
        public string WebOfficeTextFlexTooltip
        {
            get
            {
                // With a null original text, the tooltip reads as the localized label followed by
                // ": " and nothing after it.
                return GlobalisationHelper.LocaliseString("RIBBONBAR_WO_TAB_EXTRAS_GROUP_WEBOFFICE_TEXT_FLEX") + ": " + WebOfficeTextFlex;
            }
        }

        /// <summary>
        /// WebOfficeTextHtmlTooltip
        /// </summary>
        public string WebOfficeTextHtmlTooltip
        {
            get
            {
                return GlobalisationHelper.LocaliseString("RIBBONBAR_WO_TAB_EXTRAS_GROUP_WEBOFFICE_TEXT_HTML") + ": " + WebOfficeTextHtml;
            }
        }

        /// <summary>
        /// WebOfficeTextCoreTooltip
        /// </summary>
        public string WebOfficeTextCoreTooltip
        {
            get
            {
                return GlobalisationHelper.LocaliseString("RIBBONBAR_WO_TAB_EXTRAS_GROUP_WEBOFFICE_TEXT_CORE") + ": " + WebOfficeTextCore;
            }
        }

        /// <summary>
        /// Update texts
        /// </summary>
        public void UpdateTexts()
        {
            // Raises notifications for custom texts, change checks and flags only. WebOfficeText*
            // and IsAvailable* are auto-properties that raise nothing, so values that depend on
            // them, such as CustomTextAll, refresh only when this method runs after they change.
            OnPropertyChanged("CustomTextFlex");
            OnPropertyChanged("CustomTextCore");
            OnPropertyChanged("CustomTextHtml");
            OnPropertyChanged("CustomTextAll");
            OnPropertyChanged("IsChangedCore");
            OnPropertyChanged("IsChangedFlex");
            OnPropertyChanged("IsChangedHtml");
            OnPropertyChanged("IsAvailableCoreOrHtml");
            OnPropertyChanged("IsAvailableFlexOrHtml");
            OnPropertyChanged("IsChangedCoreAndNotInherited");
            OnPropertyChanged("IsChangedFlexAndNotInherited");
            OnPropertyChanged("IsFlexInheritedNotUsedIfNotAvailable");
            OnPropertyChanged("IsCoreInheritedNotUsedIfNotAvailable");

        }
    }
}
