/*
 * Holds the cached source control settings for one linked database: the connection info, the map
 * from object types to file names, the comparison options and whether the database was last used
 * offline. XmlSerializer creates it through the parameterless constructor and fills the public
 * read/write properties. ScConnectionInfo is written as the element "SCConnectionInfo". The
 * DbTypeToFileNameMap setter stores a newly built map rather than the caller's instance.
 */
using SelsaRen.SourceControl.SC.Interfaces;

using SelsaRen.Common.SC;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;
using System;
using System.ComponentModel;
using System.Xml.Serialization;

namespace SelsaRen.SourceControl.SC.Cache
{
    [Serializable]
    public partial class ScConnectionInfoEx
    {
        #region Members

        ScConnectionInfo m_scConnectionInfo;
        DbTypeToFileNameMap m_dbTypeToFileNameMap;
        ComparisonOptions m_comparisonOptions;
        /// <summary>
        /// Starts false, so if the LinkedDatabaseInOffline element is absent during
        /// deserialization, the database reads as not offline.
        /// </summary>
        bool m_linkedDbInOffline = false;
       
        #endregion

        #region Properties

        public ScConnectionInfoEx(ScConnectionInfo scConnectionInfo, DbTypeToFileNameMap dbTypeToFileNameMap, ComparisonOptions comparisonOptions)
        {
            m_scConnectionInfo = scConnectionInfo;
            m_dbTypeToFileNameMap = dbTypeToFileNameMap;
            m_comparisonOptions = comparisonOptions;
        }

        /// <summary>
        /// XmlSerializer needs this constructor; it leaves the references null and the offline flag
        /// false until the properties are set.
        /// </summary>
        public ScConnectionInfoEx()
        {
            m_scConnectionInfo = null;
            m_dbTypeToFileNameMap = null;
        }

        [XmlElement(@"SCConnectionInfo")]
        public ScConnectionInfo ScConnectionInfo
        {
            get
            {
                return m_scConnectionInfo;
            }
            set
            {
                m_scConnectionInfo = value;
            }
        }

        [DisplayName(@"LinkedDatabaseInOffline")]
        [Description(@"Remembers if user worked before closing SSMS with this db in offline mode.")]
        [XmlElement(ElementName = @"LinkedDatabaseInOffline", IsNullable = false)]
        public bool LinkedDatabaseInOffline
        {
            get
            {
                return m_linkedDbInOffline;
            }
            set
            {
                m_linkedDbInOffline = value;
            }
        }

        public DbTypeToFileNameMap DbTypeToFileNameMap
        {
            set
            {
                // A null value stores null. Otherwise the setter builds a new map over
                // SupportedObjectTypes and fills it from value through InitFrom, so the stored
                // object is never the caller's instance.
                DbTypeToFileNameMap temp = null;
                
                if (value != null)
                {
                    temp = new DbTypeToFileNameMap(SupportedObjectTypes);
                    temp.InitFrom(value);
                }
                m_dbTypeToFileNameMap = temp;
            }
            get
            {
                return m_dbTypeToFileNameMap;           
            }
        }

        /// <summary>
        /// The setter stores the given instance as it is, including null.
        /// </summary>
        public ComparisonOptions ComparisonOptions
        {
            set
            {
                ComparisonOptions temp = null;

                if (value != null)
                {
                    temp = value;
                }
                m_comparisonOptions = temp;
            }
            get
            {
                return m_comparisonOptions;
            }
        }
        #endregion
    }
}
