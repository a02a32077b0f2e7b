/*
 * Lets the user pick a server, then one of that server's linked databases, using two DevExpress
 * combo boxes. The constructor loads the links grouped by server from the session helper. On Load,
 * SetView fills the server list, and each server selection refills the database list, optionally
 * filtered to shared or TFS-linked entries. The chosen link is stored in the database combo's Tag,
 * which LinkDatabaseInfo reads, and ServerChanged and DatabaseChanged tell the host about each
 * selection.
 */
using SelsaRen.Common.Db;
using SelsaRen.Common.MsSQL.Db;
using SelsaRen.Common.SC.Enums;
using SelsaRen.Common.SourceControl.Interfaces.Types;
using SelsaRen.SourceControl.Domain.Options;
using SelsaRen.SourceControl.Presentation.Options.Enums;
using SelsaRen.SourceControl.Presentation.Properties;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SelsaRen.SourceControl.Presentation.Options.Views
{
    public class ServerAndDatabaseControl : XtraUserControl
    {
        private IContainer components;
        private LayoutControl layoutControl1;
        private LayoutControlGroup Root;
        private ComboBoxEdit cmbServers;
        private LayoutControlItem layoutControlItem1;
        private ComboBoxEdit cmbDatabase;
        private LayoutControlItem layoutControlItem2;
        private EmptySpaceItem emptySpaceItem1;

        /// <summary>
        /// ShowOnlyShared wins over ShowOnlyTFS when both are set. Both flags are read only when a
        /// server is selected, so a change takes effect at the next server selection.
        /// </summary>
        public bool ShowOnlyShared { get; set; }
        public bool ShowOnlyTFS { get; set; }
        /// <summary>
        /// Keys are the server names listed in cmbServers. The dictionary is filled once in the
        /// constructor and has no setter.
        /// </summary>
        public Dictionary<string, List<LinkDatabaseInfo>> LinksByServer { get; }

        public ServerAndDatabaseControl()
        {
            this.InitializeComponent();
            this.InitEvents();
            LinksByServer = CurrentSessionHelper.Instance.GetGroupedByServer();
        }

        /// <summary>
        /// Null until a database matching a link is selected, and reset to null on every server
        /// change.
        /// </summary>
        public LinkDatabaseInfo LinkDatabaseInfo => (LinkDatabaseInfo)this.cmbDatabase.Tag;

        /// <summary>
        /// With no links at all, this is the active connection's server name set by SetView, which
        /// is not a key of LinksByServer.
        /// </summary>
        public string ServerName => cmbServers.Text;

        public event EventHandler DatabaseChanged;

        public event EventHandler ServerChanged;

        private void CmbDatabase_SelectedValueChanged(object sender, EventArgs e)
        {
            // Throws KeyNotFoundException if the server text is not a key of LinksByServer. The
            // Tag is left unchanged when no link matches, so LinkDatabaseInfo can still return the
            // previous database, or null before any match; DatabaseChanged is raised only while it
            // is not null.
            var databaseLink = LinksByServer[cmbServers.Text].FirstOrDefault(x => x.DatabaseInfo.ServerAndDb.Database == cmbDatabase.Text);
            if (databaseLink != null)
            {
                cmbDatabase.Tag = databaseLink;
            }
            if (cmbDatabase.Tag != null)
            {
                DatabaseChanged?.Invoke(sender, e);
            }
        }

        private void CmbServers_SelectedValueChanged(object sender, EventArgs e)
        {
            // Raised before the database list and Tag are cleared, so handlers still see the
            // previous server's database list and Tag.
            ServerChanged?.Invoke(sender, e);

            cmbDatabase.Properties.Items.Clear();
            cmbDatabase.Tag = null;
            // The server text must be a key of LinksByServer, otherwise the indexer throws
            // KeyNotFoundException.
            var databasesLinks = LinksByServer[cmbServers.Text];
            List<string> databaseNames;
            if (ShowOnlyShared)
            {
                databaseNames = databasesLinks
                    .Where(x => x.DatabaseInfo.DatabaseModel == DatabaseModel.Shared)
                    .Select(x => x.DatabaseInfo.ServerAndDb.Database).ToList();
            }
            else if (ShowOnlyTFS)
            {
                databaseNames = databasesLinks
                    .Where(x => x.SourceControlConnectionInfo.SourceControlType == SCNativeType.TFS)
                    .Select(x => x.DatabaseInfo.ServerAndDb.Database).ToList();
            }
            else
            {
                databaseNames = databasesLinks.Select(x => x.DatabaseInfo.ServerAndDb.Database).ToList();
            }
            // Sorted with the default string comparer, so the names appear alphabetically whatever
            // the order of the links.
            databaseNames.Sort();
            cmbDatabase.Properties.Items.AddRange(databaseNames);
            // The prompt is shown as text without being a list item. Selecting the active database
            // name afterwards raises the database handler, which sets Tag when a link matches.
            cmbDatabase.Text = GUIStrings.CHOOSE_LINKED_DB;

            var currentlyConnectedDatabaseName = CurrentSessionHelper.Instance.ActiveConnectionInfo?.DatabaseName;
            if (!string.IsNullOrEmpty(currentlyConnectedDatabaseName))
            {
                cmbDatabase.SelectedItem = currentlyConnectedDatabaseName;
            }
        }

        private void InitEvents()
        {
            this.cmbServers.SelectedValueChanged += CmbServers_SelectedValueChanged;
            this.cmbDatabase.SelectedValueChanged += CmbDatabase_SelectedValueChanged;
            this.Load += ServerAndDatabaseControl_Load;
        }

        private void ServerAndDatabaseControl_Load(object sender, EventArgs e)
        {
            this.SetView();
        }

        private void SetView()
        {
            // With no links, only the active server name is shown, and the database list stays
            // empty under the prompt.
            if (!LinksByServer.Any())
            {
                //If no linked databases - show currently connected server and database
                if (CurrentSessionHelper.Instance.ActiveConnectionInfo == null)
                {
                    return;
                }

                cmbDatabase.Text = GUIStrings.CHOOSE_LINKED_DB;
                this.cmbServers.Text = CurrentSessionHelper.Instance.ActiveConnectionInfo.ServerName;
            }
            else
            {
                this.cmbServers.Properties.Items.Clear();
                cmbServers.Properties.Items.AddRange(LinksByServer.Keys);
                // Selecting the first key guarantees that a server is chosen and its database list
                // is filled even when the active server has no links. The next step then switches
                // to the active server when it is in the list.
                cmbServers.SelectedIndex = 0;

                if (CurrentSessionHelper.Instance.ActiveConnectionInfo != null)
                {
                    this.cmbServers.SelectedItem = CurrentSessionHelper.Instance.ActiveConnectionInfo.ServerName;
                }
            }
        }

        /// <summary>
        /// The catch turns a server name that is not a key, such as in the no-links case, into
        /// false instead of an exception. The count ignores the ShowOnly filters.
        /// </summary>
        public bool HasLinkedDatabases()
        {
            try
            {
                return LinksByServer[ServerName].Any();
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// Disposes the designer's component container before the base control.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the server combo on top, an 8-pixel spacer, then the database combo. Both combos
        /// have text editing disabled, so the user can only pick list items.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new LayoutControl();
            this.cmbDatabase = new ComboBoxEdit();
            this.cmbServers = new ComboBoxEdit();
            this.Root = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            this.emptySpaceItem1 = new EmptySpaceItem();
            ((ISupportInitialize)this.layoutControl1).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((ISupportInitialize)this.cmbDatabase.Properties).BeginInit();
            ((ISupportInitialize)this.cmbServers.Properties).BeginInit();
            ((ISupportInitialize)this.Root).BeginInit();
            ((ISupportInitialize)this.layoutControlItem1).BeginInit();
            ((ISupportInitialize)this.layoutControlItem2).BeginInit();
            ((ISupportInitialize)this.emptySpaceItem1).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.AutoSize = true;
            this.layoutControl1.Controls.Add(this.cmbDatabase);
            this.layoutControl1.Controls.Add(this.cmbServers);
            this.layoutControl1.Location = new Point(3, 3);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.Root;
            this.layoutControl1.Size = new Size(300, 54);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // cmbDatabase
            // 
            this.cmbDatabase.Location = new Point(69, 32);
            this.cmbDatabase.Name = "cmbDatabase";
            this.cmbDatabase.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.cmbDatabase.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.cmbDatabase.Size = new Size(229, 20);
            this.cmbDatabase.StyleController = this.layoutControl1;
            this.cmbDatabase.TabIndex = 8;
            // 
            // cmbServers
            // 
            this.cmbServers.Location = new Point(69, 2);
            this.cmbServers.Name = "cmbServers";
            this.cmbServers.Properties.Buttons.AddRange(new EditorButton[] { new EditorButton(ButtonPredefines.Combo) });
            this.cmbServers.Properties.TextEditStyle = TextEditStyles.DisableTextEditor;
            this.cmbServers.Size = new Size(229, 20);
            this.cmbServers.StyleController = this.layoutControl1;
            this.cmbServers.TabIndex = 7;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new BaseLayoutItem[] { this.layoutControlItem1, this.layoutControlItem2, this.emptySpaceItem1 });
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new Size(300, 54);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.cmbServers;
            this.layoutControlItem1.Location = new Point(0, 0);
            this.layoutControlItem1.MaxSize = new Size(0, 24);
            this.layoutControlItem1.MinSize = new Size(300, 24);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new Size(300, 24);
            this.layoutControlItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            this.layoutControlItem1.Text = GUIStrings.SQL_SERVER;
            this.layoutControlItem1.TextAlignMode = TextAlignModeItem.CustomSize;
            this.layoutControlItem1.TextSize = new Size(61, 13);
            this.layoutControlItem1.TextToControlDistance = 6;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.cmbDatabase;
            this.layoutControlItem2.Location = new Point(0, 32);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 2);
            this.layoutControlItem2.Size = new Size(300, 22);
            this.layoutControlItem2.Text = GUIStrings.DATABASE_COLON;
            this.layoutControlItem2.TextAlignMode = TextAlignModeItem.CustomSize;
            this.layoutControlItem2.TextSize = new Size(61, 13);
            this.layoutControlItem2.TextToControlDistance = 6;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new Point(0, 24);
            this.emptySpaceItem1.MaxSize = new Size(300, 8);
            this.emptySpaceItem1.MinSize = new Size(300, 8);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new Size(300, 8);
            this.emptySpaceItem1.SizeConstraintsType = SizeConstraintsType.Custom;
            this.emptySpaceItem1.TextSize = new Size(0, 0);
            // 
            // ServerAndDatabaseControl
            // 
            this.AutoScaleDimensions = new SizeF(96F, 96F);
            this.AutoScaleMode = AutoScaleMode.Dpi;
            this.Controls.Add(this.layoutControl1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ServerAndDatabaseControl";
            this.Size = new Size(328, 60);
            ((ISupportInitialize)this.layoutControl1).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((ISupportInitialize)this.cmbDatabase.Properties).EndInit();
            ((ISupportInitialize)this.cmbServers.Properties).EndInit();
            ((ISupportInitialize)this.Root).EndInit();
            ((ISupportInitialize)this.layoutControlItem1).EndInit();
            ((ISupportInitialize)this.layoutControlItem2).EndInit();
            ((ISupportInitialize)this.emptySpaceItem1).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
