/*
 * Loads and saves the program options as XML in a fixed file under the local app data folder.
 * GetLastOptions reads that file into an Options instance. If the file is absent or fails to
 * deserialize, it builds a fresh Options, calls Initialize and stamps the current format version.
 * Save writes the instance back over the same file using its runtime type.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Serialization;

namespace SelsaRen.Enforce.Engine.Model
{
    [System.Serializable(), XmlRoot("Options")]
    public abstract class OptionsBase
    {
        /// <summary>
        /// Written only into newly created options; loaded options keep whatever version their file
        /// held.
        /// </summary>
        private const int CURRENT_VERSION = 1;

        /// <summary>
        /// The full path+filename of the file where the program options are stored.
        /// </summary>
        public readonly static string Filename = FileSystem.Instance.AppLocalAppData + @"\Options.xml";

        [XmlIgnore] protected Dictionary<string, OptionBase> items = new Dictionary<string, OptionBase>();

        protected OptionsBase() { }

        public string Theme { get; set; }

        public static string DefaultBaseDocumentFolder
        {
            get => FileSystem.Instance.AppMyDocuments;
        }

        public static string GetCompanyName()
        {
            string r = "[Insert company name]";
            if (!string.IsNullOrEmpty(r))
                return r;
            else
                return "[Insert company name]";
        }

        public static string GetFullUserName()
        {
            string r = "[Insert author name]";
            if (!string.IsNullOrEmpty(r))
                return r;
            else
                return "[Insert author name]";
        }

        /// <summary>
        /// Creates a new instance of the Options class.
        /// </summary>
        public static Options GetLastOptions()
        {
            Options r = null;
            if (File.Exists(Filename))
            {
                object o = CreateFromFile(typeof(Options), Filename);
                if (o is object)
                    r = (Options)o;
            }

            // A loaded instance skips this branch, so Initialize and the version stamp run only
            // for new options.
            if (r is null)
            {
                r = new Options();
                r.Initialize();
                r.VersionFormat.ConfigValue = CURRENT_VERSION;
            }

            return r;
        }

        public virtual void Initialize()
        {
        }

        protected static object CreateFromFile(Type optionsClassType, string fileName)
        {
            // Only deserialization errors are caught and turned into null; opening the file
            // happens outside the try, so errors there reach the caller.
            var sr = new System.IO.StreamReader(fileName);
            object o = null;
            try
            {
                var xs = new XmlSerializer(optionsClassType);
                o = xs.Deserialize(sr);
            }
            catch
            {
                // It failed to deserialize for some reason so just return null (not initialized object)
                o = null;
            }
            finally
            {
                sr.Close();
            }

            return o;
        }

        internal void Save()
        {
            using (var sw = new System.IO.StreamWriter(Filename))
            {
                // Serializing with the runtime type writes the derived class's members, and the
                // StreamWriter replaces any existing file content.
                var xs = new XmlSerializer(this.GetType());
                xs.Serialize(sw, this);
            }
        }
    }
}
