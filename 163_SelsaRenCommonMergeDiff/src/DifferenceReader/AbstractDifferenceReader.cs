using System;
using System.Collections.Generic;

using SelsaRen.Common.MergeDiff.Algorithm;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;


namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    /// <summary>
    /// Compares the two texts of a difference input/output and hands the differences to ParseDiffs, which
    /// fills the left and right line lists; then raises WorkCompletedEventHandler with the result.
    /// </summary>
    public abstract class AbstractDifferenceReader : IDifferenceReader
    {
        #region Fields

        protected IDifferenceInputOutput m_diffIO;

        #endregion

        #region Constructors

        protected AbstractDifferenceReader(IDifferenceInputOutput diffIO)
        {
            m_diffIO = diffIO;
            Dmp = new DiffMatchPatch();
        }

        #endregion

        #region Properties

        public IDifferenceInputOutput DiffIO
        {
            get { return m_diffIO; }
            set { m_diffIO = value; }
        }

        public DiffMatchPatch Dmp { get; set; }

        public ISpaceHandler SpaceHandler { get; set; }

        #endregion

        #region Events

        public event EventHandler ReportBatchProgressEventHandler;
        public event EventHandler WorkCompletedEventHandler;

        #endregion

        #region Methods

        public void Match(bool useLineHighlighting = false)
        {
            var differences = Dmp.DiffMain(m_diffIO.Text1, m_diffIO.Text2, useLineHighlighting);
            Dmp.DiffCleanup(differences, Configuration.Configuration.INSTANCE.ComparisonCleanupMode);
            m_diffIO.Differences = differences;
            SpaceHandler?.ClearDifferencesForSpaces();

            ParseDiffs(m_diffIO.Differences);
            SpaceHandler?.ReconstructSpaces();

            WorkCompletedEventHandler?.Invoke(this, new DifferentEventArgs { DiffsLeft = m_diffIO.LeftLineList, DiffsRight = m_diffIO.RightLineList, MergedBlocks = m_diffIO.MergedBlocks });
        }

        public void Dispose()
        {
            SpaceHandler?.Dispose();
            SpaceHandler = null;
            Dmp = null;
        }

        protected abstract void ParseDiffs(List<Diff> differences);

        /// <summary>
        /// Groups the rows where the two sides differ into merge blocks, one block for each run of such rows.
        /// </summary>
        public static void CreateMergeBlocks(IDifferenceInputOutput diffIO)
        {
            MergeBlock block = null;
            var count = Math.Min(diffIO.LeftLineList.Count, diffIO.RightLineList.Count);
            for (var i = 0; i < count; i++)
            {
                var left = diffIO.LeftLineList[i];
                var right = diffIO.RightLineList[i];
                var changed = left.IsNullLine || right.IsNullLine || left.Differences.Count > 0 || right.Differences.Count > 0
                              || left.Text != right.Text;
                if (!changed)
                {
                    block = null;
                    continue;
                }

                if (block == null)
                {
                    block = new MergeBlock { Lines = new List<IMergedLineWrapper>(), PanelSide = PanelSides.Right };
                    diffIO.MergedBlocks.Add(block);
                }
                block.Lines.Add(new MergedLineWrapper(left, right)
                {
                    Diff = left.IsNullLine ? DifferenceType.ADDED : right.IsNullLine ? DifferenceType.DELETED : DifferenceType.MODIFIED
                });
            }
        }

        protected static DifferenceType GetDiffType(int delete, int insert)
        {
            if (delete != 0 && insert != 0)
                return DifferenceType.MODIFIED;
            if (insert != 0)
                return DifferenceType.ADDED;
            if (delete != 0)
                return DifferenceType.DELETED;
            return DifferenceType.EQUAL;
        }

        /// <summary>
        /// The difference for a fragment that stands at the end of the line text.
        /// </summary>
        protected static IDifference GetDifference(string lineText, string fragment, DifferenceType diffType)
        {
            if (lineText == null || fragment == null || fragment.Length > lineText.Length)
                return null;
            return new Difference(lineText.Length - fragment.Length, fragment.Length, diffType);
        }

        protected static IDifference GetNullDifference()
        {
            return new NullDifference();
        }

        protected static string[] GetSplittedLines(string text)
        {
            return text.Split(new[] { Environment.NewLine }, StringSplitOptions.None);
        }

        #endregion
    }
}
