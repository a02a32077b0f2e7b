/*
 * Stores one application name as a lookup row with an integer key, exposing the same string
 * through ApplicationName, LookupValue and the read-only Value, and marking the entity dirty when
 * that string changes.
 */
using SelsaRen.Audit.Shared.Security;
using SelsaRen.Audit.Shared.Types;
using System;
using System.Collections.Generic;

namespace SelsaRen.Audit.Shared.Types.Entities
{
    [Serializable]
    public class ApplicationNameEntity : BaseEntity<int>, ILookupEntityGeneric<string>
    {
        public const string TABLE_NAME = "SelsaRen.ApplicationName";

        private string m_applicationName;
        public string ApplicationName
        {
            get
            {
                return m_applicationName;
            }
            set
            {
                // String inequality compares content, so assigning an equal string leaves IsDirty
                // unchanged; nothing here resets it to false.
                if (m_applicationName != value)
                    IsDirty = true;

                m_applicationName = value;
            }
        }

        public string LookupValue
        {
            get
            {
                return ApplicationName;
            }
            // Writes go through ApplicationName, so lookup updates also set IsDirty.
            set
            {
                ApplicationName = value;
            }
        }

        public override string TableName
        {
            get { return TABLE_NAME; }
        }

        public string Value
        {
            get { return LookupValue; }
        }

        /// <summary>
        /// Only the name and RowTime are listed; Id is not included.
        /// </summary>
        public override List<SelsaRen.Audit.Shared.Security.ComplyValue> GetProperties()
        {
            var properties = new List<Security.ComplyValue>
            {
                new Security.ComplyValue("ApplicationName",ApplicationName),
                new Security.ComplyValue("RowTime",RowTime)
            };
            return properties;
        }

        /// <summary>
        /// The short list drops RowTime, leaving just the name.
        /// </summary>
        public override List<SelsaRen.Audit.Shared.Security.ComplyValue> GetShortListProperties()
        {
            var properties = new List<Security.ComplyValue>
            {
                new Security.ComplyValue("ApplicationName",ApplicationName)                
            };
            return properties;            
        }

    }
}
