/*
 * Wraps an execute delegate and an optional can-execute predicate as a command. Execute runs the
 * action only when CanExecute passes, and raises Executing just before the action runs. A
 * predicate that throws counts as "cannot execute". The parameterless overloads forward a null
 * parameter. Subclasses can change behaviour by overriding Execute(object, bool), Equals and
 * CreateNewInstanceIfNecessary, or by setting the protected delegate fields.
 */
using System;
using System.Windows.Forms;

namespace SelsaRen.Common.MergeDiff.Commands
{
    public class DelegateCommand
    {
        #region Ctor
        /// <summary>
        /// Both delegates stay null, so Execute does nothing unless a subclass sets the protected
        /// fields.
        /// </summary>
        public DelegateCommand()
       {
           
       }
        public DelegateCommand(Action executeMethod): this((x)=>executeMethod(), null ){}
        public DelegateCommand(Action<object> executeMethod) : this(executeMethod, null) { }

        /// <summary>
        /// The wrapping lambda is never null, even when canExecuteMethod is. It would throw when
        /// called, CanExecute would catch that and return false, and the command could never run.
        /// The check below resets the predicate to null so that a missing predicate means "always
        /// executable".
        /// </summary>
        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod) : this((x) => executeMethod(), (x) => canExecuteMethod())
        {
            if(canExecuteMethod == null)
            {
                m_canExecuteMethod = null;
            }
        }

        public DelegateCommand(Action<object> executeMethod, Func<object, bool> canExecuteMethod)
        {
            m_executeMethod = executeMethod;
            m_canExecuteMethod = canExecuteMethod;
        }

        #endregion

        #region Public methods

        /// <summary>
        /// With no predicate this returns true. If the predicate throws, it returns false.
        /// </summary>
        public bool CanExecute(object parameter)
        {
            if (m_canExecuteMethod != null)
            {
                try
                {
                    m_canExecuteHasRun = m_canExecuteMethod(parameter);
                    return m_canExecuteHasRun.Value;
                }
                catch (Exception)
                {
                    return false;
                }
            }

            return true;
        }
        public void Execute(object parameter)
        {
            Execute(parameter, false);
        }

        public bool CanExecute()
        {
            return CanExecute(null);
        }

        public virtual DelegateCommand CreateNewInstanceIfNecessary()
        {
            return this;
        }

        public virtual bool Equals(DelegateCommand command)
        {
            return base.Equals(command);
        }

        public void Execute()
        {
            Execute(null);
        }

        /// <summary>
        /// If the action throws, the finally block still clears the cached CanExecute result. A
        /// null action means nothing runs and no event is raised.
        /// </summary>
        public virtual void Execute(object parameter, bool autoStarted)
        {
            try
            {
                if (CanExecute(parameter) && m_executeMethod != null)
                {
                    Executing?.Invoke(this, new DelegateCommandEventArgs(autoStarted));
                    m_executeMethod(parameter);
                }
            }
            finally
            {
                m_canExecuteHasRun = null;
            }
        }

        public event EventHandler<DelegateCommandEventArgs> Executing;
        #endregion

        #region Private fields

        protected Func<object, bool> m_canExecuteMethod = null;

        protected Action<object> m_executeMethod = null;

        /// <summary>
        /// Holds the last CanExecute result until Execute finishes.
        /// </summary>
        private bool? m_canExecuteHasRun;

        #endregion
    }


    public class DelegateCommandEventArgs : EventArgs
    {
        public DelegateCommandEventArgs(bool autoStarted)
        {
            AutoStarted = autoStarted;
        }

        public DelegateCommandEventArgs() : this(false)
        {
        }

        public bool AutoStarted { get; set; }
        public bool Canceled { get; set; }
    }
}
