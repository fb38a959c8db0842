/*
 * View model for a filter text box. Text edits flow out through FilterTextChanged, and toggling
 * the sub-elements option flows out through FilterSubElementsRequiredChanged; both are raised with
 * a null sender. The tooltip and the option's current value are read on demand from delegates
 * passed to the constructor. SetFilterTextWithoutUpdate lets code change the text without raising
 * the event.
 */
namespace Ixvetia.Standalone.Shared.Controls.FilterTextBox
{
    using System;
    using System.Threading;
    using System.Threading.Tasks;
    using Ixvetia.Standalone.Shared.Caliburn;
    using Ixvetia.Globalisation.Helper;

    public class FilterSubElementsRequiredChangedEventArgs
    {
        public bool IsRequired { get; set; }
    }

    public class FilterTextBoxViewModel : GlobalisedScreen
    {
        private bool isReloading;

        [GlobalisationUpdateScreenProperty]
        public string FilterToolTip
        {
            get { return _getToolTip(); }
        }

        /// <summary>
        /// The field is set at once, but the change notification is sent from a pool task half a
        /// second later, so bindings see the new value after that delay.
        /// </summary>
        public bool IsReloading
        {
            get { return isReloading; }
            set
            {
                isReloading = value;
                Task.Run(()
                =>
                {
                    Thread.Sleep(TimeSpan.FromSeconds(0.5));
                    NotifyOfPropertyChange(() => IsReloading);
                });
            }
        }

        private string filterText;

        /// <summary>
        /// Stores and notifies first, then raises FilterTextChanged with the new value.
        /// </summary>
        public string FilterText
        {
            get { return filterText; }
            set
            {
                SetFilterTextWithoutUpdate(value);

                if (FilterTextChanged != null)
                {
                    FilterTextChanged(null, new FilterTextChangedEventArgs(){ FilterText = value });
                }
            }
        }

        /// <summary>
        /// Notifies bindings but raises no FilterTextChanged.
        /// </summary>
        public void SetFilterTextWithoutUpdate(string text)
        {
            filterText = text;
            NotifyOfPropertyChange(() => FilterText);
        }

        private bool isFilterSubElementsRequiredShown;

        public bool IsFilterSubElementsRequiredShown 
        {
            get { return isFilterSubElementsRequiredShown; }
            set
            {
                isFilterSubElementsRequiredShown = value;
                NotifyOfPropertyChange(() => IsFilterSubElementsRequiredShown);
            }
        }

        private bool isTextBoxFocused;
        
        public bool IsTextBoxFocused 
        {
            get { return isTextBoxFocused; }
            set
            {
                isTextBoxFocused = value;
                NotifyOfPropertyChange(() => IsTextBoxFocused);
            }
        }

        /// <summary>
        /// With no delegate supplied the getter returns false; otherwise each read calls the
        /// delegate.
        /// </summary>
        public bool IsFilterSubElementsRequired 
        {
            get
            {
                if (_getIsFilterSubElementsRequired == null)
                {
                    return false;
                }

                return _getIsFilterSubElementsRequired();
            }

            // The value is not stored: handlers receive it through the event, and the notification
            // then makes bindings re-read the delegate.
            set
            {
                if (FilterSubElementsRequiredChanged != null)
                {
                    FilterSubElementsRequiredChanged(null, new FilterSubElementsRequiredChangedEventArgs(){ IsRequired = value });
                }

                NotifyOfPropertyChange(() => IsFilterSubElementsRequired);
            }
        }

        public event EventHandler<FilterTextChangedEventArgs> FilterTextChanged;

        public event EventHandler<FilterSubElementsRequiredChangedEventArgs> FilterSubElementsRequiredChanged;

        private Func<string> _getToolTip;

        private Func<bool> _getIsFilterSubElementsRequired;

        public FilterTextBoxViewModel(Func<string> getToolTip, bool isFilterSubElementsRequiredShown = false, Func<bool> getIsFilterSubElementsRequired = null)
        {
            _getToolTip = getToolTip;
            IsFilterSubElementsRequiredShown = isFilterSubElementsRequiredShown;
            _getIsFilterSubElementsRequired = getIsFilterSubElementsRequired;
        }

        /// <summary>
        /// Setting FilterText to "" raises FilterTextChanged before focus is requested.
        /// </summary>
        public void ClearText()
        {
            FilterText = "";
            IsTextBoxFocused = true;
        }
    }
}
