/*
 * Keeps the application's user options in one lazily created shared instance, which XmlSerializer
 * reads from and writes to DEOptions.xml under the local application data folder. Every
 * constructor call, including the one XmlSerializer makes, builds fresh print and option objects,
 * applies defaults and pushes style and theme into the shared column theme. Values from the file
 * then overwrite those defaults. Load replaces the shared instance with the deserialized copy, or
 * with a fresh default one if reading fails. Save writes the shared instance and then raises
 * TelemetryOptionsChanged. The folder properties cache their paths in static fields and create the
 * directories on first read.
 */
using System;
using System.IO;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.ReactiveTelemetry;
using SelsaRen.Common.DependencyExplorer.View.UI;
using SelsaRen.Common.Logging;
using SelsaRen.Common.DependencyExplorer.Model;

namespace SelsaRen.Common.DependencyExplorer
{
	[Serializable]
    [XmlRoot("SelsaRenDEOptions")]
    public class AppSettings : ITelemetryOptions
    {
		private Model.PrintSettings m_currentPrint;
		private static string m_deAppDataFolder;
		static string m_defaultDeFolder;
		private static string m_defaultaAnalyzeFolder;
		private static string m_analyzeMyDocumentsFolder;
		private Model.PrintSettings m_defaultPrintSettings;
		private static string m_deMyDocumentsFolder;
		private OptionsSettings m_defaultOptionSettings;
		private OptionsSettings m_exportProjectSettings;
		private string m_extension;
		private int m_selectedDepth;
		private Theme m_selectedTheme;
		int m_selectedStyle;
		/// <summary>
		/// Backing field for Instance; Load reassigns it, so references obtained before Load keep
		/// pointing at the earlier object.
		/// </summary>
		private static AppSettings m_instance;
		private bool m_isIncludeSystemObjects;
		private bool m_isSchemaIncludedChanged;
		private OptionsSettings m_optionsSettings;
		string m_optionsFileName;
		private string m_projectExtension;
		private string m_projectName;
		private Model.PrintSettings m_settings;
		private bool m_useShortName;
		private string m_applicationPath;
		/// <summary>
		/// Static, so setting ProjectFolder on any instance changes it for all of them.
		/// </summary>
		private static string m_projectFolder;

		public MsSQLConnectionInfo LastSession { get; set; }
		public string ShowDependencies { get; set; }
		public bool ShowColumns { get; set; }
		public bool ShowColumnDependencies { get; set; }
		public string LayoutName { get; set; }
		public bool ShowConstrains { get; set; }
		public bool ShowLabels { get; set; }
		public bool IsPrintPreview { get; set; }
		public event System.Action TelemetryOptionsChanged;
		public bool TelemetryOn { get; set; }

		[System.ComponentModel.Browsable(false)]
		public PrintSettings CurrentPrint
		{
			get { return m_currentPrint; }
			set { m_currentPrint = value; }
		}

		public string AppDataFolder
		{
			get
			{
				// Cached for the process lifetime, so DefaultDeFolder must be set before the first
				// read to have any effect; CreateDirectory does nothing when the folder already
				// exists.
				if (string.IsNullOrEmpty(m_deAppDataFolder))
				{
					m_deAppDataFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
						DefaultDeFolder);
					Directory.CreateDirectory(m_deAppDataFolder);
				}
				return m_deAppDataFolder;
			}
		}

		public static string DefaultDeFolder
		{
			get
			{
				if (string.IsNullOrEmpty(m_defaultDeFolder))
					m_defaultDeFolder = @"SelsaRen\SelsaRenDependencyExplorer";
				return m_defaultDeFolder;
			}
			// Assigning null or empty makes the getter fall back to the built-in relative path on
			// its next read.
			set { m_defaultDeFolder = value; }
		}

		public static string DefaultAnalyzeFolder
		{
			get
			{
				if (string.IsNullOrEmpty(m_defaultaAnalyzeFolder))
					m_defaultaAnalyzeFolder = @"SelsaRen\SelsaRen Analyze";
				return m_defaultaAnalyzeFolder;
			}
			set { m_defaultaAnalyzeFolder = value; }
		}

		public string ApplicationPath
		{
			get
			{
				if (m_applicationPath == null)
				{
					// Cuts the assembly path at its last backslash, for example
					// C:\App\bin\Tool.dll becomes C:\App\bin.
					m_applicationPath = typeof(AppSettings).Assembly.Location;
					int lastIndexOfBackSlash = m_applicationPath.LastIndexOf('\\');
					m_applicationPath = m_applicationPath.Substring(0, lastIndexOfBackSlash);
				}
				return m_applicationPath;
			}
			set { m_applicationPath = value; }
		}

		public static string AnalyzeMyDocumentsFolder
		{
			get
			{
				if (string.IsNullOrEmpty(m_analyzeMyDocumentsFolder))
				{
					// SpecialFolder.Personal is the user's Documents folder, so this resolves to
					// Documents plus the relative analyze folder.
					m_analyzeMyDocumentsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
					DefaultAnalyzeFolder);
					Directory.CreateDirectory(m_analyzeMyDocumentsFolder);
				}
				return m_analyzeMyDocumentsFolder;
			}
		}

		public Model.PrintSettings DefaultPrintSettings
		{
			get { return m_defaultPrintSettings; }
			set { m_defaultPrintSettings = value; }
		}

		public static string DEMyDocumentsFolder
		{
			get
			{
				if (string.IsNullOrEmpty(m_deMyDocumentsFolder))
				{
					m_deMyDocumentsFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal),
						DefaultDeFolder);
					Directory.CreateDirectory(m_deMyDocumentsFolder);
				}
				return m_deMyDocumentsFolder;
			}
		}

		internal OptionsSettings DefaultOptionSettings
		{
			get { return m_defaultOptionSettings; }
			set { m_defaultOptionSettings = value; }
		}

		internal OptionsSettings ExportProjectSettings
		{
			get { return m_exportProjectSettings; }
			set { m_exportProjectSettings = value; }
		}

		public string Extension
		{
			get
			{
				// Recomputed on every read; only the exact, case-sensitive name "Analyze" gives
				// .axap, while null, empty or any other name gives .axde.
				if (string.IsNullOrEmpty(m_projectName))
					m_extension = ".axde";
				else if (m_projectName.Equals("Analyze"))
					m_extension = ".axap";
				else
					m_extension = ".axde";
				return m_extension;
			}
		}

		public static AppSettings Instance
		{
			get { return m_instance ?? (m_instance = new AppSettings()); }
		}

		public bool IsIncludeSystemObjects
		{
			get { return m_isIncludeSystemObjects; }
			set { m_isIncludeSystemObjects = value; }
		}

		public bool IsSchemaIncludedChanged
		{
			get { return m_isSchemaIncludedChanged; }
			set { m_isSchemaIncludedChanged = value; }
		}

		internal OptionsSettings OptionsSettings
		{
			get { return m_optionsSettings; }
			set { m_optionsSettings = value; }
		}

		/// <summary>
		/// Cached after the first read, so later changes to AppDataFolder do not move the options
		/// file.
		/// </summary>
		string OptionsFile
		{
			get { return m_optionsFileName ?? (m_optionsFileName = AppDataFolder + @"\DEOptions.xml"); }
		}

		public string ProjectExtension
		{
			get
			{
				// Open and save dialog filter in "description|pattern" form, chosen by the same
				// rule as Extension.
				if (string.IsNullOrEmpty(m_projectName))
					m_projectExtension = @"(*.axde)|*.axde";
				else if (m_projectName.Equals("Analyze"))
					m_projectExtension = "(*.axap)|*.axap";
				else
					m_projectExtension = @"(*.axde)|*.axde";
				return m_projectExtension;
			}
		}

		public string ProjectFolder
		{
			get
			{
				if (string.IsNullOrEmpty(m_projectFolder))
					m_projectFolder = DEMyDocumentsFolder;
				return m_projectFolder;
			}
			set { m_projectFolder = value; }
		}

		public string ProjectName
		{
			get
			{
				// An empty or null name is replaced with the default on read, which also stops
				// Extension from seeing an empty name afterwards.
				if (string.IsNullOrEmpty(m_projectName))
					m_projectName = "DependencyExplorer";
				return m_projectName;
			}
			set { m_projectName = value; }
		}

		public int SelectedDepth
		{
			get { return m_selectedDepth; }
			set { m_selectedDepth = value; }
		}

		public int SelectedStyle
		{
			get { return m_selectedStyle; }
			set { m_selectedStyle = value; }
		}

		public Theme SelectedTheme
		{
			get { return m_selectedTheme; }
			set { m_selectedTheme = value; }
		}

		public Model.PrintSettings Settings
		{
			get { return m_settings; }
			set { m_settings = value; }
		}

		public bool UseShortName
		{
			get { return m_useShortName; }
			set { m_useShortName = value; }
		}

		/// <summary>
		/// The default constructor runs first, so every member that CopyTo skips keeps its default
		/// value.
		/// </summary>
		public AppSettings(AppSettings original)
			: this()
		{
			original.CopyTo(this);
		}

		/// <summary>
		/// SetCurrentColumnTheme must run after SetDefaults, so a new object applies White with
		/// style 0, which selects ShapesAndColorsTheme.
		/// </summary>
		public AppSettings()
		{
			SetUpSettings();
			SetDefaults();
			SetCurrentColumnTheme();
		}

		/// <summary>
		/// Copies only depth, style, theme, print settings, the system-objects flag and telemetry;
		/// layout, the show flags, short names and LastSession are not copied, and the column theme
		/// is not reapplied.
		/// </summary>
		public void CopyTo(AppSettings options)
		{
			options.SelectedDepth = SelectedDepth;
			options.SelectedStyle = SelectedStyle;
			options.SelectedTheme = SelectedTheme;
			options.Settings = m_settings;
			options.IsIncludeSystemObjects = IsIncludeSystemObjects;
			options.TelemetryOn = TelemetryOn;
		}

		public void Load()
		{
			AppSettings tempOptions = Instance;
			// With no file, SetDefaults resets this object, and the shared instance is left as it
			// was.
			if (!File.Exists(OptionsFile))
			{
				SetDefaults();
				return;
			}
			XmlSerializer serializer = new XmlSerializer(typeof(AppSettings));
			XmlReader xmlReader = null;
			try
			{
				xmlReader = XmlReader.Create(OptionsFile);
				// XmlSerializer fills only public read-write properties, so read-only, internal
				// and static members keep the values the constructor gave them.
				m_instance = serializer.Deserialize(xmlReader) as AppSettings;
			}
			catch (Exception ex)
			{
				// Any read or parse failure leaves a fresh default object as the shared instance
				// and logs the exception.
				m_instance = new AppSettings();
				Logger.Exception(ex);
			}
			finally
			{
				// Runs on both paths, so the file handle is released even after a failed read.
				if (xmlReader != null)
					xmlReader.Close();
			}
		}

		public void Save()
		{
			AppSettings tempOptions = Instance;
			XmlSerializer serializer = new XmlSerializer(Instance.GetType());
			XmlWriter xmlWriter = null;
			try
			{
				// XmlWriter.Create replaces any existing options file.
				xmlWriter = XmlWriter.Create(OptionsFile);
				serializer.Serialize(xmlWriter, Instance);
			}
			catch (Exception ex)
			{
				Logger.Exception(ex);
			}
			finally
			{
				if (xmlWriter != null)
				{
					xmlWriter.Flush();
					xmlWriter.Close();
				}
			}
			// Raised after the writer is closed and whether or not the write succeeded, so
			// subscribers can re-read TelemetryOn.
			TelemetryOptionsChanged?.Invoke();
		}

		public void SetCurrentColumnTheme()
		{
			// Style 1 chooses Dark, White or, for any other theme, Blue; every other style only
			// distinguishes Dark from the rest. Because CurrentTheme is shared, the latest call
			// wins, and values set by deserialization take effect only when this runs again.
			if (m_selectedStyle == 1)
			{
				if (m_selectedTheme == Theme.Dark)
				{
					global::DependencyExplorer.View.Styles.NodeStyle.ShowColumnsTheme.CurrentTheme =
					global::DependencyExplorer.View.Styles.NodeStyle.ShowColumnsTheme.DarkTheme;
				}
				else
					if (m_selectedTheme == Theme.White)
				{
					global::DependencyExplorer.View.Styles.NodeStyle.ShowColumnsTheme.CurrentTheme =
					global::DependencyExplorer.View.Styles.NodeStyle.ShowColumnsTheme.WhiteTheme;
				}
				else
				{
					global::DependencyExplorer.View.Styles.NodeStyle.ShowColumnsTheme.CurrentTheme =
					global::DependencyExplorer.View.Styles.NodeStyle.ShowColumnsTheme.BlueTheme;
				}
			}
			else
			{
				if (m_selectedTheme == Theme.Dark)
				{
					global::DependencyExplorer.View.Styles.NodeStyle.ShowColumnsTheme.CurrentTheme =
					 global::DependencyExplorer.View.Styles.NodeStyle.ShowColumnsTheme.ShapesAndColorsDarkTheme;
				}
				else
				{
					global::DependencyExplorer.View.Styles.NodeStyle.ShowColumnsTheme.CurrentTheme =
					 global::DependencyExplorer.View.Styles.NodeStyle.ShowColumnsTheme.ShapesAndColorsTheme;
				}
			}
		}

		public void SetUpSettings()
		{
			// Both print objects start from their own defaults, while m_currentPrint and
			// m_exportProjectSettings are left freshly constructed without defaults.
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
		/// Replaces LastSession with a new connection info object, which discards any previous
		/// connection details.
		/// </summary>
		private void SetDefaults()
		{
			m_selectedTheme = Theme.White;
			m_selectedStyle = 0;
			m_selectedDepth = 1;
			m_useShortName = true;
			m_isIncludeSystemObjects = false;
			LayoutName = "Organic";
			ShowLabels = false;
			ShowDependencies = "All";
			ShowColumns = false;
			ShowColumnDependencies = false;
			ShowConstrains = false;
			LastSession = new MsSQLConnectionInfo();
			TelemetryOn = true;
		}
	}
}
