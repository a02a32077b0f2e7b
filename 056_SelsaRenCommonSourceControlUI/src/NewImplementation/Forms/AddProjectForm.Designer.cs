namespace SelsaRen.Common.SourceControl.UI.NewImplementation.Forms
{
    partial class AddProjectForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            btnOK = new DevExpress.XtraEditors.SimpleButton();
            btnCancel = new DevExpress.XtraEditors.SimpleButton();
            edtProjectName = new DevExpress.XtraEditors.TextEdit();
            edtComment = new DevExpress.XtraEditors.MemoEdit();
            cbProjectType = new DevExpress.XtraEditors.ComboBoxEdit();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            lciComment = new DevExpress.XtraLayout.LayoutControlItem();
            lciProjectType = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            simpleLabelItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
            simpleLabelItem2 = new DevExpress.XtraLayout.SimpleLabelItem();
            lblProjectType = new DevExpress.XtraLayout.SimpleLabelItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)layoutControl1).BeginInit();
            layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)edtProjectName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)edtComment.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)cbProjectType.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciComment).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lciProjectType).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)simpleLabelItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)simpleLabelItem2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)lblProjectType).BeginInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).BeginInit();
            SuspendLayout();
            // 
            // layoutControl1
            // 
            layoutControl1.AllowCustomization = false;
            layoutControl1.Controls.Add(btnOK);
            layoutControl1.Controls.Add(btnCancel);
            layoutControl1.Controls.Add(edtProjectName);
            layoutControl1.Controls.Add(edtComment);
            layoutControl1.Controls.Add(cbProjectType);
            layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            layoutControl1.Location = new System.Drawing.Point(0, 0);
            layoutControl1.Name = "layoutControl1";
            layoutControl1.Root = Root;
            layoutControl1.Size = new System.Drawing.Size(414, 210);
            layoutControl1.TabIndex = 0;
            layoutControl1.Text = "layoutControl1";
            // 
            // btnOK
            // 
            btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            btnOK.Location = new System.Drawing.Point(248, 175);
            btnOK.MaximumSize = new System.Drawing.Size(75, 23);
            btnOK.MinimumSize = new System.Drawing.Size(75, 23);
            btnOK.Name = "btnOK";
            btnOK.Size = new System.Drawing.Size(75, 23);
            btnOK.StyleController = layoutControl1;
            btnOK.TabIndex = 9;
            btnOK.Text = "Create";
            // 
            // btnCancel
            // 
            btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            btnCancel.Location = new System.Drawing.Point(327, 175);
            btnCancel.MaximumSize = new System.Drawing.Size(75, 23);
            btnCancel.MinimumSize = new System.Drawing.Size(75, 23);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new System.Drawing.Size(75, 23);
            btnCancel.StyleController = layoutControl1;
            btnCancel.TabIndex = 8;
            btnCancel.Text = "Cancel";
            // 
            // edtProjectName
            // 
            edtProjectName.Location = new System.Drawing.Point(82, 12);
            edtProjectName.MinimumSize = new System.Drawing.Size(0, 20);
            edtProjectName.Name = "edtProjectName";
            edtProjectName.Size = new System.Drawing.Size(320, 20);
            edtProjectName.StyleController = layoutControl1;
            edtProjectName.TabIndex = 1;
            // 
            // edtComment
            // 
            edtComment.Location = new System.Drawing.Point(82, 38);
            edtComment.Name = "edtComment";
            edtComment.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            edtComment.Size = new System.Drawing.Size(320, 107);
            edtComment.StyleController = layoutControl1;
            edtComment.TabIndex = 2;
            // 
            // cbProjectType
            // 
            cbProjectType.Location = new System.Drawing.Point(82, 151);
            cbProjectType.MaximumSize = new System.Drawing.Size(0, 20);
            cbProjectType.MinimumSize = new System.Drawing.Size(0, 20);
            cbProjectType.Name = "cbProjectType";
            cbProjectType.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] { new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo) });
            cbProjectType.Properties.DropDownRows = 3;
            cbProjectType.Properties.Items.AddRange(new object[] { "Agile", "CMMI", "Scrum" });
            cbProjectType.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            cbProjectType.Size = new System.Drawing.Size(320, 20);
            cbProjectType.StyleController = layoutControl1;
            cbProjectType.TabIndex = 3;
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.False;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] { layoutControlItem2, lciComment, lciProjectType, layoutControlItem3, layoutControlItem1, emptySpaceItem1, simpleLabelItem1, simpleLabelItem2, lblProjectType, emptySpaceItem2 });
            Root.Name = "Root";
            Root.Size = new System.Drawing.Size(414, 210);
            Root.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = edtProjectName;
            layoutControlItem2.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            layoutControlItem2.CustomizationFormText = "Name:";
            layoutControlItem2.Location = new System.Drawing.Point(70, 0);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            layoutControlItem2.Size = new System.Drawing.Size(324, 26);
            layoutControlItem2.Text = "Name:";
            layoutControlItem2.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextToControlDistance = 0;
            layoutControlItem2.TextVisible = false;
            // 
            // lciComment
            // 
            lciComment.AppearanceItemCaption.Options.UseTextOptions = true;
            lciComment.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            lciComment.Control = edtComment;
            lciComment.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            lciComment.CustomizationFormText = "Comment:";
            lciComment.Location = new System.Drawing.Point(70, 26);
            lciComment.Name = "lciComment";
            lciComment.Size = new System.Drawing.Size(324, 111);
            lciComment.Text = "Comment:";
            lciComment.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            lciComment.TextLocation = DevExpress.Utils.Locations.Left;
            lciComment.TextSize = new System.Drawing.Size(0, 0);
            lciComment.TextToControlDistance = 0;
            lciComment.TextVisible = false;
            // 
            // lciProjectType
            // 
            lciProjectType.Control = cbProjectType;
            lciProjectType.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            lciProjectType.CustomizationFormText = "Project type:";
            lciProjectType.Location = new System.Drawing.Point(70, 137);
            lciProjectType.Name = "lciProjectType";
            lciProjectType.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 2);
            lciProjectType.Size = new System.Drawing.Size(324, 26);
            lciProjectType.Text = "Project type:";
            lciProjectType.TextAlignMode = DevExpress.XtraLayout.TextAlignModeItem.AutoSize;
            lciProjectType.TextSize = new System.Drawing.Size(0, 0);
            lciProjectType.TextToControlDistance = 0;
            lciProjectType.TextVisible = false;
            lciProjectType.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = btnOK;
            layoutControlItem3.Location = new System.Drawing.Point(236, 163);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(79, 27);
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = btnCancel;
            layoutControlItem1.Location = new System.Drawing.Point(315, 163);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(79, 27);
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(0, 163);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(236, 27);
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // simpleLabelItem1
            // 
            simpleLabelItem1.AllowHotTrack = false;
            simpleLabelItem1.Location = new System.Drawing.Point(0, 0);
            simpleLabelItem1.Name = "simpleLabelItem1";
            simpleLabelItem1.Size = new System.Drawing.Size(70, 26);
            simpleLabelItem1.Text = "Name:";
            simpleLabelItem1.TextSize = new System.Drawing.Size(63, 13);
            // 
            // simpleLabelItem2
            // 
            simpleLabelItem2.AllowHotTrack = false;
            simpleLabelItem2.Location = new System.Drawing.Point(0, 26);
            simpleLabelItem2.Name = "simpleLabelItem2";
            simpleLabelItem2.Size = new System.Drawing.Size(70, 17);
            simpleLabelItem2.Text = "Comment:";
            simpleLabelItem2.TextSize = new System.Drawing.Size(63, 13);
            // 
            // lblProjectType
            // 
            lblProjectType.AllowHotTrack = false;
            lblProjectType.Location = new System.Drawing.Point(0, 137);
            lblProjectType.Name = "lblProjectType";
            lblProjectType.Size = new System.Drawing.Size(70, 26);
            lblProjectType.Text = "Project type:";
            lblProjectType.TextSize = new System.Drawing.Size(63, 13);
            lblProjectType.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(0, 43);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(70, 94);
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // AddProjectForm
            // 
            AcceptButton = btnOK;
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            CancelButton = btnCancel;
            ClientSize = new System.Drawing.Size(414, 210);
            Controls.Add(layoutControl1);
            FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            IconOptions.ShowIcon = false;
            MaximizeBox = false;
            MinimizeBox = false;
            MinimumSize = new System.Drawing.Size(416, 242);
            Name = "AddProjectForm";
            ShowInTaskbar = false;
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "New project";
            ((System.ComponentModel.ISupportInitialize)layoutControl1).EndInit();
            layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)edtProjectName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)edtComment.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)cbProjectType.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciComment).EndInit();
            ((System.ComponentModel.ISupportInitialize)lciProjectType).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)simpleLabelItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)simpleLabelItem2).EndInit();
            ((System.ComponentModel.ISupportInitialize)lblProjectType).EndInit();
            ((System.ComponentModel.ISupportInitialize)emptySpaceItem2).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private DevExpress.XtraEditors.TextEdit edtProjectName;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraEditors.MemoEdit edtComment;
        private DevExpress.XtraLayout.LayoutControlItem lciComment;
        private DevExpress.XtraEditors.ComboBoxEdit cbProjectType;
        private DevExpress.XtraLayout.LayoutControlItem lciProjectType;
        private DevExpress.XtraEditors.SimpleButton btnCancel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.SimpleButton btnOK;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem2;
        private DevExpress.XtraLayout.SimpleLabelItem lblProjectType;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
    }
}
