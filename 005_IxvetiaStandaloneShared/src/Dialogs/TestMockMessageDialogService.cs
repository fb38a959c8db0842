/*
 * Test replacement for the message dialog service that answers from dictionaries instead of
 * showing windows. Answers are keyed by message key or message text and supplied through
 * RegisterTestResults. A lookup with no matching entry throws GuiException, so a test fails on any
 * dialog it did not expect.
 */
using System;
using System.Collections.Generic;
using Ixvetia.Shared.Exceptions;

namespace Ixvetia.Standalone.Shared.Dialogs
{
    public class TestMockMessageDialogService: IMessageDialogService
    {
        Dictionary<string, bool?> _testResults = new Dictionary<string, bool?>();
        Dictionary<string, string> _testInputResults = new Dictionary<string, string>();

        public TestMockMessageDialogService()
        {

        }

        /// <summary>
        /// Empty dictionaries make every lookup throw until results are registered again.
        /// </summary>
        public void ClearTestResults()
        {
            this._testResults = new Dictionary<string, bool?>();
            this._testInputResults = new Dictionary<string, string>();
        }

        public void RegisterTestResults(Dictionary<string, bool?> results, Dictionary<string, string> inputResults)
        {
            // Stores the caller's dictionary references, so later changes the caller makes to them
            // are seen here.
            this._testResults = results;
            this._testInputResults = inputResults;
        }

        public bool? ShowDialogByMessageKey(MessageDialogType type, string messageKey)
        {
            // The exact key is tried first; otherwise an entry under "unknown" answers any key
            // without its own entry. ShowDialogByMessage has no such fallback.
            if (_testResults.ContainsKey(messageKey))
            {
                return _testResults[messageKey];
            }
            else if (_testResults.ContainsKey("unknown"))
            {
                return _testResults["unknown"];
            }

            throw new GuiException($"ShowDialog May ist not implemented in TestMockMessageDialogService: {messageKey}");
        }

        public bool? ShowDialogByMessage(MessageDialogType type, string message)
        {
            if (_testResults.ContainsKey(message))
            {
                return _testResults[message];
            }

            throw new GuiException($"ShowDialog May ist not implemented in TestMockMessageDialogService: {message}");
        }

        public bool? ShowDialogByException(MessageDialogType type, XmlSchemaException exception)
        {
            // Throws the given exception instead of showing it.
            throw exception;
        }

        public string ShowDialogWithInput(string message)
        {
            if (_testInputResults.ContainsKey(message))
            {
                return _testInputResults[message];
            }

            throw new GuiException($"ShowDialogWithInput May ist not implemented in TestMockMessageDialogService: {message}");
        }

        public string ShowDialogWithInput(string message, string initialValue, Func<string, string> validator)
        {
            // The initial value is ignored, and the registered answer is treated as typed text and
            // then validated. For example, a validator returning an error for "ab" turns a
            // registered "ab" into null, as for a rejected input.
            var input = ShowDialogWithInput(message);
            if (input != null && validator != null && validator.Invoke(input) != null)
            {
                return null;
            }
            return input;

        }
    }
}
