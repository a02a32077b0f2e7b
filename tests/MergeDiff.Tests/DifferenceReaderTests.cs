using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.MergeDiff.DifferenceReader;
using Xunit;

namespace MergeDiff.Tests
{
    public class DifferenceReaderTests
    {
        private static readonly string NL = Environment.NewLine;

        private static string Lines(params string[] lines)
        {
            return string.Join(NL, lines);
        }

        // The viewer's compare: text input/output, trimming handler, new string reader, Match.
        private static DifferentEventArgs Compare(string left, string right, IDifferenceInputOutput io, bool ignoreSpaces = false)
        {
            var reader = new StringDifferenceReaderNew(io);
            if (ignoreSpaces)
            {
                bool trimmed;
                reader.SpaceHandler = new TrimAndRemoveSpacesHandler(io, out trimmed);
            }
            else
            {
                reader.SpaceHandler = new TrimHandler(io);
            }
            DifferentEventArgs result = null;
            reader.WorkCompletedEventHandler += (s, e) => result = (DifferentEventArgs)e;
            reader.Match(false);
            return result;
        }

        [Fact]
        public void CompareStrings_LinesUpAddedRemovedAndChangedLines()
        {
            var left = Lines("select a", "from t", "where x = 1", "order by a");
            var right = Lines("select a", "from t", "where x = 2", "group by a", "order by a");
            var io = new DifferenceInputOutput(left, right, true);

            var result = Compare(left, right, io);

            Assert.NotNull(result);
            Assert.Equal(result.DiffsLeft.Count, result.DiffsRight.Count);
            var rows = Enumerable.Zip(result.DiffsLeft, result.DiffsRight, (l, r) => new { l, r }).ToList();

            // equal lines carry no differences
            Assert.Equal("select a", rows[0].l.Text);
            Assert.Empty(rows[0].l.Differences);
            Assert.Empty(rows[0].r.Differences);

            // the changed line: the 1 is deleted on the left, the 2 added on the right
            var changed = rows.Single(x => x.l.Text == "where x = 1");
            Assert.Equal("where x = 2", changed.r.Text);
            Assert.Contains(changed.l.Differences, d => d.DiffType == DifferenceType.DELETED && d.StartPosition == 10 && d.Length == 1);
            Assert.Contains(changed.r.Differences, d => d.DiffType == DifferenceType.ADDED && d.StartPosition == 10 && d.Length == 1);

            // the added line stands against a filler line on the left
            var added = rows.Single(x => x.r.Text == "group by a");
            Assert.True(added.l.IsNullLine);
            Assert.Contains(added.r.Differences, d => d.DiffType == DifferenceType.ADDED);

            Assert.Equal("order by a", rows.Last().l.Text);
            Assert.Equal("order by a", rows.Last().r.Text);

            // one merge block for the run of changed rows
            Assert.Single(result.MergedBlocks);
        }

        [Fact]
        public void CompareStrings_RemovedLineStandsAgainstFiller()
        {
            var left = Lines("a", "b", "c");
            var right = Lines("a", "c");
            var io = new DifferenceInputOutput(left, right, true);

            var result = Compare(left, right, io);

            var rows = Enumerable.Zip(result.DiffsLeft, result.DiffsRight, (l, r) => new { l, r }).ToList();
            var removed = rows.Single(x => x.l.Text == "b");
            Assert.True(removed.r.IsNullLine);
            Assert.Contains(removed.l.Differences, d => d.DiffType == DifferenceType.DELETED);
            Assert.Equal(3, rows.Count);
        }

        [Fact]
        public void IgnoreEmptySpaces_SpacingOnlyChangeGivesNoDifference()
        {
            var left = Lines("select  a,b", "from t");
            var right = Lines("select a, b", "from t");
            var io = new DifferenceInputOutput(left, right, true);

            var result = Compare(left, right, io, true);

            Assert.All(result.DiffsLeft, l => Assert.Empty(l.Differences));
            Assert.All(result.DiffsRight, r => Assert.Empty(r.Differences));
        }

        [Fact]
        public void Patch_AppliesTheDifferencesToTheLeftText()
        {
            var left = Lines("alpha", "beta", "gamma");
            var right = Lines("alpha", "BETA", "gamma", "delta");
            var io = new DifferenceInputOutput(left, right, true);
            var reader = new StringDifferenceReaderNew(io);
            var patch = new PatchText(reader);
            string patched = null;
            patch.WorkCompletedEventHandler += (s, e) => patched = ((PatchEventArgs)e).PatchedString;

            patch.Patch();

            Assert.Equal(right, patched.TrimEnd('\r', '\n'));
        }

        [Fact]
        public void DiffVisitor_FindsTheNextAndPreviousChangedSection()
        {
            var left = Lines("1", "2", "3", "4", "5", "6", "7");
            var right = Lines("1", "two", "3", "4", "5", "six", "7");
            var io = new DifferenceInputOutput(left, right, true);
            var result = Compare(left, right, io);

            var visitor = new DiffVisitor(result.DiffsLeft.ToList());

            var next = visitor.GetNextDiffBlock(0);
            Assert.Equal(1, next.StartLine);
            Assert.Equal(1, next.EndLine);
            Assert.Equal(5, visitor.GetNextDiffBlock(next.EndLine).StartLine);
            Assert.Equal(1, visitor.GetPrevDiffBlock(5).StartLine);
            Assert.Null(visitor.GetNextDiffBlock(5));
        }

        [Fact]
        public void TrimHandler_RightLineKeepsItsIndentWhenTheLeftHasNone()
        {
            var left = Lines("begin", "x = 1", "end");
            var right = Lines("begin", "    x = 1", "end");
            var io = new DifferenceInputOutput(left, right, true);

            var result = Compare(left, right, io);

            Assert.Equal("x = 1", result.DiffsLeft[1].Text);
            Assert.Equal("    x = 1", result.DiffsRight[1].Text);
        }

        [Fact]
        public void DiffVisitor_ChangedLastLineIsASection()
        {
            var left = Lines("1", "2", "3");
            var right = Lines("1", "2", "three");
            var io = new DifferenceInputOutput(left, right, true);
            var result = Compare(left, right, io);

            var visitor = new DiffVisitor(result.DiffsLeft.ToList());

            Assert.Equal(2, visitor.GetNextDiffBlock(0).StartLine);
        }

        [Fact]
        public void OlderStringReader_MarksTheChangedLine()
        {
            var left = Lines("x = 1", "y = 2");
            var right = Lines("x = 1", "y = 3");
            var io = new DifferenceInputOutput(left, right, true);
            var reader = new StringDifferenceReader(io);
            DifferentEventArgs result = null;
            reader.WorkCompletedEventHandler += (s, e) => result = (DifferentEventArgs)e;

            reader.Match(false);

            Assert.Empty(result.DiffsLeft[0].Differences.Where(d => d.Length > 0 && d.DiffType != DifferenceType.EQUAL));
            Assert.Contains(result.DiffsLeft[1].Differences, d => d.DiffType == DifferenceType.MODIFIED);
            Assert.Contains(result.DiffsRight[1].Differences, d => d.DiffType == DifferenceType.MODIFIED);
        }
    }
}
