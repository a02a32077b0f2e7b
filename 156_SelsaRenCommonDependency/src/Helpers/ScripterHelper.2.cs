/*
 * Prepares a scripter for drop scripting, setting its format options for multi-line parser owner
 * comments, skipping assembly files and enabling UseDecry.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Dependency.Helpers
{
    /// <summary>
    /// Help logic for setting some scripting options
    /// </summary>
    internal class ScripterHelper
    {
        /// <summary>
        /// Initialize options
        /// </summary>
        /// <param name="scripter">Scripter</param>
        public static void Initialize(IScripting scripter)
        {
            // A null scripter is ignored, and the settings overwrite the values already held by
            // the options object.
            if (scripter != null)
            {
                scripter.FormatProvider.Options.ScriptType = ObjectScriptType.Drop;
                scripter.FormatProvider.Options.AddOwnerCommentForParser = true;
                scripter.FormatProvider.Options.UseMultilineOwnerCommentForParser = true;
                scripter.FormatProvider.Options.ScriptAssemblyFiles = false;
                scripter.UseDecry = true;
            }
        }
    }
}
