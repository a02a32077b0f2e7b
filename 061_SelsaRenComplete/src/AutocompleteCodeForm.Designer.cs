using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.UI.Controls;
using SelsaRen.Common.Metro;

namespace SelsaRen.Complete
{
    using System;

    public sealed partial class AutocompleteCodeForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private IContainer components = null;
        private TablessControl tabControl;
        private TabPage codePage;
        private Button copyCodeViewerButton;
        private Button btnClose;
        private TabPage descriptionPage;
        private TextBox descriptionTextBox;
        private TableLayoutPanel tlpBottom;
        private Label lblDatabase;
        private ActiproSoftware.SyntaxEditor.SyntaxEditor codeView;
        private PictureBox pbDatabase;
        private PictureBox pbObject;
        private Label lblObject;
        private Panel pnlBottom;
        private TableLayoutPanel tlpToolbar;
        private AxMetroButton btnCode;
        private AxMetroButton btnDecription;
        private AxMetroButton btnMaximize;
        private ToolTip toolTip;


        ///<summary>
        /// Clean up any resources being used.
        ///</summary>
        ///<param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ActiproSoftware.SyntaxEditor.Document document2 = new ActiproSoftware.SyntaxEditor.Document();
            ActiproSoftware.SyntaxEditor.VisualStudio2005SyntaxEditorRenderer visualStudio2005SyntaxEditorRenderer1 = new ActiproSoftware.SyntaxEditor.VisualStudio2005SyntaxEditorRenderer();
            this.tabControl = new SelsaRen.Common.Formatting.UI.Controls.TablessControl();
            this.codePage = new System.Windows.Forms.TabPage();
            this.codeView = new ActiproSoftware.SyntaxEditor.SyntaxEditor();
            this.descriptionPage = new System.Windows.Forms.TabPage();
            this.descriptionTextBox = new System.Windows.Forms.TextBox();
            this.copyCodeViewerButton = new System.Windows.Forms.Button();
            this.btnClose = new System.Windows.Forms.Button();
            this.tlpBottom = new System.Windows.Forms.TableLayoutPanel();
            this.lblDatabase = new System.Windows.Forms.Label();
            this.pbDatabase = new System.Windows.Forms.PictureBox();
            this.pbObject = new System.Windows.Forms.PictureBox();
            this.lblObject = new System.Windows.Forms.Label();
            this.pnlBottom = new System.Windows.Forms.Panel();
            this.tlpToolbar = new System.Windows.Forms.TableLayoutPanel();
            this.btnCode = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnDecription = new SelsaRen.Common.Metro.AxMetroButton();
            this.btnMaximize = new SelsaRen.Common.Metro.AxMetroButton();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.tabControl.SuspendLayout();
            this.codePage.SuspendLayout();
            this.descriptionPage.SuspendLayout();
            this.tlpBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbDatabase)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbObject)).BeginInit();
            this.pnlBottom.SuspendLayout();
            this.tlpToolbar.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.codePage);
            this.tabControl.Controls.Add(this.descriptionPage);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(3, 34);
            this.tabControl.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl.Name = "tabControl";
            this.tabControl.Padding = new System.Drawing.Point(0, 0);
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(485, 363);
            this.tabControl.TabIndex = 1;
            // 
            // codePage
            // 
            this.codePage.Controls.Add(this.codeView);
            this.codePage.Location = new System.Drawing.Point(4, 22);
            this.codePage.Margin = new System.Windows.Forms.Padding(0);
            this.codePage.Name = "codePage";
            this.codePage.Padding = new System.Windows.Forms.Padding(6, 0, 6, 6);
            this.codePage.Size = new System.Drawing.Size(477, 337);
            this.codePage.TabIndex = 0;
            this.codePage.Text = "Code";
            this.codePage.UseVisualStyleBackColor = true;
            // 
            // codeView
            // 
            this.codeView.DefaultContextMenuEnabled = false;
            this.codeView.Dock = System.Windows.Forms.DockStyle.Fill;
            document2.ReadOnly = true;
            this.codeView.Document = document2;
            this.codeView.DragDropTextReselectEnabled = false;
            this.codeView.IndicatorMarginWidth = 0;
            this.codeView.LineNumberMarginVisible = true;
            this.codeView.LineNumberMarginWidth = 50;
            this.codeView.Location = new System.Drawing.Point(6, 0);
            this.codeView.Margin = new System.Windows.Forms.Padding(0);
            this.codeView.Name = "codeView";
            visualStudio2005SyntaxEditorRenderer1.LineNumberMarginBackgroundFill = new ActiproSoftware.Drawing.SolidColorBackgroundFill(System.Drawing.SystemColors.ButtonFace);
            visualStudio2005SyntaxEditorRenderer1.ResetAllPropertiesOnSystemColorChange = false;
            this.codeView.Renderer = visualStudio2005SyntaxEditorRenderer1;
            this.codeView.Size = new System.Drawing.Size(465, 331);
            this.codeView.SplitType = ActiproSoftware.SyntaxEditor.SyntaxEditorSplitType.None;
            this.codeView.TabIndex = 13;
            // 
            // descriptionPage
            // 
            this.descriptionPage.Controls.Add(this.descriptionTextBox);
            this.descriptionPage.Location = new System.Drawing.Point(4, 22);
            this.descriptionPage.Margin = new System.Windows.Forms.Padding(0);
            this.descriptionPage.Name = "descriptionPage";
            this.descriptionPage.Padding = new System.Windows.Forms.Padding(6, 0, 6, 6);
            this.descriptionPage.Size = new System.Drawing.Size(477, 337);
            this.descriptionPage.TabIndex = 1;
            this.descriptionPage.Text = "Description";
            this.descriptionPage.UseVisualStyleBackColor = true;
            // 
            // descriptionTextBox
            // 
            this.descriptionTextBox.BackColor = System.Drawing.Color.White;
            this.descriptionTextBox.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.descriptionTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.descriptionTextBox.Location = new System.Drawing.Point(6, 0);
            this.descriptionTextBox.Margin = new System.Windows.Forms.Padding(0);
            this.descriptionTextBox.Multiline = true;
            this.descriptionTextBox.Name = "descriptionTextBox";
            this.descriptionTextBox.ReadOnly = true;
            //To remove context menu
            this.descriptionTextBox.ContextMenu = new System.Windows.Forms.ContextMenu();
            this.descriptionTextBox.Size = new System.Drawing.Size(465, 331);
            this.descriptionTextBox.TabIndex = 0;
            // 
            // copyCodeViewerButton
            // 
            this.copyCodeViewerButton.BackColor = System.Drawing.Color.White;
            this.copyCodeViewerButton.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.copyCodeViewerButton.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.copyCodeViewerButton.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.copyCodeViewerButton.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.copyCodeViewerButton.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.copyCodeViewerButton.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.copyCodeViewerButton.Location = new System.Drawing.Point(323, 6);
            this.copyCodeViewerButton.Name = "copyCodeViewerButton";
            this.copyCodeViewerButton.Size = new System.Drawing.Size(75, 25);
            this.copyCodeViewerButton.TabIndex = 5;
            this.copyCodeViewerButton.Text = "Copy";
            this.copyCodeViewerButton.UseVisualStyleBackColor = false;
            this.copyCodeViewerButton.Click += new System.EventHandler(CopyCodeViewerButtonClick);
            // 
            // btnClose
            // 
            this.btnClose.BackColor = System.Drawing.Color.White;
            this.btnClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnClose.FlatAppearance.BorderColor = System.Drawing.Color.FromArgb(171, 171, 171);
            this.btnClose.FlatAppearance.MouseDownBackColor = System.Drawing.Color.FromArgb(187, 187, 187);
            this.btnClose.FlatAppearance.MouseOverBackColor = System.Drawing.Color.FromArgb(223, 223, 223);
            this.btnClose.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnClose.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            this.btnClose.ForeColor = System.Drawing.Color.FromArgb(38, 38, 38);
            this.btnClose.Location = new System.Drawing.Point(404, 6);
            this.btnClose.Name = "btnClose";
            this.btnClose.Size = new System.Drawing.Size(75, 25);
            this.btnClose.TabIndex = 6;
            this.btnClose.Text = "Close";
            this.btnClose.UseVisualStyleBackColor = false;
            this.btnClose.Click += new System.EventHandler(CloseButton1Click);
            // 
            // tlpBottom
            // 
            this.tlpBottom.AutoSize = true;
            this.tlpBottom.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tlpBottom.ColumnCount = 6;
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottom.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpBottom.Controls.Add(this.btnClose, 5, 0);
            this.tlpBottom.Controls.Add(this.copyCodeViewerButton, 4, 0);
            this.tlpBottom.Controls.Add(this.lblDatabase, 1, 0);
            this.tlpBottom.Controls.Add(this.pbDatabase, 0, 0);
            this.tlpBottom.Controls.Add(this.pbObject, 2, 0);
            this.tlpBottom.Controls.Add(this.lblObject, 3, 0);
            this.tlpBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.tlpBottom.Location = new System.Drawing.Point(0, 0);
            this.tlpBottom.Margin = new System.Windows.Forms.Padding(0);
            this.tlpBottom.Name = "tlpBottom";
            this.tlpBottom.Padding = new System.Windows.Forms.Padding(3);
            this.tlpBottom.RowCount = 1;
            this.tlpBottom.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpBottom.Size = new System.Drawing.Size(485, 37);
            this.tlpBottom.TabIndex = 0;
            // 
            // lblDatabase
            // 
            this.lblDatabase.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblDatabase.BackColor = System.Drawing.Color.Transparent;
            this.lblDatabase.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblDatabase.Location = new System.Drawing.Point(22, 12);
            this.lblDatabase.Margin = new System.Windows.Forms.Padding(3);
            this.lblDatabase.MaximumSize = new System.Drawing.Size(0, 13);
            this.lblDatabase.MinimumSize = new System.Drawing.Size(0, 13);
            this.lblDatabase.Name = "lblDatabase";
            this.lblDatabase.Size = new System.Drawing.Size(0, 13);
            this.lblDatabase.TabIndex = 7;
            this.lblDatabase.Text = "Databse";
            this.lblDatabase.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pbDatabase
            // 
            this.pbDatabase.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbDatabase.Location = new System.Drawing.Point(3, 3);
            this.pbDatabase.Margin = new System.Windows.Forms.Padding(0);
            this.pbDatabase.Name = "pbDatabase";
            this.pbDatabase.Size = new System.Drawing.Size(16, 31);
            this.pbDatabase.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbDatabase.TabIndex = 8;
            this.pbDatabase.TabStop = false;
            // 
            // pbObject
            // 
            this.pbObject.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pbObject.Location = new System.Drawing.Point(25, 3);
            this.pbObject.Margin = new System.Windows.Forms.Padding(0);
            this.pbObject.Name = "pbObject";
            this.pbObject.Size = new System.Drawing.Size(16, 31);
            this.pbObject.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pbObject.TabIndex = 9;
            this.pbObject.TabStop = false;
            // 
            // lblObject
            // 
            this.lblObject.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.lblObject.BackColor = System.Drawing.Color.Transparent;
            this.lblObject.ForeColor = System.Drawing.Color.FromArgb(68, 68, 68);
            this.lblObject.Location = new System.Drawing.Point(44, 12);
            this.lblObject.Margin = new System.Windows.Forms.Padding(3);
            this.lblObject.MaximumSize = new System.Drawing.Size(0, 13);
            this.lblObject.MinimumSize = new System.Drawing.Size(0, 13);
            this.lblObject.Name = "lblObject";
            this.lblObject.Size = new System.Drawing.Size(0, 13);
            this.lblObject.TabIndex = 10;
            this.lblObject.Text = "Object";
            this.lblObject.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblObject.TextChanged += new System.EventHandler(this.AutocompleteCodeForm_Resize);
            // 
            // pnlBottom
            // 
            this.pnlBottom.AutoSize = true;
            this.pnlBottom.BackColor = System.Drawing.Color.WhiteSmoke;
            this.pnlBottom.Controls.Add(this.tlpBottom);
            this.pnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlBottom.Location = new System.Drawing.Point(3, 397);
            this.pnlBottom.Margin = new System.Windows.Forms.Padding(0);
            this.pnlBottom.Name = "pnlBottom";
            this.pnlBottom.Size = new System.Drawing.Size(485, 37);
            this.pnlBottom.TabIndex = 2;
            // 
            // tlpToolbar
            // 
            this.tlpToolbar.AutoSize = true;
            this.tlpToolbar.ColumnCount = 3;
            this.tlpToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpToolbar.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpToolbar.Controls.Add(this.btnCode, 0, 0);
            this.tlpToolbar.Controls.Add(this.btnDecription, 1, 0);
            this.tlpToolbar.Controls.Add(this.btnMaximize, 2, 0);
            this.tlpToolbar.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpToolbar.Location = new System.Drawing.Point(3, 3);
            this.tlpToolbar.Margin = new System.Windows.Forms.Padding(0);
            this.tlpToolbar.Name = "tlpToolbar";
            this.tlpToolbar.Padding = new System.Windows.Forms.Padding(6, 6, 6, 0);
            this.tlpToolbar.RowCount = 1;
            this.tlpToolbar.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpToolbar.Size = new System.Drawing.Size(485, 31);
            this.tlpToolbar.TabIndex = 3;
            this.tlpToolbar.MouseDown += new System.Windows.Forms.MouseEventHandler(this.tlpToolbar_MouseDown);
            this.tlpToolbar.MouseMove += new System.Windows.Forms.MouseEventHandler(this.tlpToolbar_MouseMove);
            this.tlpToolbar.MouseUp += new System.Windows.Forms.MouseEventHandler(this.tlpToolbar_MouseUp);
            // 
            // btnCode
            // 
            this.btnCode.AutoSize = false;
            this.btnCode.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnCode.BackColor = System.Drawing.Color.FromArgb(194, 213, 242);
            this.btnCode.IsSelected = true;
            this.btnCode.Location = new System.Drawing.Point(6, 6);
            this.btnCode.Name = "btnCode";
            this.btnCode.ShowImage = true;
            this.btnCode.Size = new System.Drawing.Size(100, 25);
            this.btnCode.TabIndex = 0;
            this.btnCode.Text = "Code";
            this.btnCode.ToolTip = null;
            this.btnCode.Click += new System.EventHandler(this.btnCode_Click);
            this.btnCode.MouseEnter += new System.EventHandler(this.btnCode_Click);
            // 
            // btnDecription
            // 
            this.btnDecription.AutoSize = false;
            this.btnDecription.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnDecription.BackColor = System.Drawing.Color.Transparent;
            this.btnDecription.Location = new System.Drawing.Point(106, 6);
            this.btnDecription.Name = "btnDecription";
            this.btnDecription.ShowImage = true;
            this.btnDecription.Size = new System.Drawing.Size(100, 25);
            this.btnDecription.TabIndex = 1;
            this.btnDecription.Text = "Decription";
            this.btnDecription.ToolTip = null;
            this.btnDecription.Click += new System.EventHandler(this.btnDecription_Click);
            this.btnDecription.MouseEnter += new System.EventHandler(this.btnDecription_Click);
            this.btnDecription.MouseHover += new System.EventHandler(this.btnDecription_Click);
            // 
            // btnMaximize
            // 
            this.btnMaximize.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnMaximize.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnMaximize.BackColor = System.Drawing.Color.Transparent;
            this.btnMaximize.Location = new System.Drawing.Point(457, 6);
            this.btnMaximize.Name = "btnMaximize";
            this.btnMaximize.ShowImage = true;
            this.btnMaximize.Size = new System.Drawing.Size(22, 22);
            this.btnMaximize.TabIndex = 2;
            this.btnMaximize.Text = "";
            this.btnMaximize.ToolTip = null;
            this.btnMaximize.Click += new System.EventHandler(this.btnMaximize_Click);
            // 
            // toolTip
            // 
            this.toolTip.AutoPopDelay = 10000;
            this.toolTip.BackColor = System.Drawing.Color.White;
            this.toolTip.InitialDelay = 500;
            this.toolTip.ReshowDelay = 100;
            // 
            // AutocompleteCodeForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnClose;
            this.ClientSize = new System.Drawing.Size(491, 437);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.tlpToolbar);
            this.Controls.Add(this.pnlBottom);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(390, 300);
            this.Name = "AutocompleteCodeForm";
            this.Padding = new System.Windows.Forms.Padding(3);
            this.Resizable = true;
            this.Resize += new System.EventHandler(this.AutocompleteCodeForm_Resize);
            this.tabControl.ResumeLayout(false);
            this.codePage.ResumeLayout(false);
            this.descriptionPage.ResumeLayout(false);
            this.descriptionPage.PerformLayout();
            this.tlpBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pbDatabase)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbObject)).EndInit();
            this.pnlBottom.ResumeLayout(false);
            this.pnlBottom.PerformLayout();
            this.tlpToolbar.ResumeLayout(false);
            this.tlpToolbar.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
