/*
 * Turns two optional delegates into an ICommand, so callers supply execute and can-execute logic
 * without subclassing; change notification comes from WPF's CommandManager.
 */
using System;
using System.Windows.Input;

namespace ToolControlOperations
{
    public class SimpleCommand : ICommand
    {
        public Predicate<object> CanExecuteDelegate { get; set; }
        public Action<object> ExecuteDelegate { get; set; }

        public virtual bool CanExecute(object parameter)
        {
            if (CanExecuteDelegate != null)
                return CanExecuteDelegate(parameter);
            return true;// if there is no can execute default to true
        }

        public event EventHandler CanExecuteChanged
        {
            // Handlers join the global RequerySuggested event, so CanExecute is re-queried
            // whenever WPF suggests it, not raised by this class.
            add { CommandManager.RequerySuggested += value; }
            remove { CommandManager.RequerySuggested -= value; }
        }

        /// <summary>
        /// Passes null as the parameter; does nothing without a delegate.
        /// </summary>
        public virtual void Execute()
        {
            ExecuteDelegate?.Invoke(null);
        }

        public virtual void Execute(object parameter)
        {
            ExecuteDelegate?.Invoke(parameter);
        }
    }
}
