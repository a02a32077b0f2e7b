/*
 * Builds the aligned left and right line lists by scanning each fragment's text with a regex that
 * yields an optional line break followed by a run of non-break characters. A pending left line and
 * a pending right line collect text: DELETE text goes to the left one marked DELETED, INSERT text
 * to the right one marked ADDED, and EQUAL text to both. A line break commits the matching pending
 * line or lines and starts new ones. Before EQUAL text is added, the shorter list is padded with
 * null lines so that equal content lands on the same row.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using SelsaRen.Common.MergeDiff.Algorithm;


namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    public class StringDifferenceReaderNew : AbstractDifferenceReader
    {
        /// <summary>
        /// Group 1 is an optional "\n" or "\r\n", and group 2 is the text up to the next break.
        /// "ab\ncd" matches "ab" and then "\ncd"; because both parts are optional, an empty match
        /// also occurs at the end, which the Length check skips.
        /// </summary>
        private static readonly Regex m_DiffRegEx =
        new Regex(@"(\r?\n)?([^\n\r]*)?", RegexOptions.Compiled | RegexOptions.IgnoreCase);

        public StringDifferenceReaderNew(IDifferenceInputOutput diffIO) : base(diffIO)
        {
        }

        protected override void ParseDiffs(List<Diff> differences)
        {
            int leftLineIndex = 0, rightLineIndex = 0;
            // Pending lines; each one's Index is overwritten with its list position when
            // committed, so null lines added by syncLines are counted.
            ILineWrapper leftLine = new LineWrapper(leftLineIndex++), rightLine = new LineWrapper(rightLineIndex++);

            foreach (Diff diff in differences)
            {
                var matchCollection = m_DiffRegEx.Matches(diff.text);
                foreach (Match match in matchCollection)
                {
                    // A line break commits the pending line for the fragment's side, or both lines
                    // for EQUAL, even when the line is empty, so blank lines are kept.
                    if (match.Groups[1].Success)
                    {
                        switch (diff.operation)
                        {
                            case Operation.INSERT:
                                rightLine.Index = m_diffIO.RightLineList.Count;
                                m_diffIO.RightLineList.Add(rightLine);
                                rightLine = new LineWrapper(rightLineIndex++);
                                break;
                            case Operation.DELETE:
                                leftLine.Index = m_diffIO.LeftLineList.Count;
                                m_diffIO.LeftLineList.Add(leftLine);
                                leftLine = new LineWrapper(leftLineIndex++);
                                break;
                            case Operation.EQUAL:
                                rightLine.Index = m_diffIO.RightLineList.Count;
                                leftLine.Index = m_diffIO.LeftLineList.Count;
                                m_diffIO.LeftLineList.Add(leftLine);
                                m_diffIO.RightLineList.Add(rightLine);
                                leftLine = new LineWrapper(leftLineIndex++);
                                rightLine = new LineWrapper(rightLineIndex++);
                                break;
                        }
                    }

                    if (match.Groups[2].Success && match.Groups[2].Length > 0)
                    {
                        switch (diff.operation)
                        {
                            case Operation.INSERT:
                                // The difference starts at the pending line's current length and
                                // spans the run, so "ab" appended to "x" is marked at position 1
                                // with length 2.
                                rightLine.AddValidDifference(new Difference(rightLine.Text.Length,
                                    match.Groups[2].Length,
                                    DifferenceType.ADDED));
                                rightLine.Text += match.Groups[2].Value;
                                break;
                            case Operation.DELETE:
                                leftLine.AddValidDifference(new Difference(leftLine.Text.Length,
                                    match.Groups[2].Length,
                                    DifferenceType.DELETED));
                                leftLine.Text += match.Groups[2].Value;
                                break;
                            case Operation.EQUAL:
                                // Padding happens before the equal text is appended, so rows left
                                // uneven by preceding deletes or inserts are levelled and both
                                // pending lines commit at the same index.
                                syncLines();
                                leftLine.Text += match.Groups[2].Value;
                                rightLine.Text += match.Groups[2].Value;
                                break;
                        }
                    }
                }
            }

            // Pending lines that hold text are committed at the end; an empty one, such as after a
            // final line break, is dropped.
            if (!string.IsNullOrEmpty(leftLine.Text))
            {
                leftLine.Index = m_diffIO.LeftLineList.Count;
                m_diffIO.LeftLineList.Add(leftLine);
            }

            if (!string.IsNullOrEmpty(rightLine.Text))
            {
                rightLine.Index = m_diffIO.RightLineList.Count;
                m_diffIO.RightLineList.Add(rightLine);
            }

            syncLines();

            // Runs even when differences is empty.
            CreateMergeBlocks(m_diffIO);
        }

        private void syncLines()
        {
            // Appends null lines to the shorter list until the counts match; left 5 and right 3
            // gives the right list two null lines with Index 3 and 4.
            if (m_diffIO.LeftLineList.Count != m_diffIO.RightLineList.Count)
            {
                if (m_diffIO.LeftLineList.Count > m_diffIO.RightLineList.Count)
                {
                    for (var i = m_diffIO.LeftLineList.Count - m_diffIO.RightLineList.Count; i > 0; i--)
                    {
                        m_diffIO.RightLineList.Add(new NullLineWrapper { Index = m_diffIO.RightLineList.Count });
                    }
                }
                else
                {
                    for (var i = m_diffIO.RightLineList.Count - m_diffIO.LeftLineList.Count; i > 0; i--)
                    {
                        m_diffIO.LeftLineList.Add(new NullLineWrapper { Index = m_diffIO.LeftLineList.Count });
                    }
                }
            }
        }

    }
}
