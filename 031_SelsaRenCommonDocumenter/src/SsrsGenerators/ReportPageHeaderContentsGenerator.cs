/*
 * Writes the page-header part of a report's documentation from one IPageHeader. Generate puts out
 * a heading, then four property tables in a fixed order (general, style, background image,
 * border), then hands the same header to PageHelperGenerator for its contents table. Each table is
 * a TableDescription whose columns pair a caption with a static accessor that reads one value from
 * the header. TableGenerator.GeneratePropertyTable then renders that description against the
 * header stored by the constructor. That stored header is the only state; every table method reads
 * it and none change it.
 */
using SelsaRen.Common.Documenter.Generators;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Logging;
using SSRSLoader.Interfaces.CatalogItemDefinitions.Report;

namespace SelsaRen.Common.Documenter.SsrsGenerators
{
    /// <summary>
    /// Documents one page header, in a single pass through Generate. The header is fixed at
    /// construction, so a new instance is needed for each header.
    /// </summary>
    class ReportPageHeaderContentsGenerator : Generator
    {
        /// <summary>
        /// Header that all the property tables and the contents table are built from. It is set
        /// only by the constructor.
        /// </summary>
        IPageHeader m_pageHeaderItems;

        /// <summary>
        /// Keeps the header as given, with no null check. The accessors below dereference it as
        /// soon as a table reads a column, so a null header would throw then.
        /// </summary>
        public ReportPageHeaderContentsGenerator(IPageHeader pageHeaderItems)
        {
            m_pageHeaderItems = pageHeaderItems;
        }

        /// <summary>
        /// The order of the steps below is the order of the output. Moving a call moves its section
        /// in the document.
        /// </summary>
        internal override void Generate(DocumentGenerator generator)
        {
            Logger.Info("Report page header generation started");

            // The Header style is set before the heading HTML is inserted, so the heading is
            // written in that style.
            generator.SetStyle(StyleTypes.Header);
            generator.InsertHtml("<h5>Page header</h5>");
            // A line holding one space closes the heading before the first table. Every section
            // below ends the same way.
            generator.WriteLine(" ");

            // The general table comes first. It has no secondary heading of its own, so it sits
            // directly under "Page header". The style, background image and border tables each
            // open with their own heading.
            GenerateProperties(generator);
            GenerateStyleProperties(generator);
            GenerateBackgroundImageProperties(generator);
            GenerateBorderProperties(generator);

            // The header's contents go last and are delegated entirely. PageHelperGenerator
            // receives the same stored header that the property tables used.
            PageHelperGenerator pageHelper = new PageHelperGenerator();
            pageHelper.GenerateContentsTable(generator, m_pageHeaderItems);

            Logger.Info("Report page header generation finished");
        }

        #region Context Data Access

        // Style properties
        internal static string GetBackgroundColor(IPageHeader pageHeader)
        {
            // Each accessor has the same shape: it takes the header as a parameter instead of
            // using the field. That lets it be wrapped in a column delegate and called by the
            // table code.
            return pageHeader.BackgroundColor;
        }

        // Background Image Properties
        internal static string GetBackgroundImageBackgroundRepeat(IPageHeader pageHeader)
        {
            // The background-image accessors read through pageHeader.BackgroundImage. That object
            // must be non-null for any of these four columns, or the read throws a
            // NullReferenceException.
            return pageHeader.BackgroundImage.BackgroundRepeat;
        }
        internal static string GetBackgroundImageMimeType(IPageHeader pageHeader)
        {
            return pageHeader.BackgroundImage.MIMEType;
        }
        internal static string GetBackgroundImageSource(IPageHeader pageHeader)
        {
            return pageHeader.BackgroundImage.Source;
        }
        internal static string GetBackgroundImageValue(IPageHeader pageHeader)
        {
            return pageHeader.BackgroundImage.Value;
        }

        // Border Properties
        internal static string GetBorderColorBottom(IPageHeader pageHeader)
        {
            // The border accessors read through pageHeader.Border and then its Color, Style or
            // Width object. A null at either level makes the read throw. All fifteen values come
            // back as strings exactly as the header holds them.
            return pageHeader.Border.Color.Bottom;
        }
        internal static string GetBorderColorDefaults(IPageHeader pageHeader)
        {
            return pageHeader.Border.Color.Default;
        }
        internal static string GetBorderColorLeft(IPageHeader pageHeader)
        {
            return pageHeader.Border.Color.Left;
        }
        internal static string GetBorderColorRight(IPageHeader pageHeader)
        {
            return pageHeader.Border.Color.Right;
        }
        internal static string GetBorderColorTop(IPageHeader pageHeader)
        {
            return pageHeader.Border.Color.Top;
        }
        internal static string GetBorderStyleBottom(IPageHeader pageHeader)
        {
            return pageHeader.Border.Style.Bottom;
        }
        internal static string GetBorderStyleDefaults(IPageHeader pageHeader)
        {
            return pageHeader.Border.Style.Default;
        }
        internal static string GetBorderStyleLeft(IPageHeader pageHeader)
        {
            return pageHeader.Border.Style.Left;
        }
        internal static string GetBorderStyleRight(IPageHeader pageHeader)
        {
            return pageHeader.Border.Style.Right;
        }
        internal static string GetBorderStyleTop(IPageHeader pageHeader)
        {
            return pageHeader.Border.Style.Top;
        }
        internal static string GetBorderWidthBottom(IPageHeader pageHeader)
        {
            return pageHeader.Border.Width.Bottom;
        }
        internal static string GetBorderWidthDefault(IPageHeader pageHeader)
        {
            return pageHeader.Border.Width.Default;
        }
        internal static string GetBorderWidthLeft(IPageHeader pageHeader)
        {
            return pageHeader.Border.Width.Left;
        }
        internal static string GetBorderWidthRight(IPageHeader pageHeader)
        {
            return pageHeader.Border.Width.Right;
        }
        internal static string GetBorderWidthTop(IPageHeader pageHeader)
        {
            return pageHeader.Border.Width.Top;
        }

        // General Properties
        internal static string GetHeight(IPageHeader pageHeader)
        {
            // Height is a string and is passed to its column unchanged, with no unit conversion or
            // parsing.
            return pageHeader.Height;
        }
        /// <summary>
        /// The three boolean accessors feed yes/no columns, not string columns, in
        /// GenerateProperties.
        /// </summary>
        internal static bool GetPrintBetweenSections(IPageHeader pageHeader)
        {
            return pageHeader.PrintBetweenSections;
        }
        internal static bool GetPrintOnFirstPage(IPageHeader pageHeader)
        {
            return pageHeader.PrintOnFirstPage;
        }
        internal static bool GetPrintOnLastPage(IPageHeader pageHeader)
        {
            return pageHeader.PrintOnLastPage;
        }

        #endregion Context Data Access

        #region Property Generation

        /// <summary>
        /// Writes a "Background image" heading in the secondary-header style, then a four-column
        /// table. The columns are repeat, MIME type, source and value, each read from the header's
        /// BackgroundImage.
        /// </summary>
        void GenerateBackgroundImageProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Background image");

            // Both type arguments are IPageHeader, and GeneratePropertyTable receives the single
            // stored header. Each column shows one value of that header.
            TableDescription<IPageHeader, IPageHeader> pageDescription = new TableDescription<IPageHeader, IPageHeader>();
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBackgroundImageBackgroundRepeat)
                    , "Background repeat"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBackgroundImageMimeType)
                    , "MIME type"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBackgroundImageSource)
                    , "Source"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBackgroundImageValue)
                    , "Value"));

            // The same call, with null as the second argument and the stored header as the third,
            // closes every table in this class. Only the column list differs between sections.
            TableGenerator<IPageHeader, IPageHeader>.GeneratePropertyTable(generator, null, m_pageHeaderItems, pageDescription);
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Writes a "Border" heading and a fifteen-column table: five colours, five styles and five
        /// widths. The colours run bottom, default, left, right, top. The styles and widths run
        /// bottom, top, left, right, default. The captions follow the columns as added.
        /// </summary>
        void GenerateBorderProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Border");

            TableDescription<IPageHeader, IPageHeader> pageDescription = new TableDescription<IPageHeader, IPageHeader>();
            // Each column is built in two steps. A GetStringDataSimple delegate wraps the
            // accessor, and a TableColumnDataGenerator pairs that delegate with the caption shown
            // for it.
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBorderColorBottom)
                    , "Bottom border color"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBorderColorDefaults)
                    , "Default border color"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBorderColorLeft)
                    , "Left border color"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBorderColorRight)
                    , "Right border color"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBorderColorTop)
                    , "Top border color"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBorderStyleBottom)
                    , "Bottom border style"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBorderStyleTop)
                    , "Top border style"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBorderStyleLeft)
                    , "Left border style"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBorderStyleRight)
                    , "Right border style"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBorderStyleDefaults)
                    , "Default border style"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBorderWidthBottom)
                    , "Bottom border width"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBorderWidthTop)
                    , "Top border width"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBorderWidthLeft)
                    , "Left border width"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBorderWidthRight)
                    , "Right border width"));
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBorderWidthDefault)
                    , "Default border width"));

            // The whole border set goes out as one table, not one table per side.
            TableGenerator<IPageHeader, IPageHeader>.GeneratePropertyTable(generator, null, m_pageHeaderItems, pageDescription);
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Writes the general table: height plus three print flags. Unlike the other three
        /// sections, it writes no heading and calls no SetStyle before its table.
        /// </summary>
        void GenerateProperties(DocumentGenerator generator)
        {
            TableDescription<IPageHeader, IPageHeader> pageDescription = new TableDescription<IPageHeader, IPageHeader>();
            // Height is the only string column here. The remaining three columns are flags.
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetHeight)
                    , "Height"));
            // Boolean columns use TableColumnYesNoGenerator with a GetBooleanValueSimple delegate,
            // not the string column type. A property that returns bool needs this column type.
            pageDescription.Columns.Add(
                new TableColumnYesNoGenerator<IPageHeader, IPageHeader>(
                    new TableColumnYesNoGenerator<IPageHeader, IPageHeader>.GetBooleanValueSimple(GetPrintOnFirstPage)
                    , "Print on first page"));
            pageDescription.Columns.Add(
                new TableColumnYesNoGenerator<IPageHeader, IPageHeader>(
                    new TableColumnYesNoGenerator<IPageHeader, IPageHeader>.GetBooleanValueSimple(GetPrintOnLastPage)
                    , "Print on last page"));
            pageDescription.Columns.Add(
                new TableColumnYesNoGenerator<IPageHeader, IPageHeader>(
                    new TableColumnYesNoGenerator<IPageHeader, IPageHeader>.GetBooleanValueSimple(GetPrintBetweenSections)
                    , "Print between sections"));

            // The flags come straight from the header's PrintOnFirstPage, PrintOnLastPage and
            // PrintBetweenSections values.
            TableGenerator<IPageHeader, IPageHeader>.GeneratePropertyTable(generator, null, m_pageHeaderItems, pageDescription);
            generator.WriteLine(" ");
        }

        /// <summary>
        /// Writes a "Style" heading and a table with a single column, the header's background
        /// colour.
        /// </summary>
        void GenerateStyleProperties(DocumentGenerator generator)
        {
            generator.SetStyle(StyleTypes.SecondaryHeader);
            generator.WriteLine("Style");

            TableDescription<IPageHeader, IPageHeader> pageDescription = new TableDescription<IPageHeader, IPageHeader>();
            // This section reads BackgroundColor directly from the header. The background-image
            // section reads its values through BackgroundImage instead.
            pageDescription.Columns.Add(
                new TableColumnDataGenerator<IPageHeader, IPageHeader>(
                    new TableColumnDataGenerator<IPageHeader, IPageHeader>.GetStringDataSimple(GetBackgroundColor)
                    , "Background color"));

            // A one-column description still goes through GeneratePropertyTable, like the larger
            // tables.
            TableGenerator<IPageHeader, IPageHeader>.GeneratePropertyTable(generator, null, m_pageHeaderItems, pageDescription);
            // This closing line precedes the background image section, which Generate calls next.
            generator.WriteLine(" ");
        }

        #endregion Property Generation
    }
}
