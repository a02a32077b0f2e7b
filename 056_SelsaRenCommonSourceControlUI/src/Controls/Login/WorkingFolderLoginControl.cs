/*
 * Lets the user pick a local directory as a working-folder repository, with no credentials or
 * project path. The folder is typed into edtRepository or chosen with the browse button, and the
 * Repository property reads it back trimmed. ValidateSettings checks that text and writes it into
 * Model.ConnectionInfo.Repository. LoadOptions copies the stored value back into the text box only
 * when the repository type has just changed.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.SC;
using SelsaRen.Common.UI;
using DevExpress.Utils;
using DevExpress.XtraEditors;
using SelsaRen.Common.SourceControl.UI.Properties;
using System.IO;
using DevExpress.XtraEditors.Controls;

namespace SelsaRen.Common.SourceControl.UI.Controls.Login {
    internal class WorkingFolderLoginControl : BaseLoginControl
    {
        public WorkingFolderLoginControl()
        {
            InitializeComponent();
            // Must run after InitializeComponent, because the picture and button it sets images on
            // are created there.
            SetIcons();
        }

        #region Property overrides
        /// <summary>
        /// Fixed answers for this repository type; what each one changes in the login flow is
        /// decided by the base class.
        /// </summary>
        protected override bool RequiresAuthentication => false;

        protected override bool GetLatestForValidation => true;

        protected override bool SkipRepoStructureCheck => true;

        protected override bool CanSelectProjectPath => false;
        protected override bool RequiresProjectPath => false;
        protected override bool LabelRequiresValidation => false;

        protected override RepositoryType RepoType => RepositoryType.WorkingFolder;

        protected internal override string Repository
        {
            // Trimmed on read, so "  C:\src  " comes back as "C:\src", while the setter stores the
            // value unchanged.
            get { return edtRepository.Text.Trim(); }
            set { edtRepository.Text = value; }
        }
        /// <summary>
        /// There are no credential fields, so both read as empty and any value assigned is
        /// discarded.
        /// </summary>
        protected override string UserName { get => string.Empty; set { } }
        protected override string Password { get => string.Empty; set { } }

        protected override string KeyPairPath => string.Empty;

        protected internal override bool StoreEncryptedPassword
        {
            get => false;
            set { }
        }

        /// <summary>
        /// No project path applies here: reads give empty and writes are ignored.
        /// </summary>
        protected internal override string ProjectPath
        {
            get { return string.Empty; }
            set { }
        }
        #endregion
        /// <summary>
        /// There is no project control to focus, so this does nothing.
        /// </summary>
        protected override void SelectCurrentProjectControl()
        {
            
        }

        protected override void SelectCurrentRepositoryControl()
        {
            SelectTextEdit(edtRepository);
        }

        /// <summary>
        /// None of these three controls exist on this panel, so enable or disable requests are
        /// ignored.
        /// </summary>
        internal override void SetCurrentEdtUserNameState(bool enable)
        {
        }

        internal override void SetCurrentEdtPasswordState(bool enable)
        {
        }

        internal override void SetCurrentStoreEncryptedPasswordState(bool enable)
        {
        }

        /// <summary>
        /// Validate all of the settings
        /// </summary>
        protected override bool ValidateSettings(bool fullValidation)
        {
            // Repository is trimmed, so a whitespace-only entry also fails here.
            if(Repository == string.Empty)
            {
                ShowInfo(GuiStrings.EnterWFRepo);
                return false;
            }

            // Directory.Exists returns false for a path to a file or one that cannot be reached,
            // so those are rejected with the same message.
            if(!Directory.Exists(Repository))
            {
                ShowInfo(GuiStrings.IncorrectRepoPath);
                return false;
            }

            // Reached only after both checks pass, so the connection info is written only with an
            // existing folder.
            Model.ConnectionInfo.Repository = edtRepository.Text;

            return true;
        }



        /// <summary>
        /// Returns true in every case; the text box is refilled only when isTypeChanged is set, so
        /// otherwise the user's current text stays.
        /// </summary>
        public override bool LoadOptions(bool isTypeChanged)
        {
            if(isTypeChanged)
            {
                InitWorkingFolderAsRepository();
            }

            return true;
        }

        private void InitWorkingFolderAsRepository()
        {
            edtRepository.Text = Model.ConnectionInfo.Repository;
        }

        private void CurrentBtnBrowseClick(object sender, System.EventArgs e)
        {

            FolderBrowserDialog f = new FolderBrowserDialog()
            {
                Description = GuiStrings.SELECT_DIR_AS_WORKING_FOLDER
            };

            // Cancelling the dialog leaves the text box unchanged.
            if(f.ShowDialog() == DialogResult.OK)
            {
                edtRepository.Text = f.SelectedPath;
            }
        }

        private void SetIcons()
        {
            pbRepoTooltip.Image = SelsaRen.Common.UI.Icons.Help.Small();
            btnBrowse.Image = SelsaRen.Common.UI.Icons.FolderOpen.Small();
        }

        private void pbRepoTooltip_MouseHover(object sender, System.EventArgs e)
        {
            if(!(sender is PictureEdit))
            {
                return;
            }

            if(!(sender is PictureEdit)) { return; }

            // A new tooltip is built on every hover and replaces the one assigned before.
            var superToolTip = new SuperToolTip();
            var tl = new ToolTipItem();

            superToolTip.Items.Add(tl);

            tl.Text = GuiStrings.WORKING_FOLDER_TOOLTIP;

            pbRepoTooltip.SuperTip = superToolTip;
        }

        #region Component Designer generated code

        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Row at y=24, widths summing to 537: label 77, edit 358, gap 3, button 25, gap 1, help
        /// icon 31, gap 42; empty items fill the 24 pixels above and the 552 below.
        /// </summary>
        private void InitializeComponent()
        {
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.btnBrowse = new DevExpress.XtraEditors.SimpleButton();
            this.pbRepoTooltip = new DevExpress.XtraEditors.PictureEdit();
            this.edtRepository = new DevExpress.XtraEditors.TextEdit();
            this.lblRepository = new DevExpress.XtraEditors.LabelControl();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciRepositoryLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciRepositoryEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciRepositoryPicture = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciRepositoryButton = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem18 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbRepoTooltip.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRepository.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryLabel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryEdit)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryPicture)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryButton)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem18)).BeginInit();
            this.SuspendLayout();
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.btnBrowse);
            this.layoutControl1.Controls.Add(this.pbRepoTooltip);
            this.layoutControl1.Controls.Add(this.edtRepository);
            this.layoutControl1.Controls.Add(this.lblRepository);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(763, 245, 406, 462);
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(537, 600);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // btnBrowse
            // 
            this.btnBrowse.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.btnBrowse.Appearance.Options.UseBackColor = true;
            this.btnBrowse.ImageOptions.Location = DevExpress.XtraEditors.ImageLocation.MiddleCenter;
            this.btnBrowse.Location = new System.Drawing.Point(440, 26);
            this.btnBrowse.MaximumSize = new System.Drawing.Size(21, 20);
            this.btnBrowse.MinimumSize = new System.Drawing.Size(21, 20);
            this.btnBrowse.Name = "btnBrowse";
            this.btnBrowse.Size = new System.Drawing.Size(21, 20);
            this.btnBrowse.StyleController = this.layoutControl1;
            this.btnBrowse.TabIndex = 32;
            this.btnBrowse.Click += new System.EventHandler(this.CurrentBtnBrowseClick);
            // 
            // pbRepoTooltip
            // 
            this.pbRepoTooltip.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.pbRepoTooltip.Cursor = System.Windows.Forms.Cursors.Default;
            this.pbRepoTooltip.Location = new System.Drawing.Point(466, 27);
            this.pbRepoTooltip.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.pbRepoTooltip.MaximumSize = new System.Drawing.Size(16, 16);
            this.pbRepoTooltip.MinimumSize = new System.Drawing.Size(16, 16);
            this.pbRepoTooltip.Name = "pbRepoTooltip";
            this.pbRepoTooltip.Properties.AllowFocused = false;
            this.pbRepoTooltip.Properties.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.pbRepoTooltip.Properties.Appearance.Options.UseBackColor = true;
            this.pbRepoTooltip.Properties.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.pbRepoTooltip.Properties.ShowCameraMenuItem = DevExpress.XtraEditors.Controls.CameraMenuItemVisibility.Auto;
            this.pbRepoTooltip.Properties.ShowMenu = false;
            this.pbRepoTooltip.Properties.ZoomAccelerationFactor = 1D;
            this.pbRepoTooltip.Size = new System.Drawing.Size(16, 16);
            this.pbRepoTooltip.StyleController = this.layoutControl1;
            this.pbRepoTooltip.TabIndex = 24;
            this.pbRepoTooltip.MouseHover += new System.EventHandler(this.pbRepoTooltip_MouseHover);
            // 
            // edtRepository
            // 
            this.edtRepository.Location = new System.Drawing.Point(79, 26);
            this.edtRepository.Name = "edtRepository";
            this.edtRepository.Size = new System.Drawing.Size(354, 20);
            this.edtRepository.StyleController = this.layoutControl1;
            this.edtRepository.TabIndex = 20;
            // 
            // lblRepository
            // 
            this.lblRepository.Location = new System.Drawing.Point(2, 26);
            this.lblRepository.Name = "lblRepository";
            this.lblRepository.Size = new System.Drawing.Size(73, 20);
            this.lblRepository.StyleController = this.layoutControl1;
            this.lblRepository.TabIndex = 14;
            this.lblRepository.Text = "Repository:";
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciRepositoryLabel,
            this.lciRepositoryEdit,
            this.lciRepositoryPicture,
            this.emptySpaceItem4,
            this.lciRepositoryButton,
            this.emptySpaceItem8,
            this.emptySpaceItem9,
            this.emptySpaceItem10,
            this.emptySpaceItem18});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "Root";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(537, 600);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // lciRepositoryLabel
            // 
            this.lciRepositoryLabel.Control = this.lblRepository;
            this.lciRepositoryLabel.Location = new System.Drawing.Point(0, 24);
            this.lciRepositoryLabel.MaxSize = new System.Drawing.Size(77, 24);
            this.lciRepositoryLabel.MinSize = new System.Drawing.Size(77, 24);
            this.lciRepositoryLabel.Name = "lciRepositoryLabel";
            this.lciRepositoryLabel.Size = new System.Drawing.Size(77, 24);
            this.lciRepositoryLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciRepositoryLabel.TextSize = new System.Drawing.Size(0, 0);
            this.lciRepositoryLabel.TextVisible = false;
            // 
            // lciRepositoryEdit
            // 
            this.lciRepositoryEdit.Control = this.edtRepository;
            this.lciRepositoryEdit.Location = new System.Drawing.Point(77, 24);
            this.lciRepositoryEdit.MaxSize = new System.Drawing.Size(358, 24);
            this.lciRepositoryEdit.MinSize = new System.Drawing.Size(358, 24);
            this.lciRepositoryEdit.Name = "lciRepositoryEdit";
            this.lciRepositoryEdit.Size = new System.Drawing.Size(358, 24);
            this.lciRepositoryEdit.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciRepositoryEdit.TextSize = new System.Drawing.Size(0, 0);
            this.lciRepositoryEdit.TextVisible = false;
            // 
            // lciRepositoryPicture
            // 
            this.lciRepositoryPicture.Control = this.pbRepoTooltip;
            this.lciRepositoryPicture.Location = new System.Drawing.Point(464, 24);
            this.lciRepositoryPicture.MinSize = new System.Drawing.Size(15, 24);
            this.lciRepositoryPicture.Name = "lciRepositoryPicture";
            this.lciRepositoryPicture.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 3, 1);
            this.lciRepositoryPicture.Size = new System.Drawing.Size(31, 24);
            this.lciRepositoryPicture.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciRepositoryPicture.TextSize = new System.Drawing.Size(0, 0);
            this.lciRepositoryPicture.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(0, 48);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(537, 552);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciRepositoryButton
            // 
            this.lciRepositoryButton.Control = this.btnBrowse;
            this.lciRepositoryButton.Location = new System.Drawing.Point(438, 24);
            this.lciRepositoryButton.Name = "lciRepositoryButton";
            this.lciRepositoryButton.Size = new System.Drawing.Size(25, 24);
            this.lciRepositoryButton.TextSize = new System.Drawing.Size(0, 0);
            this.lciRepositoryButton.TextVisible = false;
            // 
            // emptySpaceItem8
            // 
            this.emptySpaceItem8.AllowHotTrack = false;
            this.emptySpaceItem8.Location = new System.Drawing.Point(435, 24);
            this.emptySpaceItem8.MaxSize = new System.Drawing.Size(3, 24);
            this.emptySpaceItem8.MinSize = new System.Drawing.Size(3, 24);
            this.emptySpaceItem8.Name = "emptySpaceItem8";
            this.emptySpaceItem8.Size = new System.Drawing.Size(3, 24);
            this.emptySpaceItem8.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem9
            // 
            this.emptySpaceItem9.AllowHotTrack = false;
            this.emptySpaceItem9.Location = new System.Drawing.Point(463, 24);
            this.emptySpaceItem9.MinSize = new System.Drawing.Size(1, 10);
            this.emptySpaceItem9.Name = "emptySpaceItem9";
            this.emptySpaceItem9.Size = new System.Drawing.Size(1, 24);
            this.emptySpaceItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem10
            // 
            this.emptySpaceItem10.AllowHotTrack = false;
            this.emptySpaceItem10.Location = new System.Drawing.Point(495, 24);
            this.emptySpaceItem10.Name = "emptySpaceItem10";
            this.emptySpaceItem10.Size = new System.Drawing.Size(42, 24);
            this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem18
            // 
            this.emptySpaceItem18.AllowHotTrack = false;
            this.emptySpaceItem18.Location = new System.Drawing.Point(0, 0);
            this.emptySpaceItem18.Name = "emptySpaceItem18";
            this.emptySpaceItem18.Size = new System.Drawing.Size(537, 24);
            this.emptySpaceItem18.TextSize = new System.Drawing.Size(0, 0);
            // 
            // WorkingFolderLoginControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "WorkingFolderLoginControl";
            this.Size = new System.Drawing.Size(537, 600);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbRepoTooltip.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.edtRepository.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryLabel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryEdit)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryPicture)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRepositoryButton)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem18)).EndInit();
            this.ResumeLayout(false);

        }

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraEditors.LabelControl lblRepository;
        private DevExpress.XtraLayout.LayoutControlItem lciRepositoryLabel;
        /// <summary>
        /// The only input on this panel; Repository, ValidateSettings, LoadOptions and the browse
        /// handler all read or write it.
        /// </summary>
        internal DevExpress.XtraEditors.TextEdit edtRepository;
        private DevExpress.XtraLayout.LayoutControlItem lciRepositoryEdit;
        private DevExpress.XtraEditors.PictureEdit pbRepoTooltip;
        private DevExpress.XtraLayout.LayoutControlItem lciRepositoryPicture;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraEditors.SimpleButton btnBrowse;
        private DevExpress.XtraLayout.LayoutControlItem lciRepositoryButton;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem18;

        #endregion
    }
}
