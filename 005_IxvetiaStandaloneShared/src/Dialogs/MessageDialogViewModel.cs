/*
 * Caliburn.Micro view model for a modal message dialog that also implements IMessageDialogService.
 * A caller passes a MessageDialogType with a message or localisation key. The type is stored in
 * _type, and the Show... properties derived from it pick the icon and buttons the view binds to.
 * The view model is then shown through the injected window manager on the UI thread, and button
 * handlers write _result, which the show methods return. The input variant checks text through an
 * optional callback whose error string disables the true button.
 */
using System;
using System.Windows;
using Caliburn.Micro;
using log4net;
using ILog = log4net.ILog;
using Dependency = Unity.DependencyAttribute;
using Ixvetia.Globalisation.Helper;
using Ixvetia.Shared.Exceptions;
using Ixvetia.Shared.LoggerAdapter;

namespace Ixvetia.Standalone.Shared.Dialogs
{
    public class MessageDialogViewModel : Screen, IMessageDialogService
    {
        private IWindowManager _windowManager;
        /// <summary>
        /// Returns an error message for the given text, or null when the text is acceptable; a null
        /// callback means no validation.
        /// </summary>
        private Func<string, string> _inputValidator;
        /// <summary>
        /// Selected dialog type; the Show... properties and, through ShowInputBox, CanTrueClicked
        /// all read it.
        /// </summary>
        private MessageDialogType _type;
        private bool? _result;

        /// <summary>
        /// Unity injects this through the property; it must be set before a dialog is shown,
        /// because ShowCommon and ShowCommonWithResult call it directly.
        /// </summary>
        [Dependency]
        public IWindowManager WindowManager { get => _windowManager; set => _windowManager = value; }

        private string _message;
        public string Message { get => _message; set => _message = value; }

        private string _inputText;
        public string InputText
        {
            get => _inputText;
            // Validates before raising the change, so the error text and the true button's enabled
            // state follow every edit.
            set
            {
                _inputText = value;
                ValidateInput();
                NotifyOfPropertyChange(() => this.InputText);
            }
        }

        private string _inputValidationError;
        public string InputValidationError
        {
            get => _inputValidationError;
            // Also raises change for the two properties derived from the error, so the error
            // display and the button state refresh together.
            private set
            {
                _inputValidationError = value;
                this.NotifyOfPropertyChange(() => this.InputValidationError);
                this.NotifyOfPropertyChange(() => HasInputValidationError);
                this.NotifyOfPropertyChange(() => CanTrueClicked);
            }
        }


        public bool HasInputValidationError
        {
            get => !string.IsNullOrEmpty(_inputValidationError);
        }

        public bool CanTrueClicked
        {
            // Caliburn.Micro uses this Can-prefixed property as the guard for TrueClicked. It is
            // enabled for dialogs without an input box. For input dialogs it is enabled only while
            // the validator reports no error, e.g. a validator returning a message for empty text
            // keeps it disabled until text is typed.
            get => !ShowInputBox || !HasInputValidationError;
        }

        private void ValidateInput()
        {
            // Without a validator the error becomes null, which also clears an error left by an
            // earlier dialog.
            this.InputValidationError = _inputValidator?.Invoke(_inputText);
        }

        public bool ShowInputBox
        {
            get => _type == MessageDialogType.OKInput;
        }

        public bool ShowErrorIcon
        {
            get => _type == MessageDialogType.OKError;
        }

        public bool ShowSuccessIcon
        {
            get => _type == MessageDialogType.OKSuccess;
        }

        public bool ShowInfoIcon
        {
            get => _type == MessageDialogType.OKInfo;
        }

        public bool ShowWarningIcon
        {
            get => _type == MessageDialogType.OKWarning || _type == MessageDialogType.OkCancelWarning;
        }

        public bool ShowQuestionIcon
        {
            get => (_type == MessageDialogType.OKInput) ||
                   (_type == MessageDialogType.YesNoQuestion) ||
                   (_type == MessageDialogType.YesNoYesAlwaysQuestion) ||
                   (_type == MessageDialogType.YesNoCancelQuestion) ||
                   (_type == MessageDialogType.SaveNoSaveCancel);
        }

        public bool ShowSaveNoSaveButton
        {
            get => _type == MessageDialogType.SaveNoSaveCancel;
        }

        public bool ShowCopyOverwriteButton
        {
            get => _type == MessageDialogType.SaveCopyOverwriteCancel;
        }

        public bool ShowYesNoButton
        {
            get => (_type == MessageDialogType.YesNoQuestion) ||
                (_type == MessageDialogType.YesNoYesAlwaysQuestion) ||
                (_type == MessageDialogType.YesNoCancelQuestion);
        }

        public bool ShowAlwaysButton
        {
            get => _type == MessageDialogType.YesNoYesAlwaysQuestion;
        }




        public bool ShowOkButton
        {
            get =>
                _type == MessageDialogType.OKError ||
                _type == MessageDialogType.OKInput ||
                _type == MessageDialogType.OkCancelWarning ||
                _type == MessageDialogType.OKInfo ||
                _type == MessageDialogType.OKSuccess ||
                _type == MessageDialogType.OKWarning;
        }

        public bool ShowCancelButton
        {
            get =>
                _type == MessageDialogType.OkCancelWarning ||
                _type == MessageDialogType.OKInput ||
                _type == MessageDialogType.SaveNoSaveCancel ||
                _type == MessageDialogType.YesNoCancelQuestion ||
                _type == MessageDialogType.SaveCopyOverwriteCancel;
        }

        public bool? ShowDialogByMessageKey(MessageDialogType type, string messageKey)
        {
            // Resolves the key through the localisation helper and shows the resulting text.
            return ShowDialogByMessage(type, GlobalisationHelper.LocaliseString(messageKey));
        }

        public bool? ShowDialogByMessage(MessageDialogType type, string message)
        {
            // OKError logs at Error and OKWarning at Warn; other types, OkCancelWarning included,
            // log at Debug.
            if (type == MessageDialogType.OKError)
            {
                _logger.Error(message);
            }
            else if (type == MessageDialogType.OKWarning)
            {
                _logger.Warn(message);
            }
            else
            {
                _logger.Debug(message);
            }

            // State is set before the notifications so the bindings read the new message and type.
            Message = message;
            _type = type;
            _result = null;
            NotifyDialogPropertyChange();
            // Shows this instance as a dialog via the window manager, marshalled to the UI thread.
            Execute.OnUIThread(ShowCommon);
            // _result is reset before each dialog; a window closed without a button returns null.
            return _result;
        }

        private void NotifyDialogPropertyChange()
        {
            // Refreshes the type-dependent bindings, which is needed when one instance shows
            // successive dialogs of different types.
            NotifyOfPropertyChange(() => this.Message);
            NotifyOfPropertyChange(() => this.ShowErrorIcon);
            NotifyOfPropertyChange(() => this.ShowSuccessIcon);
            NotifyOfPropertyChange(() => this.ShowInfoIcon);
            NotifyOfPropertyChange(() => this.ShowWarningIcon);
            NotifyOfPropertyChange(() => this.ShowQuestionIcon);
            NotifyOfPropertyChange(() => this.ShowYesNoButton);
            NotifyOfPropertyChange(() => this.ShowCopyOverwriteButton);
            NotifyOfPropertyChange(() => this.ShowOkButton);
            NotifyOfPropertyChange(() => this.ShowCancelButton);
            NotifyOfPropertyChange(() => this.ShowAlwaysButton);
            NotifyOfPropertyChange(() => this.ShowInputBox);
            NotifyOfPropertyChange(() => this.CanTrueClicked);
        }
        
        private readonly ILog _logger = new DefaultLoggerAdapter<MessageDialogViewModel>();
        public MessageDialogViewModel()
        {
            
        }

        private void ShowCommon()
        {
            WindowManager.ShowDialogAsync(this);
        }

        /// <summary>
        /// Closes the dialog with true; this is the button guarded by CanTrueClicked.
        /// </summary>
        public void TrueClicked()
        {
            _result = true;
            TryCloseAsync(_result);
        }

        public void FalseClicked()
        {
            _result = false;
        }

        public void CancelClicked()
        {
            _result = null;
        }

        /// <summary>
        /// Copy maps to true and overwrite to false, and both close the dialog.
        /// </summary>
        public void SaveCopyClicked()
        {
            _result = true;
            TryCloseAsync(_result);
        }

        public void OverwriteClicked()
        {
            _result = false;
            TryCloseAsync(_result);
        }


        public void AlwaysClicked()
        {
            _result = null;
            TryCloseAsync(true);
        }

        public string ShowDialogWithInput(string message)
        {
            // Passes no initial value and no validator, so any text, including empty text, is
            // accepted.
            return ShowDialogWithInput(message, null, null);
        }

        public string ShowDialogWithInput(string message, string initialValue, Func<string, string> validator)
        {
            // The type and validator are set before InputText because its setter validates at once
            // and CanTrueClicked reads the type; the initial value is therefore checked with this
            // call's validator.
            _type = MessageDialogType.OKInput;
            Message = message;
            _inputValidator = validator;
            InputText = initialValue;
            _result = null;
            NotifyDialogPropertyChange();
            Execute.OnUIThread(ShowCommonWithResult);
            _logger.Debug($"message={Message} value={InputText}");
            // The text is returned only when the true button closed the dialog; any other outcome
            // yields null.
            return _result == true ? InputText : null;
        }

        private void ShowCommonWithResult()
        {
            WindowManager.ShowDialogAsync(this);
        }
    }
}
