using System;

namespace SelsaRen.Common.MergeDiff.Commands
{
    /// <summary>
    /// Command that can be undone and redone through a commands manager
    /// </summary>
    public class UndoableDelegateCommand : DelegateCommand
    {
        /// <summary>
        /// The commands manager
        /// </summary>
        private CommandsManager m_commandsManager;

        /// <summary>
        /// Parameters received during command execution
        /// </summary>
        protected object m_parameter;

        /// <summary>
        /// Method that holds undo commands
        /// </summary>
        protected DelegateCommand m_undoCommand;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public UndoableDelegateCommand() : this(CommandsManager.MainManager)
        {
        }

        public UndoableDelegateCommand(CommandsManager commandsManager)
        {
            CommandsManager = commandsManager;
            // Binds the virtual execute and canExecute so derived classes can override them.
            m_executeMethod = new Action<object>(execute);
            m_canExecuteMethod = new Func<object, bool>(canExecute);

            m_undoCommand = new DelegateCommand(new Action(undo), new Func<bool>(canUndo));
            UndoEnabled = true;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UndoableDelegateCommand"/> class.
        /// </summary>
        /// <param name="commandsManager">The commands manager</param>
        /// <param name="executeMethod">The method to call when the command is being executed.</param>
        /// <param name="undoMethod">The method to call when the command is being undone.</param>
        public UndoableDelegateCommand(CommandsManager commandsManager, Action executeMethod, Action undoMethod)
            : this(commandsManager, executeMethod, null, undoMethod, null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="UndoableDelegateCommand"/> class.
        /// </summary>
        /// <param name="commandsManager">The commands manager</param>
        /// <param name="executeMethod">The method to call when the command is being executed.</param>
        /// <param name="undoMethod">The method to call when the command is being undone.</param>
        public UndoableDelegateCommand(CommandsManager commandsManager, Action<object> executeMethod, Action undoMethod)
            : this(commandsManager, executeMethod, null, undoMethod, null)
        { }

        /// <summary>
        /// Initializes a new instance of the <see cref="UndoableDelegateCommand"/> class.
        /// </summary>
        /// <param name="commandsManager">The commands manager</param>
        /// <param name="executeMethod">The method to call when the command is being executed.</param>
        /// <param name="canExecute">The method to call to determine whether the command can be executed.</param>
        /// <param name="undoMethod">The method to call when the command is being undone.</param>
        /// <param name="canUndo">The method to call to determine whether the command can be undone.</param>
        public UndoableDelegateCommand(CommandsManager commandsManager, Action executeMethod, Func<bool> canExecute, Action undoMethod, Func<bool> canUndo)
            : base(executeMethod, canExecute)
        {
            UndoEnabled = true;
            m_undoCommand = new DelegateCommand(undoMethod, canUndo);
            CommandsManager = commandsManager;
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UndoableDelegateCommand"/> class.
        /// </summary>
        /// <param name="commandsManager">The commands manager</param>
        /// <param name="executeMethod">The method to call when the command is being executed.</param>
        /// <param name="canExecute">The method to call to determine whether the command can be executed.</param>
        /// <param name="undoMethod">The method to call when the command is being undone.</param>
        /// <param name="canUndo">The method to call to determine whether the command can be undone.</param>
        public UndoableDelegateCommand(CommandsManager commandsManager, Action<object> executeMethod, Func<object, bool> canExecute, Action undoMethod, Func<bool> canUndo)
            : base(executeMethod, canExecute)
        {
            UndoEnabled = true;
            m_undoCommand = new DelegateCommand(undoMethod, canUndo);
            CommandsManager = commandsManager;
        }

        /// <summary>
        /// Gets or sets the commands manager.
        /// </summary>
        /// <value>The commands manager.</value>
        public CommandsManager CommandsManager
        {
            get { return m_commandsManager; }
            set
            {
                // Swapping the manager moves the Executing subscription, so a command is only ever
                // registered with one manager.
                if (m_commandsManager != null)
                {
                    m_commandsManager.UnregisterCommandForUndo(this);
                }

                m_commandsManager = value;

                if (m_commandsManager != null)
                {
                    m_commandsManager.RegisterCommandForUndo(this);
                }
            }
        }

        /// <summary>
        /// Indicates that the command is being redone
        /// </summary>
        public bool IsRedoing { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether undo operation is enabled.
        /// </summary>
        /// <value>
        /// 	<see langword="true"/> if undo operation is enabled; otherwise, <see langword="false"/>.
        /// </value>
        [System.ComponentModel.DefaultValue(true)]
        public bool UndoEnabled { get; set; }

        /// <summary>
        /// <see cref="DelegateCommand"/>
        /// </summary>
        public override void Execute(object parameter, bool autoStarted)
        {
            // During redo the stored parameter from the first run is used, so the redone action
            // repeats with the same input.
            if (!this.IsRedoing) { this.m_parameter = parameter; }
            base.Execute(this.m_parameter, autoStarted);
        }

        /// <summary>
        /// <see cref="DelegateCommand"/>
        /// </summary>
        public void Undo()
        {
            if (this.m_undoCommand != null)
            {
                this.m_undoCommand.Execute();
            }
        }

        protected virtual bool canExecute(object parameter)
        {
            return true;
        }

        protected virtual bool canUndo()
        {
            return true;
        }

        protected virtual void execute(object parameter)
        {
        }

        protected virtual void undo()
        {

        }

    }
}
