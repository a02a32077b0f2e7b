using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Helpers;
using SelsaRen.Comply.Shared.Security;
using SelsaRen.Comply.Shared.Settings;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// Single settings with settings data stored as XML
    /// </summary>
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [Serializable]
    public class SystemSettingsEntity : BaseEntity<Guid>
    {
        /// <summary>
        /// Name of table
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.SystemSettings";

        /// <summary>
        /// Holds SystemSettings serialized as XML by PackSystemSettings.
        /// </summary>
        private string m_data;

        /// <summary>
        /// Gets or sets data
        /// </summary>
        public string Data
        {
            get { return m_data; }

            set
            {
                // Strings compare by value, so assigning identical text leaves IsDirty as it was.
                // The setter only ever raises IsDirty and never clears it.
                if (m_data != value)
                {
                    IsDirty = true;
                }

                m_data = value;
            }
        }

        /// <summary>
        /// Gets table name
        /// </summary>
        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        /// <summary>
        /// Gets properties in database format
        /// </summary>
        /// <returns>Properties values</returns>
        public override List<ComplyValue> GetProperties()
        {
            List<ComplyValue> result = new List<ComplyValue>
            {
                new ComplyValue("Data", Data),
                new ComplyValue("RowTime", RowTime)
            };

            return result;
        }

        /// <summary>
        /// Gets definition for short list views
        /// </summary>
        /// <returns>List of short list properties</returns>
        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>
                {
                    new ComplyValue("Data", Data),
                };
        }

        /// <summary>
        /// Creates new entity with default values for system settings
        /// </summary>
        /// <returns>Entity with default system settings</returns>
        public static SystemSettingsEntity CreateDefaultRecord()
        {
            var settings = new SystemSettingsEntity();
            // A fresh Guid on every call, so each default record is a distinct row.
            settings.Id = Guid.NewGuid();
            // This goes through the Data setter, so the new record is marked dirty unless the
            // serialized text is null.
            settings.PackSystemSettings(new SystemSettings());

            return settings;
        }

        /// <summary>
        /// Gets user system settings object
        /// </summary>
        /// <returns>User system settings object</returns>
        public SystemSettings UnpackSystemSettings()
        {
            // Each call parses Data again and returns a new object. Changes to it are kept only if
            // it is passed back to PackSystemSettings.
            return Serialization.FromXmlString<SystemSettings>(Data);
        }

        /// <summary>
        /// Packs system settings object into user system settings XML data
        /// </summary>
        /// <param name="systemSettings">user system settings object</param>
        public void PackSystemSettings(SystemSettings systemSettings)
        {
            Data = Serialization.ToXmlString(systemSettings);
        }
    }
}
