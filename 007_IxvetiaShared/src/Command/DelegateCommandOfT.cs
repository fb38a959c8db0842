/*
 * Typed variant of the delegate command: the object parameter from ICommand is cast to T and
 * passed to the action and the optional Predicate<T>. The public Execute(T) and CanExecute(T) let
 * code call the command without casting.
 */
using System;
using System.Windows.Input;

namespace Ixvetia.Shared.Command
{
    public class DelegateCommand<T> : ICommand
    {
        public event EventHandler CanExecuteChanged;

        private Action<T> executeAction;
        private Predicate<T> canExecutePredicate;

        public DelegateCommand (Action<T> execute) : this (execute, null) {}

        public DelegateCommand (Action<T> execute, Predicate<T> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }

            executeAction = execute;
            canExecutePredicate = canExecute;
        }

        /// <summary>
        /// Unlike the non-generic command, handlers run synchronously on the calling thread.
        /// </summary>
        public void RaiseCanExecuteChanged()
        {
            if (CanExecuteChanged != null)
            {
                CanExecuteChanged(this, EventArgs.Empty);
            }
        }

        void ICommand.Execute(object parameter)
        {
            // A parameter that is not a T makes this cast throw InvalidCastException; null passes
            // through when T is a reference type.
            Execute((T) parameter);
        }

        bool ICommand.CanExecute(object parameter)
        {
            // if T is of value type and the parameter is not
            // set yet, then return false if CanExecute delegate
            // exists, else return true
            if (parameter == null &&
                typeof(T).IsValueType)
            {
                return (canExecutePredicate == null);
            }

            return CanExecute((T) parameter);
        }

        public void Execute(T parameter)
        {
            executeAction(parameter);
        }

        public bool CanExecute(T parameter)
        {
            return canExecutePredicate != null ? canExecutePredicate(parameter) : true;
        }
    }
}
