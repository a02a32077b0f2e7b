/*
 * Writes a report's page-footer section into a generated document: a heading, four property
 * tables, then a contents table built by PageHelperGenerator from the same footer. Each table is
 * built the same way: a TableDescription is filled with column generators, and each generator
 * wraps one static accessor that reads a single value from an IPageFooter.
 * TableGenerator.GeneratePropertyTable then receives that description with the stored footer as
 * its data item. The footer is captured once in the constructor and shared by every section, and
 * Generate is the only entry point, so it alone decides the order of sections.
 */
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Logging;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Generator subclass whose only override is Generate; all state is the single footer reference
    /// passed to the constructor.
    /// </summary>
    class ReportPageFooterContentGenerator : Generator
    {
        /// <summary>
        /// Stores the footer reference without a null check, so a null footer is only noticed when
        /// a section later reads from it.
        /// </summary>
        public ReportPageFooterContentGenerator(IPageFooter pageHeaderItems)
        {
            m_pageFooterItems = pageHeaderItems;
        }

        /// <summary>
        /// Runs the sections in a fixed order: general properties, style, background image, border,
        /// then the contents table. Reordering the calls reorders the output document.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Report page footer generation started");
            generator.SetStyle(StyleTypes.Header);
            
            // The heading goes in as raw HTML rather than through WriteLine, and the blank line
            // after it separates the heading from the first table.
            generator.InsertHtml("<h5>Page footer</h5>");
            generator.WriteLine(" ");

            // The general table writes no title and sets no style of its own, so it runs under
            // whatever style is current when it starts.
            GenerateProperties(generator);
            GenerateStyleProperties(generator);
            GenerateBackgroundImageProperties(generator);
            GenerateBorderProperties(generator);

            // A new PageHelperGenerator is created per call and given the same footer object that
            // the property tables read.
            PageHelperGenerator pageHelperGenerator = new PageHelperGenerator();
            pageHelperGenerator.GenerateContentsTable(generator, m_pageFooterItems);

            Logger.Info("Report page footer generation finished");
        }

        /// <summary>
        /// The accessors are static methods with the signature of the column delegates, so each one
        /// can be bound directly as a GetStringDataSimple or GetBooleanValueSimple instance.
        /// </summary>
        internal static string GetBackgroundColor(IPageFooter pageFooter) => pageFooter.BackgroundColor;

        /// <summary>
        /// The background image accessors dereference BackgroundImage without a check, so a footer
        /// whose BackgroundImage is null throws NullReferenceException when any of them is invoked.
        /// </summary>
        internal static string GetBackgroundImageBackgroundRepeat(IPageFooter pageFooter) => pageFooter.BackgroundImage.BackgroundRepeat;

        internal static string GetBackgroundImageMimeType(IPageFooter pageFooter) => pageFooter.BackgroundImage.MIMEType;

        internal static string GetBackgroundImageSource(IPageFooter pageFooter) => pageFooter.BackgroundImage.Source;

        internal static string GetBackgroundImageValue(IPageFooter pageFooter) => pageFooter.BackgroundImage.Value;

        /// <summary>
        /// The border accessors go through Border and then Color, Style or Width, so a null at
        /// either level throws when the accessor runs. The "Defaults" and "Default" suffixes differ
        /// between accessors but all read the Default member.
        /// </summary>
        internal static string GetBorderColorBottom(IPageFooter pageFooter) => pageFooter.Border.Color.Bottom;

        internal static string GetBorderColorDefaults(IPageFooter pageFooter) => pageFooter.Border.Color.Default;

        internal static string GetBorderColorLeft(IPageFooter pageFooter) => pageFooter.Border.Color.Left;

        internal static string GetBorderColorRight(IPageFooter pageFooter) => pageFooter.Border.Color.Right;

        internal static string GetBorderColorTop(IPageFooter pageFooter) => pageFooter.Border.Color.Top;

        internal static string GetBorderStyleBottom(IPageFooter pageFooter) => pageFooter.Border.Style.Bottom;

        internal static string GetBorderStyleDefaults(IPageFooter pageFooter) => pageFooter.Border.Style.Default;

        internal static string GetBorderStyleLeft(IPageFooter pageFooter) => pageFooter.Border.Style.Left;

        internal static string GetBorderStyleRight(IPageFooter pageFooter) => pageFooter.Border.Style.Right;

        internal static string GetBorderStyleTop(IPageFooter pageFooter) => pageFooter.Border.Style.Top;

        internal static string GetBorderWidthBottom(IPageFooter pageFooter) => pageFooter.Border.Width.Bottom;

        internal static string GetBorderWidthDefault(IPageFooter pageFooter) => pageFooter.Border.Width.Default;

        internal static string GetBorderWidthLeft(IPageFooter pageFooter) => pageFooter.Border.Width.Left;

        internal static string GetBorderWidthRight(IPageFooter pageFooter) => pageFooter.Border.Width.Right;

        internal static string GetBorderWidthTop(IPageFooter pageFooter) => pageFooter.Border.Width.Top;

        internal static string GetHeight(IPageFooter pageFooter) => pageFooter.Height;

        /// <summary>
        /// These three boolean accessors feed the yes/no columns in GenerateProperties, not the
        /// string columns used everywhere else.
        /// </summary>
        internal static bool GetPrintBetweenSections(IPageFooter pageFooter) => pageFooter.PrintBetweenSections;

        internal static bool GetPrintOnFirstPage(IPageFooter pageFooter) => pageFooter.PrintOnFirstPage;

        internal static bool GetPrintOnLastPage(IPageFooter pageFooter) => pageFooter.PrintOnLastPage;

        /// <summary>
        /// Writes a "Background image" title in secondary-header style, then a four-column table of
        /// repeat, MIME type, source and value.
        /// </summary>
        private void GenerateBackgroundImageProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Background image");
            TableDescription<IPageFooter, IPageFooter> tableGeneratorPage =
                new TableDescription<IPageFooter, IPageFooter>();

            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBackgroundImageBackgroundRepeat), "Background repeat"));
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBackgroundImageMimeType), "MIME type"));
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBackgroundImageSource), "Source"));
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBackgroundImageValue), "Value"));
            // Like every section here, this passes null as the second argument and the stored
            // footer as the data item, so all the tables describe the same object.
            TableGenerator<IPageFooter, IPageFooter>.GeneratePropertyTable(generator, null, m_pageFooterItems,
                tableGeneratorPage);

            // The blank line after each table keeps the next section's title from running into it.
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Builds a fifteen-column border table. The columns are added color first, then style,
        /// then width, with each of the three sides-plus-default values following their own order.
        /// </summary>
        private void GenerateBorderProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Border");
            TableDescription<IPageFooter, IPageFooter> tableGeneratorPage =
                new TableDescription<IPageFooter, IPageFooter>();

            // Color columns are added bottom, default, left, right, top.
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBorderColorBottom), "Bottom border color"));
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBorderColorDefaults), "Default border color"));
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBorderColorLeft), "Left border color"));
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBorderColorRight), "Right border color"));
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBorderColorTop), "Top border color"));
            // Style and width columns are added bottom, top, left, right, default, which differs
            // from the color order above. Changing any of these Add calls changes the column
            // order.
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBorderStyleBottom), "Bottom border style"));
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBorderStyleTop), "Top border style"));
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBorderStyleLeft), "Left border style"));
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBorderStyleRight), "Right border style"));
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBorderStyleDefaults), "Default border style"));
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBorderWidthBottom), "Bottom border width"));
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBorderWidthTop), "Top border width"));
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBorderWidthLeft), "Left border width"));
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBorderWidthRight), "Right border width"));
            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetBorderWidthDefault), "Default border width"));
            TableGenerator<IPageFooter, IPageFooter>.GeneratePropertyTable(generator, null, m_pageFooterItems,
                tableGeneratorPage);
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Writes the untitled general table: height as text plus three print flags.
        /// </summary>
        private void GenerateProperties(DocumentGenerator generator)
        {
            TableDescription<IPageFooter, IPageFooter> tableGeneratorPage =
                new TableDescription<IPageFooter, IPageFooter>();

            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(
                new TableColumnDataGenerator<IPageFooter, IPageFooter>.GetStringDataSimple(GetHeight), "Height"));
            // TableColumnYesNoGenerator takes a GetBooleanValueSimple delegate, so boolean
            // accessors must be paired with it rather than with the string data generator.
            tableGeneratorPage.Columns.Add(new TableColumnYesNoGenerator<IPageFooter, IPageFooter>(
                new TableColumnYesNoGenerator<IPageFooter, IPageFooter>.GetBooleanValueSimple(GetPrintOnFirstPage), "Print on first page"));
            tableGeneratorPage.Columns.Add(new TableColumnYesNoGenerator<IPageFooter, IPageFooter>(
                new TableColumnYesNoGenerator<IPageFooter, IPageFooter>.GetBooleanValueSimple(GetPrintOnLastPage), "Print on last page"));
            tableGeneratorPage.Columns.Add(new TableColumnYesNoGenerator<IPageFooter, IPageFooter>(
                new TableColumnYesNoGenerator<IPageFooter, IPageFooter>.GetBooleanValueSimple(GetPrintBetweenSections), "Print between sections"));
            TableGenerator<IPageFooter, IPageFooter>.GeneratePropertyTable(generator, null, m_pageFooterItems,
                tableGeneratorPage);
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Writes a "Style" title and a one-column table holding only the footer's background
        /// color.
        /// </summary>
        private void GenerateStyleProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Style");
            TableDescription<IPageFooter, IPageFooter> tableGeneratorPage =
                new TableDescription<IPageFooter, IPageFooter>();

            tableGeneratorPage.Columns.Add(new TableColumnDataGenerator<IPageFooter, IPageFooter>(new TableColumnDataGenerator<IPageFooter, IPageFooter>
                .GetStringDataSimple(GetBackgroundColor), "Background color"));
            TableGenerator<IPageFooter, IPageFooter>.GeneratePropertyTable(generator, null, m_pageFooterItems,
                tableGeneratorPage);
            generator.WriteLine(" ");
        }

        /// <summary>
        /// The footer read by every section and by the contents table. It is set only in the
        /// constructor.
        /// </summary>
        private SSRSLoader.Interfaces.CatalogItemDefinitions.Report.IPageFooter m_pageFooterItems;
    }
}
