/*
 * Stands for one row of the SelsaRen.ServerName lookup table, whose only own data is the
 * server-name string. LookupValue and Value are aliases that let the entity serve under the
 * generic string lookup interface, and writes through LookupValue reach the ServerName setter.
 * GetProperties lists the name and RowTime; GetShortListProperties lists just the name.
 */
namespace SelsaRen.Audit.Shared.Types.Entities
{
    using System;
    using System.Collections.Generic;

    [Serializable]
    public class ServerNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>
    {
        public const string TABLE_NAME = @"SelsaRen.ServerName";
        private string m_serverName;

        public string LookupValue
        {
            get
            {
                return ServerName;
            }

            set
            {
                // Going through ServerName instead of the field means this alias cannot bypass the
                // dirty check.
                ServerName = value;
            }
        }

        public string ServerName
        {
            get
            {
                return m_serverName;
            }
            set
            {
                // Only a real change raises IsDirty: "SRV1" to "SRV1" does nothing, "SRV1" to
                // "SRV2" sets it, and this setter does not clear it on a later change back.
                if (m_serverName != value)
                {
                    IsDirty = true;
                }
                m_serverName = value;
            }
        }

        /// <summary>
        /// Gets the name of the table.
        /// </summary>
        /// <value>The name of the table.</value>
        public override string TableName
        {
            get
            {
                return TABLE_NAME;
            }
        }

        /// <summary>
        /// Gets the value to use in user friendly lists.
        /// </summary>
        /// <value>The value.</value>
        public string Value
        {
            get
            {
                return LookupValue;
            }
        }

        /// <summary>
        /// Gets the properties.
        /// </summary>
        /// <returns></returns>
        public override List<Security.ComplyValue> GetProperties()
        {
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("ServerName", ServerName),
                new Security.ComplyValue("RowTime", RowTime)
            };
        }

        public override List<Security.ComplyValue> GetShortListProperties()
        {
            return new List<Security.ComplyValue>
            {
                new Security.ComplyValue("ServerName", ServerName)
            };
        }
    }
}
