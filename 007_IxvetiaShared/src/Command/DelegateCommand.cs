/*
 * Wraps a parameterless action and an optional bool predicate as an ICommand. The object parameter
 * passed by a command source is ignored by both Execute and CanExecute, and a missing predicate
 * means the command is always enabled. RaiseCanExecuteChanged lets the owner tell bound controls
 * to query CanExecute again.
 */
using System;
using System.Windows.Input;
using Caliburn.Micro;

namespace Ixvetia.Shared.Command
{
    public class DelegateCommand : ICommand
    {
        public event EventHandler CanExecuteChanged;

        private Action executeAction;
        private Func<bool> canExecutePredicate;

        public DelegateCommand (Action execute) : this (execute, null) {}

        public DelegateCommand (Action execute, Func<bool> canExecute)
        {
            // Only the action is required; a null predicate is accepted and treated as always
            // executable in CanExecute.
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            executeAction = execute;
            canExecutePredicate = canExecute;
        }

        public void RaiseCanExecuteChanged()
        {
            // Handlers are invoked on the UI thread. The call is queued, so the caller does not
            // wait for them.
            Caliburn.Micro.Execute.BeginOnUIThread(() =>{
                if (CanExecuteChanged != null)
                {
                    CanExecuteChanged(this, EventArgs.Empty);
                }
            });
        }

        public void Execute(object parameter)
        {
            executeAction();
        }

        public bool CanExecute(object parameter)
        {
            return canExecutePredicate != null ? canExecutePredicate() : true;
        }
    }
}
