/*
 * Result of a branch merge: status flags, warnings and conflicts.
 */
using System.Collections.Generic;

namespace SelsaRen.Common.SourceControl.Interfaces.NewImplementation
{
    public class MergeBranchResult
    {
        /// <summary>
        /// Starts as an empty list, unlike Warnings, which stays null until assigned.
        /// </summary>
        public List<ConflictItem> ConflictedFiles { get; set; } = new List<ConflictItem>();
        public bool IsUpToDate { get; set; }
        public bool Status { get; set; }
        public List<string> Warnings { get; set; }
    }
}
