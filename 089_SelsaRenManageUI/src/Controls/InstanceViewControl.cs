/*
 * Shows the properties of a SQL Server instance and its objects, with a tree on the left and a
 * read-only name/value grid on the right. Connect builds a fixed category tree and opens an SMO
 * server through a Loader. It caches each object collection in a list and appends one node per
 * object under its category. Focusing a tree node raises TreeList_FocusedNodeChanged, which picks
 * the object by the parent node's tag and the node's own tag, from either the cached lists or the
 * Loader. RenderObject then turns the object's public properties into grid rows by reflection, and
 * a wait form is shown while connecting and while each node is rendered.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.Common.ServerLoader;
using SelsaRen.Manage.Shared.ViewModels;
using SelsaRen.Manage.UI.Classes;
using DevExpress.XtraEditors;
using Microsoft.Data.SqlClient;

using Microsoft.SqlServer.Management.Common;
using DevExpress.Utils;
using DevExpress.XtraGrid.Views.Grid.ViewInfo;
using DevExpress.XtraSplashScreen;
using DevExpress.XtraGrid.Views.Grid.Drawing;
using DevExpress.XtraGrid.Views.Grid;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Manage.UI.Properties;
using SelsaRen.Common.Documenter.Classes;

namespace SelsaRen.Manage.UI.Controls
{
    /// <summary>
    /// Connect must run before nodes are used, since the focus handler reads Loader and the cached
    /// lists that Connect fills.
    /// </summary>
    public class InstanceViewControl : axBaseControl
    {
        #region Fields

        /// <summary>
        /// Set up in the constructor, it supplies the checked rows that CheckedRows and
        /// CheckSelectedActivities read.
        /// </summary>
        private GridViewHelper m_gridViewHelper;

        #endregion

        #region Constructor

        public InstanceViewControl()
        {
            InitializeComponent();

            m_gridViewHelper = new GridViewHelper(gvInstanceView);
            m_gridViewHelper.SetupStandardGrid();
            m_gridViewHelper.SetupMultiSelection();
            
            // These three grid events are wired by hand to GridViewHelper's handlers, so header
            // drawing, mouse clicks and the context menu are handled there rather than in this
            // class.
            this.gvInstanceView.CustomDrawColumnHeader += new DevExpress.XtraGrid.Views.Grid.ColumnHeaderCustomDrawEventHandler(m_gridViewHelper.GridView_CustomDrawColumnHeader);
            this.gvInstanceView.MouseDown += new MouseEventHandler(m_gridViewHelper.GridView_MouseDown);
            this.gvInstanceView.PopupMenuShowing += new DevExpress.XtraGrid.Views.Grid.PopupMenuShowingEventHandler(m_gridViewHelper.GridView_PopupMenuShowing);

            serverPropertiesControl.EnableCheckboxDisplay(false);
            serverPropertiesControl.treeList.ClearNodes();
            // This subscription drives the right-hand grid: each focus change in the tree
            // re-renders it.
            serverPropertiesControl.treeList.FocusedNodeChanged += TreeList_FocusedNodeChanged;
            
        }

        #region Properties

        /// <summary>
        /// Each cached list is set to null and then refilled by Connect, so null means the load
        /// failed or Connect has not run yet; the focus handler searches these lists by Name.
        /// </summary>
        private List<Alert> Alerts { get; set; }

        public int[] CheckedRows => m_gridViewHelper.GetCheckedRows();

        private List<Credential> Credentials { get; set; }

        private List<Database> Databases { get; set; }

        private List<Job> Jobs { get; set; }

        public Loader Loader { get; set; }

        private List<Login> Logins { get; set; }

        private List<Operator> Operators { get; set; }

        private List<ProxyAccount> ProxyAccounts { get; set; }

        private List<ServerRole> Roles { get; set; }

        public GridView GridView => gvInstanceView;

        #endregion // Properties

        #endregion

        #region Foundation

        /// <summary>
        /// Tells the user and returns false when no grid rows are checked, so callers can use it as
        /// a guard before acting on CheckedRows.
        /// </summary>
        public bool CheckSelectedActivities()
        {
            int checkedRowsCount = m_gridViewHelper.GetCheckedRows().Length;
            if (checkedRowsCount == 0)
            {
                MetroMessage.Info(this, Resources.NoSelectedRows);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the whole tree for a new connection string. The order of steps matters: the
        /// category nodes must exist before AddNodes appends children under their ids, and the
        /// lists must be loaded before AddNodes reads them.
        /// </summary>
        public void Connect(string connectionString)
        {
            serverPropertiesControl.treeList.Nodes.Clear();

            InitialAddNodes();

            splashScreenManager1.ShowWaitForm();
            try
            {
                // If creating the Loader throws, the wait form is closed before the exception
                // reaches the caller; by then the old tree is gone and only the category skeleton
                // remains.
                Loader = new Loader(new Microsoft.SqlServer.Management.Smo.Server(new ServerConnection(new SqlConnection(connectionString))),
                    DefaultInitFieldsBehaviour.IncludeNonDefaultComparisonProperties);
            }
            catch
            {
                splashScreenManager1.CloseWaitForm();
                throw;
            }

            // Cleared first so that lists from an earlier connection never linger if a load below
            // throws.
            Databases = null;
            Logins = null;
            Roles = null;
            Credentials = null;
            ProxyAccounts = null;
            Jobs = null;
            Alerts = null;
            Operators = null;

            // If one load throws, that list and every list after it in this block stay null.
            // AddNodes skips a null list, so its category just has no children.
            try
            {
                Databases = Loader.Databases.ToList();
                Logins = Loader.Logins.ToList();
                Roles = Loader.Roles.ToList();
                Credentials = Loader.Credentials.ToList();
                ProxyAccounts = Loader.JobServer.ProxyAccounts.ToList();
                Jobs = Loader.JobServer.Jobs.ToList();
                Alerts = Loader.JobServer.Alerts.ToList();
                Operators = Loader.JobServer.Operators.ToList();
            }
            catch (Exception)
            {
            }

            AddNodes();

            // Nodes[0] is the "Server" root and its first child is "Information", so after
            // connecting the grid shows that page through the focus handler.
            serverPropertiesControl.treeList.FocusedNode = serverPropertiesControl.treeList.Nodes[0].FirstNode;
            this.BringToFront();

            // The focus handler closes the wait form at its end, so it may already be hidden here;
            // the check avoids closing it twice.
            if (splashScreenManager1.IsSplashFormVisible)
            {
                splashScreenManager1.CloseWaitForm();
            }
        }

        /// <summary>
        /// The second argument of AppendNode is the parent node's id, and these numbers match the
        /// order in which InitialAddNodes appends its nodes, counting from 0. For example,
        /// Databases is the eighth node appended, so database nodes go under 7. Each child's tag is
        /// the object's name, which the focus handler later compares with Name.
        /// </summary>
        private void AddNodes()
        {
            // The Begin/End pair batches all appends so the tree updates once.
            serverPropertiesControl.treeList.BeginUnboundLoad();

            if (Databases != null)
            {
                foreach (Database database in Databases)
                {
                    serverPropertiesControl.treeList.AppendNode(
                        new object[] {
                        database.Name}, 7, 
                        database.Name);
                }
            }
            if (Roles != null)
            {
                foreach (ServerRole role in Roles)
                {
                    serverPropertiesControl.treeList.AppendNode(
                        new object[] {
                        role.Name}, 8, 
                        role.Name);
                }
            }
            if (Credentials != null)
            {
                foreach (Credential credential in Credentials)
                {
                    serverPropertiesControl.treeList.AppendNode(
                        new object[] {
                        credential.Name}, 9, 
                        credential.Name);
                }
            }
            if (Logins != null)
            {
                foreach (Login login in Logins)
                {
                    serverPropertiesControl.treeList.AppendNode(
                        new object[] {
                        login.Name}, 10, 
                        login.Name);
                }
            }
            if (Jobs != null)
            {
                foreach (Job job in Jobs)
                {
                    serverPropertiesControl.treeList.AppendNode(
                        new object[] {
                        job.Name}, 11, 
                        job.Name);
                }
            }
            if (Alerts != null)
            {
                foreach (Alert alert in Alerts)
                {
                    serverPropertiesControl.treeList.AppendNode(
                        new object[] {
                        alert.Name}, 12, 
                        alert.Name);
                }
            }
            if (Operators != null)
            {
                foreach (Operator oper in Operators)
                {
                    serverPropertiesControl.treeList.AppendNode(
                        new object[] {
                        oper.Name}, 13, 
                        oper.Name);
                }
            }
            if (ProxyAccounts != null)
            {
                foreach (ProxyAccount account in ProxyAccounts)
                {
                    serverPropertiesControl.treeList.AppendNode(
                        new object[] {
                        account.Name}, 14, 
                        account.Name);
                }
            }

            serverPropertiesControl.treeList.EndUnboundLoad();
        }
        
        /// <summary>
        /// Builds the fixed skeleton: two roots with parent -1, four Server pages under node 0,
        /// five object categories under node 5 and four agent categories under node 6, the Sql
        /// Agent node. Adding, removing or reordering a node here shifts the ids that AddNodes
        /// hard-codes. The focus handler switches on tags, not captions.
        /// </summary>
        private void InitialAddNodes()
        {
            serverPropertiesControl.treeList.AppendNode(new object[] {
                "Server"}, -1, "Server");

            serverPropertiesControl.treeList.AppendNode(new object[] {
                "Information"}, 0, "Information");
            serverPropertiesControl.treeList.AppendNode(new object[] {
                "Settings"}, 0, "Settings");
            serverPropertiesControl.treeList.AppendNode(new object[] {
                "Configuration"}, 0, "Configuration");
            serverPropertiesControl.treeList.AppendNode(new object[] {
                "User options"}, 0, "UserOptions");

            serverPropertiesControl.treeList.AppendNode(new object[] {
                "Server objects"}, -1, "Server objects");

            serverPropertiesControl.treeList.AppendNode(new object[] {
                "Sql Agent"}, 5, "JobServer");
            serverPropertiesControl.treeList.AppendNode(new object[] {
                "Databases"}, 5, "Databases");
            serverPropertiesControl.treeList.AppendNode(new object[] {
                "Server Roles"}, 5, "SqlServerEngineServerRole");
            serverPropertiesControl.treeList.AppendNode(new object[] {
                "Credentials"}, 5, "SqlServerEngineCredential");
            serverPropertiesControl.treeList.AppendNode(new object[] {
                "Server Logins"}, 5, "SqlServerEngineLogin");

            serverPropertiesControl.treeList.AppendNode(new object[] {
                "Jobs"}, 6, "Jobs");
            serverPropertiesControl.treeList.AppendNode(new object[] {
                "Alerts"}, 6, "Alerts");
            serverPropertiesControl.treeList.AppendNode(new object[] {
                "Operators"}, 6, "Operators");
            serverPropertiesControl.treeList.AppendNode(new object[] {
                "Proxy Accounts"}, 6, "ProxyAccounts");

            serverPropertiesControl.treeList.ExpandAll();
        }

        /// <summary>
        /// Null clears the grid. Otherwise each public property becomes one Name/Value row, in the
        /// order reflection returns the properties.
        /// </summary>
        private void RenderObject(Object Obj)
        {
            if (Obj == null)
            {
                gcInstanceView.BeginUpdate();
                gcInstanceView.DataSource = null;
                gcInstanceView.EndUpdate();
            }
            else
            {
                PropertyInfo[] propertyInfo = Obj.GetType().GetProperties();

                List<InstanceGridDS> InstanceGridDataSource = new List<InstanceGridDS>();
                string value;
                foreach (PropertyInfo property in propertyInfo)
                {
                    try
                    {
                        // A property whose value is null throws on ToString, and an indexed
                        // property throws on GetValue without index arguments; the catch skips
                        // both.
                        value = property.GetValue(Obj).ToString();
                        if (string.IsNullOrEmpty(value))
                        {
                            value = "";
                        }
                    }
                    catch (Exception)
                    {
                        continue;
                    }
                    // Leaves out the "Properties" collection and values whose text contains
                    // "SelsaRen.", such as the type name Object.ToString returns for this
                    // program's own types.
                    if (property.Name == "Properties" || value.Contains("SelsaRen.")) continue;

                    // Checker starts unticked; Name and Value match the FieldName of the gcName
                    // and gcValue columns.
                    var pom = new InstanceGridDS
                    {
                        Checker = false,
                        Name = property.Name,
                        Value = value
                    };
                    InstanceGridDataSource.Add(pom);
                }

                gcInstanceView.BeginUpdate();
                gcInstanceView.DataSource = InstanceGridDataSource;
                gcInstanceView.EndUpdate();
            }
        }
        #endregion

        #region Support functions

        /// <summary>
        /// Resolves the focused node to an object and renders it. Children of "Server" are fetched
        /// from Loader by their own tag, such as "Information". Children of each category are
        /// looked up by name in the matching cached list, and the first match is taken.
        /// </summary>
        private void TreeList_FocusedNodeChanged(object sender, DevExpress.XtraTreeList.FocusedNodeChangedEventArgs e)
        {
            Object result = null;
            try
            {
                if (!splashScreenManager1.IsSplashFormVisible)
                {
                    splashScreenManager1.ShowWaitForm();
                }

                if (serverPropertiesControl.treeList.Nodes.Count > 0)
                {
                    // A root node has no parent, so this throws for "Server" and "Server objects",
                    // and the empty catch leaves result null. Category nodes such as Databases or
                    // Jobs have a parent tag that no case lists, which also leaves result null and
                    // clears the grid.
                    string parent = serverPropertiesControl.treeList.FocusedNode.ParentNode.Tag.ToString();
                    object focusedNode = serverPropertiesControl.treeList.Nodes.TreeList.FocusedNode.Tag;
                    switch (parent)
                    {
                        case "Server":
                            result = (LoaderMethods.Get(Loader, focusedNode.ToString()));
                            break;
                        case "Jobs":
                            // ToList()[0] throws when no name matches, and Where throws when the
                            // list is null after a failed load; either way the catch leaves result
                            // null.
                            result = Jobs.Where(x => x.Name == focusedNode.ToString()).ToList()[0];
                            break;
                        case "Alerts":
                            result = Alerts.Where(x => x.Name == focusedNode.ToString()).ToList()[0];
                            break;
                        case "Operators":
                            result = Operators.Where(x => x.Name == focusedNode.ToString()).ToList()[0];
                            break;
                        case "ProxyAccounts":
                            result = ProxyAccounts.Where(x => x.Name == focusedNode.ToString()).ToList()[0];
                            break;
                        case "Databases":
                            result = Databases.Where(x => x.Name == focusedNode.ToString()).ToList()[0];
                            break;
                        case "SqlServerEngineServerRole":
                            result = Roles.Where(x => x.Name == focusedNode.ToString()).ToList()[0];
                            break;
                        case "SqlServerEngineCredential":
                            result = Credentials.Where(x => x.Name == focusedNode.ToString()).ToList()[0];
                            break;
                        case "SqlServerEngineLogin":
                            result = Logins.Where(x => x.Name == focusedNode.ToString()).ToList()[0];
                            break;
                    }
                }
            }
            catch (Exception)
            {
            }

            // Runs even when the lookup failed, so the previous node's rows never stay on screen.
            RenderObject(result);

            // Closed unconditionally, which includes the wait form that Connect opened before
            // focusing the first node.
            splashScreenManager1.CloseWaitForm();
        }
        #endregion

        #region Component Designer generated code

        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.SplitContainerControl sccInstanceView;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DocumentationFiltersControl serverPropertiesControl;
        private DevExpress.XtraGrid.GridControl gcInstanceView;
        private DevExpress.XtraGrid.Columns.GridColumn gcName;
        private DevExpress.XtraGrid.Columns.GridColumn gcValue;
        private DevExpress.XtraGrid.Columns.GridColumn gcFillColumn;
        private DevExpress.XtraSplashScreen.SplashScreenManager splashScreenManager1;
        private DevExpress.XtraGrid.Views.Grid.GridView gvInstanceView;
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the designer-created components container along with the control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a split container holds the tree panel, 214 pixels wide, on the left
        /// and the grid filling the right. gcFillColumn is the grid's AutoFillColumn and takes any
        /// width left after Name and Value. The wait form closes after a 500 ms delay.
        /// </summary>
        private void InitializeComponent()
        {
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.sccInstanceView = new DevExpress.XtraEditors.SplitContainerControl();
            this.serverPropertiesControl = new DocumentationFiltersControl();
            this.gcInstanceView = new DevExpress.XtraGrid.GridControl();
            this.gvInstanceView = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.gcFillColumn = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcName = new DevExpress.XtraGrid.Columns.GridColumn();
            this.gcValue = new DevExpress.XtraGrid.Columns.GridColumn();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.splashScreenManager1 = new DevExpress.XtraSplashScreen.SplashScreenManager(this, typeof(SelsaRen.Discover.UI.WaitForm3), true, true, typeof(System.Windows.Forms.UserControl));
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.sccInstanceView)).BeginInit();
            this.sccInstanceView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gcInstanceView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvInstanceView)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.Controls.Add(this.sccInstanceView);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(783, 506);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // sccInstanceView
            // 
            this.sccInstanceView.Location = new System.Drawing.Point(2, 2);
            this.sccInstanceView.Name = "sccInstanceView";
            this.sccInstanceView.Panel1.Controls.Add(this.serverPropertiesControl);
            this.sccInstanceView.Panel1.Text = "Panel1";
            this.sccInstanceView.Panel2.Controls.Add(this.gcInstanceView);
            this.sccInstanceView.Panel2.Text = "Panel2";
            this.sccInstanceView.Size = new System.Drawing.Size(779, 502);
            this.sccInstanceView.SplitterPosition = 214;
            this.sccInstanceView.TabIndex = 4;
            // 
            // serverPropertiesControl
            // 
            this.serverPropertiesControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.serverPropertiesControl.Location = new System.Drawing.Point(0, 0);
            this.serverPropertiesControl.Name = "serverPropertiesControl";
            this.serverPropertiesControl.Size = new System.Drawing.Size(214, 502);
            this.serverPropertiesControl.TabIndex = 0;
            // 
            // gcInstanceView
            // 
            this.gcInstanceView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gcInstanceView.Location = new System.Drawing.Point(0, 0);
            this.gcInstanceView.MainView = this.gvInstanceView;
            this.gcInstanceView.Name = "gcInstanceView";
            this.gcInstanceView.Size = new System.Drawing.Size(555, 502);
            this.gcInstanceView.TabIndex = 0;
            this.gcInstanceView.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvInstanceView});
            // 
            // gvInstanceView
            // 
            this.gvInstanceView.AutoFillColumn = this.gcFillColumn;
            this.gvInstanceView.Columns.AddRange(new DevExpress.XtraGrid.Columns.GridColumn[] {
            this.gcName,
            this.gcValue,
            this.gcFillColumn});
            this.gvInstanceView.GridControl = this.gcInstanceView;
            this.gvInstanceView.Name = "GridView";
            // 
            // gcFillColumn
            // 
            this.gcFillColumn.Caption = "Autofill";
            this.gcFillColumn.Name = "gcFillColumn";
            this.gcFillColumn.OptionsColumn.AllowEdit = false;
            this.gcFillColumn.OptionsColumn.ReadOnly = true;
            this.gcFillColumn.OptionsColumn.ShowCaption = false;
            this.gcFillColumn.Width = 23;
            // 
            // gcName
            // 
            this.gcName.Caption = "Name";
            this.gcName.FieldName = "Name";
            this.gcName.Name = "gcName";
            this.gcName.OptionsColumn.AllowEdit = false;
            this.gcName.OptionsColumn.ReadOnly = true;
            this.gcName.Visible = true;
            this.gcName.VisibleIndex = 0;
            this.gcName.Width = 140;
            // 
            // gcValue
            // 
            this.gcValue.Caption = "Value";
            this.gcValue.FieldName = "Value";
            this.gcValue.Name = "gcValue";
            this.gcValue.OptionsColumn.AllowEdit = false;
            this.gcValue.OptionsColumn.ReadOnly = true;
            this.gcValue.Visible = true;
            this.gcValue.VisibleIndex = 1;
            this.gcValue.Width = 369;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(783, 506);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.sccInstanceView;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(783, 506);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // splashScreenManager1
            // 
            this.splashScreenManager1.ClosingDelay = 500;
            // 
            // InstanceViewControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lcRoot);
            this.Name = "InstanceViewControl";
            this.Size = new System.Drawing.Size(783, 506);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.sccInstanceView)).EndInit();
            this.sccInstanceView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gcInstanceView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvInstanceView)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
