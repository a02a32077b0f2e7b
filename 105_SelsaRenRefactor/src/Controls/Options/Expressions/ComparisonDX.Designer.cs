namespace SelsaRen.Refactor.Controls.Options.Expressions
{
    partial class ComparisonDX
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(SelsaRen.Refactor.Controls.Options.Expressions.ComparisonDX));
            this.ComparisonDXlayoutControl1ConvertedLayout = new DevExpress.XtraLayout.LayoutControl();
            this.parenthesisControl = new SelsaRen.Refactor.Controls.Format.ParenthesisContolDX();
            this.expressionsPanel = new SelsaRen.Refactor.Controls.Format.ExpressionPanelDX();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(this.ComparisonDXlayoutControl1ConvertedLayout)).BeginInit();
            this.ComparisonDXlayoutControl1ConvertedLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).BeginInit();
            this.SuspendLayout();
            // 
            // ComparisonDXlayoutControl1ConvertedLayout
            // 
            this.ComparisonDXlayoutControl1ConvertedLayout.AllowCustomization = false;
            this.ComparisonDXlayoutControl1ConvertedLayout.Controls.Add(this.parenthesisControl);
            this.ComparisonDXlayoutControl1ConvertedLayout.Controls.Add(this.expressionsPanel);
            this.ComparisonDXlayoutControl1ConvertedLayout.Dock = global::System.Windows.Forms.DockStyle.Fill;
            this.ComparisonDXlayoutControl1ConvertedLayout.Location = new global::System.Drawing.Point(0, 0);
            this.ComparisonDXlayoutControl1ConvertedLayout.Name = "ComparisonDXlayoutControl1ConvertedLayout";
            this.ComparisonDXlayoutControl1ConvertedLayout.OptionsView.UseParentAutoScaleFactor = true;
            this.ComparisonDXlayoutControl1ConvertedLayout.Root = this.layoutControlGroup1;
            this.ComparisonDXlayoutControl1ConvertedLayout.Size = new global::System.Drawing.Size(451, 482);
            this.ComparisonDXlayoutControl1ConvertedLayout.TabIndex = 1;
            // 
            // parenthesisControl
            // 
            this.parenthesisControl.HeaderText = "Parenthesis placement";
            this.parenthesisControl.Location = new global::System.Drawing.Point(3, 275);
            this.parenthesisControl.Margin = new global::System.Windows.Forms.Padding(3, 0, 3, 4);
            this.parenthesisControl.MinimumSize = new global::System.Drawing.Size(368, 352);
            this.parenthesisControl.Name = "parenthesisControl";
            this.parenthesisControl.ShowCodeOptions = false;
            this.parenthesisControl.ShowHeader = false;
            this.parenthesisControl.Size = new global::System.Drawing.Size(368, 352);
            this.parenthesisControl.TabIndex = 5;
            // 
            // expressionsPanel
            // 
            this.expressionsPanel.HeaderText = "Comparison operations";
            this.expressionsPanel.Location = new global::System.Drawing.Point(3, 3);
            this.expressionsPanel.Margin = new global::System.Windows.Forms.Padding(0);
            this.expressionsPanel.MaximumSize = new global::System.Drawing.Size(382, 246);
            this.expressionsPanel.MinimumSize = new global::System.Drawing.Size(368, 272);
            this.expressionsPanel.Name = "expressionsPanel";
            this.expressionsPanel.ShowAddSpaceAroundOperators = true;
            this.expressionsPanel.Size = new global::System.Drawing.Size(368, 272);
            this.expressionsPanel.TabIndex = 4;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.emptySpaceItem1});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new global::System.Drawing.Size(434, 630);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.expressionsPanel;
            this.layoutControlItem1.Location = new global::System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 3, 0);
            this.layoutControlItem1.Size = new global::System.Drawing.Size(374, 275);
            this.layoutControlItem1.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.parenthesisControl;
            this.layoutControlItem2.Location = new global::System.Drawing.Point(0, 275);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(3, 3, 0, 3);
            this.layoutControlItem2.Size = new global::System.Drawing.Size(374, 355);
            this.layoutControlItem2.TextSize = new global::System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new global::System.Drawing.Point(374, 0);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new global::System.Drawing.Size(60, 630);
            this.emptySpaceItem1.TextSize = new global::System.Drawing.Size(0, 0);
            // 
            // ComparisonDX
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.ComparisonDXlayoutControl1ConvertedLayout);
            this.Name = "ComparisonDX";
            this.Size = new System.Drawing.Size(451, 482);
            this.Load += new System.EventHandler(this.ComparisonDX_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ComparisonDXlayoutControl1ConvertedLayout)).EndInit();
            this.ComparisonDXlayoutControl1ConvertedLayout.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl ComparisonDXlayoutControl1ConvertedLayout;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private Refactor.Controls.Format.ParenthesisContolDX parenthesisControl;
        private Refactor.Controls.Format.ExpressionPanelDX expressionsPanel;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
    }
}
