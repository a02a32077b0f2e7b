using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Gui.Filter.BeforeAfter;
using Xunit;

namespace ComplyGui.Tests
{
    public class BeforeAfterSelectionTests
    {
        [Fact]
        public void ColumnChoicesSumUpToTheTableAndDatabaseAndATickThereReachesEveryColumn()
        {
            var orders = new TableWrapper("Orders", "dbo", new List<ColumnWrapper> { new ColumnWrapper("Id", insert: true), new ColumnWrapper("Total") }, false);
            var lines = new TableWrapper("Lines", "dbo", new List<ColumnWrapper> { new ColumnWrapper("Qty") }, false);
            var database = new DatabaseControlViewModel("Shop", null, new List<TableWrapper> { orders, lines });

            Assert.Null(orders.Insert);
            Assert.False(lines.Insert);
            Assert.Null(database.Insert);

            lines.Columns.Single().Insert = true;
            Assert.True(lines.Insert);
            Assert.Null(database.Insert);

            database.Insert = true;
            Assert.True(orders.Columns.All(c => c.Insert));
            Assert.True(orders.Insert);
            Assert.True(database.Insert);
            Assert.False(database.Delete);
        }

        [Fact]
        public void ACancelAfterACancelledEditStillRestoresTheSavedColumnChoices()
        {
            var orders = new TableWrapper("Orders", "dbo", new List<ColumnWrapper> { new ColumnWrapper("Id", insert: true) }, false);

            orders.RollbackState();
            orders.Columns.Single().Insert = false;
            orders.RollbackState();

            Assert.True(orders.Columns.Single().Insert);
        }
    }
}
