/*
 * Holds a snapshot of a database's source control connection as an IRepoInfo. The server name,
 * database name and model come from the caller, and the rest are read once from an
 * ISCConnectionInfo. Every property is a plain read/write value with no checks and no change
 * notification.
 */
using SelsaRen.SourceControl.Ssms.WrapperClasses;
using SelsaRen.SourceControlTool;
using SelsaRen.SourceControl.SC;
using SelsaRen.SourceControl.SC.Interfaces;
using SelsaRen.Common.SC;
using SelsaRen.Common.SourceControl.Interfaces;

namespace SelsaRen.SourceControl.Ssms.WrapperClasses
{
    public class RepoInfoWrapper : IRepoInfo
    {
        private string m_srvName;
        private string m_dbName;
        private string m_scType;
        private string m_model;
        private string m_srvUrl;
        private string m_projPath;
        private string m_depot;
        private bool m_isNative;

        /// <summary>
        /// Each connection value is read once, so later changes to connectionInfo are not seen
        /// here, and setting a property here does not write back to it. A null connectionInfo
        /// throws before any connection value is stored.
        /// </summary>
        public RepoInfoWrapper(string srvName, string dbName, string model, ISCConnectionInfo connectionInfo)
        {
            m_srvName = srvName;
            m_dbName = dbName;
            m_model = model;
            m_scType = connectionInfo.SourceControlType;
            m_srvUrl = connectionInfo.Server;
            // Repo is the only value kept in an auto-property rather than a backing field; it
            // behaves like the others.
            this.Repo = connectionInfo.Repository;
            m_projPath = connectionInfo.ProjectPath;
            m_depot = connectionInfo.Depot;
            m_isNative = connectionInfo.IsNative;
        }

        #region Properties

        /// <summary>
        /// Server and database names come from the constructor's caller, not from connectionInfo.
        /// So ServerName can differ from connectionInfo.Server, which is stored as ServerUrl.
        /// </summary>
        public string ServerName
        {
            get
            {
                return m_srvName;
            }
            set
            {
                m_srvName = value;
            }
        }

        public string DatabaseName
        {
            get
            {
                return m_dbName;
            }

            set
            {
                m_dbName = value;
            }
        }

        public string Model
        {
            get
            {
                return m_model;
            }
            set
            {
                m_model = value;
            }
        }

        public string SourceControlType
        {
            get
            {
                return m_scType;
            }

            set
            {
                m_scType = value;
            }
        }

        public string ServerUrl
        {
            get
            {
                return m_srvUrl;
            }

            set
            {
                m_srvUrl = value;
            }
        }

        public string Repo
        {
            get; set;
        }

        public string ProjectPath
        {
            get
            {
                return m_projPath;
            }
            set
            {
                m_projPath = value;
            }
        }

        public string Depot
        {
            get
            {
                return m_depot;
            }
            set
            {
                m_depot = value;
            }
        }

        public bool IsNative
        {
            get
            {
                return m_isNative;
            }

            set
            {
                m_isNative = value;
            }
        }

        #endregion
    }
}
