/*
 * Defines the contract for building a sync script from a comparison with a remote scripting
 * source. Callers read the resulting script, summaries and warnings through read-only properties
 * after generation.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using Summary = SelsaRen.Diff.Engine.Comments.Summary;
using Warning = SelsaRen.Diff.Engine.Comments.Warning;

namespace SelsaRen.SourceControl.DatabaseUpdater
{
    public interface IDiffOperations
    {
        string SyncScript { get; }
        Summary[] Summaries { get; }
        Warning[] Warnings { get; }

        /// <summary>
        /// The checked tuples are (object class, owner, name). The static tuples carry a table
        /// label in Item1. Options may be null.
        /// </summary>
        void GenerateCompleteSyncScript(IScripting remoteScripting, IList<Tuple<SqlObjClass, string, string>>
                                        checkedObjectsCollection, IList<Tuple<string, string, string>>
                                        staticCheckedObjectsCollection, MigrationScriptOptions options = null);
    }
}
