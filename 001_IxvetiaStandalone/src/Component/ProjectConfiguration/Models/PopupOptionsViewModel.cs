/*
 * Edits a popup-window option string through seven boolean switches bound to a view. SetValue
 * parses an existing string into the backing fields and only raises change notifications. Each
 * property setter additionally rebuilds the string and writes it to the attribute node through
 * UpdateValue, so loading a value does not write it back. GenerateValue produces the
 * comma-separated form, and ValueAsString presents the node's current value with every token
 * localised.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Helper;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Models
{
    public class PopupOptionsViewModel : GlobalisedScreen
    {
        /// <summary>
        /// The attribute node whose Value is both the source of ValueAsString and the target
        /// written by UpdateValue.
        /// </summary>
        AttributeNodeViewModel AttributeNodeViewModel { get; }

        public PopupOptionsViewModel(AttributeNodeViewModel attributeNodeViewModel)
        {
            AttributeNodeViewModel = attributeNodeViewModel;
        }

        /// <summary>
        /// The backing fields are public, and writing them directly skips both notification and
        /// UpdateValue; SetValue depends on exactly that.
        /// </summary>
        public bool _IsResizable = false;
        /// <summary>
        /// Every flag setter follows the same pattern: store the value, notify all seven
        /// properties, then overwrite the attribute node's Value with the recombined string.
        /// </summary>
        public bool IsResizable
        {
            get
            {
                return _IsResizable;
            }
            set
            {
                _IsResizable = value;
                UpdateProperties();
                UpdateValue();
            }
        }

        public bool _IsScrollbars = false;
        public bool IsScrollbars
        {
            get
            {
                return _IsScrollbars;
            }
            set
            {
                _IsScrollbars = value;
                UpdateProperties();
                UpdateValue();
            }
        }

        public bool _IsToolbar = false;
        public bool IsToolbar
        {
            get
            {
                return _IsToolbar;
            }
            set
            {
                _IsToolbar = value;
                UpdateProperties();
                UpdateValue();
            }
        }

        public bool _IsLocation = false;
        public bool IsLocation
        {
            get
            {
                return _IsLocation;
            }
            set
            {
                _IsLocation = value;
                UpdateProperties();
                UpdateValue();
            }
        }

        public bool _IsMenubar = false;
        public bool IsMenubar
        {
            get
            {
                return _IsMenubar;
            }
            set
            {
                _IsMenubar = value;
                UpdateProperties();
                UpdateValue();
            }
        }

        public bool _IsStatus = false;
        public bool IsStatus
        {
            get
            {
                return _IsStatus;
            }
            set
            {
                _IsStatus = value;
                UpdateProperties();
                UpdateValue();
            }
        }

        public bool _IsDirectories = false;
        public bool IsDirectories
        {
            get
            {
                return _IsDirectories;
            }
            set
            {
                _IsDirectories = value;
                UpdateProperties();
                UpdateValue();
            }
        }

        /// <summary>
        /// Matching is a case-insensitive substring test, so any text containing "toolbar" turns
        /// the toolbar flag on. For example, "Resizable,Scrollbars" sets IsResizable and
        /// IsScrollbars and clears the other five, and a null value clears all seven.
        /// </summary>
        public void SetValue(string value)
        {
            _IsDirectories = value?.ToLower()?.Contains("directories") == true;
            _IsResizable = value?.ToLower()?.Contains("resizable") == true;
            _IsStatus = value?.ToLower()?.Contains("status") == true;
            _IsMenubar = value?.ToLower()?.Contains("menubar") == true;
            _IsLocation = value?.ToLower()?.Contains("location") == true;
            _IsScrollbars = value?.ToLower()?.Contains("scrollbars") == true;
            _IsToolbar = value?.ToLower()?.Contains("toolbar") == true;

            UpdateProperties();
        }

        public void UpdateValue()
        {
            AttributeNodeViewModel.Value = GenerateValue(_IsDirectories, _IsResizable, _IsStatus, _IsMenubar, _IsLocation, _IsScrollbars, _IsToolbar);
        }

        /// <summary>
        /// Each enabled option is prepended together with a trailing comma, so the output runs in
        /// reverse check order: toolbar, scrollbars, location, menubar, status, resizable,
        /// directories. For example, directories and toolbar both true give "toolbar,directories,"
        /// before the final helper call handles the trailing comma.
        /// </summary>
        public static string GenerateValue(bool isDirectories, bool isResizable, bool isStatus, bool isMenubar, bool isLocation, bool isScrollbars, bool isToolbar)
        {
            string value = "";


            if (isDirectories)
            {
                value = "directories," + value;
            }

            if (isResizable)
            {
                value = "resizable," + value;
            }

            if (isStatus)
            {
                value = "status," + value;
            }

            if (isMenubar)
            {
                value = "menubar," + value;
            }

            if (isLocation)
            {
                value = "location," + value;
            }

            if (isScrollbars)
            {
                value = "scrollbars," + value;
            }

            if (isToolbar)
            {
                value = "toolbar," + value;
            }

            return UrlHelper.RemoveLastCharsFromIfExist(value, ",");
        }

        /// <summary>
        /// Notifies all seven flags because SetValue can change several backing fields at once
        /// without going through the setters.
        /// </summary>
        public void UpdateProperties()
        {
            NotifyOfPropertyChange(() => IsDirectories);
            NotifyOfPropertyChange(() => IsStatus);
            NotifyOfPropertyChange(() => IsMenubar);
            NotifyOfPropertyChange(() => IsLocation);
            NotifyOfPropertyChange(() => IsScrollbars);
            NotifyOfPropertyChange(() => IsToolbar);
            NotifyOfPropertyChange(() => IsResizable);
        }

        /// <summary>
        /// Splits the stored value on commas and localises each token with a key built from its
        /// upper-case form, for example "toolbar" becomes XML_ATTRIBUTE_POPUP_OPTION_TOOLBAR; the
        /// results are joined with ", ". A null value gives "", while an empty value yields one
        /// empty token and so the bare key prefix.
        /// </summary>
        public string ValueAsString
        {
            get
            {
                string seperator = ", ";
                return string.Join(seperator, AttributeNodeViewModel.Value?.Split(',')?.Select(r => GlobalisationHelper.LocaliseString($"XML_ATTRIBUTE_POPUP_OPTION_{r?.ToUpper()}")) ?? new List<string>());
            }
        }

    }
}
