using Ixvetia.Shared;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Threading.Tasks;
using System.Windows.Input;
using Ixvetia.Globalisation.Helper;
using Caliburn.Micro;
using Ixvetia.Shared.Command;

namespace Ixvetia.Standalone.Component.SelectIdentifyLayerWizard.Model
{
    /// <summary>
    ///     A SearchResultField element.
    /// </summary>
    public class SearchResultFieldElement : Screen
    {
        #region Properties

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is existing.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is existing; otherwise, <c>false</c>.
        /// </value>
        public bool IsExisting { get; set; }

        /// <summary>
        ///     Gets or sets the name.
        /// </summary>
        /// <value>
        ///     The name.
        /// </value>
        public string Name { get; set; }

        private bool _IsShowField = true;

        /// <summary>
        ///     Gets or sets a value indicating whether this instance is show field.
        /// </summary>
        /// <value>
        ///     <c>true</c> if this instance is show field; otherwise, <c>false</c>.
        /// </value>
        public bool IsShowField
        {
            get => _IsShowField;
            set
            {
                _IsShowField = value;

                NotifyOfPropertyChange(() => IsShowField);
                // Also raises the parent's ShowAllFields notification, because that value depends
                // on this field's visibility; without it an "all fields" checkbox would keep
                // showing a stale state. The parent may be null before the element is attached,
                // hence the null check.
                ParentSearchResult?.NotifyOfPropertyChange(() => ParentSearchResult.ShowAllFields);
            }
        }

        /// <summary>
        ///     Gets or sets the name of the alias.
        /// </summary>
        /// <value>
        ///     The name of the alias.
        /// </value>
        public string AliasName { get; set; }

        /// <summary>
        ///     Gets or sets the name of the sort object.
        /// </summary>
        /// <value>
        ///     The name of the sort object.
        /// </value>
        public string SortObjectName { get; set; }


        /// <summary>
        ///     Gets or sets the sort mode.
        /// </summary>
        /// <value>
        ///     The sort mode.
        /// </value>
        public string SortMode { get; set; }

        /// <summary>
        ///     Gets or sets the parent search result.
        /// </summary>
        /// <value>
        ///     The parent search result.
        /// </value>
        public SearchResultElement ParentSearchResult { get; set; }

        /// <summary>
        ///     Gets the original hash value.
        /// </summary>
        /// <value>
        ///     The original hash value.
        /// </value>
        public string OriginalHashValue => new CryptoFacade().GetHashSum($"{Name}{AliasName}{(IsShowField ? "y" : "")}{SortMode}{SortObjectName}");

        /// <summary>
        ///     Gets the is show field original.
        /// </summary>
        /// <value>
        ///     The is show field original.
        /// </value>
        public bool IsShowFieldOriginal { get; internal set; }

        /// <summary>
        ///     Gets the name of the sort object original.
        /// </summary>
        /// <value>
        ///     The name of the sort object original.
        /// </value>
        public string SortObjectNameOriginal { get; internal set; }

        /// <summary>
        ///     Gets the sort mode original.
        /// </summary>
        /// <value>
        ///     The sort mode original.
        /// </value>
        public string SortModeOriginal { get; internal set; }

        /// <summary>
        ///     Gets the name of the alias original.
        /// </summary>
        /// <value>
        ///     The name of the alias original.
        /// </value>
        public string AliasNameOriginal { get; internal set; }

        /// <summary>
        ///     Gets move search result field element to top command.
        /// </summary>
        /// <value>
        ///     The move search result field element to top command.
        /// </value>
        public ICommand MoveItemTopCommand => new DelegatedCommand(MoveItemTopCanExecute, MoveItemTopExecuted);

        /// <summary>
        ///     Gets move search result field element to up command.
        /// </summary>
        /// <value>
        ///     The move search result field element to up command.
        /// </value>
        public ICommand MoveItemUpCommand => new DelegatedCommand(MoveItemUpCanExecute, MoveItemUpExecuted);

        /// <summary>
        ///     Gets move search result field element to down command.
        /// </summary>
        /// <value>
        ///     The move search result field element to down command.
        /// </value>
        public ICommand MoveItemDownCommand => new DelegatedCommand(MoveItemDownCanExecute, MoveItemDownExecuted);

        /// <summary>
        ///     Gets move search result field element to bottom command.
        /// </summary>
        /// <value>
        ///     The move search result field element to bottom command.
        /// </value>
        public ICommand MoveItemBottomCommand => new DelegatedCommand(MoveItemBottomCanExecute, MoveItemBottomExecuted);

        #endregion

        #region Command methods

        /// <summary>
        ///     Calculates if MoveItemTop can be executed.
        /// </summary>
        /// <param name="par">The parameter.</param>
        /// <returns>
        ///     <c>true</c> if it can be executed, <c>false</c> if it can not be executed.
        /// </returns>
        private bool MoveItemTopCanExecute(object par)
        {
            // IndexOf is -1 when this element is not in the parent's list, so the command is
            // disabled then as well as at the top. ParentSearchResult must be set before the
            // command is queried.
            return ParentSearchResult.SearchResultFieldElements.IndexOf(this) > 0;
        }

        /// <summary>
        ///     Executed method for MoveItemTop.
        /// </summary>
        /// <param name="par">The parameter.</param>
        /// <returns>
        ///     The executed <see cref="Task" />.
        /// </returns>
        private Task<int> MoveItemTopExecuted(object par)
        {
            // Remove before Insert so the element appears only once; inserting at 0 works whatever
            // its old position was.
            ParentSearchResult.SearchResultFieldElements.Remove(this);
            ParentSearchResult.SearchResultFieldElements.Insert(0, this);
            // Selection is set both before and after refreshing the commands, so the moved element
            // ends up selected even if the refresh or the list change alters the selection in
            // between.
            ParentSearchResult.SelectedSearchResultFieldElement = this;
            ParentSearchResult.UpdateSearchResultCommands();
            ParentSearchResult.SelectedSearchResultFieldElement = this;
            return Task.FromResult(0);
        }

        /// <summary>
        ///     Calculates if MoveItemUp can be executed.
        /// </summary>
        /// <param name="par">The parameter.</param>
        /// <returns>
        ///     <c>true</c> if it can be executed, <c>false</c> if it can not be executed.
        /// </returns>
        private bool MoveItemUpCanExecute(object par)
        {
            return ParentSearchResult.SearchResultFieldElements.IndexOf(this) > 0;
        }

        /// <summary>
        ///     Executed method for MoveItemUp.
        /// </summary>
        /// <param name="par">The parameter.</param>
        /// <returns>
        ///     The executed <see cref="Task" />.
        /// </returns>
        private Task<int> MoveItemUpExecuted(object par)
        {
            var index = ParentSearchResult.SearchResultFieldElements.IndexOf(this);
            // Guard against an element no longer in the list; the can-execute check normally
            // prevents index 0 from getting here, where index - 1 would be -1 and Insert would
            // throw.
            if (index < 0)
            {
                return Task.FromResult(0);
            }

            ParentSearchResult.SearchResultFieldElements.Remove(this);
            // After Remove the items shift down by one, so index - 1 is the slot just above the
            // old position. Example: at index 3, removal and insert at 2 moves it up one.
            ParentSearchResult.SearchResultFieldElements.Insert(index - 1, this);
            ParentSearchResult.SelectedSearchResultFieldElement = this;
            ParentSearchResult.UpdateSearchResultCommands();
            ParentSearchResult.SelectedSearchResultFieldElement = this;
            return Task.FromResult(0);
        }

        /// <summary>
        ///     Calculates if MoveItemDown can be executed.
        /// </summary>
        /// <param name="par">The parameter.</param>
        /// <returns>
        ///     <c>true</c> if it can be executed, <c>false</c> if it can not be executed.
        /// </returns>
        private bool MoveItemDownCanExecute(object par)
        {
            // Also true when IndexOf is -1 in a non-empty list, so the command can be enabled for
            // a detached element; the executed method checks for that.
            return ParentSearchResult.SearchResultFieldElements.IndexOf(this) <
                   ParentSearchResult.SearchResultFieldElements.Count - 1;
        }

        /// <summary>
        ///     Executed method for MoveItemDown.
        /// </summary>
        /// <param name="par">The parameter.</param>
        /// <returns>
        ///     The executed <see cref="Task" />.
        /// </returns>
        private Task<int> MoveItemDownExecuted(object par)
        {
            var index = ParentSearchResult.SearchResultFieldElements.IndexOf(this);
            if (index < 0)
            {
                return Task.FromResult(0);
            }

            ParentSearchResult.SearchResultFieldElements.Remove(this);
            // After Remove the list is one shorter, so inserting at index + 1 puts the element one
            // place below its old position. Example: index 2 in five items becomes index 3. The
            // can-execute check keeps index + 1 within the shortened list's Count.
            ParentSearchResult.SearchResultFieldElements.Insert(index + 1, this);
            ParentSearchResult.SelectedSearchResultFieldElement = this;
            ParentSearchResult.UpdateSearchResultCommands();
            ParentSearchResult.SelectedSearchResultFieldElement = this;
            return Task.FromResult(0);
        }

        /// <summary>
        ///     Calculates if MoveItemBottom can be executed.
        /// </summary>
        /// <param name="par">The parameter.</param>
        /// <returns>
        ///     <c>true</c> if it can be executed, <c>false</c> if it can not be executed.
        /// </returns>
        private bool MoveItemBottomCanExecute(object par)
        {
            return ParentSearchResult.SearchResultFieldElements.IndexOf(this) <
                   ParentSearchResult.SearchResultFieldElements.Count - 1;
        }

        /// <summary>
        ///     Executed method for MoveItemBottom.
        /// </summary>
        /// <param name="par">The parameter.</param>
        /// <returns>
        ///     The executed <see cref="Task" />.
        /// </returns>
        private Task<int> MoveItemBottomExecuted(object par)
        {
            ParentSearchResult.SearchResultFieldElements.Remove(this);
            // Count is read after Remove, so this inserts at the end of the list.
            ParentSearchResult.SearchResultFieldElements.Insert(ParentSearchResult.SearchResultFieldElements.Count,
                this);
            ParentSearchResult.SelectedSearchResultFieldElement = this;
            ParentSearchResult.UpdateSearchResultCommands();
            ParentSearchResult.SelectedSearchResultFieldElement = this;
            return Task.FromResult(0);
        }

        #endregion

        /// <summary>
        ///     Gets the changes.
        /// </summary>
        /// <returns>
        ///     The changes string array <see cref="List{T}" />.
        /// </returns>
        public List<string> GetChanges()
        {
            // Returns readable change lines for this field and an empty list when nothing changed.
            // Three cases are handled: a new field that is shown, an existing field being hidden,
            // and an existing shown field with edits. A new field that is hidden produces nothing.
            var res = new List<string>();

            if (IsExisting == false && IsShowField)
            {
                // Create field
                res.Add(GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_FIELD_CREATE") ?? "");
                // Alias and sort lines for a new field are listed only when they have a value, so
                // empty settings add no lines.
                if (string.IsNullOrEmpty(AliasName) == false)
                {
                    res.Add(GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_FIELD_ALIAS") + ": " + AliasName);
                }

                if (string.IsNullOrEmpty(SortObjectName) == false)
                {
                    res.Add(GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_SORTING") + ": " + SortObjectName);
                }

                if (string.IsNullOrEmpty(SortMode) == false)
                {
                    res.Add(GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_SORTMODE") + ": " + SortMode);
                }
            }
            else if (IsExisting && IsShowField == false)
            {
                // DisableShow field
                if (IsShowFieldOriginal)
                {
                    // A removal is reported only if the field was originally shown; hiding a field
                    // that was already hidden is not a change.
                    res.Add(GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_REMOVE") ?? "");
                }
            }
            else if (IsExisting)
            {
                // Check for aliasname changes
                if (string.Equals(AliasName, AliasNameOriginal) == false)
                {
                    // With no original alias only the new value is shown; otherwise the line reads
                    // "old -> new".
                    if (string.IsNullOrEmpty(AliasNameOriginal))
                    {
                        res.Add(GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_FIELD_ALIAS") + ": " + AliasName);
                    }
                    else
                    {
                        res.Add(GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_FIELD_ALIAS") + ": " + AliasNameOriginal + " -> " + AliasName);
                    }
                }

                // Check for sort object name changes
                if (string.Equals(SortObjectName, SortObjectNameOriginal) == false)
                {
                    // The old value can be null or empty here, in which case the line begins with
                    // " -> ".
                    res.Add(GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_SORTING") + ": " + SortObjectNameOriginal + " -> " + SortObjectName);
                }

                // Check for sort mode changes
                if (string.Equals(SortMode, SortModeOriginal) == false)
                {
                    res.Add(GlobalisationHelper.LocaliseString("SELECT_IDENTIFY_LAYER_WIZARD_SELECT_LAYER_SEARCHRESULT_SORTMODE") + ": " + SortModeOriginal + " -> " + SortMode);
                }
            }

            return res;
        }

        /// <summary>
        ///     Updates the search result commands.
        /// </summary>
        internal void UpdateSearchResultCommand()
        {
            // The command properties create a new DelegatedCommand on every read, so raising these
            // notifications makes bindings pick up new instances and re-evaluate their can-execute
            // state after a move.
            NotifyOfPropertyChange(() => MoveItemTopCommand);
            NotifyOfPropertyChange(() => MoveItemUpCommand);
            NotifyOfPropertyChange(() => MoveItemDownCommand);
            NotifyOfPropertyChange(() => MoveItemBottomCommand);
        }
    }
}
