using SelsaRen.Common.UI;
using SelsaRen.Common.SC;
using SelsaRen.SourceControl.SC;
using DevExpress.XtraEditors;
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using DevExpress.XtraEditors.Controls;
using System.Collections.Generic;

namespace SelsaRen.SourceControlTool.Options
{
	public partial class OptionsDialogForm : XtraForm, IUpdaterOptions
	{
		/// <summary>
		/// Handle the initialization of the form components
		/// </summary>
		private void InitializeComponentPart2()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsDialogForm));
			this.layoutControlItem30.TextVisible = false;
			this.emptySpaceItem21.AllowHotTrack = false;
			this.emptySpaceItem21.Location = new System.Drawing.Point(57, 24);
			this.emptySpaceItem21.Name = "emptySpaceItem21";
			this.emptySpaceItem21.Size = new System.Drawing.Size(17, 24);
			this.emptySpaceItem21.TextSize = new System.Drawing.Size(0, 0);
			this.emptySpaceItem22.AllowHotTrack = false;
			this.emptySpaceItem22.Location = new System.Drawing.Point(309, 24);
			this.emptySpaceItem22.Name = "emptySpaceItem22";
			this.emptySpaceItem22.Size = new System.Drawing.Size(196, 24);
			this.emptySpaceItem22.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem31.Control = this.cbPolicyChecking;
			this.layoutControlItem31.Location = new System.Drawing.Point(219, 48);
			this.layoutControlItem31.Name = "layoutControlItem31";
			this.layoutControlItem31.Size = new System.Drawing.Size(90, 24);
			this.layoutControlItem31.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem31.TextVisible = false;
			this.layoutControlItem32.Control = this.pbTooltipPolicyChecking;
			this.layoutControlItem32.Location = new System.Drawing.Point(309, 48);
			this.layoutControlItem32.Name = "layoutControlItem32";
			this.layoutControlItem32.Size = new System.Drawing.Size(104, 24);
			this.layoutControlItem32.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem32.TextVisible = false;
			this.emptySpaceItem23.AllowHotTrack = false;
			this.emptySpaceItem23.Location = new System.Drawing.Point(413, 48);
			this.emptySpaceItem23.Name = "emptySpaceItem23";
			this.emptySpaceItem23.Size = new System.Drawing.Size(92, 24);
			this.emptySpaceItem23.TextSize = new System.Drawing.Size(0, 0);
			//
			// pnlPolicy
			//
			this.pnlPolicy.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnlPolicy.Controls.Add(this.lbPolicy);
			this.pnlPolicy.Location = new System.Drawing.Point(3, 255);
			this.pnlPolicy.MinimumSize = new System.Drawing.Size(450, 27);
			this.pnlPolicy.Name = "pnlPolicy";
			this.pnlPolicy.Size = new System.Drawing.Size(467, 27);
			this.pnlPolicy.TabIndex = 1;
			//
			// lbPolicy
			//
			this.lbPolicy.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
			this.lbPolicy.Appearance.Options.UseFont = true;
			this.lbPolicy.Location = new System.Drawing.Point(2, 2);
			this.lbPolicy.Name = "lbPolicy";
			this.lbPolicy.Size = new System.Drawing.Size(103, 18);
			this.lbPolicy.TabIndex = 0;
			this.lbPolicy.Text = "Check-in policies";
			//
			// layoutControl1
			//
			this.layoutControl1.AllowCustomization = false;
			this.layoutControl1.Controls.Add(this.layoutControl3);
			this.layoutControl1.Controls.Add(this.pbLabelsNumber);
			this.layoutControl1.Controls.Add(this.layoutControl2);
			this.layoutControl1.Controls.Add(this.numLabelsNumber);
			this.layoutControl1.Controls.Add(this.pbHistoryChangesetsNumber);
			this.layoutControl1.Controls.Add(this.lblLabelsNumber);
			this.layoutControl1.Controls.Add(this.numHistoryChangesetsNumber);
			this.layoutControl1.Controls.Add(this.pbObjectCheckUpInterval);
			this.layoutControl1.Controls.Add(this.numObjectCheckUpInterval);
			this.layoutControl1.Controls.Add(this.lblHistoryChangesetsNumber);
			this.layoutControl1.Controls.Add(this.lblObjectCheckUpInterval);
			this.layoutControl1.Location = new System.Drawing.Point(30, 31);
			this.layoutControl1.Margin = new Padding(0);
			this.layoutControl1.Name = "layoutControl1";
			this.layoutControl1.Root = this.layoutControlGroup1;
			this.layoutControl1.Size = new System.Drawing.Size(505, 224);
			this.layoutControl1.TabIndex = 31;
			this.layoutControl1.Text = "layoutControl1";
			//
			// layoutControl3
			//
			this.layoutControl3.AllowCustomization = false;
			this.layoutControl3.Controls.Add(this.pbRepoWorkingCopy);
			this.layoutControl3.Controls.Add(this.btnBrowse);
			this.layoutControl3.Controls.Add(this.lblRepoWorkingCopy);
			this.layoutControl3.Controls.Add(this.txtRepoWorkingCopy);
			this.layoutControl3.Location = new System.Drawing.Point(2, 186);
			this.layoutControl3.Name = "layoutControl3";
			this.layoutControl3.Root = this.layoutControlGroup3;
			this.layoutControl3.Size = new System.Drawing.Size(501, 24);
			this.layoutControl3.TabIndex = 33;
			this.layoutControl3.Text = "layoutControl3";
			//
			// pbRepoWorkingCopy
			//
			this.pbRepoWorkingCopy.BackColor = System.Drawing.Color.Transparent;
			this.pbRepoWorkingCopy.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
			this.pbRepoWorkingCopy.Cursor = System.Windows.Forms.Cursors.Default;
			this.pbRepoWorkingCopy.Description = "";
			this.pbRepoWorkingCopy.HeaderText = "";
			this.pbRepoWorkingCopy.Location = new System.Drawing.Point(389, 2);
			this.pbRepoWorkingCopy.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
			this.pbRepoWorkingCopy.Name = "pbRepoWorkingCopy";
			this.pbRepoWorkingCopy.Size = new System.Drawing.Size(100, 20);
			this.pbRepoWorkingCopy.TabIndex = 253;
			//
			// btnBrowse
			//
			this.btnBrowse.Location = new System.Drawing.Point(369, 2);
			this.btnBrowse.Margin = new System.Windows.Forms.Padding(5, 3, 0, 3);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(16, 20);
			this.btnBrowse.StyleController = this.layoutControl3;
			this.btnBrowse.TabIndex = 12;
			this.btnBrowse.Click += this.BtnBrowseClick;
			//
			// lblRepoWorkingCopy
			//
			this.lblRepoWorkingCopy.Location = new System.Drawing.Point(2, 2);
			this.lblRepoWorkingCopy.Name = "lblRepoWorkingCopy";
			this.lblRepoWorkingCopy.Padding = new System.Windows.Forms.Padding(0, 2, 3, 3);
			this.lblRepoWorkingCopy.Size = new System.Drawing.Size(137, 18);
			this.lblRepoWorkingCopy.StyleController = this.layoutControl3;
			this.lblRepoWorkingCopy.TabIndex = 0;
			this.lblRepoWorkingCopy.Text = "Working copy of repository:";
			//
			// txtRepoWorkingCopy
			//
			this.txtRepoWorkingCopy.Location = new System.Drawing.Point(153, 2);
			this.txtRepoWorkingCopy.Name = "txtRepoWorkingCopy";
			this.txtRepoWorkingCopy.Properties.ReadOnly = true;
			this.txtRepoWorkingCopy.Size = new System.Drawing.Size(212, 20);
			this.txtRepoWorkingCopy.StyleController = this.layoutControl3;
			this.txtRepoWorkingCopy.TabIndex = 20;
			//
			// layoutControlGroup3
			//
			this.layoutControlGroup3.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup3.GroupBordersVisible = false;
			this.layoutControlGroup3.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem22,
            this.layoutControlItem23,
            this.layoutControlItem21,
			this.layoutControlItem24,
            this.emptySpaceItem12,
            this.emptySpaceItem17});
			this.layoutControlGroup3.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup3.Name = "layoutControlGroup3";
			this.layoutControlGroup3.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup3.Size = new System.Drawing.Size(501, 24);
			this.layoutControlGroup3.TextVisible = false;
			//
			// layoutControlItem22
			//
			this.layoutControlItem22.Control = this.txtRepoWorkingCopy;
			this.layoutControlItem22.Location = new System.Drawing.Point(151, 0);
			this.layoutControlItem22.Name = "layoutControlItem22";
			this.layoutControlItem22.Size = new System.Drawing.Size(216, 24);
			this.layoutControlItem22.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem22.TextVisible = false;
			//
			// layoutControlItem23
			//
			this.layoutControlItem23.Control = this.btnBrowse;
			this.layoutControlItem23.Location = new System.Drawing.Point(367, 0);
			this.layoutControlItem23.Name = "layoutControlItem23";
			this.layoutControlItem23.Size = new System.Drawing.Size(20, 24);
			this.layoutControlItem23.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem23.TextVisible = false;
			//
			// layoutControlItem21
			//
			this.layoutControlItem21.Control = this.lblRepoWorkingCopy;
			this.layoutControlItem21.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem21.Name = "layoutControlItem21";
			this.layoutControlItem21.Size = new System.Drawing.Size(141, 24);
			this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem21.TextVisible = false;
			//
			// layoutControlItem24
			//
			this.layoutControlItem24.Control = this.pbRepoWorkingCopy;
			this.layoutControlItem24.Location = new System.Drawing.Point(387, 0);
			this.layoutControlItem24.Name = "layoutControlItem24";
			this.layoutControlItem24.Size = new System.Drawing.Size(104, 24);
			this.layoutControlItem24.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem24.TextVisible = false;
			//
			// emptySpaceItem12
			//
			this.emptySpaceItem12.AllowHotTrack = false;
			this.emptySpaceItem12.Location = new System.Drawing.Point(141, 0);
			this.emptySpaceItem12.Name = "emptySpaceItem12";
			this.emptySpaceItem12.Size = new System.Drawing.Size(10, 24);
			this.emptySpaceItem12.TextSize = new System.Drawing.Size(0, 0);
			//
			// emptySpaceItem17
			//
			this.emptySpaceItem17.AllowHotTrack = false;
			this.emptySpaceItem17.Location = new System.Drawing.Point(491, 0);
			this.emptySpaceItem17.Name = "emptySpaceItem17";
			this.emptySpaceItem17.Size = new System.Drawing.Size(10, 24);
			this.emptySpaceItem17.TextSize = new System.Drawing.Size(0, 0);
			//
			// pbLabelsNumber
			//
			this.pbLabelsNumber.BackColor = System.Drawing.Color.Transparent;
			this.pbLabelsNumber.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
			this.pbLabelsNumber.Cursor = System.Windows.Forms.Cursors.Default;
			this.pbLabelsNumber.Description = "";
			this.pbLabelsNumber.HeaderText = "";
			this.pbLabelsNumber.Location = new System.Drawing.Point(393, 50);
			this.pbLabelsNumber.Name = "pbLabelsNumber";
			this.pbLabelsNumber.Size = new System.Drawing.Size(100, 20);
			this.pbLabelsNumber.TabIndex = 253;
			//
			// layoutControl2
			//
			this.layoutControl2.AllowCustomization = false;
			this.layoutControl2.Controls.Add(this.pbPoliciesWarning);
			this.layoutControl2.Controls.Add(this.lblPoliciesWarning);
			this.layoutControl2.Controls.Add(this.cbPoliciesWarning);
			this.layoutControl2.Controls.Add(this.pbWarnAboutPendChanges);
			this.layoutControl2.Controls.Add(this.lblWarnAboutPendChanges);
			this.layoutControl2.Controls.Add(this.cbWarnAboutPendChanges);
			this.layoutControl2.Location = new System.Drawing.Point(2, 102);
			this.layoutControl2.Name = "layoutControl2";
			this.layoutControl2.Root = this.layoutControlGroup2;
			this.layoutControl2.Size = new System.Drawing.Size(501, 48);
			this.layoutControl2.TabIndex = 32;
			this.layoutControl2.Text = "layoutControl2";
			//
			// pbPoliciesWarning
			//
			this.pbPoliciesWarning.BackColor = System.Drawing.Color.Transparent;
			this.pbPoliciesWarning.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
			this.pbPoliciesWarning.Cursor = System.Windows.Forms.Cursors.Default;
			this.pbPoliciesWarning.Description = "";
			this.pbPoliciesWarning.HeaderText = "";
			this.pbPoliciesWarning.Location = new System.Drawing.Point(389, 26);
			this.pbPoliciesWarning.Name = "pbPoliciesWarning";
			this.pbPoliciesWarning.Size = new System.Drawing.Size(100, 20);
			this.pbPoliciesWarning.TabIndex = 253;
			//
			// lblPoliciesWarning
			//
			this.lblPoliciesWarning.Location = new System.Drawing.Point(2, 26);
			this.lblPoliciesWarning.Name = "lblPoliciesWarning";
			this.lblPoliciesWarning.Padding = new System.Windows.Forms.Padding(0, 2, 3, 3);
			this.lblPoliciesWarning.Size = new System.Drawing.Size(303, 18);
			this.lblPoliciesWarning.StyleController = this.layoutControl2;
			this.lblPoliciesWarning.TabIndex = 0;
			this.lblPoliciesWarning.Text = "Show warning for changing policies in the \"Administration\" tab?";
			//
			// cbPoliciesWarning
			//
			this.cbPoliciesWarning.Location = new System.Drawing.Point(335, 26);
			this.cbPoliciesWarning.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
			this.cbPoliciesWarning.Name = "cbPoliciesWarning";
			this.cbPoliciesWarning.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbPoliciesWarning.Properties.DropDownRows = 2;
			this.cbPoliciesWarning.Properties.Items.AddRange(new object[] {
            "Yes",
            "No"});
			this.cbPoliciesWarning.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbPoliciesWarning.Size = new System.Drawing.Size(50, 20);
			this.cbPoliciesWarning.StyleController = this.layoutControl2;
			this.cbPoliciesWarning.TabIndex = 10;
			//
			// pbWarnAboutPendChanges
			//
			this.pbWarnAboutPendChanges.BackColor = System.Drawing.Color.Transparent;
			this.pbWarnAboutPendChanges.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
			this.pbWarnAboutPendChanges.Cursor = System.Windows.Forms.Cursors.Default;
			this.pbWarnAboutPendChanges.Description = "";
			this.pbWarnAboutPendChanges.HeaderText = "";
			this.pbWarnAboutPendChanges.Location = new System.Drawing.Point(389, 2);
			this.pbWarnAboutPendChanges.Name = "pbWarnAboutPendChanges";
			this.pbWarnAboutPendChanges.Size = new System.Drawing.Size(100, 20);
			this.pbWarnAboutPendChanges.TabIndex = 253;
			//
			// lblWarnAboutPendChanges
			//
			this.lblWarnAboutPendChanges.Location = new System.Drawing.Point(2, 2);
			this.lblWarnAboutPendChanges.Name = "lblWarnAboutPendChanges";
			this.lblWarnAboutPendChanges.Padding = new System.Windows.Forms.Padding(0, 2, 3, 3);
			this.lblWarnAboutPendChanges.Size = new System.Drawing.Size(185, 18);
			this.lblWarnAboutPendChanges.StyleController = this.layoutControl2;
			this.lblWarnAboutPendChanges.TabIndex = 0;
			this.lblWarnAboutPendChanges.Text = "Warn about pending changes on exit?";
			//
			// cbWarnAboutPendChanges
			//
			this.cbWarnAboutPendChanges.Location = new System.Drawing.Point(335, 2);
			this.cbWarnAboutPendChanges.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
			this.cbWarnAboutPendChanges.Name = "cbWarnAboutPendChanges";
			this.cbWarnAboutPendChanges.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
			this.cbWarnAboutPendChanges.Properties.DropDownRows = 2;
			this.cbWarnAboutPendChanges.Properties.Items.AddRange(new object[] {
            "Yes",
            "No"});
			this.cbWarnAboutPendChanges.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
			this.cbWarnAboutPendChanges.Size = new System.Drawing.Size(50, 20);
			this.cbWarnAboutPendChanges.StyleController = this.layoutControl2;
			this.cbWarnAboutPendChanges.TabIndex = 10;
			//
			// layoutControlGroup2
			//
			this.layoutControlGroup2.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup2.GroupBordersVisible = false;
			this.layoutControlGroup2.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem15,
            this.layoutControlItem16,
            this.layoutControlItem17,
            this.emptySpaceItem9,
            this.layoutControlItem18,
            this.layoutControlItem19,
            this.layoutControlItem20,
            this.emptySpaceItem10,
			this.emptySpaceItem8,
			this.emptySpaceItem11});
			this.layoutControlGroup2.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup2.Name = "layoutControlGroup2";
			this.layoutControlGroup2.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup2.Size = new System.Drawing.Size(501, 48);
			this.layoutControlGroup2.TextVisible = false;
			//
			// layoutControlItem15
			//
			this.layoutControlItem15.Control = this.lblWarnAboutPendChanges;
			this.layoutControlItem15.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem15.Name = "layoutControlItem15";
			this.layoutControlItem15.Size = new System.Drawing.Size(189, 24);
			this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem15.TextVisible = false;
			//
			// layoutControlItem16
			//
			this.layoutControlItem16.Control = this.cbWarnAboutPendChanges;
			this.layoutControlItem16.Location = new System.Drawing.Point(333, 0);
			this.layoutControlItem16.Name = "layoutControlItem16";
			this.layoutControlItem16.Size = new System.Drawing.Size(54, 24);
			this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem16.TextVisible = false;
			//
			// layoutControlItem17
			//
			this.layoutControlItem17.Control = this.pbWarnAboutPendChanges;
			this.layoutControlItem17.Location = new System.Drawing.Point(387, 0);
			this.layoutControlItem17.Name = "layoutControlItem17";
			this.layoutControlItem17.Size = new System.Drawing.Size(104, 24);
			this.layoutControlItem17.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem17.TextVisible = false;
			//
			// emptySpaceItem9
			//
			this.emptySpaceItem9.AllowHotTrack = false;
			this.emptySpaceItem9.Location = new System.Drawing.Point(189, 0);
			this.emptySpaceItem9.Name = "emptySpaceItem9";
			this.emptySpaceItem9.Size = new System.Drawing.Size(144, 24);
			this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
			//
			// layoutControlItem18
			//
			this.layoutControlItem18.Control = this.lblPoliciesWarning;
			this.layoutControlItem18.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem18.Name = "layoutControlItem18";
			this.layoutControlItem18.Size = new System.Drawing.Size(307, 24);
			this.layoutControlItem18.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem18.TextVisible = false;
			//
			// layoutControlItem19
			//
			this.layoutControlItem19.Control = this.cbPoliciesWarning;
			this.layoutControlItem19.Location = new System.Drawing.Point(333, 24);
			this.layoutControlItem19.Name = "layoutControlItem19";
			this.layoutControlItem19.Size = new System.Drawing.Size(54, 24);
			this.layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem19.TextVisible = false;
			//
			// layoutControlItem20
			//
			this.layoutControlItem20.Control = this.pbPoliciesWarning;
			this.layoutControlItem20.Location = new System.Drawing.Point(387, 24);
			this.layoutControlItem20.Name = "layoutControlItem20";
			this.layoutControlItem20.Size = new System.Drawing.Size(104, 24);
			this.layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem20.TextVisible = false;
			//
			// emptySpaceItem10
			//
			this.emptySpaceItem10.AllowHotTrack = false;
			this.emptySpaceItem10.Location = new System.Drawing.Point(307, 24);
			this.emptySpaceItem10.Name = "emptySpaceItem10";
			this.emptySpaceItem10.Size = new System.Drawing.Size(26, 24);
			this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
			//
			// emptySpaceItem8
			//
			this.emptySpaceItem8.AllowHotTrack = false;
			this.emptySpaceItem8.Location = new System.Drawing.Point(491, 24);
			this.emptySpaceItem8.Name = "emptySpaceItem8";
			this.emptySpaceItem8.Size = new System.Drawing.Size(10, 24);
			this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
			//
			// emptySpaceItem11
			//
			this.emptySpaceItem11.AllowHotTrack = false;
			this.emptySpaceItem11.Location = new System.Drawing.Point(491, 0);
			this.emptySpaceItem11.Name = "emptySpaceItem11";
			this.emptySpaceItem11.Size = new System.Drawing.Size(10, 24);
			this.emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
			//
			// numLabelsNumber
			//
			this.numLabelsNumber.EditValue = new decimal(new int[] {20, 0, 0, 0});
			this.numLabelsNumber.Location = new System.Drawing.Point(339, 50);
			this.numLabelsNumber.Margin = new Padding(0, 2, 0, 0);
			this.numLabelsNumber.Name = "numLabelsNumber";
			this.numLabelsNumber.Properties.Appearance.Options.UseTextOptions = true;
			this.numLabelsNumber.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.numLabelsNumber.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
			this.numLabelsNumber.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.numLabelsNumber.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.numLabelsNumber.Properties.IsFloatValue = false;
			this.numLabelsNumber.Properties.Mask.EditMask = "N00";
			this.numLabelsNumber.Properties.MaxValue = new decimal(new int[] {1000, 0, 0, 0});
			this.numLabelsNumber.Properties.MinValue = new decimal(new int[] {20,0, 0, 0});
			this.numLabelsNumber.Size = new System.Drawing.Size(50, 20);
			this.numLabelsNumber.StyleController = this.layoutControl1;
			this.numLabelsNumber.TabIndex = 11;
			//
			// pbHistoryChangesetsNumber
			//
			this.pbHistoryChangesetsNumber.BackColor = System.Drawing.Color.Transparent;
			this.pbHistoryChangesetsNumber.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
			this.pbHistoryChangesetsNumber.Cursor = System.Windows.Forms.Cursors.Default;
			this.pbHistoryChangesetsNumber.Description = "";
			this.pbHistoryChangesetsNumber.HeaderText = "";
			this.pbHistoryChangesetsNumber.Location = new System.Drawing.Point(393, 26);
			this.pbHistoryChangesetsNumber.Name = "pbHistoryChangesetsNumber";
			this.pbHistoryChangesetsNumber.Size = new System.Drawing.Size(100, 20);
			this.pbHistoryChangesetsNumber.TabIndex = 253;
			//
			// lblLabelsNumber
			//
			this.lblLabelsNumber.Location = new System.Drawing.Point(2, 50);
			this.lblLabelsNumber.Name = "lblLabelsNumber";
			this.lblLabelsNumber.Size = new System.Drawing.Size(268, 13);
			this.lblLabelsNumber.StyleController = this.layoutControl1;
			this.lblLabelsNumber.TabIndex = 0;
			this.lblLabelsNumber.Text = "Number of labels to be shown in the \"Show labels\" form:";
			//
			// numHistoryChangesetsNumber
			//
			this.numHistoryChangesetsNumber.EditValue = new decimal(new int[] {100, 0, 0,0});
			this.numHistoryChangesetsNumber.Location = new System.Drawing.Point(339, 26);
			this.numHistoryChangesetsNumber.Margin = new Padding(0, 2, 0, 0);
			this.numHistoryChangesetsNumber.Name = "numHistoryChangesetsNumber";
			this.numHistoryChangesetsNumber.Properties.Appearance.Options.UseTextOptions = true;
			this.numHistoryChangesetsNumber.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.numHistoryChangesetsNumber.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
			this.numHistoryChangesetsNumber.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.numHistoryChangesetsNumber.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.numHistoryChangesetsNumber.Properties.IsFloatValue = false;
			this.numHistoryChangesetsNumber.Properties.Mask.EditMask = "N00";
			this.numHistoryChangesetsNumber.Properties.MaxValue = new decimal(new int[] {  1000, 0, 0, 0});
			this.numHistoryChangesetsNumber.Properties.MinValue = new decimal(new int[] {20, 0,0, 0});
			this.numHistoryChangesetsNumber.Size = new System.Drawing.Size(50, 20);
			this.numHistoryChangesetsNumber.StyleController = this.layoutControl1;
			this.numHistoryChangesetsNumber.TabIndex = 11;
			//
			// pbObjectCheckUpInterval
			//
			this.pbObjectCheckUpInterval.BackColor = System.Drawing.Color.Transparent;
			this.pbObjectCheckUpInterval.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
			this.pbObjectCheckUpInterval.Cursor = System.Windows.Forms.Cursors.Default;
			this.pbObjectCheckUpInterval.Description = "";
			this.pbObjectCheckUpInterval.HeaderText = "";
			this.pbObjectCheckUpInterval.Location = new System.Drawing.Point(393, 2);
			this.pbObjectCheckUpInterval.Name = "pbObjectCheckUpInterval";
			this.pbObjectCheckUpInterval.Size = new System.Drawing.Size(100, 20);
			this.pbObjectCheckUpInterval.TabIndex = 253;
			//
			// numObjectCheckUpInterval
			//
			this.numObjectCheckUpInterval.EditValue = new decimal(new int[] {3, 0, 0, 0});
			this.numObjectCheckUpInterval.Location = new System.Drawing.Point(339, 2);
			this.numObjectCheckUpInterval.Margin = new Padding(0, 2, 0, 0);
			this.numObjectCheckUpInterval.Name = "numObjectCheckUpInterval";
			this.numObjectCheckUpInterval.Properties.Appearance.Options.UseTextOptions = true;
			this.numObjectCheckUpInterval.Properties.Appearance.TextOptions.HAlignment = DevExpress.Utils.HorzAlignment.Near;
			this.numObjectCheckUpInterval.Properties.Buttons.AddRange(new EditorButton[] {
            new EditorButton()});
			this.numObjectCheckUpInterval.Properties.DisplayFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.numObjectCheckUpInterval.Properties.EditFormat.FormatType = DevExpress.Utils.FormatType.Numeric;
			this.numObjectCheckUpInterval.Properties.IsFloatValue = false;
			this.numObjectCheckUpInterval.Properties.Mask.EditMask = "N00";
			this.numObjectCheckUpInterval.Properties.MaxValue = new decimal(new int[] { 3600, 0, 0, 0});
			this.numObjectCheckUpInterval.Size = new System.Drawing.Size(50, 20);
			this.numObjectCheckUpInterval.StyleController = this.layoutControl1;
			this.numObjectCheckUpInterval.TabIndex = 11;
			//
			// lblHistoryChangesetsNumber
			//
			this.lblHistoryChangesetsNumber.Location = new System.Drawing.Point(2, 26);
			this.lblHistoryChangesetsNumber.Name = "lblHistoryChangesetsNumber";
			this.lblHistoryChangesetsNumber.Size = new System.Drawing.Size(274, 13);
			this.lblHistoryChangesetsNumber.StyleController = this.layoutControl1;
			this.lblHistoryChangesetsNumber.TabIndex = 0;
			this.lblHistoryChangesetsNumber.Text = "Number of changesets to be shown in the \"History\" form:";
			//
			// lblObjectCheckUpInterval
			//
			this.lblObjectCheckUpInterval.Location = new System.Drawing.Point(2, 2);
			this.lblObjectCheckUpInterval.Name = "lblObjectCheckUpInterval";
			this.lblObjectCheckUpInterval.Size = new System.Drawing.Size(165, 13);
			this.lblObjectCheckUpInterval.StyleController = this.layoutControl1;
			this.lblObjectCheckUpInterval.TabIndex = 0;
			this.lblObjectCheckUpInterval.Text = "Object status check interval (sec):";
			//
			// layoutControlGroup1
			//
			this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
			this.layoutControlGroup1.GroupBordersVisible = false;
			this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem6,
            this.layoutControlItem7,
            this.layoutControlItem8,
            this.emptySpaceItem4,
            this.layoutControlItem9,
            this.layoutControlItem10,
            this.layoutControlItem11,
            this.emptySpaceItem5,
            this.emptySpaceItem6,
            this.layoutControlItem12,
            this.layoutControlItem13,
            this.layoutControlItem14,
            this.emptySpaceItem3,
            this.emptySpaceItem7,
            this.emptySpaceItem13,
            this.emptySpaceItem14,
            this.layoutControlItem26,
			this.emptySpaceItem15,
			this.layoutControlItem27,
			this.emptySpaceItem16});
			this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
			this.layoutControlGroup1.Name = "layoutControlGroup1";
			this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
			this.layoutControlGroup1.Size = new System.Drawing.Size(505, 224);
			this.layoutControlGroup1.TextVisible = false;
			//
			// layoutControlItem6
			//
			this.layoutControlItem6.Control = this.lblObjectCheckUpInterval;
			this.layoutControlItem6.Location = new System.Drawing.Point(0, 0);
			this.layoutControlItem6.Name = "layoutControlItem6";
			this.layoutControlItem6.Size = new System.Drawing.Size(169, 24);
			this.layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem6.TextVisible = false;
			//
			// layoutControlItem7
			//
			this.layoutControlItem7.Control = this.numObjectCheckUpInterval;
			this.layoutControlItem7.Location = new System.Drawing.Point(337, 0);
			this.layoutControlItem7.Name = "layoutControlItem7";
			this.layoutControlItem7.Size = new System.Drawing.Size(54, 24);
			this.layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem7.TextVisible = false;
			//
			// layoutControlItem8
			//
			this.layoutControlItem8.Control = this.pbObjectCheckUpInterval;
			this.layoutControlItem8.Location = new System.Drawing.Point(391, 0);
			this.layoutControlItem8.Name = "layoutControlItem8";
			this.layoutControlItem8.Size = new System.Drawing.Size(104, 24);
			this.layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem8.TextVisible = false;
			//
			// emptySpaceItem4
			//
			this.emptySpaceItem4.AllowHotTrack = false;
			this.emptySpaceItem4.Location = new System.Drawing.Point(169, 0);
			this.emptySpaceItem4.Name = "emptySpaceItem4";
			this.emptySpaceItem4.Size = new System.Drawing.Size(168, 24);
			this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
			//
			// layoutControlItem9
			//
			this.layoutControlItem9.Control = this.lblHistoryChangesetsNumber;
			this.layoutControlItem9.Location = new System.Drawing.Point(0, 24);
			this.layoutControlItem9.Name = "layoutControlItem9";
			this.layoutControlItem9.Size = new System.Drawing.Size(278, 24);
			this.layoutControlItem9.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem9.TextVisible = false;
			//
			// layoutControlItem10
			//
			this.layoutControlItem10.Control = this.numHistoryChangesetsNumber;
			this.layoutControlItem10.Location = new System.Drawing.Point(337, 24);
			this.layoutControlItem10.Name = "layoutControlItem10";
			this.layoutControlItem10.Size = new System.Drawing.Size(54, 24);
			this.layoutControlItem10.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem10.TextVisible = false;
			//
			// layoutControlItem11
			//
			this.layoutControlItem11.Control = this.pbHistoryChangesetsNumber;
			this.layoutControlItem11.Location = new System.Drawing.Point(391, 24);
			this.layoutControlItem11.Name = "layoutControlItem11";
			this.layoutControlItem11.Size = new System.Drawing.Size(104, 24);
			this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem11.TextVisible = false;
			//
			// emptySpaceItem5
			//
			this.emptySpaceItem5.AllowHotTrack = false;
			this.emptySpaceItem5.Location = new System.Drawing.Point(278, 24);
			this.emptySpaceItem5.Name = "emptySpaceItem5";
			this.emptySpaceItem5.Size = new System.Drawing.Size(59, 24);
			this.emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
			//
			// emptySpaceItem6
			//
			this.emptySpaceItem6.AllowHotTrack = false;
			this.emptySpaceItem6.Location = new System.Drawing.Point(495, 24);
			this.emptySpaceItem6.Name = "emptySpaceItem6";
			this.emptySpaceItem6.Size = new System.Drawing.Size(10, 24);
			this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
			//
			// layoutControlItem12
			//
			this.layoutControlItem12.Control = this.lblLabelsNumber;
			this.layoutControlItem12.Location = new System.Drawing.Point(0, 48);
			this.layoutControlItem12.Name = "layoutControlItem12";
			this.layoutControlItem12.Size = new System.Drawing.Size(272, 24);
			this.layoutControlItem12.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem12.TextVisible = false;
			//
			// layoutControlItem13
			//
			this.layoutControlItem13.Control = this.numLabelsNumber;
			this.layoutControlItem13.Location = new System.Drawing.Point(337, 48);
			this.layoutControlItem13.Name = "layoutControlItem13";
			this.layoutControlItem13.Size = new System.Drawing.Size(54, 24);
			this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem13.TextVisible = false;
			//
			// layoutControlItem14
			//
			this.layoutControlItem14.Control = this.pbLabelsNumber;
			this.layoutControlItem14.Location = new System.Drawing.Point(391, 48);
			this.layoutControlItem14.Name = "layoutControlItem14";
			this.layoutControlItem14.Size = new System.Drawing.Size(104, 24);
			this.layoutControlItem14.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem14.TextVisible = false;
			//
			// emptySpaceItem3
			//
			this.emptySpaceItem3.AllowHotTrack = false;
			this.emptySpaceItem3.Location = new System.Drawing.Point(495, 48);
			this.emptySpaceItem3.Name = "emptySpaceItem3";
			this.emptySpaceItem3.Size = new System.Drawing.Size(10, 24);
			this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
			//
			// emptySpaceItem7
			//
			this.emptySpaceItem7.AllowHotTrack = false;
			this.emptySpaceItem7.Location = new System.Drawing.Point(272, 48);
			this.emptySpaceItem7.Name = "emptySpaceItem7";
			this.emptySpaceItem7.Size = new System.Drawing.Size(65, 24);
			this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
			//
			// emptySpaceItem13
			//
			this.emptySpaceItem13.AllowHotTrack = false;
			this.emptySpaceItem13.Location = new System.Drawing.Point(0, 72);
			this.emptySpaceItem13.Name = "emptySpaceItem13";
			this.emptySpaceItem13.Size = new System.Drawing.Size(505, 28);
			this.emptySpaceItem13.TextSize = new System.Drawing.Size(0, 0);
			//
			// emptySpaceItem14
			//
			this.emptySpaceItem14.AllowHotTrack = false;
			this.emptySpaceItem14.Location = new System.Drawing.Point(0, 152);
			this.emptySpaceItem14.Name = "emptySpaceItem14";
			this.emptySpaceItem14.Size = new System.Drawing.Size(505, 32);
			this.emptySpaceItem14.TextSize = new System.Drawing.Size(0, 0);
			//
			// layoutControlItem26
			//
			this.layoutControlItem26.Control = this.layoutControl2;
			this.layoutControlItem26.Location = new System.Drawing.Point(0, 100);
			this.layoutControlItem26.Name = "layoutControlItem26";
			this.layoutControlItem26.Size = new System.Drawing.Size(505, 52);
			this.layoutControlItem26.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem26.TextVisible = false;
			//
			// emptySpaceItem15
			//
			this.emptySpaceItem15.AllowHotTrack = false;
			this.emptySpaceItem15.Location = new System.Drawing.Point(0, 212);
			this.emptySpaceItem15.Name = "emptySpaceItem15";
			this.emptySpaceItem15.Size = new System.Drawing.Size(505, 12);
			this.emptySpaceItem15.TextSize = new System.Drawing.Size(0, 0);
			//
			// layoutControlItem27
			//
			this.layoutControlItem27.Control = this.layoutControl3;
			this.layoutControlItem27.Location = new System.Drawing.Point(0, 184);
			this.layoutControlItem27.Name = "layoutControlItem27";
			this.layoutControlItem27.Size = new System.Drawing.Size(505, 28);
			this.layoutControlItem27.TextSize = new System.Drawing.Size(0, 0);
			this.layoutControlItem27.TextVisible = false;
			//
			// emptySpaceItem16
			//
			this.emptySpaceItem16.AllowHotTrack = false;
			this.emptySpaceItem16.Location = new System.Drawing.Point(495, 0);
			this.emptySpaceItem16.Name = "emptySpaceItem16";
			this.emptySpaceItem16.Size = new System.Drawing.Size(10, 24);
			this.emptySpaceItem16.TextSize = new System.Drawing.Size(0, 0);
			//
			// tlpSyncEngine
			//
			this.tlpSyncEngine.ColumnCount = 4;
			this.tlpSyncEngine.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 54.75207f));
			this.tlpSyncEngine.ColumnStyles.Add(new ColumnStyle());
			this.tlpSyncEngine.ColumnStyles.Add(new ColumnStyle());
			this.tlpSyncEngine.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 45.24793f));
			this.tlpSyncEngine.Controls.Add(this.cbUseAlternativeEngine, 0, 0);
			this.tlpSyncEngine.Controls.Add(this.pbUseAlternativeEngine, 2, 0);
			this.tlpSyncEngine.Location = new System.Drawing.Point(30, 482);
			this.tlpSyncEngine.Name = "tlpSyncEngine";
			this.tlpSyncEngine.RowCount = 1;
			this.tlpSyncEngine.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
			this.tlpSyncEngine.Size = new System.Drawing.Size(511, 27);
			this.tlpSyncEngine.TabIndex = 27;
			this.tlpSyncEngine.Visible = false;
			//
			// cbUseAlternativeEngine
			//
			this.cbUseAlternativeEngine.Location = new System.Drawing.Point(3, 3);
			this.cbUseAlternativeEngine.Name = "cbUseAlternativeEngine";
			this.cbUseAlternativeEngine.Properties.Caption = "Use alternative engine to synchronize changes";
			this.cbUseAlternativeEngine.Size = new System.Drawing.Size(260, 19);
			this.cbUseAlternativeEngine.TabIndex = 258;
			//
			// pbUseAlternativeEngine
			//
			this.pbUseAlternativeEngine.BackColor = System.Drawing.Color.Transparent;
			this.pbUseAlternativeEngine.ControlSize = SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axInfoTip.TipSize.Small;
			this.pbUseAlternativeEngine.Cursor = System.Windows.Forms.Cursors.Default;
			this.pbUseAlternativeEngine.Description = "";
			this.pbUseAlternativeEngine.HeaderText = "";
			this.pbUseAlternativeEngine.Location = new System.Drawing.Point(271, 3);
			this.pbUseAlternativeEngine.Name = "pbUseAlternativeEngine";
			this.pbUseAlternativeEngine.Size = new System.Drawing.Size(15, 15);
			this.pbUseAlternativeEngine.TabIndex = 253;
			//
			// pnlBehavior
			//
			this.pnlBehavior.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnlBehavior.Controls.Add(this.lblBehavior);
			this.pnlBehavior.Location = new System.Drawing.Point(3, 1);
			this.pnlBehavior.MinimumSize = new System.Drawing.Size(450, 27);
			this.pnlBehavior.Name = "pnlBehavior";
			this.pnlBehavior.Size = new System.Drawing.Size(467, 27);
			this.pnlBehavior.TabIndex = 0;
			//
			// lblBehavior
			//
			this.lblBehavior.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
			this.lblBehavior.Appearance.Options.UseFont = true;
			this.lblBehavior.Location = new System.Drawing.Point(2, 2);
			this.lblBehavior.Name = "lblBehavior";
			this.lblBehavior.Size = new System.Drawing.Size(56, 18);
			this.lblBehavior.TabIndex = 0;
			this.lblBehavior.Text = "Behavior";
			//
			// npGlobalFiltering
			//
			this.npGlobalFiltering.AutoScroll = true;
			this.npGlobalFiltering.Controls.Add(this.connectionGlobal);
			this.npGlobalFiltering.Controls.Add(this.pnlGlobalConnection);
			this.npGlobalFiltering.Controls.Add(this.globalObjectFilterOptions);
			this.npGlobalFiltering.Name = "npGlobalFiltering";
			this.npGlobalFiltering.Size = new System.Drawing.Size(582, 579);
			this.npGlobalFiltering.TabStop = true;
			//
			// connectionGlobal
			//
			this.connectionGlobal.AutoSize = true;
			this.connectionGlobal.AutoSizeMode = AutoSizeMode.GrowAndShrink;
			this.connectionGlobal.Location = new System.Drawing.Point(33, 31);
			this.connectionGlobal.Margin = new Padding(0);
			this.connectionGlobal.Name = "connectionGlobal";
			this.connectionGlobal.Size = new System.Drawing.Size(469, 51);
			this.connectionGlobal.TabIndex = 24;
			//
			// pnlGlobalConnection
			//
			this.pnlGlobalConnection.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
			this.pnlGlobalConnection.Controls.Add(this.lblGlobalConnections);
			this.pnlGlobalConnection.Location = new System.Drawing.Point(3, 1);
			this.pnlGlobalConnection.MinimumSize = new System.Drawing.Size(450, 27);
			this.pnlGlobalConnection.Name = "pnlGlobalConnection";
			this.pnlGlobalConnection.Size = new System.Drawing.Size(491, 27);
			this.pnlGlobalConnection.TabIndex = 23;
			//
			// lblGlobalConnections
			//
			this.lblGlobalConnections.Appearance.Font = new System.Drawing.Font("Tahoma", 11.25F);
			this.lblGlobalConnections.Appearance.Options.UseFont = true;
			this.lblGlobalConnections.Location = new System.Drawing.Point(2, 2);
			this.lblGlobalConnections.Name = "lblGlobalConnections";
			this.lblGlobalConnections.Size = new System.Drawing.Size(71, 18);
			this.lblGlobalConnections.TabIndex = 0;
			this.lblGlobalConnections.Text = "Connection";
			//
			// globalObjectFilterOptions
			//
			this.globalObjectFilterOptions.CustomScriptFiles = null;
			this.globalObjectFilterOptions.LastIncludedObject = (System.Collections.Generic.KeyValuePair<string, string>)resources.GetObject("globalObjectFilterOptions.LastIncludedObject");
			this.globalObjectFilterOptions.Location = new System.Drawing.Point(26, 100);
			this.globalObjectFilterOptions.Margin = new System.Windows.Forms.Padding(0);
			this.globalObjectFilterOptions.Modified = false;
			this.globalObjectFilterOptions.Name = "globalObjectFilterOptions";
			this.globalObjectFilterOptions.Size = new System.Drawing.Size(556, 474);
			this.globalObjectFilterOptions.TabIndex = 0;
			//
			// npFiltering
			//
			this.npFiltering.AutoScroll = true;
			this.npFiltering.Caption = "npFiltering";
			this.npFiltering.Controls.Add(this.connectionLocal);
			this.npFiltering.Controls.Add(this.pnlObjectFilteringConnection);
			this.npFiltering.Controls.Add(this.objectFilterOptions);
			this.npFiltering.Name = "npFiltering";
		}
	}
}
