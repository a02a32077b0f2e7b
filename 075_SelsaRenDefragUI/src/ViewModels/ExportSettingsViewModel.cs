/*
 * Holds an editable copy of the report settings for one export format (PDF, image or HTML), taken
 * from the settings object in Program.Services.Settings. The constructor copies that format's
 * name, path, paper, size, margins, orientation and section flags into flat properties, so a form
 * can bind to one shape for all three formats. SetDefaults tells the settings object to reset its
 * export values, then reloads the properties for the format stored in Type. SaveSettings copies
 * the properties back into the format named by its argument and then calls SaveWithoutRefresh.
 * Edits made here reach the settings object only through SaveSettings.
 */
using SelsaRen.Defrag.Shared.Data;
using System.Drawing.Printing;
using System.Threading.Tasks;

namespace SelsaRen.Defrag.UI.ViewModels
{
    /// <summary>
    /// Each format has its own prefixed group of members on the settings object (Pdf…, Image…,
    /// Html…). This class maps whichever group is chosen onto one set of unprefixed properties, so
    /// the three switch statements below must stay in step when a setting is added.
    /// </summary>
    internal class ExportSettingsViewModel
    {
        /// <summary>
        /// Read once, when the instance is created. The constructor, SetDefaults and SaveSettings
        /// all use this same field and never look up Program.Services.Settings again.
        /// </summary>
        Settings m_settings = Program.Services.Settings;

        /// <summary>
        /// Loads the properties for the given format. Type is assigned only inside the matching
        /// case, so it records which group was loaded.
        /// </summary>
        public ExportSettingsViewModel(ExportSettingsType type)
        {            
            // There is no default branch. A value outside PDF, Image and HTML leaves Type at its
            // default enum value and every other property at its type default (null strings, 0.0
            // doubles, false flags).
            switch (type)
            {
                case ExportSettingsType.PDF:
                    {
                        Type = ExportSettingsType.PDF;
                        // Name and Path are copied as stored, with no null or empty check. An
                        // unset value arrives here as it is.
                        Name = m_settings.PdfName;
                        Path = m_settings.PdfPath;
                        // PaperKind is the System.Drawing.Printing enum, and PageOrientation below
                        // is whatever type the settings object stores. Neither is validated here.
                        PaperKind = m_settings.PdfPaperKind;
                        SizeUnit = m_settings.PdfSizeUnit;
                        // Height and Width are plain doubles whose meaning depends on SizeUnit,
                        // which is copied just above. They are not converted, so the unit and the
                        // numbers must always be changed together.
                        Height = m_settings.PdfHeight;
                        Width = m_settings.PdfWidth;
                        // The four margins follow the same rule as Height and Width: raw doubles
                        // in the SizeUnit unit, copied one to one.
                        MarginTop = m_settings.PdfMarginTop;
                        MarginBottom = m_settings.PdfMarginBottom;
                        MarginLeft = m_settings.PdfMarginLeft;
                        MarginRight = m_settings.PdfMarginRight;
                        PageOrientation = m_settings.PdfPageOrientation;
                        // From here on, each boolean flag is copied to the property of the same
                        // name without its format prefix.
                        TotalFragmentation = m_settings.PdfTotalFragmentation;
                        TotalSpaceUsage = m_settings.PdfTotalSpaceUsage;
                        Top10Clustered = m_settings.PdfTop10Clustered;
                        Top10ClusteredGrid = m_settings.PdfTop10ClusteredGrid;
                        Top10Nonclustered = m_settings.PdfTop10Nonclustered;
                        Top10NonclusteredGrid = m_settings.PdfTop10NonclusteredGrid;
                        StatisticsIndexSize = m_settings.PdfStatisticsIndexSize;
                        StatisticsFragmentation = m_settings.PdfStatisticsFragmentation;
                        StatisticsDataGrid = m_settings.PdfStatisticsDataGrid;
                        StatisticsRatio = m_settings.PdfStatisticsRatio;
                        IndexPageDensity = m_settings.PdfIndexPageDensity;
                        IndexFragments = m_settings.PdfIndexFragments;
                        IndexDataGrid = m_settings.PdfIndexDataGrid;
                        IndexSizeRatio = m_settings.PdfIndexSizeRatio;
                        break;
                    }
                // Same mapping as the PDF case, reading the Image-prefixed members.
                case ExportSettingsType.Image:
                    {
                        Type = ExportSettingsType.Image;
                        Name = m_settings.ImageName;
                        Path = m_settings.ImagePath;
                        PaperKind = m_settings.ImagePaperKind;
                        SizeUnit = m_settings.ImageSizeUnit;
                        Height = m_settings.ImageHeight;
                        Width = m_settings.ImageWidth;
                        MarginTop = m_settings.ImageMarginTop;
                        MarginBottom = m_settings.ImageMarginBottom;
                        MarginLeft = m_settings.ImageMarginLeft;
                        MarginRight = m_settings.ImageMarginRight;
                        PageOrientation = m_settings.ImagePageOrientation;
                        TotalFragmentation = m_settings.ImageTotalFragmentation;
                        TotalSpaceUsage = m_settings.ImageTotalSpaceUsage;
                        Top10Clustered = m_settings.ImageTop10Clustered;
                        Top10ClusteredGrid = m_settings.ImageTop10ClusteredGrid;
                        Top10Nonclustered = m_settings.ImageTop10Nonclustered;
                        Top10NonclusteredGrid = m_settings.ImageTop10NonclusteredGrid;
                        StatisticsIndexSize = m_settings.ImageStatisticsIndexSize;
                        StatisticsFragmentation = m_settings.ImageStatisticsFragmentation;
                        StatisticsDataGrid = m_settings.ImageStatisticsDataGrid;
                        StatisticsRatio = m_settings.ImageStatisticsRatio;
                        IndexPageDensity = m_settings.ImageIndexPageDensity;
                        IndexFragments = m_settings.ImageIndexFragments;
                        IndexDataGrid = m_settings.ImageIndexDataGrid;
                        IndexSizeRatio = m_settings.ImageIndexSizeRatio;
                        break;
                    }
                // Same mapping again, reading the Html-prefixed members.
                case ExportSettingsType.HTML:
                    {
                        Type = ExportSettingsType.HTML;
                        Name = m_settings.HtmlName;
                        Path = m_settings.HtmlPath;
                        PaperKind = m_settings.HtmlPaperKind;
                        SizeUnit = m_settings.HtmlSizeUnit;
                        Height = m_settings.HtmlHeight;
                        Width = m_settings.HtmlWidth;
                        MarginTop = m_settings.HtmlMarginTop;
                        MarginBottom = m_settings.HtmlMarginBottom;
                        MarginLeft = m_settings.HtmlMarginLeft;
                        MarginRight = m_settings.HtmlMarginRight;
                        PageOrientation = m_settings.HtmlPageOrientation;
                        TotalFragmentation = m_settings.HtmlTotalFragmentation;
                        TotalSpaceUsage = m_settings.HtmlTotalSpaceUsage;
                        Top10Clustered = m_settings.HtmlTop10Clustered;
                        Top10ClusteredGrid = m_settings.HtmlTop10ClusteredGrid;
                        Top10Nonclustered = m_settings.HtmlTop10Nonclustered;
                        Top10NonclusteredGrid = m_settings.HtmlTop10NonclusteredGrid;
                        StatisticsIndexSize = m_settings.HtmlStatisticsIndexSize;
                        StatisticsFragmentation = m_settings.HtmlStatisticsFragmentation;
                        StatisticsDataGrid = m_settings.HtmlStatisticsDataGrid;
                        StatisticsRatio = m_settings.HtmlStatisticsRatio;
                        IndexPageDensity = m_settings.HtmlIndexPageDensity;
                        IndexFragments = m_settings.HtmlIndexFragments;
                        IndexDataGrid = m_settings.HtmlIndexDataGrid;
                        IndexSizeRatio = m_settings.HtmlIndexSizeRatio;
                        break;
                    }
            }
        }

        /// <summary>
        /// Set by the constructor and read by SetDefaults. SaveSettings does not read it; it takes
        /// its own format argument instead.
        /// </summary>
        public ExportSettingsType Type { get; set; }
        public string Name { get; set; }
        public string Path { get; set; }
        /// <summary>
        /// Holds only the loaded value. Changing it here does not change Width, Height or the
        /// margins.
        /// </summary>
        public PaperKind PaperKind { get; set; }
        public ReportSizeUnits SizeUnit { get; set; }
        /// <summary>
        /// Height, Width and the margins are in the unit given by SizeUnit.
        /// </summary>
        public double Height { get; set; }
        public double Width { get; set; }
        public double MarginTop { get; set; }
        public double MarginBottom { get; set; }
        public double MarginLeft { get; set; }
        public double MarginRight { get; set; }
        public PageOrientation PageOrientation { get; set; }
        /// <summary>
        /// These flags are stored and saved per format, so turning one on for PDF leaves the Image
        /// and HTML copies unchanged.
        /// </summary>
        public bool TotalFragmentation { get; set; }
        public bool TotalSpaceUsage { get; set; }
        public bool Top10Clustered { get; set; }
        public bool Top10ClusteredGrid { get; set; }
        public bool Top10Nonclustered { get; set; }
        public bool Top10NonclusteredGrid { get; set; }
        public bool StatisticsIndexSize { get; set; }
        public bool StatisticsFragmentation { get; set; }
        public bool StatisticsDataGrid { get; set; }
        public bool StatisticsRatio { get; set; }
        public bool IndexPageDensity { get; set; }
        public bool IndexDataGrid { get; set; }
        public bool IndexFragments { get; set; }
        public bool IndexSizeRatio { get; set; }

        /// <summary>
        /// Restores default export values and shows them in this view model. The order matters: the
        /// reset runs first, so the reads below pick up the reset values. Reading first would just
        /// reload the current values.
        /// </summary>
        internal void SetDefaults()
        {
            // Runs before the switch so that the per-format members it resets are the ones copied
            // below.
            m_settings.SetDefaultsExport();

            // Switches on the stored Type, not on a parameter. It reloads the format chosen at
            // construction, or whatever Type was later set to. For a Type outside the three cases
            // it copies nothing, even though the reset above has already run.
            switch (Type)
            {
                case ExportSettingsType.PDF:
                    {
                        // Unlike the constructor, this branch does not assign Type, so Type keeps
                        // its current value.
                        Name = m_settings.PdfName;
                        Path = m_settings.PdfPath;
                        PaperKind = m_settings.PdfPaperKind;
                        SizeUnit = m_settings.PdfSizeUnit;
                        Height = m_settings.PdfHeight;
                        Width = m_settings.PdfWidth;
                        MarginTop = m_settings.PdfMarginTop;
                        MarginBottom = m_settings.PdfMarginBottom;
                        MarginLeft = m_settings.PdfMarginLeft;
                        MarginRight = m_settings.PdfMarginRight;
                        PageOrientation = m_settings.PdfPageOrientation;
                        TotalFragmentation = m_settings.PdfTotalFragmentation;
                        TotalSpaceUsage = m_settings.PdfTotalSpaceUsage;
                        Top10Clustered = m_settings.PdfTop10Clustered;
                        Top10ClusteredGrid = m_settings.PdfTop10ClusteredGrid;
                        Top10Nonclustered = m_settings.PdfTop10Nonclustered;
                        Top10NonclusteredGrid = m_settings.PdfTop10NonclusteredGrid;
                        StatisticsIndexSize = m_settings.PdfStatisticsIndexSize;
                        StatisticsFragmentation = m_settings.PdfStatisticsFragmentation;
                        StatisticsDataGrid = m_settings.PdfStatisticsDataGrid;
                        StatisticsRatio = m_settings.PdfStatisticsRatio;
                        IndexPageDensity = m_settings.PdfIndexPageDensity;
                        IndexFragments = m_settings.PdfIndexFragments;
                        IndexDataGrid = m_settings.PdfIndexDataGrid;
                        IndexSizeRatio = m_settings.PdfIndexSizeRatio;
                        break;
                    }
                // Image branch of the reload; it reads the same Image-prefixed members as the
                // constructor.
                case ExportSettingsType.Image:
                    {
                        Name = m_settings.ImageName;
                        Path = m_settings.ImagePath;
                        PaperKind = m_settings.ImagePaperKind;
                        SizeUnit = m_settings.ImageSizeUnit;
                        Height = m_settings.ImageHeight;
                        Width = m_settings.ImageWidth;
                        MarginTop = m_settings.ImageMarginTop;
                        MarginBottom = m_settings.ImageMarginBottom;
                        MarginLeft = m_settings.ImageMarginLeft;
                        MarginRight = m_settings.ImageMarginRight;
                        PageOrientation = m_settings.ImagePageOrientation;
                        TotalFragmentation = m_settings.ImageTotalFragmentation;
                        TotalSpaceUsage = m_settings.ImageTotalSpaceUsage;
                        Top10Clustered = m_settings.ImageTop10Clustered;
                        Top10ClusteredGrid = m_settings.ImageTop10ClusteredGrid;
                        Top10Nonclustered = m_settings.ImageTop10Nonclustered;
                        Top10NonclusteredGrid = m_settings.ImageTop10NonclusteredGrid;
                        StatisticsIndexSize = m_settings.ImageStatisticsIndexSize;
                        StatisticsFragmentation = m_settings.ImageStatisticsFragmentation;
                        StatisticsDataGrid = m_settings.ImageStatisticsDataGrid;
                        StatisticsRatio = m_settings.ImageStatisticsRatio;
                        IndexPageDensity = m_settings.ImageIndexPageDensity;
                        IndexFragments = m_settings.ImageIndexFragments;
                        IndexDataGrid = m_settings.ImageIndexDataGrid;
                        IndexSizeRatio = m_settings.ImageIndexSizeRatio;
                        break;
                    }
                // HTML branch of the reload; it reads the same Html-prefixed members as the
                // constructor.
                case ExportSettingsType.HTML:
                    {
                        Name = m_settings.HtmlName;
                        Path = m_settings.HtmlPath;
                        PaperKind = m_settings.HtmlPaperKind;
                        SizeUnit = m_settings.HtmlSizeUnit;
                        Height = m_settings.HtmlHeight;
                        Width = m_settings.HtmlWidth;
                        MarginTop = m_settings.HtmlMarginTop;
                        MarginBottom = m_settings.HtmlMarginBottom;
                        MarginLeft = m_settings.HtmlMarginLeft;
                        MarginRight = m_settings.HtmlMarginRight;
                        PageOrientation = m_settings.HtmlPageOrientation;
                        TotalFragmentation = m_settings.HtmlTotalFragmentation;
                        TotalSpaceUsage = m_settings.HtmlTotalSpaceUsage;
                        Top10Clustered = m_settings.HtmlTop10Clustered;
                        Top10ClusteredGrid = m_settings.HtmlTop10ClusteredGrid;
                        Top10Nonclustered = m_settings.HtmlTop10Nonclustered;
                        Top10NonclusteredGrid = m_settings.HtmlTop10NonclusteredGrid;
                        StatisticsIndexSize = m_settings.HtmlStatisticsIndexSize;
                        StatisticsFragmentation = m_settings.HtmlStatisticsFragmentation;
                        StatisticsDataGrid = m_settings.HtmlStatisticsDataGrid;
                        StatisticsRatio = m_settings.HtmlStatisticsRatio;
                        IndexPageDensity = m_settings.HtmlIndexPageDensity;
                        IndexFragments = m_settings.HtmlIndexFragments;
                        IndexDataGrid = m_settings.HtmlIndexDataGrid;
                        IndexSizeRatio = m_settings.HtmlIndexSizeRatio;
                        break;
                    }
            }
        }

        /// <summary>
        /// Writes the current property values into the format group chosen by the type argument,
        /// then persists through SaveWithoutRefresh. Because the target comes from the argument
        /// rather than from Type, a caller passing a different format than the one loaded copies
        /// these values into that other group. For example, a PDF-loaded instance saved with Image
        /// overwrites the Image settings.
        /// </summary>
        public Task SaveSettings(ExportSettingsType type)
        {
            // No case matches a value outside the three formats. Nothing is copied, but
            // SaveWithoutRefresh below still runs.
            switch (type)
            {
                case ExportSettingsType.PDF:
                    {
                        // Each assignment is the exact reverse of the PDF load in the constructor.
                        // A property left out here would be edited on screen but never stored.
                        m_settings.PdfName = Name;
                        m_settings.PdfPath = Path;
                        m_settings.PdfPaperKind = PaperKind;
                        m_settings.PdfSizeUnit = SizeUnit;
                        m_settings.PdfHeight = Height;
                        m_settings.PdfWidth = Width;
                        m_settings.PdfMarginTop = MarginTop;
                        m_settings.PdfMarginBottom = MarginBottom;
                        m_settings.PdfMarginLeft = MarginLeft;
                        m_settings.PdfMarginRight = MarginRight;
                        m_settings.PdfPageOrientation = PageOrientation;
                        // The boolean flags are written back one to one, in the same order as they
                        // are loaded.
                        m_settings.PdfTotalFragmentation = TotalFragmentation;
                        m_settings.PdfTotalSpaceUsage = TotalSpaceUsage;
                        m_settings.PdfTop10Clustered = Top10Clustered;
                        m_settings.PdfTop10ClusteredGrid = Top10ClusteredGrid;
                        m_settings.PdfTop10Nonclustered = Top10Nonclustered;
                        m_settings.PdfTop10NonclusteredGrid = Top10NonclusteredGrid;
                        m_settings.PdfStatisticsIndexSize = StatisticsIndexSize;
                        m_settings.PdfStatisticsFragmentation = StatisticsFragmentation;
                        m_settings.PdfStatisticsDataGrid = StatisticsDataGrid;
                        m_settings.PdfStatisticsRatio = StatisticsRatio;
                        m_settings.PdfIndexPageDensity = IndexPageDensity;
                        m_settings.PdfIndexFragments = IndexFragments;
                        m_settings.PdfIndexDataGrid = IndexDataGrid;
                        m_settings.PdfIndexSizeRatio = IndexSizeRatio;                        
                        break;
                    }
                case ExportSettingsType.Image:
                    {
                        // Image group: the same reverse mapping as the PDF case, writing the
                        // Image-prefixed members.
                        m_settings.ImageName = Name;
                        m_settings.ImagePath = Path;
                        m_settings.ImagePaperKind = PaperKind;
                        m_settings.ImageSizeUnit = SizeUnit;
                        m_settings.ImageHeight = Height;
                        m_settings.ImageWidth = Width;
                        m_settings.ImageMarginTop = MarginTop;
                        m_settings.ImageMarginBottom = MarginBottom;
                        m_settings.ImageMarginLeft = MarginLeft;
                        m_settings.ImageMarginRight = MarginRight;
                        m_settings.ImagePageOrientation = PageOrientation;
                        m_settings.ImageTotalFragmentation = TotalFragmentation;
                        m_settings.ImageTotalSpaceUsage = TotalSpaceUsage;
                        m_settings.ImageTop10Clustered = Top10Clustered;
                        m_settings.ImageTop10ClusteredGrid = Top10ClusteredGrid;
                        m_settings.ImageTop10Nonclustered = Top10Nonclustered;
                        m_settings.ImageTop10NonclusteredGrid = Top10NonclusteredGrid;
                        m_settings.ImageStatisticsIndexSize = StatisticsIndexSize;
                        m_settings.ImageStatisticsFragmentation = StatisticsFragmentation;
                        m_settings.ImageStatisticsDataGrid = StatisticsDataGrid;
                        m_settings.ImageStatisticsRatio = StatisticsRatio;
                        m_settings.ImageIndexPageDensity = IndexPageDensity;
                        m_settings.ImageIndexFragments = IndexFragments;
                        m_settings.ImageIndexDataGrid = IndexDataGrid;
                        m_settings.ImageIndexSizeRatio = IndexSizeRatio;
                        break;
                    }
                case ExportSettingsType.HTML:
                    {
                        // HTML group: the same reverse mapping, writing the Html-prefixed members.
                        m_settings.HtmlName = Name;
                        m_settings.HtmlPath = Path;
                        m_settings.HtmlPaperKind = PaperKind;
                        m_settings.HtmlSizeUnit = SizeUnit;
                        m_settings.HtmlHeight = Height;
                        m_settings.HtmlWidth = Width;
                        m_settings.HtmlMarginTop = MarginTop;
                        m_settings.HtmlMarginBottom = MarginBottom;
                        m_settings.HtmlMarginLeft = MarginLeft;
                        m_settings.HtmlMarginRight = MarginRight;
                        m_settings.HtmlPageOrientation = PageOrientation;
                        m_settings.HtmlTotalFragmentation = TotalFragmentation;
                        m_settings.HtmlTotalSpaceUsage = TotalSpaceUsage;
                        m_settings.HtmlTop10Clustered = Top10Clustered;
                        m_settings.HtmlTop10ClusteredGrid = Top10ClusteredGrid;
                        m_settings.HtmlTop10Nonclustered = Top10Nonclustered;
                        m_settings.HtmlTop10NonclusteredGrid = Top10NonclusteredGrid;
                        m_settings.HtmlStatisticsIndexSize = StatisticsIndexSize;
                        m_settings.HtmlStatisticsFragmentation = StatisticsFragmentation;
                        m_settings.HtmlStatisticsDataGrid = StatisticsDataGrid;
                        m_settings.HtmlStatisticsRatio = StatisticsRatio;
                        m_settings.HtmlIndexPageDensity = IndexPageDensity;
                        m_settings.HtmlIndexFragments = IndexFragments;
                        m_settings.HtmlIndexDataGrid = IndexDataGrid;
                        m_settings.HtmlIndexSizeRatio = IndexSizeRatio;
                        break;
                    }

            }
            // Runs after the switch, so it persists whatever group was just written, together with
            // any other pending changes on the settings object.
            m_settings.SaveWithoutRefresh();

            // All the work above is synchronous. This returns an already completed Task so callers
            // can await the method like an asynchronous save.
            return Task.FromResult(0);
        }
    }
}
