/*
 * Static registry of application commands. AllCommands is built on first access by reflecting over
 * the public static DelegateCommand properties, currently Redo and Undo, keyed by property name.
 * The nested generator exposes that table and resolves ids without regard to case or spaces. Redo
 * and Undo are created lazily and bound to the main CommandsManager's methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.Common.MergeDiff.Commands
{
    public static class MergeDiffCommands
    {
        #region CommandsGenerator
        
        private class CommandsGenerator : CommandsGeneratorBase
        {
            #region Overrides of CommandsGeneratorBase

            public override Dictionary<string, DelegateCommand> AllCommands
            {
                get { return MergeDiffCommands.AllCommands; }
            }

            public override DelegateCommand FromId(string id)
            {
                // Spaces are removed and case is ignored, so "re do" and "REDO" both find "Redo".
                // No match returns null, and a null id throws.
                int index = AllCommands.Keys.ToList().FindIndex((p) => { return p.Equals(id.Replace(" ", ""), StringComparison.InvariantCultureIgnoreCase); });

                return index != -1 ? AllCommands.ElementAt(index).Value : null;
            }

            #endregion
        }
        #endregion

        private static Dictionary<string, DelegateCommand> m_allCommands;

        public static Dictionary<string, DelegateCommand> AllCommands
        {
            get
            {
                if (m_allCommands == null)
                {
                    m_allCommands = new Dictionary<string, DelegateCommand>();

                    // Reading each property value triggers its lazy creation. GetValue ignores the
                    // target object for static properties.
                    foreach (var property in typeof(MergeDiffCommands).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Static).Where( p => p.PropertyType == typeof(DelegateCommand)).ToList())
                    {
                        m_allCommands.Add(property.Name, property.GetValue(new object(), null) as DelegateCommand);
                    }
                }
                return m_allCommands;
            }
        }

        #region strictly commands

        private static DelegateCommand m_undoCommand = new DelegateCommand();

        private static DelegateCommand m_redo;
        public static DelegateCommand Redo
        {
            get
            {
                // Created once on first access and reused. The delegates bind to the MainManager
                // instance current at that moment.
                return m_redo ?? (m_redo = new DelegateCommand(CommandsManager.MainManager.Redo, CommandsManager.MainManager.CanRedo));
            }
        }

        private static DelegateCommand m_undo;
        public static DelegateCommand Undo
        {
            get
            {
                return m_undo ?? (m_undo = new DelegateCommand(CommandsManager.MainManager.Undo, CommandsManager.MainManager.CanUndo));
            }
        }

        #endregion
    }
}
