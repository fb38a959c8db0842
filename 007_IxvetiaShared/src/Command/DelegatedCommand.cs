/*
 * Wraps a required predicate and a Task<int>-returning delegate as an ICommand. ICommand.Execute
 * starts the delegate and returns without waiting for it. ExecuteAsyncSynchron lets a caller await
 * the same delegate and receive its integer result.
 */
using System;
using System.Windows.Input;
using System.Threading.Tasks;

namespace Ixvetia.Shared.Command
{
    public class DelegatedCommand : ICommand
    {
        public delegate Task<int> DelegateExecuteDelegator(Object parameter);
        public delegate bool DelegateCanExecute(Object parameter);

        public event EventHandler CanExecuteChanged;

        public DelegatedCommand(DelegateCanExecute canExecute, DelegateExecuteDelegator execute)
        {          
            // Both delegates are required, unlike DelegateCommand, where a null predicate means
            // always executable.
            if (canExecute == null)
                throw new ArgumentNullException("Action<object> canExecute");
            if (execute == null)
                throw new ArgumentNullException("Func<object, Task> execute");

            _canExecute = canExecute;
            _execute = execute;
        }

        public bool CanExecute(Object parameter)
        {
            return _canExecute(parameter);
        }

        public void Execute(Object parameter)
        {
            _execute(parameter);            
        }

        public async Task<int> ExecuteAsyncSynchron(Object parameter)
        {
            return await _execute(parameter);            
        }

        private DelegateCanExecute _canExecute;
        private DelegateExecuteDelegator _execute;
    }
}
