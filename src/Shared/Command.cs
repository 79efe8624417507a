/*
 * Adapts strongly typed delegates to the object-based Command base by wrapping them in lambdas
 * that cast the parameter to T.
 */
using System;
using SolraFen.Utilities;
using Xamarin.Essentials;

namespace SolraFen.Shared
{
    public sealed  class Command<T> : Command
    {
        /// <summary>
        /// A parameter that is not a T, or null when T is a value type, makes the cast throw when
        /// the command runs, not at construction.
        /// </summary>
        public Command(Action<T> execute)
            : base(o =>
            {
                execute((T)o);
            })
        {
            // The base lambda only captures execute, so this check is what rejects a null delegate
            // at construction instead of at first use.
            if (execute == null)
                throw new ArgumentNullException("execute");
        }

        public Command(Action<T> execute, Func<T, bool> canExecute)
            : base(o =>
            {
                execute((T)o);
            }, o =>
            {
                return canExecute((T)o);
            })
        {
            if (execute == null)
                throw new ArgumentNullException("execute");

            if (canExecute == null)
                throw new ArgumentNullException("canExecute");
        }
    }
}
