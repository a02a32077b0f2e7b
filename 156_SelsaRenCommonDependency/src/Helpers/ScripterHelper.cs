/*
 * Sets a scripter's format options for parser-type output, with multiline owner comments and no
 * assembly files, and turns on UseDecry; a null scripter is left untouched.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Dependency.Helpers
{
    internal class ScripterHelper
    {
        public static void Initialize(IScripting scripter)
        {
            if (scripter != null)
            {
                scripter.FormatProvider.Options.ScriptType = ObjectScriptType.Parser;
                scripter.FormatProvider.Options.AddOwnerCommentForParser = true;
                scripter.FormatProvider.Options.UseMultilineOwnerCommentForParser = true;
                scripter.FormatProvider.Options.ScriptAssemblyFiles = false;
                scripter.UseDecry = true;
            }
        }
    }
}
