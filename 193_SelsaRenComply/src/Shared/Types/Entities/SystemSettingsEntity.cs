/*
 * Keeps a SystemSettings object as XML text in Data. PackSystemSettings serializes through
 * Serialization.ToXmlString into the dirty-tracked Data setter, and UnpackSystemSettings rebuilds
 * an object from that text with FromXmlString. CreateDefaultRecord combines a new Id with a pack
 * of default settings, so a new row starts with serialized defaults rather than null Data.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Settings;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// Settings record in SelsaRen.SystemSettings that keeps the whole SystemSettings object as an
    /// XML string in Data.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class SystemSettingsEntity : BaseEntity<Guid>
    {
        #region Constants

        public new const string TABLE_NAME = "SelsaRen.SystemSettings";

        #endregion

        #region Fields
        private string m_data = default(string);

        #endregion

        #region Properties

        public string Data
        {
            get
            {
                return m_data;
            }
            set
            {
                // String comparison is by value, so repacking settings that serialize to identical
                // XML leaves the record clean.
                if (m_data != value)
                    IsDirty = true;
                m_data = value;
            }
        }

        #endregion

        #region BaseEntity overrides

        public override string TableName { get { return TABLE_NAME; } }

        /// <summary>
        /// Only Data and RowTime are listed; Id is not included.
        /// </summary>
        public override List<Security.ComplyValue> GetProperties()
        {
            return new List<Security.ComplyValue>()
            {
                new Security.ComplyValue("Data", Data),
                new Security.ComplyValue("RowTime", RowTime),
            };
        }

        public override List<Security.ComplyValue> GetShortListProperties()
        {
            return new List<Security.ComplyValue>()
            {
                new Security.ComplyValue("Data", Data)
            };
        }

        #endregion

        /// <summary>
        /// Gives the record a fresh Guid on each call, so default records get distinct Ids, then
        /// packs a newly constructed SystemSettings into Data. Nothing here saves the record.
        /// </summary>
        public static SystemSettingsEntity CreateDefaultRecord()
        {
            var systemConfiguration = new SystemSettingsEntity();
            systemConfiguration.Id = Guid.NewGuid();
            systemConfiguration.PackSystemSettings(new SystemSettings());

            return systemConfiguration;
        }

        /// <summary>
        /// Reads whatever XML is currently in Data, so the result reflects the last pack or load,
        /// not an object passed earlier.
        /// </summary>
        public SystemSettings UnpackSystemSettings()
        {
            return Serialization.FromXmlString<SystemSettings>(Data);
        }

        public void PackSystemSettings(SystemSettings systemSettings)
        {
            Data = Serialization.ToXmlString(systemSettings);
        }
    }
}
