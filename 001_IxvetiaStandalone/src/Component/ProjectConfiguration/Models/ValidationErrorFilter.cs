/*
 * Represents one validation category's on/off switch, stored as a small JSON-named text file per
 * category in the validation-errors UI data directory. Reads fall back to enabled when the
 * category name is empty or no file exists. Writes store "true" or "false" and then invoke the
 * owner's callback so that the filtered lists can be rebuilt.
 */
using Caliburn.Micro;
using System;
using System.IO;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared;
using Ixvetia.Standalone.Shared.Caliburn;

namespace Ixvetia.Standalone.Component.ProjectConfiguration.Models
{
    public class ValidationErrorFilter
    {
        private Action _ChangeCallback;

        public ValidationErrorFilter(string categoryName, Action changeCallback)
        {
            CategoryName = categoryName;
            _ChangeCallback = changeCallback;
        }

        /// <summary>
        /// The category name itself serves as the localisation key.
        /// </summary>
        public string Name => GlobalisationHelper.LocaliseString(CategoryName);

        public string CategoryName { get; set; }

        public bool IsEnabled
        {
            get
            {
                if (string.IsNullOrEmpty(CategoryName))
                {
                    return true;
                }

                string filePath = Path.Combine(Ixvetia.Shared.Configuration.WOAuthorAppDirectoryUIDataValidationErrors, CategoryName + ".json");

                if (!File.Exists(filePath))
                {
                    return true;
                }
                else
                {
                    // Only the exact text "true" counts as enabled; any other content, such as
                    // "True" or a trailing newline, reads as disabled.
                    return string.Equals(File.ReadAllText(filePath), "true");
                }
            }
            // With an empty category the write is ignored and the callback is skipped. Otherwise
            // the file is written before the callback runs, so a refresh triggered by it already
            // reads the new state.
            set
            {                
                if (string.IsNullOrEmpty(CategoryName))
                {
                    return;
                }

                File.WriteAllText(Path.Combine(Ixvetia.Shared.Configuration.WOAuthorAppDirectoryUIDataValidationErrors, CategoryName + ".json"), value ? "true" : "false");

                _ChangeCallback.Invoke();
            }
        }
    }
}
