/*
 * Keeps the defragmentation client's UI, analysis, report and export preferences as one object,
 * stored as XML under the local application data folder. Load first migrates an older encrypted
 * settings file if one is present. It then writes a default file when none exists and deserializes
 * it, and any failure along the way yields a fresh defaulted instance instead of an exception. The
 * constructor fills every default through SetDefaults and SetDefaultsExport, and XmlSerializer
 * builds objects through that constructor, so elements missing from an older file keep their
 * defaults. Save serializes the current instance over the file, raises TelemetryOptionsChanged on
 * every save and Changed only when asked, and wraps failures in ApplicationException.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Shared;
using SelsaRen.Defrag.Shared.Services;
using SelsaRen.Defrag.UI.ViewModels;
using System;
using System.Drawing.Printing;
using System.IO;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace SelsaRen.Defrag.UI
{
    /// <summary>
    /// XmlSerializer needs the public parameterless constructor and the public read-write
    /// properties, so every public property becomes an element in the file, including Theme and the
    /// two connection fields.
    /// </summary>
    public class Settings:
        Common.UI.IUpdaterOptions, Common.UI.IThemeOptions, Common.ReactiveTelemetry.ITelemetryOptions
    {
        /// <summary>
        /// Key passed to StringCipher.Decrypt when reading the old settings.dat; only LegacyLoad
        /// uses it.
        /// </summary>
        const string PASSPHRASE = "<legacy-settings-passphrase>";
        /// <summary>
        /// Current settings location, resolved once per process; Save, Load and LegacySave all read
        /// or write this exact file and create its folder when it is absent.
        /// </summary>
        static readonly string FilePath = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), 
            @"SelsaRen\SelsaRen Defrag\Settings.xml");
        /// <summary>
        /// Older encrypted file under Program.ProgramDataFolder; whether it exists decides if
        /// CheckAndCopyLegacyFile migrates anything.
        /// </summary>
        static string LegacyFilePath = Path.Combine(Program.ProgramDataFolder, "settings.dat");

        /// <summary>
        /// Constructor
        /// </summary>
        public Settings()
        {
            // Both default methods run on every construction, including the one XmlSerializer
            // performs before it assigns values from the file.
            SetDefaults();
            SetDefaultsExport();
        }

        /// <summary>
        /// Contains the default settings
        /// </summary>
        public void SetDefaults()
        {
            //general
            RepositoryHealthCheckInterval = 5;
            AgentHealthCheckInterval = 5;

            //general->gui
            MediumFragmentationStart = 10;
            Skin = "Visual Studio 2013 Dark";
            HighFragmentationStart = 30;
            NeedRebuild = true;
            NeedReogranize = true;
            LowFragmentationColor = System.Drawing.Color.FromArgb(112, 173, 71).ToArgb();
            MediumFragmentationColor = System.Drawing.Color.FromArgb(255, 192, 0).ToArgb();
            HighFragmentationColor = System.Drawing.Color.FromArgb(192, 80, 77).ToArgb();

            //general->indexes
            AutoCheckIndexes = false;
            AutoCheckIndexesAbove = 30;
            ShowLowFragmentation = true;
            ShowMediumFragmentation = true;
            ShowHighFragmentation = true;

            //general->saveactivities
            ActivitiesSavePath = Program.DocumentsFolder;
            IncludeColumnHeaders = true;

            //general->reports
            Author = true;
            AuthorText = "[Insert author name]";
            LegalText = "© 2018 [Insert company name]";
            DateToHeader = true;
            DateFormatType = "G";
            DateFormatType1 = 3;
            Legal = true;

            //general->options
            ShowDuplicate = true;
            ShowUnused = false;
            ShowPages = false;
            PagesAbove = 25;
            ConnectionTimeout = 15;
            ExecutionTimeout = 0;
            EncryptConnection = false;
	        Version = 0;
            CheckForUpdatesAtStartup = true;
            ShowPatches = true;
            //checks
            HighChecked =   true;
            MedChecked =    true;
            LowChecked =    true;
            HighTreeChecked =   true;
            MedTreeChecked =    false;
            LowTreeChecked =    false;

            //telemetry data
            TelemetryOn = true;

        }

        /// <summary>
        /// Reads the legacy file, moves its connection string and agent endpoint into
        /// RepositoryConnection, writes the remaining settings to the new XML path and deletes the
        /// legacy file. If the legacy file cannot be read, LegacyLoad returns null and the file
        /// stays in place, so the attempt repeats on the next Load.
        /// </summary>
        private static void CheckAndCopyLegacyFile()
        {
            if (File.Exists(LegacyFilePath))
            {
                var settings = LegacyLoad();

                // A null here means decryption or parsing failed and was already logged; nothing
                // is written or deleted.
                if(settings != null)
                {
                    var repositoryConnection = RepositoryConnection.Load();

                    repositoryConnection.ConnectionString = settings.ConnectionString;
                    repositoryConnection.AgentEndpointAddress = settings.AgentEndpointAddress;

                    // Connection details are saved before the new settings file is written and the
                    // old one deleted. If this throws, the legacy file is still there for another
                    // attempt, and Load catches the exception and falls back to defaults.
                    repositoryConnection.Save();
                    // The new file is written before the old one is deleted; if writing throws,
                    // the delete is skipped.
                    LegacySave(settings);
                    File.Delete(LegacyFilePath);
                }
            }
        }

        /// <summary>
        /// Decrypts the whole file into XML text and deserializes it with the same Settings schema
        /// as the current file. Any read, decryption or parse error is logged as a warning and
        /// reported as null rather than thrown.
        /// </summary>
        private static Settings LegacyLoad()
        {
            try
            {
                string decryptedText = StringCipher.Decrypt(File.ReadAllBytes(LegacyFilePath), PASSPHRASE);
                using (StringReader reader = new StringReader(decryptedText))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(Settings));
                    return (Settings)serializer.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                Logger.Warning("Cannot load legacy settings.\r\n{0}", e);
                return null;
            }
        }

        /// <summary>
        /// Uses the same write path as Save, but without its exception wrapping and without raising
        /// either event.
        /// </summary>
        private static void LegacySave(Settings settings)
        {
            string path = Path.GetDirectoryName(FilePath);
            if (!Directory.Exists(path))
            {
                Directory.CreateDirectory(path);
            }
            XmlSerializer serializer = new XmlSerializer(typeof(Settings));
            // StreamWriter truncates an existing file, so the migrated settings replace anything
            // already at FilePath.
            using (TextWriter writer = new StreamWriter(FilePath))
            {
                serializer.Serialize(writer, settings);
            }
        }

        /// <summary>
        /// The PDF, image and HTML defaults are identical: US Letter, 8.5 by 11, portrait, margins
        /// of 1, inch units, and every report section switched on.
        /// </summary>
        public void SetDefaultsExport()
        {
            // All three formats share this file-name pattern; the percent-delimited tokens are
            // stored here as literal text.
            PdfName = "%Server%_%Database%_%Date%_%Time12h%";
            PdfPath = Program.DocumentsFolder;
            PdfPaperKind = PaperKind.Letter;
            PdfSizeUnit = ReportSizeUnits.inch;
            PdfHeight = 11;
            PdfWidth = 8.5;
            PdfMarginTop = 1;
            PdfMarginBottom = 1;
            PdfMarginLeft = 1;
            PdfMarginRight = 1;
            PdfPageOrientation = PageOrientation.Portrait;
            PdfTotalFragmentation = true;
            PdfTotalSpaceUsage = true;
            PdfTop10Clustered = true;
            PdfTop10ClusteredGrid = true;
            PdfTop10Nonclustered = true;
            PdfTop10NonclusteredGrid = true;
            PdfStatisticsFragmentation = true;
            PdfStatisticsIndexSize = true;
            PdfStatisticsDataGrid = true;
            PdfStatisticsRatio = true;
            PdfIndexFragments = true;
            PdfIndexPageDensity = true;
            PdfIndexSizeRatio = true;
            PdfIndexDataGrid = true;

            ImageName = "%Server%_%Database%_%Date%_%Time12h%";
            ImagePath = Program.DocumentsFolder;
            ImagePaperKind = PaperKind.Letter;
            ImageSizeUnit = ReportSizeUnits.inch;
            ImageHeight = 11;
            ImageWidth = 8.5;
            ImageMarginTop = 1;
            ImageMarginBottom = 1;
            ImageMarginLeft = 1;
            ImageMarginRight = 1;
            ImagePageOrientation = PageOrientation.Portrait;
            ImageTotalFragmentation = true;
            ImageTotalSpaceUsage = true;
            ImageTop10Clustered = true;
            ImageTop10ClusteredGrid = true;
            ImageTop10Nonclustered = true;
            ImageTop10NonclusteredGrid = true;
            ImageStatisticsFragmentation = true;
            ImageStatisticsIndexSize = true;
            ImageStatisticsDataGrid = true;
            ImageStatisticsRatio = true;
            ImageIndexFragments = true;
            ImageIndexPageDensity = true;
            ImageIndexSizeRatio = true;
            ImageIndexDataGrid = true;

            HtmlName = "%Server%_%Database%_%Date%_%Time12h%";
            HtmlPath = Program.DocumentsFolder;
            HtmlPaperKind = PaperKind.Letter;
            HtmlSizeUnit = ReportSizeUnits.inch;
            HtmlHeight = 11;
            HtmlWidth = 8.5;
            HtmlMarginTop = 1;
            HtmlMarginBottom = 1;
            HtmlMarginLeft = 1;
            HtmlMarginRight = 1;
            HtmlPageOrientation = PageOrientation.Portrait;
            HtmlTotalFragmentation = true;
            HtmlTotalSpaceUsage = true;
            HtmlTop10Clustered = true;
            HtmlTop10ClusteredGrid = true;
            HtmlTop10Nonclustered = true;
            HtmlTop10NonclusteredGrid = true;
            HtmlStatisticsFragmentation = true;
            HtmlStatisticsIndexSize = true;
            HtmlStatisticsDataGrid = true;
            HtmlStatisticsRatio = true;
            HtmlIndexFragments = true;
            HtmlIndexPageDensity = true;
            HtmlIndexSizeRatio = true;
            HtmlIndexDataGrid = true;
        }

        #region Gerenal GUI

        /// <summary>
        /// LegacyLoad reads these two from the old file and CheckAndCopyLegacyFile copies them into
        /// RepositoryConnection. Nothing in this class assigns them, but as public properties they
        /// are still written on every save.
        /// </summary>
        public string ConnectionString { get; set; }
        public string AgentEndpointAddress { get; set; }

        /// <summary>
        /// Gets or sets the number of seconds to check for repository health
        /// </summary>
        public int RepositoryHealthCheckInterval { get; set; }

        /// <summary>
        /// Gets or sets the number of seoncds to check for agent health
        /// </summary>
        public int AgentHealthCheckInterval { get; set; }
        #endregion

        #region window size propertes
        /// <summary>
        /// Gets or sets the theme
        /// </summary>
        public string Skin { get; set; }

        /// <summary>
        /// SetDefaults does not set this or StartPositionY, so both stay 0 until assigned.
        /// </summary>
        public int StartPositionX { get; set; }

        public int StartPositionY { get; set; }

        /// <summary>
        /// Gets or sets main windows width
        /// </summary>
        public int? Width { get; set; }

        /// <summary>
        /// Gets or sets main windows height
        /// </summary>
        public int? Height { get; set; }

        /// <summary>
        /// Gets or sets monitor on which the main window is displayed
        /// </summary>
        public int ScreenId { get; set; }

        /// <summary>
        /// Nullable like Width and Height and left null by the defaults; XmlSerializer writes a
        /// null nullable value as a nil element, so the unset state survives a save and load.
        /// </summary>
        public FormWindowState? WindowState { get; set; }
        #endregion

        #region Save Activities Settings

        /// <summary>
        /// Gets or sets the activities save path
        /// </summary>
        public string ActivitiesSavePath { get; set; }

        /// <summary>
        /// Gets or sets the reports save path
        /// </summary>
        public string ReportsSavePath { get; set; }

        #endregion

        #region Fragmentation Settings

        /// <summary>
        /// Gets or sets the percentage that starts it to be medium
        /// </summary>
        public int MediumFragmentationStart { get; set; }

        /// <summary>
        /// Gets or sets the percentage that starts it to be high
        /// </summary>
        public int HighFragmentationStart { get; set; }

        /// <summary>
        /// The getter rebuilds the same packed ARGB value on every read and the setter stores
        /// nothing, so values assigned by SetDefaults or read from XML do not change the result.
        /// For (112, 173, 71) with full alpha, ToArgb packs 0xFF70AD47, which as a signed int is
        /// -9392825.
        /// </summary>
        public int LowFragmentationColor
        {
            get
            {
                return System.Drawing.Color.FromArgb(112, 173, 71).ToArgb();
            }
            set
            {

            }
        }

        public int MediumFragmentationColor
        {
            get
            {
                // Same pattern: (255, 192, 0) with full alpha packs to 0xFFFFC000, which is -16384
                // as a signed int.
                return System.Drawing.Color.FromArgb(255, 192, 0).ToArgb();
            }
            set
            {

            }
        }

        public int HighFragmentationColor
        {
            get
            {
                // Same pattern: (192, 80, 77) with full alpha packs to 0xFFC0504D, which is
                // -4173747 as a signed int.
                return System.Drawing.Color.FromArgb(192, 80, 77).ToArgb();
            }
            set
            {

            }
        }

        #endregion

        #region Index Settings

        /// <summary>
        /// Gets or sets wether to check for indexes
        /// </summary>
        public bool AutoCheckIndexes { get; set; }

        /// <summary>
        /// Gets or sets the percentage from which to check
        /// </summary>
        public int AutoCheckIndexesAbove { get; set; }

        /// <summary>
        /// Show low fragmentation indexes in the treelist
        /// </summary>
        public bool ShowLowFragmentation { get; set; }

        /// <summary>
        /// Show moderate fragmentation indexes in the treelist
        /// </summary>
        public bool ShowMediumFragmentation { get; set; }

        /// <summary>
        /// Show high fragmentation indexes in the treelist
        /// </summary>
        public bool ShowHighFragmentation { get; set; }

        #endregion

        #region Report Settings

        /// <summary>
        /// Default state of Include column headers checkbox
        /// </summary>
        public bool IncludeColumnHeaders { get; set; }

        /// <summary>
        /// Default state of Author checkbox
        /// </summary>
        public bool Author { get; set; }

        /// <summary>
        /// Default state of Date to report header checkbox
        /// </summary>
        public bool DateToHeader { get; set; }

        /// <summary>
        /// Default state of Legal checkbox
        /// </summary>
        public bool Legal { get; set; }

        /// <summary>
        /// Default state of Author name textbox
        /// </summary>
        public string AuthorText { get; set; }

        /// <summary>
        /// Default state of Legal information textbox
        /// </summary>
        public string LegalText { get; set; }

        /// <summary>
        /// Gets or sets the date format type
        /// </summary>
        public int DateFormatType1 { get; set; }

        /// <summary>
        /// Default format type of reports
        /// </summary>
        public string DateFormatType { get; set; }

        #endregion

        #region Analysis Options

        /// <summary>
        /// Gets or sets the start of page count
        /// </summary>
        public int PagesAbove { get; set; }

        /// <summary>
        /// Gets or sets whether to analyse only length in pages
        /// </summary>
        public bool ShowPages { get; set; }

        /// <summary>
        /// Gets or sets whether to show duplicate queries
        /// </summary>
        public bool ShowDuplicate { get; set; }

        /// <summary>
        /// Gets or sets whether to show unused queries
        /// </summary>
        public bool ShowUnused { get; set; }

        /// <summary>
        /// Gets or sets the connection timeout in seconds
        /// </summary>
        public int ConnectionTimeout { get; set; }

        /// <summary>
        /// Gets or sets the execution timeout in seconds
        /// </summary>
        public int ExecutionTimeout { get; set; }

        /// <summary>
        /// Gets or sets whether to encrypt the database connection (recommended for online databases)
        /// </summary>
        public bool EncryptConnection { get; set; }

        /// <summary>
        /// Gets or sets the version number
        /// </summary>
        public int Version { get; set; }

        #endregion

        #region Updates
        /// <summary>
        /// SetDefaults turns CheckForUpdatesAtStartup and ShowPatches on; DontShowRenewal is not
        /// set there and so starts false.
        /// </summary>
        public bool CheckForUpdatesAtStartup { get; set; }
        public bool DontShowRenewal { get; set; }
        public bool ShowPatches { get; set; }
        #endregion

        #region Export Settings

        //Pdf
        public string PdfName { get; set; }
        public string PdfPath { get; set; }
        public PaperKind PdfPaperKind { get; set; }
        public ReportSizeUnits PdfSizeUnit { get; set; }
        public double PdfHeight { get; set; }
        public double PdfWidth { get; set; }
        public double PdfMarginTop { get; set; }
        public double PdfMarginBottom { get; set; }
        public double PdfMarginLeft { get; set; }
        public double PdfMarginRight { get; set; }
        public PageOrientation PdfPageOrientation { get; set; }
        public bool PdfTotalFragmentation { get; set; }
        public bool PdfTotalSpaceUsage { get; set; }
        public bool PdfTop10Clustered { get; set; }
        public bool PdfTop10ClusteredGrid { get; set; }
        public bool PdfTop10Nonclustered { get; set; }
        public bool PdfTop10NonclusteredGrid { get; set; }
        public bool PdfStatisticsIndexSize { get; set; }
        public bool PdfStatisticsFragmentation { get; set; }
        public bool PdfStatisticsDataGrid { get; set; }
        public bool PdfStatisticsRatio { get; set; }
        public bool PdfIndexPageDensity { get; set; }
        public bool PdfIndexDataGrid { get; set; }
        public bool PdfIndexFragments { get; set; }
        public bool PdfIndexSizeRatio { get; set; }

        //Image
        public string ImageName { get; set; }
        public string ImagePath { get; set; }
        public PaperKind ImagePaperKind { get; set; }
        public ReportSizeUnits ImageSizeUnit { get; set; }
        public double ImageHeight { get; set; }
        public double ImageWidth { get; set; }
        public double ImageMarginTop { get; set; }
        public double ImageMarginBottom { get; set; }
        public double ImageMarginLeft { get; set; }
        public double ImageMarginRight { get; set; }
        public PageOrientation ImagePageOrientation { get; set; }
        public bool ImageTotalFragmentation { get; set; }
        public bool ImageTotalSpaceUsage { get; set; }
        public bool ImageTop10Clustered { get; set; }
        public bool ImageTop10ClusteredGrid { get; set; }
        public bool ImageTop10Nonclustered { get; set; }
        public bool ImageTop10NonclusteredGrid { get; set; }
        public bool ImageStatisticsIndexSize { get; set; }
        public bool ImageStatisticsFragmentation { get; set; }
        public bool ImageStatisticsDataGrid { get; set; }
        public bool ImageStatisticsRatio { get; set; }
        public bool ImageIndexPageDensity { get; set; }
        public bool ImageIndexDataGrid { get; set; }
        public bool ImageIndexFragments { get; set; }
        public bool ImageIndexSizeRatio { get; set; }

        //Html
        public string HtmlName { get; set; }
        public string HtmlPath { get; set; }
        public PaperKind HtmlPaperKind { get; set; }
        public ReportSizeUnits HtmlSizeUnit { get; set; }
        public double HtmlHeight { get; set; }
        public double HtmlWidth { get; set; }
        public double HtmlMarginTop { get; set; }
        public double HtmlMarginBottom { get; set; }
        public double HtmlMarginLeft { get; set; }
        public double HtmlMarginRight { get; set; }
        public PageOrientation HtmlPageOrientation { get; set; }
        public bool HtmlTotalFragmentation { get; set; }
        public bool HtmlTotalSpaceUsage { get; set; }
        public bool HtmlTop10Clustered { get; set; }
        public bool HtmlTop10ClusteredGrid { get; set; }
        public bool HtmlTop10Nonclustered { get; set; }
        public bool HtmlTop10NonclusteredGrid { get; set; }
        public bool HtmlStatisticsIndexSize { get; set; }
        public bool HtmlStatisticsFragmentation { get; set; }
        public bool HtmlStatisticsDataGrid { get; set; }
        public bool HtmlStatisticsRatio { get; set; }
        public bool HtmlIndexPageDensity { get; set; }
        public bool HtmlIndexDataGrid { get; set; }
        public bool HtmlIndexFragments { get; set; }
        public bool HtmlIndexSizeRatio { get; set; }

        #endregion

        #region Checks
        /// <summary>
        /// The defaults turn on all three of the plain checks but only the high tree check.
        /// </summary>
        public bool HighChecked { get; set; }
        public bool MedChecked { get; set; }
        public bool LowChecked { get; set; }
        public bool HighTreeChecked { get; set; }
        public bool MedTreeChecked { get; set; }
        public bool LowTreeChecked { get; set; }
        public bool NeedRebuild { get; set; }
        public bool NeedReogranize { get; set; }
        #endregion

        /// <summary>
        /// Save raises this only when invokeOnChanged is true. XmlSerializer does not write events,
        /// so a loaded instance starts with no subscribers.
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Value of the Skin setting
        /// </summary>
        public string Theme
        {
            // Theme and Skin share one value; because both are public properties, the same value
            // is written as both a Skin and a Theme element.
            get
            {
                return Skin;
            }
            set
            {
                Skin = value;
            }
        }

        /// <summary>
        /// SetDefaults turns this on.
        /// </summary>
        public bool TelemetryOn { get; set; }

        /// <summary>
        /// Raised on every successful serialization, including Save(false), after the data is
        /// written and while the writer is still open.
        /// </summary>
        public event Action TelemetryOptionsChanged;

        /// <summary>
        /// Saves Settings without triggering the Changed event
        /// </summary>
        public void SaveUpdaterOptions()
        {
            // Does the same as SaveWithoutRefresh; both still raise TelemetryOptionsChanged.
            Save(false);
        }

        /// <inheritdoc />
        public void Save(bool invokeOnChanged = true)
        {
            // A failure in folder creation, in serialization or in a handler of either event is
            // logged and rethrown as ApplicationException, with the original as the inner
            // exception.
            try
            {
                string path = Path.GetDirectoryName(FilePath);
                if (!Directory.Exists(path))
                {
                    Directory.CreateDirectory(path);
                }

                XmlSerializer serializer = new XmlSerializer(typeof(Settings));

                // The file is truncated and rewritten with the full current state, not merged with
                // what was there.
                using (TextWriter writer = new StreamWriter(FilePath))
                {
                    serializer.Serialize(writer, this);
                    TelemetryOptionsChanged?.Invoke();
                }

                // Changed fires only after the writer is disposed, so subscribers run after the
                // file is closed.
                if (invokeOnChanged)
                {
                    OnChanged();
                }
            }
            catch (Exception e)
            {
                Logger.Error("Cannot save settings.\r\n{0}", e);
                throw new ApplicationException(Properties.Resources.CannotSaveSettingsExceptionMessage, e);
            }
        }

        /// <summary>
        /// Saves settings without triggering OnChange event
        /// </summary>
        public void SaveWithoutRefresh()
        {
            // Does the same as SaveUpdaterOptions.
            Save(false);
        }

        /// <summary>
        /// Loads setting from file
        /// </summary>
        /// <returns>Settings object</returns>
        public static Settings Load()
        {
            // Always returns an instance. Any exception from migration, default-file creation or
            // parsing is logged, and the caller gets a new defaulted Settings that is not written
            // back.
            try
            {
                // Migration runs first so that a migrated legacy file already sits at FilePath
                // when the existence check below runs.
                CheckAndCopyLegacyFile();

                // On first run the defaults are written to disk, so the read below has a file to
                // open.
                if (!File.Exists(FilePath))
                {
                    CreateDefaultSettings();
                }

                // Deserialization runs the constructor first, so properties absent from the file
                // keep their defaults.
                XmlSerializer serializer = new XmlSerializer(typeof(Settings));

                using (StreamReader reader = new StreamReader(FilePath))
                {
                    return (Settings)serializer.Deserialize(reader);
                }
            }
            catch (Exception e)
            {
                Logger.Warning("Cannot load settings.\r\n{0}", e);
                // An unreadable file stays on disk until the next successful Save overwrites it.
                return new Settings();
            }
        }

        /// <summary>
        /// Used when settings should be set to default due to an exception
        /// </summary>
        private static void CreateDefaultSettings()
        {
            // Calls Save with its default argument, so OnChanged runs, but on a new instance that
            // has no subscribers; a save failure propagates to Load's catch.
            var settings = new Settings();
            settings.Save();
        }

        /// <summary>
        /// Called when settings are changed
        /// </summary>
        protected virtual void OnChanged()
        {
            // The null-conditional invoke means nothing happens when there are no subscribers.
            Changed?.Invoke(this, EventArgs.Empty);
        }
    }
}
