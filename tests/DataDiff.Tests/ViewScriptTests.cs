using System.IO;
using System.Text;
using SelsaRen.Common.Scripting;
using SelsaRen.DataDiff.Common;
using SelsaRen.DataDiff.Engine.Data.CatalogObjects;
using Xunit;

namespace DataDiff.Tests
{
    /// <summary>
    /// The statements a compared view adds around its data changes.
    /// </summary>
    [Collection("DataScripts")]
    public class ViewScriptTests
    {
        private static SqlView NewView(IScriptFormatProvider formater)
        {
            SqlView view = new SqlView { Formater = formater, Name = "V", Owner = "dbo", Id = 201 };
            view.AddColumn(new Sql2005Column { Formater = formater, Name = "Id", ColumnId = 1, NativeTypeName = "int", NativeTypeId = 56, Length = 4 });
            view.AddColumn(new Sql2005Column { Formater = formater, Name = "Name", ColumnId = 2, NativeTypeName = "nvarchar", NativeTypeId = 231, Length = 100, IsNullable = true });
            SqlIndex key = new SqlIndex { Formater = formater, Parent = view, Name = "IX_V_Id", Id = 1, IsUnique = true, IsClustered = true };
            key.AddColumn(new SqlIndexColumn(1, "Id", 1, false, formater));
            view.AddIndex(key);
            SqlIndex byName = new SqlIndex { Formater = formater, Parent = view, Name = "IX_V_Name", Id = 2 };
            byName.AddColumn(new SqlIndexColumn(2, "Name", 1, false, formater));
            view.AddIndex(byName);
            return view;
        }

        [Fact]
        public void TheSummaryOfAViewsFooterWritesNoIndexStatement()
        {
            DataDiffProject project = new DataDiffProject();
            foreach (var side in new[] { project.Database1, project.Database2 })
            {
                Scripting catalog = new Scripting();
                SqlView view = NewView(catalog.FormatProvider);
                catalog.Views.Add(view.Key, view);
                side.Scripter = catalog;
            }
            project.Options.DataLoadingObjects.LoadDataViews = true;
            project.Options.DataSynchronization.DropPKsIndexesAndUniques = true;
            Assert.True(project.Data.FillCatalog());

            MemoryStream summary = new MemoryStream();
            using (StreamWriter writer = new StreamWriter(summary))
                ((CatalogDataView)project.Data.Views[0]).ScriptFooter(writer, true);

            Assert.DoesNotContain("CREATE", Encoding.UTF8.GetString(summary.ToArray()));
        }
    }
}
