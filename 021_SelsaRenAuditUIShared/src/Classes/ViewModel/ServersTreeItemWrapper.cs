using SelsaRen.Audit.UI.Shared.Controls.Configure;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.BeforeAfter;
using SelsaRen.Audit.Shared;
using System.Collections.Generic;
using System.Linq;

namespace SelsaRen.Audit.UI.Shared.Classes.ViewModel
{
    /// <summary>
    /// A tree node for a server, a database or one of the fixed entries. Which properties return
    /// values depends on Type.
    /// </summary>
    public class ServersTreeItemWrapper
    {
        #region Data Members

        private AuditingFilterViewModel m_auditingModelView;
        private BeforeAfterViewModel m_beforeAfterModelView;
        private ConfigurationInfo m_configurationInfo;

        #endregion Data Members

        /// <summary>
        /// Constructor for ServersTreeItemWrapper
        /// </summary>
        public ServersTreeItemWrapper()
        {
            ClusterNodesConfigurations = new List<ConfigurationInfo>();
            Children = new ServersTreeDatasource();
        }

        #region Properties

        public ServersTreeDatasource Children { get; set; }

        public List<ConfigurationInfo> ClusterNodesConfigurations { get; set; }

        /// <summary>
        /// Gets all audit-able applications for Instances and Databases
        /// </summary>
        public List<string> AllApplications { get; set; }

        /// <summary>
        /// Gets all audit-able logins for Instances and Databases
        /// </summary>
        public List<string> AllLogins { get; set; }

        /// <summary>
        /// The AuditConfigModelView for WindowAuditConfig class
        /// </summary>
        public AuditingFilterViewModel AuditingFilterModelView
        {
            // Database and DatabaseAdd nodes read this from their Parent, so they need Parent set
            // to a Server node.
            get
            {
                if (Type == ServerItemType.Server)
                {
                    return m_auditingModelView;
                }

                if ((Type == ServerItemType.Database) ||
                    (Type == ServerItemType.DatabaseAdd))
                {
                    return Parent.AuditingFilterModelView;
                }

                return null;
            }

            set
            {
                m_auditingModelView = value;
            }
        }

        /// <summary>
        /// The BeforeAfterConfigModelView for WindowBeforeAfterSetup class
        /// </summary>
        public BeforeAfterViewModel BeforeAfterViewModel
        {
            get
            {
                //Before-After are independant per database
                if (Type == ServerItemType.Database)
                {
                    return m_beforeAfterModelView;
                }

                //All other Types does not have a BeforeAfterConfigModelView
                return null;
            }

            set
            {
                m_beforeAfterModelView = value;
            }
        }

        public ConfigurationInfo ConfigurationInfo
        {
            // Database nodes read this through Parent. DatabaseAdd, ServerAdd and AllServers nodes
            // always get null here.
            get
            {
                //Server type is bound to ServersTreeItemWrapper and stores the ConfigurationInfo
                if (Type == ServerItemType.Server)
                {
                    return m_configurationInfo;
                }

                //Database type is part of Server type and needs its ConfigurationInfo
                if (Type == ServerItemType.Database)
                {
                    return Parent.ConfigurationInfo;
                }

                //All other Types does not have a ConfigurationInfo
                return null;
            }
            set
            {
                m_configurationInfo = value;
            }
        }

        public bool IsAudited
        {
            get
            {
                // Database nodes return false when the server has no filter model, for example
                // when it was not connected at load time.
                if ((Type != ServerItemType.Database) || (AuditingFilterModelView == null))
                {
                    return false;
                }

                // The database is audited when any condition matches its name exactly, so the
                // comparison is case sensitive.
                return AuditingFilterModelView.DatabaseConditions.Where(d => (d.DatabaseName == Text)).Count() > 0;
            }
        }

        public bool IsBeforeAfter
        {
            get
            {
                // For non-Database nodes BeforeAfterViewModel is always null, so this is always
                // false for them.
                return (BeforeAfterViewModel != null);
            }
        }

        public bool IsCentral
        {
            get
            {
                // A node with no ConfigurationInfo is not central, even when its stored value is
                // set.
                if (ConfigurationInfo == null)
                {
                    return false;
                }

                return ConfigurationInfo.SessionInfo.IsCentral;
            }
        }

        /// <summary>
        /// Indicate whether a valid connection can be established with this instance
        /// </summary>
        public bool IsConnected
        {
            get;
            set;
        }

        /// <summary>
        /// Parent item
        /// </summary>       
        public ServersTreeItemWrapper Parent { get; set; }

        /// <summary>
        /// String used to display the item
        /// </summary>       
        public string Text { get; set; }

        /// <summary>
        /// Type of the item
        /// </summary>
        public ServerItemType Type { get; set; }

        #endregion Properties
    }
}
