/*
 * Keeps the editor's user settings in one shared Configuration object, which INSTANCE loads lazily
 * from an XML file in the temp folder and replaces with defaults when the file is missing or fails
 * to load. Each property setter raises PropertyChanged for data binding. While SaveConfigFile is
 * true, each setter also writes the whole singleton back through SerializerHelper.Save. Loading
 * switches SaveConfigFile off, so any setter called during the load neither writes the file nor
 * re-enters INSTANCE. A static Application.ApplicationExit handler writes the file at exit only
 * when none exists yet, and a SerializerHelper.OnSaving handler refreshes the shortcut collection
 * before a write.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.MergeDiff.Commands.Shortcuts;
using static SelsaRen.Common.MergeDiff.UI.Classes.Enums;
using SelsaRen.Common.MergeDiff.Utils;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Common.MergeDiff.Configuration
{
    /// <summary>
    /// IBindableComponent gives the settings object its own BindingContext and DataBindings, so
    /// WinForms bindings can be attached to it, and INotifyPropertyChanged lets bound controls
    /// refresh whenever a setter runs.
    /// </summary>
    public class Configuration : System.ComponentModel.INotifyPropertyChanged, IBindableComponent
    {
        /// <summary>
        /// Tells the program should it save a config file.
        /// </summary>
        public static bool SaveConfigFile { get; set; } = true;

        /// <summary>
        /// Singleton backing field: null until INSTANCE is first read, and nothing here resets it
        /// afterwards.
        /// </summary>
        private static Configuration config = null;
        /// <summary>
        /// Only a file name; INSTANCE joins it with Path.GetTempPath() to build s_configPath.
        /// </summary>
        private const string ConfigurationPath = "MergeDiff.Configuration.xml";


        /// <summary>
        /// Only the first INSTANCE read sets this, and Application_ApplicationExit and
        /// OnPropertyChanged use whatever value it holds at that moment.
        /// </summary>
        private static string s_configPath;

        private long m_bigFileSize = 0;
        private bool m_cacheResults;
        /// <summary>
        /// Both folder settings start at the user's temp directory until a loaded file or a setter
        /// replaces them.
        /// </summary>
        private string m_cacheFolder = Path.GetTempPath();

        private MergeTool m_defaultConflictResolutionTool;

        private bool m_findEnabled;
        private bool m_ignoreEmptySpaces = false;
        private bool m_isMergePanelVisible;
        private string m_mergeFolder = Path.GetTempPath();
        private bool m_showDiffsOnly = false;
        private bool m_useBlocks;
        private bool m_wordWrap = false;

        private BindingContext m_context;
        private ControlBindingsCollection m_bindings;

        /// <summary>
        /// Unlike the other settings, this auto-property raises no PropertyChanged and triggers no
        /// save when assigned.
        /// </summary>
        public DifferenceReaderCleanupMode ComparisonCleanupMode { get; set; } = DifferenceReaderCleanupMode.Efficiency;

        /// <summary>
        /// Shortcuts is created here so that both fresh and deserialized objects start with a
        /// non-null collection, which SerializerHelper_OnSaving dereferences.
        /// </summary>
        public Configuration()
        {
            Shortcuts = new ShortcutsCollection();
        }

        /// <summary>
        /// Runs once, before the type is first used, so the exit handler is registered even if
        /// INSTANCE is never read.
        /// </summary>
        static Configuration()
        {
            Application.ApplicationExit += Application_ApplicationExit;
        }

        public long BigFileSize
        {
            get { return m_bigFileSize; }
            set
            {
                m_bigFileSize = value;
                OnPropertyChanged(nameof(BigFileSize));
            }
        }

        public string CacheFolder
        {
            get { return m_cacheFolder; }
            set
            {
                m_cacheFolder = value;
                OnPropertyChanged(nameof(CacheFolder));
            }
        }

        public bool CacheResults
        {
            get { return m_cacheResults; }
            set
            {
                m_cacheResults = value;
                OnPropertyChanged(nameof(CacheResults));
            }
        }

        public MergeTool DefaultConflictResolutionTool
        {
            get { return m_defaultConflictResolutionTool; }
            set
            {
                m_defaultConflictResolutionTool = value;
                OnPropertyChanged(nameof(DefaultConflictResolutionTool));
            }
        }

        /// <summary>
        /// Computed from the stored tool on every read and has no setter, so XmlSerializer skips
        /// it; assigning DefaultConflictResolutionTool raises a change only for that property's
        /// name.
        /// </summary>
        public string DefaultConflictResolutionToolFormattedString
        {
            get { return GetConflictResolutionToolFormattedString(m_defaultConflictResolutionTool); }
        }

        public bool FindEnabled
        {
            get { return m_findEnabled; }
            set
            {
                m_findEnabled = value;
                OnPropertyChanged(nameof(FindEnabled));
            }
        }

        public bool IgnoreEmptySpaces
        {
            get { return m_ignoreEmptySpaces; }
            set
            {
                m_ignoreEmptySpaces = value;
                OnPropertyChanged(nameof(IgnoreEmptySpaces));
            }
        }

        /// <summary>
        /// The first read builds the temp-folder path, loads the saved file or creates defaults,
        /// and subscribes to SerializerHelper.OnSaving; later reads return the cached object.
        /// </summary>
        public static Configuration INSTANCE
        {
            get
            {
                if (config == null)
                {
                    s_configPath = Path.Combine(Path.GetTempPath(), ConfigurationPath);
                    // Saving is switched off during the load because a setter call would otherwise
                    // save INSTANCE while config is still null, which would re-enter this loader.
                    // The finally block restores the caller's value even when the load throws.
                    bool saveConfigState = SaveConfigFile;
                    SaveConfigFile = false;
                    try
                    {
                        if (File.Exists(s_configPath))
                            config = SerializerHelper.LoadFromFile<Configuration>(s_configPath);
                        else
                            config = new Configuration();
                    }
                    catch
                    {
                        // Any load failure, such as a malformed file, falls back to defaults and
                        // leaves the file untouched.
                        config = new Configuration();
                    }
                    finally
                    {
                        SaveConfigFile = saveConfigState;
                    }
                    // Subscribed only inside the null check, so the handler is attached once per
                    // process.
                    SerializerHelper.OnSaving += SerializerHelper_OnSaving;
                }

                return config;
            }
        }

        public bool IsMergePanelVisible
        {
            get { return m_isMergePanelVisible; }
            set
            {
                m_isMergePanelVisible = value;
                OnPropertyChanged(nameof(IsMergePanelVisible));
            }
        }

        public string MergeFolder
        {
            get { return m_mergeFolder; }
            set
            {
                m_mergeFolder = value;
                OnPropertyChanged(nameof(MergeFolder));
            }
        }

        /// <summary>
        /// Plain auto-property: replacing the collection raises no change event and saves nothing.
        /// </summary>
        public ShortcutsCollection Shortcuts { get; set; }

        public bool ShowDiffsOnly
        {
            get { return m_showDiffsOnly; }
            set
            {
                m_showDiffsOnly = value;
                OnPropertyChanged(nameof(ShowDiffsOnly));
            }
        }

        public bool UseBlocks
        {
            get { return m_useBlocks; }
            set
            {
                m_useBlocks = value;
                OnPropertyChanged(nameof(UseBlocks));
            }
        }

        public bool WordWrap
        {
            get { return m_wordWrap; }
            set
            {
                m_wordWrap = value;
                OnPropertyChanged(nameof(WordWrap));
            }
        }


        /// <summary>
        /// Binding infrastructure is excluded from XML, so only the settings properties are
        /// persisted.
        /// </summary>
        [XmlIgnore]
        public BindingContext BindingContext
        {
            get
            {
                // Created on first read unless a context was assigned earlier.
                return m_context ?? (m_context = new BindingContext());
            }
            set
            {
                m_context = value;
            }
        }

        [XmlIgnore]
        public ControlBindingsCollection DataBindings
        {
            get
            {
                // Created on first read with this object as the owning component; there is no
                // setter.
                return m_bindings ?? (m_bindings = new ControlBindingsCollection(this));
            }
        }

        public event EventHandler Disposed;


        [XmlIgnore]
        public System.ComponentModel.ISite Site { get; set; }

        /// <summary>
        /// Only raises Disposed; nothing is released and the object stays usable.
        /// </summary>
        public void Dispose()
        {
            if (Disposed != null)
                Disposed(this, EventArgs.Empty);
        }

        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Maps the tool to a display name; any value not listed yields "Integrated".
        /// </summary>
        public static string GetConflictResolutionToolFormattedString(MergeTool conflictResolutionTool)
        {
            switch (conflictResolutionTool)
            {
                case MergeTool.BeyComp: return "Beyond Compare";
                case MergeTool.ExamDiff: return "ExamDiff Pro";
                case MergeTool.KDiff: return "KDiff3";
                default: return "Integrated";
            }
        }

        /// <summary>
        /// Sets the static Logger level to Error and fixes its file and folder names; nothing in
        /// this class calls it.
        /// </summary>
        public void initLogging()
        {
            Logger.Level = LoggingLevel.Error;
            Logger.LogFileName = "SelsaRen.Common.MergeDiff.txt";
            Logger.LogFolder = "SelsaRen.Common.MergeDiff.Log";
        }

        /// <summary>
        /// Writes at exit only when no file exists yet; once a file exists, changes reach it
        /// through OnPropertyChanged instead.
        /// </summary>
        private static void Application_ApplicationExit(object sender, EventArgs e)
        {
            if (!File.Exists(s_configPath) && SaveConfigFile)
            {
                SerializerHelper.Save(s_configPath, INSTANCE);
            }
        }

        /// <summary>
        /// Notifies listeners first, then saves the singleton from INSTANCE rather than this
        /// object. A failed save is logged and swallowed, so the setter still completes and the
        /// in-memory value stays.
        /// </summary>
        private void OnPropertyChanged([CallerMemberName] string propertyName = "")
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));

            if (SaveConfigFile)
            {
                try
                {
                    SerializerHelper.Save(s_configPath, INSTANCE);
                }
                catch (Exception exception)
                {
                    Logger.Exception(exception);
                }
            }
        }

        /// <summary>
        /// Handler for SerializerHelper.OnSaving: senders that are not a Configuration are ignored,
        /// and otherwise Shortcuts.UpdateShortcuts runs before the write.
        /// </summary>
        private static void SerializerHelper_OnSaving(object sender, EventArgs e)
        {
            if (sender is Configuration)
            {
                (sender as Configuration).Shortcuts.UpdateShortcuts();
            }
        }
    }
}
