using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using System.Xml.Schema;
using Ixvetia.Shared.Helper;
using Ixvetia.XmlModel.Validation;
using Ixvetia.XmlModel.XsdModel;

namespace Ixvetia.XmlModel.XmlModel.Validation
{
    /// <summary>
    /// An object representing a XML document, that can be validated against an XSD schema
    /// and errors, warnings that might appear can be loaded in it
    /// </summary>
    public class XmlValidator
    {
        private List<ValidationError> _xmlErrors = new List<ValidationError>();
        private List<ValidationError> _xmlWarnings = new List<ValidationError>();
        private readonly XmlModel _xmlModel;
        private readonly IXsdModelBase _activeXsd;
        private readonly IValidationErrorFactory _validationErrorFactory;
        private readonly ObservableCollection<ValidationError> _validationErrors;
        private readonly ObservableCollection<ValidationError> _validationWarnings;
        private readonly IUIThreadDispatcher _uiDispatcher;
        /// <summary>
        /// Shared wrapper holding the start time of the most recent validation request; callers
        /// that share it let a newer request supersede an older one.
        /// </summary>
        private readonly LongWrapper _validationUpdateTimestampMs;

        /// <summary>
        /// Creates a new instance of this class
        /// </summary>
        /// <param name="uiDispatcher">an interface to be used to publish messages to the ui thread</param>
        /// <param name="factory">a factory to be used to generate validation errors on the fly</param>
        /// <param name="xsdModel">the target xsd that should be used to validate against</param>
        /// <param name="model">the xml model xml model this object represents</param>
        /// <param name="errors">location to write generated validation errors in</param>
        /// <param name="warnings">location to write generated validation warnings in</param>
        public XmlValidator(IUIThreadDispatcher uiDispatcher, IValidationErrorFactory factory, IXsdModelBase xsdModel, XmlModel model, ObservableCollection<ValidationError> errors,
            ObservableCollection<ValidationError> warnings, LongWrapper validationUpdateTimestampMs)
        {
            _uiDispatcher = uiDispatcher;
            _validationErrorFactory = factory;
            _activeXsd = xsdModel;
            _xmlModel = model;
            _validationErrors = errors;
            _validationWarnings = warnings;
            _validationUpdateTimestampMs = validationUpdateTimestampMs;
        }

        #region Xsd validation

        /// <summary>
        /// Represents an class that can hold a single value
        /// This is nessesary as an mechnism to pass by reference instead of by value ( basically double pointer )
        /// <h1>References / used by</h1>
        /// <ul>
        /// <li><see cref="XmlValidator"/></li>
        /// </ul>
        /// </summary>
        public class LongWrapper
        {
            public long Value { get; set; }

            public LongWrapper(long value)
            {
                this.Value = value;
            }
        }


        private void ValidationHandler(object sender, ValidationEventArgs e)
        {
            // Called once per schema problem during Validate; every event, whatever its severity,
            // goes into the error list, so the warning list is never filled here.
            _xmlErrors.Add(this._validationErrorFactory.CreateValidationErrorByException(this._activeXsd, e.Exception as XmlSchemaValidationException));
        }


        private void validate()
        {
            // Errors from the previous run are dropped so that each result reflects only the
            // current document state.
            this._xmlErrors.Clear();
            try
            {
                // Exceptions thrown by Validate are swallowed; only handler-reported problems
                // reach the error list.
                this._xmlModel.XMLDocument.Validate(new ValidationEventHandler(this.ValidationHandler));
            }
            catch (Exception)
            {
            }
        }

        public async Task ValidateDocumentAgainstSchemaAsync(Action<List<ValidationError>, List<ValidationError>> validationDoneCallback)
        {
            await Task.Run(() =>
            {
                // Each run stamps the shared wrapper before taking the lock, so a run still
                // waiting on the lock sees a newer stamp and returns without validating. Two
                // requests in the same millisecond share a stamp, so both run.
                var tsms = TimeHelper.ToUnixTimestampMs();
                _validationUpdateTimestampMs.Value = tsms;
                // The wrapper object is also the lock, so only one validation per shared wrapper
                // runs at a time and the error lists are not cleared mid-run.
                lock (_validationUpdateTimestampMs)
                {
                    if (_validationUpdateTimestampMs.Value != tsms) return;
                    validate();
                    // The callback receives the live internal lists, not copies; they are cleared
                    // and refilled on the next run.
                    validationDoneCallback(this._xmlErrors, this._xmlWarnings);
                    addMessagesToViewModel();
                }
            });
        }

        public void ValidateDocumentAgainstSchema(Action<List<ValidationError>, List<ValidationError>> validationDoneCallback)
        {
            // Same supersede check as the async variant, but run on the caller's thread.
            var tsms = TimeHelper.ToUnixTimestampMs();
            _validationUpdateTimestampMs.Value = tsms;
            lock (_validationUpdateTimestampMs)
            {
                if (_validationUpdateTimestampMs.Value != tsms)
                {
                    return;
                }

                validate();
                validationDoneCallback(this._xmlErrors, this._xmlWarnings);
                addMessagesToViewModel();
            }
        }

        private void addMessagesToViewModel()
        {
            // Locking the bound collection keeps two runs from interleaving their clear-and-refill
            // of the view model.
            lock (_validationErrors)
            {
                try
                {
                    // this may fail if the _uiDispatcher is disposed
                    this._uiDispatcher.ExecuteOnUiThreadSupportTesting(()=>
                    {
                        this._validationErrors.Clear();
                        this._xmlErrors.ForEach(e => this._validationErrors.Add(e));

                        this._validationWarnings.Clear();
                        this._xmlWarnings.ForEach(w => this._validationWarnings.Add(w));

                        // The notification count excludes errors flagged as not to be shown, so it
                        // may be lower than the number of items in the list.
                        this._xmlModel.RaiseValidationErrorsChanged(this._xmlErrors.Where(e => !e.IsDoNotShowNotification).Count());
                    });
                }
                catch (Exception)
                {
                    // ignored. May apply if the _uiDispatcher is disposed.
                }
            }
        }

        #endregion
    }
}
