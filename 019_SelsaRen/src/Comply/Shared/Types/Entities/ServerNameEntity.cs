/*
 * Keeps one server-name string as a lookup entity for the table named by TABLE_NAME. ServerName
 * holds the value, and LookupValue and Value mirror it. A write through ServerName or LookupValue
 * with a different string marks the entity dirty; an equal string leaves the flag alone.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using SelsaRen.Comply.Shared.Security;

namespace SelsaRen.Comply.Shared.Types.Entities
{
    /// <summary>
    /// SelsaRen.ServerName Proxy class
    /// </summary>
    [Serializable]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public class ServerNameEntity : BaseEntity<Int32>, ILookupEntityGeneric<string>, ILookupEntity
    {
        // Fields
        #region Public fields	

        public const string TABLE_NAME = "SelsaRen.ServerName";

        private string m_serverName;
        #endregion

        #region ILookupEntity Members

        public string LookupValue
        {
            get { return ServerName; }
            // Writes via the ServerName setter so the dirty flag stays consistent whichever
            // property callers use.
            set { ServerName = value; }
        }
        #endregion

        public string ServerName
        {
            get 
            { 
                return m_serverName; 
            }
            set
            {
                // Only a differing value flips IsDirty to true. Assigning the current value again
                // does nothing, and the flag is never set back to false here.
                if (m_serverName != value)
                {
                    IsDirty = true;
                }
                m_serverName = value;
            }
        }

        public override string TableName
        {
            get
            {
                return TABLE_NAME;
            }
        }

        public override List<ComplyValue> GetProperties()
        {
            // The full list pairs ServerName with RowTime. The short list returns ServerName only.
            return new List<ComplyValue>()
            {
                new ComplyValue("ServerName", ServerName),
                new ComplyValue("RowTime", RowTime),
            };
        }

        public override List<ComplyValue> GetShortListProperties()
        {
            return new List<ComplyValue>() 
            {
                new ComplyValue("ServerName", ServerName),
            };
        }

        /// <summary>
        /// A read-only alias whose value comes from LookupValue, which in turn returns ServerName.
        /// </summary>
        public string Value
        {
            get
            {
                return LookupValue;
            }
        }
    }
}
