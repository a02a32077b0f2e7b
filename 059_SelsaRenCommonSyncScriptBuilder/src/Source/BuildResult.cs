/*
 * Pairs one generated SQL text with the ParseResult it came from. Name is read through that parse
 * result, and ToString returns the SQL text itself. The constructor checks both inputs for null,
 * so Result and SqlContent are never null afterwards.
 */
using SelsaRen.Common.SyncScriptBuilder.Properties;
using SelsaRen.Common.SyncScriptBuilder.Sql.ObjectName;

namespace SelsaRen.Common.SyncScriptBuilder.Source
{
    using System;

    public class BuildResult
    {
        internal ParseResult Result { get; private set; }

        public IObjectName Name
        {
            get { return Result.Name; }
        }

        public string SqlContent { get; private set; }

        internal BuildResult(ParseResult parseResult, string content)
        {
            if (parseResult == null)
                throw new ArgumentNullException("parseResult", Resources.Parse_result_can_not_be_null);

            if (content == null)
                throw new ArgumentNullException("content", Resources.Content_can_not_be_null);

            Result = parseResult;
            SqlContent = content;
        }

        public override string ToString()
        {
            return SqlContent;
        }
    }
}
