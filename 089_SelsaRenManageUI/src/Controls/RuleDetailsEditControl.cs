/*
 * Builds the control's designer layout: a root layout control docked to fill the control hosts a
 * tab control with five pages, Details, Condition, Violation, SQL Server and Criteria, each laid
 * out by its own layout control and group. InitializeComponent creates every editor and layout
 * item, suspends layout and begins init on each, sets positions and captions, then ends init and
 * resumes layout in the same order. It wires the Add, Edit and Remove buttons and the Enable check
 * box to the class's event handlers. The argument grid and its description memo start disabled, so
 * the Criteria page stays inert until the check box is ticked.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Manage.UI.Classes;
using SelsaRen.Manage.UI.Forms;
using DevExpress.XtraEditors;
using DevExpress.XtraGrid;
using DevExpress.XtraLayout;
using DevExpress.XtraTab;

namespace SelsaRen.Manage.UI.Controls
{
    public partial class RuleDetailsEditControl
    {
        #region Designer generated code

        /// <summary>
        /// Root layout control, docked to fill; its group Root has zero padding, so the tab control
        /// fills all 520 by 320 pixels less the item's own margins.
        /// </summary>
        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        /// <summary>
        /// Holds the five pages in display order, with the Details page selected when the control
        /// is first shown; exposed through the TabControl property.
        /// </summary>
        private DevExpress.XtraTab.XtraTabControl tabControl;
        private DevExpress.XtraTab.XtraTabPage xtpDetails;
        private DevExpress.XtraTab.XtraTabPage xtpCondition;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraTab.XtraTabPage xtpViolation;
        private DevExpress.XtraTab.XtraTabPage xtpSqlServer;
        private DevExpress.XtraLayout.LayoutControl lcDetails;
        private DevExpress.XtraEditors.LabelControl lblUpdatedValue;
        private DevExpress.XtraEditors.LabelControl lblCreatedValue;
        private DevExpress.XtraEditors.ImageComboBoxEdit icbEditLanguageValue;
        private DevExpress.XtraEditors.ImageComboBoxEdit icbEditCategoryValue;
        private DevExpress.XtraEditors.MemoEdit txtDescription;
        private DevExpress.XtraEditors.TextEdit txtName;
        private DevExpress.XtraEditors.LabelControl lcIdValue;
        private DevExpress.XtraLayout.LayoutControlGroup lcgDetails;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem lciName;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem12;
        private DevExpress.XtraLayout.LayoutControlItem lciObjectType;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.LayoutControlItem lciCategory;
        private DevExpress.XtraLayout.LayoutControlItem lciLanguage;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem17;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem18;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.LayoutControl lcCondition;
        /// <summary>
        /// Single editor on the Condition page; the constructor later turns on SQL highlighting,
        /// both scroll bars and editing, and turns off its context menu.
        /// </summary>
        private SelsaRen.Common.UI.Controls.TextEditor sqlEditor;
        private DevExpress.XtraLayout.LayoutControlGroup lcgCondition;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem11;
        private DevExpress.XtraLayout.LayoutControl lcViolation;
        private DevExpress.XtraLayout.LayoutControlGroup lcgViolation;
        /// <summary>
        /// Advice memo on the Violation page, exposed as TxtAdvice; its caption comes from the
        /// separate lbAdvice label rather than the layout item text.
        /// </summary>
        private DevExpress.XtraEditors.MemoEdit memoEdit1;
        private DevExpress.XtraEditors.LabelControl lbAdvice;
        private DevExpress.XtraEditors.ImageComboBoxEdit icbSeverity;
        private DevExpress.XtraEditors.LabelControl lcSeverity;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraLayout.LayoutControlItem lciSeverityLabel;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.LayoutControlItem lciSeverity;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem12;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem19;
        private DevExpress.XtraLayout.LayoutControlItem lciViolationEdit;
        private DevExpress.XtraLayout.LayoutControl lcSqlServer;
        /// <summary>
        /// Each SQL Server version check box sits in a layout item with 20 pixels of left spacing,
        /// which indents it under the Version label.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit ce2005;
        private DevExpress.XtraEditors.LabelControl lblVersion;
        private DevExpress.XtraLayout.LayoutControlGroup lcgSqlServer;
        private DevExpress.XtraLayout.LayoutControlItem lciVersionlbl;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;
        private DevExpress.XtraLayout.LayoutControlItem lciCe2005;
        private DevExpress.XtraEditors.CheckEdit ce2008;
        private DevExpress.XtraLayout.LayoutControlItem lcice2008;
        private DevExpress.XtraEditors.CheckEdit ce2012;
        private DevExpress.XtraLayout.LayoutControlItem lcice2012;
        private DevExpress.XtraEditors.CheckEdit ce2014;
        private DevExpress.XtraLayout.LayoutControlItem lcice2014;
        private DevExpress.XtraEditors.CheckEdit ce2016;
        private DevExpress.XtraLayout.LayoutControlItem lcice2016;
        private DevExpress.XtraEditors.CheckEdit ce2017;
        private DevExpress.XtraLayout.LayoutControlItem lcice2017;
        private DevExpress.XtraEditors.ImageComboBoxEdit tlEditObjectTypeValue;
        /// <summary>
        /// Declared after the 2017 box but placed at y 67, between 2008 and 2012, so tab and visual
        /// order differ from declaration order.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit ce2008R2;
        private DevExpress.XtraEditors.CheckEdit ce2019;
        private DevExpress.XtraLayout.LayoutControlItem lcice2019;
        private DevExpress.XtraLayout.LayoutControlItem lcice2008R2;
        /// <summary>
        /// Page text is Criteria even though its fields and handlers use the word Arguments.
        /// </summary>
        private DevExpress.XtraTab.XtraTabPage xtpArguments;
        private DevExpress.XtraLayout.LayoutControl layoutControl1;
        private DevExpress.XtraEditors.SimpleButton btnRemove;
        private DevExpress.XtraEditors.SimpleButton btnEdit;
        private DevExpress.XtraEditors.SimpleButton btnAdd;
        /// <summary>
        /// Starts disabled; the handlers replace its DataSource with a new list of strings, and
        /// setting the check box clears it back to null.
        /// </summary>
        private DevExpress.XtraGrid.GridControl gcArguments;
        /// <summary>
        /// Read-only and non-editable with no column headers, so rows change only through the Add,
        /// Edit and Remove dialogs.
        /// </summary>
        private DevExpress.XtraGrid.Views.Grid.GridView gvArguments;
        /// <summary>
        /// Its CheckedChanged handler enables or disables the grid, the description memo and both
        /// caption items together, and clears the text and rows each time.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit chkEnableArguments;
        private DevExpress.XtraEditors.MemoEdit txtArgumentDescription;
        private DevExpress.XtraLayout.LayoutControlGroup layoutControlGroup1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem13;
        private DevExpress.XtraLayout.LayoutControlItem layArgumentDescription;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem15;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem14;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem20;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem21;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem15;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem16;
        /// <summary>
        /// Empty space item used only to show the Parameters caption beside the grid; it starts
        /// disabled and is enabled with the grid.
        /// </summary>
        private DevExpress.XtraLayout.EmptySpaceItem esArguments;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem17;
        /// <summary>
        /// Same role as esArguments, carrying the Description caption beside the argument
        /// description memo.
        /// </summary>
        private DevExpress.XtraLayout.EmptySpaceItem esArgument;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem20;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;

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
            // The container is disposed only on an explicit Dispose call and only when it exists;
            // finalizer calls pass false and skip it.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always runs, so the base control still releases its handle and child controls even
            // when components is null.
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.lcRoot = new DevExpress.XtraLayout.LayoutControl();
            this.tabControl = new DevExpress.XtraTab.XtraTabControl();
            this.xtpDetails = new DevExpress.XtraTab.XtraTabPage();
            this.lcDetails = new DevExpress.XtraLayout.LayoutControl();
            this.lblUpdatedValue = new DevExpress.XtraEditors.LabelControl();
            this.lblCreatedValue = new DevExpress.XtraEditors.LabelControl();
            this.icbEditLanguageValue = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.icbEditCategoryValue = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.txtDescription = new DevExpress.XtraEditors.MemoEdit();
            this.txtName = new DevExpress.XtraEditors.TextEdit();
            this.lcIdValue = new DevExpress.XtraEditors.LabelControl();
            this.tlEditObjectTypeValue = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lcgDetails = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciName = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem12 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciObjectType = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciCategory = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciLanguage = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem17 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem18 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.xtpCondition = new DevExpress.XtraTab.XtraTabPage();
            this.lcCondition = new DevExpress.XtraLayout.LayoutControl();
            this.sqlEditor = new SelsaRen.Common.UI.Controls.TextEditor();
            this.lcgCondition = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem11 = new DevExpress.XtraLayout.LayoutControlItem();
            this.xtpViolation = new DevExpress.XtraTab.XtraTabPage();
            this.lcViolation = new DevExpress.XtraLayout.LayoutControl();
            this.memoEdit1 = new DevExpress.XtraEditors.MemoEdit();
            this.lbAdvice = new DevExpress.XtraEditors.LabelControl();
            this.icbSeverity = new DevExpress.XtraEditors.ImageComboBoxEdit();
            this.lcSeverity = new DevExpress.XtraEditors.LabelControl();
            this.lcgViolation = new DevExpress.XtraLayout.LayoutControlGroup();
            this.emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciSeverityLabel = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciSeverity = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem12 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem19 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciViolationEdit = new DevExpress.XtraLayout.LayoutControlItem();
            this.xtpSqlServer = new DevExpress.XtraTab.XtraTabPage();
            this.lcSqlServer = new DevExpress.XtraLayout.LayoutControl();
            this.ce2008R2 = new DevExpress.XtraEditors.CheckEdit();
            this.ce2019 = new DevExpress.XtraEditors.CheckEdit();
            this.ce2008 = new DevExpress.XtraEditors.CheckEdit();
            this.ce2005 = new DevExpress.XtraEditors.CheckEdit();
            this.lblVersion = new DevExpress.XtraEditors.LabelControl();
            this.ce2012 = new DevExpress.XtraEditors.CheckEdit();
            this.ce2014 = new DevExpress.XtraEditors.CheckEdit();
            this.ce2016 = new DevExpress.XtraEditors.CheckEdit();
            this.ce2017 = new DevExpress.XtraEditors.CheckEdit();
            this.lcgSqlServer = new DevExpress.XtraLayout.LayoutControlGroup();
            this.lciVersionlbl = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem11 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.lciCe2005 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcice2008 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcice2012 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcice2014 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcice2016 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcice2017 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcice2019 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lcice2008R2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem20 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.xtpArguments = new DevExpress.XtraTab.XtraTabPage();
            this.layoutControl1 = new DevExpress.XtraLayout.LayoutControl();
            this.btnRemove = new DevExpress.XtraEditors.SimpleButton();
            this.btnEdit = new DevExpress.XtraEditors.SimpleButton();
            this.btnAdd = new DevExpress.XtraEditors.SimpleButton();
            this.gcArguments = new DevExpress.XtraGrid.GridControl();
            this.gvArguments = new DevExpress.XtraGrid.Views.Grid.GridView();
            this.chkEnableArguments = new DevExpress.XtraEditors.CheckEdit();
            this.txtArgumentDescription = new DevExpress.XtraEditors.MemoEdit();
            this.layoutControlGroup1 = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem13 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layArgumentDescription = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem15 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem14 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem20 = new DevExpress.XtraLayout.LayoutControlItem();
            this.layoutControlItem21 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem15 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem16 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.esArguments = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem17 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.esArgument = new DevExpress.XtraLayout.EmptySpaceItem();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)this.lcRoot).BeginInit();
            this.lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.tabControl).BeginInit();
            this.tabControl.SuspendLayout();
            this.xtpDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.lcDetails).BeginInit();
            this.lcDetails.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.icbEditLanguageValue.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.icbEditCategoryValue.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.txtDescription.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.txtName.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.tlEditObjectTypeValue.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lcgDetails).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem3).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem4).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lciName).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem12).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lciObjectType).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem7).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lciCategory).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lciLanguage).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem17).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem18).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem3).BeginInit();
            this.xtpCondition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.lcCondition).BeginInit();
            this.lcCondition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.lcgCondition).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem11).BeginInit();
            this.xtpViolation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.lcViolation).BeginInit();
            this.lcViolation.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.memoEdit1.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.icbSeverity.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lcgViolation).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem9).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lciSeverityLabel).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem10).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lciSeverity).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem12).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem19).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lciViolationEdit).BeginInit();
            this.xtpSqlServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.lcSqlServer).BeginInit();
            this.lcSqlServer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.ce2008R2.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.ce2019.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.ce2008.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.ce2005.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.ce2012.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.ce2014.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.ce2016.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.ce2017.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lcgSqlServer).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lciVersionlbl).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem11).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lciCe2005).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lcice2008).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lcice2012).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lcice2014).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lcice2016).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lcice2017).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lcice2019).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.lcice2008R2).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem20).BeginInit();
            this.xtpArguments.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)this.gcArguments).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.gvArguments).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.chkEnableArguments.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.txtArgumentDescription.Properties).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem13).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layArgumentDescription).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem15).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem14).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem16).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem20).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem21).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem8).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem15).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem16).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.esArguments).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem17).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.esArgument).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.Root).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem1).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem6).BeginInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem1).BeginInit();
            this.SuspendLayout();
            // 
            // lcRoot
            // 
            this.lcRoot.Controls.Add(this.tabControl);
            this.lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcRoot.Location = new System.Drawing.Point(0, 0);
            this.lcRoot.Name = "lcRoot";
            this.lcRoot.Root = this.Root;
            this.lcRoot.Size = new System.Drawing.Size(520, 320);
            this.lcRoot.TabIndex = 0;
            this.lcRoot.Text = "layoutControl1";
            // 
            // tabControl
            // 
            this.tabControl.Location = new System.Drawing.Point(2, 2);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedTabPage = this.xtpDetails;
            this.tabControl.Size = new System.Drawing.Size(516, 316);
            this.tabControl.TabIndex = 4;
            this.tabControl.TabPages.AddRange(new DevExpress.XtraTab.XtraTabPage[] {
            this.xtpDetails,
            this.xtpCondition,
            this.xtpViolation,
            this.xtpSqlServer,
            this.xtpArguments});
            // 
            // xtpDetails
            // 
            this.xtpDetails.Controls.Add(this.lcDetails);
            this.xtpDetails.Name = "xtpDetails";
            this.xtpDetails.Size = new System.Drawing.Size(514, 291);
            this.xtpDetails.Text = "Details";
            // 
            // lcDetails
            // 
            this.lcDetails.Controls.Add(this.lblUpdatedValue);
            this.lcDetails.Controls.Add(this.lblCreatedValue);
            this.lcDetails.Controls.Add(this.icbEditLanguageValue);
            this.lcDetails.Controls.Add(this.icbEditCategoryValue);
            this.lcDetails.Controls.Add(this.txtDescription);
            this.lcDetails.Controls.Add(this.txtName);
            this.lcDetails.Controls.Add(this.lcIdValue);
            this.lcDetails.Controls.Add(this.tlEditObjectTypeValue);
            this.lcDetails.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcDetails.Location = new System.Drawing.Point(0, 0);
            this.lcDetails.Name = "lcDetails";
            this.lcDetails.Root = this.lcgDetails;
            this.lcDetails.Size = new System.Drawing.Size(514, 291);
            this.lcDetails.TabIndex = 0;
            this.lcDetails.Text = "layoutControl1";
            // 
            // lblUpdatedValue
            // 
            this.lblUpdatedValue.Location = new System.Drawing.Point(78, 243);
            this.lblUpdatedValue.Name = "lblUpdatedValue";
            this.lblUpdatedValue.Size = new System.Drawing.Size(204, 13);
            this.lblUpdatedValue.StyleController = this.lcDetails;
            this.lblUpdatedValue.TabIndex = 20;
            this.lblUpdatedValue.Text = "<Updated>";
            // 
            // lblCreatedValue
            // 
            this.lblCreatedValue.Location = new System.Drawing.Point(78, 226);
            this.lblCreatedValue.Name = "lblCreatedValue";
            this.lblCreatedValue.Padding = new System.Windows.Forms.Padding(0, 2, 0, 0);
            this.lblCreatedValue.Size = new System.Drawing.Size(204, 13);
            this.lblCreatedValue.StyleController = this.lcDetails;
            this.lblCreatedValue.TabIndex = 19;
            this.lblCreatedValue.Text = "<Created>";
            // 
            // icbEditLanguageValue
            // 
            this.icbEditLanguageValue.Location = new System.Drawing.Point(78, 202);
            this.icbEditLanguageValue.Name = "icbEditLanguageValue";
            this.icbEditLanguageValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.icbEditLanguageValue.Size = new System.Drawing.Size(204, 20);
            this.icbEditLanguageValue.StyleController = this.lcDetails;
            this.icbEditLanguageValue.TabIndex = 18;
            // 
            // icbEditCategoryValue
            // 
            this.icbEditCategoryValue.Location = new System.Drawing.Point(78, 178);
            this.icbEditCategoryValue.Name = "icbEditCategoryValue";
            this.icbEditCategoryValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.icbEditCategoryValue.Properties.DropDownRows = 9;
            this.icbEditCategoryValue.Size = new System.Drawing.Size(204, 20);
            this.icbEditCategoryValue.StyleController = this.lcDetails;
            this.icbEditCategoryValue.TabIndex = 16;
            // 
            // txtDescription
            // 
            this.txtDescription.Location = new System.Drawing.Point(78, 53);
            this.txtDescription.Name = "txtDescription";
            this.txtDescription.Properties.ScrollBars = System.Windows.Forms.ScrollBars.None;
            this.txtDescription.Size = new System.Drawing.Size(424, 97);
            this.txtDescription.StyleController = this.lcDetails;
            this.txtDescription.TabIndex = 14;
            // 
            // txtName
            // 
            this.txtName.Location = new System.Drawing.Point(78, 29);
            this.txtName.Name = "txtName";
            this.txtName.Size = new System.Drawing.Size(424, 20);
            this.txtName.StyleController = this.lcDetails;
            this.txtName.TabIndex = 13;
            // 
            // lcIdValue
            // 
            this.lcIdValue.Location = new System.Drawing.Point(78, 12);
            this.lcIdValue.Name = "lcIdValue";
            this.lcIdValue.Size = new System.Drawing.Size(27, 13);
            this.lcIdValue.StyleController = this.lcDetails;
            this.lcIdValue.TabIndex = 5;
            this.lcIdValue.Text = "<ID>";
            // 
            // tlEditObjectTypeValue
            // 
            this.tlEditObjectTypeValue.Location = new System.Drawing.Point(78, 154);
            this.tlEditObjectTypeValue.Name = "tlEditObjectTypeValue";
            this.tlEditObjectTypeValue.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.tlEditObjectTypeValue.Size = new System.Drawing.Size(204, 20);
            this.tlEditObjectTypeValue.StyleController = this.lcDetails;
            this.tlEditObjectTypeValue.TabIndex = 15;
            // 
            // lcgDetails
            // 
            this.lcgDetails.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgDetails.GroupBordersVisible = false;
            this.lcgDetails.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem3,
            this.emptySpaceItem4,
            this.lciName,
            this.layoutControlItem12,
            this.lciObjectType,
            this.emptySpaceItem7,
            this.lciCategory,
            this.lciLanguage,
            this.layoutControlItem17,
            this.layoutControlItem18,
            this.emptySpaceItem3});
            this.lcgDetails.Name = "lcgDetails";
            this.lcgDetails.OptionsItemText.TextToControlDistance = 5;
            this.lcgDetails.Size = new System.Drawing.Size(514, 291);
            this.lcgDetails.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            this.layoutControlItem3.Control = this.lcIdValue;
            this.layoutControlItem3.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem3.Name = "layoutControlItem3";
            this.layoutControlItem3.Size = new System.Drawing.Size(97, 17);
            this.layoutControlItem3.Text = "ID:";
            this.layoutControlItem3.TextSize = new System.Drawing.Size(61, 13);
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(97, 0);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(397, 17);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciName
            // 
            this.lciName.Control = this.txtName;
            this.lciName.Location = new System.Drawing.Point(0, 17);
            this.lciName.Name = "lciName";
            this.lciName.Size = new System.Drawing.Size(494, 24);
            this.lciName.Text = "Name:";
            this.lciName.TextSize = new System.Drawing.Size(61, 13);
            // 
            // layoutControlItem12
            // 
            this.layoutControlItem12.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layoutControlItem12.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.layoutControlItem12.Control = this.txtDescription;
            this.layoutControlItem12.Location = new System.Drawing.Point(0, 41);
            this.layoutControlItem12.Name = "layoutControlItem12";
            this.layoutControlItem12.Size = new System.Drawing.Size(494, 101);
            this.layoutControlItem12.Text = "Description:";
            this.layoutControlItem12.TextSize = new System.Drawing.Size(61, 13);
            // 
            // lciObjectType
            // 
            this.lciObjectType.Control = this.tlEditObjectTypeValue;
            this.lciObjectType.Location = new System.Drawing.Point(0, 142);
            this.lciObjectType.Name = "lciObjectType";
            this.lciObjectType.Size = new System.Drawing.Size(274, 24);
            this.lciObjectType.Text = "Object type:";
            this.lciObjectType.TextSize = new System.Drawing.Size(61, 13);
            // 
            // emptySpaceItem7
            // 
            this.emptySpaceItem7.AllowHotTrack = false;
            this.emptySpaceItem7.Location = new System.Drawing.Point(0, 248);
            this.emptySpaceItem7.Name = "emptySpaceItem7";
            this.emptySpaceItem7.Size = new System.Drawing.Size(494, 23);
            this.emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciCategory
            // 
            this.lciCategory.Control = this.icbEditCategoryValue;
            this.lciCategory.ImageOptions.ImageToTextDistance = 0;
            this.lciCategory.Location = new System.Drawing.Point(0, 166);
            this.lciCategory.Name = "lciCategory";
            this.lciCategory.Size = new System.Drawing.Size(274, 24);
            this.lciCategory.Text = "Category:";
            this.lciCategory.TextSize = new System.Drawing.Size(61, 13);
            // 
            // lciLanguage
            // 
            this.lciLanguage.Control = this.icbEditLanguageValue;
            this.lciLanguage.Location = new System.Drawing.Point(0, 190);
            this.lciLanguage.Name = "lciLanguage";
            this.lciLanguage.Size = new System.Drawing.Size(274, 24);
            this.lciLanguage.Text = "Language:";
            this.lciLanguage.TextSize = new System.Drawing.Size(61, 13);
            // 
            // layoutControlItem17
            // 
            this.layoutControlItem17.Control = this.lblCreatedValue;
            this.layoutControlItem17.Location = new System.Drawing.Point(0, 214);
            this.layoutControlItem17.MinSize = new System.Drawing.Size(59, 17);
            this.layoutControlItem17.Name = "layoutControlItem17";
            this.layoutControlItem17.Size = new System.Drawing.Size(274, 17);
            this.layoutControlItem17.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem17.Text = "Created:";
            this.layoutControlItem17.TextSize = new System.Drawing.Size(61, 13);
            // 
            // layoutControlItem18
            // 
            this.layoutControlItem18.Control = this.lblUpdatedValue;
            this.layoutControlItem18.Location = new System.Drawing.Point(0, 231);
            this.layoutControlItem18.MinSize = new System.Drawing.Size(61, 17);
            this.layoutControlItem18.Name = "layoutControlItem18";
            this.layoutControlItem18.Size = new System.Drawing.Size(274, 17);
            this.layoutControlItem18.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem18.Text = "Updated:";
            this.layoutControlItem18.TextSize = new System.Drawing.Size(61, 13);
            // 
            // emptySpaceItem3
            // 
            this.emptySpaceItem3.AllowHotTrack = false;
            this.emptySpaceItem3.Location = new System.Drawing.Point(274, 142);
            this.emptySpaceItem3.Name = "emptySpaceItem3";
            this.emptySpaceItem3.Size = new System.Drawing.Size(220, 106);
            this.emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // xtpCondition
            // 
            this.xtpCondition.Controls.Add(this.lcCondition);
            this.xtpCondition.Name = "xtpCondition";
            this.xtpCondition.Size = new System.Drawing.Size(514, 291);
            this.xtpCondition.Text = "Condition";
            // 
            // lcCondition
            // 
            this.lcCondition.Controls.Add(this.sqlEditor);
            this.lcCondition.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcCondition.Location = new System.Drawing.Point(0, 0);
            this.lcCondition.Name = "lcCondition";
            this.lcCondition.Root = this.lcgCondition;
            this.lcCondition.Size = new System.Drawing.Size(514, 291);
            this.lcCondition.TabIndex = 0;
            this.lcCondition.Text = "layoutControl1";
            // 
            // sqlEditor
            // 
            this.sqlEditor.Appearance.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.sqlEditor.Appearance.Options.UseBackColor = true;
            this.sqlEditor.CurrentLine = 0;
            this.sqlEditor.File = null;
            this.sqlEditor.Location = new System.Drawing.Point(12, 12);
            this.sqlEditor.Name = "sqlEditor";
            this.sqlEditor.Size = new System.Drawing.Size(490, 267);
            this.sqlEditor.TabIndex = 4;
            this.sqlEditor.Zoom = 0;
            // 
            // lcgCondition
            // 
            this.lcgCondition.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgCondition.GroupBordersVisible = false;
            this.lcgCondition.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem11});
            this.lcgCondition.Name = "lcgCondition";
            this.lcgCondition.Size = new System.Drawing.Size(514, 291);
            this.lcgCondition.TextVisible = false;
            // 
            // layoutControlItem11
            // 
            this.layoutControlItem11.Control = this.sqlEditor;
            this.layoutControlItem11.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem11.Name = "layoutControlItem11";
            this.layoutControlItem11.Size = new System.Drawing.Size(494, 271);
            this.layoutControlItem11.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem11.TextVisible = false;
            // 
            // xtpViolation
            // 
            this.xtpViolation.Controls.Add(this.lcViolation);
            this.xtpViolation.Name = "xtpViolation";
            this.xtpViolation.Size = new System.Drawing.Size(514, 291);
            this.xtpViolation.Text = "Violation";
            // 
            // lcViolation
            // 
            this.lcViolation.Controls.Add(this.memoEdit1);
            this.lcViolation.Controls.Add(this.lbAdvice);
            this.lcViolation.Controls.Add(this.icbSeverity);
            this.lcViolation.Controls.Add(this.lcSeverity);
            this.lcViolation.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcViolation.Location = new System.Drawing.Point(0, 0);
            this.lcViolation.Name = "lcViolation";
            this.lcViolation.Root = this.lcgViolation;
            this.lcViolation.Size = new System.Drawing.Size(514, 291);
            this.lcViolation.TabIndex = 0;
            this.lcViolation.Text = "layoutControl1";
            // 
            // memoEdit1
            // 
            this.memoEdit1.Location = new System.Drawing.Point(76, 36);
            this.memoEdit1.Name = "memoEdit1";
            this.memoEdit1.Size = new System.Drawing.Size(426, 243);
            this.memoEdit1.StyleController = this.lcViolation;
            this.memoEdit1.TabIndex = 8;
            // 
            // lbAdvice
            // 
            this.lbAdvice.Location = new System.Drawing.Point(12, 36);
            this.lbAdvice.Name = "lbAdvice";
            this.lbAdvice.Padding = new System.Windows.Forms.Padding(0, 5, 0, 0);
            this.lbAdvice.Size = new System.Drawing.Size(46, 22);
            this.lbAdvice.StyleController = this.lcViolation;
            this.lbAdvice.TabIndex = 7;
            this.lbAdvice.Text = "Advice:";
            // 
            // icbSeverity
            // 
            this.icbSeverity.Location = new System.Drawing.Point(76, 12);
            this.icbSeverity.Name = "icbSeverity";
            this.icbSeverity.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.icbSeverity.Size = new System.Drawing.Size(119, 20);
            this.icbSeverity.StyleController = this.lcViolation;
            this.icbSeverity.TabIndex = 5;
            // 
            // lcSeverity
            // 
            this.lcSeverity.Location = new System.Drawing.Point(12, 12);
            this.lcSeverity.Name = "lcSeverity";
            this.lcSeverity.Size = new System.Drawing.Size(46, 20);
            this.lcSeverity.StyleController = this.lcViolation;
            this.lcSeverity.TabIndex = 4;
            this.lcSeverity.Text = "Severity:";
            // 
            // lcgViolation
            // 
            this.lcgViolation.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgViolation.GroupBordersVisible = false;
            this.lcgViolation.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.emptySpaceItem9,
            this.lciSeverityLabel,
            this.emptySpaceItem10,
            this.lciSeverity,
            this.emptySpaceItem12,
            this.layoutControlItem19,
            this.lciViolationEdit});
            this.lcgViolation.Name = "lcgViolation";
            this.lcgViolation.Size = new System.Drawing.Size(514, 291);
            this.lcgViolation.TextVisible = false;
            // 
            // emptySpaceItem9
            // 
            this.emptySpaceItem9.AllowHotTrack = false;
            this.emptySpaceItem9.Location = new System.Drawing.Point(0, 50);
            this.emptySpaceItem9.Name = "emptySpaceItem9";
            this.emptySpaceItem9.Size = new System.Drawing.Size(50, 221);
            this.emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciSeverityLabel
            // 
            this.lciSeverityLabel.Control = this.lcSeverity;
            this.lciSeverityLabel.Location = new System.Drawing.Point(0, 0);
            this.lciSeverityLabel.MinSize = new System.Drawing.Size(48, 17);
            this.lciSeverityLabel.Name = "lciSeverityLabel";
            this.lciSeverityLabel.Size = new System.Drawing.Size(50, 24);
            this.lciSeverityLabel.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSeverityLabel.TextSize = new System.Drawing.Size(0, 0);
            this.lciSeverityLabel.TextVisible = false;
            // 
            // emptySpaceItem10
            // 
            this.emptySpaceItem10.AllowHotTrack = false;
            this.emptySpaceItem10.Location = new System.Drawing.Point(50, 0);
            this.emptySpaceItem10.Name = "emptySpaceItem10";
            this.emptySpaceItem10.Size = new System.Drawing.Size(14, 271);
            this.emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciSeverity
            // 
            this.lciSeverity.Control = this.icbSeverity;
            this.lciSeverity.Location = new System.Drawing.Point(64, 0);
            this.lciSeverity.Name = "lciSeverity";
            this.lciSeverity.Size = new System.Drawing.Size(123, 24);
            this.lciSeverity.TextSize = new System.Drawing.Size(0, 0);
            this.lciSeverity.TextVisible = false;
            // 
            // emptySpaceItem12
            // 
            this.emptySpaceItem12.AllowHotTrack = false;
            this.emptySpaceItem12.Location = new System.Drawing.Point(187, 0);
            this.emptySpaceItem12.Name = "emptySpaceItem12";
            this.emptySpaceItem12.Size = new System.Drawing.Size(307, 24);
            this.emptySpaceItem12.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem19
            // 
            this.layoutControlItem19.Control = this.lbAdvice;
            this.layoutControlItem19.Location = new System.Drawing.Point(0, 24);
            this.layoutControlItem19.MinSize = new System.Drawing.Size(40, 17);
            this.layoutControlItem19.Name = "layoutControlItem19";
            this.layoutControlItem19.Size = new System.Drawing.Size(50, 26);
            this.layoutControlItem19.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem19.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem19.TextVisible = false;
            // 
            // lciViolationEdit
            // 
            this.lciViolationEdit.Control = this.memoEdit1;
            this.lciViolationEdit.Location = new System.Drawing.Point(64, 24);
            this.lciViolationEdit.Name = "lciViolationEdit";
            this.lciViolationEdit.Size = new System.Drawing.Size(430, 247);
            this.lciViolationEdit.TextSize = new System.Drawing.Size(0, 0);
            this.lciViolationEdit.TextVisible = false;
            // 
            // xtpSqlServer
            // 
            this.xtpSqlServer.Controls.Add(this.lcSqlServer);
            this.xtpSqlServer.Name = "xtpSqlServer";
            this.xtpSqlServer.Size = new System.Drawing.Size(514, 291);
            this.xtpSqlServer.Text = "SQL Server";
            // 
            // lcSqlServer
            // 
            this.lcSqlServer.Controls.Add(this.ce2008R2);
            this.lcSqlServer.Controls.Add(this.ce2019);
            this.lcSqlServer.Controls.Add(this.ce2008);
            this.lcSqlServer.Controls.Add(this.ce2005);
            this.lcSqlServer.Controls.Add(this.lblVersion);
            this.lcSqlServer.Controls.Add(this.ce2012);
            this.lcSqlServer.Controls.Add(this.ce2014);
            this.lcSqlServer.Controls.Add(this.ce2016);
            this.lcSqlServer.Controls.Add(this.ce2017);
            this.lcSqlServer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lcSqlServer.Location = new System.Drawing.Point(0, 0);
            this.lcSqlServer.Name = "lcSqlServer";
            this.lcSqlServer.Root = this.lcgSqlServer;
            this.lcSqlServer.Size = new System.Drawing.Size(514, 291);
            this.lcSqlServer.TabIndex = 0;
            this.lcSqlServer.Text = "layoutControl1";
            // 
            // ce2008R2
            // 
            this.ce2008R2.Location = new System.Drawing.Point(32, 79);
            this.ce2008R2.Name = "ce2008R2";
            this.ce2008R2.Properties.Caption = "2008R2";
            this.ce2008R2.Size = new System.Drawing.Size(444, 20);
            this.ce2008R2.StyleController = this.lcSqlServer;
            this.ce2008R2.TabIndex = 8;
            // 
            // ce2019
            // 
            this.ce2019.Location = new System.Drawing.Point(32, 199);
            this.ce2019.Name = "ce2019";
            this.ce2019.Properties.Caption = "2019";
            this.ce2019.Size = new System.Drawing.Size(444, 20);
            this.ce2019.StyleController = this.lcSqlServer;
            this.ce2019.TabIndex = 7;
            // 
            // ce2008
            // 
            this.ce2008.Location = new System.Drawing.Point(32, 55);
            this.ce2008.Name = "ce2008";
            this.ce2008.Properties.Caption = "2008";
            this.ce2008.Size = new System.Drawing.Size(444, 20);
            this.ce2008.StyleController = this.lcSqlServer;
            this.ce2008.TabIndex = 6;
            // 
            // ce2005
            // 
            this.ce2005.Location = new System.Drawing.Point(32, 31);
            this.ce2005.Name = "ce2005";
            this.ce2005.Properties.Caption = "2005";
            this.ce2005.Size = new System.Drawing.Size(444, 20);
            this.ce2005.StyleController = this.lcSqlServer;
            this.ce2005.TabIndex = 6;
            // 
            // lblVersion
            // 
            this.lblVersion.Location = new System.Drawing.Point(12, 12);
            this.lblVersion.Name = "lblVersion";
            this.lblVersion.Size = new System.Drawing.Size(464, 15);
            this.lblVersion.StyleController = this.lcSqlServer;
            this.lblVersion.TabIndex = 4;
            this.lblVersion.Text = "Version:";
            // 
            // ce2012
            // 
            this.ce2012.Location = new System.Drawing.Point(32, 103);
            this.ce2012.Name = "ce2012";
            this.ce2012.Properties.Caption = "2012";
            this.ce2012.Size = new System.Drawing.Size(444, 20);
            this.ce2012.StyleController = this.lcSqlServer;
            this.ce2012.TabIndex = 6;
            // 
            // ce2014
            // 
            this.ce2014.Location = new System.Drawing.Point(32, 127);
            this.ce2014.Name = "ce2014";
            this.ce2014.Properties.Caption = "2014";
            this.ce2014.Size = new System.Drawing.Size(444, 20);
            this.ce2014.StyleController = this.lcSqlServer;
            this.ce2014.TabIndex = 6;
            // 
            // ce2016
            // 
            this.ce2016.Location = new System.Drawing.Point(32, 151);
            this.ce2016.Name = "ce2016";
            this.ce2016.Properties.Caption = "2016";
            this.ce2016.Size = new System.Drawing.Size(444, 20);
            this.ce2016.StyleController = this.lcSqlServer;
            this.ce2016.TabIndex = 6;
            // 
            // ce2017
            // 
            this.ce2017.Location = new System.Drawing.Point(32, 175);
            this.ce2017.Name = "ce2017";
            this.ce2017.Properties.Caption = "2017";
            this.ce2017.Size = new System.Drawing.Size(444, 20);
            this.ce2017.StyleController = this.lcSqlServer;
            this.ce2017.TabIndex = 6;
            // 
            // lcgSqlServer
            // 
            this.lcgSqlServer.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.lcgSqlServer.GroupBordersVisible = false;
            this.lcgSqlServer.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.lciVersionlbl,
            this.emptySpaceItem11,
            this.lciCe2005,
            this.lcice2008,
            this.lcice2012,
            this.lcice2014,
            this.lcice2016,
            this.lcice2017,
            this.lcice2019,
            this.lcice2008R2,
            this.emptySpaceItem20});
            this.lcgSqlServer.Name = "Root";
            this.lcgSqlServer.Size = new System.Drawing.Size(514, 291);
            this.lcgSqlServer.TextVisible = false;
            // 
            // lciVersionlbl
            // 
            this.lciVersionlbl.Control = this.lblVersion;
            this.lciVersionlbl.Location = new System.Drawing.Point(0, 0);
            this.lciVersionlbl.MinSize = new System.Drawing.Size(43, 17);
            this.lciVersionlbl.Name = "lciVersionlbl";
            this.lciVersionlbl.Size = new System.Drawing.Size(468, 19);
            this.lciVersionlbl.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciVersionlbl.TextSize = new System.Drawing.Size(0, 0);
            this.lciVersionlbl.TextVisible = false;
            // 
            // emptySpaceItem11
            // 
            this.emptySpaceItem11.AllowHotTrack = false;
            this.emptySpaceItem11.Location = new System.Drawing.Point(0, 211);
            this.emptySpaceItem11.Name = "emptySpaceItem11";
            this.emptySpaceItem11.Size = new System.Drawing.Size(468, 60);
            this.emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciCe2005
            // 
            this.lciCe2005.Control = this.ce2005;
            this.lciCe2005.Location = new System.Drawing.Point(0, 19);
            this.lciCe2005.Name = "lciCe2005";
            this.lciCe2005.Size = new System.Drawing.Size(468, 24);
            this.lciCe2005.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciCe2005.TextSize = new System.Drawing.Size(0, 0);
            this.lciCe2005.TextVisible = false;
            // 
            // lcice2008
            // 
            this.lcice2008.Control = this.ce2008;
            this.lcice2008.Location = new System.Drawing.Point(0, 43);
            this.lcice2008.Name = "lcice2008";
            this.lcice2008.Size = new System.Drawing.Size(468, 24);
            this.lcice2008.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lcice2008.TextSize = new System.Drawing.Size(0, 0);
            this.lcice2008.TextVisible = false;
            // 
            // lcice2012
            // 
            this.lcice2012.Control = this.ce2012;
            this.lcice2012.CustomizationFormText = "lcice2008";
            this.lcice2012.Location = new System.Drawing.Point(0, 91);
            this.lcice2012.Name = "lcice2012";
            this.lcice2012.Size = new System.Drawing.Size(468, 24);
            this.lcice2012.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lcice2012.Text = "lcice2008";
            this.lcice2012.TextSize = new System.Drawing.Size(0, 0);
            this.lcice2012.TextVisible = false;
            // 
            // lcice2014
            // 
            this.lcice2014.Control = this.ce2014;
            this.lcice2014.CustomizationFormText = "lcice2008";
            this.lcice2014.Location = new System.Drawing.Point(0, 115);
            this.lcice2014.Name = "lcice2014";
            this.lcice2014.Size = new System.Drawing.Size(468, 24);
            this.lcice2014.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lcice2014.Text = "lcice2012";
            this.lcice2014.TextSize = new System.Drawing.Size(0, 0);
            this.lcice2014.TextVisible = false;
            // 
            // lcice2016
            // 
            this.lcice2016.Control = this.ce2016;
            this.lcice2016.CustomizationFormText = "lcice2008";
            this.lcice2016.Location = new System.Drawing.Point(0, 139);
            this.lcice2016.Name = "lcice2016";
            this.lcice2016.Size = new System.Drawing.Size(468, 24);
            this.lcice2016.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lcice2016.TextSize = new System.Drawing.Size(0, 0);
            this.lcice2016.TextVisible = false;
            // 
            // lcice2017
            // 
            this.lcice2017.Control = this.ce2017;
            this.lcice2017.CustomizationFormText = "lcice2008";
            this.lcice2017.Location = new System.Drawing.Point(0, 163);
            this.lcice2017.Name = "lcice2017";
            this.lcice2017.Size = new System.Drawing.Size(468, 24);
            this.lcice2017.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lcice2017.TextSize = new System.Drawing.Size(0, 0);
            this.lcice2017.TextVisible = false;
            // 
            // lcice2019
            // 
            this.lcice2019.Control = this.ce2019;
            this.lcice2019.Location = new System.Drawing.Point(0, 187);
            this.lcice2019.Name = "lcice2019";
            this.lcice2019.Size = new System.Drawing.Size(468, 24);
            this.lcice2019.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lcice2019.TextSize = new System.Drawing.Size(0, 0);
            this.lcice2019.TextVisible = false;
            // 
            // lcice2008R2
            // 
            this.lcice2008R2.Control = this.ce2008R2;
            this.lcice2008R2.Location = new System.Drawing.Point(0, 67);
            this.lcice2008R2.Name = "lcice2008R2";
            this.lcice2008R2.Size = new System.Drawing.Size(468, 24);
            this.lcice2008R2.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lcice2008R2.TextSize = new System.Drawing.Size(0, 0);
            this.lcice2008R2.TextVisible = false;
            // 
            // emptySpaceItem20
            // 
            this.emptySpaceItem20.AllowHotTrack = false;
            this.emptySpaceItem20.Location = new System.Drawing.Point(468, 0);
            this.emptySpaceItem20.Name = "emptySpaceItem20";
            this.emptySpaceItem20.Size = new System.Drawing.Size(26, 271);
            this.emptySpaceItem20.TextSize = new System.Drawing.Size(0, 0);
            // 
            // xtpArguments
            // 
            this.xtpArguments.Controls.Add(this.layoutControl1);
            this.xtpArguments.Name = "xtpArguments";
            this.xtpArguments.Size = new System.Drawing.Size(514, 291);
            this.xtpArguments.Text = "Criteria";
            // 
            // layoutControl1
            // 
            this.layoutControl1.Controls.Add(this.btnRemove);
            this.layoutControl1.Controls.Add(this.btnEdit);
            this.layoutControl1.Controls.Add(this.btnAdd);
            this.layoutControl1.Controls.Add(this.gcArguments);
            this.layoutControl1.Controls.Add(this.chkEnableArguments);
            this.layoutControl1.Controls.Add(this.txtArgumentDescription);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(514, 291);
            this.layoutControl1.TabIndex = 0;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // btnRemove
            // 
            this.btnRemove.Location = new System.Drawing.Point(428, 257);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Size = new System.Drawing.Size(74, 22);
            this.btnRemove.StyleController = this.layoutControl1;
            this.btnRemove.TabIndex = 9;
            this.btnRemove.Text = "Remove";
            this.btnRemove.Click += new System.EventHandler(this.btnRemove_Click);
            // 
            // btnEdit
            // 
            this.btnEdit.Location = new System.Drawing.Point(350, 257);
            this.btnEdit.Name = "btnEdit";
            this.btnEdit.Size = new System.Drawing.Size(74, 22);
            this.btnEdit.StyleController = this.layoutControl1;
            this.btnEdit.TabIndex = 8;
            this.btnEdit.Text = "Edit";
            this.btnEdit.Click += new System.EventHandler(this.btnEdit_Click);
            // 
            // btnAdd
            // 
            this.btnAdd.Location = new System.Drawing.Point(272, 257);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Size = new System.Drawing.Size(74, 22);
            this.btnAdd.StyleController = this.layoutControl1;
            this.btnAdd.TabIndex = 7;
            this.btnAdd.Text = "Add";
            this.btnAdd.Click += new System.EventHandler(this.btnAdd_Click);
            // 
            // gcArguments
            // 
            this.gcArguments.Enabled = false;
            this.gcArguments.Location = new System.Drawing.Point(108, 95);
            this.gcArguments.MainView = this.gvArguments;
            this.gcArguments.Name = "gcArguments";
            this.gcArguments.Size = new System.Drawing.Size(394, 147);
            this.gcArguments.TabIndex = 6;
            this.gcArguments.ViewCollection.AddRange(new DevExpress.XtraGrid.Views.Base.BaseView[] {
            this.gvArguments});
            // 
            // gvArguments
            // 
            this.gvArguments.GridControl = this.gcArguments;
            this.gvArguments.Name = "gvArguments";
            this.gvArguments.OptionsBehavior.Editable = false;
            this.gvArguments.OptionsBehavior.ReadOnly = true;
            this.gvArguments.OptionsSelection.EnableAppearanceFocusedCell = false;
            this.gvArguments.OptionsSelection.EnableAppearanceFocusedRow = false;
            this.gvArguments.OptionsSelection.UseIndicatorForSelection = false;
            this.gvArguments.OptionsView.ShowColumnHeaders = false;
            this.gvArguments.OptionsView.ShowDetailButtons = false;
            this.gvArguments.OptionsView.ShowGroupPanel = false;
            this.gvArguments.OptionsView.ShowIndicator = false;
            // 
            // chkEnableArguments
            // 
            this.chkEnableArguments.Location = new System.Drawing.Point(12, 12);
            this.chkEnableArguments.Name = "chkEnableArguments";
            this.chkEnableArguments.Properties.Caption = "Enable";
            this.chkEnableArguments.Size = new System.Drawing.Size(56, 20);
            this.chkEnableArguments.StyleController = this.layoutControl1;
            this.chkEnableArguments.TabIndex = 4;
            this.chkEnableArguments.CheckedChanged += new System.EventHandler(this.chkEnableArguments_CheckedChanged);
            // 
            // txtArgumentDescription
            // 
            this.txtArgumentDescription.Enabled = false;
            this.txtArgumentDescription.Location = new System.Drawing.Point(108, 46);
            this.txtArgumentDescription.Name = "txtArgumentDescription";
            this.txtArgumentDescription.Size = new System.Drawing.Size(394, 45);
            this.txtArgumentDescription.StyleController = this.layoutControl1;
            this.txtArgumentDescription.TabIndex = 5;
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem13,
            this.layArgumentDescription,
            this.layoutControlItem15,
            this.emptySpaceItem14,
            this.layoutControlItem16,
            this.layoutControlItem20,
            this.layoutControlItem21,
            this.emptySpaceItem8,
            this.emptySpaceItem15,
            this.emptySpaceItem16,
            this.esArguments,
            this.emptySpaceItem17,
            this.esArgument});
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Size = new System.Drawing.Size(514, 291);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem13
            // 
            this.layoutControlItem13.Control = this.chkEnableArguments;
            this.layoutControlItem13.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem13.Name = "layoutControlItem13";
            this.layoutControlItem13.Size = new System.Drawing.Size(60, 24);
            this.layoutControlItem13.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem13.TextVisible = false;
            // 
            // layArgumentDescription
            // 
            this.layArgumentDescription.AppearanceItemCaption.Options.UseTextOptions = true;
            this.layArgumentDescription.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.layArgumentDescription.Control = this.txtArgumentDescription;
            this.layArgumentDescription.CustomizationFormText = "txtArgumentDescription";
            this.layArgumentDescription.Location = new System.Drawing.Point(96, 34);
            this.layArgumentDescription.Name = "layArgumentDescription";
            this.layArgumentDescription.OptionsPrint.TextToControlDistance = 3;
            this.layArgumentDescription.Size = new System.Drawing.Size(398, 49);
            this.layArgumentDescription.Text = "Description:  ";
            this.layArgumentDescription.TextSize = new System.Drawing.Size(0, 0);
            this.layArgumentDescription.TextVisible = false;
            // 
            // layoutControlItem15
            // 
            this.layoutControlItem15.Control = this.gcArguments;
            this.layoutControlItem15.Location = new System.Drawing.Point(96, 83);
            this.layoutControlItem15.Name = "layoutControlItem15";
            this.layoutControlItem15.Size = new System.Drawing.Size(398, 151);
            this.layoutControlItem15.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem15.TextVisible = false;
            // 
            // emptySpaceItem14
            // 
            this.emptySpaceItem14.AllowHotTrack = false;
            this.emptySpaceItem14.Location = new System.Drawing.Point(0, 234);
            this.emptySpaceItem14.Name = "emptySpaceItem14";
            this.emptySpaceItem14.Size = new System.Drawing.Size(494, 11);
            this.emptySpaceItem14.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem16
            // 
            this.layoutControlItem16.Control = this.btnAdd;
            this.layoutControlItem16.Location = new System.Drawing.Point(260, 245);
            this.layoutControlItem16.Name = "layoutControlItem16";
            this.layoutControlItem16.Size = new System.Drawing.Size(78, 26);
            this.layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem16.TextVisible = false;
            // 
            // layoutControlItem20
            // 
            this.layoutControlItem20.Control = this.btnEdit;
            this.layoutControlItem20.Location = new System.Drawing.Point(338, 245);
            this.layoutControlItem20.Name = "layoutControlItem20";
            this.layoutControlItem20.Size = new System.Drawing.Size(78, 26);
            this.layoutControlItem20.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem20.TextVisible = false;
            // 
            // layoutControlItem21
            // 
            this.layoutControlItem21.Control = this.btnRemove;
            this.layoutControlItem21.Location = new System.Drawing.Point(416, 245);
            this.layoutControlItem21.Name = "layoutControlItem21";
            this.layoutControlItem21.Size = new System.Drawing.Size(78, 26);
            this.layoutControlItem21.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem21.TextVisible = false;
            // 
            // emptySpaceItem8
            // 
            this.emptySpaceItem8.AllowHotTrack = false;
            this.emptySpaceItem8.Location = new System.Drawing.Point(0, 245);
            this.emptySpaceItem8.Name = "emptySpaceItem8";
            this.emptySpaceItem8.Size = new System.Drawing.Size(260, 26);
            this.emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem15
            // 
            this.emptySpaceItem15.AllowHotTrack = false;
            this.emptySpaceItem15.Location = new System.Drawing.Point(33, 24);
            this.emptySpaceItem15.Name = "emptySpaceItem15";
            this.emptySpaceItem15.Size = new System.Drawing.Size(461, 10);
            this.emptySpaceItem15.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem16
            // 
            this.emptySpaceItem16.AllowHotTrack = false;
            this.emptySpaceItem16.Location = new System.Drawing.Point(0, 24);
            this.emptySpaceItem16.Name = "emptySpaceItem16";
            this.emptySpaceItem16.Size = new System.Drawing.Size(33, 210);
            this.emptySpaceItem16.TextSize = new System.Drawing.Size(0, 0);
            // 
            // esArguments
            // 
            this.esArguments.AllowHotTrack = false;
            this.esArguments.AppearanceItemCaption.Options.UseTextOptions = true;
            this.esArguments.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.esArguments.Enabled = false;
            this.esArguments.Location = new System.Drawing.Point(33, 83);
            this.esArguments.Name = "esArguments";
            this.esArguments.Size = new System.Drawing.Size(63, 151);
            this.esArguments.Text = "Parameters:";
            this.esArguments.TextSize = new System.Drawing.Size(0, 0);
            this.esArguments.TextVisible = true;
            // 
            // emptySpaceItem17
            // 
            this.emptySpaceItem17.AllowHotTrack = false;
            this.emptySpaceItem17.Location = new System.Drawing.Point(60, 0);
            this.emptySpaceItem17.Name = "emptySpaceItem17";
            this.emptySpaceItem17.Size = new System.Drawing.Size(434, 24);
            this.emptySpaceItem17.TextSize = new System.Drawing.Size(0, 0);
            // 
            // esArgument
            // 
            this.esArgument.AllowHotTrack = false;
            this.esArgument.AppearanceItemCaption.Options.UseTextOptions = true;
            this.esArgument.AppearanceItemCaption.TextOptions.VAlignment = DevExpress.Utils.VertAlignment.Top;
            this.esArgument.Enabled = false;
            this.esArgument.Location = new System.Drawing.Point(33, 34);
            this.esArgument.Name = "esArgument";
            this.esArgument.Size = new System.Drawing.Size(63, 49);
            this.esArgument.Text = "Description:";
            this.esArgument.TextSize = new System.Drawing.Size(0, 0);
            this.esArgument.TextVisible = true;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(520, 320);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.tabControl;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(520, 320);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // emptySpaceItem6
            // 
            this.emptySpaceItem6.AllowHotTrack = false;
            this.emptySpaceItem6.Location = new System.Drawing.Point(67, 0);
            this.emptySpaceItem6.Name = "emptySpaceItem6";
            this.emptySpaceItem6.Size = new System.Drawing.Size(21, 17);
            this.emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem1
            // 
            this.emptySpaceItem1.AllowHotTrack = false;
            this.emptySpaceItem1.Location = new System.Drawing.Point(0, 59);
            this.emptySpaceItem1.Name = "emptySpaceItem1";
            this.emptySpaceItem1.Size = new System.Drawing.Size(65, 69);
            this.emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // RuleDetailsEditControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.Controls.Add(this.lcRoot);
            this.Name = "RuleDetailsEditControl";
            this.Size = new System.Drawing.Size(520, 320);
            ((System.ComponentModel.ISupportInitialize)(this.lcRoot)).EndInit();
            this.lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.tabControl).EndInit();
            this.tabControl.ResumeLayout(false);
            this.xtpDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.lcDetails)).EndInit();
            this.lcDetails.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.icbEditLanguageValue.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.icbEditCategoryValue.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.txtDescription.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.txtName.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.tlEditObjectTypeValue.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lcgDetails).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem3).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem4).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lciName).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem12).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lciObjectType).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem7).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lciCategory).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lciLanguage).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem17).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem18).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem3).EndInit();
            this.xtpCondition.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.lcCondition).EndInit();
            this.lcCondition.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.lcgCondition).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem11).EndInit();
            this.xtpViolation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.lcViolation).EndInit();
            this.lcViolation.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.memoEdit1.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.icbSeverity.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lcgViolation).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem9).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lciSeverityLabel).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem10).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lciSeverity).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem12).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem19).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lciViolationEdit).EndInit();
            this.xtpSqlServer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.lcSqlServer).EndInit();
            this.lcSqlServer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.ce2008R2.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.ce2019.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.ce2008.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.ce2005.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.ce2012.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.ce2014.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.ce2016.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.ce2017.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lcgSqlServer).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lciVersionlbl).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem11).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lciCe2005).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lcice2008).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lcice2012).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lcice2014).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lcice2016).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lcice2017).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lcice2019).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.lcice2008R2).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem20).EndInit();
            this.xtpArguments.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)this.gcArguments).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.gvArguments).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.chkEnableArguments.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.txtArgumentDescription.Properties).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlGroup1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem13).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layArgumentDescription).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem15).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem14).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem16).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem20).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem21).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem8).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem15).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem16).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.esArguments).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem17).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.esArgument).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.Root).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.layoutControlItem1).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem6).EndInit();
            ((System.ComponentModel.ISupportInitialize)this.emptySpaceItem1).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        #endregion
    }
}
