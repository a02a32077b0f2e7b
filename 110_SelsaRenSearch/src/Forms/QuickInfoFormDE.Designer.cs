namespace SelsaRen.Search.Forms
{
    partial class QuickInfoFormDE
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
            this.chkLeaveOpen = new DevExpress.XtraEditors.CheckEdit();
            this.gridInfo = new DevExpress.XtraGrid.GridControl();
            this.gridInfoCardsView = new DevExpress.XtraGrid.Views.Card.CardView();
            this.helpProvider1 = new System.Windows.Forms.HelpProvider();
            
            ((System.ComponentModel.ISupportInitialize)(this.chkLeaveOpen.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridInfo)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridInfoCardsView)).BeginInit();
            this.SuspendLayout();

            //
            // chkLeaveOpen
            //
            this.chkLeaveOpen.Location = new System.Drawing.Point(5, 359);
            this.chkLeaveOpen.Name = "chkLeaveOpen";
            this.chkLeaveOpen.Properties.Caption = "Leave open";
            this.chkLeaveOpen.Size = new System.Drawing.Size(75, 19);
            this.chkLeaveOpen.TabIndex = 0;
            // 
            // gridInfo
            // 
            this.gridInfo.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.gridInfo.Location = new System.Drawing.Point(0, -1);
            this.gridInfo.MainView = this.gridInfoCardsView;
            this.gridInfo.Name = "gridInfo";
            this.gridInfo.Size = new System.Drawing.Size(373, 354);
            this.gridInfo.TabIndex = 2;
            this.gridInfo.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gridInfoCardsView});
            // 
            // gridInfoCardsView
            // 
            this.gridInfoCardsView.FocusedCardTopFieldIndex = 0;
            this.gridInfoCardsView.GridControl = this.gridInfo;
            this.gridInfoCardsView.Name = "gridInfoCardsView";
            this.gridInfoCardsView.OptionsBehavior.AllowAddRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridInfoCardsView.OptionsBehavior.AllowDeleteRows = DevExpress.Utils.DefaultBoolean.False;
            this.gridInfoCardsView.OptionsBehavior.AllowExpandCollapse = false;
            this.gridInfoCardsView.OptionsBehavior.Editable = false;
            this.gridInfoCardsView.OptionsView.ShowCardExpandButton = false;
            this.gridInfoCardsView.OptionsView.ShowQuickCustomizeButton = false;
            this.gridInfoCardsView.VertScrollVisibility = DevExpress.XtraGrid.Views.Base.ScrollVisibility.Auto;
            // 
            // QuickInfoFormDE
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(372, 389);
            this.Controls.Add(this.gridInfo);
            this.Controls.Add(this.chkLeaveOpen);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.HelpButton = true;
            this.Name = "QuickInfoFormDE";
            this.Text = "Quick Info Form";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.QuickInfoFormDE_HelpButtonClicked);
            this.Deactivate += new System.EventHandler(this.QuickInfoFormDE_Deactivate);
            this.Load += new System.EventHandler(this.QuickInfoFormDE_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.QuickInfoFormDE_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.chkLeaveOpen.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridInfo)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridInfoCardsView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraEditors.CheckEdit chkLeaveOpen;
        private DevExpress.XtraGrid.GridControl gridInfo;
        private DevExpress.XtraGrid.Views.Card.CardView gridInfoCardsView;

        private System.Windows.Forms.HelpProvider helpProvider1;
    }
}
