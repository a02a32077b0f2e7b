/*
 * Records undo and redo history for UndoableDelegateCommand objects by listening to their
 * Executing event. Each recorded run goes onto MainQueue (the undo stack), and undone items move
 * to SecondQueue (the redo stack). Undo and Redo index the last element, so callers check CanUndo
 * or CanRedo first.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.MergeDiff.Commands
{
    /// <summary>
    /// Used to manage Undo / Redo functionality
    /// </summary>
    public class CommandsManager
    {
        /// <summary>
        /// This field is static, so every manager shares it. It is nonzero while Undo runs, which
        /// stops command_Executing from recording an entry or clearing the redo stack for
        /// executions that an undo triggers.
        /// </summary>
        private static int undoState = 0;
        public static CommandsManager MainManager { get; } = new CommandsManager();

        #region CommandItem class

        public class CommandItem
        {
            public bool AutoExecuted { get; set; }
            public UndoableDelegateCommand Command { get; set; }
            public object Parameter { get; set; }

            public bool Equals(CommandItem command)
            {
                // Parameter is compared by reference, because both sides are typed object.
                return Command.Equals(command.Command)
                    && Parameter == command.Parameter
                    && AutoExecuted == command.AutoExecuted;
            }

            public void Execute()
            {
                Command.Execute(Parameter);
            }

            public void Undo()
            {
                Command.Undo();
            }
        }

        #endregion

        #region Properties

        public List<CommandItem> MainQueue { get; } = new List<CommandItem>();
        public List<CommandItem> SecondQueue { get; } = new List<CommandItem>();

        #endregion

        #region Fuctions

        public bool CanRedo()
        {
            return SecondQueue.Count > 0;
        }

        public bool CanUndo()
        {
            return MainQueue.Count > 0;
        }

        public void Redo()
        {
            CommandItem command = SecondQueue[SecondQueue.Count - 1];
            SecondQueue.RemoveAt(SecondQueue.Count - 1);
            MainQueue.Add(command);
            // The handler is detached so this re-execution is not recorded a second time.
            // IsRedoing makes the command reuse its stored parameter, because command_Executing
            // never fills the item's Parameter.
            command.Command.Executing -= this.command_Executing;
            command.Command.IsRedoing = true;
            command.Execute();
            command.Command.IsRedoing = false;
            command.Command.Executing += this.command_Executing;
        }

        public void RegisterCommandForUndo(UndoableDelegateCommand command)
        {
            command.Executing += this.command_Executing;
        }

        public void Undo()
        {
            undoState++;
            CommandItem command = MainQueue[MainQueue.Count - 1];
            // Auto-executed items are not redoable. After one is undone, the undo continues to the
            // next entry down, so it is always undone together with the entry beneath it.
            if (!command.AutoExecuted)
            {
                SecondQueue.Add(command);
            }
            MainQueue.RemoveAt(MainQueue.Count - 1);
            command.Undo();
            if (command.AutoExecuted && this.CanUndo())
            {
                this.Undo();
            }
            undoState--;
        }

        public void UnregisterCommandForUndo(UndoableDelegateCommand command)
        {
            command.Executing -= this.command_Executing;
        }

        #endregion

        #region Handling methods

        private void command_Executing(object sender, DelegateCommandEventArgs e)
        {
            if (!(sender is UndoableDelegateCommand))
            {
                throw new ArgumentException(
                    "An UndoableDelegateCommand object is expected", "sender");
            }

            UndoableDelegateCommand command = sender as UndoableDelegateCommand;
            // When the command on top of the undo stack runs again, no new entry is added, so
            // repeated runs of one instance form one undo step.
            if (this.MainQueue.Count > 0 && (object)this.MainQueue[this.MainQueue.Count - 1].Command == (object)command) { return; }
            // A command with undo disabled is still recorded when it is auto-started.
            if (!command.UndoEnabled && !e.AutoStarted) { return; }

            CommandItem item = new CommandItem()
            {
                Command = command,
                AutoExecuted = e.AutoStarted
            };

            // Running the command that tops the redo stack uses up that entry. Any other
            // user-started run outside an undo clears the whole redo history.
            if (SecondQueue.Count > 0 && SecondQueue[SecondQueue.Count - 1].Equals(item))
            {
                SecondQueue.RemoveAt(SecondQueue.Count - 1);
            }
            else if (!item.AutoExecuted && undoState == 0)
            {
                SecondQueue.Clear();
            }

            if (undoState == 0)
            {
                MainQueue.Add(item);
            }
        }

        #endregion
    }
}
