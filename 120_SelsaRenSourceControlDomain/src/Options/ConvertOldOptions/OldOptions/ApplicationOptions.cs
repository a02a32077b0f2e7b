/*
 * Models the legacy XML options file as a process-wide singleton that holds the public and
 * internal option groups, the stored source control connections and a few loose settings. Instance
 * creates an empty object on first use. Load then swaps that singleton for one deserialized from a
 * file, so callers must read Instance again after Load to see the loaded data. Deserialize does
 * the XML work and turns any failure into a logged default result instead of an exception.
 */
using SelsaRen.SourceControl.Domain.Common;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace SelsaRen.SourceControl.Domain.Options.ConvertOldOptions.OldOptions
{
    [XmlRoot(ElementName = "SelsaRenSourceControl", IsNullable = false)]
    public class ApplicationOptions
    {
        /// <summary>
        /// Static, so LastImportPath on any instance, including one built by Deserialize, reads and
        /// writes this one shared value.
        /// </summary>
        private static string m_lastImportPath;

        public const string OPTIONS_FILE_NAME = "Options.xml";
        public const string OPTIONS_MY_DEFAULTS_FILE_NAME = "MyDefaults.xml";

        private static readonly object s_lockObj = new object();

        private static ApplicationOptions s_options;
        private readonly object m_objLock = new object();

        /// <summary>
        /// Gets or sets the azure interactive client id.
        /// </summary>
        public string AzureInteractiveClientId { get; set; } = string.Empty;

        /// <summary>
        /// Gets or sets the azure interactive redirect url.
        /// </summary>
        public string AzureInteractiveRedirectUrl { get; set; } = string.Empty;

        [XmlIgnore]
        public static string LocalPath = "LocalPath";

        [XmlArray("SCConnections"), XmlArrayItem("Connection")]
        public List<ScInfoWrapper> ScConnections { get; set; } = new List<ScInfoWrapper>();

        [XmlIgnore]
        public static string OptionsFilePath = Path.GetFullPath(Path.Combine(FileUtility.DefaultApplicationAppDataFolder, OPTIONS_FILE_NAME));

        [XmlIgnore]
        public static string OptionsMyDefaultsFilePath =
            Path.Combine(FileUtility.DefaultApplicationAppDataFolder, OPTIONS_MY_DEFAULTS_FILE_NAME);

        /*
         *  Initializes the instance.
         */
        private ApplicationOptions()
        {
            // Creating both groups here means reads of Public and Internal on a fresh instance do
            // not hit null.
            Public = new PublicOptions();
            Internal = new InternalOptions();
        }

        /// <summary>
        ///     Sets application options theme
        /// </summary>
        public string ApplicationOptionsTheme
        {
            // Write-only: assigning forwards the value to the ThemeOptions singleton, and nothing
            // is stored on this object.
            set { ThemeOptions.Instance.Theme = value; }
        }

        /// <summary>
        ///     Get the instance.
        /// </summary>
        public static ApplicationOptions Instance
        {
            get
            {
                // Double-checked locking: the outer test skips the lock once the singleton exists,
                // and the inner test stops two threads that both saw null from each building an
                // instance.
                if (s_options == null)
                {
                    lock (s_lockObj)
                    {
                        if (s_options == null)
                        {
                            s_options = new ApplicationOptions();
                        }
                    }
                }

                return s_options;
            }
        }

        /// <summary>
        ///     Gets the internal opts.
        /// </summary>
        /// <value>The internal opts.</value>
        [XmlElement(ElementName = "InternalOptions", IsNullable = false)]
        public InternalOptions Internal { get; set; }

        /// <summary>
        /// Gets the last import path.
        /// </summary>
        /// <value>The last import path.</value>
        [XmlElement(ElementName = "LastImportPath", IsNullable = true)]
        public string LastImportPath
        {
            get { return m_lastImportPath; }
            set { m_lastImportPath = value; }
        }

        /// <summary>
        ///     Gets the public opts.
        /// </summary>
        /// <value>The public and default opts.</value>
        [XmlElement(ElementName = "PublicOptions", IsNullable = false)]
        public PublicOptions Public { get; set; }

        public static T Deserialize<T>(string filePath)
        {
            try
            {
                string xmlStr = Common.IO.ReadFile(filePath); 
                XmlSerializer serializer = new XmlSerializer(typeof(T));
                // CheckCharacters false lets the reader accept characters that the XML standard
                // disallows instead of throwing on them.
                XmlReaderSettings settings = new XmlReaderSettings { CheckCharacters = false };
                using (StringReader textReader = new StringReader(xmlStr))
                {
                    using (XmlReader xmlReader = XmlReader.Create(textReader, settings))
                    {
                        return (T)serializer.Deserialize(xmlReader);
                    }
                }
            }
            catch (Exception ex)
            {
                // Malformed XML, a read error or any other failure is logged and yields
                // default(T), which is null for reference types such as ApplicationOptions.
                AddinLogger.Instance.Exception(ex);
                return default(T);
            }
        }

        /// <summary>
        ///     Loads the specified file path.
        /// </summary>
        /// <param name="optionsFilePath">The file path.</param>
        public void Load(string optionsFilePath)
        {
            try
            {
                // A missing file leaves the current singleton untouched.
                if (!File.Exists(optionsFilePath)) return;

                // Replaces the static singleton, not this object; if Deserialize returned null,
                // the next Instance read builds a fresh empty object.
                s_options = Deserialize<ApplicationOptions>(optionsFilePath);
            }
            catch (Exception ex)
            {
                AddinLogger.Instance.Exception(ex);
            }
        }
    }
}
