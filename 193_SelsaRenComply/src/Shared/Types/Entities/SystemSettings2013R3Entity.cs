/*
 * Carries the settings row as bytes. PackSystemSettings turns a SystemSettings object into bytes
 * through Serialization.CryptoSerialize and stores them through the dirty-tracked Data setter.
 * UnpackSystemSettings reverses that with CryptoDeserialize, so a record must be packed, or loaded
 * with bytes of that form, before it can be unpacked.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Comply.Shared.Settings;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// Maps to the same SelsaRen.SystemSettings table as SystemSettingsEntity. Here Data holds
    /// bytes from Serialization.CryptoSerialize instead of an XML string, and the two shapes cannot
    /// be read through each other.
    /// </summary>
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class SystemSettings2013R3Entity : BaseEntity<Guid>
    {
        #region Constants

        public new const string TABLE_NAME = "SelsaRen.SystemSettings";

        #endregion

        #region Fields
        private byte[] m_data = default(byte[]);

        #endregion

        #region Properties

        public byte[] Data
        {
            get
            {
                return m_data;
            }
            set
            {
                // Reference comparison: any different array instance marks the record dirty, even
                // when its bytes match the old ones.
                if (m_data != value)
                    IsDirty = true;
                m_data = value;
            }
        }

        #endregion

        #region BaseEntity overrides

        public override string TableName { get { return TABLE_NAME; } }

        /// <summary>
        /// Exposes only Data and RowTime; Id is not in this list.
        /// </summary>
        public override List<Security.ComplyValue> GetProperties()
        {
            return new List<Security.ComplyValue>()
            {
                new Security.ComplyValue("Data", Data),
                new Security.ComplyValue("RowTime", RowTime),
            };
        }

        /// <summary>
        /// Data is the only field, so even the short list carries the full byte payload.
        /// </summary>
        public override List<Security.ComplyValue> GetShortListProperties()
        {
            return new List<Security.ComplyValue>()
            {
                new Security.ComplyValue("Data", Data)
            };
        }

        #endregion

        public static SystemSettingsEntity CreateDefaultRecord()
        {
            var systemConfiguration = new SystemSettingsEntity();
            systemConfiguration.Id = Guid.NewGuid();
            systemConfiguration.PackSystemSettings(new SystemSettings());

            return systemConfiguration;
        }

        /// <summary>
        /// Changes to the returned object reach Data only when the object is passed back through
        /// PackSystemSettings.
        /// </summary>
        public SystemSettings UnpackSystemSettings()
        {
            return Serialization.CryptoDeserialize<SystemSettings>(Data);
        }

        public void PackSystemSettings(SystemSettings systemSettings)
        {
            // Assigns through the property rather than the field, so packing runs the dirty check.
            Data = Serialization.CryptoSerialize(systemSettings);
        }
    }
}
