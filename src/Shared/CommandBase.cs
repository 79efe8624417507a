/*
 * Wraps an action and a predicate as an ICommand: CanExecute asks the predicate, and Execute runs
 * the action only when that same predicate returns true for the parameter given.
 */
using System;
using System.Windows.Input;

namespace SolraFen.Shared
{
    /// <summary>
    /// The untyped command that Command&lt;T&gt; builds on: runs its delegate when it may execute.
    /// </summary>
    public class Command : ICommand
    {
        readonly Action<object> execute;
        readonly Func<object, bool> canExecute;

        public event EventHandler CanExecuteChanged;

        /// <summary>
        /// Without a predicate every parameter, null included, is allowed to execute.
        /// </summary>
        public Command(Action<object> execute)
            : this(execute, o => true)
        {
        }

        public Command(Action<object> execute, Func<object, bool> canExecute)
        {
            this.execute = execute;
            this.canExecute = canExecute;
        }

        public bool CanExecute(object parameter) => canExecute(parameter);

        public void Execute(object parameter)
        {
            if (CanExecute(parameter))
            {
                execute(parameter);
            }
        }
    }
}
