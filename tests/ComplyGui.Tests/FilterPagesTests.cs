using System.Collections.Generic;
using System.Linq;
using SelsaRen.Comply.Gui.Filter.BeforeAfter;
using SelsaRen.Comply.Shared;
using Xunit;

namespace ComplyGui.Tests
{
    public class FilterPagesTests
    {
        [Fact]
        public void ADatabaseAddedOnTheBeforeAfterPageIsSavedWithTheTablesPickedAndTheirOperations()
        {
            // As BeforeAfterControl makes a database added on its page (no tables yet), and DatabaseControl's add-table dialog adds the picked tables.
            var database = new DatabaseControlViewModel("Shop", null, null);
            database.Tables.AddRange(new[] { new TableWrapper("Orders", "dbo", new List<ColumnWrapper> { new ColumnWrapper("Id"), new ColumnWrapper("Total") }, false) });
            database.Update = true;

            var saved = database.ToBeforeAfterDatabase();

            Assert.Equal("Shop", saved.Name);
            var table = saved.Tables.Single();
            Assert.Equal("dbo", table.Schema);
            Assert.Equal("Orders", table.Name);
            Assert.Equal(new[] { "Id", "Total" }, table.ColumnDefinitions.Select(c => c.Column));
            Assert.All(table.ColumnDefinitions, c => Assert.Equal(new[] { OperationType.Update }, c.Operations));

            // The page's Cancel before any save: the database keeps no table it did not have when saved.
            database.SaveState();
            database.Tables.AddRange(new[] { new TableWrapper("Lines", "dbo", new List<ColumnWrapper> { new ColumnWrapper("Qty") }, false) });
            database.RollbackState();
            Assert.Equal(new[] { "Orders" }, database.Tables.Select(t => t.Name));
        }
    }
}
