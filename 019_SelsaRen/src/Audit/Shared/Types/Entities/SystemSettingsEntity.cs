/*
 * Stores the system-wide settings as one XML string in the SelsaRen.SystemSettings table.
 * PackSystemSettings serializes a SystemSettings object into Data and UnpackSystemSettings turns
 * Data back into an object, so callers edit the object form and pack it again before saving.
 * CreateDefaultRecord builds a fresh record with a new Guid key and default settings already
 * packed.
 */
namespace SelsaRen.Audit.Shared.Types.Entities
{
    using System;
    using System.Collections.Generic;
    using Settings;

    [Serializable]
    public class SystemSettingsEntity : BaseEntity<Guid>
    {
        public const string TABLE_NAME = @"SelsaRen.SystemSettings";
        private string m_data;

        public string Data
        {
            get
            {
                return m_data;
            }
            set
            {
                // Plain string comparison, so re-packing settings that serialize to identical XML
                // leaves IsDirty untouched.
                if (m_data != value)
                {
                    IsDirty = true;
                }
                m_data = value;
            }
        }

        public override string TableName
        {
            get
            {
                return TABLE_NAME;
            }
        }

        /// <summary>
        /// Creates the default record.
        /// </summary>
        /// <returns></returns>
        public static SystemSettingsEntity CreateDefaultRecord()
        {
            var result = new SystemSettingsEntity();
            result.Id = Guid.NewGuid();
            // Packing through the Data setter means the new record's Data change is dirty-tracked
            // like any other edit.
            result.PackSystemSettings(new SystemSettings());

            return result;
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns></returns>
        public override List<Security.ComplyValue> GetProperties()
        {
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("Data", Data),
                new Security.ComplyValue("RowTime", RowTime)
            };
        }

        /// <summary>
        /// Gets the short list properties.
        /// </summary>
        /// <returns></returns>
        public override List<Security.ComplyValue> GetShortListProperties()
        {
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("Data", Data)
            };
        }

        /// <summary>
        /// Packs the system settings.
        /// </summary>
        /// <param name="systemSettings">The system settings.</param>
        public void PackSystemSettings(SystemSettings systemSettings)
        {
            Data = Serialization.ToXmlString(systemSettings);
        }

        /// <summary>
        /// Unpacks the system settings.
        /// </summary>
        /// <returns></returns>
        public SystemSettings UnpackSystemSettings()
        {
            // The result is rebuilt from Data, so edits to it are not kept until passed back to
            // PackSystemSettings.
            return Serialization.FromXmlString<SystemSettings>(Data);
        }
    }
}
