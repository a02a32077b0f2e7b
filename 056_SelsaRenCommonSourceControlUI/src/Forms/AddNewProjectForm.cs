/*
 * Shows a dialog that asks for a new project or folder name and a comment, and creates that item
 * under a parent source-control folder when the user confirms. The constructor sets up the fields
 * for the given source-control type. OnFormClosing runs CreateFolder only when the dialog closes
 * with OK, and keeps the dialog open if creation fails or throws. CreateFolder checks the name,
 * builds a local temporary folder, calls the parent folder's AddProject or AddFolder depending on
 * the type, reports any error or warning, and then deletes the temporary folder.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using SelsaRen.Common.SourceControl.Properties;
using SelsaRen.Common.SourceControl.Exceptions;
using SelsaRen.Common.SourceControl.Interfaces.Exceptions;
using Exception = System.Exception;
using SelsaRen.Common.SourceControl.UI.Helpers;
using SelsaRen.Common.SourceControl.UI.Properties;
using SCNativeType = SelsaRen.Common.SourceControl.Interfaces.Types.SCNativeType;
using SelsaRen.Common.SC;
using DevExpress.XtraEditors;
using SelsaRen.Common.SourceControl.Interfaces;
using SelsaRen.SC.UI.Utility.Metro;

namespace SelsaRen.Common.SourceControl.UI.Forms
{
    /// <summary>
    /// Modal dialog whose result is read through NewFolderName after it closes with OK.
    /// </summary>
    internal class AddNewProjectForm : XtraForm
    {
        /// <summary>
        /// Folder the new item is added to; its Items are checked for duplicate names and its
        /// RepositoryPath chooses the TFS path.
        /// </summary>
        private readonly ISourceControlFolder m_parentFolder;
        /// <summary>
        /// Source-control type that picks the creation branch in CreateFolder; null matches no
        /// branch and falls through to AddFolder.
        /// </summary>
        private readonly SCNativeType? m_scSystem;

        private System.ComponentModel.IContainer components;
        private DevExpress.XtraEditors.MemoEdit edtComment;
        private DevExpress.XtraEditors.LabelControl lblComment;
        private DevExpress.XtraEditors.TextEdit edtProjectName;
        private DevExpress.XtraEditors.ComboBoxEdit cbProjectType;
        private DevExpress.XtraEditors.LabelControl lblprojectType;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem lciCommentLabel;
        private DevExpress.XtraLayout.LayoutControlItem lciProjectLabel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem lciComment;
        private DevExpress.XtraLayout.LayoutControlItem lciProjectType;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;

        public AddNewProjectForm(ISourceControlFolder parentFolder, SCNativeType? scSystem)
        {
            InitializeComponent();

            m_parentFolder = parentFolder;
            m_scSystem = scSystem;

            // The project-type row is shown only for TFS; for every other type, including null,
            // its items are hidden and the form is 20 pixels shorter.
            if (scSystem != SCNativeType.Tfs)
            {
                lciProjectLabel.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                lciProjectType.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                emptySpaceItem5.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                Height -= 20;
            }
            else
                cbProjectType.SelectedIndex = 0;
        }

        /// <summary>
        /// Set from the trimmed name box at the start of each CreateFolder call, so it holds the
        /// last name tried, even one that was rejected.
        /// </summary>
        internal string NewFolderName { get; private set; }

        /// <summary>
        ///   Gets the folder comment
        /// </summary>
        private string Comment
        {
            // Whitespace-only input gives an empty comment.
            get { return edtComment.Text.Trim(); }
        }

        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            base.OnFormClosing(e);

            // Only an OK close tries to create; Cancel or the close box closes without checks.
            // Setting e.Cancel keeps the dialog open so the user can correct the input.
            if (DialogResult == DialogResult.OK)
            {
                try
                {
                    // block this form from user input while waiting
                    using (var waitingOperation = new WaitingOperation(this))
                        e.Cancel = !CreateFolder();
                }
                catch (SourceControlException exc)
                {
                    // The three caught exception types are shown and keep the dialog open; any
                    // other exception is not caught here.
                    MetroMessageSC.Exception(exc);
                    e.Cancel = true;
                }
                catch(ActivationException exc)
                {
                    MetroMessageSC.Exception(exc);
                    e.Cancel = true;
                }
                catch (SystemException exc)
                {
                    MetroMessageSC.Exception(exc);
                    e.Cancel = true;
                }
            }
        }

        protected override void OnHelpRequested(HelpEventArgs hevent)
        {
            // Marks help as handled before the base call.
            if (!hevent.Handled)
                hevent.Handled = true;
            base.OnHelpRequested(hevent);
        }

        /// <summary>
        /// Returns true only when the item was created with no error and no warning; each
        /// validation failure shows its own message and returns false before anything is created.
        /// </summary>
        private bool CreateFolder()
        {
            NewFolderName = edtProjectName.Text.Trim();
            // Trimming first means a name of only spaces is rejected here.
            if (string.IsNullOrEmpty(NewFolderName))
            {
                MetroMessageSC.Warning(this, GuiStrings.AddNewProjectFormErrorFolderName, MessageBoxButtons.OK);
                edtProjectName.Select();
                return false;
            }

            // The type check applies only while the combo box is visible.
            if (cbProjectType.Visible && cbProjectType.SelectedItem == null)
            {
                MetroMessageSC.Warning(this, GuiStrings.PROJECT_TYPE_NOT_SPECIFIED, MessageBoxButtons.OK);
                cbProjectType.Select();
                return false;
            }

            foreach (ISourceControlItem item in m_parentFolder.Items)
            {
                // Case-insensitive match, so "Docs" is rejected when "docs" already exists,
                // whether that item is a file or a folder.
                if (string.Compare(item.Name, NewFolderName, StringComparison.OrdinalIgnoreCase) == 0)
                {
                    string message = "The " + ((item is ISourceControlFolder)? "folder" : "file") +
                                     " '" + item.Name + "' already exists in '" + m_parentFolder.RepositoryPath + "' folder.";
                    MetroMessageSC.Warning(this, message, MessageBoxButtons.OK);
                    return false;
                }
            }

            char[] invalidChars = Path.GetInvalidFileNameChars();
            // Checks in the order of the invalid-character array and reports only the first match,
            // e.g. "a:b" reports ':' if ':' comes first.
            foreach (char c in invalidChars)
            {
                if (NewFolderName.IndexOf(c) < 0)
                    continue;

                string message = string.Format(GuiStrings.AddNewProjectFormErrorChar, c);
                MetroMessageSC.Warning(this, message, MessageBoxButtons.OK);
                return false;
            }

            // A new GUID folder under the temp path keeps parallel runs apart; the named subfolder
            // is what AddFolder gets.
            string tmpFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string newFolder = Path.Combine(tmpFolder, NewFolderName);
            Directory.CreateDirectory(newFolder);

            bool success = true;
            ISourceControlResponse res = null;
            try
            {
                bool created = false;
                // SVN creates the project by name alone, with no project type; the temporary
                // folder is not passed on.
                if (m_scSystem == SCNativeType.SVN)
                {
                    res = m_parentFolder.AddProject(NewFolderName, Comment, null);
                    created = true;
                }
                else
                {
                    if (m_scSystem == SCNativeType.Tfs)
                    {
                        // At the TFS root "$", a team project is created with the chosen template
                        // text; below the root, a plain folder is added.
                        if (m_parentFolder.RepositoryPath.Equals("$"))
                        {
                            string projectType = string.Empty;
                            if (cbProjectType.Visible)
                                projectType = cbProjectType.Text;

                            res = m_parentFolder.AddProject(NewFolderName, Comment, projectType);
                        }
                        else
                        {
                            res = m_parentFolder.AddFolder(newFolder, Comment);
                        }
                        created = true;
                    }
                    else  if(m_scSystem == SCNativeType.Git)
                    { 
                        // For Git, an empty .gitignore is written into the new folder; created
                        // stays false, so AddFolder below adds it.
                        File.Create($"{newFolder}\\.gitignore").Close(); 
                    }
                    else if (m_scSystem == SCNativeType.Hg)
                    {
                        File.Create($"{newFolder}\\.hgignore").Close();
                    }
                }

                // Reached for Git, Hg and any type not handled above, including null.
                if (!created)
                    res = m_parentFolder.AddFolder(newFolder, Comment);

                // Runs only when the add did not throw.
                m_parentFolder.Invalidate();
            }
            finally
            {
                // Runs even if the add threw; res is then null, so only the cleanup happens and
                // the exception goes on to OnFormClosing.
                if (res != null && res.IsError)
                {
                    MetroMessageSC.Warning(this, res.ErrorMessage, MessageBoxButtons.OK);
                    success = false;
                }

                // A warning also makes the result false, so the dialog stays open even though the
                // item may already exist.
                if (res != null && res.IsWarning)
                {
                    MetroMessageSC.Info(this, res.WarningMessage);
                    success = false;
                }

                // delete temp folder ignore error
                try { Directory.Delete(tmpFolder, true); }
                catch (Exception) { }
            }

            return success;
        }

        protected override void Dispose(bool disposing)
        {
            // Releases the designer container only on explicit disposal.
            if (disposing && components != null)
                components.Dispose();
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout with every BeginInit matched by an EndInit; the project-type combo box
        /// lists Scrum, Agile and CMMI, and the constructor selects the first for TFS.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            btnOK = new DevExpress.XtraEditors.SimpleButton();
            lblprojectType = new DevExpress.XtraEditors.LabelControl();
            cbProjectType = new DevExpress.XtraEditors.ComboBoxEdit();
            edtComment = new DevExpress.XtraEditors.MemoEdit();
            edtProjectName = new DevExpress.XtraEditors.TextEdit();
            lblComment = new DevExpress.XtraEditors.LabelControl();
            layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            lciCommentLabel = new DevExpress.XtraLayout.LayoutControlItem();
            lciProjectLabel = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            lciComment = new DevExpress.XtraLayout.LayoutControlItem();
            lciProjectType = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            DevExpress.XtraEditors.LabelControl lblProjectName = new DevExpress.XtraEditors.LabelControl();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)cbProjectType.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edtComment.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edtProjectName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciCommentLabel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciProjectLabel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciComment).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciProjectType).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem5).BeginInit();
            SuspendLayout();
            // 
            // lblProjectName
            // 
            lblProjectName.Location = new System.Drawing.Point(7, 9);
            lblProjectName.Name = "lblProjectName";
            lblProjectName.Size = new System.Drawing.Size(67, 13);
            lblProjectName.StyleController = layoutControl1;
            lblProjectName.TabIndex = 0;
            lblProjectName.Text = "Project name:";
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(btnCancel);
            layoutControl1.Controls.Add(btnOK);
            layoutControl1.Controls.Add(lblprojectType);
            layoutControl1.Controls.Add(cbProjectType);
            layoutControl1.Controls.Add(lblProjectName);
            layoutControl1.Controls.Add(edtComment);
            layoutControl1.Controls.Add(edtProjectName);
            layoutControl1.Controls.Add(lblComment);
            layoutControl1.Dock = DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(3, 3);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.OptionsCustomizationForm.DesignTimeCustomizationFormPositionAndSize = new System.Drawing.Rectangle(897, 117, 410, 710);
            layoutControl1.Root = layoutControlGroup1;
            layoutControl1.Size = new System.Drawing.Size(360, 214);
            layoutControl1.TabIndex = 8;
            layoutControl1.Text = "layoutControl1";
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(278, 183);
            btnCancel.MaximumSize = new System.Drawing.Size(75, 23);
            btnCancel.MinimumSize = new System.Drawing.Size(75, 23);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.StyleController = layoutControl1;
            btnCancel.TabIndex = 7;
            btnCancel.Text = "Cancel";
            // 
            // btnOK
            // 
            btnOK.DialogResult = DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(199, 183);
            btnOK.MaximumSize = new System.Drawing.Size(75, 23);
            btnOK.MinimumSize = new System.Drawing.Size(75, 23);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.StyleController = layoutControl1;
            btnOK.TabIndex = 6;
            btnOK.Text = "Create";
            // 
            // lblprojectType
            // 
            lblprojectType.Location = new System.Drawing.Point(7, 148);
            lblprojectType.Name = "lblprojectType";
            lblprojectType.Size = new System.Drawing.Size(63, 13);
            lblprojectType.StyleController = layoutControl1;
            lblprojectType.TabIndex = 5;
            lblprojectType.Text = "Project type:";
            // 
            // cbProjectType
            // 
            cbProjectType.Location = new System.Drawing.Point(99, 146);
            cbProjectType.MinimumSize = new System.Drawing.Size(254, 22);
            cbProjectType.Name = "cbProjectType";
            cbProjectType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
                new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            cbProjectType.Properties.DropDownRows = 3;
            cbProjectType.Properties.Items.AddRange(new object[] {
                "Scrum",
                "Agile",
                "CMMI"});
            cbProjectType.Size = new System.Drawing.Size(254, 22);
            cbProjectType.StyleController = layoutControl1;
            cbProjectType.TabIndex = 3;
            // 
            // edtComment
            // 
            edtComment.Location = new System.Drawing.Point(99, 33);
            edtComment.MaximumSize = new System.Drawing.Size(254, 109);
            edtComment.MinimumSize = new System.Drawing.Size(254, 109);
            edtComment.Name = "edtComment";
            edtComment.Properties.ScrollBars = ScrollBars.None;
            edtComment.Size = new System.Drawing.Size(254, 109);
            edtComment.StyleController = layoutControl1;
            edtComment.TabIndex = 2;
            // 
            // edtProjectName
            // 
            edtProjectName.Location = new System.Drawing.Point(99, 7);
            edtProjectName.MinimumSize = new System.Drawing.Size(254, 22);
            edtProjectName.Name = "edtProjectName";
            edtProjectName.Size = new System.Drawing.Size(254, 22);
            edtProjectName.StyleController = layoutControl1;
            edtProjectName.TabIndex = 1;
            // 
            // lblComment
            // 
            lblComment.Location = new System.Drawing.Point(7, 33);
            lblComment.Name = "lblComment";
            lblComment.Size = new System.Drawing.Size(49, 13);
            lblComment.StyleController = layoutControl1;
            lblComment.TabIndex = 2;
            lblComment.Text = "Comment:";
            // 
            // layoutControlGroup1
            // 
            layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            layoutControlGroup1.GroupBordersVisible = false;
            layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
                layoutControlItem1,
                lciCommentLabel,
                lciProjectLabel,
                layoutControlItem7,
                layoutControlItem2,
                lciComment,
                lciProjectType,
                layoutControlItem8,
                emptySpaceItem1,
                emptySpaceItem2,
                emptySpaceItem3,
                emptySpaceItem4,
                emptySpaceItem5});
            layoutControlGroup1.Name = "Root";
            layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 6);
            layoutControlGroup1.Size = new System.Drawing.Size(360, 214);
            layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = lblProjectName;
            layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 2);
            layoutControlItem1.Size = new System.Drawing.Size(71, 26);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // lciCommentLabel
            // 
            lciCommentLabel.Control = lblComment;
            lciCommentLabel.Location = new System.Drawing.Point(0, 26);
            lciCommentLabel.Name = "lciCommentLabel";
            lciCommentLabel.Size = new System.Drawing.Size(53, 113);
            lciCommentLabel.TextSize = new System.Drawing.Size(0, 0);
            lciCommentLabel.TextVisible = false;
            // 
            // lciProjectLabel
            // 
            lciProjectLabel.Control = lblprojectType;
            lciProjectLabel.Location = new System.Drawing.Point(0, 139);
            lciProjectLabel.Name = "lciProjectLabel";
            lciProjectLabel.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 2);
            lciProjectLabel.Size = new System.Drawing.Size(67, 26);
            lciProjectLabel.TextSize = new System.Drawing.Size(0, 0);
            lciProjectLabel.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = btnOK;
            layoutControlItem7.Location = new System.Drawing.Point(192, 176);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Size = new System.Drawing.Size(79, 27);
            layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = edtProjectName;
            layoutControlItem2.Location = new System.Drawing.Point(92, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(258, 26);
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // lciComment
            // 
            lciComment.Control = edtComment;
            lciComment.Location = new System.Drawing.Point(92, 26);
            lciComment.Name = "lciComment";
            lciComment.Size = new System.Drawing.Size(258, 113);
            lciComment.TextSize = new System.Drawing.Size(0, 0);
            lciComment.TextVisible = false;
            // 
            // lciProjectType
            // 
            lciProjectType.Control = cbProjectType;
            lciProjectType.Location = new System.Drawing.Point(92, 139);
            lciProjectType.Name = "lciProjectType";
            lciProjectType.Size = new System.Drawing.Size(258, 26);
            lciProjectType.TextSize = new System.Drawing.Size(0, 0);
            lciProjectType.TextVisible = false;
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = btnCancel;
            layoutControlItem8.Location = new System.Drawing.Point(271, 176);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new System.Drawing.Size(79, 27);
            layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 165);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(350, 11);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(0, 176);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(192, 27);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new System.Drawing.Point(71, 0);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new System.Drawing.Size(21, 26);
            emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.Location = new System.Drawing.Point(53, 26);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new System.Drawing.Size(39, 113);
            emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.AllowHotTrack = false;
            emptySpaceItem5.Location = new System.Drawing.Point(67, 139);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new System.Drawing.Size(25, 26);
            emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // AddNewProjectForm
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(366, 217);
            Controls.Add(layoutControl1);
            FormBorderStyle = FormBorderStyle.FixedSingle;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "AddNewProjectForm";
            Padding = new Padding(3, 3, 3, 0);
            ShowIcon = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterScreen;
            Text = "New project";
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)cbProjectType.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edtComment.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edtProjectName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciCommentLabel).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciProjectLabel).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciComment).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciProjectType).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem8).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem5).EndInit();
            ResumeLayout(false);
        }
    }
}
