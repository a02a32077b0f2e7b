using System.Globalization;
using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.ObjectsBySection;

namespace SelsaRen.Common.Documenter.Generators
{
    /// <summary>
    /// The objects stored on one filegroup or partition scheme (on the pattern of
    /// SchemaRefsGenerator): a bookmarked heading under the group's link suffix, a table of the object kinds linking
    /// to their lists, and the lists of tables, views, full-text catalogs and queues. FileGroupRefs is set before
    /// each Generate call.
    /// </summary>
    internal class FileGroupRefsGenerator : ObjectsGenerator
    {
        public FileGroupRefsGenerator(IDatabaseContext<IDatabaseDatasource> context)
            : base(context)
        {
        }

        public FilegroupRefs FileGroupRefs { get; set; }

        internal override void Generate(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.Header);
            generator.StartBookmark(Context, FileGroupRefs.LinkSuffix);
            generator.WriteLine(Database.Name);
            generator.EndBookmark();

            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine(string.Format(CultureInfo.InvariantCulture, FileGroupRefs.IsPartitionScheme ? "Partition scheme: '{0}'" : "Filegroup: '{0}'",
                FileGroupRefs.SqlFileGroup?.Name ?? "PRIMARY"));
            generator.SetStyle(StyleTypes.TableCaption);
            generator.StartTable(new[] { new WidthDescription(180), null, new WidthDescription(10, true) }, new WidthDescription(95, true));
            generator.InsertCell();
            generator.InsertCell();
            generator.Write("Objects");
            generator.InsertCell();
            generator.Write("Total");
            generator.EndRow();
            generator.SetStyle(StyleTypes.Table);
            AddObjectsRow(generator, ImageType.Table, "Tables", "Tables", FileGroupRefs.Tables.Count);
            AddObjectsRow(generator, ImageType.View, "Views", "Views", FileGroupRefs.Views.Count);
            AddObjectsRow(generator, ImageType.FulltextCatalog, "Full text catalogs", "FullTextCatalogs", FileGroupRefs.FullTextCatalogs.Count);
            AddObjectsRow(generator, ImageType.Queue, "Queues", "Queues", FileGroupRefs.Queues.Count);
            generator.EndTable();

            if (generator.Filter.IsAnalyzedType(ObjectType.Table))
                GenerateDocumentation(new TablesGenerator(Context, FileGroupRefs.Tables, CombineLinkSuffix("Tables")), generator, FileGroupRefs.Tables.Count);
            if (generator.Filter.IsAnalyzedType(ObjectType.View))
                GenerateDocumentation(new ViewsGenerator(Context, FileGroupRefs.Views, CombineLinkSuffix("Views")), generator, FileGroupRefs.Views.Count);
            if (generator.Filter.IsAnalyzedType(ObjectType.FullTextCatalog))
                GenerateDocumentation(new FullTextCatalogsGenerator(Context, FileGroupRefs.FullTextCatalogs, CombineLinkSuffix("FullTextCatalogs")), generator, FileGroupRefs.FullTextCatalogs.Count);
            if (generator.Filter.IsAnalyzedType(ObjectType.Queue))
                GenerateDocumentation(new QueuesGenerator(Context, FileGroupRefs.Queues, CombineLinkSuffix("Queues")), generator, FileGroupRefs.Queues.Count);
        }

        private void AddObjectsRow(DocumentGenerator generator, ImageType imageType, string listName, string linkSuffix, int count)
        {
            if (!generator.Filter.IsAnalyzedType(GeneralHelper.GetObjectType(imageType)))
                return;
            if (!generator.Options.ShowEmptyNodes && count == 0)
                return;
            generator.InsertCell();
            generator.InsertCell();
            generator.InsertHyperlink(listName, Context, CombineLinkSuffix(linkSuffix));
            generator.InsertCell();
            generator.Write(count.ToString(CultureInfo.InvariantCulture));
            generator.EndRow();
        }

        private string CombineLinkSuffix(string linkSuffix)
        {
            return string.Format(CultureInfo.InvariantCulture, "{0}.{1}", FileGroupRefs.LinkSuffix, linkSuffix);
        }

        private static void GenerateDocumentation(Generator objectsGenerator, DocumentGenerator generator, int count)
        {
            if (!generator.Options.ShowEmptyNodes && count == 0)
                return;
            objectsGenerator.Generate(generator);
        }
    }
}
