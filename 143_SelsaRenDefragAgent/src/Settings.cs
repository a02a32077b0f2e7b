using System;
using System.Configuration.Install;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml.Serialization;
using SelsaRen.Common.Logging;
using SelsaRen.Defrag.Shared.Data;
using SelsaRen.Defrag.Shared.Exceptions;
using SelsaRen.Defrag.Shared.Services;

namespace SelsaRen.Defrag.Agent
{
    /// <summary>
    /// Main settings class for agent
    /// </summary>
    public class Settings : ICentralRepositorySettings
    {
        /// <summary>
        /// Changed event handler
        /// </summary>
        public event EventHandler Changed;

        /// <summary>
        /// Pass phase for decryption 
        /// </summary>
        private const string PASSPHRASE = "PASSPHRASE_PLACEHOLDER";

        /// <summary>
        /// File path of settings file
        /// </summary>
        private static readonly string FilePath;

        static Settings()
        {
            FilePath = Path.Combine(Program.ProgramDataFolder, "settings.dat");
        }

        /// <summary>
        /// Create an instance of Settings
        /// </summary>
        private Settings()
        {
            this.ValidLicense = true;
        }

        /// <summary>
        /// Load confg from current folder
        /// </summary>
        /// <returns>An instance of <see cref="Settings"/> with loaded values if the specified file exist</returns>
        public static Settings Load()
        {
            try
            {
                //if not exists, return empty
                if (!File.Exists(FilePath))
                {
                    return new Settings();
                }

                //get decrypted file 
                using (var reader = new StringReader(
                    StringCipher.Decrypt(File.ReadAllBytes(FilePath), PASSPHRASE)
                ))
                {
                    //deserialize
                    var serializer = new XmlSerializer(typeof(Settings));
                    return (Settings)serializer.Deserialize(reader);
                }
            }
            catch (Exception ex)//if problem to read file or decrypt
            {
                //set warnning
                Logger.Warning("Agent cannot load settings.\r\n{0}", ex);

                //load a default version, will ask for validation later if
                //required
                return new Settings();
            }
        }

        /// <summary>
        /// Connection string to the central repository
        /// </summary>
        public string ConnectionString { get; set; }

        /// <summary>
        /// Raises if license is valid
        /// </summary>
        public bool ValidLicense { get; set; }

        /// <summary>
        /// Save new config to current folder
        /// </summary>
        public void Save()
        {
            try
            {
                //make sure the folder exists - we can't automatically
                //create the program data folder apparently
                var dir = Path.GetDirectoryName(FilePath);
                if (!Directory.Exists(dir))
                {
                    Directory.CreateDirectory(dir);
                }

                //create string builder
                var builder = new StringBuilder();

                using (var writer = new StringWriter(builder))
                {
                    //create serializer and serialize
                    var serializer = new XmlSerializer(typeof(Settings));
                    serializer.Serialize(writer, this);

                    //encrypt data and save to file 
                    var encryptedData = StringCipher.Encrypt(builder.ToString(), PASSPHRASE);
                    File.WriteAllBytes(FilePath, encryptedData);
                }

                //raise event
                this.OnChanged();
            }
            catch (Exception ex)//some error
            {
                //set warnning
                Logger.Error("Agent cannot save settings.\r\n{0}", ex);

                //throw if agent has problem on settings save
                throw new DefragAgentException(Properties.Resources.CannotSaveSettingsExceptionMessage, ex);
            }
        }

        /// <summary>
        /// Raise changed event
        /// </summary>
        protected virtual void OnChanged()
        {
            var handler = this.Changed;
            handler?.Invoke(this, EventArgs.Empty);
        }
    }
}
