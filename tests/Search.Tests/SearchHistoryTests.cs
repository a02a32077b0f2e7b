using System.Drawing;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Search;
using SelsaRen.Search.Last_Used_DB;
using SelsaRen.Search.Options;
using SelsaRen.Search.Types;
using Xunit;

namespace Search.Tests
{
    public class SearchHistoryTests
    {
        [Fact]
        public void SearchHistoryAndLastDatabasesReadBackFromTheOptionsXml()
        {
            var options = new InternalOptions();
            var text = new HistoryTextSearch { SearchText = "Orders", ServerName = "srv", DataBaseName = "Sales", ExactMatch = true, DateFormat = "yyyy-mm-dd" };
            text.ObjectTypes.Add("Table");
            options.DatabaseTextSearchOptionsInternal.HistoryTextSearchList.Add(text);
            options.DatabaseTextSearchOptionsInternal.LastDBTextSearchList = new System.Collections.Generic.List<LastDBText> { new LastDBText { ServerName = "srv", DataBaseName = "Sales" } };
            var obj = new HistoryObjectSearch { SearchText = "usp_%", ObjectBodies = true, EscapeCharacter = "\\" };
            obj.ObjectTypes.Add("Procedure");
            options.DatabaseObjectSearchOptionsInternal.HistoryObjectSearchList.Add(obj);
            options.DatabaseObjectSearchOptionsInternal.CellCopyRows = "RANGE";

            string xml = ProfileHelper.Serialize(options);
            var read = ProfileHelper.Deserialize<InternalOptions>(xml);

            var readText = Assert.Single(read.DatabaseTextSearchOptionsInternal.HistoryTextSearchList);
            Assert.Equal("Orders", readText.SearchText);
            Assert.True(readText.ExactMatch);
            Assert.Equal(new object[] { "Table" }, readText.ObjectTypes.ToArray());
            Assert.Equal("Sales", Assert.Single(read.DatabaseTextSearchOptionsInternal.LastDBTextSearchList).DataBaseName);
            var readObj = Assert.Single(read.DatabaseObjectSearchOptionsInternal.HistoryObjectSearchList);
            Assert.Equal("usp_%", readObj.SearchText);
            Assert.True(readObj.ObjectBodies);
            Assert.Equal(new object[] { "Procedure" }, readObj.ObjectTypes.ToArray());
            Assert.Equal("RANGE", read.DatabaseObjectSearchOptionsInternal.CellCopyRows);
        }

        [Fact]
        public void CopyModeOtherThanAllCurrentOrRangeFallsBackToCurrent()
        {
            var options = new InternalOptions();
            options.DatabaseObjectSearchOptionsInternal.CellCopyRows = "range";
            Assert.Equal("CURRENT", options.DatabaseObjectSearchOptionsInternal.CellCopyRows);
        }

        [Fact]
        public void ObjectTypeFilterListsTypesSortedIgnoringCaseAndFindsThemByName()
        {
            var filter = new ObjectTypeFilterItemCollection();
            filter.Add(new ObjectTypeFilterItem("View", null));
            filter.Add(new ObjectTypeFilterItem("function", null));
            filter.Add(new ObjectTypeFilterItem("Table", null));
            filter["Table"].IsChecked = true;

            var sorted = filter.ToArray();

            Assert.Equal(new[] { "function", "Table", "View" }, System.Array.ConvertAll(sorted, i => i.ObjectType));
            Assert.True(sorted[1].IsChecked);
        }
    }
}
