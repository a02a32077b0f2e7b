/*
 * Maps one database name row with an int key and exposes its single string three ways:
 * DatabaseName, the LookupValue that ILookupEntityGeneric<string> requires, and the read-only
 * Value. LookupValue and Value both pass through to DatabaseName, so all three always read the
 * same string, and writing through either settable route runs the same dirty check.
 */
using SelsaRen.Comply.Shared.Security;
using System;
using System.Collections.Generic;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    [Serializable]
    [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class DatabaseNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>, ILookupEntity
    {
        #region Constants

        public new const string TABLE_NAME = "SelsaRen.DatabaseName";

        #endregion

        #region Fields
        private string m_databaseName = default(string);

        #endregion

        #region Properties
        public string DatabaseName
        {
            get
            {
                return m_databaseName; 
            }
            set 
            {
                // String comparison is by value, so only a different name marks the record dirty.
                if (m_databaseName != value)
                    IsDirty = true;
                m_databaseName = value;
            }
        }
        /// <summary>
        /// Writes go through the DatabaseName setter rather than the field, so an edit made through
        /// the lookup interface still raises IsDirty.
        /// </summary>
        public string LookupValue
        {
            get
            {
                return DatabaseName;
            }
            set
            {
                DatabaseName = value;
            }
        }
        #endregion

        #region BaseEntity overrides
        public override string TableName { get { return TABLE_NAME; } }

        /// <summary>
        /// Lists neither Id nor SurrogateId, only the name and RowTime.
        /// </summary>
        public override List<ComplyValue> GetProperties()
        {
            return new List<ComplyValue>()
            {
                new ComplyValue("DatabaseName", DatabaseName),
                new ComplyValue("RowTime", RowTime)
            };
        }

        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>()
            {
                new ComplyValue("DatabaseName", DatabaseName)
            };
        }
        #endregion

        public string Value { get { return LookupValue; } }
    }
}
