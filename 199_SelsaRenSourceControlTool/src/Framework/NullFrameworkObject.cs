/*
 * Stands in as a framework object that runs a constant query and extracts no script, logging a
 * warning whenever extraction is requested.
 */
using SelsaRen.SourceControl.SC;
using System.Collections.Generic;

namespace SelsaRen.SourceControlTool.Framework
{
    class NullFrameworkObject : FrameworkObjectBase
    {   
        public NullFrameworkObject(IFrameworkStorageInfo info, ISqlDataContext context)
            : base(info, context)
        {
        }

        public override string CommandText
        {
            get
            {
                // A constant query that yields one row and reads no tables.
                return "SELECT 1";
            }
        }

        protected override bool ObjectCreated
        {
            get;
            set;
        }

        protected override Dictionary<string, string> ExtractObjectScript()
        {
            LogHelper.LogWarning("Not implemented frameworkObject");
            // Returns an empty dictionary, not null, so the result has no entries to process.
            return new Dictionary<string, string>();

        }
    }
}
