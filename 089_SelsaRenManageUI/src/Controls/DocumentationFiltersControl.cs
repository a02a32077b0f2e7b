/*
 * Shows a checkable tree of documentation sections and moves its check marks to and from
 * DocumentationFilters objects and the shared ManageOptions singleton. The designer builds the
 * nodes, and each node's Tag string is the key every method here switches on. GetCheckedFilters
 * turns checked tags into true flags, while the three Load methods walk every node and set Checked
 * from a passed filters object, the saved options, the saved personal defaults or a fixed preset.
 * SaveSettings and SaveMyDefaults both start from GetCheckedFilters, copy its flags into
 * DocumentationOutput or MyDefaultDocumentationOutput, and then call ManageOptions.Instance.Save.
 * A tag renamed in the designer but not in these switches is silently ignored by all of them.
 */
using SelsaRen.Manage.Shared.Info.Utils;
using DevExpress.XtraTreeList.Nodes;
using System.Collections.Generic;

namespace SelsaRen.Manage.UI.Controls
{
    public partial class DocumentationFiltersControl : axBaseControl
    {
        public DocumentationFiltersControl()
        {
            // This must come first: it creates treeList and appends all 28 nodes, so the options
            // set below and the ExpandAll call act on a fully built tree.
            InitializeComponent();

            // Stops in-place editing of the node captions, so the single column only displays the
            // section names.
            this.treeList.OptionsBehavior.Editable = false;
            // The designer already turns this on; setting it again keeps it on here even if the
            // designer value is later changed.
            this.treeList.OptionsBehavior.AllowRecursiveNodeChecking = true;
            this.treeList.OptionsSelection.EnableAppearanceFocusedCell = false;
            // The tree has only one column, so its header is hidden along with the grid lines and
            // row indicator to make it look like a plain list.
            this.treeList.OptionsView.ShowColumns = false;
            this.treeList.OptionsView.ShowHorzLines = false;
            this.treeList.OptionsView.ShowVertLines = false;
            // Draws focus around the whole row, since the focused-cell appearance is switched off
            // above.
            this.treeList.OptionsView.FocusRectStyle = DevExpress.XtraTreeList.DrawFocusRectStyle.RowFullFocus;
            this.treeList.OptionsView.ShowIndicator = false;
            // Runs after InitializeComponent has appended the nodes, so the children of "Server"
            // and "Server objects" are visible when the control is first shown.
            this.treeList.ExpandAll();
        }
        
        /// <summary>
        /// Switches the node check-box style: true restores the Check style the designer sets,
        /// false falls back to the tree's Default style. Only the display option changes; the
        /// nodes' checked states are left as they are.
        /// </summary>
        public void EnableCheckboxDisplay(bool check)
        {
            if (check)
            {
                this.treeList.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Check;
            }
            else
            {
                this.treeList.OptionsView.CheckBoxStyle = DevExpress.XtraTreeList.DefaultNodeCheckBoxStyle.Default;
            }
        }

        /// <summary>
        /// Builds a new DocumentationFilters from the current check marks. Every assignment below
        /// sets a flag to true, so a flag whose node is not among the checked nodes keeps whatever
        /// value a new DocumentationFilters starts with; nothing here sets a flag to false.
        /// </summary>
        public DocumentationFilters GetCheckedFilters()
        {
            DocumentationFilters filters = new DocumentationFilters();
            // Only checked nodes come back, so the loop never looks at unchecked ones.
            List<TreeListNode> checkedNodes = this.treeList.GetAllCheckedNodes();

            foreach (TreeListNode node in checkedNodes)
            {
                // The tag is read with as, so a non-string tag becomes null and matches no case.
                // The root's tag "string" and the untagged "Server objects" node have no case
                // either, so those two nodes never set a flag.
                switch (node.Tag as string)
                {
                    // "Server" is the parent of Information, Settings, Configuration and User
                    // options, yet it has its own flag, which is separate from the flags of its
                    // children.
                    case "Server":
                        filters.Server = true;
                        break;
                    case "Information":
                        filters.Information = true;
                        break;
                    case "Settings":
                        filters.Settings = true;
                        break;
                    case "Configuration":
                        filters.Configuration = true;
                        break;
                    // The tag holds a space while the property does not; each case string must
                    // match the designer tag exactly, or that node is skipped.
                    case "User options":
                        filters.UserOptions = true;
                        break;
                    case "SqlAgent":
                        filters.SqlAgent = true;
                        break;
                    case "Database":
                        filters.Database = true;
                        break;
                    case "DatabaseMail":
                        filters.DatabaseMail = true;
                        break;
                    case "AvailabilityGroup":
                        filters.AvailabilityGroup = true;
                        break;
                    case "SystemDataType":
                        filters.SystemDataType = true;
                        break;
                    case "SystemMessage":
                        filters.SystemMessage = true;
                        break;
                    case "UserDefinedMessage":
                        filters.UserDefinedMessage = true;
                        break;
                    case "ServiceMasterKey":
                        filters.ServiceMasterKey = true;
                        break;
                    case "EndPoint":
                        filters.EndPoint = true;
                        break;
                    case "Collation":
                        filters.Collation = true;
                        break;
                    case "Audit":
                        filters.Audit = true;
                        break;
                    case "ServerAuditSpecification":
                        filters.ServerAuditSpecification = true;
                        break;
                    case "CryptographicProvider":
                        filters.CryptographicProvider = true;
                        break;
                    case "Language":
                        filters.Language = true;
                        break;
                    case "FullTextService":
                        filters.FullTextService = true;
                        break;
                    case "ServerTrigger":
                        filters.ServerTrigger = true;
                        break;
                    case "SqlServerEngineServerRole":
                        filters.SqlServerEngineServerRole = true;
                        break;
                    case "SqlServerEngineBackupDevice":
                        filters.SqlServerEngineBackupDevice = true;
                        break;
                    case "SqlServerEngineCredential":
                        filters.SqlServerEngineCredential = true;
                        break;
                    case "SqlServerEngineLinkedServer":
                        filters.SqlServerEngineLinkedServer = true;
                        break;
                    case "SqlServerEngineLogin":
                        filters.SqlServerEngineLogin = true;
                        break;

                }
            }

            // A tree with no checked nodes returns the object exactly as it was constructed.
            return filters;
        }

        /// <summary>
        /// Sets the check mark of each of the 26 section nodes from df when one is passed, or from
        /// ManageOptions.Instance.DocumentationOutput when df is omitted or null. For example,
        /// calling it with no argument while nodeDatabase is saved as true checks "Database", but
        /// passing a df whose Database is false unchecks it whatever the saved options say.
        /// </summary>
        public void LoadDocumentationFiltersSettings(DocumentationFilters df = null)
        {
            // GetNodeList walks the whole tree, so unchecked and collapsed nodes are set as well,
            // not only the visible or checked ones.
            List<TreeListNode> nodes = this.treeList.GetNodeList();

            foreach (TreeListNode node in nodes)
            {
                // The root and "Server objects" hit no case here, so their check state is not
                // assigned by this method.
                switch (node.Tag as string)
                {
                    case "Server":
                        // df is compared with the default of its type, which for this reference
                        // parameter is null. The test is repeated in every case, but it gives the
                        // same answer for the whole call, so one load never mixes the two sources.
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeServer : df.Server;
                        break;
                    case "Information":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeInformation : df.Information;
                        break;
                    case "Settings":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSettings : df.Settings;
                        break;
                    case "Configuration":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeConfiguration : df.Configuration;
                        break;
                    // This tag keeps its space to match the designer node, while the option field
                    // and the filter property are named without it.
                    case "User options":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeUserOptions : df.UserOptions;
                        break;
                    case "SqlAgent":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSqlAgent : df.SqlAgent;
                        break;
                    case "Database":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeDatabase : df.Database;
                        break;
                    case "DatabaseMail":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeDatabaseMail : df.DatabaseMail;
                        break;
                    case "AvailabilityGroup":
                        // Each case reads the option field whose name is "node" plus the filter
                        // property name; a new section needs a matching field, property, designer
                        // tag and case here.
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeAvailabilityGroup : df.AvailabilityGroup;
                        break;
                    case "SystemDataType":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSystemDataType : df.SystemDataType;
                        break;
                    case "SystemMessage":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSystemMessage : df.SystemMessage;
                        break;
                    case "UserDefinedMessage":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeUserDefinedMessage : df.UserDefinedMessage;
                        break;
                    case "ServiceMasterKey":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeServiceMasterKey : df.ServiceMasterKey;
                        break;
                    case "EndPoint":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeEndPoint : df.EndPoint;
                        break;
                    case "Collation":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeCollation : df.Collation;
                        break;
                    case "Audit":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeAudit : df.Audit;
                        break;
                    case "ServerAuditSpecification":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeServerAuditSpecification : df.ServerAuditSpecification;
                        break;
                    case "CryptographicProvider":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeCryptographicProvider : df.CryptographicProvider;
                        break;
                    case "Language":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeLanguage : df.Language;
                        break;
                    case "FullTextService":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeFullTextService : df.FullTextService;
                        break;
                    case "ServerTrigger":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeServerTrigger : df.ServerTrigger;
                        break;
                    case "SqlServerEngineServerRole":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSqlServerEngineServerRole : df.SqlServerEngineServerRole;
                        break;
                    case "SqlServerEngineBackupDevice":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSqlServerEngineBackupDevice : df.SqlServerEngineBackupDevice;
                        break;
                    case "SqlServerEngineCredential":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSqlServerEngineCredential : df.SqlServerEngineCredential;
                        break;
                    case "SqlServerEngineLinkedServer":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSqlServerEngineLinkedServer : df.SqlServerEngineLinkedServer;
                        break;
                    case "SqlServerEngineLogin":
                        node.Checked = df == default(DocumentationFilters) ? SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSqlServerEngineLogin : df.SqlServerEngineLogin;
                        break;
                }
            }
        }
        /// <summary>
        /// Captures the current check marks through GetCheckedFilters and writes all 26 flags into
        /// DocumentationOutput, the same fields LoadDocumentationFiltersSettings reads when called
        /// without an argument.
        /// </summary>
        public void SaveSettings()
        {
            // Because GetCheckedFilters only sets flags to true, an unchecked node stores whatever
            // a new DocumentationFilters starts with for that flag.
            DocumentationFilters filters = GetCheckedFilters();

            // These assignments run in a different order from the switch above; only the fact that
            // each field is assigned matters.
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeServer = filters.Server;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeInformation = filters.Information;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeConfiguration = filters.Configuration;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeUserOptions = filters.UserOptions;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSettings = filters.Settings;
            
            // The Server objects fields follow; together with the five above they cover every tag
            // handled in GetCheckedFilters.
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSqlAgent = filters.SqlAgent;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeDatabase = filters.Database;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeDatabaseMail = filters.DatabaseMail;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeAvailabilityGroup = filters.AvailabilityGroup;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSystemDataType = filters.SystemDataType;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSystemMessage = filters.SystemMessage;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeUserDefinedMessage = filters.UserDefinedMessage;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeServiceMasterKey = filters.ServiceMasterKey;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeEndPoint = filters.EndPoint;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeCollation = filters.Collation;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeAudit = filters.Audit;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeServerAuditSpecification = filters.ServerAuditSpecification;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeCryptographicProvider = filters.CryptographicProvider;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeLanguage = filters.Language;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeFullTextService = filters.FullTextService;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeServerTrigger = filters.ServerTrigger;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSqlServerEngineBackupDevice = filters.SqlServerEngineBackupDevice;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSqlServerEngineCredential = filters.SqlServerEngineCredential;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSqlServerEngineLinkedServer = filters.SqlServerEngineLinkedServer;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSqlServerEngineLogin = filters.SqlServerEngineLogin;
            SelsaRen.Manage.Shared.ManageOptions.Instance.DocumentationOutput.nodeSqlServerEngineServerRole = filters.SqlServerEngineServerRole;

            // Save runs once, after every field has been assigned, so the stored options hold one
            // complete set of filters.
            SelsaRen.Manage.Shared.ManageOptions.Instance.Save();
        }
        /// <summary>
        /// Does the same as SaveSettings but writes into MyDefaultDocumentationOutput, which
        /// LoadMyDefaultDocumentationFiltersSettings reads back; the two stores are assigned
        /// separately, so saving one does not touch the other's fields.
        /// </summary>
        public void SaveMyDefaults()
        {
            // The personal defaults are taken from the tree as it stands now, not from the saved
            // DocumentationOutput.
            DocumentationFilters filters = GetCheckedFilters();
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeServer = filters.Server;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeInformation = filters.Information;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeConfiguration = filters.Configuration;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeUserOptions = filters.UserOptions;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSettings = filters.Settings;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSqlAgent = filters.SqlAgent;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeDatabase = filters.Database;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeDatabaseMail = filters.DatabaseMail;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeAvailabilityGroup = filters.AvailabilityGroup;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSystemDataType = filters.SystemDataType;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSystemMessage = filters.SystemMessage;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeUserDefinedMessage = filters.UserDefinedMessage;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeServiceMasterKey = filters.ServiceMasterKey;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeEndPoint = filters.EndPoint;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeCollation = filters.Collation;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeAudit = filters.Audit;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeServerAuditSpecification = filters.ServerAuditSpecification;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeCryptographicProvider = filters.CryptographicProvider;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeLanguage = filters.Language;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeFullTextService = filters.FullTextService;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeServerTrigger = filters.ServerTrigger;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSqlServerEngineBackupDevice = filters.SqlServerEngineBackupDevice;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSqlServerEngineCredential = filters.SqlServerEngineCredential;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSqlServerEngineLinkedServer = filters.SqlServerEngineLinkedServer;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSqlServerEngineLogin = filters.SqlServerEngineLogin;
            SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSqlServerEngineServerRole = filters.SqlServerEngineServerRole;

            // Save persists the whole options object, so any pending DocumentationOutput changes
            // are stored together with these defaults.
            SelsaRen.Manage.Shared.ManageOptions.Instance.Save();
        }
        /// <summary>
        /// Restores the check marks from the saved personal defaults set by SaveMyDefaults, reading
        /// each node's flag straight from the options with no filters object in between.
        /// </summary>
        public void LoadMyDefaultDocumentationFiltersSettings()
        {
            // With no personal defaults stored, the method returns before any node is touched, so
            // the tree keeps its current check marks instead of being cleared.
            if (SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput == null) return;

            // As in the other loaders, the whole node list is walked so every section gets a
            // value, not only the checked ones.
            List<TreeListNode> nodes = this.treeList.GetNodeList();

            foreach (TreeListNode node in nodes)
            {
                // Nodes whose tag has no case here, the root and "Server objects", keep their
                // state.
                switch (node.Tag as string)
                {
                    case "Server":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeServer;
                        break;
                    case "Information":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeInformation;
                        break;
                    case "Settings":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSettings;
                        break;
                    case "Configuration":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeConfiguration;
                        break;
                    case "User options":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeUserOptions;
                        break;
                    case "SqlAgent":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSqlAgent;
                        break;
                    case "Database":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeDatabase;
                        break;
                    case "DatabaseMail":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeDatabaseMail;
                        break;
                    case "AvailabilityGroup":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeAvailabilityGroup;
                        break;
                    case "SystemDataType":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSystemDataType;
                        break;
                    case "SystemMessage":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSystemMessage;
                        break;
                    case "UserDefinedMessage":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeUserDefinedMessage;
                        break;
                    case "ServiceMasterKey":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeServiceMasterKey;
                        break;
                    case "EndPoint":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeEndPoint;
                        break;
                    case "Collation":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeCollation;
                        break;
                    case "Audit":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeAudit;
                        break;
                    case "ServerAuditSpecification":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeServerAuditSpecification;
                        break;
                    case "CryptographicProvider":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeCryptographicProvider;
                        break;
                    case "Language":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeLanguage;
                        break;
                    case "FullTextService":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeFullTextService;
                        break;
                    case "ServerTrigger":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeServerTrigger;
                        break;
                    case "SqlServerEngineServerRole":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSqlServerEngineServerRole;
                        break;
                    case "SqlServerEngineBackupDevice":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSqlServerEngineBackupDevice;
                        break;
                    case "SqlServerEngineCredential":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSqlServerEngineCredential;
                        break;
                    case "SqlServerEngineLinkedServer":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSqlServerEngineLinkedServer;
                        break;
                    case "SqlServerEngineLogin":
                        node.Checked = SelsaRen.Manage.Shared.ManageOptions.Instance.MyDefaultDocumentationOutput.nodeSqlServerEngineLogin;
                        break;
                }
            }
        }
        /// <summary>
        /// Applies a fixed preset that reads and writes no stored options: the five nodes of the
        /// Server branch are checked and every other node with a string tag is unchecked. For
        /// example, "Settings" ends checked while "Database" and "Audit" end unchecked.
        /// </summary>
        public void LoadSelsaRenDefaultDocumentationFilters()
        {
            // All nodes are returned, including the root and the group nodes, which is why the
            // null-tag guard below is needed.
            List<TreeListNode> nodes = this.treeList.GetNodeList();

            foreach (TreeListNode node in nodes)
            {
                // Skips nodes with no string tag, such as "Server objects", so the default branch
                // below does not force them to false.
                if (node.Tag as string == null) continue;

                // Unlike the other loaders, this switch has a default branch, so any tagged node
                // not listed here is unchecked rather than left alone.
                switch (node.Tag as string)
                {
                    // These five cases are the Server node and its four children; all of them are
                    // switched on by the preset.
                    case "Server":
                        node.Checked = true;
                        break;
                    case "Information":
                        node.Checked = true;
                        break;
                    case "Settings":
                        node.Checked = true;
                        break;
                    case "Configuration":
                        node.Checked = true;
                        break;
                    case "User options":
                        node.Checked = true;
                        break;

                    // Catches every remaining tagged node: each child of "Server objects" and also
                    // the root, whose tag "string" is not a section name.
                    default:
                        node.Checked = false;
                        break;
                }
            }
        }
    }
}
