/*
 * Keeps one shared list of server records and stores it as XML in a file named UTE.xml, inside the
 * directory given by an options provider. Load reads that file and copies its server list into the
 * shared instance. Save writes the shared instance to a temporary file and then moves it into
 * place.
 */
using SelsaRen.UnitTest.Data.Options;
using SelsaRen.UnitTest.Interfaces;
using SelsaRen.UnitTest.Interfaces.Settings;
using SelsaRen.UnitTest.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.UnitTest.Utility.Options
{
    [XmlRoot(ElementName = "UnitTestsExplorer", IsNullable = false)]
    public class UnitTestExplorerLayout : IUnitTestExplorerLayout
    {
        private const string OPTIONS_FILE_NAME = "UTE.xml";

        /// <summary>
        /// Created once by the static constructor. Load changes this object and Save writes it out,
        /// whichever instance they are called on.
        /// </summary>
        private static readonly UnitTestExplorerLayout m_options;

        public static UnitTestExplorerLayout Instance => m_options;

        [XmlArray(nameof(Servers))]
        [XmlArrayItem("Server")]
        public List<ServerRecord> Servers { get; set; }

        static UnitTestExplorerLayout() => m_options = new UnitTestExplorerLayout();
        public UnitTestExplorerLayout() => Servers = new List<ServerRecord>();

        public bool Load(IOptionsProvider optionsProvider, IMessagesListener listener) {
            var ueLayoutPath = EvalOptionsPath(optionsProvider);
            if (!File.Exists(ueLayoutPath))
            {
                listener.Debug("Options file not found");
                // A missing file is not treated as an error. The shared list is reset to empty,
                // and false tells the caller that nothing was loaded.
                Instance.Servers = new List<ServerRecord>();
                return false;
            }

            try
            {
                var data = File.ReadAllText(ueLayoutPath);
                var options = DataSerializer.Deserialize<UnitTestExplorerLayout>(data);
                // Only the server list is copied across. If reading or parsing fails, the shared
                // list keeps its previous contents.
                m_options.Servers = options.Servers;
            }
            catch (Exception ex)
            {
                LogHelper.LogException("Layout deserialization failed", ex);
                return false;
            }

            return true;
        }

        public void Save(IOptionsProvider optionsProvider)
        {
            if (Servers == null) throw new NullReferenceException(Resources.Servers_value_can_not_be_null);

            try
            {
                var result = DataSerializer.Serialize(m_options);

                // Format output file
                XmlDocument doc = new XmlDocument();
                doc.LoadXml(result);

                // The XML goes to a temporary file first, so the options file is replaced only
                // after the whole document is on disk.
                string tempFile = Path.GetTempFileName();
                doc.Save(tempFile);

                string pathToOptionsFile = EvalOptionsPath(optionsProvider);
                string layoutFolderPath = Path.GetDirectoryName(pathToOptionsFile);
                if (Directory.Exists(layoutFolderPath))
                {
                    if (File.Exists(pathToOptionsFile))
                    {
                        // The old file is deleted first because File.Move throws when the
                        // destination already exists.
                        File.Delete(pathToOptionsFile);
                    }
                }
                else
                {
                    Directory.CreateDirectory(layoutFolderPath);
                }

                File.Move(tempFile, pathToOptionsFile);
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the caller gets no sign that saving
                // failed.
                LogHelper.LogException("Error saving options file", ex);
            }
        }
        internal static string EvalOptionsPath(IOptionsProvider optionsProvider)
            => Path.Combine(optionsProvider.GetOptionsDir(), OPTIONS_FILE_NAME);
    }
}
