/*
 * Process-wide options object stored as XML in the settings folder. Instance lazily creates a copy
 * with default values; Load replaces that shared copy with one read from disk, and Save writes the
 * shared copy back through a temporary file. ResetToDefault restores the built-in values and, only
 * when something listens on OnResetShortcutsToDefault, empties the shortcut list and lets the
 * listeners refill it. Shortcut lookups match command ids against the stored list.
 */
using SelsaRen.UnitTest.Data.Options;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.Properties;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.UnitTest.Utility.Options
{
    [XmlRoot(ElementName = "UnitTestOptions", IsNullable = false)]
    public class UnitTestsOptions : IOptionsProvider, SelsaRen.Common.UI.IUpdaterOptions
    {
        #region static data members

        /// <summary>
        /// Raised by ResetToDefault right after the shortcut list has been emptied, so subscribers
        /// can add the default shortcuts.
        /// </summary>
        public event EventHandler<EventArgs> OnResetShortcutsToDefault;

        /// <summary>
        /// Double-checked lock, so concurrent first reads create a single instance. Load assigns
        /// s_options directly, so references taken earlier keep pointing at the old object.
        /// </summary>
        public static UnitTestsOptions Instance
        {
            get
            {
                if (s_options == null)
                {
                    lock (s_lockObj)
                    {
                        if (s_options == null)
                        {
                            s_options = new UnitTestsOptions();
                        }
                    }
                }
                return s_options;
            }
        }
        #region instance data members

        private bool displayDemoKits = true;
        private int thresholdValue = 100;        
        private const string OPTIONS_FILE_NAME = "UnitTestOptions.xml";        

        #endregion

        [XmlElement("AutoChecktSQLtVersion")]
        public bool AutoChecktSQLtVersion { get; set; }

        [XmlElement("ToolbarVisible")]
        public bool ToolbarVisible { get; set; }

        [XmlElement("RunAllOnSave")]
        public bool RunAllOnSave { get; set; }

        [XmlArray("Shortcuts")]
        [XmlArrayItem("Shortcut")]
        public List<ShortcutDefinition> Shortcuts
        {
            // Never returns null: a missing list, as after construction or after assigning null,
            // is replaced by an empty one on read.
            get
            {
                return m_shortcuts ?? (m_shortcuts = new List<ShortcutDefinition>());
            }
            set
            {
                m_shortcuts = value;
            }
        }
        private List<ShortcutDefinition> m_shortcuts;

        [XmlElement("ShowUpdateOnStartup")]
        [DefaultValue(true)]
        public bool ShowUpdateOnStartup { get; set; }

        [XmlElement("ToolbarPositionSsms2012")]
        public string ToolbarPositionSsms2012 { get; set; }
               
        [XmlElement("ToolbarPositionSsms2014")]
        public string ToolbarPositionSsms2014 { get; set; }

        [XmlElement("ToolbarPositionSsms2016")]
        public string ToolbarPositionSsms2016 { get; set; }
        
        #endregion

        #region external data members

        public bool DisplayDemoKits
        {
            get { return displayDemoKits; }
            set { displayDemoKits = value; }
        }

        public int Threshold
        {
            get { return thresholdValue; }
            set { thresholdValue = value; }
        }

        /// <summary>
        /// Another name for ShowUpdateOnStartup; both read and write the same value.
        /// </summary>
        public bool CheckForUpdatesAtStartup
        {
            get { return ShowUpdateOnStartup; }
            set { ShowUpdateOnStartup = value; }
        }

        private bool m_pathes;
        public bool ShowPatches
        {
            get { return m_pathes; }
            set { m_pathes = value; }
        }

        private bool m_renewal;
        public bool DontShowRenewal
        {
            get { return m_renewal; }
            set { m_renewal = value; }
        }


        #endregion

        /// <summary>
        /// Private, so outside code reaches the object through Instance or Load. No event
        /// subscribers exist yet at this point, so the reset leaves Shortcuts untouched.
        /// </summary>
        private UnitTestsOptions()
        {
            ResetToDefault();
        }

        public string GetOptionsDir()
        {
            return GetSettingsFolderPath();
        }

        /// <summary>
        /// The match is case-sensitive on the shortcut Id and takes the first hit; an empty id, an
        /// empty list or no match gives null.
        /// </summary>
        public string GetShortcutForCommandId(string commandId)
        {
            if (String.IsNullOrEmpty(commandId) || Shortcuts == null || Shortcuts.Count == 0)
            {
                return null;
            }
            
            var shortcut =
                Shortcuts.Where(s => commandId.Equals(s.Id)).FirstOrDefault();
            
            if (shortcut != null)
            {
                return shortcut.ToString();
            }

            return null;            
        }

        private static UnitTestsOptions s_options;
        private static readonly object s_lockObj = new object();

        /// <summary>
        /// Returns false and keeps the current options when the file is missing or when reading or
        /// deserializing fails; errors are logged, not thrown.
        /// </summary>
        public static bool Load()
        {
            try
            {
                var optionsPath = EvalOptionsPath();
                if (!File.Exists(optionsPath))
                {
                    LogHelper.LogWarning("Settings file not found");
                    return false;
                }

                var optionsXml = File.ReadAllText(optionsPath);
                s_options = DataSerializer.Deserialize<UnitTestsOptions>(optionsXml);
                return true;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Failed to load options", ex);
                return false;
            }            
        }

        /// <summary>
        /// Serializes the shared instance, which is not necessarily this one, and parses the result
        /// into an XmlDocument, so malformed output fails before the existing file is touched. The
        /// temporary file is then moved into place, and the folder is created if needed. Any
        /// exception is logged and gives false.
        /// </summary>
        public static bool Save()
        {
            try
            {
                var serializedOptions = DataSerializer.Serialize(s_options);

                var xDoc = new XmlDocument();
                xDoc.LoadXml(serializedOptions);
                var tempFileName = Path.GetTempFileName();
                xDoc.Save(tempFileName);

                string optionsPath = EvalOptionsPath();
                string optionsDir = Path.GetDirectoryName(optionsPath);

                // When going to move the file
                // it doesn't work with overwrite: true so the old file deleted.

                if (Directory.Exists(optionsDir))
                {
                    if (File.Exists(optionsPath))
                    {
                        File.Delete(optionsPath);
                    }
                }
                else
                {
                    Directory.CreateDirectory(optionsDir);
                }
                File.Move(tempFileName, optionsPath);
                return true;
            }
            catch(Exception ex)
            {
                LogHelper.LogException("Error saving options file", ex);
                return false;
            }
        }
        
        private static string GetSettingsFolderPath()
        {
            return LogHelper.GetSettingsFolder();
        }

        /// <summary>
        /// Joins the options file name to the settings folder; the session provider places its own
        /// file in the same folder, which it obtains through GetOptionsDir.
        /// </summary>
        internal static string EvalOptionsPath()
        {
            return Path.Combine(GetSettingsFolderPath(), OPTIONS_FILE_NAME);
        }

        public void ResetToDefault()
        {
            AutoChecktSQLtVersion = true;
            ToolbarVisible = true;
            RunAllOnSave = false;
            ShowUpdateOnStartup = true;
            DisplayDemoKits = true;
            thresholdValue = 100;

            // Without a subscriber, the current shortcut list survives a reset unchanged.
            if (OnResetShortcutsToDefault != null)
            {
                Shortcuts = new List<ShortcutDefinition>();
                OnResetShortcutsToDefault(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Saves the shared instance and discards the result of Save.
        /// </summary>
        public void SaveUpdaterOptions()
        {
            Save();
        }
    }
}
