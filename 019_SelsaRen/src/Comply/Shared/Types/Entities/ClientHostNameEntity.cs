using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Permissions;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// Class represents one record of ClientHostName table.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ClientHostNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>, ILookupEntity
    {
        #region Variables

        private string m_clientHostName;
        #endregion

        #region Properties

        /// <summary>
        /// ClientHostName <br />
        /// Nullable 
        /// </summary>
        public string ClientHostName
        {
            // This host name is the lookup value for the entity, exposed through LookupValue and
            // Value.
            get { return m_clientHostName; }
            set
            {
                // Sets IsDirty only when the text changes. Null and empty count as different
                // values.
                if (m_clientHostName != value)
                    { IsDirty = true; }

                m_clientHostName = value;
            }
        }
        #endregion

        /// <summary>
        /// Default table name of associated table
        /// required for sql creation/modification
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.ClientHostName";

        /// <summary>
        /// Name of corresponding associated table
        /// </summary>
        public override string TableName { get { return TABLE_NAME; } }

        /// <summary>
        /// Returns a list of table properties/columns with the corresponding values
        /// </summary>
        /// <returns></returns>
        public override List<ComplyValue> GetProperties()
        {
            // Only the host name and RowTime are listed. The int Id is not included here.
            return new List<ComplyValue>()
            {
                new ComplyValue("ClientHostName", ClientHostName),
                new ComplyValue("RowTime", RowTime),
            };
        }

        /// <summary>
        /// Returns a list of columns that are required for list view in client
        /// </summary>
        /// <returns></returns>
        public override List<ComplyValue> GetShortListProperties()
        {
            // The client list view shows only the host name.
            return new List<ComplyValue>()
                       {
                            new ComplyValue("ClientHostName", ClientHostName)
                       };

        }

        /// <summary>
        /// Returns the associated lookup table column value for 
        /// the corresponding column
        /// </summary>
        public string LookupValue
        {
            // LookupValue reads and writes through ClientHostName, so a write here also triggers
            // dirty tracking.
            get { return ClientHostName; }
            set { ClientHostName = value; }
        }

        /// <summary>
        /// See ILookupEntity.Value
        /// </summary>
        public string Value
        {
            // This is a read-only view for ILookupEntity and returns the same text as LookupValue.
            get { return LookupValue; }
        }

    }
}
