using System;
using System.IO;
using SelsaRen.Common.Scripting;
using Xunit;

namespace Scripting.Tests
{
    /// <summary>
    /// A snapshot holds a full-text index's key index by its id only; the loaded table scripts the index with it, and the
    /// key index with its columns.
    /// </summary>
    public class SnapshotFulltextIndexTests
    {
        [Fact]
        public void ALoadedTablesFulltextIndexIsScriptedWithItsKeyIndex()
        {
            var scripting = new SelsaRen.Common.Scripting.Scripting();
            var formater = scripting.FormatProvider;
            var table = new Sql2005Table { Formater = formater, Name = "Articles", SchemaName = "dbo", Id = 41 };
            table.AddColumn(new Sql2005Column { Formater = formater, Name = "Body", ColumnId = 1, NativeTypeName = "nvarchar" });
            var keyIndex = new Sql2005Index { Formater = formater, Name = "UX_Articles", Id = 2, Parent = table, IsUnique = true };
            keyIndex.AddColumn(new Sql2005IndexColumn { Formater = formater, ColumnId = 1, Name = "Body", KeyNo = 1 });
            table.AddIndex(keyIndex);
            // made as the catalog loader makes it (its constructor is the library's own)
            var fulltext = (Sql2005FulltextIndex)Activator.CreateInstance(typeof(Sql2005FulltextIndex), true);
            fulltext.Formater = formater;
            fulltext.Parent = table;
            fulltext.UniqueIndex = keyIndex;
            fulltext.FulltextCatalogName = "ArticlesCatalog";
            table.FulltextIndex = fulltext;
            scripting.Tables.Add(table.Id, table);
            var stream = new MemoryStream();
            scripting.CreateSnapshot2(stream);

            var loaded = new SelsaRen.Common.Scripting.Scripting();
            stream.Position = 0;
            loaded.LoadSnapshot(stream);

            string script = TableScriptingTests.Script(loaded.GetTopObjectById(41));
            Assert.Contains("@ftcat=N'ArticlesCatalog', @keyname=N'UX_Articles'", script);
            // an index's columns are written and read back with it
            Assert.Contains("UNIQUE", script.Substring(script.IndexOf("[UX_Articles]") - 40));
            Assert.Contains("([Body]", script.Substring(script.IndexOf("[UX_Articles]")));
        }
    }
}
