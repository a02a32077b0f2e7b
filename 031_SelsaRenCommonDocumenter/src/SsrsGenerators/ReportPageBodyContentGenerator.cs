/*
 * Writes a report's page body section as a heading, a one-column property table holding the body
 * height, then a contents table that PageHelperGenerator builds from the same IPageBody. The body
 * is supplied to the constructor and kept for Generate.
 */
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Logging;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    class ReportPageBodyContentGenerator : Generator
    {
        private IPageBody m_pageBodyItems;

        public ReportPageBodyContentGenerator(IPageBody pageBodyItems)
        {
            m_pageBodyItems = pageBodyItems;
        }

        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Report page body generation started");

            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h5>Page body</h5>");
            generator.WriteLine(" ");

            GenerateProperties(generator);

            var pageContentsHelperGenerator = new PageHelperGenerator();

            // The property table is written before this, so the height appears first under the
            // Page body heading and the contents follow it.
            pageContentsHelperGenerator.GenerateContentsTable(generator, m_pageBodyItems);

            Logger.Info("Report page body generation finished");
        }

        internal static string GetHeight(IPageBody pageBody)
        {
            return pageBody.Height;
        }

        private void GenerateProperties(DocumentGenerator generator)
        {
            var description = new TableDescription<IPageBody, IPageBody>();

            description.Columns.Add(new TableColumnDataGenerator<IPageBody, IPageBody>(new TableColumnDataGenerator<IPageBody, IPageBody>.GetStringDataSimple(GetHeight), "Height"));

            TableGenerator<IPageBody, IPageBody>.GeneratePropertyTable(generator, null, m_pageBodyItems, description);

            generator.WriteLine(" ");
        }
    }
}
