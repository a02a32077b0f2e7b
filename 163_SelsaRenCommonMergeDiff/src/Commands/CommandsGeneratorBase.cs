/*
 * Abstract source of commands, giving a name-keyed command table and a lookup of one command by
 * id.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.MergeDiff.Commands
{
    public abstract class CommandsGeneratorBase
    {
        #region Abstract members

        public abstract Dictionary<string, DelegateCommand> AllCommands { get; }

        public abstract DelegateCommand FromId(string id);

        #endregion
    }
}
