// The add-in's options file (public and internal options, the linked databases), used by 123/124/199, in the shape 120's reader of the old options reads.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Cache;
using SelsaRen.SourceControl.SC.Wrapper;
using SelsaRen.SourceControlTool.Options.Internal;

namespace SelsaRen.SourceControlTool.Options
{
    [XmlRoot(ElementName = "SelsaRenSourceControl", IsNullable = false)]
    public class ApplicationOptions
    {
        public const string OPTIONS_FILE_NAME = "Options.xml";

        private static readonly object s_lockObj = new object();

        private static ApplicationOptions s_options;

        [XmlIgnore]
        public static string OptionsFilePath = Path.Combine(LogHelper.GetSettingsFolder(), OPTIONS_FILE_NAME);

        private ApplicationOptions()
        {
            Public = new PublicOptions();
            Internal = new InternalOptions();
        }

        public static ApplicationOptions Instance
        {
            get
            {
                if (s_options == null)
                {
                    lock (s_lockObj)
                    {
                        if (s_options == null)
                        {
                            s_options = new ApplicationOptions();
                            s_options.Load();
                        }
                    }
                }

                return s_options;
            }
        }

        [XmlArray("SCConnections"), XmlArrayItem("Connection")]
        public List<ScInfoWrapper> ScConnections { get; set; } = new List<ScInfoWrapper>();

        [XmlElement(ElementName = "InternalOptions", IsNullable = false)]
        public InternalOptions Internal { get; set; }

        [XmlElement(ElementName = "PublicOptions", IsNullable = false)]
        public PublicOptions Public { get; set; }

        [XmlElement(ElementName = "LastImportPath", IsNullable = true)]
        public string LastImportPath { get; set; }

        /// <summary>
        /// Set when a saved change (filters, excluded types) asks the linked databases to reload their metadata.
        /// </summary>
        [XmlIgnore]
        public bool NeedsReloadMetadata { get; set; }

        [XmlIgnore]
        public EventHandler<RepoWorkingCopyEventArgs> OnUpdateRepoWorkingCopy { get; set; }

        public void Save()
        {
            Directory.CreateDirectory(Path.GetDirectoryName(OptionsFilePath));
            File.WriteAllText(OptionsFilePath, OptionsSerializer.Serialize(this));
        }

        /// <summary>
        /// Replaces the instance with the options read from the options file, when there is one.
        /// </summary>
        public void Load()
        {
            if (!File.Exists(OptionsFilePath))
            {
                return;
            }

            ApplicationOptions options = OptionsSerializer.Deserialize<ApplicationOptions>(File.ReadAllText(OptionsFilePath));
            if (options != null)
            {
                lock (s_lockObj)
                {
                    s_options = options;
                }
            }
        }
    }

    [Serializable]
    public class InternalOptions
    {
        [XmlElement(ElementName = "SourceControlOptionsInternal", IsNullable = false)]
        public SourceControlOptionsInternal SourceControlInternal { get; set; } = new SourceControlOptionsInternal();
    }

    /// <summary>
    /// One linked database: its server and name, the framework version it holds and its source-control link.
    /// </summary>
    public class ScInfoWrapper : IScInfoWrapper
    {
        public string Server { get; set; }

        public string Database { get; set; }

        public decimal FrameworkVersion { get; set; }

        public ScConnectionInfoEx SCInfo { get; set; }
    }
}
