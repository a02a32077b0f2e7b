/*
 * Turns a list of diff fragments into two aligned line lists on m_diffIO: left for the old text,
 * right for the new. ParseDiffs gathers consecutive DELETE and INSERT fragments into one run and
 * flushes it at the next EQUAL. On a flush, inserted text goes to the right list and deleted text
 * to the left, the shorter list is padded with null lines, and the equal text is added to both.
 * Flags carried between steps record whether the last added text ended without a line break, so
 * the next fragment joins that line instead of starting a new one. Merge blocks are then built
 * from the finished lists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Logging;
using SelsaRen.Common.MergeDiff.Algorithm;


namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
    public class StringDifferenceReader : AbstractDifferenceReader
    {
        public StringDifferenceReader(IDifferenceInputOutput diffIO) : base(diffIO)
        {
        }

        /// <summary>
        /// Per-side counters of real lines; null lines never take a raw index, and nothing in this
        /// class resets them.
        /// </summary>
        private int m_leftRawIndex;
        private int m_rightRawIndex;

        protected override void ParseDiffs(List<Diff> differences)
        {
            var appendToPrevLine = false;
            var appendedToLeftList = false;
            var appendedToRightList = false;
            var delete = 0;
            var insert = 0;
            var richText_insert = string.Empty;
            var richText_delete = string.Empty;

            if (differences.Count != 0)
            {
                // An empty EQUAL sentinel is appended to the caller's list so that a trailing run
                // of deletes or inserts is still flushed by the default branch; its empty text
                // skips HandleBoth.
                differences.Add(new Diff(Operation.EQUAL, string.Empty));

                for (var i = 0; i < differences.Count; i++)
                {
                    Logger.Info("Parsing difference : {0} at pointer : {1}.", differences[i], i);
                    // The split lines are used only by the EQUAL branch; DELETE and INSERT just
                    // accumulate raw text and counts.
                    var splittedLines = GetSplittedLines(ClearGarbageChars(differences[i].text));

                    switch (differences[i].operation)
                    {
                        case Operation.DELETE:
                            delete++;
                            richText_delete += differences[i].text;
                            break;
                        case Operation.INSERT:
                            insert++;
                            richText_insert += differences[i].text;
                            break;
                        default:
                            var diffType = GetDiffType(delete, insert);
                            if (insert != 0)
                            {
                                // The ref flag tells the first split fragment whether to join the
                                // last line of its list, and it receives whether the following
                                // text should continue that line.
                                SplitAndAddToDiffList(appendToPrevLine, ref appendedToRightList, richText_insert,
                                    diffType);
                            }
                            if (delete != 0)
                            {
                                SplitAndAddToDiffList(appendToPrevLine, ref appendedToLeftList, richText_delete,
                                    diffType, true);
                            }

                            appendToPrevLine = appendedToLeftList || appendedToRightList;

                            // Positive when the right list is longer. Example: right 5 lines and
                            // left 3 gives 2, so the left list is padded with two null lines, or
                            // with one when appendedToRightList is true.
                            var diffValue = m_diffIO.RightLineList.Count - m_diffIO.LeftLineList.Count;
                            if (diffValue < 0)
                                HandleNullLines(m_diffIO.LeftLineList, m_diffIO.RightLineList, diffValue, diffType, appendedToLeftList, false);
                            else if (diffValue > 0)
                                HandleNullLines(m_diffIO.RightLineList, m_diffIO.LeftLineList, diffValue, diffType, appendedToRightList, true);
                            if (differences[i].text != string.Empty)
                            {
                                appendToPrevLine = HandleBoth(appendedToRightList, appendedToLeftList, differences[i], splittedLines);
                            }
                            insert = 0;
                            delete = 0;
                            richText_delete = string.Empty;
                            richText_insert = string.Empty;
                            // After a flush both flags are true, so the first fragment of the next
                            // insert or delete run joins the current last real line of its list.
                            appendedToRightList = true;
                            appendedToLeftList = true;
                            break;
                    }
                }

            }

            // Runs even when differences is empty, using whatever lists m_diffIO holds.
            CreateMergeBlocks(m_diffIO);
        }

        private void AddEqualToPreviousLine(List<ILineWrapper> list, string splittedLine)
        {
            if (splittedLine.Length == 0)
            {
                return;
            }

            var j = 0;

            if (list.Count == 0)
            {
                list.Add(new LineWrapper { Text = "", Differences = new List<IDifference>(), Index = 0, RawIndex = 0 });
            }

            while (list[list.Count - 1 - j].IsNullLine)
                j++;
            list[list.Count - 1 - j].Text = list[list.Count - 1 - j].Text + splittedLine;
            list[list.Count - 1 - j].AddValidDifference(GetNullDifference());

            if (j > 0)
            {
                var temp = list[list.Count - 1 - j];
                list[list.Count - 1 - j] = list[list.Count - 1];
                list[list.Count - 1] = temp;

                list[list.Count - 1].Index += j;
                list[list.Count - 1 - j].Index -= j;
            }
        }

        private void AddToBothLists(bool appendRight, bool appendLeft, Diff diff, string[] splittedLines)
        {
            HandleLeft(appendLeft, string.Empty, splittedLines, DifferenceType.EQUAL, true);
            HandleRight(appendRight, string.Empty, splittedLines, DifferenceType.EQUAL);
        }

        /// <summary>
        /// Adds each fragment from startingIndex to both lists with consecutive raw indexes. The
        /// left and right wrappers share one Differences list object, so a difference added through
        /// either side shows on both.
        /// </summary>
        private void AddToDiffList(string[] splittedLines, int startingIndex)
        {
            for (var i = startingIndex; i < splittedLines.Length; i++)
            {
                var diffsList = new List<IDifference> { GetNullDifference() };
                m_diffIO.LeftLineList.Add(new LineWrapper
                {
                    Text = splittedLines[i],
                    Differences = diffsList,
                    Index = m_diffIO.LeftLineList.Count,
                    RawIndex = m_leftRawIndex++
                });
                m_diffIO.RightLineList.Add(new LineWrapper
                {
                    Text = splittedLines[i],
                    Differences = diffsList,
                    Index = m_diffIO.RightLineList.Count,
                    RawIndex = m_rightRawIndex++
                });
            }
        }

        /// <summary>
        /// With appendToPrevLine, the first fragment is joined onto the last real line (skipping
        /// null lines) and the loop starts at 1, so an empty first fragment is dropped. Example:
        /// last line "Hel" with fragments ["lo", "x"] gives "Hello" plus a difference, and a new
        /// line "x" whose Index is the list count. Joining needs at least one real line in
        /// mainList.
        /// </summary>
        private void AddToLists(bool appendToPrevLine, IList<ILineWrapper> mainList, string[] splittedLinesInsert, DifferenceType diffType, bool isLeft = false)
        {
            var i = appendToPrevLine ? 1 : 0;

            if (appendToPrevLine && splittedLinesInsert[0].Length != 0)
            {
                int j = 0;
                while (mainList[mainList.Count - 1 - j].IsNullLine)
                    j++;

                mainList[mainList.Count - 1 - j].Text += splittedLinesInsert[0];
                IDifference difference = GetDifference(mainList[mainList.Count - 1 - j].Text, splittedLinesInsert[0],
                    diffType);
                mainList[mainList.Count - 1 - j].AddValidDifference(difference);
            }
            for (var j = i; j < splittedLinesInsert.Length; j++)
            {
                var line = new LineWrapper
                {
                    Text = splittedLinesInsert[j],
                    Differences = new List<IDifference>(),
                    Index = mainList.Count,
                    RawIndex = (isLeft ? m_leftRawIndex++ : m_rightRawIndex++)
                };
                line.AddValidDifference(GetDifference(line.Text, splittedLinesInsert[j], diffType));
                mainList.Add(line);
            }
        }

        /// <summary>
        /// Completes a trailing lone "\r" to "\r\n" and strips only leading "\n" characters:
        /// "\nabc\r" becomes "abc\r\n", while "\r\nabc" keeps its leading "\r".
        /// </summary>
        private string ClearGarbageChars(string text_insert)
        {
            if (text_insert.EndsWith("\r"))
            {
                text_insert += "\n";
            }

            return text_insert.TrimStart('\n');
        }
        /// <summary>
        /// Adds the equal fragments to both lists, then reports whether the text after it should
        /// continue the last line.
        /// </summary>
        private bool HandleBoth(bool appendRight, bool appendLeft, Diff diff, string[] splittedLines)
        {
            AddToBothLists(appendRight, appendLeft, diff, splittedLines);
            return ShouldAppendToPrevLine(appendRight, diff.text);
        }

        private bool HandleLeft(bool appendToPrevLine, string text, string[] splittedLinesDelete, DifferenceType diffType, bool isLeft = false)
        {
            AddToLists(appendToPrevLine, m_diffIO.LeftLineList, splittedLinesDelete, diffType, isLeft);
            return ShouldAppendToPrevLine(appendToPrevLine, text);
        }

        /// <summary>
        /// Pads toList, the shorter list, by |diffValue| null lines. When both lists end on lines
        /// with equal text, the nulls go before toList's last line so those two lines share a row,
        /// and that line's Index grows by |diffValue|. A non-empty difference is also moved from
        /// fromList's last line to the line |diffValue| above it. Otherwise nulls are appended, one
        /// fewer when appendToPrevLine is set. Example: counts 5 and 3 insert nulls at positions 2
        /// and 3.
        /// </summary>
        private void HandleNullLines(IList<ILineWrapper> fromList, IList<ILineWrapper> toList, int diffValue,
            DifferenceType diffType, bool appendToPrevLine, bool isLeft)
        {
            var cnt = toList.Count;
            if (cnt != 0 && toList[cnt - 1].Text.Equals(fromList[fromList.Count - 1].Text))
            {
                var difference = GetDifference(fromList[fromList.Count - 1].Text, toList[cnt - 1].Text, diffType);
                if (difference != null && difference.Length != 0)
                {
                    fromList[fromList.Count - 1 - Math.Abs(diffValue)].AddValidDifference(difference);
                    fromList[fromList.Count - 1].Differences.RemoveAll(x =>
                        x.StartPosition == difference.StartPosition && x.Length == difference.Length);
                }

                for (var i = 0; i < Math.Abs(diffValue); i++)
                {
                    toList.Insert(cnt - 1 + i, new NullLineWrapper() { Index = cnt - 1 + i });
                }

                toList[toList.Count - 1].Index += Math.Abs(diffValue);
            }
            else
            {
                var nullCount = appendToPrevLine ? Math.Abs(diffValue) - 1 : Math.Abs(diffValue);
                for (var i = 0; i < nullCount; i++)
                    toList.Add(new NullLineWrapper { Index = toList.Count });
            }
        }

        private bool HandleRight(bool appendToPrevLine, string text, string[] splittedLinesInsert,
            DifferenceType diffType, bool isLeft = false)
        {
            AddToLists(appendToPrevLine, m_diffIO.RightLineList, splittedLinesInsert, diffType, isLeft);
            return ShouldAppendToPrevLine(appendToPrevLine, text);
        }

        /// <summary>
        /// Depends only on text: true unless it ends with Environment.NewLine, so "abc" continues
        /// the line and "abc\r\n" does not; callers passing string.Empty always get true.
        /// </summary>
        private bool ShouldAppendToPrevLine(bool appendToPrevLine, string text)
        {
            return !text.EndsWith(Environment.NewLine);
        }

        /// <summary>
        /// Splits the cleaned text and routes it to the left list (using left raw indexes) or to
        /// the right; toAppend is read as the join flag and then overwritten with the continue-line
        /// result for the next fragment.
        /// </summary>
        private string[] SplitAndAddToDiffList(bool appendToPrevLine, ref bool toAppend,
                                string text, DifferenceType diffType, bool isLeft = false)
        {
            var splittedLines = GetSplittedLines(ClearGarbageChars(text));
            toAppend = isLeft ? HandleLeft(toAppend, text, splittedLines, diffType, true) : HandleRight(toAppend, text, splittedLines, diffType);
            return splittedLines;
        }
    }
}
