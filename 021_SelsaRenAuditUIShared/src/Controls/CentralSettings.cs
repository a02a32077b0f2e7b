/*
 * Builds a settings panel for setting up a central repository on a SQL Server instance. Initialize
 * must run first: it creates the view model, loads its stored values into the fields, fills the
 * server list with local instances and preselects the stored server. Install checks the fields in
 * order and stops at the first problem with a warning. If the connection check fails, it asks for
 * other credentials before the model receives every field for setup. The port and repository
 * fields start hidden but are still checked and passed on.
 */
using SelsaRen.Audit.Shared.Utils;
using SelsaRen.Audit.UI.Shared;
using SelsaRen.Audit.UI.Shared.Forms;
using SelsaRen.Audit.UI.Shared.Properties;
using SelsaRen.Common.Db;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraLayout;
using DevExpress.XtraLayout.Customization.Controls;
using DevExpress.XtraLayout.Utils;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SelsaRen.Audit.UI.Shared.Controls
{
    public class CentralSettings : XtraUserControl
    {
        #region Private members

        /// <summary>
        /// Stays null until Initialize runs, so Install and the folder default handler depend on
        /// Initialize having been called.
        /// </summary>
        private CentralSettingsViewModel m_model;

        /// <summary>
        /// Owns the tooltip controller, which Dispose releases.
        /// </summary>
        private IContainer components;
        private LayoutControl lcMain;
        private LayoutControlGroup layoutControlGroup1;
        private ToolTipController ttController;
        /// <summary>
        /// Its Text, whether typed or picked from the list, is the server name used for checks and
        /// setup.
        /// </summary>
        private ComboBoxEdit cmdSqlServer;
        private TextEdit txtPort;
        private GroupTitle gtServer;
        private GroupTitle gtCrd;
        private ButtonEdit txtCrdLocation;
        private LayoutControlItem layoutControlItem8;
        private LayoutControlItem lciServer;
        private LayoutControlItem lciPort;
        private LayoutControlItem layoutControlItem9;
        private LayoutControlItem lciCrdFolder;
        private CredentialsAndFolder credentialsAndFolder;
        private LayoutControlItem layoutControlItem2;
        private LayoutControlGroup lcgCrd;
        private CheckEdit chkForceArchive;
        private LayoutControlItem lciCrdArchive;
        private InfoTipControl itcSQLServerInfo;
        private LayoutControlItem lciSQLServerInfo;
        private InfoTipControl itcCrdInfo;
        private LayoutControlItem lciCrdInfo;
      
        #endregion

        #region Public methods

        /// <summary>
        /// Initializes a new instance of the CentralSettings class
        /// </summary>
        public CentralSettings()
        {
            InitializeComponent();

            // Hides the port row and the repository group; their designer values still reach
            // setup.
            ShowAdvancedOptions(false);

            // The literal text is passed to the model unchanged unless the user browses to a
            // folder.
            txtCrdLocation.Text = "<default>";

            credentialsAndFolder.FolderDefaultPressed += CredentialsAndFolder_FolderDefaultPressed;
        }

        /// <summary>
        /// Initialize setup
        /// </summary>
        public void Initialize()
        {
            m_model = new CentralSettingsViewModel(this);

            credentialsAndFolder.InitializeData(m_model.Username, m_model.Password, m_model.TempFolder);
            txtPort.Text = m_model.Port.ToString();

            // Copies the tooltips that InitializeComponent attached to the controller onto the
            // info icons.
            InitializeToolTipControls();

            //Add local SQL Servers
            var servers = SqlCommon.GetLocalSQLServers();
            cmdSqlServer.Properties.Items.BeginUpdate();
            foreach (var s in servers)
            {
                cmdSqlServer.Properties.Items.Add(s);
            }
            cmdSqlServer.Properties.Items.EndUpdate();

            // With no local instances found, nothing is selected and the user must type a server
            // name.
            if (cmdSqlServer.Properties.Items.Count > 0)
            {
                cmdSqlServer.SelectedIndex = 0;
            }

            cmdSqlServer.Focus();

            // A stored server replaces the first-item default only when it matches a listed item,
            // ignoring case; otherwise the first local instance stays selected.
            if (!string.IsNullOrWhiteSpace(m_model.SqlServer))
            {
                foreach (var i in cmdSqlServer.Properties.Items)
                {
                    if (string.Compare(m_model.SqlServer, i.ToString(), true) == 0)
                    {
                        cmdSqlServer.SelectedItem = i;
                        // Stops at the first match, so with duplicate names the earliest one is
                        // chosen.
                        return;
                    }
                }
            }
        }

        /// <summary>
        /// Setup the central repository
        /// </summary>
        public bool Install()
        {
            //Validate credentials and folder first
            if (!credentialsAndFolder.ValidateData())
            {
                return false;
            }

            if (string.IsNullOrWhiteSpace(cmdSqlServer.Text))
            {
                MetroMessage.Warning(this, GuiStrings.SqlServerEmpty, MessageBoxButtons.OK);
                return false;
            }

            if (string.IsNullOrWhiteSpace(txtPort.Text))
            {
                MetroMessage.Warning(this, GuiStrings.PortEmpty, MessageBoxButtons.OK);
                return false;
            }

            int port = 0;
            if (!int.TryParse(txtPort.Text, out port))
            {
                MetroMessage.Warning(this, GuiStrings.PortMustBeANumber, MessageBoxButtons.OK);
                return false;
            }

            // A number that parses but is outside the TCP port range, such as 0 or 70000, gets the
            // same warning as non-numeric text.
            if (port < 1 || port > 65535)
            {
                MetroMessage.Warning(this, GuiStrings.PortMustBeANumber, MessageBoxButtons.OK);
                return false;
            }

            string msg = string.Empty;
            // A non-empty message means the connection check failed; the message is kept so it can
            // be shown if the user cancels the credential prompt.
            if (!string.IsNullOrEmpty(msg = m_model.CheckCCrdConnection(this.cmdSqlServer.Text,
                                                 credentialsAndFolder.Username,
                                                 credentialsAndFolder.Password)))
            {
                // Success here lets setup proceed; cancelling the prompt ends the install with the
                // original connection message.
                if (!GetExternalCredentials())
                {
                    MetroMessage.Warning(this, msg, MessageBoxButtons.OK);
                    return false;
                }
            }

            //Finally, setup
            return m_model.SetupCentral(
                cmdSqlServer.Text,
                txtPort.Text,
                credentialsAndFolder.Username,
                credentialsAndFolder.Password,
                credentialsAndFolder.TempFolder,
                txtCrdLocation.Text,
                chkForceArchive.Checked);
        }

        /// <summary>
        /// Show or hide advanced options
        /// </summary>
        public void ShowAdvancedOptions(bool show)
        {
            // Both rows toggle together, so the layout never shows one without the other.
            lciPort.Visibility = show ? LayoutVisibility.Always : LayoutVisibility.Never;
            lcgCrd.Visibility = show ? LayoutVisibility.Always : LayoutVisibility.Never;
        }
        #endregion

        #region Private methods

        private string CredentialsAndFolder_FolderDefaultPressed()
        {
            return m_model.GetBestTempPath();
        }

        /// <summary>
        /// Returns true once the dialog's credentials pass the sysadmin check, or false as soon as
        /// the user closes the dialog without OK.
        /// </summary>
        private bool GetExternalCredentials()
        {
            // Reopens the dialog after each failed check, so the only exits are success or cancel.
            while (true)
            {
                // A new dialog is created and disposed on each pass through the loop.
                using (SqlCredentialsForm sf = new SqlCredentialsForm(this.cmdSqlServer.Text))
                {
                    if (sf.ShowDialog(this) != DialogResult.OK)
                    {
                        return false;
                    }

                    if (
                        string.IsNullOrEmpty(m_model.CheckUserIsSysAdmin(cmdSqlServer.Text,
                            sf.WindowsAuthentication, sf.Username,
                            sf.Password)))
                    {
                        return true;
                    }
                }
            }
        }

        /// <summary>
        /// Initialize tooltip for info labels
        /// </summary>
        private void InitializeToolTipControls()
        {
            itcSQLServerInfo.SetSuperToolTip(ttController.GetSuperTip(itcSQLServerInfo));
            itcCrdInfo.SetSuperToolTip(ttController.GetSuperTip(itcCrdInfo));
        }
        #endregion

        #region Local folder and archive options

        private void txtCrdLocation_ButtonClick(object sender, ButtonPressedEventArgs e)
        {
            // Tags come from the designer: 0 is the favorites button, which restores the default
            // text, and 1 is the open-folder button.
            if ((int)e.Button.Tag == 0)
            {
                txtCrdLocation.Text = "<default>";
            }
            else
            {     
                using (FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog())
                {
                    // Cancelling the browser leaves the current location text unchanged.
                    if (folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        txtCrdLocation.Text = folderBrowserDialog.SelectedPath;
                    }
                }
            }
        }

        #endregion

        #region Component Designer generated code

        protected override void Dispose(bool disposing)
        {
            // Only the container-held components, such as the tooltip controller, are disposed
            // here; the base call handles child controls.
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Creates the layout, assigns the button tags used by the location click handler and
        /// registers the tooltips that InitializeToolTipControls later applies.
        /// </summary>
        private void InitializeComponent()
        {
            components = new Container();
            SuperToolTip superToolTip1 = new SuperToolTip();
            ToolTipTitleItem toolTipTitleItem1 = new ToolTipTitleItem();
            ToolTipItem toolTipItem1 = new ToolTipItem();
            SuperToolTip superToolTip2 = new SuperToolTip();
            ToolTipItem toolTipItem2 = new ToolTipItem();
            SerializableAppearanceObject serializableAppearanceObject1 = new SerializableAppearanceObject();
            SerializableAppearanceObject serializableAppearanceObject2 = new SerializableAppearanceObject();
            lcMain = new LayoutControl();
            itcCrdInfo = new InfoTipControl();
            itcSQLServerInfo = new InfoTipControl();
            chkForceArchive = new CheckEdit();
            credentialsAndFolder = new CredentialsAndFolder();
            gtCrd = new GroupTitle();
            gtServer = new GroupTitle();
            txtPort = new TextEdit();
            cmdSqlServer = new ComboBoxEdit();
            txtCrdLocation = new ButtonEdit();
            layoutControlGroup1 = new LayoutControlGroup();
            layoutControlItem8 = new LayoutControlItem();
            lciServer = new LayoutControlItem();
            lciPort = new LayoutControlItem();
            layoutControlItem2 = new LayoutControlItem();
            lcgCrd = new LayoutControlGroup();
            layoutControlItem9 = new LayoutControlItem();
            lciCrdFolder = new LayoutControlItem();
            lciCrdArchive = new LayoutControlItem();
            lciCrdInfo = new LayoutControlItem();
            lciSQLServerInfo = new LayoutControlItem();
            ttController = new ToolTipController(components);
            ((ISupportInitialize)lcMain).BeginInit();
            lcMain.SuspendLayout();
            ((ISupportInitialize)chkForceArchive.Properties).BeginInit();
            ((ISupportInitialize)txtPort.Properties).BeginInit();
            ((ISupportInitialize)cmdSqlServer.Properties).BeginInit();
            ((ISupportInitialize)txtCrdLocation.Properties).BeginInit();
            ((ISupportInitialize)layoutControlGroup1).BeginInit();
            ((ISupportInitialize)layoutControlItem8).BeginInit();
            ((ISupportInitialize)lciServer).BeginInit();
            ((ISupportInitialize)lciPort).BeginInit();
            ((ISupportInitialize)layoutControlItem2).BeginInit();
            ((ISupportInitialize)lcgCrd).BeginInit();
            ((ISupportInitialize)layoutControlItem9).BeginInit();
            ((ISupportInitialize)lciCrdFolder).BeginInit();
            ((ISupportInitialize)lciCrdArchive).BeginInit();
            ((ISupportInitialize)lciCrdInfo).BeginInit();
            ((ISupportInitialize)lciSQLServerInfo).BeginInit();
            SuspendLayout();
            // 
            // lcMain
            // 
            lcMain.AllowCustomization = false;
            lcMain.Controls.Add(itcCrdInfo);
            lcMain.Controls.Add(itcSQLServerInfo);
            lcMain.Controls.Add(chkForceArchive);
            lcMain.Controls.Add(credentialsAndFolder);
            lcMain.Controls.Add(gtCrd);
            lcMain.Controls.Add(gtServer);
            lcMain.Controls.Add(txtPort);
            lcMain.Controls.Add(cmdSqlServer);
            lcMain.Controls.Add(txtCrdLocation);
            lcMain.Dock = DockStyle.Fill;
            lcMain.Location = new Point(0, 0);
            lcMain.Name = "lcMain";
            lcMain.Root = layoutControlGroup1;
            lcMain.Size = new Size(397, 439);
            lcMain.TabIndex = 0;
            lcMain.Text = "layoutControl1";
            // 
            // itcCrdInfo
            // 
            itcCrdInfo.Appearance.BackColor = Color.Transparent;
            itcCrdInfo.Appearance.BackColor2 = Color.Transparent;
            itcCrdInfo.Appearance.BorderColor = Color.Transparent;
            itcCrdInfo.Appearance.Options.UseBackColor = true;
            itcCrdInfo.Appearance.Options.UseBorderColor = true;
            itcCrdInfo.Location = new Point(216, 347);
            itcCrdInfo.Name = "itcCrdInfo";
            itcCrdInfo.Size = new Size(22, 30);
            toolTipTitleItem1.Appearance.Image = Resources.Database_16;
            toolTipTitleItem1.Appearance.Options.UseImage = true;
            toolTipTitleItem1.Image = Resources.Database_16;
            toolTipTitleItem1.Text = "Central repository database";
            toolTipItem1.LeftIndent = 6;
            toolTipItem1.Text = "\r\nSelect a location to where the central repository database will be installed, using the default location or specifying a new one";
            superToolTip1.Items.Add(toolTipTitleItem1);
            superToolTip1.Items.Add(toolTipItem1);
            ttController.SetSuperTip(itcCrdInfo, superToolTip1);
            itcCrdInfo.TabIndex = 26;
            // 
            // itcSQLServerInfo
            // 
            itcSQLServerInfo.Appearance.BackColor = Color.Transparent;
            itcSQLServerInfo.Appearance.BackColor2 = Color.Transparent;
            itcSQLServerInfo.Appearance.BorderColor = Color.Transparent;
            itcSQLServerInfo.Appearance.Options.UseBackColor = true;
            itcSQLServerInfo.Appearance.Options.UseBorderColor = true;
            itcSQLServerInfo.Location = new Point(160, 6);
            itcSQLServerInfo.Name = "itcSQLServerInfo";
            itcSQLServerInfo.Size = new Size(20, 30);
            toolTipItem2.Text = "Specify a local SQL Server instance that will host the central repository database";
            superToolTip2.Items.Add(toolTipItem2);
            ttController.SetSuperTip(itcSQLServerInfo, superToolTip2);
            itcSQLServerInfo.TabIndex = 25;
            // 
            // chkForceArchive
            // 
            chkForceArchive.Location = new Point(80, 407);
            chkForceArchive.Name = "chkForceArchive";
            chkForceArchive.Properties.AllowFocused = false;
            chkForceArchive.Properties.Caption = "Archive old database";
            chkForceArchive.Size = new Size(315, 19);
            chkForceArchive.StyleController = lcMain;
            chkForceArchive.TabIndex = 24;
            // 
            // credentialsAndFolder
            // 
            credentialsAndFolder.Location = new Point(2, 88);
            credentialsAndFolder.Name = "credentialsAndFolder";
            credentialsAndFolder.Size = new Size(393, 242);
            credentialsAndFolder.TabIndex = 21;
            credentialsAndFolder.TempFolder = "";
            // 
            // gtCrd
            // 
            gtCrd.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            gtCrd.BottomSpacing = false;
            gtCrd.Image = Resources.Database_24;
            gtCrd.Location = new Point(2, 334);
            gtCrd.Margin = new System.Windows.Forms.Padding(6);
            gtCrd.Name = "gtCrd";
            gtCrd.Size = new Size(212, 43);
            gtCrd.TabIndex = 19;
            gtCrd.Title = "Central repository database";
            gtCrd.TopSpacing = true;
            // 
            // gtServer
            // 
            gtServer.AutoSizeMode = AutoSizeMode.GrowAndShrink;
            gtServer.BottomSpacing = false;
            gtServer.Image = Resources.Server_24;
            gtServer.Location = new Point(2, 2);
            gtServer.Name = "gtServer";
            gtServer.Size = new Size(154, 34);
            gtServer.TabIndex = 18;
            gtServer.Title = "Repository location";
            gtServer.TopSpacing = false;
            // 
            // txtPort
            // 
            txtPort.EditValue = "64561";
            txtPort.Location = new Point(82, 64);
            txtPort.Name = "txtPort";
            txtPort.Size = new Size(41, 20);
            txtPort.StyleController = lcMain;
            txtPort.TabIndex = 17;
            // 
            // cmdSqlServer
            // 
            cmdSqlServer.Location = new Point(82, 40);
            cmdSqlServer.Name = "cmdSqlServer";
            cmdSqlServer.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Combo)});
            cmdSqlServer.Size = new Size(313, 20);
            cmdSqlServer.StyleController = lcMain;
            cmdSqlServer.TabIndex = 16;
            // 
            // txtCrdLocation
            // 
            txtCrdLocation.Location = new Point(80, 381);
            txtCrdLocation.Name = "txtCrdLocation";
            txtCrdLocation.Properties.Buttons.AddRange(new EditorButton[] {
                new EditorButton(ButtonPredefines.Glyph, "", -1, true, true, false, ImageLocation.MiddleCenter, Resources.Folder_Favorites_16, new KeyShortcut(Keys.None), serializableAppearanceObject1, "", 0, null, true),
                new EditorButton(ButtonPredefines.Glyph, "", -1, true, true, false, ImageLocation.MiddleCenter, Resources.Folder_Open_16, new KeyShortcut(Keys.None), serializableAppearanceObject2, "", 1, null, true)});
            txtCrdLocation.Size = new Size(315, 22);
            txtCrdLocation.StyleController = lcMain;
            txtCrdLocation.TabIndex = 20;
            txtCrdLocation.ButtonClick += txtCrdLocation_ButtonClick;
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DefaultBoolean.False;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
                layoutControlItem8,
                lciServer,
                lciPort,
                layoutControlItem2,
                lcgCrd,
                lciSQLServerInfo});
            layoutControlGroup1.Location = new Point(0, 0);
            layoutControlGroup1.Name = "layoutControlGroup1";
            layoutControlGroup1.Size = new Size(397, 439);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = gtServer;
            layoutControlItem8.Location = new Point(0, 0);
            layoutControlItem8.MaxSize = new Size(158, 38);
            layoutControlItem8.MinSize = new Size(158, 38);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new Size(158, 38);
            layoutControlItem8.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem8.TextSize = new Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // lciServer
            // 
            lciServer.Control = cmdSqlServer;
            lciServer.Location = new Point(0, 38);
            lciServer.Name = "lciServer";
            lciServer.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
            lciServer.Size = new Size(397, 24);
            lciServer.Text = "SQL Server:";
            lciServer.TextAlignMode = TextAlignModeItem.AutoSize;
            lciServer.TextSize = new Size(65, 13);
            lciServer.TextToControlDistance = 5;
            // 
            // lciPort
            // 
            lciPort.Control = txtPort;
            lciPort.Location = new Point(0, 62);
            lciPort.MaxSize = new Size(125, 24);
            lciPort.MinSize = new Size(125, 24);
            lciPort.Name = "lciPort";
            lciPort.Padding = new DevExpress.XtraLayout.Utils.Padding(14, 2, 2, 2);
            lciPort.Size = new Size(397, 24);
            lciPort.SizeConstraintsType = SizeConstraintsType.Custom;
            lciPort.Text = "Port:";
            lciPort.TextSize = new Size(65, 13);
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = credentialsAndFolder;
            layoutControlItem2.Location = new Point(0, 86);
            layoutControlItem2.MaxSize = new Size(397, 246);
            layoutControlItem2.MinSize = new Size(397, 246);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new Size(397, 246);
            layoutControlItem2.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem2.TextSize = new Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // lcgCrd
            // 
            lcgCrd.GroupBordersVisible = false;
            lcgCrd.Items.AddRange(new BaseLayoutItem[] {
                layoutControlItem9,
                lciCrdFolder,
                lciCrdArchive,
                lciCrdInfo});
            lcgCrd.Location = new Point(0, 332);
            lcgCrd.Name = "lcgCrd";
            lcgCrd.Size = new Size(397, 107);
            // 
            // layoutControlItem9
            // 
            layoutControlItem9.Control = gtCrd;
            layoutControlItem9.Location = new Point(0, 0);
            layoutControlItem9.MaxSize = new Size(216, 47);
            layoutControlItem9.MinSize = new Size(216, 47);
            layoutControlItem9.Name = "layoutControlItem9";
            layoutControlItem9.Size = new Size(216, 47);
            layoutControlItem9.SizeConstraintsType = SizeConstraintsType.Custom;
            layoutControlItem9.TextSize = new Size(0, 0);
            layoutControlItem9.TextVisible = false;
            // 
            // lciCrdFolder
            // 
            lciCrdFolder.Control = txtCrdLocation;
            lciCrdFolder.Location = new Point(0, 47);
            lciCrdFolder.Name = "lciCrdFolder";
            lciCrdFolder.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
            lciCrdFolder.Size = new Size(397, 26);
            lciCrdFolder.Text = "Files location:";
            lciCrdFolder.TextSize = new Size(65, 13);
            // 
            // lciCrdArchive
            // 
            lciCrdArchive.Control = chkForceArchive;
            lciCrdArchive.Location = new Point(0, 73);
            lciCrdArchive.Name = "lciCrdArchive";
            lciCrdArchive.Padding = new DevExpress.XtraLayout.Utils.Padding(12, 2, 2, 2);
            lciCrdArchive.Size = new Size(397, 34);
            lciCrdArchive.Text = "Archive:";
            lciCrdArchive.TextSize = new Size(65, 13);
            // 
            // lciCrdInfo
            // 
            lciCrdInfo.Control = itcCrdInfo;
            lciCrdInfo.Location = new Point(216, 0);
            lciCrdInfo.MaxSize = new Size(164, 47);
            lciCrdInfo.MinSize = new Size(164, 47);
            lciCrdInfo.Name = "lciCrdInfo";
            lciCrdInfo.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 142, 15, 2);
            lciCrdInfo.Size = new Size(181, 47);
            lciCrdInfo.SizeConstraintsType = SizeConstraintsType.Custom;
            lciCrdInfo.TextSize = new Size(0, 0);
            lciCrdInfo.TextVisible = false;
            // 
            // lciSQLServerInfo
            // 
            lciSQLServerInfo.Control = itcSQLServerInfo;
            lciSQLServerInfo.Location = new Point(158, 0);
            lciSQLServerInfo.MaxSize = new Size(222, 38);
            lciSQLServerInfo.MinSize = new Size(222, 38);
            lciSQLServerInfo.Name = "lciSQLServerInfo";
            lciSQLServerInfo.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 200, 6, 2);
            lciSQLServerInfo.Size = new Size(239, 38);
            lciSQLServerInfo.SizeConstraintsType = SizeConstraintsType.Custom;
            lciSQLServerInfo.TextSize = new Size(0, 0);
            lciSQLServerInfo.TextVisible = false;
            // 
            // CentralSettings
            // 
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(lcMain);
            Name = "CentralSettings";
            Size = new Size(397, 439);
            ((ISupportInitialize)lcMain).EndInit();
            lcMain.ResumeLayout(false);
            ((ISupportInitialize)chkForceArchive.Properties).EndInit();
            ((ISupportInitialize)txtPort.Properties).EndInit();
            ((ISupportInitialize)cmdSqlServer.Properties).EndInit();
            ((ISupportInitialize)txtCrdLocation.Properties).EndInit();
            ((ISupportInitialize)layoutControlGroup1).EndInit();
            ((ISupportInitialize)layoutControlItem8).EndInit();
            ((ISupportInitialize)lciServer).EndInit();
            ((ISupportInitialize)lciPort).EndInit();
            ((ISupportInitialize)layoutControlItem2).EndInit();
            ((ISupportInitialize)lcgCrd).EndInit();
            ((ISupportInitialize)layoutControlItem9).EndInit();
            ((ISupportInitialize)lciCrdFolder).EndInit();
            ((ISupportInitialize)lciCrdArchive).EndInit();
            ((ISupportInitialize)lciCrdInfo).EndInit();
            ((ISupportInitialize)lciSQLServerInfo).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
