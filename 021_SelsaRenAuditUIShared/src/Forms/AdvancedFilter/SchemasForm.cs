/*
 * Lets the user pick schema names for an advanced filter by choosing an audited server (or using a
 * preset one), then a database, and then ticking schemas in that database's list. Schemas already
 * in the inherited Values list show as selected, and every change to the checklist is copied back
 * into Values, so names collected from several databases add up in one list. The server handler
 * stores m_selectedServer, and the database handler reads it, so schemas load only after a
 * server's databases have loaded. OK first commits any typed custom schema name.
 */
using SelsaRen.Audit.UI.Shared.Classes.ViewModel;
using SelsaRen.Audit.UI.Shared.Controls.Configure;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.AdvancedFilter;
using static SelsaRen.Audit.UI.Shared.Controls.Configure.CheckList;
using SelsaRen.Audit.UI.Shared.Controls.ServersTree;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Common.Logging;
using SelsaRen.Common.UI.Forms;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.Audit.UI.Shared.Forms.AdvancedFilter
{
    /// <summary>
    /// Schema names filter form
    /// </summary>
    public class SchemasForm : AdvancedFilterFieldBaseForm
    {
        #region Members

        /// <summary>
        /// Schemas checklist wrapper
        /// </summary>
        CheckListWrapper m_schema;

        /// <summary>
        /// Servers tree selected item
        /// </summary>
        ServersTreeItemWrapper m_selectedServer;

        #endregion

        #region Constructor

        /// <summary>
        ///Initializes a new instance of the <see cref="SchemasForm" /> class.
        /// </summary>
        /// <param name="values">Schema names already added in the filter</param>
        /// <param name="server">Server instance</param>
        /// <param name="fieldType">Field type</param>
        public SchemasForm(List<object> values, string server = "", FieldType fieldType = FieldType.SchemaName) : base(values, server, fieldType)
        {
            // The controls must exist before their images are set and before SetupServer reads or
            // fills them.
            InitializeComponent();

            chlDatabases.ItemsImage = Resources.Database_16;
            chlSchemas.ItemsImage = Resources.AuditEventSchemaName_16;

            // When a server name was passed, this call already fills the database list before the
            // form is shown.
            SetupServer();
        }

        #endregion

        #region UI event handlers

        void btnOk_Click(object sender, EventArgs e)
        {
            // btnOk closes the dialog with OK by default. Setting DialogResult to None keeps the
            // dialog open, so a focused or non-empty custom entry is added to the schema list
            // first and the user sees it there.
            if (chlSchemas.IsCustomInFocus || !chlSchemas.IsCustomEmpty)
            {
                chlSchemas.Add();
                DialogResult = DialogResult.None;
            }
        }

        void chlDatabases_ItemClick(CheckListItem item)
        {
            try
            {
                // A null item leaves both the schema list and m_schema unchanged.
                if (item == null) return;

                // m_schema is rebuilt on every database click. Values holds objects, so each one
                // is turned into a string to match the schema texts when items are preselected.
                m_schema = new CheckListWrapper(SelectionType.Include, ServersTreeViewModel.GetAllSchemas(m_selectedServer,
                    item.Text), Values.Select(i => i.ToString()).ToList(), true);

                chlSchemas.SetDataSource(m_schema);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                // Clearing the schema list keeps the previous database's schemas from showing
                // under the newly clicked database.
                chlSchemas.SetDataSource(new CheckListWrapper());
                MetroMessage.Warning(FindForm(), String.Format(GuiStrings.ErrorLoading, "schemas"));
            }
        }

        void chlMain_SettingsChanged()
        {
            // Only names in the current list are touched. A selected name is added once, with no
            // duplicate, and a cleared one is removed, while names picked under other databases
            // stay in Values.
            m_schema.CheckList.ForEach(i =>
            {
                if (i.IsSelected && !Values.Contains(i.Text))
                {
                    Values.Add(i.Text);
                }
                else if (!i.IsSelected)
                {
                    Values.Remove(i.Text);
                }
            });
        }

        #endregion

        #region Methods

        void SetupServer()
        {
            // The -= before += keeps exactly one handler on the tree, even though the layout setup
            // already attached it.
            if (String.IsNullOrWhiteSpace(Server))
            {
                tlServers.ItemClick -= tlServers_ItemClick;
                tlServers.ItemClick += tlServers_ItemClick;

                MinimumSize = new System.Drawing.Size(846, 560);
                Size = new System.Drawing.Size(846, 560);
                lciServers.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
            else
            {
                // With a preset server, the tree is hidden and detached, and the form is made
                // narrower to fit the two checklists.
                tlServers.ItemClick -= tlServers_ItemClick;
                MinimumSize = new System.Drawing.Size(538, 560);
                Size = new System.Drawing.Size(538, 560);
                lciServers.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;

                // The server is matched by exact Text. With no match, the database list stays
                // empty.
                ServersTreeItemWrapper foundInstance = ServersTreeViewModel.Instance.AuditedInstances
                    .Where(s => s.Text == Server).FirstOrDefault();

                if (foundInstance == null) return;

                tlServers_ItemClick(foundInstance);
            }
        }

        void tlServers_ItemClick(ServersTreeItemWrapper item)
        {
            try
            {
                m_selectedServer = item;

                // The database list starts with nothing preselected. Its selection column is
                // hidden, so it acts only as a picker for the schema list.
                CheckListWrapper databasesChecklist = new CheckListWrapper(SelectionType.Include,
                    ServersTreeViewModel.GetInstanceData(item).Databases, new List<string>(), false);

                chlDatabases.SetDataSource(databasesChecklist);
            }
            catch (Exception ex)
            {
                Logger.Exception(ex);
                chlDatabases.SetDataSource(new CheckListWrapper());
                // Both lists are cleared, because schemas shown from the previous server no longer
                // apply.
                chlSchemas.SetDataSource(new CheckListWrapper());
                MetroMessage.Warning(FindForm(), String.Format(GuiStrings.ErrorLoading, "databases"));
            }
        }
        
        #endregion

        #region Designer

        /// <summary>
        /// Required designer variable
        /// </summary>
        IContainer components = null;

        DevExpress.XtraLayout.LayoutControl lcMain;
        ServersTree tlServers;
        DevExpress.XtraEditors.SimpleButton btnClose;
        DevExpress.XtraEditors.SimpleButton btnOk;
        DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        DevExpress.XtraLayout.LayoutControlItem lciOk;
        DevExpress.XtraLayout.LayoutControlItem lciCancel;
        DevExpress.XtraLayout.LayoutControlItem lciServers;
        DevExpress.XtraLayout.EmptySpaceItem esBottom;
        CheckList chlDatabases;
        DevExpress.XtraLayout.LayoutControlItem lciDatabases;
        CheckList chlSchemas;
        DevExpress.XtraLayout.LayoutControlItem lciSchemas;
        DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing">True if managed resources should be disposed</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// The layout puts three columns in a row (server tree, databases, schemas) above the
        /// OK/Cancel row. SetupServer later replaces the sizes set here.
        /// </summary>
        void InitializeComponent()
        {
            lcMain = new DevExpress.XtraLayout.LayoutControl();
            chlSchemas = new CheckList();
            chlDatabases = new CheckList();
            tlServers = new ServersTree();
            btnClose = new DevExpress.XtraEditors.SimpleButton();
            btnOk = new DevExpress.XtraEditors.SimpleButton();
            lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            lciOk = new DevExpress.XtraLayout.LayoutControlItem();
            lciCancel = new DevExpress.XtraLayout.LayoutControlItem();
            lciServers = new DevExpress.XtraLayout.LayoutControlItem();
            esBottom = new DevExpress.XtraLayout.EmptySpaceItem();
            lciDatabases = new DevExpress.XtraLayout.LayoutControlItem();
            lciSchemas = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((ISupportInitialize)lcMain).BeginInit();
            lcMain.SuspendLayout();
            ((ISupportInitialize)lcgMain).BeginInit();
            ((ISupportInitialize)lciOk).BeginInit();
            ((ISupportInitialize)lciCancel).BeginInit();
            ((ISupportInitialize)lciServers).BeginInit();
            ((ISupportInitialize)esBottom).BeginInit();
            ((ISupportInitialize)lciDatabases).BeginInit();
            ((ISupportInitialize)lciSchemas).BeginInit();
            ((ISupportInitialize)emptySpaceItem1).BeginInit();
            SuspendLayout();
            // 
            // lcMain
            // 
            lcMain.AllowCustomization = false;
            lcMain.Controls.Add(chlSchemas);
            lcMain.Controls.Add(chlDatabases);
            lcMain.Controls.Add(tlServers);
            lcMain.Controls.Add(btnClose);
            lcMain.Controls.Add(btnOk);
            lcMain.Dock = DockStyle.Fill;
            lcMain.Location = new System.Drawing.Point(0, 0);
            lcMain.Name = "lcMain";
            lcMain.Root = lcgMain;
            lcMain.Size = new System.Drawing.Size(830, 521);
            lcMain.TabIndex = 1;
            lcMain.Text = "layoutControl1";
            // 
            // chlSchemas
            // 
            chlSchemas.IsDatabasesInList = false;
            chlSchemas.ItemsImage = null;
            chlSchemas.Location = new System.Drawing.Point(514, 5);
            chlSchemas.Name = "chlSchemas";
            chlSchemas.ShowAdd = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            chlSchemas.ShowSearch = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            chlSchemas.ShowSelectionColumn = true;
            chlSchemas.ShowSelectionRadioButtons = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            chlSchemas.ShowTitle = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            chlSchemas.Size = new System.Drawing.Size(313, 477);
            chlSchemas.TabIndex = 8;
            chlSchemas.Title = "Schemas";
            chlSchemas.TitleImage = null;
            chlSchemas.SettingsChanged += chlMain_SettingsChanged;
            // 
            // chlDatabases
            // 
            chlDatabases.IsDatabasesInList = true;
            chlDatabases.ItemsImage = null;
            chlDatabases.Location = new System.Drawing.Point(313, 5);
            chlDatabases.Name = "chlDatabases";
            chlDatabases.ShowAdd = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            chlDatabases.ShowSearch = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            chlDatabases.ShowSelectionColumn = false;
            chlDatabases.ShowSelectionRadioButtons = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            chlDatabases.ShowTitle = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            chlDatabases.Size = new System.Drawing.Size(199, 477);
            chlDatabases.TabIndex = 7;
            chlDatabases.Title = "Database";
            chlDatabases.TitleImage = null;
            chlDatabases.ItemClick += chlDatabases_ItemClick;
            // 
            // tlServers
            // 
            tlServers.Border = DevExpress.XtraEditors.Controls.BorderStyles.Default;
            tlServers.ControlMode = ServersTree.ServersMode.Simple;
            tlServers.Location = new System.Drawing.Point(5, 5);
            tlServers.Name = "tlServers";
            tlServers.ShowAddDatabase = false;
            tlServers.ShowAddServer = false;
            tlServers.ShowAllServers = false;
            tlServers.ShowCentralInstance = false;
            tlServers.ShowControlButtons = false;
            tlServers.ShowDatabases = false;
            tlServers.ShowServerStatus = false;
            tlServers.ShowToolbar = false;
            tlServers.Size = new System.Drawing.Size(304, 476);
            tlServers.TabIndex = 6;
            tlServers.ItemClick += tlServers_ItemClick;
            // 
            // btnClose
            // 
            btnClose.DialogResult = DialogResult.Cancel;
            btnClose.Location = new System.Drawing.Point(745, 494);
            btnClose.Name = "btnClose";
            btnClose.Size = new System.Drawing.Size(80, 22);
            btnClose.StyleController = lcMain;
            btnClose.TabIndex = 5;
            btnClose.Text = "Cancel";
            // 
            // btnOk
            // 
            btnOk.DialogResult = DialogResult.OK;
            btnOk.Location = new System.Drawing.Point(661, 494);
            btnOk.Name = "btnOk";
            btnOk.Size = new System.Drawing.Size(80, 22);
            btnOk.StyleController = lcMain;
            btnOk.TabIndex = 4;
            btnOk.Text = "OK";
            btnOk.Click += btnOk_Click;
            // 
            // lcgMain
            // 
            lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            lcgMain.GroupBordersVisible = false;
            lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                lciOk,
                lciCancel,
                lciServers,
                esBottom,
                lciDatabases,
                lciSchemas,
                emptySpaceItem1});
            lcgMain.Location = new System.Drawing.Point(0, 0);
            lcgMain.Name = "Root";
            lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 3);
            lcgMain.Size = new System.Drawing.Size(830, 521);
            lcgMain.TextVisible = false;
            // 
            // lciOk
            // 
            lciOk.Control = btnOk;
            lciOk.Location = new System.Drawing.Point(656, 489);
            lciOk.MaxSize = new System.Drawing.Size(84, 26);
            lciOk.MinSize = new System.Drawing.Size(84, 26);
            lciOk.Name = "lciOk";
            lciOk.Size = new System.Drawing.Size(84, 26);
            lciOk.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciOk.TextSize = new System.Drawing.Size(0, 0);
            lciOk.TextVisible = false;
            // 
            // lciCancel
            // 
            lciCancel.Control = btnClose;
            lciCancel.Location = new System.Drawing.Point(740, 489);
            lciCancel.MaxSize = new System.Drawing.Size(84, 26);
            lciCancel.MinSize = new System.Drawing.Size(84, 26);
            lciCancel.Name = "lciCancel";
            lciCancel.Size = new System.Drawing.Size(84, 26);
            lciCancel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciCancel.TextSize = new System.Drawing.Size(0, 0);
            lciCancel.TextVisible = false;
            // 
            // lciServers
            // 
            lciServers.Control = tlServers;
            lciServers.Location = new System.Drawing.Point(0, 0);
            lciServers.MaxSize = new System.Drawing.Size(308, 0);
            lciServers.MinSize = new System.Drawing.Size(308, 4);
            lciServers.Name = "lciServers";
            lciServers.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 1);
            lciServers.Size = new System.Drawing.Size(308, 479);
            lciServers.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciServers.TextSize = new System.Drawing.Size(0, 0);
            lciServers.TextVisible = false;
            // 
            // esBottom
            // 
            esBottom.AllowHotTrack = false;
            esBottom.Location = new System.Drawing.Point(0, 489);
            esBottom.Name = "esBottom";
            esBottom.Size = new System.Drawing.Size(656, 26);
            esBottom.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciDatabases
            // 
            lciDatabases.Control = chlDatabases;
            lciDatabases.Location = new System.Drawing.Point(308, 0);
            lciDatabases.MaxSize = new System.Drawing.Size(201, 0);
            lciDatabases.MinSize = new System.Drawing.Size(201, 3);
            lciDatabases.Name = "lciDatabases";
            lciDatabases.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 0, 2, 0);
            lciDatabases.Size = new System.Drawing.Size(201, 479);
            lciDatabases.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciDatabases.TextSize = new System.Drawing.Size(0, 0);
            lciDatabases.TextVisible = false;
            // 
            // lciSchemas
            // 
            lciSchemas.Control = chlSchemas;
            lciSchemas.Location = new System.Drawing.Point(509, 0);
            lciSchemas.Name = "lciSchemas";
            lciSchemas.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 0, 2, 0);
            lciSchemas.Size = new System.Drawing.Size(315, 479);
            lciSchemas.TextSize = new System.Drawing.Size(0, 0);
            lciSchemas.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 479);
            emptySpaceItem1.MaxSize = new System.Drawing.Size(0, 10);
            emptySpaceItem1.MinSize = new System.Drawing.Size(10, 10);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(824, 10);
            emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // SchemasForm
            // 
            AcceptButton = btnOk;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnClose;
            ClientSize = new System.Drawing.Size(830, 521);
            Controls.Add(lcMain);
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(832, 553);
            Name = "SchemasForm";
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Schemas";
            ((ISupportInitialize)lcMain).EndInit();
            lcMain.ResumeLayout(false);
            ((ISupportInitialize)lcgMain).EndInit();
            ((ISupportInitialize)lciOk).EndInit();
            ((ISupportInitialize)lciCancel).EndInit();
            ((ISupportInitialize)lciServers).EndInit();
            ((ISupportInitialize)esBottom).EndInit();
            ((ISupportInitialize)lciDatabases).EndInit();
            ((ISupportInitialize)lciSchemas).EndInit();
            ((ISupportInitialize)emptySpaceItem1).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
