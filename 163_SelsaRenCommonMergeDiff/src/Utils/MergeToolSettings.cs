namespace SelsaRen.Common.MergeDiff.Utils
{
    /// <summary>
    /// Paths of the external merge/diff tools, set by the host and read by MergeToolHelper.
    /// </summary>
    public static class MergeToolSettings
    {
        public static string KDiffPath { get; set; }

        public static string BeyCompPath { get; set; }

        public static string ExamDiffPath { get; set; }
    }
}
