namespace SelsaRen.Common.MergeDiff.UI.Classes
{
    /// <summary>
    /// In DiffLevels, 0x4 marks an unimportant and 0x8 an important difference, with bit 0x1 for
    /// the left and 0x2 for the right side. So UnimportantDiffLeft is 0x4 | 0x1 = 0x5 and
    /// ImportantDiffRight is 0x8 | 0x2 = 0xA. Added through ModifiedByUser each take one higher
    /// bit, 0x10 to 0x100, so none overlaps the side and importance bits. An uninitialised
    /// PanelSides, MergeTool or DifferenceReaderCleanupMode value holds 0, which is NotSet,
    /// Integrated and None. Cleanup modes without explicit values count on from Efficiency = 1,
    /// giving Semantic 2 and SemanticLossless 3.
    /// </summary>
    public static class Enums
    {
        /// <summary>
        /// Defines operations used in ApplyStyleToTextAuto method to prevent modification on Text that replicates number of modifications applied.
        /// </summary>
        public enum DifferenceReaderCleanupMode
        {
            /// <summary>
            /// Cleanup is turned off, the algorithm still can RANDOMLY insert garbage into words.
            /// </summary>
            None,

            /// <summary>
            /// Only EFFICIENCY changes interest us.
            /// </summary>
            Efficiency = 1,

            /// <summary>
            /// It tries to globally minimize Text2 by running two-phase algorithm (line level first, then based on complexity, char or word level to easily read changes).
            /// </summary>
            Semantic,

            /// <summary>
            /// Apply same algorithm as Semantic, but do additional inner optimization when optimizing out equalities or patches.
            /// (slowest, produces most readable changes - best for humans to read changes and performance of algorithm is slowest; default value if unspecified)
            /// </summary>
            SemanticLossless
        }

        /// <summary>
        /// Diff level - type
        /// </summary>
        public enum DiffLevels
        {
            /// <summary>
            /// Line is equal
            /// </summary>
            Equal = 0,

            /// <summary>
            /// Line have diff
            /// </summary>
            UnimportantDiff = 0x4,

            /// <summary>
            /// Line is different on left
            /// </summary>
            UnimportantDiffLeft = 0x5,

            /// <summary>
            /// Line is different on right
            /// </summary>
            UnimportantDiffRight = 0x6,

            /// <summary>
            /// Line have imprtant diff
            /// </summary>
            ImportantDiff = 0x8,

            /// <summary>
            /// Line have imprtant diff on left
            /// </summary>
            ImportantDiffLeft = 0x9,

            /// <summary>
            /// Line have imprtant diff on right
            /// </summary>
            ImportantDiffRight = 0xA,

            /// <summary>
            /// Line have added character
            /// </summary>
            Added = 0x10,

            /// <summary>
            /// Line have deleted character
            /// </summary>
            Deleted = 0x20,

            /// <summary>
            /// Line is modified
            /// </summary>
            Modified = 0x40,

            /// <summary>
            /// Line is merged
            /// </summary>
            Merged = 0x80,

            /// <summary>
            /// Line is modified by user
            /// </summary>
            ModifiedByUser = 0x100,

            /// <summary>
            /// The viewer's names for the same bits: no difference, the side a line shows on, the kind of change,
            /// and the lines it is coloured as: the unimportant difference bit marks source lines and the
            /// important difference bit, which every difference of the compare view carries, destination lines.
            /// An ignored difference, a changed block and large block changes take the next three bits.
            /// </summary>
            None = Equal,

            LeftPanel = 0x1,

            RightPanel = 0x2,

            SourceLines = UnimportantDiff,

            DestinationLines = ImportantDiff,

            Insert = Added,

            Delete = Deleted,

            Update = Modified,

            Ignore = 0x200,

            ChangedBlock = 0x400,

            LargeBlockChanges = 0x800
        }

        /// <summary>
        /// Merge tool
        /// </summary>
        public enum MergeTool
        {
            /// <summary>
            /// Integrated merge tool will be used
            /// </summary>
            Integrated = 0,


            /// <summary>
            /// BeyondCompare merge tool will be used
            /// </summary>
            BeyComp,

            /// <summary>
            /// ExamDiff merge tool will be used
            /// </summary>
            ExamDiff,

            /// <summary>
            /// KDiff merge tool will be used
            /// </summary>
            KDiff
        }

        /// <summary>Enum containing panels being diffed</summary>
        public enum PanelSides
        {
            /// <summary>Side isn't set</summary>
            NotSet = 0,

            /// <summary>Left panel</summary>
            Left = 1,

            /// <summary>Right panel</summary>
            Right = 2,

            /// <summary>Output panel</summary>
            Output = 3
        }
    }
}
