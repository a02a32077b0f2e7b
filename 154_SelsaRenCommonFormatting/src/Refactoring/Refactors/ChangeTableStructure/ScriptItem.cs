/*
 * Pairs a script text with its Summary; the string overload wraps the text in a Summary built with
 * the default ScriptActionType and a null third argument.
 */
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;

namespace SelsaRen.Common.Formatting.Refactoring.Refactors.ChangeTableStructure
{
    internal class ScriptItem
    {
        private readonly string script;
        private readonly Summary summary;

        internal ScriptItem(string script, string summary)
        {
            this.script = script;
            this.summary = new Summary(summary, default(ScriptActionType), null);
        }

        internal ScriptItem(string script, Summary summary)
        {
            this.script = script;
            this.summary = summary;
        }

        internal string Script => script;

        internal Summary Summary => summary;
    }
}
