namespace SelsaRen.SourceControlTool.Options
{
    using System.Drawing;
    using SelsaRen.SourceControlTool.Properties;
    using DevExpress.Skins;
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;

    partial class OptionsDialogForm
    {
        /// <summary>
        /// Initializes the component.
        /// </summary>
        private void InitializeComponentPart5()
        {
            this.npShortcuts.Padding = new System.Windows.Forms.Padding(8);
            this.npShortcuts.Size = new System.Drawing.Size(582, 579);
            this.shortcuts.Location = new System.Drawing.Point(12, 35);
            this.shortcuts.Name = "shortcuts";
            this.shortcuts.Size = new System.Drawing.Size(294, 116);
            this.shortcuts.TabIndex = 32;
            // 
            // pnlShortcuts
            // 
            this.pnlShortcuts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlShortcuts.Controls.Add(this.lblShortcuts);
            this.pnlShortcuts.Location = new System.Drawing.Point(3, 1);
            this.pnlShortcuts.MinimumSize = new System.Drawing.Size(450, 27);
            this.pnlShortcuts.Name = "pnlShortcuts";
            this.pnlShortcuts.Size = new System.Drawing.Size(491, 27);
            this.pnlShortcuts.TabIndex = 31;
            // 
            // lblShortcuts
            // 
            this.lblShortcuts.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
            this.lblShortcuts.Appearance.Options.UseFont = true;
            this.lblShortcuts.Location = new System.Drawing.Point(2, 2);
            this.lblShortcuts.Name = "lblShortcuts";
            this.lblShortcuts.Size = new System.Drawing.Size(127, 18);
            this.lblShortcuts.TabIndex = 0;
            this.lblShortcuts.Text = "Keyboard shortcuts";
            // 
            // layoutControlGroup
            // 
            this.layoutControlGroup.GroupBordersVisible = false;
            this.layoutControlGroup.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2,
            this.emptySpaceItem1,
            this.layoutControlItem5,
            this.emptySpaceItem2,
            this.layoutControlItem4,
            this.layoutControlItem3});
            this.layoutControlGroup.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup.Name = "Root";
            this.layoutControlGroup.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 10, 10, 6);
            this.layoutControlGroup.Size = new System.Drawing.Size(735, 635);
            this.layoutControlGroup.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.acMain;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 2);
            this.layoutControlItem1.Size = new System.Drawing.Size(149, 586);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.navigationFrame;
            this.layoutControlItem2.Location = new System.Drawing.Point(149, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 5, 2);
            this.layoutControlItem2.Size = new System.Drawing.Size(586, 586);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 586);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(735, 17);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem5
            // 
            this.layoutControlItem5.Control = this.btnCancel;
            this.layoutControlItem5.Location = new System.Drawing.Point(656, 603);
            this.layoutControlItem5.MaxSize = new System.Drawing.Size(79, 32);
            this.layoutControlItem5.MinSize = new System.Drawing.Size(79, 32);
            this.layoutControlItem5.Name = "layoutControlItem6";
            this.layoutControlItem5.Size = new System.Drawing.Size(79, 32);
            this.layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem5.TextVisible = false;
            // 
            // btnCancel
            // 
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Location = new System.Drawing.Point(645, 3);
            this.btnCancel.MaximumSize = new System.Drawing.Size(75, 22);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new System.Drawing.Size(75, 22);
            this.btnCancel.TabIndex = 3;
            this.btnCancel.Text = "Cancel";
            this.btnCancel.Click += new System.EventHandler(this.BtnCancelClick);
            // 
            // emptySpaceItem2
            // 
            this.emptySpaceItem2.AllowHotTrack = false;
            this.emptySpaceItem2.Location = new System.Drawing.Point(110, 603);
            this.emptySpaceItem2.Name = "emptySpaceItem2";
            this.emptySpaceItem2.Size = new System.Drawing.Size(467, 32);
            this.emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem4
            // 
            this.layoutControlItem4.Control = this.btnOK;
            this.layoutControlItem4.Location = new System.Drawing.Point(577, 603);
            this.layoutControlItem4.MaxSize = new System.Drawing.Size(79, 32);
            this.layoutControlItem4.MinSize = new System.Drawing.Size(79, 32);
            this.layoutControlItem4.Name = "layoutControlItem5";
            this.layoutControlItem4.Size = new System.Drawing.Size(79, 32);
            this.layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem4.TextVisible = false;
            // 
            // btnOK
            // 
            this.btnOK.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right));
            this.btnOK.Location = new System.Drawing.Point(564, 3);
            this.btnOK.MaximumSize = new System.Drawing.Size(75, 22);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new System.Drawing.Size(75, 22);
            this.btnOK.TabIndex = 2;
            this.btnOK.Text = "OK";
            this.btnOK.Click += new System.EventHandler(this.BtnOkClick);
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.btnDefault;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 603);
            this.layoutControlItem3.MaxSize = new System.Drawing.Size(114, 32);
            this.layoutControlItem3.MinSize = new System.Drawing.Size(110, 32);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(110, 32);
            this.layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem3.TextVisible = false;
            // 
            // btnDefault
            // 
            this.btnDefault.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnDefault.Location = new System.Drawing.Point(3, 4);
            this.btnDefault.MaximumSize = new System.Drawing.Size(100, 22);
            this.btnDefault.Name = "btnDefault";
            this.btnDefault.Size = new System.Drawing.Size(100, 22);
            this.btnDefault.TabIndex = 1;
            this.btnDefault.Text = "SelsaRen defaults";
            this.btnDefault.Click += new System.EventHandler(this.BtnDefaultClick);
            // 
            // tblLayPnlBtns
            // 
            this.tblLayPnlBtns.AutoSize = true;
            this.tblLayPnlBtns.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.tblLayPnlBtns.ColumnCount = 3;
            this.tblLayPnlBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayPnlBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLayPnlBtns.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tblLayPnlBtns.Controls.Add(this.btnCancel, 2, 0);
            this.tblLayPnlBtns.Controls.Add(this.btnOK, 1, 0);
            this.tblLayPnlBtns.Controls.Add(this.btnDefault, 0, 0);
            this.tblLayPnlBtns.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tblLayPnlBtns.Location = new System.Drawing.Point(10, 5);
            this.tblLayPnlBtns.Name = "tblLayPnlBtns";
            this.tblLayPnlBtns.RowCount = 1;
            this.tblLayPnlBtns.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tblLayPnlBtns.Size = new System.Drawing.Size(723, 31);
            this.tblLayPnlBtns.TabIndex = 1;
            // 
            // connectionLocal
            // 
            this.connectionLocal.AutoSize = true;
            this.connectionLocal.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.connectionLocal.Location = new System.Drawing.Point(33, 31);
            this.connectionLocal.Margin = new System.Windows.Forms.Padding(0);
            this.connectionLocal.Name = "connectionLocal";
            this.connectionLocal.Size = new System.Drawing.Size(469, 51);
            this.connectionLocal.TabIndex = 20;
            // 
            // OptionsDialogForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new System.Drawing.Size(745, 640);
            this.Controls.Add(this.layoutControlMain);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(761, 679);
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(761, 679);
            this.Name = "OptionsDialogForm";
            this.Padding = new System.Windows.Forms.Padding(5, 5, 5, 0);
            this.ShowIcon = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Options";
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.OptionsDialogFormHelpButtonClicked);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlMain)).EndInit();
            this.layoutControlMain.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.acMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.navigationFrame)).EndInit();
            this.navigationFrame.ResumeLayout(false);
            this.npGeneral.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlCheckInPolicy)).EndInit();
            this.layoutControlCheckInPolicy.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbDatabasesPolicy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbPolicyChecking.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbServerPolicy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem25)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem28)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem29)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem30)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem31)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem32)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem23)).EndInit();
            this.pnlPolicy.ResumeLayout(false);
            this.pnlPolicy.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl3)).EndInit();
            this.layoutControl3.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.txtRepoWorkingCopy.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem22)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem23)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem21)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem24)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl2)).EndInit();
            this.layoutControl2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbPoliciesWarning.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cbWarnAboutPendChanges.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem17)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem18)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem19)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem20)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numLabelsNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numHistoryChangesetsNumber.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numObjectCheckUpInterval.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem11)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem26)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem27)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem16)).EndInit();
            this.tlpSyncEngine.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbUseAlternativeEngine.Properties)).EndInit();
            this.pnlBehavior.ResumeLayout(false);
            this.pnlBehavior.PerformLayout();
            this.npGlobalFiltering.ResumeLayout(false);
            this.npGlobalFiltering.PerformLayout();
            this.pnlGlobalConnection.ResumeLayout(false);
            this.pnlGlobalConnection.PerformLayout();
            this.npFiltering.ResumeLayout(false);
            this.npFiltering.PerformLayout();
            this.pnlObjectFilteringConnection.ResumeLayout(false);
            this.pnlObjectFilteringConnection.PerformLayout();
            this.npAction.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlCustomScriptDatabase)).EndInit();
            this.layoutControlCustomScriptDatabase.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbDatabasesCustomScripts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem48)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem49)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem50)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem35)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem36)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl6)).EndInit();
            this.layoutControl6.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbServersCustomScripts.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem45)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem46)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem33)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem47)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem34)).EndInit();
            this.tlpWarningNoLinkedDB.ResumeLayout(false);
            this.tlpWarningNoLinkedDB.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pbWarningNoLinkedDB.Properties)).EndInit();
            this.pnlCustomScripts.ResumeLayout(false);
            this.pnlCustomScripts.PerformLayout();
            this.tlpCustomSctiptLocation.ResumeLayout(false);
            this.tlpCustomSctiptLocation.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtFolderLocation.Properties)).EndInit();
            this.tlpDifferences.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbDifferences.Properties)).EndInit();
            this.pnlComparison.ResumeLayout(false);
            this.pnlComparison.PerformLayout();
            this.tlpRequireComment.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbRequireComment.Properties)).EndInit();
            this.tlpCommentBlock.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbCommentBlock.Properties)).EndInit();
            this.pnlMerge.ResumeLayout(false);
            this.pnlMerge.PerformLayout();
            this.pnlCommentOptions.ResumeLayout(false);
            this.pnlCommentOptions.PerformLayout();
            this.tlpDifferencesOptions.ResumeLayout(false);
            this.tlpDifferencesOptions.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDifferencesOptions.Properties)).EndInit();
            this.tlpDefaultTool.ResumeLayout(false);
            this.tlpDefaultTool.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbDefaultTool.Properties)).EndInit();
            this.npComparison.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl7)).EndInit();
            this.layoutControl7.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbDatabaseScriptOptionsTab.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbServersIgnoreTab.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem51)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem52)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem37)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem38)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem53)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem54)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem55)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem39)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem40)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem56)).EndInit();
            this.pnlConnectionIgnore.ResumeLayout(false);
            this.pnlConnectionIgnore.PerformLayout();
            this.npConnections.ResumeLayout(false);
            this.pnlImportConnectionsTitle.ResumeLayout(false);
            this.pnlImportConnectionsTitle.PerformLayout();
            this.pnlImportConnections.ResumeLayout(false);
            this.pnlCredentials.ResumeLayout(false);
            this.pnlCredentials.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gridDatabases)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gridViewDatabases)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.imagedComboBox)).EndInit();
            this.pnlLinkDatabases.ResumeLayout(false);
            this.pnlLinkDatabases.PerformLayout();
            this.tlpWithoutCreds.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbWithoutCreds.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtUsername.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtPassword.Properties)).EndInit();
            this.tableLayoutPanel3.ResumeLayout(false);
            this.tableLayoutPanel3.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.txtExternalOptions.Properties)).EndInit();
            this.npAdmin.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl8)).EndInit();
            this.layoutControl8.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbDatabaseAdminTab.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbServersAdminTab.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem57)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem58)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem41)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem42)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem59)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem60)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem61)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem62)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem43)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem44)).EndInit();
            this.tlpCommitOtherChanges.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbCommitOtherChanges.Properties)).EndInit();
            this.pnlMisc.ResumeLayout(false);
            this.pnlMisc.PerformLayout();
            this.tlpLogEnabled.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cbLogEnabled.Properties)).EndInit();
            this.tlpRestrictive.ResumeLayout(false);
            this.tlpRestrictive.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbRestrictive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbRestrictiveIcon.Properties)).EndInit();
            this.tlpPermissive.ResumeLayout(false);
            this.tlpPermissive.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbPermissive.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbPermissiveIcon.Properties)).EndInit();
            this.tlpOptional.ResumeLayout(false);
            this.tlpOptional.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cbOptional.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pbOptionalIcon.Properties)).EndInit();
            this.pnlPolicies.ResumeLayout(false);
            this.pnlPolicies.PerformLayout();
            this.pnlConnection.ResumeLayout(false);
            this.pnlConnection.PerformLayout();
            this.npShortcuts.ResumeLayout(false);
            this.pnlShortcuts.ResumeLayout(false);
            this.pnlShortcuts.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem3)).EndInit();
            this.tblLayPnlBtns.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
