using SelsaRen.Common.Formatting.Autocomplete;
using SelsaRen.Common.Formatting.CRUD;
using Xunit;

namespace Formatting.Tests
{
    public class CrudGeneratorTests
    {
        private static CRUDData OrdersData()
        {
            return new CRUDData
            {
                SchemaName = "dbo",
                TableName = "Orders",
                InputParameter = "@Id int",
                UpdateInputParameters = "@Id int",
                InsertInputParameters = "@Amount money",
                ColumnList = "Id, Amount",
                ColumnListInsert = "Amount",
                InsertColumnList = "@Amount",
                UpdateColumnList = "Amount = @Amount",
                WhereClause = "(Id = @Id)",
                InsertWhereClause = "(Id = SCOPE_IDENTITY())"
            };
        }

        [Fact]
        public void SelectProcedure_FromTheDefaultTemplate()
        {
            var generator = new CrudGenerator(new AutocompleteOptions());

            string sql = generator.GenerateCrudProcedure(ProcedureType.Select, OrdersData());

            Assert.Contains("CREATE PROCEDURE", sql);
            Assert.Contains("crud_OrdersSelect", sql);
            Assert.Contains("@Id int", sql);
            Assert.Contains("FROM", sql);
            Assert.Contains("Orders", sql);
            Assert.Contains("(Id = @Id)", sql);
            Assert.DoesNotContain("%", sql);
        }

        [Fact]
        public void ProcedureName_IsPrefixTableAndPostfix_WithAndWithoutBrackets()
        {
            var generator = new CrudGenerator(new AutocompleteOptions { IncludeUpdateProcedureSquareBrackets = true });

            Assert.Equal("CREATE PROCEDURE dbo.crud_OrdersDelete", generator.GenerateCrudProcedure(ProcedureType.Delete, OrdersData()).Split('\n')[0].TrimEnd());
            Assert.Equal("CREATE PROCEDURE [dbo].[crud_OrdersUpdate]", generator.GenerateCrudProcedure(ProcedureType.Update, OrdersData()).Split('\n')[0].TrimEnd());
        }

        [Fact]
        public void InsertProcedure_ReturnsTheInsertedRowWhenAsked()
        {
            var options = new AutocompleteOptions { InsertReturnResult = true };
            var generator = new CrudGenerator(options);

            string sql = generator.GenerateCrudProcedure(ProcedureType.Insert, OrdersData());

            Assert.Contains("INSERT INTO", sql);
            Assert.Contains("@Amount money", sql);
            Assert.Contains("IF @@ROWCOUNT > 0", sql);
            Assert.Contains("SCOPE_IDENTITY()", sql);
            Assert.DoesNotContain("%", sql);

            options.InsertReturnResult = false;
            Assert.DoesNotContain("@@ROWCOUNT", new CrudGenerator(options).GenerateCrudProcedure(ProcedureType.Insert, OrdersData()));
        }

        [Fact]
        public void DeleteProcedure_BracketsEveryKeyColumnOfACompositeKey()
        {
            var data = OrdersData();
            data.WhereClause = "(OrderId = @OrderId) AND (LineId = @LineId)";
            var generator = new CrudGenerator(new AutocompleteOptions { IncludeDeleteProcedureSquareBrackets = true });

            string sql = generator.GenerateCrudProcedure(ProcedureType.Delete, data);

            Assert.Contains("([OrderId] = @OrderId) AND ([LineId] = @LineId)", sql);
        }
    }
}
