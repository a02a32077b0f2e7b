namespace SelsaRen.Complete
{
    using SelsaRen.Common;
    using SelsaRen.Common.Formatting;
    using SelsaRen.Common.Formatting.Banners;
    using SelsaRen.Common.Formatting.UI;
    using SelsaRen.Common.Metro;
    using SelsaRen.Complete.Compare;
    using SelsaRen.Complete.Crud;
    using SelsaRen.Complete.Delete;
    using SelsaRen.Complete.Insert;
    using SelsaRen.Complete.Other;
    using SelsaRen.Complete.Select;
    using SelsaRen.Complete.Update;
    using SelsaRen.Dialogs;
    using Janus.Windows.CalendarCombo;
    using Janus.Windows.EditControls;
    using Janus.Windows.GridEX;
    using Janus.Windows.GridEX.EditControls;
    using System;
    using System.ComponentModel;
    using System.Data;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Xml;
    public partial class CompleteOptionsForm
    {
        private void InitializeComponentPart2()
        {
            Janus.Windows.GridEX.GridEXLayout dataGridAliases_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CompleteOptionsForm));
            Janus.Windows.GridEX.GridEXLayout dataGridCache_DesignTimeLayout = new Janus.Windows.GridEX.GridEXLayout();
            this.mbtTabColoring.BackColor = System.Drawing.Color.Transparent;
            this.mbtTabColoring.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mbtTabColoring.Location = new System.Drawing.Point(12, 495);
            this.mbtTabColoring.Margin = new System.Windows.Forms.Padding(6, 0, 0, 0);
            this.mbtTabColoring.Name = "mbtTabColoring";
            this.mbtTabColoring.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.mbtTabColoring.ShowImage = true;
            this.mbtTabColoring.Size = new System.Drawing.Size(157, 33);
            this.mbtTabColoring.TabIndex = 10;
            this.mbtTabColoring.Tag = "TabColoring";
            this.mbtTabColoring.Text = "Tab coloring";
            this.mbtTabColoring.ToolTip = null;
            this.mbtTabColoring.Click += new System.EventHandler(this.MbtGeneralClick);
            // 
            // uiCheckBox1
            // 
            this.uiCheckBox1.AutoSize = true;
            this.uiCheckBox1.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.uiCheckBox1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.uiCheckBox1.Location = new System.Drawing.Point(3, 3);
            this.uiCheckBox1.Name = "uiCheckBox1";
            this.uiCheckBox1.ShowFocusRectangle = false;
            this.uiCheckBox1.Size = new System.Drawing.Size(170, 18);
            this.uiCheckBox1.TabIndex = 1;
            this.uiCheckBox1.Text = "Show hint list after any letter";
            this.uiCheckBox1.UseThemes = false;
            this.uiCheckBox1.VisualStyle = Janus.Windows.UI.VisualStyle.Office2007;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(179, 3);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(14, 15);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.CenterImage;
            this.pictureBox1.TabIndex = 254;
            this.pictureBox1.TabStop = false;
            // 
            // contextMenuSnippets
            // 
            this.contextMenuSnippets.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.contextSnippetsSelectAll,
            this.contextSnippetsCopy});
            this.contextMenuSnippets.Name = "contextMenuCache";
            this.contextMenuSnippets.Size = new System.Drawing.Size(114, 48);
            this.contextMenuSnippets.ItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.contextMenuSnippets_ItemClicked);
            // 
            // contextSnippetsSelectAll
            // 
            this.contextSnippetsSelectAll.BackColor = System.Drawing.Color.Transparent;
            this.contextSnippetsSelectAll.ForeColor = System.Drawing.SystemColors.ControlText;
            this.contextSnippetsSelectAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.contextSnippetsSelectAll.Name = "contextSnippetsSelectAll";
            this.contextSnippetsSelectAll.ShowShortcutKeys = false;
            this.contextSnippetsSelectAll.Size = new System.Drawing.Size(113, 22);
            this.contextSnippetsSelectAll.Text = "Select all";
            // 
            // contextSnippetsCopy
            // 
            this.contextSnippetsCopy.Name = "contextSnippetsCopy";
            this.contextSnippetsCopy.ShowShortcutKeys = false;
            this.contextSnippetsCopy.Size = new System.Drawing.Size(113, 22);
            this.contextSnippetsCopy.Text = "Copy";
            // 
            // bindingSourceColoring
            // 
            this.bindingSourceColoring.DataMember = "GlobalColoring";
            this.bindingSourceColoring.DataSource = this.dataSet1;
            // 
            // bindingSourceAlerts
            // 
            this.bindingSourceAlerts.DataMember = "Alert";
            this.bindingSourceAlerts.DataSource = this.dataSet1;
            // 
            // tabsFormattingOptions
            // 
            this.tabsFormattingOptions.Alignment = System.Windows.Forms.TabAlignment.Left;
            this.tabsFormattingOptions.Controls.Add(this.tabGeneral);
            this.tabsFormattingOptions.Controls.Add(this.tabSelect);
            this.tabsFormattingOptions.Controls.Add(this.tabInsert);
            this.tabsFormattingOptions.Controls.Add(this.tabUpdate);
            this.tabsFormattingOptions.Controls.Add(this.tabDelete);
            this.tabsFormattingOptions.Controls.Add(this.tabInserts);
            this.tabsFormattingOptions.Controls.Add(this.tabHints);
            this.tabsFormattingOptions.Controls.Add(this.tabAliases);
            this.tabsFormattingOptions.Controls.Add(this.tabSchemaCache);
            this.tabsFormattingOptions.Controls.Add(this.tabSnippets);
            this.tabsFormattingOptions.Controls.Add(this.tabShortcuts);
            this.tabsFormattingOptions.Controls.Add(this.tabExecutedQueries);
            this.tabsFormattingOptions.Controls.Add(this.tabTabNavigation);
            this.tabsFormattingOptions.Controls.Add(this.tabTabColoring);
            this.tabsFormattingOptions.Controls.Add(this.tabAlert);
            this.tabsFormattingOptions.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabsFormattingOptions.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabsFormattingOptions.ItemSize = new System.Drawing.Size(20, 20);
            this.tabsFormattingOptions.Location = new System.Drawing.Point(170, 48);
            this.tabsFormattingOptions.Multiline = true;
            this.tabsFormattingOptions.Name = "tabsFormattingOptions";
            this.tabsFormattingOptions.SelectedIndex = 0;
            this.tabsFormattingOptions.Size = new System.Drawing.Size(629, 535);
            this.tabsFormattingOptions.TabIndex = 445;
            this.tabsFormattingOptions.TabStop = false;
            this.tabsFormattingOptions.SelectedIndexChanged += new System.EventHandler(this.TabsFormattingOptionsSelectedIndexChanged);
            // 
            // tabGeneral
            // 
            this.tabGeneral.AutoScroll = true;
            this.tabGeneral.BackColor = System.Drawing.Color.White;
            this.tabGeneral.Controls.Add(this.pgGeneral);
            this.tabGeneral.Location = new System.Drawing.Point(44, 4);
            this.tabGeneral.Name = "tabGeneral";
            this.tabGeneral.Size = new System.Drawing.Size(581, 527);
            this.tabGeneral.TabIndex = 0;
            this.tabGeneral.TabStop = true;
            this.tabGeneral.Text = "General";
            // 
            // pgGeneral
            // 
            this.pgGeneral.AutocompleteOptions = null;
            this.pgGeneral.AutoSize = true;
            this.pgGeneral.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pgGeneral.BackColor = System.Drawing.Color.White;
            this.pgGeneral.Dock = System.Windows.Forms.DockStyle.Top;
            this.pgGeneral.Location = new System.Drawing.Point(0, 0);
            this.pgGeneral.Margin = new System.Windows.Forms.Padding(4);
            this.pgGeneral.Name = "pgGeneral";
            this.pgGeneral.Size = new System.Drawing.Size(581, 338);
            this.pgGeneral.TabIndex = 0;
            // 
            // tabSelect
            // 
            this.tabSelect.AutoScroll = true;
            this.tabSelect.BackColor = System.Drawing.Color.White;
            this.tabSelect.Controls.Add(this.pgSelect);
            this.tabSelect.Location = new System.Drawing.Point(44, 4);
            this.tabSelect.Name = "tabSelect";
            this.tabSelect.Padding = new System.Windows.Forms.Padding(3);
            this.tabSelect.Size = new System.Drawing.Size(581, 527);
            this.tabSelect.TabIndex = 1;
            this.tabSelect.Text = "Select";
            // 
            // pgSelect
            // 
            this.pgSelect.AutocompleteOptions = null;
            this.pgSelect.BackColor = System.Drawing.Color.White;
            this.pgSelect.CrudProcedureType = SelsaRen.Common.Formatting.CRUD.ProcedureType.Select;
            this.pgSelect.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgSelect.Location = new System.Drawing.Point(3, 3);
            this.pgSelect.Name = "pgSelect";
            this.pgSelect.Size = new System.Drawing.Size(167, 86);
            this.pgSelect.TabIndex = 0;
            // 
            // tabInsert
            // 
            this.tabInsert.Controls.Add(this.pgInsert);
            this.tabInsert.Location = new System.Drawing.Point(44, 4);
            this.tabInsert.Name = "tabInsert";
            this.tabInsert.Padding = new System.Windows.Forms.Padding(3);
            this.tabInsert.Size = new System.Drawing.Size(581, 527);
            this.tabInsert.TabIndex = 10;
            this.tabInsert.Text = "Insert";
            this.tabInsert.UseVisualStyleBackColor = true;
            // 
            // pgInsert
            // 
            this.pgInsert.AutocompleteOptions = null;
            this.pgInsert.BackColor = System.Drawing.Color.White;
            this.pgInsert.CrudProcedureType = SelsaRen.Common.Formatting.CRUD.ProcedureType.Insert;
            this.pgInsert.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgInsert.Location = new System.Drawing.Point(3, 3);
            this.pgInsert.Name = "pgInsert";
            this.pgInsert.Size = new System.Drawing.Size(148, 86);
            this.pgInsert.TabIndex = 1;
            // 
            // tabUpdate
            // 
            this.tabUpdate.Controls.Add(this.pgUpdate);
            this.tabUpdate.Location = new System.Drawing.Point(44, 4);
            this.tabUpdate.Name = "tabUpdate";
            this.tabUpdate.Padding = new System.Windows.Forms.Padding(3);
            this.tabUpdate.Size = new System.Drawing.Size(581, 527);
            this.tabUpdate.TabIndex = 11;
            this.tabUpdate.Text = "Update";
            this.tabUpdate.UseVisualStyleBackColor = true;
            // 
            // pgUpdate
            // 
            this.pgUpdate.AutocompleteOptions = null;
            this.pgUpdate.BackColor = System.Drawing.Color.White;
            this.pgUpdate.CrudProcedureType = SelsaRen.Common.Formatting.CRUD.ProcedureType.Update;
            this.pgUpdate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgUpdate.Location = new System.Drawing.Point(3, 3);
            this.pgUpdate.Name = "pgUpdate";
            this.pgUpdate.Size = new System.Drawing.Size(148, 86);
            this.pgUpdate.TabIndex = 2;
            // 
            // tabDelete
            // 
            this.tabDelete.Controls.Add(this.pgDelete);
            this.tabDelete.Location = new System.Drawing.Point(44, 4);
            this.tabDelete.Name = "tabDelete";
            this.tabDelete.Padding = new System.Windows.Forms.Padding(3);
            this.tabDelete.Size = new System.Drawing.Size(581, 527);
            this.tabDelete.TabIndex = 12;
            this.tabDelete.Text = "Delete";
            this.tabDelete.UseVisualStyleBackColor = true;
            // 
            // pgDelete
            // 
            this.pgDelete.AutocompleteOptions = null;
            this.pgDelete.BackColor = System.Drawing.Color.White;
            this.pgDelete.CrudProcedureType = SelsaRen.Common.Formatting.CRUD.ProcedureType.Delete;
            this.pgDelete.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pgDelete.Location = new System.Drawing.Point(3, 3);
            this.pgDelete.Name = "pgDelete";
            this.pgDelete.Size = new System.Drawing.Size(129, 86);
            this.pgDelete.TabIndex = 3;
            // 
            // tabInserts
            // 
            this.tabInserts.AutoScroll = true;
            this.tabInserts.BackColor = System.Drawing.Color.White;
            this.tabInserts.Controls.Add(this.pgInserts);
            this.tabInserts.Location = new System.Drawing.Point(44, 4);
            this.tabInserts.Name = "tabInserts";
            this.tabInserts.Size = new System.Drawing.Size(581, 527);
            this.tabInserts.TabIndex = 2;
            this.tabInserts.TabStop = true;
            this.tabInserts.Text = "Inserts";
            this.tabInserts.MouseEnter += new System.EventHandler(this.TabInsertsMouseEnter);
            // 
            // pgInserts
            // 
            this.pgInserts.AutocompleteOptions = null;
            this.pgInserts.AutoSize = true;
            this.pgInserts.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pgInserts.BackColor = System.Drawing.Color.White;
            this.pgInserts.Dock = System.Windows.Forms.DockStyle.Top;
            this.pgInserts.Location = new System.Drawing.Point(0, 0);
            this.pgInserts.Margin = new System.Windows.Forms.Padding(4);
            this.pgInserts.Name = "pgInserts";
            this.pgInserts.Size = new System.Drawing.Size(118, 513);
            this.pgInserts.TabIndex = 0;
            // 
            // tabHints
            // 
            this.tabHints.Controls.Add(this.panelComments);
            this.tabHints.Location = new System.Drawing.Point(44, 4);
            this.tabHints.Name = "tabHints";
            this.tabHints.Size = new System.Drawing.Size(581, 527);
            this.tabHints.TabIndex = 3;
            this.tabHints.TabStop = true;
            this.tabHints.Text = "Hints";
            // 
            // panelComments
            // 
            this.panelComments.AutoScroll = true;
            this.panelComments.BackColor = System.Drawing.Color.White;
            this.panelComments.Controls.Add(this.pgHints);
            this.panelComments.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panelComments.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.panelComments.Location = new System.Drawing.Point(0, 0);
            this.panelComments.Name = "panelComments";
            this.panelComments.Size = new System.Drawing.Size(116, 92);
            this.panelComments.TabIndex = 0;
            // 
            // pgHints
            // 
            this.pgHints.AutocompleteOptions = null;
            this.pgHints.AutoSize = true;
            this.pgHints.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.pgHints.BackColor = System.Drawing.Color.White;
            this.pgHints.Dock = System.Windows.Forms.DockStyle.Top;
            this.pgHints.Location = new System.Drawing.Point(0, 0);
            this.pgHints.Margin = new System.Windows.Forms.Padding(4);
            this.pgHints.Name = "pgHints";
            this.pgHints.Padding = new System.Windows.Forms.Padding(20, 0, 0, 0);
            this.pgHints.Size = new System.Drawing.Size(99, 219);
            this.pgHints.TabIndex = 0;
            // 
            // tabAliases
            // 
            this.tabAliases.BackColor = System.Drawing.Color.White;
            this.tabAliases.Controls.Add(this.tlpAlias);
            this.tabAliases.Location = new System.Drawing.Point(44, 4);
            this.tabAliases.Name = "tabAliases";
            this.tabAliases.Padding = new System.Windows.Forms.Padding(3);
            this.tabAliases.Size = new System.Drawing.Size(581, 527);
            this.tabAliases.TabIndex = 4;
            this.tabAliases.TabStop = true;
            this.tabAliases.Text = "Aliases";
            // 
            // tlpAlias
            // 
            this.tlpAlias.ColumnCount = 4;
            this.tlpAlias.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAlias.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpAlias.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAlias.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpAlias.Controls.Add(this.labelServerAliases, 0, 0);
            this.tlpAlias.Controls.Add(this.labelDbAliases, 0, 1);
            this.tlpAlias.Controls.Add(this.lblObjectNameAlias, 0, 2);
            this.tlpAlias.Controls.Add(this.lblAliasName, 0, 3);
            this.tlpAlias.Controls.Add(this.dataGridAliases, 0, 5);
            this.tlpAlias.Controls.Add(this.cbServerAliases, 1, 0);
            this.tlpAlias.Controls.Add(this.cbDbAliases, 1, 1);
            this.tlpAlias.Controls.Add(this.txtBoxObjectName, 1, 2);
            this.tlpAlias.Controls.Add(this.txtBoxAliasName, 1, 3);
            this.tlpAlias.Controls.Add(this.btnSave, 2, 4);
            this.tlpAlias.Controls.Add(this.btnRemove, 1, 4);
            this.tlpAlias.Controls.Add(this.btnAdd, 0, 4);
            this.tlpAlias.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpAlias.Location = new System.Drawing.Point(3, 3);
            this.tlpAlias.Name = "tlpAlias";
            this.tlpAlias.RowCount = 6;
            this.tlpAlias.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpAlias.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpAlias.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpAlias.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpAlias.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpAlias.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpAlias.Size = new System.Drawing.Size(110, 86);
            this.tlpAlias.TabIndex = 1;
            // 
            // labelServerAliases
            // 
            this.labelServerAliases.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelServerAliases.AutoSize = true;
            this.labelServerAliases.BackColor = System.Drawing.Color.Transparent;
            this.labelServerAliases.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelServerAliases.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelServerAliases.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.labelServerAliases.Location = new System.Drawing.Point(3, 3);
            this.labelServerAliases.Margin = new System.Windows.Forms.Padding(3);
            this.labelServerAliases.Name = "labelServerAliases";
            this.labelServerAliases.Size = new System.Drawing.Size(41, 22);
            this.labelServerAliases.TabIndex = 0;
            this.labelServerAliases.Text = "Server:";
            this.labelServerAliases.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // labelDbAliases
            // 
            this.labelDbAliases.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.labelDbAliases.AutoSize = true;
            this.labelDbAliases.BackColor = System.Drawing.Color.Transparent;
            this.labelDbAliases.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.labelDbAliases.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.labelDbAliases.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.labelDbAliases.Location = new System.Drawing.Point(3, 31);
            this.labelDbAliases.Margin = new System.Windows.Forms.Padding(3);
            this.labelDbAliases.Name = "labelDbAliases";
            this.labelDbAliases.Size = new System.Drawing.Size(58, 22);
            this.labelDbAliases.TabIndex = 0;
            this.labelDbAliases.Text = "Database:";
            this.labelDbAliases.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblObjectNameAlias
            // 
            this.lblObjectNameAlias.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblObjectNameAlias.AutoSize = true;
            this.lblObjectNameAlias.BackColor = System.Drawing.Color.Transparent;
            this.lblObjectNameAlias.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblObjectNameAlias.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblObjectNameAlias.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblObjectNameAlias.Location = new System.Drawing.Point(3, 59);
            this.lblObjectNameAlias.Margin = new System.Windows.Forms.Padding(3);
            this.lblObjectNameAlias.Name = "lblObjectNameAlias";
            this.lblObjectNameAlias.Size = new System.Drawing.Size(44, 22);
            this.lblObjectNameAlias.TabIndex = 0;
            this.lblObjectNameAlias.Text = "Object:";
            this.lblObjectNameAlias.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // lblAliasName
            // 
            this.lblAliasName.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left)));
            this.lblAliasName.BackColor = System.Drawing.Color.Transparent;
            this.lblAliasName.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblAliasName.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAliasName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.lblAliasName.Location = new System.Drawing.Point(3, 87);
            this.lblAliasName.Margin = new System.Windows.Forms.Padding(3);
            this.lblAliasName.Name = "lblAliasName";
            this.lblAliasName.Size = new System.Drawing.Size(34, 26);
            this.lblAliasName.TabIndex = 0;
            this.lblAliasName.Text = "Alias:";
            this.lblAliasName.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // dataGridAliases
            // 
            this.dataGridAliases.AlternatingRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridAliases.BackColor = System.Drawing.Color.White;
            this.dataGridAliases.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.dataGridAliases.CardBorders = false;
            this.dataGridAliases.CardCaptionFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridAliases.CardCaptionFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridAliases.CardColumnHeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.dataGridAliases.CardColumnHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridAliases.ColumnAutoResize = true;
            this.tlpAlias.SetColumnSpan(this.dataGridAliases, 3);
            this.dataGridAliases.ContextMenuStrip = this.contextMenuAliases;
            this.dataGridAliases.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.dataGridAliases.ControlStyle.ControlColor = System.Drawing.Color.White;
            this.dataGridAliases.ControlStyle.ControlTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridAliases.ControlStyle.HoverBaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.dataGridAliases.ControlStyle.HoverBlendColor = System.Drawing.Color.White;
            this.dataGridAliases.ControlStyle.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.dataGridAliases.ControlStyle.WindowColor = System.Drawing.Color.White;
            this.dataGridAliases.ControlStyle.WindowTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridAliases.DataSource = this.bindingSourceAliases;
            dataGridAliases_DesignTimeLayout.LayoutString = resources.GetString("dataGridAliases_DesignTimeLayout.LayoutString");
            this.dataGridAliases.DesignTimeLayout = dataGridAliases_DesignTimeLayout;
            this.dataGridAliases.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridAliases.FilterRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridAliases.FilterRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridAliases.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.dataGridAliases.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseFocusCellFormatStyle;
            this.dataGridAliases.FocusCellFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.dataGridAliases.FocusCellFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridAliases.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.dataGridAliases.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.dataGridAliases.GridLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.dataGridAliases.GridLines = Janus.Windows.GridEX.GridLines.None;
            this.dataGridAliases.GridLineStyle = Janus.Windows.GridEX.GridLineStyle.Solid;
            this.dataGridAliases.GroupByBoxFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridAliases.GroupByBoxFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridAliases.GroupByBoxInfoFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridAliases.GroupByBoxInfoFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridAliases.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.UseGroupRowFormatStyle;
            this.dataGridAliases.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Flat;
            this.dataGridAliases.HeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.dataGridAliases.HeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridAliases.LinkFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridAliases.LinkFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.dataGridAliases.Location = new System.Drawing.Point(0, 147);
            this.dataGridAliases.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridAliases.Name = "dataGridAliases";
            this.dataGridAliases.NewRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridAliases.NewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridAliases.PreviewRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridAliases.PreviewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.dataGridAliases.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.dataGridAliases.RowCheckStateBehavior = Janus.Windows.GridEX.RowCheckStateBehavior.MultipleSynchronize;
            this.dataGridAliases.RowFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridAliases.RowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridAliases.RowHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridAliases.RowHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridAliases.RowWithErrorsFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridAliases.RowWithErrorsFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(59)))), ((int)(((byte)(29)))));
            this.dataGridAliases.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.dataGridAliases.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridAliases.SelectedInactiveFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.dataGridAliases.SelectedInactiveFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridAliases.Size = new System.Drawing.Size(100, 1);
            this.dataGridAliases.TabIndex = 3;
            this.dataGridAliases.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
            this.dataGridAliases.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridAliases.ThemedAreas = Janus.Windows.GridEX.ThemedArea.None;
            this.dataGridAliases.TotalRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridAliases.TotalRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridAliases.TreeLines = false;
            this.dataGridAliases.RowCountChanged += new System.EventHandler(this.dataGridAliases_RowCountChanged);
            this.dataGridAliases.Click += new System.EventHandler(this.DataGridAliasesClick);
            // 
            // cbServerAliases
            // 
            this.cbServerAliases.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbServerAliases.BackColor = System.Drawing.Color.White;
            this.cbServerAliases.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.tlpAlias.SetColumnSpan(this.cbServerAliases, 2);
            this.cbServerAliases.ControlAppearance.ButtonAppearance = Janus.Windows.EditControls.ButtonAppearance.FlatBorderless;
            this.cbServerAliases.ControlAppearance.ControlColor = System.Drawing.Color.White;
            this.cbServerAliases.ControlAppearance.ControlTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.cbServerAliases.ControlAppearance.HoverBaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.cbServerAliases.ControlAppearance.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.cbServerAliases.ControlAppearance.WindowColor = System.Drawing.Color.White;
            this.cbServerAliases.ControlAppearance.WindowTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.cbServerAliases.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.cbServerAliases.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbServerAliases.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.cbServerAliases.Location = new System.Drawing.Point(77, 3);
            this.cbServerAliases.MaximumSize = new System.Drawing.Size(200, 0);
            this.cbServerAliases.Name = "cbServerAliases";
            this.cbServerAliases.SelectedItemFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.cbServerAliases.SelectedItemFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.cbServerAliases.Size = new System.Drawing.Size(20, 22);
            this.cbServerAliases.StateStyles.DisabledFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.cbServerAliases.StateStyles.DisabledFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.cbServerAliases.StateStyles.FormatStyle.BackColor = System.Drawing.Color.White;
            this.cbServerAliases.StateStyles.FormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.cbServerAliases.StateStyles.PressedFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.cbServerAliases.StateStyles.PressedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.cbServerAliases.StateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.cbServerAliases.StateStyles.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.cbServerAliases.TabIndex = 0;
            this.cbServerAliases.UseCompatibleTextRendering = false;
            this.cbServerAliases.UseThemes = false;
            this.cbServerAliases.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.cbServerAliases.TextChanged += new System.EventHandler(this.ComboServerAliasesTextChanged);
            this.cbServerAliases.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CbServerCacheKeyPress);
            this.cbServerAliases.Leave += new System.EventHandler(this.cbServerAliases_Leave);
            // 
            // cbDbAliases
            // 
            this.cbDbAliases.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbDbAliases.BackColor = System.Drawing.Color.White;
            this.cbDbAliases.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.tlpAlias.SetColumnSpan(this.cbDbAliases, 2);
            this.cbDbAliases.ControlAppearance.ButtonAppearance = Janus.Windows.EditControls.ButtonAppearance.FlatBorderless;
            this.cbDbAliases.ControlAppearance.ControlColor = System.Drawing.Color.White;
            this.cbDbAliases.ControlAppearance.ControlTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.cbDbAliases.ControlAppearance.HoverBaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.cbDbAliases.ControlAppearance.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.cbDbAliases.ControlAppearance.WindowColor = System.Drawing.Color.White;
            this.cbDbAliases.ControlAppearance.WindowTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.cbDbAliases.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.cbDbAliases.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cbDbAliases.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.cbDbAliases.Location = new System.Drawing.Point(77, 31);
            this.cbDbAliases.MaximumSize = new System.Drawing.Size(200, 0);
            this.cbDbAliases.Name = "cbDbAliases";
            this.cbDbAliases.SelectedItemFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.cbDbAliases.SelectedItemFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.cbDbAliases.Size = new System.Drawing.Size(20, 22);
            this.cbDbAliases.StateStyles.DisabledFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.cbDbAliases.StateStyles.DisabledFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.cbDbAliases.StateStyles.FormatStyle.BackColor = System.Drawing.Color.White;
            this.cbDbAliases.StateStyles.FormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.cbDbAliases.StateStyles.PressedFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.cbDbAliases.StateStyles.PressedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.cbDbAliases.StateStyles.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.cbDbAliases.StateStyles.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.cbDbAliases.TabIndex = 0;
            this.cbDbAliases.UseCompatibleTextRendering = false;
            this.cbDbAliases.UseThemes = false;
            this.cbDbAliases.VisualStyle = Janus.Windows.UI.VisualStyle.Office2003;
            this.cbDbAliases.SelectedIndexChanged += new System.EventHandler(this.ComboDbAliasesSelectedIndexChanged);
            this.cbDbAliases.TextChanged += new System.EventHandler(this.ComboDbAliasesTextChanged);
            this.cbDbAliases.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.CbServerCacheKeyPress);
            // 
            // txtBoxObjectName
            // 
            this.txtBoxObjectName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBoxObjectName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.tlpAlias.SetColumnSpan(this.txtBoxObjectName, 2);
            this.txtBoxObjectName.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.txtBoxObjectName.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.txtBoxObjectName.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.txtBoxObjectName.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.txtBoxObjectName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.txtBoxObjectName.Location = new System.Drawing.Point(77, 59);
            this.txtBoxObjectName.MaximumSize = new System.Drawing.Size(200, 0);
            this.txtBoxObjectName.Name = "txtBoxObjectName";
            this.txtBoxObjectName.Size = new System.Drawing.Size(20, 22);
            this.txtBoxObjectName.TabIndex = 0;
            this.txtBoxObjectName.TextChanged += new System.EventHandler(this.txtBoxObjectName_TextChanged);
            // 
            // txtBoxAliasName
            // 
            this.txtBoxAliasName.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.txtBoxAliasName.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.tlpAlias.SetColumnSpan(this.txtBoxAliasName, 2);
            this.txtBoxAliasName.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.txtBoxAliasName.DisabledBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(246)))), ((int)(((byte)(246)))), ((int)(((byte)(246)))));
            this.txtBoxAliasName.DisabledForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(160)))), ((int)(((byte)(160)))), ((int)(((byte)(160)))));
            this.txtBoxAliasName.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.txtBoxAliasName.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.txtBoxAliasName.Location = new System.Drawing.Point(77, 89);
            this.txtBoxAliasName.MaximumSize = new System.Drawing.Size(200, 0);
            this.txtBoxAliasName.Name = "txtBoxAliasName";
            this.txtBoxAliasName.Size = new System.Drawing.Size(20, 22);
            this.txtBoxAliasName.TabIndex = 0;
            this.txtBoxAliasName.TextChanged += new System.EventHandler(this.txtBoxAliasName_TextChanged);
            // 
            // btnSave
            // 
            this.btnSave.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnSave.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnSave.BackColor = System.Drawing.Color.Transparent;
            this.btnSave.Location = new System.Drawing.Point(172, 119);
            this.btnSave.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btnSave.MaximumSize = new System.Drawing.Size(73, 25);
            this.btnSave.MinimumSize = new System.Drawing.Size(73, 25);
            this.btnSave.Name = "btnSave";
            this.btnSave.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnSave.ReducedSpacing = true;
            this.btnSave.Size = new System.Drawing.Size(73, 25);
            this.btnSave.TabIndex = 8;
            this.btnSave.Tag = "Save";
            this.btnSave.Text = "Save";
            this.btnSave.ToolTip = null;
            this.btnSave.Click += new System.EventHandler(this.btnSave_Click);
            // 
            // btnRemove
            // 
            this.btnRemove.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnRemove.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnRemove.BackColor = System.Drawing.Color.Transparent;
            this.btnRemove.Location = new System.Drawing.Point(77, 119);
            this.btnRemove.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btnRemove.MaximumSize = new System.Drawing.Size(92, 25);
            this.btnRemove.MinimumSize = new System.Drawing.Size(92, 25);
            this.btnRemove.Name = "btnRemove";
            this.btnRemove.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnRemove.ReducedSpacing = true;
            this.btnRemove.Size = new System.Drawing.Size(92, 25);
            this.btnRemove.TabIndex = 7;
            this.btnRemove.Tag = "Remove";
            this.btnRemove.Text = "Delete";
            this.btnRemove.ToolTip = null;
            this.btnRemove.Click += new System.EventHandler(this.ToolStripButtonRemoveAliasClick);
            // 
            // btnAdd
            // 
            this.btnAdd.Anchor = System.Windows.Forms.AnchorStyles.Left;
            this.btnAdd.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnAdd.BackColor = System.Drawing.Color.Transparent;
            this.btnAdd.Location = new System.Drawing.Point(3, 119);
            this.btnAdd.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.btnAdd.MaximumSize = new System.Drawing.Size(75, 25);
            this.btnAdd.MinimumSize = new System.Drawing.Size(71, 25);
            this.btnAdd.Name = "btnAdd";
            this.btnAdd.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnAdd.ReducedSpacing = true;
            this.btnAdd.Size = new System.Drawing.Size(71, 25);
            this.btnAdd.TabIndex = 6;
            this.btnAdd.Tag = "Add";
            this.btnAdd.Text = "Add";
            this.btnAdd.ToolTip = null;
            this.btnAdd.Click += new System.EventHandler(this.ToolStripBtnAddAliasClick);
            // 
            // tabSchemaCache
            // 
            this.tabSchemaCache.BackColor = System.Drawing.Color.White;
            this.tabSchemaCache.Controls.Add(this.tlpSchema);
            this.tabSchemaCache.Location = new System.Drawing.Point(44, 4);
            this.tabSchemaCache.Name = "tabSchemaCache";
            this.tabSchemaCache.Padding = new System.Windows.Forms.Padding(3);
            this.tabSchemaCache.Size = new System.Drawing.Size(581, 527);
            this.tabSchemaCache.TabIndex = 4;
            this.tabSchemaCache.TabStop = true;
            this.tabSchemaCache.Text = "Schema Cache";
            // 
            // tlpSchema
            // 
            this.tlpSchema.ColumnCount = 5;
            this.tlpSchema.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            this.tlpSchema.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpSchema.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.tlpSchema.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSchema.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 10F));
            this.tlpSchema.Controls.Add(this.dataGridCache, 0, 2);
            this.tlpSchema.Controls.Add(this.btnUnload, 2, 1);
            this.tlpSchema.Controls.Add(this.cbServerCache, 1, 0);
            this.tlpSchema.Controls.Add(this.lblSrvSchemaCache, 0, 0);
            this.tlpSchema.Controls.Add(this.btnRefresh, 0, 1);
            this.tlpSchema.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tlpSchema.Location = new System.Drawing.Point(3, 3);
            this.tlpSchema.Name = "tlpSchema";
            this.tlpSchema.RowCount = 3;
            this.tlpSchema.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpSchema.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tlpSchema.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tlpSchema.Size = new System.Drawing.Size(91, 86);
            this.tlpSchema.TabIndex = 1;
            // 
            // dataGridCache
            // 
            this.dataGridCache.AllowEdit = Janus.Windows.GridEX.InheritableBoolean.True;
            this.dataGridCache.AlternatingRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridCache.BackColor = System.Drawing.Color.White;
            this.dataGridCache.BorderStyle = Janus.Windows.GridEX.BorderStyle.Flat;
            this.dataGridCache.CardBorders = false;
            this.dataGridCache.CardCaptionFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridCache.CardCaptionFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridCache.CardColumnHeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.dataGridCache.CardColumnHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridCache.ColumnAutoResize = true;
            this.tlpSchema.SetColumnSpan(this.dataGridCache, 4);
            this.dataGridCache.ContextMenuStrip = this.contextMenuCache;
            this.dataGridCache.ControlStyle.ButtonAppearance = Janus.Windows.GridEX.ButtonAppearance.FlatBorderless;
            this.dataGridCache.ControlStyle.ControlColor = System.Drawing.Color.White;
            this.dataGridCache.ControlStyle.ControlTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridCache.ControlStyle.HoverBaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.dataGridCache.ControlStyle.HoverBlendColor = System.Drawing.Color.White;
            this.dataGridCache.ControlStyle.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.dataGridCache.ControlStyle.WindowColor = System.Drawing.Color.White;
            this.dataGridCache.ControlStyle.WindowTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridCache.DataSource = this.bindingSourceCache;
            dataGridCache_DesignTimeLayout.LayoutString = resources.GetString("dataGridCache_DesignTimeLayout.LayoutString");
            this.dataGridCache.DesignTimeLayout = dataGridCache_DesignTimeLayout;
            this.dataGridCache.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridCache.FilterRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridCache.FilterRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridCache.FlatBorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(171)))), ((int)(((byte)(171)))), ((int)(((byte)(171)))));
            this.dataGridCache.FocusCellDisplayMode = Janus.Windows.GridEX.FocusCellDisplayMode.UseFocusCellFormatStyle;
            this.dataGridCache.FocusCellFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.dataGridCache.FocusCellFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridCache.FocusStyle = Janus.Windows.GridEX.FocusStyle.Solid;
            this.dataGridCache.Font = new System.Drawing.Font("Segoe UI", 8.25F);
            this.dataGridCache.GridLineColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.dataGridCache.GridLines = Janus.Windows.GridEX.GridLines.None;
            this.dataGridCache.GridLineStyle = Janus.Windows.GridEX.GridLineStyle.Solid;
            this.dataGridCache.GroupByBoxFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridCache.GroupByBoxFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridCache.GroupByBoxInfoFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridCache.GroupByBoxInfoFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridCache.GroupRowVisualStyle = Janus.Windows.GridEX.GroupRowVisualStyle.UseGroupRowFormatStyle;
            this.dataGridCache.HeaderFormatStyle.Appearance = Janus.Windows.GridEX.Appearance.Flat;
            this.dataGridCache.HeaderFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(234)))), ((int)(((byte)(234)))), ((int)(((byte)(234)))));
            this.dataGridCache.HeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridCache.LinkFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridCache.LinkFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(43)))), ((int)(((byte)(87)))), ((int)(((byte)(154)))));
            this.dataGridCache.Location = new System.Drawing.Point(0, 57);
            this.dataGridCache.Margin = new System.Windows.Forms.Padding(0);
            this.dataGridCache.Name = "dataGridCache";
            this.dataGridCache.NewRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridCache.NewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridCache.PreviewRowFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridCache.PreviewRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(200)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.dataGridCache.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.dataGridCache.RowCheckStateBehavior = Janus.Windows.GridEX.RowCheckStateBehavior.MultipleSynchronize;
            this.dataGridCache.RowFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridCache.RowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridCache.RowHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridCache.RowHeaderFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridCache.RowWithErrorsFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridCache.RowWithErrorsFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(184)))), ((int)(((byte)(59)))), ((int)(((byte)(29)))));
            this.dataGridCache.SelectedFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.dataGridCache.SelectedFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridCache.SelectedInactiveFormatStyle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.dataGridCache.SelectedInactiveFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
            this.dataGridCache.Size = new System.Drawing.Size(81, 29);
            this.dataGridCache.TabIndex = 2;
            this.dataGridCache.TabKeyBehavior = Janus.Windows.GridEX.TabKeyBehavior.ControlNavigation;
            this.dataGridCache.TableHeaderFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridCache.ThemedAreas = Janus.Windows.GridEX.ThemedArea.None;
            this.dataGridCache.TotalRowFormatStyle.BackColor = System.Drawing.Color.White;
            this.dataGridCache.TotalRowFormatStyle.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.dataGridCache.TreeLines = false;
            this.dataGridCache.RowCountChanged += new System.EventHandler(this.dataGridCache_RowCountChanged);
            // 
            // btnUnload
            // 
            this.btnUnload.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.btnUnload.BackColor = System.Drawing.Color.Transparent;
            this.btnUnload.Location = new System.Drawing.Point(91, 29);
            this.btnUnload.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.btnUnload.MaximumSize = new System.Drawing.Size(87, 25);
            this.btnUnload.MinimumSize = new System.Drawing.Size(87, 25);
            this.btnUnload.Name = "btnUnload";
            this.btnUnload.Padding = new System.Windows.Forms.Padding(2, 2, 0, 0);
            this.btnUnload.ReducedSpacing = true;
            this.btnUnload.Size = new System.Drawing.Size(87, 25);
            this.btnUnload.TabIndex = 7;
            this.btnUnload.Tag = "Unload";
            this.btnUnload.Text = "Clear";
            this.btnUnload.TitleImage = ((System.Drawing.Image)(resources.GetObject("btnUnload.TitleImage")));
            this.btnUnload.ToolTip = null;
            this.btnUnload.Click += new System.EventHandler(this.ToolStripCacheUnloadClick);
            // 
            // cbServerCache
            // 
            this.cbServerCache.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.cbServerCache.AutoSize = false;
            this.cbServerCache.BackColor = System.Drawing.Color.White;
            this.cbServerCache.BorderStyle = Janus.Windows.UI.BorderStyle.Flat;
            this.tlpSchema.SetColumnSpan(this.cbServerCache, 2);
            this.cbServerCache.ControlAppearance.ButtonAppearance = Janus.Windows.EditControls.ButtonAppearance.FlatBorderless;
            this.cbServerCache.ControlAppearance.ControlColor = System.Drawing.Color.White;
            this.cbServerCache.ControlAppearance.ControlTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(68)))), ((int)(((byte)(68)))), ((int)(((byte)(68)))));
            this.cbServerCache.ControlAppearance.HoverBaseColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.cbServerCache.ControlAppearance.ScrollBarColor = System.Drawing.Color.FromArgb(((int)(((byte)(223)))), ((int)(((byte)(223)))), ((int)(((byte)(223)))));
            this.cbServerCache.ControlAppearance.WindowColor = System.Drawing.Color.White;
            this.cbServerCache.ControlAppearance.WindowTextColor = System.Drawing.Color.FromArgb(((int)(((byte)(38)))), ((int)(((byte)(38)))), ((int)(((byte)(38)))));
        }
    }
}
