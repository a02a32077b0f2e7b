/*
 * Keeps one lazily created set of send-logs options, holding only an email address, stored as XML
 * at CommonSettings.SendLogsFile. The first read of Instance builds the object and loads it from
 * disk. A missing file, or one that fails to deserialize, leaves the email empty. Saving writes
 * the current object back to the same file and logs errors instead of throwing them.
 */
using SelsaRen.Common.Settings;
using SelsaRen.Common.Logging;
using System;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

namespace SelsaRen.Common.UI.Classes
{
    public class SendLogsOptions
    {
        /// <summary>
        /// Lazy's default mode is thread-safe, so CreateSendLogsOptions runs once, even under
        /// concurrent first access.
        /// </summary>
        private static readonly Lazy<SendLogsOptions> s_instance = new Lazy<SendLogsOptions>(CreateSendLogsOptions);

        public string Email { get; set; }

        public static SendLogsOptions Instance
        {
            get { return s_instance.Value; }
        }

        public void CopyTo(SendLogsOptions other)
        {
            other.Email = Email;
        }

        public void Load()
        {
            if (!File.Exists(CommonSettings.SendLogsFile))
            {
                SetDefaults();
                return;
            }

            using (StreamReader reader = new StreamReader(CommonSettings.SendLogsFile))
            {
                try
                {
                    // DTDs are rejected and external resources are never resolved while the
                    // settings file is parsed.
                    XmlReaderSettings readerSettings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                    using (XmlReader xmlReader = XmlReader.Create(reader, readerSettings))
                    {
                        XmlSerializer serializer = new XmlSerializer(typeof(SendLogsOptions));
                        SendLogsOptions options = (SendLogsOptions)serializer.Deserialize(xmlReader);
                        // The deserializer returns a new object, so its values are copied into
                        // this instance, and existing references to Instance see them.
                        options.CopyTo(this);
                    }
                }
                catch (Exception ex)
                {
                    Logger.Exception(ex);
                    SetDefaults();
                }
            }
        }

        public void Save()
        {
            try
            {
                string requestedLogsSettingsPath = Path.GetDirectoryName(CommonSettings.SendLogsFile);
                // The folder may not exist on first save, and StreamWriter would fail without it.
                if (!Directory.Exists(requestedLogsSettingsPath))
                {
                    Directory.CreateDirectory(requestedLogsSettingsPath);
                }

                using (StreamWriter writer = new StreamWriter(CommonSettings.SendLogsFile))
                {
                    XmlSerializer serializer = new XmlSerializer(typeof(SendLogsOptions));
                    serializer.Serialize(writer, this);
                }
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
            }
        }

        public void SetDefaults()
        {
            Email = "";
        }

        public void SetEmailAndSave(string email)
        {
            Email = email;
            // A failed save is only logged, so the new email stays in memory even when it was not
            // written to disk.
            Save();
        }

        private static SendLogsOptions CreateSendLogsOptions()
        {
            SendLogsOptions instance = new SendLogsOptions();
            instance.Load();
            return instance;
        }
    }
}
