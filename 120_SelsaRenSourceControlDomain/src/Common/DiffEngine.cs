using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.ScriptMetadata;
using SelsaRen.Diff.Engine;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Helper;

namespace SelsaRen.SourceControl.Domain.Common
{
    /// <summary>
    /// The comparison options a synchronization runs with.
    /// </summary>
    public class Filter
    {
        public Filter(SelsaRen.Diff.Engine.Options.Options options)
        {
            Options = options;
        }

        public SelsaRen.Diff.Engine.Options.Options Options { get; }
    }

    /// <summary>
    /// Builds the script that brings the database to the state of the given script files, through the comparison engine.
    /// </summary>
    public static class DiffEngine
    {
        /// <summary>
        /// A scripter over the given script files; errors holds the files' load errors (empty when none).
        /// </summary>
        public static IScripting CreateScripter(List<string> scriptPaths, out string errors, string alternativeScriptFolderPath = null)
        {
            IScripting scripting = PartialScripting.GetScripter(scriptPaths.AsReadOnly(), out errors, alternativeScriptFolderPath);
            errors = errors ?? string.Empty;
            return scripting;
        }

        public static SyncResult GenerateSyncScript(IScripting databaseScripting, List<string> files, Filter filter, IScripting repositoryScripting)
        {
            var keys = files.Select(file =>
            {
                IO.GetObjectFromPath(file, out var type, out var schema, out var name);
                return SqlHelper.BuildCollectionKey(type, schema, name);
            }).ToList();

            var script = CoreProject.GenerateSyncScript(databaseScripting, repositoryScripting, keys.AsReadOnly(), filter.Options,
                out SummaryCollection summaries, out _);

            var result = new SyncResult { SynchronizationScript = script ?? string.Empty };
            if (summaries != null)
            {
                foreach (Summary summary in summaries)
                {
                    result.Summaries.Add(summary);
                }
            }

            return result;
        }
    }
}
