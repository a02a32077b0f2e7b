using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Reflection;
using SelsaRen.Complete.Forms;
using SelsaRen.Complete.SearchGrid;
using Xunit;

namespace Complete.Tests
{
    // Search results grid job: the form searches the results the IDE hands it and has the grid highlight the hits.
    public class SearchResultsGridTests
    {
        private const BindingFlags Private = BindingFlags.Instance | BindingFlags.NonPublic;

        // The search form over Results, its filter "bolt" and the scope given, reporting each highlight to the list.
        private static SearchGridForm SearchForm(List<Tuple<int, List<Point>>> highlighted, SearchTarget target, Func<int> activeTab)
        {
            var form = new SearchGridForm(
                (grid, cells) => highlighted.Add(Tuple.Create(grid, cells)),
                () => new IntPtr(1), Results, () => { }, () => null, () => Point.Empty, activeTab);
            ((System.Windows.Forms.Control)typeof(SearchGridForm).GetField("txtFilter", Private).GetValue(form)).Text = "bolt";
            ((System.Windows.Forms.ComboBox)typeof(SearchGridForm).GetField("cbSearchTarget", Private).GetValue(form)).SelectedIndex = (int)target;
            return form;
        }

        private static DataSet Results()
        {
            var results = new DataSet();
            var first = results.Tables.Add();
            first.Columns.Add("Name0");
            first.Columns.Add("Qty1", typeof(int));
            first.Rows.Add("nut", 3);
            first.Rows.Add("bolt", 12);
            var second = results.Tables.Add();
            second.Columns.Add("Part0");
            second.Rows.Add("Bolt M6");
            return results;
        }

        [Fact]
        public void HighlightAllMarksTheMatchingCellsOfEveryGrid()
        {
            var highlighted = new List<Tuple<int, List<Point>>>();
            using (var form = SearchForm(highlighted, SearchTarget.AllGrids, () => 0))
            {
                typeof(SearchGridForm).GetMethod("btnHighlightAll_Click", Private).Invoke(form, new object[] { null, EventArgs.Empty });
            }

            // grid columns count the row-number column first
            Assert.Equal(2, highlighted.Count);
            Assert.Equal(0, highlighted[0].Item1);
            Assert.Equal(new[] { new Point(1, 1) }, highlighted[0].Item2);
            Assert.Equal(1, highlighted[1].Item1);
            Assert.Equal(new[] { new Point(1, 0) }, highlighted[1].Item2);
        }

        [Fact]
        public void HighlightAllInTheFirstGridMarksOnlyItsCells()
        {
            var highlighted = new List<Tuple<int, List<Point>>>();
            using (var form = SearchForm(highlighted, SearchTarget.CurrentGrid, () => 0))
            {
                typeof(SearchGridForm).GetMethod("btnHighlightAll_Click", Private).Invoke(form, new object[] { null, EventArgs.Empty });
            }

            Assert.Single(highlighted);
            Assert.Equal(new[] { new Point(1, 1) }, highlighted[0].Item2);
        }

        [Fact]
        public void NextSearchesTheResultsTabNowActive()
        {
            var highlighted = new List<Tuple<int, List<Point>>>();
            var activeTab = 1;
            using (var form = SearchForm(highlighted, SearchTarget.CurrentGrid, () => activeTab))
            {
                var next = typeof(SearchGridForm).GetMethod("btnNext_Click", Private);

                next.Invoke(form, new object[] { null, EventArgs.Empty });
                activeTab = 0;
                next.Invoke(form, new object[] { null, EventArgs.Empty });
            }

            Assert.Equal(new[] { new Point(1, 0) }, highlighted[0].Item2);
            Assert.Equal(0, highlighted[1].Item1);
            Assert.Equal(new[] { new Point(1, 1) }, highlighted[1].Item2);
        }

        [Fact]
        public void NextAndPreviousStepCellByCellFromTheGridPosition()
        {
            var engine = new SearchEngine { Filter = "t", DataSource = Results() };
            Assert.True(engine.ValidateFilter());

            // Find starts after a grid position (the row-number column first) and gives table columns
            Assert.Equal(new Point(0, 0), engine.Find(0, 0, 0).CellPoint);
            Assert.Equal(new Point(0, 1), engine.Find(0, 0, 1).CellPoint);
            Assert.Null(engine.Find(0, 1, 1));

            engine.Direction = MatchDirection.Previous;
            Assert.Equal(new Point(0, 0), engine.Find(0, 1, 1).CellPoint);
            Assert.Null(engine.Find(0, 0, 1));
        }

        [Fact]
        public void MatchKindsAndInvalidFilters()
        {
            var results = Results();
            var wholeCell = new SearchEngine { Filter = "BOLT", MatchWholeCell = true, DataSource = results };
            Assert.Single(wholeCell.FindAll()[0]);
            Assert.Empty(wholeCell.FindAll()[1]);

            var caseSensitive = new SearchEngine { Filter = "Bolt", MatchCase = true, DataSource = results };
            Assert.Empty(caseSensitive.FindAll()[0]);
            Assert.Single(caseSensitive.FindAll()[1]);

            var wildCards = new SearchEngine { Filter = "b?lt*", MatchType = MatchingTypes.WildCards, DataSource = results.Tables[1] };
            Assert.True(wildCards.ValidateFilter());
            var hits = wildCards.FindAll();
            Assert.Single(hits);
            Assert.Equal(1, hits[0][0].GridIndex);

            var regex = new SearchEngine { Filter = "^[0-9]+$", MatchType = MatchingTypes.Regex, DataSource = results };
            Assert.True(regex.ValidateFilter());
            Assert.Equal(2, regex.FindAll()[0].Count);

            var badRegex = new SearchEngine { Filter = "(", MatchType = MatchingTypes.Regex };
            Assert.False(badRegex.ValidateFilter());
            Assert.False(string.IsNullOrEmpty(badRegex.FilterInvalidMessage));
            Assert.False(new SearchEngine { Filter = "" }.ValidateFilter());
        }
    }
}
