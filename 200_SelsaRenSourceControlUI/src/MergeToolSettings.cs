namespace SelsaRen.SourceControlUI
{
    /// <summary>
    /// Holds paths for merge/diff tools
    /// </summary>
    public class MergeToolSettings
    {
        /// <summary>
        /// KDiff merge tool path
        /// </summary>
        public static string KDiffPath { get; set; }

        /// <summary>
        /// BeyondCompare merge tool path
        /// </summary>
        public static string BeyCompPath { get; set; }

        /// <summary>
        /// ExamDiff merge/diff tool path
        /// </summary>
        public static string ExamDiffPath { get; set; }
    }
}
