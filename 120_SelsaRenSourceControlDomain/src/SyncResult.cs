using System.Collections.Generic;
using SelsaRen.Diff.Engine.Comments;

namespace SelsaRen.SourceControl.Domain
{
    /// <summary>
    /// A synchronization script built from compared scripts, with the summary of what it changes.
    /// </summary>
    public class SyncResult
    {
        public string SynchronizationScript { get; set; } = string.Empty;

        public List<Summary> Summaries { get; set; } = new List<Summary>();

        public string[] Errors { get; set; } = new string[0];

        /// <summary>
        /// Whether the comparison found objects to change.
        /// </summary>
        public bool HasChanges => Summaries.Count > 0;
    }
}
