using SelsaRen.Manage.Shared.Properties;

namespace SelsaRen.Manage.UI.Controls
{
    partial class DocumentationOutputControl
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
            this.components = new System.ComponentModel.Container();
            DevExpress.XtraEditors.Controls.EditorButtonImageOptions editorButtonImageOptions1 = new DevExpress.XtraEditors.Controls.EditorButtonImageOptions();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject1 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject2 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject3 = new DevExpress.Utils.SerializableAppearanceObject();
            DevExpress.Utils.SerializableAppearanceObject serializableAppearanceObject4 = new DevExpress.Utils.SerializableAppearanceObject();
            this.behaviorManager1 = new DevExpress.Utils.Behaviors.BehaviorManager(this.components);
            this.lciRoot = new DevExpress.XtraLayout.LayoutControl();
            this.cmbFileFormat = new DevExpress.XtraEditors.ComboBoxEdit();
            this.labelControl1 = new DevExpress.XtraEditors.LabelControl();
            this.lblPreview = new DevExpress.XtraEditors.LabelControl();
            this.lblFolderl = new DevExpress.XtraEditors.LabelControl();
            this.lblVariables = new DevExpress.XtraEditors.LabelControl();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            this.cmbPageSize = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmbOrientation = new DevExpress.XtraEditors.ComboBoxEdit();
            this.cmbFont = new DevExpress.XtraEditors.ComboBoxEdit();
            this.txtText = new DevExpress.XtraEditors.TextEdit();
            this.cmbCustomText = new DevExpress.XtraEditors.ComboBoxEdit();
            this.axVariablesFilename = new SelsaRen.Common.UI.Controls.AxVariables();
            this.gtCustomText = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.btnEditFolder = new DevExpress.XtraEditors.ButtonEdit();
            this.gtGeneral = new SelsaRen.Common.UI.Controls.GroupTitle();
            this.lblEmpty = new DevExpress.XtraEditors.LabelControl();
            this.lblEmpty1 = new DevExpress.XtraEditors.LabelControl();
            this.lblEmpty2 = new DevExpress.XtraEditors.LabelControl();
            this.lblEmpty21 = new DevExpress.XtraEditors.LabelControl();
            this.Root = new DevExpress.XtraLayout.LayoutControlGroup();
            this.layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciFolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCustomTextL = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciAxVariables = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCustomText = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciText = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciFont = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciWebBrowser = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciFilename = new DevExpress.XtraLayout.LayoutControlItem();
            this.lblFolder = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciPreview = new DevExpress.XtraLayout.LayoutControlItem();
            this.emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            this.simpleLabelItem1 = new DevExpress.XtraLayout.SimpleLabelItem();
            this.lciEmpty = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciLabelFileFormat = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciCmbFileFormat = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciOrientation = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciSize = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciEmpty1 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciEmpty2 = new DevExpress.XtraLayout.LayoutControlItem();
            this.lciEmpty3 = new DevExpress.XtraLayout.LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRoot)).BeginInit();
            this.lciRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFileFormat.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPageSize.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbOrientation.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFont.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCustomText.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditFolder.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCustomTextL)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAxVariables)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCustomText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciText)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFont)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciWebBrowser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilename)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFolder)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmpty)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLabelFileFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCmbFileFormat)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOrientation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSize)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmpty1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmpty2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmpty3)).BeginInit();
            this.SuspendLayout();
            // 
            // lciRoot
            // 
            this.lciRoot.Controls.Add(this.cmbFileFormat);
            this.lciRoot.Controls.Add(this.labelControl1);
            this.lciRoot.Controls.Add(this.lblPreview);
            this.lciRoot.Controls.Add(this.lblFolderl);
            this.lciRoot.Controls.Add(this.lblVariables);
            this.lciRoot.Controls.Add(this.webBrowser);
            this.lciRoot.Controls.Add(this.cmbPageSize);
            this.lciRoot.Controls.Add(this.cmbOrientation);
            this.lciRoot.Controls.Add(this.cmbFont);
            this.lciRoot.Controls.Add(this.txtText);
            this.lciRoot.Controls.Add(this.cmbCustomText);
            this.lciRoot.Controls.Add(this.axVariablesFilename);
            this.lciRoot.Controls.Add(this.gtCustomText);
            this.lciRoot.Controls.Add(this.btnEditFolder);
            this.lciRoot.Controls.Add(this.gtGeneral);
            this.lciRoot.Controls.Add(this.lblEmpty);
            this.lciRoot.Controls.Add(this.lblEmpty1);
            this.lciRoot.Controls.Add(this.lblEmpty2);
            this.lciRoot.Controls.Add(this.lblEmpty21);
            this.lciRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lciRoot.Location = new System.Drawing.Point(0, 0);
            this.lciRoot.Name = "lciRoot";
            this.lciRoot.Root = this.Root;
            this.lciRoot.Size = new System.Drawing.Size(381, 370);
            this.lciRoot.TabIndex = 0;
            this.lciRoot.Text = "layoutControl1";
            // 
            // cmbFileFormat
            // 
            this.cmbFileFormat.Location = new System.Drawing.Point(92, 46);
            this.cmbFileFormat.Margin = new System.Windows.Forms.Padding(0, 3, 3, 3);
            this.cmbFileFormat.Name = "cmbFileFormat";
            this.cmbFileFormat.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbFileFormat.Size = new System.Drawing.Size(286, 20);
            this.cmbFileFormat.StyleController = this.lciRoot;
            this.cmbFileFormat.TabIndex = 6;
            // 
            // labelControl1
            // 
            this.labelControl1.Location = new System.Drawing.Point(22, 46);
            this.labelControl1.Name = "labelControl1";
            this.labelControl1.Size = new System.Drawing.Size(64, 20);
            this.labelControl1.StyleController = this.lciRoot;
            this.labelControl1.TabIndex = 29;
            this.labelControl1.Text = "File format:";
            // 
            // lblPreview
            // 
            this.lblPreview.Location = new System.Drawing.Point(161, 260);
            this.lblPreview.Name = "lblPreview";
            this.lblPreview.Size = new System.Drawing.Size(218, 10);
            this.lblPreview.StyleController = this.lciRoot;
            this.lblPreview.TabIndex = 28;
            this.lblPreview.Text = "Preview:";
            // 
            // lblFolderl
            // 
            this.lblFolderl.Location = new System.Drawing.Point(22, 70);
            this.lblFolderl.Name = "lblFolderl";
            this.lblFolderl.Size = new System.Drawing.Size(64, 20);
            this.lblFolderl.StyleController = this.lciRoot;
            this.lblFolderl.TabIndex = 27;
            this.lblFolderl.Text = "FolderName:";
            // 
            // lblVariables
            // 
            this.lblVariables.Location = new System.Drawing.Point(22, 92);
            this.lblVariables.Name = "lblVariables";
            this.lblVariables.Size = new System.Drawing.Size(64, 31);
            this.lblVariables.StyleController = this.lciRoot;
            this.lblVariables.TabIndex = 25;
            this.lblVariables.Text = "Filename:";
            // 
            // webBrowser
            // 
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(161, 274);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.ScriptErrorsSuppressed = true;
            this.webBrowser.ScrollBarsEnabled = false;
            this.webBrowser.Size = new System.Drawing.Size(218, 60);
            this.webBrowser.TabIndex = 20;
            // 
            // cmbPageSize
            // 
            this.cmbPageSize.Location = new System.Drawing.Point(88, 192);
            this.cmbPageSize.Name = "cmbPageSize";
            this.cmbPageSize.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbPageSize.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbPageSize.Size = new System.Drawing.Size(59, 20);
            this.cmbPageSize.StyleController = this.lciRoot;
            this.cmbPageSize.TabIndex = 19;
            this.cmbPageSize.SelectedValueChanged += new System.EventHandler(this.cmbPageSize_SelectedValueChanged);
            // 
            // cmbOrientation
            // 
            this.cmbOrientation.Location = new System.Drawing.Point(88, 168);
            this.cmbOrientation.Name = "cmbOrientation";
            this.cmbOrientation.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbOrientation.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbOrientation.Size = new System.Drawing.Size(59, 20);
            this.cmbOrientation.StyleController = this.lciRoot;
            this.cmbOrientation.TabIndex = 18;
            this.cmbOrientation.SelectedValueChanged += new System.EventHandler(this.cmbOrientation_SelectedValueChanged);
            // 
            // cmbFont
            // 
            this.cmbFont.Location = new System.Drawing.Point(88, 308);
            this.cmbFont.Name = "cmbFont";
            this.cmbFont.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbFont.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbFont.Size = new System.Drawing.Size(59, 20);
            this.cmbFont.StyleController = this.lciRoot;
            this.cmbFont.TabIndex = 17;
            this.cmbFont.SelectedValueChanged += new System.EventHandler(this.cmbFont_SelectedValueChanged);
            // 
            // txtText
            // 
            this.txtText.Location = new System.Drawing.Point(88, 284);
            this.txtText.Name = "txtText";
            this.txtText.Size = new System.Drawing.Size(59, 20);
            this.txtText.StyleController = this.lciRoot;
            this.txtText.TabIndex = 16;
            this.txtText.EditValueChanged += new System.EventHandler(this.txtText_EditValueChanged);
            // 
            // cmbCustomText
            // 
            this.cmbCustomText.Location = new System.Drawing.Point(88, 260);
            this.cmbCustomText.Name = "cmbCustomText";
            this.cmbCustomText.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Combo)});
            this.cmbCustomText.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            this.cmbCustomText.Size = new System.Drawing.Size(59, 20);
            this.cmbCustomText.StyleController = this.lciRoot;
            this.cmbCustomText.TabIndex = 15;
            this.cmbCustomText.SelectedValueChanged += new System.EventHandler(this.cmbCustomText_SelectedValueChanged);
            // 
            // axVariablesFilename
            // 
            this.axVariablesFilename.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.axVariablesFilename.Location = new System.Drawing.Point(90, 94);
            this.axVariablesFilename.Margin = new System.Windows.Forms.Padding(0, 0, 1, 3);
            this.axVariablesFilename.Name = "axVariablesFilename";
            this.axVariablesFilename.Size = new System.Drawing.Size(291, 70);
            this.axVariablesFilename.TabIndex = 14;
            // 
            // gtCustomText
            // 
            this.gtCustomText.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtCustomText.BottomSpacing = true;
            this.gtCustomText.Image = null;
            this.gtCustomText.Location = new System.Drawing.Point(2, 216);
            this.gtCustomText.Margin = new System.Windows.Forms.Padding(8);
            this.gtCustomText.Name = "gtCustomText";
            this.gtCustomText.Size = new System.Drawing.Size(377, 40);
            this.gtCustomText.TabIndex = 13;
            this.gtCustomText.Title = "Custom text:";
            this.gtCustomText.TopSpacing = true;
            // 
            // btnEditFolder
            // 
            this.btnEditFolder.Location = new System.Drawing.Point(92, 70);
            this.btnEditFolder.Name = "btnEditFolder";
            this.btnEditFolder.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Glyph, "", -1, true, true, false, editorButtonImageOptions1, new DevExpress.Utils.KeyShortcut(System.Windows.Forms.Keys.None), serializableAppearanceObject1, serializableAppearanceObject2, serializableAppearanceObject3, serializableAppearanceObject4, "", ((object)((short)(0))), ((DevExpress.Utils.SuperToolTip)(null)), DevExpress.Utils.ToolTipAnchor.Default)});
            this.btnEditFolder.RightToLeft = System.Windows.Forms.RightToLeft.No;
            this.btnEditFolder.Size = new System.Drawing.Size(286, 20);
            this.btnEditFolder.StyleController = this.lciRoot;
            this.btnEditFolder.TabIndex = 6;
            this.btnEditFolder.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(this.btnEditFolder_ButtonClick);
            // 
            // gtGeneral
            // 
            this.gtGeneral.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            this.gtGeneral.BottomSpacing = true;
            this.gtGeneral.Image = null;
            this.gtGeneral.Location = new System.Drawing.Point(2, 4);
            this.gtGeneral.Margin = new System.Windows.Forms.Padding(8);
            this.gtGeneral.Name = "gtGeneral";
            this.gtGeneral.Size = new System.Drawing.Size(377, 38);
            this.gtGeneral.TabIndex = 4;
            this.gtGeneral.Title = "General";
            this.gtGeneral.TopSpacing = false;
            // 
            // lblEmpty
            // 
            this.lblEmpty.Location = new System.Drawing.Point(2, 344);
            this.lblEmpty.Name = "lblEmpty";
            this.lblEmpty.Size = new System.Drawing.Size(377, 24);
            this.lblEmpty.StyleController = this.lciRoot;
            this.lblEmpty.TabIndex = 28;
            // 
            // lblEmpty1
            // 
            this.lblEmpty1.Location = new System.Drawing.Point(2, 338);
            this.lblEmpty1.Name = "lblEmpty1";
            this.lblEmpty1.Size = new System.Drawing.Size(377, 2);
            this.lblEmpty1.StyleController = this.lciRoot;
            this.lblEmpty1.TabIndex = 28;
            // 
            // lblEmpty2
            // 
            this.lblEmpty2.Location = new System.Drawing.Point(151, 192);
            this.lblEmpty2.Name = "lblEmpty2";
            this.lblEmpty2.Size = new System.Drawing.Size(228, 20);
            this.lblEmpty2.StyleController = this.lciRoot;
            this.lblEmpty2.TabIndex = 28;
            // 
            // lblEmpty21
            // 
            this.lblEmpty21.Location = new System.Drawing.Point(151, 168);
            this.lblEmpty21.Name = "lblEmpty21";
            this.lblEmpty21.Size = new System.Drawing.Size(228, 20);
            this.lblEmpty21.StyleController = this.lciRoot;
            this.lblEmpty21.TabIndex = 28;
            // 
            // Root
            // 
            this.Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.Root.GroupBordersVisible = false;
            this.Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            this.layoutControlItem1,
            this.lciFolder,
            this.lciCustomTextL,
            this.lciAxVariables,
            this.lciCustomText,
            this.lciText,
            this.lciFont,
            this.lciWebBrowser,
            this.lciFilename,
            this.lblFolder,
            this.lciPreview,
            this.emptySpaceItem4,
            this.simpleLabelItem1,
            this.lciEmpty,
            this.lciLabelFileFormat,
            this.lciCmbFileFormat,
            this.lciOrientation,
            this.lciSize,
            this.lciEmpty1,
            this.lciEmpty2,
            this.lciEmpty3});
            this.Root.Name = "Root";
            this.Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.Root.Size = new System.Drawing.Size(381, 370);
            this.Root.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.gtGeneral;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.MinSize = new System.Drawing.Size(1, 44);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 4, 2);
            this.layoutControlItem1.Size = new System.Drawing.Size(381, 44);
            this.layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // lciFolder
            // 
            this.lciFolder.Control = this.btnEditFolder;
            this.lciFolder.Location = new System.Drawing.Point(88, 68);
            this.lciFolder.MinSize = new System.Drawing.Size(54, 24);
            this.lciFolder.Name = "lciFolder";
            this.lciFolder.Size = new System.Drawing.Size(293, 24);
            this.lciFolder.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciFolder.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 1, 0, 0);
            this.lciFolder.Text = "FolderName:";
            this.lciFolder.TextSize = new System.Drawing.Size(0, 0);
            this.lciFolder.TextVisible = false;
            // 
            // lciCustomTextL
            // 
            this.lciCustomTextL.Control = this.gtCustomText;
            this.lciCustomTextL.Location = new System.Drawing.Point(0, 214);
            this.lciCustomTextL.MaxSize = new System.Drawing.Size(0, 44);
            this.lciCustomTextL.MinSize = new System.Drawing.Size(1, 44);
            this.lciCustomTextL.Name = "lciCustomTextL";
            this.lciCustomTextL.Size = new System.Drawing.Size(381, 44);
            this.lciCustomTextL.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCustomTextL.TextSize = new System.Drawing.Size(0, 0);
            this.lciCustomTextL.TextVisible = false;
            // 
            // lciAxVariables
            // 
            this.lciAxVariables.Control = this.axVariablesFilename;
            this.lciAxVariables.Location = new System.Drawing.Point(88, 92);
            this.lciAxVariables.MaxSize = new System.Drawing.Size(0, 74);
            this.lciAxVariables.MinSize = new System.Drawing.Size(1, 74);
            this.lciAxVariables.Name = "lciAxVariables";
            this.lciAxVariables.Size = new System.Drawing.Size(293, 74);
            this.lciAxVariables.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciAxVariables.Spacing = new DevExpress.XtraLayout.Utils.Padding(0, -2, 0, 0);
            this.lciAxVariables.TextSize = new System.Drawing.Size(0, 0);
            this.lciAxVariables.TextVisible = false;
            // 
            // lciCustomText
            // 
            this.lciCustomText.Control = this.cmbCustomText;
            this.lciCustomText.Location = new System.Drawing.Point(0, 258);
            this.lciCustomText.MaxSize = new System.Drawing.Size(0, 24);
            this.lciCustomText.MinSize = new System.Drawing.Size(120, 24);
            this.lciCustomText.Name = "lciCustomText";
            this.lciCustomText.Size = new System.Drawing.Size(149, 24);
            this.lciCustomText.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciCustomText.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciCustomText.Text = "Custom text:";
            this.lciCustomText.TextSize = new System.Drawing.Size(63, 13);
            // 
            // lciText
            // 
            this.lciText.Control = this.txtText;
            this.lciText.Location = new System.Drawing.Point(0, 282);
            this.lciText.MaxSize = new System.Drawing.Size(0, 24);
            this.lciText.MinSize = new System.Drawing.Size(120, 24);
            this.lciText.Name = "lciText";
            this.lciText.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 4);
            this.lciText.Size = new System.Drawing.Size(149, 24);
            this.lciText.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciText.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciText.Text = "Text:";
            this.lciText.TextSize = new System.Drawing.Size(63, 13);
            // 
            // lciFont
            // 
            this.lciFont.Control = this.cmbFont;
            this.lciFont.Location = new System.Drawing.Point(0, 306);
            this.lciFont.MaxSize = new System.Drawing.Size(0, 48);
            this.lciFont.MinSize = new System.Drawing.Size(120, 24);
            this.lciFont.Name = "lciFont";
            this.lciFont.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 2, 1);
            this.lciFont.Size = new System.Drawing.Size(149, 30);
            this.lciFont.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciFont.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 25);
            this.lciFont.Text = "Font:";
            this.lciFont.TextSize = new System.Drawing.Size(63, 13);
            // 
            // lciWebBrowser
            // 
            this.lciWebBrowser.Control = this.webBrowser;
            this.lciWebBrowser.Location = new System.Drawing.Point(159, 272);
            this.lciWebBrowser.MinSize = new System.Drawing.Size(24, 24);
            this.lciWebBrowser.Name = "lciWebBrowser";
            this.lciWebBrowser.Size = new System.Drawing.Size(222, 64);
            this.lciWebBrowser.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciWebBrowser.TextSize = new System.Drawing.Size(0, 0);
            this.lciWebBrowser.TextVisible = false;
            // 
            // lciFilename
            // 
            this.lciFilename.Control = this.lblVariables;
            this.lciFilename.Location = new System.Drawing.Point(0, 92);
            this.lciFilename.MaxSize = new System.Drawing.Size(88, 44);
            this.lciFilename.MinSize = new System.Drawing.Size(88, 17);
            this.lciFilename.Name = "lciFilename";
            this.lciFilename.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 13);
            this.lciFilename.Size = new System.Drawing.Size(88, 44);
            this.lciFilename.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciFilename.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciFilename.TextSize = new System.Drawing.Size(0, 0);
            this.lciFilename.TextVisible = false;
            // 
            // lblFolder
            // 
            this.lblFolder.Control = this.lblFolderl;
            this.lblFolder.Location = new System.Drawing.Point(0, 68);
            this.lblFolder.MaxSize = new System.Drawing.Size(88, 29);
            this.lblFolder.MinSize = new System.Drawing.Size(88, 17);
            this.lblFolder.Name = "lblFolder";
            this.lblFolder.Size = new System.Drawing.Size(88, 24);
            this.lblFolder.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lblFolder.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lblFolder.Text = "FolderName:";
            this.lblFolder.TextSize = new System.Drawing.Size(0, 0);
            this.lblFolder.TextVisible = false;
            // 
            // lciPreview
            // 
            this.lciPreview.Control = this.lblPreview;
            this.lciPreview.Location = new System.Drawing.Point(159, 258);
            this.lciPreview.MinSize = new System.Drawing.Size(1, 1);
            this.lciPreview.Name = "lciPreview";
            this.lciPreview.Size = new System.Drawing.Size(222, 14);
            this.lciPreview.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciPreview.Text = "Preview";
            this.lciPreview.TextSize = new System.Drawing.Size(0, 0);
            this.lciPreview.TextVisible = false;
            // 
            // emptySpaceItem4
            // 
            this.emptySpaceItem4.AllowHotTrack = false;
            this.emptySpaceItem4.Location = new System.Drawing.Point(149, 258);
            this.emptySpaceItem4.Name = "emptySpaceItem4";
            this.emptySpaceItem4.Size = new System.Drawing.Size(10, 78);
            this.emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // simpleLabelItem1
            // 
            this.simpleLabelItem1.AllowHotTrack = false;
            this.simpleLabelItem1.Location = new System.Drawing.Point(0, 136);
            this.simpleLabelItem1.MaxSize = new System.Drawing.Size(88, 30);
            this.simpleLabelItem1.MinSize = new System.Drawing.Size(87, 23);
            this.simpleLabelItem1.Name = "simpleLabelItem1";
            this.simpleLabelItem1.Padding = new DevExpress.XtraLayout.Utils.Padding(2, 2, 0, 6);
            this.simpleLabelItem1.Size = new System.Drawing.Size(88, 30);
            this.simpleLabelItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.simpleLabelItem1.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.simpleLabelItem1.Text = "Preview:";
            this.simpleLabelItem1.TextSize = new System.Drawing.Size(63, 13);
            // 
            // lciEmpty
            // 
            this.lciEmpty.Control = this.lblEmpty;
            this.lciEmpty.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.lciEmpty.CustomizationFormText = "Preview";
            this.lciEmpty.Location = new System.Drawing.Point(0, 342);
            this.lciEmpty.MinSize = new System.Drawing.Size(1, 1);
            this.lciEmpty.Name = "lciEmpty";
            this.lciEmpty.Size = new System.Drawing.Size(381, 28);
            this.lciEmpty.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciEmpty.Text = "Preview";
            this.lciEmpty.TextSize = new System.Drawing.Size(0, 0);
            this.lciEmpty.TextVisible = false;
            // 
            // lciLabelFileFormat
            // 
            this.lciLabelFileFormat.Control = this.labelControl1;
            this.lciLabelFileFormat.Location = new System.Drawing.Point(0, 44);
            this.lciLabelFileFormat.MaxSize = new System.Drawing.Size(88, 29);
            this.lciLabelFileFormat.MinSize = new System.Drawing.Size(88, 17);
            this.lciLabelFileFormat.Name = "lciLabelFileFormat";
            this.lciLabelFileFormat.Size = new System.Drawing.Size(88, 24);
            this.lciLabelFileFormat.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciLabelFileFormat.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciLabelFileFormat.TextSize = new System.Drawing.Size(0, 0);
            this.lciLabelFileFormat.TextVisible = false;
            // 
            // lciCmbFileFormat
            // 
            this.lciCmbFileFormat.Control = this.cmbFileFormat;
            this.lciCmbFileFormat.Location = new System.Drawing.Point(88, 44);
            this.lciCmbFileFormat.Name = "lciCmbFileFormat";
            this.lciCmbFileFormat.Size = new System.Drawing.Size(293, 24);
            this.lciCmbFileFormat.Spacing = new DevExpress.XtraLayout.Utils.Padding(2, 1, 0, 0);
            this.lciCmbFileFormat.TextSize = new System.Drawing.Size(0, 0);
            this.lciCmbFileFormat.TextVisible = false;
            // 
            // lciOrientation
            // 
            this.lciOrientation.Control = this.cmbOrientation;
            this.lciOrientation.Location = new System.Drawing.Point(0, 166);
            this.lciOrientation.MaxSize = new System.Drawing.Size(0, 24);
            this.lciOrientation.MinSize = new System.Drawing.Size(120, 24);
            this.lciOrientation.Name = "lciOrientation";
            this.lciOrientation.Size = new System.Drawing.Size(149, 24);
            this.lciOrientation.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciOrientation.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciOrientation.Text = "Orientation:";
            this.lciOrientation.TextSize = new System.Drawing.Size(63, 13);
            // 
            // lciSize
            // 
            this.lciSize.Control = this.cmbPageSize;
            this.lciSize.Location = new System.Drawing.Point(0, 190);
            this.lciSize.MaxSize = new System.Drawing.Size(0, 24);
            this.lciSize.MinSize = new System.Drawing.Size(120, 24);
            this.lciSize.Name = "lciSize";
            this.lciSize.Size = new System.Drawing.Size(149, 24);
            this.lciSize.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciSize.Spacing = new DevExpress.XtraLayout.Utils.Padding(20, 0, 0, 0);
            this.lciSize.Text = "Size:";
            this.lciSize.TextSize = new System.Drawing.Size(63, 13);
            // 
            // lciEmpty1
            // 
            this.lciEmpty1.Control = this.lblEmpty1;
            this.lciEmpty1.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.lciEmpty1.CustomizationFormText = "Preview";
            this.lciEmpty1.Location = new System.Drawing.Point(0, 336);
            this.lciEmpty1.MinSize = new System.Drawing.Size(1, 1);
            this.lciEmpty1.Name = "lciEmpty1";
            this.lciEmpty1.Size = new System.Drawing.Size(381, 6);
            this.lciEmpty1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciEmpty1.Text = "Preview";
            this.lciEmpty1.TextSize = new System.Drawing.Size(0, 0);
            this.lciEmpty1.TextVisible = false;
            // 
            // lciEmpty2
            // 
            this.lciEmpty2.Control = this.lblEmpty2;
            this.lciEmpty2.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.lciEmpty2.CustomizationFormText = "Preview";
            this.lciEmpty2.Location = new System.Drawing.Point(149, 190);
            this.lciEmpty2.MinSize = new System.Drawing.Size(1, 1);
            this.lciEmpty2.Name = "lciEmpty2";
            this.lciEmpty2.Size = new System.Drawing.Size(232, 24);
            this.lciEmpty2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciEmpty2.Text = "Preview";
            this.lciEmpty2.TextSize = new System.Drawing.Size(0, 0);
            this.lciEmpty2.TextVisible = false;
            // 
            // lciEmpty3
            // 
            this.lciEmpty3.Control = this.lblEmpty21;
            this.lciEmpty3.ControlAlignment = System.Drawing.ContentAlignment.TopLeft;
            this.lciEmpty3.CustomizationFormText = "Preview";
            this.lciEmpty3.Location = new System.Drawing.Point(149, 166);
            this.lciEmpty3.MinSize = new System.Drawing.Size(1, 1);
            this.lciEmpty3.Name = "lciEmpty3";
            this.lciEmpty3.Size = new System.Drawing.Size(232, 24);
            this.lciEmpty3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            this.lciEmpty3.Text = "Preview";
            this.lciEmpty3.TextSize = new System.Drawing.Size(0, 0);
            this.lciEmpty3.TextVisible = false;
            // 
            // DocumentationOutputControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.lciRoot);
            this.Margin = new System.Windows.Forms.Padding(8);
            this.Name = "DocumentationOutputControl";
            this.Size = new System.Drawing.Size(381, 370);
            ((System.ComponentModel.ISupportInitialize)(this.behaviorManager1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciRoot)).EndInit();
            this.lciRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.cmbFileFormat.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbPageSize.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbOrientation.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbFont.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.txtText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.cmbCustomText.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.btnEditFolder.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCustomTextL)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciAxVariables)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCustomText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciText)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFont)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciWebBrowser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciFilename)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lblFolder)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.simpleLabelItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmpty)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciLabelFileFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciCmbFileFormat)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciOrientation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciSize)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmpty1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmpty2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.lciEmpty3)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private DevExpress.XtraLayout.LayoutControl lciRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        private SelsaRen.Common.UI.Controls.GroupTitle gtGeneral;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraEditors.ButtonEdit btnEditFolder;
        private DevExpress.XtraLayout.LayoutControlItem lciFolder;
        private SelsaRen.Common.UI.Controls.GroupTitle gtCustomText;
        private DevExpress.XtraLayout.LayoutControlItem lciCustomTextL;
        private SelsaRen.Common.UI.Controls.AxVariables axVariablesFilename;
        private DevExpress.XtraLayout.LayoutControlItem lciAxVariables;
        private DevExpress.XtraEditors.ComboBoxEdit cmbPageSize;
        private DevExpress.XtraEditors.ComboBoxEdit cmbOrientation;
        private DevExpress.XtraEditors.ComboBoxEdit cmbFont;
        private DevExpress.XtraEditors.TextEdit txtText;
        private DevExpress.XtraEditors.ComboBoxEdit cmbCustomText;
        private DevExpress.XtraLayout.LayoutControlItem lciCustomText;
        private DevExpress.XtraLayout.LayoutControlItem lciText;
        private DevExpress.XtraLayout.LayoutControlItem lciFont;
        private DevExpress.XtraLayout.LayoutControlItem lciOrientation;
        private DevExpress.XtraLayout.LayoutControlItem lciSize;
        private System.Windows.Forms.WebBrowser webBrowser;
        private DevExpress.XtraLayout.LayoutControlItem lciWebBrowser;
        private DevExpress.XtraEditors.LabelControl lblVariables;
        private DevExpress.XtraLayout.LayoutControlItem lciFilename;
        private DevExpress.XtraEditors.LabelControl lblFolderl;
        private DevExpress.XtraLayout.LayoutControlItem lblFolder;
        private DevExpress.XtraEditors.LabelControl lblPreview;
        private DevExpress.XtraLayout.LayoutControlItem lciPreview;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.Utils.Behaviors.BehaviorManager behaviorManager1;
        private DevExpress.XtraLayout.SimpleLabelItem simpleLabelItem1;
        private DevExpress.XtraEditors.LabelControl lblEmpty;
        private DevExpress.XtraLayout.LayoutControlItem lciEmpty;
        private DevExpress.XtraEditors.ComboBoxEdit cmbFileFormat;
        private DevExpress.XtraEditors.LabelControl labelControl1;
        private DevExpress.XtraLayout.LayoutControlItem lciLabelFileFormat;
        private DevExpress.XtraLayout.LayoutControlItem lciCmbFileFormat;
        private DevExpress.XtraEditors.LabelControl lblEmpty1;
        private DevExpress.XtraLayout.LayoutControlItem lciEmpty1;
        private DevExpress.XtraEditors.LabelControl lblEmpty2;
        private DevExpress.XtraLayout.LayoutControlItem lciEmpty2;
        private DevExpress.XtraEditors.LabelControl lblEmpty21;
        private DevExpress.XtraLayout.LayoutControlItem lciEmpty3;
    }
}
