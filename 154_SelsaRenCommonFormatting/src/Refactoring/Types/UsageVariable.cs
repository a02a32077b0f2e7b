/*
 * A variable found where it is used, which callers flag as a data source or as modified.
 * CreateVariable returns null for names starting with "@@", compared ordinally.
 */
using System;

namespace SelsaRen.Common.Formatting.Refactoring.Types
{
    internal class UsageVariable : Variable
    {

        public UsageVariable(string name)
            : base(name)
        {
        }

        internal virtual bool IsDataSourceVariable { get; set; }

        internal bool IsModified { get; set; }

        internal static UsageVariable CreateVariable(string name)
        {
            //Ignore system variables
            if (name.StartsWith("@@", StringComparison.Ordinal))
            {
                return null;
            }
            else
            {
                return new UsageVariable(name);
            }
        }
    }
}
