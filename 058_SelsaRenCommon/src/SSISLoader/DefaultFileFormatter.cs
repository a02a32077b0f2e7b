using System;

namespace SelsaRen.Common.SsisLoader
{
    //<summary>
    // Formatter that formats errors/exceptions for writing to a file.
    //</summary>
    public class DefaultFileFormatter : MessageFormatter
    {
        /// <summary>
        /// Adds a trailing newline so each formatted error sits on its own line in the file.
        /// </summary>
        public override string Format(SsisPackageComparisonEngineException e)
        {
            return $"{base.Format(e)}{Environment.NewLine}";
        }
    }
}
