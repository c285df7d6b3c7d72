using System;
using System.Diagnostics;
using System.Windows.Input;

namespace Agilent.ModularInstruments.Common.Sfp
{
    /// <summary>
    /// A command whose sole purpose is to relay its functionality to other
    /// objects by invoking delegates. The default return value for the
    /// CanExecute method is 'true'.
    /// </summary>
    public class RelayCommand : ICommand
    {
        #region Fields

        private readonly Action mExecute;
        private readonly Func<bool> mCanExecute;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new command that can always execute.
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        public RelayCommand(Action execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Creates a new command.
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        /// <param name="canExecute">The execution status logic.</param>
        public RelayCommand(Action execute, Func<bool> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            mExecute = execute;
            mCanExecute = canExecute;
        }

        #endregion

        #region ICommand Members

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            // No predicate means the command is always enabled.
            return mCanExecute == null || mCanExecute();
        }

        public event EventHandler CanExecuteChanged
        {
            add
            {
                // Without a predicate the enabled state never changes, so no handler is attached
                // to RequerySuggested.
                if (mCanExecute != null)
                {
                    CommandManager.RequerySuggested += value;
                }
            }
            remove
            {
                if (mCanExecute != null)
                {
                    CommandManager.RequerySuggested -= value;
                }
           

            }
        }

        public void Execute(object parameter)
        {
            mExecute();
        }

        #endregion
    }


    /// <summary>
    /// Same as RelayCommand, but the command parameter is passed on to the action; the predicate
    /// does not receive it.
    /// </summary>
    public class RelayCommandEx : ICommand
    {
        #region Fields

        private readonly Action<object> mExecute;
        private readonly Func<bool> mCanExecute;

        #endregion

        #region Constructors

        /// <summary>
        /// Creates a new command that can always execute.
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        public RelayCommandEx(Action<object> execute)
            : this(execute, null)
        {
        }

        /// <summary>
        /// Creates a new command.
        /// </summary>
        /// <param name="execute">The execution logic.</param>
        /// <param name="canExecute">The execution status logic.</param>
        public RelayCommandEx(Action<object> execute, Func<bool> canExecute)
        {
            if (execute == null)
            {
                throw new ArgumentNullException("execute");
            }
            mExecute = execute;
            mCanExecute = canExecute;
        }

        #endregion

        #region ICommand Members

        [DebuggerStepThrough]
        public bool CanExecute(object parameter)
        {
            return mCanExecute == null || mCanExecute();
        }

        public event EventHandler CanExecuteChanged
        {
            add
            {
                if (mCanExecute != null)
                {
                    CommandManager.RequerySuggested += value;
                }
            }
            remove
            {
                if (mCanExecute != null)
                {
                    CommandManager.RequerySuggested -= value;
                }


            }
        }

        public void Execute(object parameter)
        {
            mExecute(parameter);
        }

        #endregion
    }
}
