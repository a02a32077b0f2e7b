using System;
using System.Collections.Generic;
using System.Reflection;
using System.Security.Permissions;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// Class represents one record of [ApplicationName] table.
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ApplicationNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>, ILookupEntity
    {
        #region Variables

        private string m_applicationName;
        #endregion

        #region Properties
        
        /// <summary>
        /// ApplicationName<br>
        /// Nullable
        /// </summary>
        public string ApplicationName
        {
            // This name is the lookup value for the entity, exposed through both LookupValue and
            // Value.
            get { return m_applicationName; }
            set
            {
                // Sets IsDirty only when the text actually changes. Null and empty are treated as
                // different values.
                if (m_applicationName != value)
                    {IsDirty = true; }

                m_applicationName = value;
            }
        }
        #endregion

        /// <summary>
        /// Default table name of this class required for SQL creation
        /// </summary>
        public const string TABLE_NAME = "SelsaRen.ApplicationName";

        /// <summary>
        /// Name of associeted table
        /// </summary>
        public override string TableName { get { return TABLE_NAME; } }

        /// <summary>
        /// Returns a list of table properties/columns with the corresponding values
        /// </summary>
        /// <returns></returns>
        public override List<ComplyValue> GetProperties()
        {
            // Only the name and RowTime are listed. The int Id is not included here.
            return new List<ComplyValue>()
            {
                new ComplyValue("ApplicationName", ApplicationName),
                new ComplyValue("RowTime", RowTime),
            };
        }

        /// <summary>
        /// Returns loookup list data to be presented in the client if there is more than
        /// one column in this table
        /// </summary>
        /// <returns></returns>
        public override List<ComplyValue> GetShortListProperties()
        {
            // The client lookup list shows only the application name.
            return new List<ComplyValue>()
                       {
                            new ComplyValue("ApplicationName", ApplicationName)
                       };

        }

        /// <summary>
        /// Returns the loookup table column value used for corresponding column 
        /// in clients
        /// </summary>
        public string LookupValue
        {
            // LookupValue reads and writes through ApplicationName, so a write here also updates
            // dirty tracking.
            get { return ApplicationName; }
            set { ApplicationName = value; }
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
