using System;
using System.Windows.Forms;
using ActiproSoftware.Drawing;
using ActiproSoftware.SyntaxEditor;
using Janus.Windows.GridEX;
using Janus.Windows.GridEX.EditControls;
using Janus.Windows.UI;
using Janus.Windows.UI.Dock;
using Janus.Windows.UI.Tab;
using SelsaRen.Common.Metro;

namespace SelsaRen.Complete
{
    public partial class CompleteOptionsForm
    {
        private void InitializeComponentPart3()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompleteOptionsForm));
            Janus.Windows.GridEX.GridEXLayout dataGridSnippets_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            ActiproSoftware.SyntaxEditor.Document document1 = new ActiproSoftware.SyntaxEditor.Document();
            ActiproSoftware.SyntaxEditor.VisualStudio2005SyntaxEditorRenderer visualStudio2005SyntaxEditorRenderer1 = new ActiproSoftware.SyntaxEditor.VisualStudio2005SyntaxEditorRenderer();
            // 
            // cbServerCache
            // 
            this.cbServerCache.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.cbServerCache.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbServerCache.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.cbServerCache.Location = new System.Drawing.Point(57, 3);
            this.cbServerCache.Name = "cbServerCache";
            this.cbServerCache.SelectedItemFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.cbServerCache.SelectedItemFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.cbServerCache.Size = new System.Drawing.Size(200, 20);
            this.cbServerCache.StateStyles.DisabledFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.cbServerCache.StateStyles.DisabledFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.cbServerCache.StateStyles.FormatStyle.BackColor = System.Drawing.Color.White;
            this.cbServerCache.StateStyles.FormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.cbServerCache.StateStyles.PressedFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.cbServerCache.StateStyles.PressedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.cbServerCache.StateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.cbServerCache.StateStyles.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.cbServerCache.TabIndex = 1;
            this.cbServerCache.UseCompatibleTextRendering = false;
            this.cbServerCache.UseThemes = false;
            this.cbServerCache.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.cbServerCache.TextChanged += new System.EventHandler(this.ComboServerCacheTextChanged);
            this.cbServerCache.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CbServerCacheKeyPress);
            // 
            // lblSrvSchemaCache
            // 
            this.lblSrvSchemaCache.AutoSize = true;
            this.lblSrvSchemaCache.BackColor = System.Drawing.Color.Transparent;
            this.lblSrvSchemaCache.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblSrvSchemaCache.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblSrvSchemaCache.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblSrvSchemaCache.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblSrvSchemaCache.Location = new System.Drawing.Point(3, 3);
            this.lblSrvSchemaCache.Margin = new System.Windows.Forms.Padding(3);
            this.lblSrvSchemaCache.Name = "lblSrvSchemaCache";
            this.lblSrvSchemaCache.Size = new System.Drawing.Size(48, 20);
            this.lblSrvSchemaCache.TabIndex = 0;
            this.lblSrvSchemaCache.Text = "Server:";
            this.lblSrvSchemaCache.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnRefresh
            // 
            this.btnRefresh.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRefresh.BackColor = System.Drawing.Color.Transparent;
            this.tlpSchema.SetColumnSpan(this.btnRefresh, 2);
            this.btnRefresh.Location = new System.Drawing.Point(3, 29);
            this.btnRefresh.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btnRefresh.MaximumSize = new System.Drawing.Size(88, 25);
            this.btnRefresh.MinimumSize = new System.Drawing.Size(88, 25);
            this.btnRefresh.Name = "btnRefresh";
            this.btnRefresh.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnRefresh.ReducedSpacing = true;
            this.btnRefresh.Size = new System.Drawing.Size(88, 25);
            this.btnRefresh.TabIndex = 6;
            this.btnRefresh.Tag = "Refresh";
            this.btnRefresh.Text = "Refresh";
            this.btnRefresh.TitleImage = ((System.Drawing.Image)(resources.GetObject("btnRefresh.TitleImage")));
            this.btnRefresh.ToolTip = null;
            this.btnRefresh.Click += new System.EventHandler(this.ToolStripCacheRefreshClick);
            // 
            // tabSnippets
            // 
            this.tabSnippets.BackColor = System.Drawing.Color.White;
            this.tabSnippets.Controls.Add(this.splSnippets);
            this.tabSnippets.Location = new System.Drawing.Point(44, 4);
            this.tabSnippets.Name = "tabSnippets";
            this.tabSnippets.Padding = new Padding(3, 3, 13, 3);
            this.tabSnippets.Size = new System.Drawing.Size(581, 527);
            this.tabSnippets.TabIndex = 5;
            this.tabSnippets.TabStop = true;
            this.tabSnippets.Text = "Snippets";
            // 
            // splSnippets
            // 
            this.splSnippets.Dock = DockStyle.Fill;
            this.splSnippets.Location = new System.Drawing.Point(3, 3);
            this.splSnippets.Name = "splSnippets";
            this.splSnippets.Orientation = Orientation.Horizontal;
            this.splSnippets.Panel1.Controls.Add(this.tlpSnippetsUp);
            this.splSnippets.Panel2.Controls.Add(this.tableLayoutPanel1);
            this.splSnippets.Panel2.Controls.Add(this.textBoxSnippetText);
            this.splSnippets.Panel2.Padding = new Padding(0, 0, 0, 20);
            this.splSnippets.Size = new System.Drawing.Size(565, 521);
            this.splSnippets.SplitterDistance = 339;
            this.splSnippets.TabIndex = 317;
            // 
            // tlpSnippetsUp
            // 
            this.tlpSnippetsUp.ColumnCount = 6;
            this.tlpSnippetsUp.ColumnStyles.Add(new ColumnStyle());
            this.tlpSnippetsUp.ColumnStyles.Add(new ColumnStyle());
            this.tlpSnippetsUp.ColumnStyles.Add(new ColumnStyle());
            this.tlpSnippetsUp.ColumnStyles.Add(new ColumnStyle());
            this.tlpSnippetsUp.ColumnStyles.Add(new ColumnStyle());
            this.tlpSnippetsUp.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpSnippetsUp.Controls.Add(this.axMetroButton3, 2, 0);
            this.tlpSnippetsUp.Controls.Add(this.axMetroButton2, 1, 0);
            this.tlpSnippetsUp.Controls.Add(this.dataGridSnippets, 0, 1);
            this.tlpSnippetsUp.Controls.Add(this.axMetroButton1, 0, 0);
            this.tlpSnippetsUp.Controls.Add(this.axMetroButton5, 4, 0);
            this.tlpSnippetsUp.Controls.Add(this.axMetroButton4, 3, 0);
            this.tlpSnippetsUp.Dock = DockStyle.Fill;
            this.tlpSnippetsUp.Location = new System.Drawing.Point(0, 0);
            this.tlpSnippetsUp.Name = "tlpSnippetsUp";
            this.tlpSnippetsUp.RowCount = 3;
            this.tlpSnippetsUp.RowStyles.Add(new RowStyle(SizeType.Absolute, 31F));
            this.tlpSnippetsUp.RowStyles.Add(new RowStyle(SizeType.Percent, 100F));
            this.tlpSnippetsUp.RowStyles.Add(new RowStyle());
            this.tlpSnippetsUp.RowStyles.Add(new RowStyle(SizeType.Absolute, 20F));
            this.tlpSnippetsUp.Size = new System.Drawing.Size(565, 339);
            this.tlpSnippetsUp.TabIndex = 316;
            // 
            // axMetroButton3
            // 
            this.axMetroButton3.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.axMetroButton3.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axMetroButton3.BackColor = System.Drawing.Color.Transparent;
            this.axMetroButton3.Location = new System.Drawing.Point(153, 3);
            this.axMetroButton3.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.axMetroButton3.MaximumSize = new System.Drawing.Size(75, 25);
            this.axMetroButton3.MinimumSize = new System.Drawing.Size(75, 25);
            this.axMetroButton3.Name = "axMetroButton3";
            this.axMetroButton3.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.axMetroButton3.ReducedSpacing = true;
            this.axMetroButton3.ShowImage = true;
            this.axMetroButton3.Size = new System.Drawing.Size(75, 25);
            this.axMetroButton3.TabIndex = 9;
            this.axMetroButton3.Tag = "DeleteSnippet";
            this.axMetroButton3.Text = "Delete";
            this.axMetroButton3.ToolTip = null;
            this.axMetroButton3.Click += new System.EventHandler(this.ToolStripButtonSnippetDeleteClick);
            // 
            // axMetroButton2
            // 
            this.axMetroButton2.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.axMetroButton2.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axMetroButton2.BackColor = System.Drawing.Color.Transparent;
            this.axMetroButton2.Location = new System.Drawing.Point(78, 3);
            this.axMetroButton2.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.axMetroButton2.MaximumSize = new System.Drawing.Size(75, 25);
            this.axMetroButton2.MinimumSize = new System.Drawing.Size(75, 25);
            this.axMetroButton2.Name = "axMetroButton2";
            this.axMetroButton2.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.axMetroButton2.ReducedSpacing = true;
            this.axMetroButton2.ShowImage = true;
            this.axMetroButton2.Size = new System.Drawing.Size(75, 25);
            this.axMetroButton2.TabIndex = 8;
            this.axMetroButton2.Tag = "EditSnippet";
            this.axMetroButton2.Text = "Edit...";
            this.axMetroButton2.ToolTip = null;
            this.axMetroButton2.Click += new System.EventHandler(this.ToolStripButtonSnippetEditClick);
            // 
            // dataGridSnippets
            // 
            dataGridSnippets_DesignTimeLayout.LayoutString = resources.GetString("dataGridSnippets_DesignTimeLayout.LayoutString");
            this.dataGridSnippets.AllowColumnDrag = false;
            this.dataGridSnippets.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.False;
            this.dataGridSnippets.AlternatingRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridSnippets.BackColor = System.Drawing.Color.White;
            this.dataGridSnippets.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.dataGridSnippets.CardBorders = false;
            this.dataGridSnippets.CardCaptionFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridSnippets.CardCaptionFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridSnippets.CardColumnHeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.dataGridSnippets.CardColumnHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridSnippets.ColumnAutoResize = true;
            this.tlpSnippetsUp.SetColumnSpan(this.dataGridSnippets, 6);
            this.dataGridSnippets.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.dataGridSnippets.ControlStyle.ControlColor = System.Drawing.Color.White;
            this.dataGridSnippets.ControlStyle.ControlTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridSnippets.ControlStyle.HoverBaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.dataGridSnippets.ControlStyle.HoverBlendColor = System.Drawing.Color.White;
            this.dataGridSnippets.ControlStyle.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.dataGridSnippets.ControlStyle.WindowColor = System.Drawing.Color.White;
            this.dataGridSnippets.ControlStyle.WindowTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridSnippets.DataSource = this.bindingSourceSnippets;
            this.dataGridSnippets.DefaultFilterRowComparison = Janus.Windows.GridEX.FilterConditionOperator.Contains;
            this.dataGridSnippets.DesignTimeLayout = dataGridSnippets_DesignTimeLayout;
            this.dataGridSnippets.Dock = DockStyle.Fill;
            this.dataGridSnippets.FilterMode = Janus.Windows.GridEX.FilterMode.Automatic;
            this.dataGridSnippets.FilterRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridSnippets.FilterRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridSnippets.FilterRowUpdateMode = Janus.Windows.GridEX.FilterRowUpdateMode.WhenValueChanges;
            this.dataGridSnippets.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.dataGridSnippets.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseSelectedFormatStyle;
            this.dataGridSnippets.FocusCellFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.dataGridSnippets.FocusCellFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridSnippets.FocusStyle = Janus.Windows.GridEX.FocusStyle.SolidFocusRectangleLightText;
            this.dataGridSnippets.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.dataGridSnippets.GridLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.dataGridSnippets.GridLines = Janus.Windows.GridEX.GridLines.Horizontal;
            this.dataGridSnippets.GridLineStyle = Janus.Windows.GridEX.GridLineStyle.Dotted;
            this.dataGridSnippets.GroupByBoxFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridSnippets.GroupByBoxFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridSnippets.GroupByBoxInfoFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridSnippets.GroupByBoxInfoFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridSnippets.GroupByBoxVisible = false;
            this.dataGridSnippets.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.UseControlStyle;
            this.dataGridSnippets.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.FlatHeader;
            this.dataGridSnippets.HeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.dataGridSnippets.HeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridSnippets.IncrementalSearchMode = Janus.Windows.GridEX.IncrementalSearchMode.FirstLetter;
            this.dataGridSnippets.LinkFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridSnippets.LinkFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.dataGridSnippets.Location = new System.Drawing.Point(0, 34);
            this.dataGridSnippets.Margin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.dataGridSnippets.Name = "dataGridSnippets";
            this.dataGridSnippets.NewRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridSnippets.NewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridSnippets.PreviewRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridSnippets.PreviewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.dataGridSnippets.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.dataGridSnippets.RowCheckStateBehavior = Janus.Windows.GridEX.RowCheckStateBehavior.LeafRowsCheck;
            this.dataGridSnippets.RowFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridSnippets.RowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridSnippets.RowHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridSnippets.RowHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridSnippets.RowWithErrorsFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridSnippets.RowWithErrorsFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(59)))), ((int)(((byte)(29)))));
            this.dataGridSnippets.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.dataGridSnippets.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridSnippets.SelectedInactiveFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.dataGridSnippets.SelectedInactiveFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridSnippets.Size = new System.Drawing.Size(565, 305);
            this.dataGridSnippets.TabIndex = 3;
            this.dataGridSnippets.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
            this.dataGridSnippets.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridSnippets.ThemedAreas = Janus.Windows.GridEX.ThemedArea.None;
            this.dataGridSnippets.TotalRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridSnippets.TotalRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridSnippets.TreeLines = false;
            this.dataGridSnippets.SelectionChanged += new System.EventHandler(this.DataGridSnippetsSelectionChanged);
            this.dataGridSnippets.KeyUp += new System.Windows.Forms.KeyEventHandler(this.DeleteKeyEventHandler);
            // 
            // axMetroButton1
            // 
            this.axMetroButton1.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.axMetroButton1.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axMetroButton1.BackColor = System.Drawing.Color.Transparent;
            this.axMetroButton1.Location = new System.Drawing.Point(3, 3);
            this.axMetroButton1.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.axMetroButton1.MaximumSize = new System.Drawing.Size(75, 25);
            this.axMetroButton1.MinimumSize = new System.Drawing.Size(75, 25);
            this.axMetroButton1.Name = "axMetroButton1";
            this.axMetroButton1.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.axMetroButton1.ReducedSpacing = true;
            this.axMetroButton1.ShowImage = true;
            this.axMetroButton1.Size = new System.Drawing.Size(75, 25);
            this.axMetroButton1.TabIndex = 7;
            this.axMetroButton1.Tag = "AddSnippet";
            this.axMetroButton1.Text = "New...";
            this.axMetroButton1.ToolTip = null;
            this.axMetroButton1.Click += new System.EventHandler(this.ToolStripButtonSnippetAddClick);
            // 
            // axMetroButton5
            // 
            this.axMetroButton5.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.axMetroButton5.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axMetroButton5.BackColor = System.Drawing.Color.Transparent;
            this.axMetroButton5.Location = new System.Drawing.Point(307, 3);
            this.axMetroButton5.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.axMetroButton5.MaximumSize = new System.Drawing.Size(75, 25);
            this.axMetroButton5.MinimumSize = new System.Drawing.Size(75, 25);
            this.axMetroButton5.Name = "axMetroButton5";
            this.axMetroButton5.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.axMetroButton5.ReducedSpacing = true;
            this.axMetroButton5.ShowImage = true;
            this.axMetroButton5.Size = new System.Drawing.Size(75, 25);
            this.axMetroButton5.TabIndex = 11;
            this.axMetroButton5.Tag = "ImportSnippet";
            this.axMetroButton5.Text = "Export...";
            this.axMetroButton5.ToolTip = null;
            this.axMetroButton5.Click += new System.EventHandler(this.toolStripButtonSnippetsExport_Click);
            // 
            // axMetroButton4
            // 
            this.axMetroButton4.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.axMetroButton4.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axMetroButton4.BackColor = System.Drawing.Color.Transparent;
            this.axMetroButton4.Location = new System.Drawing.Point(228, 3);
            this.axMetroButton4.Margin = new System.Windows.Forms.Padding(0, 3, 0, 3);
            this.axMetroButton4.MaximumSize = new System.Drawing.Size(79, 25);
            this.axMetroButton4.MinimumSize = new System.Drawing.Size(79, 25);
            this.axMetroButton4.Name = "axMetroButton4";
            this.axMetroButton4.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.axMetroButton4.ReducedSpacing = true;
            this.axMetroButton4.ShowImage = true;
            this.axMetroButton4.Size = new System.Drawing.Size(79, 25);
            this.axMetroButton4.TabIndex = 10;
            this.axMetroButton4.Tag = "ExportSnippet";
            this.axMetroButton4.Text = "Import...";
            this.axMetroButton4.ToolTip = null;
            this.axMetroButton4.Click += new System.EventHandler(this.toolStripButtonSnippetsImport_Click);
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.Anchor = ((AnchorStyles)((AnchorStyles.Bottom | AnchorStyles.Left)));
            this.tableLayoutPanel1.ColumnCount = 5;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel1.Controls.Add(this.lblLines, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblLineCount, 3, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblLinesCount, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.lblLine, 2, 0);
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 159);
            this.tableLayoutPanel1.MaximumSize = new System.Drawing.Size(0, 19);
            this.tableLayoutPanel1.MinimumSize = new System.Drawing.Size(250, 19);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 1;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(250, 19);
            this.tableLayoutPanel1.TabIndex = 10;
            // 
            // lblLines
            // 
            this.lblLines.AutoSize = true;
            this.lblLines.BackColor = System.Drawing.Color.Transparent;
            this.lblLines.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblLines.Location = new System.Drawing.Point(0, 0);
            this.lblLines.Margin = new System.Windows.Forms.Padding(0, 0, 3, 0);
            this.lblLines.Name = "lblLines";
            this.lblLines.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblLines.Size = new System.Drawing.Size(36, 16);
            this.lblLines.TabIndex = 6;
            this.lblLines.Text = "Lines:";
            // 
            // lblLineCount
            // 
            this.lblLineCount.AutoSize = true;
            this.lblLineCount.BackColor = System.Drawing.Color.Transparent;
            this.lblLineCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblLineCount.Location = new System.Drawing.Point(98, 0);
            this.lblLineCount.Margin = new System.Windows.Forms.Padding(2, 0, 3, 0);
            this.lblLineCount.Name = "lblLineCount";
            this.lblLineCount.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblLineCount.Size = new System.Drawing.Size(15, 16);
            this.lblLineCount.TabIndex = 9;
            this.lblLineCount.Text = "~";
            // 
            // lblLinesCount
            // 
            this.lblLinesCount.AutoSize = true;
            this.lblLinesCount.BackColor = System.Drawing.Color.Transparent;
            this.lblLinesCount.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblLinesCount.Location = new System.Drawing.Point(41, 0);
            this.lblLinesCount.Margin = new System.Windows.Forms.Padding(2, 0, 3, 0);
            this.lblLinesCount.Name = "lblLinesCount";
            this.lblLinesCount.Padding = new System.Windows.Forms.Padding(0, 3, 0, 0);
            this.lblLinesCount.Size = new System.Drawing.Size(10, 16);
            this.lblLinesCount.TabIndex = 7;
            this.lblLinesCount.Text = "l";
            // 
            // lblLine
            // 
            this.lblLine.AutoSize = true;
            this.lblLine.BackColor = System.Drawing.Color.Transparent;
            this.lblLine.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblLine.Location = new System.Drawing.Point(57, 0);
            this.lblLine.Name = "lblLine";
            this.lblLine.Padding = new System.Windows.Forms.Padding(5, 3, 0, 0);
            this.lblLine.Size = new System.Drawing.Size(36, 16);
            this.lblLine.TabIndex = 8;
            this.lblLine.Text = "Line:";
            // 
            // textBoxSnippetText
            // 
            this.textBoxSnippetText.ContextMenuStrip = this.contextMenuSnippets;
            this.textBoxSnippetText.Dock = DockStyle.Fill;
            this.textBoxSnippetText.Document = document1;
            this.textBoxSnippetText.IndicatorMarginVisible = false;
            this.textBoxSnippetText.LineNumberMarginVisible = true;
            this.textBoxSnippetText.LineNumberMarginWidth = 17;
            this.textBoxSnippetText.Location = new System.Drawing.Point(0, 0);
            this.textBoxSnippetText.Margin = new System.Windows.Forms.Padding(0);
            this.textBoxSnippetText.Name = "textBoxSnippetText";
            // 
            // 
            // 
            visualStudio2005SyntaxEditorRenderer1.LineNumberMarginBackgroundFill = new ActiproSoftware.Drawing.SolidColorBackgroundFill(System.Drawing.SystemColors.Control);
            visualStudio2005SyntaxEditorRenderer1.ResetAllPropertiesOnSystemColorChange = false;
            this.textBoxSnippetText.Renderer = visualStudio2005SyntaxEditorRenderer1;
            this.textBoxSnippetText.ScrollBarType = ActiproSoftware.SyntaxEditor.ScrollBarType.None;
            this.textBoxSnippetText.Size = new System.Drawing.Size(565, 158);
            this.textBoxSnippetText.SplitType = ActiproSoftware.SyntaxEditor.SyntaxEditorSplitType.None;
            this.textBoxSnippetText.TabIndex = 5;
            this.textBoxSnippetText.Click += new System.EventHandler(this.textBoxSnippetText_Click);
            this.textBoxSnippetText.Enter += new System.EventHandler(this.TextBoxSnippetTextEnter);
            this.textBoxSnippetText.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBoxSnippetTextKeyDown);
            this.textBoxSnippetText.Leave += new System.EventHandler(this.TextBoxSnippetTextLeave);
            // 
            // tabShortcuts
            // 
            this.tabShortcuts.BackColor = System.Drawing.Color.White;
            this.tabShortcuts.Controls.Add(this.pnlShortcuts);
            this.tabShortcuts.Location = new System.Drawing.Point(44, 4);
            this.tabShortcuts.Name = "tabShortcuts";
            this.tabShortcuts.Size = new System.Drawing.Size(581, 527);
            this.tabShortcuts.TabIndex = 6;
            this.tabShortcuts.TabStop = true;
            this.tabShortcuts.Text = "Shortcuts";
            // 
            // pnlShortcuts
            // 
            this.pnlShortcuts.Controls.Add(this.tlpShortcuts);
            this.pnlShortcuts.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlShortcuts.Location = new System.Drawing.Point(0, 0);
            this.pnlShortcuts.Name = "pnlShortcuts";
            this.pnlShortcuts.Size = new System.Drawing.Size(59, 92);
            this.pnlShortcuts.TabIndex = 341;
            // 
            // tlpShortcuts
            // 
            this.tlpShortcuts.ColumnCount = 4;
            this.tlpShortcuts.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 20F));
            this.tlpShortcuts.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 187F));
            this.tlpShortcuts.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, 146F));
            this.tlpShortcuts.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tlpShortcuts.Controls.Add(this.chkEnableAutoComplete, 1, 1);
            this.tlpShortcuts.Controls.Add(this.txtEnableAutoComplete, 2, 1);
            this.tlpShortcuts.Controls.Add(this.chkEnableAutoRep, 1, 2);
            this.tlpShortcuts.Controls.Add(this.txtEnableAutoRep, 2, 2);
            this.tlpShortcuts.Controls.Add(this.chkCodeStructure, 1, 3);
            this.tlpShortcuts.Controls.Add(this.txtCodeStructure, 2, 3);
            this.tlpShortcuts.Controls.Add(this.chkCreateSnippet, 1, 4);
            this.tlpShortcuts.Controls.Add(this.txtCreateSnippet, 2, 4);
            this.tlpShortcuts.Controls.Add(this.chkExecutedQueries, 1, 5);
            this.tlpShortcuts.Controls.Add(this.txtExecutedQueries, 2, 5);
            this.tlpShortcuts.Controls.Add(this.chkGoToObject, 1, 6);
            this.tlpShortcuts.Controls.Add(this.txtGoToObject, 2, 6);
            this.tlpShortcuts.Controls.Add(this.chkInsertSnippet, 1, 7);
            this.tlpShortcuts.Controls.Add(this.txtInsertSnippet, 2, 7);
            this.tlpShortcuts.Controls.Add(this.chkManageAutoRep, 1, 8);
            this.tlpShortcuts.Controls.Add(this.txtManageAutoRep, 2, 8);
            this.tlpShortcuts.Controls.Add(this.chkManageSnippets, 1, 9);
            this.tlpShortcuts.Controls.Add(this.txtManageSnippets, 2, 9);
            this.tlpShortcuts.Controls.Add(this.chkRefreshCache, 1, 10);
            this.tlpShortcuts.Controls.Add(this.txtRefreshCache, 2, 10);
            this.tlpShortcuts.Controls.Add(this.btnResetSsmsToDefaultShortcuts, 2, 17);
            this.tlpShortcuts.Controls.Add(this.txtTestMode, 2, 12);
            this.tlpShortcuts.Controls.Add(this.chkTabNavigation, 1, 16);
            this.tlpShortcuts.Controls.Add(this.chkTestMode, 1, 12);
            this.tlpShortcuts.Controls.Add(this.chkSearchResultsGrid, 1, 11);
            this.tlpShortcuts.Controls.Add(this.txtTabNavigation, 2, 16);
            this.tlpShortcuts.Controls.Add(this.txtSearchResultsGrid, 2, 11);
            this.tlpShortcuts.Dock = System.Windows.Forms.DockStyle.Top;
            this.tlpShortcuts.Location = new System.Drawing.Point(0, 0);
            this.tlpShortcuts.Name = "tlpShortcuts";
            this.tlpShortcuts.RowCount = 18;
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpShortcuts.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpShortcuts.Size = new System.Drawing.Size(59, 416);
            this.tlpShortcuts.TabIndex = 30;
            this.tlpShortcuts.Click += new System.EventHandler(tlpShortcuts_Click);
            // 
            // chkEnableAutoComplete
            // 
            this.chkEnableAutoComplete.AutoSize = true;
            this.chkEnableAutoComplete.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkEnableAutoComplete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.chkEnableAutoComplete.Location = new System.Drawing.Point(23, 13);
            this.chkEnableAutoComplete.Name = "chkEnableAutoComplete";
            this.chkEnableAutoComplete.ShowFocusRectangle = false;
            this.chkEnableAutoComplete.Size = new System.Drawing.Size(97, 19);
            this.chkEnableAutoComplete.TabIndex = 2;
            this.chkEnableAutoComplete.Text = "Auto-complete";
            this.chkEnableAutoComplete.UseThemes = false;
            this.chkEnableAutoComplete.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            // 
            // txtEnableAutoComplete
            // 
            this.txtEnableAutoComplete.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEnableAutoComplete.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtEnableAutoComplete.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.txtEnableAutoComplete.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.txtEnableAutoComplete.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.txtEnableAutoComplete.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.txtEnableAutoComplete.Location = new System.Drawing.Point(210, 13);
            this.txtEnableAutoComplete.Name = "txtEnableAutoComplete";
            this.txtEnableAutoComplete.Size = new System.Drawing.Size(140, 22);
            this.txtEnableAutoComplete.TabIndex = 3;
            this.txtEnableAutoComplete.TextChanged += new System.EventHandler(this.TxtEnableAutoCompleteTextChanged);
            // 
            // chkEnableAutoRep
            // 
            this.chkEnableAutoRep.AutoSize = true;
            this.chkEnableAutoRep.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkEnableAutoRep.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.chkEnableAutoRep.Location = new System.Drawing.Point(23, 41);
            this.chkEnableAutoRep.Name = "chkEnableAutoRep";
            this.chkEnableAutoRep.ShowFocusRectangle = false;
            this.chkEnableAutoRep.Size = new System.Drawing.Size(118, 19);
            this.chkEnableAutoRep.TabIndex = 5;
            this.chkEnableAutoRep.Text = "Auto-replacements";
            this.chkEnableAutoRep.UseThemes = false;
            this.chkEnableAutoRep.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            // 
            // txtEnableAutoRep
            // 
            this.txtEnableAutoRep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtEnableAutoRep.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtEnableAutoRep.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.txtEnableAutoRep.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.txtEnableAutoRep.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.txtEnableAutoRep.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.txtEnableAutoRep.Location = new System.Drawing.Point(210, 41);
            this.txtEnableAutoRep.Name = "txtEnableAutoRep";
            this.txtEnableAutoRep.Size = new System.Drawing.Size(140, 22);
            this.txtEnableAutoRep.TabIndex = 6;
            this.txtEnableAutoRep.TextChanged += new System.EventHandler(this.TxtEnableAutoCompleteTextChanged);
            // 
            // chkCodeStructure
            // 
            this.chkCodeStructure.AutoSize = true;
            this.chkCodeStructure.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCodeStructure.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.chkCodeStructure.Location = new System.Drawing.Point(23, 69);
            this.chkCodeStructure.Name = "chkCodeStructure";
            this.chkCodeStructure.ShowFocusRectangle = false;
            this.chkCodeStructure.Size = new System.Drawing.Size(97, 19);
            this.chkCodeStructure.TabIndex = 11;
            this.chkCodeStructure.Text = "Code structure";
            this.chkCodeStructure.UseThemes = false;
            this.chkCodeStructure.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            // 
            // txtCodeStructure
            // 
            this.txtCodeStructure.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCodeStructure.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtCodeStructure.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.txtCodeStructure.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.txtCodeStructure.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.txtCodeStructure.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.txtCodeStructure.Location = new System.Drawing.Point(210, 69);
            this.txtCodeStructure.Name = "txtCodeStructure";
            this.txtCodeStructure.Size = new System.Drawing.Size(140, 22);
            this.txtCodeStructure.TabIndex = 12;
            this.txtCodeStructure.TextChanged += new System.EventHandler(this.TxtEnableAutoCompleteTextChanged);
            // 
            // chkCreateSnippet
            // 
            this.chkCreateSnippet.AutoSize = true;
            this.chkCreateSnippet.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkCreateSnippet.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.chkCreateSnippet.Location = new System.Drawing.Point(23, 97);
            this.chkCreateSnippet.Name = "chkCreateSnippet";
            this.chkCreateSnippet.ShowFocusRectangle = false;
            this.chkCreateSnippet.Size = new System.Drawing.Size(96, 19);
            this.chkCreateSnippet.TabIndex = 23;
            this.chkCreateSnippet.Text = "Create snippet";
            this.chkCreateSnippet.UseThemes = false;
            this.chkCreateSnippet.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            // 
            // txtCreateSnippet
            // 
            this.txtCreateSnippet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCreateSnippet.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtCreateSnippet.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.txtCreateSnippet.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.txtCreateSnippet.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.txtCreateSnippet.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.txtCreateSnippet.Location = new System.Drawing.Point(210, 97);
            this.txtCreateSnippet.Name = "txtCreateSnippet";
            this.txtCreateSnippet.Size = new System.Drawing.Size(140, 22);
            this.txtCreateSnippet.TabIndex = 24;
            this.txtCreateSnippet.TextChanged += new System.EventHandler(this.TxtEnableAutoCompleteTextChanged);
            // 
            // chkExecutedQueries
            // 
            this.chkExecutedQueries.AutoSize = true;
            this.chkExecutedQueries.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkExecutedQueries.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.chkExecutedQueries.Location = new System.Drawing.Point(23, 125);
            this.chkExecutedQueries.Name = "chkExecutedQueries";
            this.chkExecutedQueries.ShowFocusRectangle = false;
            this.chkExecutedQueries.Size = new System.Drawing.Size(108, 19);
            this.chkExecutedQueries.TabIndex = 17;
            this.chkExecutedQueries.Text = "Executed queries";
            this.chkExecutedQueries.UseThemes = false;
            this.chkExecutedQueries.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            // 
            // txtExecutedQueries
            // 
            this.txtExecutedQueries.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtExecutedQueries.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtExecutedQueries.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.txtExecutedQueries.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.txtExecutedQueries.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.txtExecutedQueries.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.txtExecutedQueries.Location = new System.Drawing.Point(210, 125);
            this.txtExecutedQueries.Name = "txtExecutedQueries";
            this.txtExecutedQueries.Size = new System.Drawing.Size(140, 22);
            this.txtExecutedQueries.TabIndex = 18;
            this.txtExecutedQueries.TextChanged += new System.EventHandler(this.TxtEnableAutoCompleteTextChanged);
            // 
            // chkGoToObject
            // 
            this.chkGoToObject.AutoSize = true;
            this.chkGoToObject.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkGoToObject.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.chkGoToObject.Location = new System.Drawing.Point(23, 153);
            this.chkGoToObject.Name = "chkGoToObject";
            this.chkGoToObject.ShowFocusRectangle = false;
            this.chkGoToObject.Size = new System.Drawing.Size(85, 19);
            this.chkGoToObject.TabIndex = 26;
            this.chkGoToObject.Text = "Go to object";
            this.chkGoToObject.UseThemes = false;
            this.chkGoToObject.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            // 
            // txtGoToObject
            // 
            this.txtGoToObject.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtGoToObject.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtGoToObject.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.txtGoToObject.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.txtGoToObject.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.txtGoToObject.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.txtGoToObject.Location = new System.Drawing.Point(210, 153);
            this.txtGoToObject.Name = "txtGoToObject";
            this.txtGoToObject.Size = new System.Drawing.Size(140, 22);
            this.txtGoToObject.TabIndex = 27;
            this.txtGoToObject.TextChanged += new System.EventHandler(this.TxtEnableAutoCompleteTextChanged);
            // 
            // chkInsertSnippet
            // 
            this.chkInsertSnippet.AutoSize = true;
            this.chkInsertSnippet.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkInsertSnippet.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.chkInsertSnippet.Location = new System.Drawing.Point(23, 181);
            this.chkInsertSnippet.Name = "chkInsertSnippet";
            this.chkInsertSnippet.ShowFocusRectangle = false;
            this.chkInsertSnippet.Size = new System.Drawing.Size(92, 19);
            this.chkInsertSnippet.TabIndex = 26;
            this.chkInsertSnippet.Text = "Insert snippet";
            this.chkInsertSnippet.UseThemes = false;
            this.chkInsertSnippet.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            // 
            // txtInsertSnippet
            // 
            this.txtInsertSnippet.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtInsertSnippet.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtInsertSnippet.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.txtInsertSnippet.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.txtInsertSnippet.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.txtInsertSnippet.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.txtInsertSnippet.Location = new System.Drawing.Point(210, 181);
            this.txtInsertSnippet.Name = "txtInsertSnippet";
            this.txtInsertSnippet.Size = new System.Drawing.Size(140, 22);
            this.txtInsertSnippet.TabIndex = 27;
            this.txtInsertSnippet.TextChanged += new System.EventHandler(this.TxtEnableAutoCompleteTextChanged);
            // 
            // chkManageAutoRep
            // 
            this.chkManageAutoRep.AutoSize = true;
            this.chkManageAutoRep.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkManageAutoRep.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.chkManageAutoRep.Location = new System.Drawing.Point(23, 209);
            this.chkManageAutoRep.Name = "chkManageAutoRep";
            this.chkManageAutoRep.ShowFocusRectangle = false;
            this.chkManageAutoRep.Size = new System.Drawing.Size(162, 19);
            this.chkManageAutoRep.TabIndex = 20;
            this.chkManageAutoRep.Text = "Manage auto-replacements";
            this.chkManageAutoRep.UseThemes = false;
            this.chkManageAutoRep.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            // 
            // txtManageAutoRep
            // 
            this.txtManageAutoRep.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtManageAutoRep.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtManageAutoRep.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.txtManageAutoRep.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.txtManageAutoRep.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.txtManageAutoRep.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.txtManageAutoRep.Location = new System.Drawing.Point(210, 209);
            this.txtManageAutoRep.Name = "txtManageAutoRep";
            this.txtManageAutoRep.Size = new System.Drawing.Size(140, 22);
            this.txtManageAutoRep.TabIndex = 21;
            this.txtManageAutoRep.TextChanged += new System.EventHandler(this.TxtEnableAutoCompleteTextChanged);
            // 
            // chkManageSnippets
            // 
            this.chkManageSnippets.AutoSize = true;
            this.chkManageSnippets.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkManageSnippets.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.chkManageSnippets.Location = new System.Drawing.Point(23, 237);
            this.chkManageSnippets.Name = "chkManageSnippets";
            this.chkManageSnippets.ShowFocusRectangle = false;
            this.chkManageSnippets.Size = new System.Drawing.Size(110, 19);
            this.chkManageSnippets.TabIndex = 20;
            this.chkManageSnippets.Text = "Manage snippets";
            this.chkManageSnippets.UseThemes = false;
            this.chkManageSnippets.VisualStyle = Janus.Windows.UI.VisualStyle.OfficeXP;
            // 
            // txtManageSnippets
            // 
            this.txtManageSnippets.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtManageSnippets.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.Regular;
            this.txtManageSnippets.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.txtManageSnippets.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.txtManageSnippets.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.txtManageSnippets.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.txtManageSnippets.Location = new System.Drawing.Point(210, 237);
            this.txtManageSnippets.Name = "txtManageSnippets";
            this.txtManageSnippets.Size = new System.Drawing.Size(140, 22);
            this.txtManageSnippets.TabIndex = 21;
            this.txtManageSnippets.TextChanged += new System.EventHandler(this.TxtEnableAutoCompleteTextChanged);
            // 
            // chkRefreshCache
            // 
            this.chkRefreshCache.AutoSize = true;
            this.chkRefreshCache.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.chkRefreshCache.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.chkRefreshCache.Location = new System.Drawing.Point(23, 265);
        }
    }
}
