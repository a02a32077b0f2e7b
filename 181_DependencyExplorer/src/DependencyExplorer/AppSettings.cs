using System;
using SelsaRen.Common.Logging;
using SelsaRen.Common.Db;
using System.ComponentModel;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using DependencyExplorer.View.UI;
using DependencyExplorer.View.Styles.NodeStyle;
using DependencyExplorer.Model;

namespace DependencyExplorer
{
    /// <summary>
    /// XmlSerializer writes every public read/write instance property, so renaming one drops its
    /// saved value. Renaming the SelsaRenDEOptions root makes existing files fail to load and fall
    /// back to defaults. Internal, static and get-only properties such as AppDataFolder and
    /// Extension are not written.
    /// </summary>
    [Serializable]
    [XmlRootAttribute("SelsaRenDEOptions")]
    public class AppSettings
    {
        #region Fields
        // Singleton copy
        private static AppSettings m_instance;
        private string m_applicationPath;
        private Theme m_selectedTheme;
        private int m_selectedStyle;
        private int m_selectedDepth;
        private string m_optionsFileName;
        /// <summary>
        /// These folder caches are static, so they are shared by all instances and outlive Load
        /// replacing m_instance.
        /// </summary>
        private static string m_deAppDataFolder = null;
        private static string m_defaultDeFolder = null;
        private static string m_projectFolder = null;
        private static string m_deMyDocumentsFolder = null;
        // Analyze My Documents folder instance
        private static string m_analyzeMyDocumentsFolder = null;
        private string m_projectName = null;
        private string m_projectExtension = null;
        private string m_extension = null;
        // Set whether short table/view names are used
        private bool m_useShortName;
        // Include or exclude system objects 
        private bool m_isIncludeSystemObjects = false;
        // Includes all settings inside the Print option
        private PrintSettings m_settings;
        // Default print setting which contains all default settings for Print option field
        private PrintSettings m_defaultPrintSettings;
        // Print settings currently applied
        private PrintSettings m_currentPrint;
        // Stores the set of options/settings for the Options form
        private OptionsSettings m_optionsSettings;
        // Stores the set of default settings for the Options form
        private OptionsSettings m_defaultOptionSettings;
        private OptionsSettings m_exportProjectSettings = null;
        /// <summary>
        /// Default Analyze folder name
        /// </summary>
        private static string m_defaultaAnalyzeFolder = null;
        //Sets if the setting of including or excluding schema is changed
        private bool m_isSchemaIncludedChanged = false;

        #endregion

        #region Private Properties

        /// <summary>
        /// Get the options file name
        /// </summary>
        private string OptionsFile
        {
            get
            {
                // Reading this goes through AppDataFolder, which creates the folder on first use.
                return m_optionsFileName ?? (m_optionsFileName = AppDataFolder + "\\DEOptions.xml");
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes the Copy Constructor
        /// </summary>
        /// <param name="original"></param>
        public AppSettings(AppSettings original) : this()
        {
            // this() has already run SetCurrentColumnTheme with the defaults, so the column theme
            // reflects style 0 and White, not the style and theme copied here.
            original.CopyTo(this);
        }

        /// <summary>
        /// Initializes a new instance of the AppSettings class with default values.
        /// </summary>
        public AppSettings()
        {
            // XmlSerializer also calls this constructor when Load deserializes, so these three
            // steps run before any saved value is applied. SetCurrentColumnTheme must stay last
            // because it reads the style and theme that SetDefaults assigns. With the defaults,
            // style 0 and White, it picks ShapesAndColorsTheme.
            SetUpSettings();

            SetDefaults();

            SetCurrentColumnTheme();
        }

        #endregion

        #region Public Methods
        /// <summary>
        /// Sets the default values that will be displayed for the UI
        /// </summary>
        /// <remarks>Default values are hardcoded in this function contains default theme, style, dependency depth,
        /// tables layout,name of short names</remarks>
        private void SetDefaults()
        {
            //Sets the default theme as White
            m_selectedTheme = Theme.White;
            //Sets the default style
            m_selectedStyle = 0;
            //Sets the default depth
            m_selectedDepth = 1;
            //Sets default short names
            m_useShortName = true;
            //Sets excludes system objects
            m_isIncludeSystemObjects = false;
            //Sets default layout
            LayoutName = "Organic";
            ShowLabels = false;
            ShowDependencies = "All";
            ShowColumns = false;
            ShowColumnDependencies = false;
            ShowConstrains = false;
            //Sets no session
            LastSession = new CurrentSession();
        }

        /// <summary>
        /// This property stores the session id and the time of the session
        /// </summary>
        public CurrentSession LastSession { get; set; }

        /// <summary>
        /// Themes used for DE tables and other outlook parts
        /// </summary>
        public Theme SelectedTheme
        {
            get
            {
                return m_selectedTheme;
            }
            set
            {
                m_selectedTheme = value;
            }
        }

        /// <summary>
        /// Styles used to layout DE tables style
        /// </summary>
        public int SelectedStyle
        {
            get
            {
                return m_selectedStyle;
            }
            set
            {
                m_selectedStyle = value;
            }
        }

        /// <summary>
        /// Depth used by DE when tables are added or existing layout is expanded
        /// </summary>
        public int SelectedDepth
        {
            get
            {
                return m_selectedDepth;
            }
            set
            {
                m_selectedDepth = value;
            }
        }


        /// <summary>
        /// Set whether to include system objects to the DE dependency analysis
        /// </summary>
        public bool IsIncludeSystemObjects
        {
            get { return m_isIncludeSystemObjects; }
            set { m_isIncludeSystemObjects = value; }
        }

        /// <summary>
        /// Sets if the setting of including or excluding schema is changed
        /// </summary>
        public bool IsSchemaIncludedChanged
        {
            get { return m_isSchemaIncludedChanged; }
            set { m_isSchemaIncludedChanged = value; }
        }

        public bool IsPrintPreview { get; set; }

        /// <summary>
        /// Defines if columns are shown in the diagram
        /// </summary>
        public bool ShowColumns { get; set; }

        /// <summary>
        /// Defines if column dependencies are shown in the diagram
        /// </summary>
        public bool ShowColumnDependencies { get; set; }

        /// <summary>
        /// Defines how constrains are presented in the diagram
        /// </summary>
        public bool ShowConstrains { get; set; }

        /// <summary>
        /// Defines if labels are shown in the diagram
        /// </summary>
        public bool ShowLabels { get; set; }

        /// <summary>
        /// Defines layout name
        /// </summary>
        public string LayoutName { get; set; }

        /// <summary>
        /// Defines if all or existed dependencies are shown
        /// </summary>
        public string ShowDependencies { get; set; }

        /// <summary>
        /// Set whether short table/view names are used
        /// </summary>
        public bool UseShortName
        {
            get { return m_useShortName; }
            set { m_useShortName = value; }
        }

        /// <summary>
        /// Print Settings which contain all values for options in Print option in General settings
        /// </summary>
        public PrintSettings Settings
        {
            get { return m_settings; }
            set { m_settings = value; }

        }

        /// <summary>
        /// Print default Settings which contain all default values for options in Print option in General settings
        /// </summary>
        public PrintSettings DefaultPrintSettings
        {
            get { return m_defaultPrintSettings; }
            set { m_defaultPrintSettings = value; }

        }

        /// <summary>
        /// Print Settings which applies all values for options in Print option in General settings
        /// </summary>
        [Browsable(false)]
        public PrintSettings CurrentPrint
        {
            // Browsable(false) only hides this from property grids, and XmlSerializer still writes
            // it.
            get { return m_currentPrint; }
            set { m_currentPrint = value; }
        }

        /// <summary>
        /// Gets a shared static instance of the <see cref="AppSettings"/> class.
        /// </summary>
        public static AppSettings Instance
        {
            get
            {
                // The first access builds an instance with defaults, and Load may later replace
                // it.
                return m_instance ?? (m_instance = new AppSettings());
            }
        }

        /// <summary>
        /// Returns the application data folder for DE
        /// </summary>
        public string AppDataFolder
        {
            get
            {
                // Cached in a static field, so changing DefaultDeFolder after the first read does
                // not move this folder. CreateDirectory also creates the parent folders and does
                // nothing when the folder already exists.
                if (String.IsNullOrEmpty(m_deAppDataFolder))
                {
                    //Only DE folder, SettingsFile.xml is stored under user shell folder Application Data
                    m_deAppDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), DefaultDeFolder);
                    //Create dir
                    Directory.CreateDirectory(m_deAppDataFolder);
                }
                return m_deAppDataFolder;
            }
        }

        /// <summary>
        /// Returns the project extension for dependency explorer
        /// </summary>
        public string ProjectExtension
        {
            get
            {
                // Only the exact, case-sensitive name "Analyze" selects .axap, and null, empty or
                // any other name gives .axde. The value is a file dialog filter: display text, a
                // pipe, then the pattern.
                if (String.IsNullOrEmpty(m_projectName))
                {
                    m_projectExtension = "(*.axde)|*.axde";
                }
                else if (m_projectName.Equals("Analyze"))
                {
                    m_projectExtension = "(*.axap)|*.axap";
                }
                else
                {
                    m_projectExtension = "(*.axde)|*.axde";
                }

                return m_projectExtension;
            }
        }

        /// <summary>
        /// Returns the project extension for dependency explorer
        /// </summary>
        public string Extension
        {
            get
            {
                // Same rule as ProjectExtension: "Analyze" gives ".axap", and everything else
                // gives ".axde".
                if (String.IsNullOrEmpty(m_projectName))
                {
                    m_extension = ".axde";
                }
                else if (m_projectName.Equals("Analyze"))
                {
                    m_extension = ".axap";
                }
                else
                {
                    m_extension = ".axde";
                }

                return m_extension;
            }
        }

        /// <summary>
        /// Default Dependency Explorer folder name
        /// </summary>
        public static string DefaultDeFolder
        {
            get
            {
                // Setting null or empty restores this default on the next read. The value is a
                // relative path, combined later under LocalApplicationData and My Documents.
                if (String.IsNullOrEmpty(m_defaultDeFolder))
                {
                    m_defaultDeFolder = "SelsaRen\\SelsaRenDependencyExplorer";
                }

                return m_defaultDeFolder;
            }
            set
            {
                m_defaultDeFolder = value;
            }
        }

        /// <summary>
        /// Default Analyze folder name
        /// </summary>
        public static string DefaultAnalyzeFolder
        {
            get
            {
                if (String.IsNullOrEmpty(m_defaultaAnalyzeFolder))
                {
                    m_defaultaAnalyzeFolder = "SelsaRen\\SelsaRen Analyze";
                }

                return m_defaultaAnalyzeFolder;
            }
            set
            {
                m_defaultaAnalyzeFolder = value;
            }
        }

        /// <summary>
        /// Project name so we can load DE or Analyze  
        /// </summary>
        public string ProjectName
        {
            get
            {
                // Null or empty reads as "DependencyExplorer" and is stored. ProjectExtension and
                // Extension still map that name to .axde.
                if (String.IsNullOrEmpty(m_projectName))
                {
                    m_projectName = "DependencyExplorer";
                }

                return m_projectName;
            }
            set
            {
                m_projectName = value;
            }
        }

        /// <summary>
        /// Save m_instance to Application Data folder
        /// </summary>
        public void Save()
        {
            // Save always writes Instance, not necessarily the object it is called on.
            AppSettings appSettings = Instance;

            // Create a new serializer
            XmlSerializer xSerializer = new XmlSerializer(Instance.GetType());

            // Create writer
            XmlWriter writer = null;

            // XmlWriter.Create overwrites DEOptions.xml before serializing. Errors are logged and
            // not rethrown, so callers cannot tell that a save failed.
            try
            {
                // Crate XML writer
                writer = XmlWriter.Create(OptionsFile);

                // Serialize app settings with an XML writer
                xSerializer.Serialize(writer, Instance);
            }
            catch (Exception ex)
            {
                // Log exception
                Logger.Exception(ex);
            }
            finally
            {
                // Check if not null
                if (writer != null)
                {
                    // Close
                    writer.Flush();
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// Project folder location
        /// </summary>
        public string ProjectFolder
        {
            get
            {
                // An empty folder falls back to the My Documents DE folder, which is created on
                // that first read.
                if (String.IsNullOrEmpty(m_projectFolder))
                {
                    m_projectFolder = DEMyDocumentsFolder;
                }

                return m_projectFolder;
            }
            set
            {
                // An instance property over a static field, so a value set here, including one set
                // by deserialization, applies to every AppSettings object.
                m_projectFolder = value;
            }
        }

        /// <summary>
        /// Default Dependency Explorer folder under My Documents
        /// </summary>
        public static string DEMyDocumentsFolder
        {
            get
            {
                // Cached statically like AppDataFolder. Personal is the user's My Documents
                // folder.
                if (String.IsNullOrEmpty(m_deMyDocumentsFolder))
                {
                    m_deMyDocumentsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DefaultDeFolder);

                    Directory.CreateDirectory(m_deMyDocumentsFolder);
                }

                return m_deMyDocumentsFolder;
            }
        }

        /// <summary>
        /// Default Analyze folder under My Documents
        /// </summary>
        public static string AnalyzeMyDocumentsFolder
        {
            get
            {
                if (String.IsNullOrEmpty(m_analyzeMyDocumentsFolder))
                {
                    m_analyzeMyDocumentsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), DefaultAnalyzeFolder);

                    Directory.CreateDirectory(m_analyzeMyDocumentsFolder);
                }

                return m_analyzeMyDocumentsFolder;
            }
        }

        /// <summary>
        /// Application path property refers to the location where DE is opened from
        /// </summary>
        public string ApplicationPath
        {
            get
            {
                // ApplicationPath is public and writable, so it is saved to DEOptions.xml. A
                // loaded value is returned as is, and the assembly folder is only computed while
                // the field is null.
                if (m_applicationPath != null)
                {
                    return m_applicationPath;
                }
                m_applicationPath = typeof(AppSettings).Assembly.Location;

                // Strips the file name, so "C:\Tools\DE\Explorer.dll" gives "C:\Tools\DE". An
                // empty Location makes appIndex -1, and Substring then throws
                // ArgumentOutOfRangeException.
                var appIndex = m_applicationPath.LastIndexOf('\\');

                m_applicationPath = m_applicationPath.Substring(0, appIndex);

                return m_applicationPath;
            }
            set
            {
                m_applicationPath = value;
            }
        }

        /// <summary>
        /// Stores the set of options/settings for the Options form
        /// </summary>
        internal OptionsSettings OptionsSettings
        {
            // Internal, so XmlSerializer skips it. After Load the options-form settings are the
            // defaults from SetUpSettings, not values from the file.
            get { return m_optionsSettings; }
            set { m_optionsSettings = value; }
        }

        /// <summary>
        /// Stores the set of default settings for the Options form
        /// </summary>
        internal OptionsSettings DefaultOptionSettings
        {
            get { return m_defaultOptionSettings; }
            set { m_defaultOptionSettings = value; }
        }

        /// <summary>
        /// Stores the set project settings which will be saved to provided project file
        /// </summary>
        internal OptionsSettings ExportProjectSettings
        {
            get { return m_exportProjectSettings; }
            set { m_exportProjectSettings = value; }
        }

        /// <summary>
        /// Loads instance from a Application Data folder
        /// </summary>
        public void Load()
        {
            // Get instance
            AppSettings settings = Instance;

            // If file doesn't exist
            if (!File.Exists(OptionsFile))
            {
                // Set default previous parameters
                SetDefaults();
            }
            else
            {
                // Create a new serializer
                XmlSerializer serializer = new XmlSerializer(typeof(AppSettings));

                // Create a new instance of the Reader object
                XmlReader reader = null;

                // Deserialization builds the object through the constructor and then sets the
                // saved properties, and SetCurrentColumnTheme is not run again, so the column
                // theme still matches the defaults. The result replaces the shared m_instance, and
                // references to Instance taken before Load keep the old object. A corrupt or
                // unreadable file is logged and replaced by defaults, and no exception leaves
                // Load. When the file is missing, SetDefaults resets only this object.
                try
                {
                    // Create XML reader
                    reader = XmlReader.Create(OptionsFile);

                    // Deserialize XML file to AppSettings
                    m_instance = serializer.Deserialize(reader) as AppSettings;
                }
                catch (Exception ex)
                {
                    // Init new settings
                    m_instance = new AppSettings();

                    // Log exception
                    Logger.Exception(ex);
                }
                finally
                {
                    if (reader != null)
                    {
                        // Close
                        reader.Close();
                    }
                }
            }
        }

        /// <summary>
        /// Update the current settings
        /// </summary>
        /// <param name="options"></param>
        public void CopyTo(AppSettings options)
        {
            // Only depth, style, theme, print settings and the system-object flag are copied.
            // Layout, labels, column options, short names and options-form settings keep the
            // target's values.
            options.SelectedDepth = SelectedDepth;
            options.SelectedStyle = SelectedStyle;
            options.SelectedTheme = SelectedTheme;
            options.Settings = m_settings;
            options.IsIncludeSystemObjects = IsIncludeSystemObjects;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Creates objects for all settings and each settings option
        /// </summary>
        public void SetUpSettings()
        {
            // m_settings and m_defaultPrintSettings are separate objects with the same defaults,
            // so edits to the working print settings leave the reset values untouched.
            // m_currentPrint and m_exportProjectSettings start without defaults applied.
            m_settings = new PrintSettings();
            m_settings.DefaultPrintSettings();

            m_defaultPrintSettings = new PrintSettings();
            m_defaultPrintSettings.DefaultPrintSettings();

            m_currentPrint = new PrintSettings();

            m_optionsSettings = new OptionsSettings();
            m_optionsSettings.SetDefaultOptionSettings();

            m_defaultOptionSettings = new OptionsSettings();
            m_defaultOptionSettings.SetDefaultOptionSettings();

            m_exportProjectSettings = new OptionsSettings();

        }

        /// <summary>
        /// Set current GNodeStyleIcons for Diagram object
        /// </summary>
        public void SetCurrentColumnTheme()
        {
            // Writes a process-wide static, so constructing any AppSettings, whether a copy or a
            // deserialized one, changes the current column theme. Style 1 (Icons) has Dark, White
            // and Blue variants, and every other style only tells Dark from the rest.
            if (m_selectedStyle == 1) //Icons
            {
                if (m_selectedTheme == Theme.Dark)
                {
                    ShowColumnsTheme.CurrentTheme = ShowColumnsTheme.DarkTheme;
                }
                else if (m_selectedTheme == Theme.White)
                {
                    ShowColumnsTheme.CurrentTheme = ShowColumnsTheme.WhiteTheme;
                }
                else
                {
                    ShowColumnsTheme.CurrentTheme = ShowColumnsTheme.BlueTheme;
                }
            }
            else
            {
                if (m_selectedTheme == Theme.Dark)
                {
                    ShowColumnsTheme.CurrentTheme = ShowColumnsTheme.ShapesAndColorsDarkTheme;
                }
                else
                {
                    ShowColumnsTheme.CurrentTheme = ShowColumnsTheme.ShapesAndColorsTheme;
                }
            }
        }
        #endregion
    }
}
