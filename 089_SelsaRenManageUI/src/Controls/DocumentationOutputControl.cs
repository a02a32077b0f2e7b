/*
 * Edits the settings for generated documentation output: the destination folder, a filename built
 * from variable tokens, header and footer text with a font for each, page orientation and size,
 * and a file format list that starts hidden. One text box and one font combo serve both header and
 * footer, and m_selectedTextPosition decides which pair of backing fields they read from and write
 * to; the change handlers keep those fields in step. Values come from the ManageOptions singleton
 * through LoadDocumentationOutputSettings, SetSelsaRenDefaults or SetMyDefaults, and go back
 * through SaveSettings or SaveMyDefaults, with combo indices stored as enums. The HTML preview of
 * header and footer is rendered only after one of those three loaders has switched m_setPreview
 * on.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.IO;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using SelsaRen.Common.UI;
using SelsaRen.Common.UI.Controls;
using SelsaRen.Common.UI.Forms;
using SelsaRen.Common.Documenter;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Controls.Classes;
using SelsaRen.Common.Documenter.Properties;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.UI.Classes;
using DevExpress.Utils.CommonDialogs;
using DevExpress.XtraEditors;
using SelsaRen.Manage.Shared.Properties;
using Resources = SelsaRen.Manage.Shared.Properties.Resources;
using ComboBoxItem = SelsaRen.Common.Documenter.Controls.Classes.ComboBoxItem;

namespace SelsaRen.Manage.UI.Controls
{
    /// <summary>
    /// Represent the Documentation Output user control
    /// </summary>
    public partial class DocumentationOutputControl : axBaseControl
    {
        /// <summary>
        /// Tokens handed to the filename variable control in InitVariables, one for each variable
        /// the user can insert.
        /// </summary>
        private const string DATE_VARIABLE = "_%Date%";
        private const string SERVER_VARIABLE = "_%Server%";
        private const string TIME12_VARIABLE = "_%Time12%";
        private const string TIME24_VARIABLE = "_%Time24%";
        /// <summary>
        /// Filename with its variables expanded, as last produced by RenderPreview; it is written
        /// to the saved options as fileName.
        /// </summary>
        private string m_fileName;
        /// <summary>
        /// Header and footer text are cached here because txtText shows only one of them at a time;
        /// switching position changes which field the box shows.
        /// </summary>
        private string m_textHeader;
        private string m_textFooter;
        /// <summary>
        /// Selected cmbFont index for each position, put back into cmbFont whenever that position
        /// is shown.
        /// </summary>
        private int m_textFooterFontIndex;
        private int m_textHeaderFontIndex;
        /// <summary>
        /// Current font, orientation and size, read by the change handlers from the Tag of the
        /// selected combo item.
        /// </summary>
        private CustomTextFont m_selectedFont = CustomTextFont.Arial;
        private PageOrientation m_selectedPageOrientation = PageOrientation.Landscape;
        private PageSize m_selectedPageSize = PageSize.A3;
        private CustomTextPosition m_selectedTextPosition = CustomTextPosition.Header;
        /// <summary>
        /// Gate for SetPreview. It is false after construction, so handlers raised while the combos
        /// are filled and set do not render. SetSelsaRenDefaults and SetMyDefaults turn it off
        /// while they set values and back on before one final render.
        /// </summary>
        private bool m_setPreview; 

        /// <summary>
        /// Reads and writes the folder edit directly; ValidateData rejects an empty value.
        /// </summary>
        public string OutputFolder
        {
            get { return btnEditFolder.Text; }
            set { btnEditFolder.Text = value; }
        }

        /// <summary>
        /// The unexpanded filename, with its variable tokens, as held by the variable control.
        /// </summary>
        public string FileName
        {
            get { return axVariablesFilename.Text; }
            set { axVariablesFilename.Text = value; }
        }

        /// <summary>
        /// These return the cached text for each position, not txtText, so both stay available
        /// while the box shows the other one.
        /// </summary>
        public string TexFooter
        {
            get { return m_textFooter; }
        }

        public string TextHeader
        {
            get { return m_textHeader; }
        }

        /// <summary>
        /// No handler is attached to this combo, so setting it has no side effects, unlike the
        /// other index properties.
        /// </summary>
        public int FileFomatIndex
        {
            get { return cmbFileFormat.SelectedIndex; }
            set { cmbFileFormat.SelectedIndex = value; }
        }

        /// <summary>
        /// Setting this raises cmbCustomText_SelectedValueChanged, which switches txtText and
        /// cmbFont to the chosen position.
        /// </summary>
        public int CustomTextIndex
        {
            get { return cmbCustomText.SelectedIndex; }
            set { cmbCustomText.SelectedIndex = value; }
        }

        /// <summary>
        /// Setting this raises the matching handler, which updates the selected page size field.
        /// </summary>
        public int SizeIndex
        {
            get { return cmbPageSize.SelectedIndex; }
            set { cmbPageSize.SelectedIndex = value; }
        }

        public int OrientationIndex
        {
            get { return cmbOrientation.SelectedIndex; }
            set { cmbOrientation.SelectedIndex = value; }
        }

        #region Methods

        /// <summary>
        /// Default Documentation Output tab constructor
        /// </summary>
        public DocumentationOutputControl()
        {
            // The designer controls must exist before InitVariables and the populate methods use
            // them.
            InitializeComponent();
            InitVariables();

            // The four settings combos get their items here but no selection; the loaders pick
            // indices later.
            PopulateComboItems();
            SetComboboxItems();

            //Initially hide file format
            ShowFileFormatField(false);
        }

        /// <summary>
        /// true shows the file format label and combo, false sets both layout items to Never; the
        /// constructor passes false.
        /// </summary>
        public void ShowFileFormatField(bool flag)
        {
            if (flag == true)
            {
                lciLabelFileFormat.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
                lciCmbFileFormat.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Always;
            }
            else
            {
                lciLabelFileFormat.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
                lciCmbFileFormat.Visibility = DevExpress.XtraLayout.Utils.LayoutVisibility.Never;
            }
        }

        /// <summary>
        /// Restores the saved output settings. A null or empty saved folder is treated as no saved
        /// settings, and SetSelsaRenDefaults is applied instead.
        /// </summary>
        public void LoadDocumentationOutputSettings()
        {
            Shared.ViewModels.SettingsViewModels.DocumentationOutputViewModel documentationOutputViewModel = ManageOptions.Instance.DocumentationOutput;

            //Saved or SelsaRen default definitions
            if (string.IsNullOrEmpty(documentationOutputViewModel.btnEditFolder) == true)
            {
                SetSelsaRenDefaults();
                return;
            }

            // Combo indices are restored by casting the saved enums back to int, the reverse of
            // SaveSettings.
            FileName = documentationOutputViewModel.axVariablesFilename;
            // Setting cmbCustomText may raise its handler, which fills txtText from the header and
            // footer fields before they are loaded below; the assignments that follow overwrite
            // any text that handler wrote back.
            this.cmbCustomText.SelectedIndex = (int)documentationOutputViewModel.cmbCustomText;
            this.cmbOrientation.SelectedIndex = (int)documentationOutputViewModel.PageOrientation;
            this.cmbPageSize.SelectedIndex = (int)documentationOutputViewModel.PageSize;
            this.btnEditFolder.Text = documentationOutputViewModel.btnEditFolder;
            this.m_textFooter = documentationOutputViewModel.txtTextFooter;
            this.m_textHeader = documentationOutputViewModel.txtTextHeader;
            this.m_textFooterFontIndex = documentationOutputViewModel.txtFooterFontIndex;
            this.m_textHeaderFontIndex = documentationOutputViewModel.txtHeaderFontIndex;

            // The box and font combo are filled again from the loaded fields, because the handler
            // above ran with the old values, or did not run if the index was unchanged. Setting
            // cmbFont also raises its handler, which stores the index back and updates the font
            // family that SetPreview reads.
            if (m_selectedTextPosition == CustomTextPosition.Header)
            {
                this.txtText.Text = m_textHeader;
                this.cmbFont.SelectedIndex = m_textHeaderFontIndex;
            }
            else
            {
                this.txtText.Text = m_textFooter;
                this.cmbFont.SelectedIndex = m_textFooterFontIndex;
            }

            // Enable the preview and render the restored header and footer.
            m_setPreview = true;
            this.SetPreview();
        }

        /// <summary>
        /// Set the items to the combobox in the Documentation Output tab
        /// </summary>
        private void SetComboboxItems()
        {
            // Set combobox file format 
            this.cmbFileFormat.Properties.Items.Add(Resources.Documentation_Chm_ExtensionDescription);
            this.cmbFileFormat.Properties.Items.Add(Resources.Documentation_Html_ExtensionDescription);
            this.cmbFileFormat.Properties.Items.Add(Resources.Documentation_Do_ExtensionDescription);
            this.cmbFileFormat.Properties.Items.Add(Resources.Documentation_Docx_ExtensionDescription);
            this.cmbFileFormat.Properties.Items.Add(Resources.Documentation_Pdf_ExtensionDescription);

            // Selects the first format as the starting value.
            this.cmbFileFormat.SelectedIndex = 0;
        }

        /// <summary>
        /// Save Documentation Output tab setting
        /// </summary>
        public void SaveSettings()
        {
            // Writes the current state into the DocumentationOutput options and persists it with
            // Save. Indices go out as enums and come back through int casts, so reordering the
            // items in the populate methods would change what a stored value selects.
            ManageOptions.Instance.DocumentationOutput.fileName = m_fileName;
            ManageOptions.Instance.DocumentationOutput.axVariablesFilename = this.axVariablesFilename.Text;
            // cmbFont holds only the index of the position shown now; the index for each position
            // is saved separately below.
            ManageOptions.Instance.DocumentationOutput.cmbCustomText = (CustomTextPosition)this.cmbCustomText.SelectedIndex;
            ManageOptions.Instance.DocumentationOutput.cmbFont = (CustomTextFont)this.cmbFont.SelectedIndex;
            ManageOptions.Instance.DocumentationOutput.PageOrientation = (PageOrientation)this.cmbOrientation.SelectedIndex;
            ManageOptions.Instance.DocumentationOutput.PageSize = (PageSize)this.cmbPageSize.SelectedIndex;
            ManageOptions.Instance.DocumentationOutput.btnEditFolder = this.btnEditFolder.Text;
            ManageOptions.Instance.DocumentationOutput.txtTextHeader = this.m_textHeader;
            ManageOptions.Instance.DocumentationOutput.txtTextFooter = this.m_textFooter;
            ManageOptions.Instance.DocumentationOutput.txtFooterFontIndex = this.m_textFooterFontIndex;
            ManageOptions.Instance.DocumentationOutput.txtHeaderFontIndex = this.m_textHeaderFontIndex;

            ManageOptions.Instance.Save();
        }

        /// <summary>
        /// Save Documentation Output tab defaults
        /// </summary>
        public void SaveMyDefaults()
        {
            // Same values as SaveSettings, but written into the MyDefaultDocumentationOutput slot
            // that SetMyDefaults reads back.
            ManageOptions.Instance.MyDefaultDocumentationOutput.fileName = m_fileName;
            ManageOptions.Instance.MyDefaultDocumentationOutput.axVariablesFilename = this.axVariablesFilename.Text;
            ManageOptions.Instance.MyDefaultDocumentationOutput.cmbCustomText = (CustomTextPosition)this.cmbCustomText.SelectedIndex;
            ManageOptions.Instance.MyDefaultDocumentationOutput.cmbFont = (CustomTextFont)this.cmbFont.SelectedIndex;
            ManageOptions.Instance.MyDefaultDocumentationOutput.PageOrientation = (PageOrientation)this.cmbOrientation.SelectedIndex;
            ManageOptions.Instance.MyDefaultDocumentationOutput.PageSize = (PageSize)this.cmbPageSize.SelectedIndex;
            ManageOptions.Instance.MyDefaultDocumentationOutput.btnEditFolder = this.btnEditFolder.Text;
            ManageOptions.Instance.MyDefaultDocumentationOutput.txtTextHeader = this.m_textHeader;
            ManageOptions.Instance.MyDefaultDocumentationOutput.txtTextFooter = this.m_textFooter;
            ManageOptions.Instance.MyDefaultDocumentationOutput.txtFooterFontIndex = this.m_textFooterFontIndex;
            ManageOptions.Instance.MyDefaultDocumentationOutput.txtHeaderFontIndex = this.m_textHeaderFontIndex;

            ManageOptions.Instance.Save();
        }

        /// <summary>
        /// Switch between header and footer custom text in the Documentation Output tab
        /// </summary>
        private void cmbCustomText_SelectedValueChanged(object sender, EventArgs e)
        {
            // Calls whose sender is not a ComboBoxEdit are ignored; the selected item is a
            // ComboBoxItem whose Tag holds the enum value.
            ComboBoxEdit cmb = sender as ComboBoxEdit;
            if (cmb == null) return;

            ComboBoxItem item = (ComboBoxItem)cmb.EditValue;
            // The position must be set before txtText and cmbFont change, because their handlers
            // write into the fields of the current position. Example: header "A", footer "B", user
            // picks Footer; the position becomes Footer, txtText becomes "B", and the edit handler
            // writes "B" back into m_textFooter, leaving "A" intact.
            this.m_selectedTextPosition = (CustomTextPosition)item.Tag;

            //Show header text if header is selected
            if (m_selectedTextPosition == CustomTextPosition.Header)
            {
                this.txtText.Text = m_textHeader;
                this.cmbFont.SelectedIndex = m_textHeaderFontIndex;
            }
            else //show footer text if footer is selected
            {
                this.txtText.Text = m_textFooter;
                this.cmbFont.SelectedIndex = m_textFooterFontIndex;
            }

            this.SetPreview();
        }

        /// <summary>
        /// Set font for footer or header text in the Documentation Output tab
        /// </summary>
        private void cmbFont_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboBoxEdit cmb = sender as ComboBoxEdit;
            if (cmb == null) return;

            // The Tag holds the CustomTextFont value given in PopulateFontCombo.
            ComboBoxItem item = (ComboBoxItem)cmb.EditValue;
            this.m_selectedFont = (CustomTextFont)item.Tag;

            //Saves index for each custom text selection
            //and updates options
            if (m_selectedTextPosition == CustomTextPosition.Header)
            {
                // The index goes into the field for the position being edited and the font family
                // into the options object, which is where SetPreview reads the preview fonts from.
                m_textHeaderFontIndex = cmb.SelectedIndex;
                ManageOptions.Instance.DocumentationOutput.CustomTextFontFamilyHeader = m_selectedFont;
            }
            else
            {
                m_textFooterFontIndex = cmb.SelectedIndex;
                ManageOptions.Instance.DocumentationOutput.CustomTextFontFamilyFooter = m_selectedFont;
            }
            this.SetPreview();
        }

        /// <summary>
        /// Set Page orientation in the Documentation Output tab
        /// </summary>
        private void cmbOrientation_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboBoxEdit cmb = sender as ComboBoxEdit;
            if (cmb == null) return;

            // Only records the value; changing orientation or size does not refresh the preview.
            ComboBoxItem item = (ComboBoxItem)cmb.EditValue;
            this.m_selectedPageOrientation = (PageOrientation)item.Tag;
        }

        /// <summary>
        /// Set Page size in the Documentation Output tab
        /// </summary>
        private void cmbPageSize_SelectedValueChanged(object sender, EventArgs e)
        {
            ComboBoxEdit cmb = sender as ComboBoxEdit;
            if (cmb == null) return;

            ComboBoxItem item = (ComboBoxItem)cmb.EditValue;
            this.m_selectedPageSize = (PageSize)item.Tag;
        }

        /// <summary>
        /// Initialize all filename variables
        /// Filename preview
        /// </summary>
        private void InitVariables()
        {
            // Each Variable gets a display name, a tooltip, a token constant and an icon; the
            // control offers them for insertion into the filename.
            List<Variable> variables = new List<Variable>();
            variables.Add(new Variable(Shared.Properties.Resources.Time12, Shared.Properties.Resources.Tooltip_12h, TIME12_VARIABLE, Icons.Clock.Small()));
            variables.Add(new Variable(Shared.Properties.Resources.Time24, Shared.Properties.Resources.Tooltip_24h, TIME24_VARIABLE, Icons.Clock.Small()));
            variables.Add(new Variable(Shared.Properties.Resources.Tooltip_Date, Shared.Properties.Resources.Tooltip_Date, DATE_VARIABLE, Icons.Calendar.Small()));
            variables.Add(new Variable(Shared.Properties.Resources.Server, Shared.Properties.Resources.Tooltip_ServerAdressName, SERVER_VARIABLE, Icons.application.Small()));
            this.axVariablesFilename.SetVariables(variables);
            // The control calls RenderPreview with its current text to get the expanded filename
            // for its preview.
            this.axVariablesFilename.OnRenderPreview += RenderPreview;        
                        
            // The folder edit has a single glyph button, created in InitializeComponent, which
            // btnEditFolder_ButtonClick handles.
            btnEditFolder.Properties.Buttons[0].ImageOptions.Image = Icons.FolderOpen.Small();
            this.btnEditFolder.Properties.Buttons[0].ToolTip = Resources.OpenFolder;
        }

        /// <summary>
        /// Populate combobox items
        /// </summary>
        private void PopulateComboItems()
        {
            PopulateCustomTextCombo();
            PopulateFontCombo();
            PopulatePageOrientationCombo();
            PopulatePageSizeCombo();
        }

        /// <summary>
        /// Populate custom text combobox items
        /// </summary>
        private void PopulateCustomTextCombo()
        {
            // BeginUpdate and EndUpdate batch the additions, and finally keeps EndUpdate running
            // even if an Add throws.
            ComboBoxItemCollection items = cmbCustomText.Properties.Items;
            items.BeginUpdate();
            try
            {
                // Index 0 is Header and index 1 is Footer. The saved value and SetSelsaRenDefaults
                // depend on this order.
                items.Add(new ComboBoxItem(GuiStrings.HeaderText, CustomTextPosition.Header));
                items.Add(new ComboBoxItem(GuiStrings.FooterText, CustomTextPosition.Footer));
            }
            finally
            {
                items.EndUpdate();
            }
        }

        /// <summary>
        /// Populate font combobox items
        /// </summary>
        private void PopulateFontCombo()
        {
            ComboBoxItemCollection items = cmbFont.Properties.Items;
            items.BeginUpdate();
            try
            {
                // The order fixes the saved font indices. Index 4 is SegoeUI, the default used in
                // SetSelsaRenDefaults.
                items.Add(new ComboBoxItem(GuiStrings.Arial, CustomTextFont.Arial));
                items.Add(new ComboBoxItem(GuiStrings.ArialBlack, CustomTextFont.ArialBlack));
                items.Add(new ComboBoxItem(GuiStrings.ArialNarrow, CustomTextFont.ArialNarrow));
                items.Add(new ComboBoxItem(GuiStrings.Courier, CustomTextFont.Courier));
                items.Add(new ComboBoxItem(GuiStrings.SegoeUI, CustomTextFont.SegoeUI));
                items.Add(new ComboBoxItem(GuiStrings.Tahoma, CustomTextFont.Tahoma));
                items.Add(new ComboBoxItem(GuiStrings.TimesNewRoman, CustomTextFont.TimesNewRoman));
            }
            finally
            {
                items.EndUpdate();
            }
        }

        /// <summary>
        /// Populate page orientation combobox items
        /// </summary>
        private void PopulatePageOrientationCombo()
        {
            ComboBoxItemCollection items = cmbOrientation.Properties.Items;
            items.BeginUpdate();
            try
            {
                // Index 0 is Landscape and index 1 is Portrait; SetSelsaRenDefaults selects index
                // 1.
                items.Add(new ComboBoxItem(GuiStrings.Landscape, PageOrientation.Landscape));
                items.Add(new ComboBoxItem(GuiStrings.Portrait, PageOrientation.Portrait));
            }
            finally
            {
                items.EndUpdate();
            }
        }

        /// <summary>
        /// Populate page size combobox items
        /// </summary>
        private void PopulatePageSizeCombo()
        {
            ComboBoxItemCollection items = cmbPageSize.Properties.Items;
            items.BeginUpdate();
            try
            {
                // Index 0 is A3 and index 1 is A4; SetSelsaRenDefaults selects index 1.
                items.Add(new ComboBoxItem(GuiStrings.A3, PageSize.A3));
                items.Add(new ComboBoxItem(GuiStrings.A4, PageSize.A4));
            }
            finally
            {
                items.EndUpdate();
            }
        }

        /// <summary>
        /// Expands the filename template for the preview. It first splits on underscores and keeps
        /// only the first occurrence of each segment, so "Doc_%Date%_%Date%" becomes "Doc_%Date%";
        /// this applies to any repeated segment, so "a_b_a" becomes "a_b". Then the date, 12-hour
        /// time, 24-hour time and server templates from resources are replaced, the date from
        /// DateTime.Today and the times from DateTime.Now, using format strings also held in
        /// resources.
        /// </summary>
        private string RenderPreview(string text)
        {
            // When this resource is null, the ServerTag resource is inserted in place of a server
            // name.
            string serverName = Shared.Properties.Resources.ServerName;

            StringBuilder sb = new StringBuilder();

            //avoid multiple _%Server%_%Server%_%Server%_%Server%_%Server%_%Server%_%Server%_%Server%_%Server%_%Server%
            text = string.Join("_", text.Split('_').Distinct().ToArray());

            sb.Append(text);  //sb - clean (clear) variable text
            sb.Replace(Shared.Properties.Resources.DateTemplate, DateTime.Today.ToString(Shared.Properties.Resources.yyyyMMdd))
            .Replace(Shared.Properties.Resources.Time12Template, DateTime.Now.ToString(Shared.Properties.Resources.hmmss))
            .Replace(Shared.Properties.Resources.Time24Template, DateTime.Now.ToString(Shared.Properties.Resources.hhmmss))
            .Replace(Shared.Properties.Resources.ServerTemplate, serverName ?? Shared.Properties.Resources.ServerTag);
            // The text written back to the control is deduplicated but not expanded, so repeated
            // tokens also disappear from the stored filename.
            this.axVariablesFilename.Text = text; //FileName (not converted variables)
            // The expanded form is cached for SaveSettings and SaveMyDefaults and returned to the
            // control.
            m_fileName = sb.ToString();

            return m_fileName;
        }

        /// <summary>
        /// Catch modify (TextChanged) in text edit component
        /// </summary>
        private void txtText_EditValueChanged(object sender, EventArgs e)
        {
            // Stores the edited text into the field for the position shown now, then refreshes the
            // preview; this also runs when code sets txtText.Text.
            if (m_selectedTextPosition == CustomTextPosition.Header)
            {
                m_textHeader = txtText.Text;
            }
            else
            {
                m_textFooter = txtText.Text;
            }

            SetPreview();
        }

        /// <summary>
        /// Builds the preview by filling the placeholders of a fixed HTML template that has a
        /// header block and a footer block, each centered in gray with its own font family.
        /// </summary>
        private void SetPreview()
        {
            //early exit
            if (!m_setPreview)
            {
                return;  
            }

            //preview html Set
            string html = "<div class='text-output-header'> <p>header_variable</p> </div> <div class='clearfix'></div> <style type='text/css'>img.logo {display:block; float:left;}div.text-output-header {display:block; float:left; width:100%;}div.text-output-header p {font-weight:normal;text-decoration:none;font-style:normal;font-family:font_header_variable;text-align:Center;color:#808080;}div.clearfix {clear:both;}</style> <div class='text-output-footer'> <p>footer_variable</p> </div> <div class='clearfix'></div> <style type='text/css'>img.logo {display:block; float:left;}div.text-output-footer {display:block; float:left; width:100%;}div.text-output-footer p {font-weight:normal;text-decoration:none;font-style:normal;font-family:font_footer_variable;text-align:Center;color:#808080;}div.clearfix {clear:both;}</style>";
            string htmlText = string.Empty;
            // Font placeholders are replaced before the text ones; in the template, the text token
            // header_variable is also part of font_header_variable, so the reverse order could
            // alter the font token. Font names come from the enum's ToString, so
            // CustomTextFont.SegoeUI gives SegoeUI.
            htmlText = html.Replace(Shared.Properties.Resources.FontHeaderVar, ManageOptions.Instance.DocumentationOutput.CustomTextFontFamilyHeader.ToString());
            htmlText = htmlText.Replace(Shared.Properties.Resources.FontFooterVar, ManageOptions.Instance.DocumentationOutput.CustomTextFontFamilyFooter.ToString());
            // String.Replace treats a null replacement as empty, so a null header or footer text
            // leaves that paragraph empty.
            htmlText = htmlText.Replace(Shared.Properties.Resources.HeaderVar, m_textHeader);
            htmlText = htmlText.Replace(Shared.Properties.Resources.FooterVar, m_textFooter);
            // Assigning DocumentText loads the new HTML into the browser control.
            webBrowser.Refresh();
            webBrowser.DocumentText = htmlText;
        }

        /// <summary>
        /// Applies built-in defaults: the resource filename template, Header selected, Portrait
        /// (index 1), A4 (index 1), a folder under the user's documents folder, sample header and
        /// footer text, and SegoeUI for both positions.
        /// </summary>
        public void SetSelsaRenDefaults()
        {
            // The preview stays off while the combos and text are set, so the handlers they raise
            // do not render partial states.
            m_setPreview = false;
            
            FileName = SelsaRen.Manage.Shared.Properties.Resources.FilenameTemplate;
            cmbCustomText.SelectedIndex = 0;
            cmbOrientation.SelectedIndex = 1;
            cmbPageSize.SelectedIndex = 1;

            // Environment.SpecialFolder.Personal is the user's documents folder; two folder names
            // from resources are appended to it.
            this.btnEditFolder.Text = System.IO.Path.Combine(
                              Environment.GetFolderPath(Environment.SpecialFolder.Personal),
                               Shared.Properties.Resources.SelsaRen,
                               Shared.Properties.Resources.SelsaRenManage);

            m_textFooter = Resources.SampleFooterText;
            m_textHeader = Resources.SampleHeaderText;
            // Index 4 is SegoeUI in PopulateFontCombo. The font family values below must agree
            // with these indices, because SetPreview reads the families, not the indices.
            m_textFooterFontIndex = 4;
            m_textHeaderFontIndex = 4;
            ManageOptions.Instance.DocumentationOutput.CustomTextFontFamilyHeader = CustomTextFont.SegoeUI;
            ManageOptions.Instance.DocumentationOutput.CustomTextFontFamilyFooter = CustomTextFont.SegoeUI;

            // Shows the header text, matching cmbCustomText index 0; setting cmbFont raises its
            // handler, which stores index 4 for the header.
            this.txtText.Text = m_textHeader;
            cmbFont.SelectedIndex = 4;
           
            m_setPreview = true;
            SetPreview(); 
        }

        /// <summary>
        /// Restores the user's saved defaults the same way LoadDocumentationOutputSettings restores
        /// settings. A null saved filename means no defaults were saved; in that case only an
        /// information message is shown and nothing changes.
        /// </summary>
        public void SetMyDefaults()
        {
            Shared.ViewModels.SettingsViewModels.DocumentationOutputViewModel documentationOutputViewModel = ManageOptions.Instance.MyDefaultDocumentationOutput;
            //Saved or SelsaRen default definitions
            if (documentationOutputViewModel.axVariablesFilename == null)
            {
                MetroMessage.Info(this, Shared.Properties.Resources.SetDefaults);
                return;
            }

            // The preview is suspended during the assignments, as in SetSelsaRenDefaults.
            m_setPreview = false;
            
            FileName = documentationOutputViewModel.axVariablesFilename;
            this.cmbCustomText.SelectedIndex = (int)documentationOutputViewModel.cmbCustomText;
            this.cmbOrientation.SelectedIndex = (int)documentationOutputViewModel.PageOrientation;
            this.cmbPageSize.SelectedIndex = (int)documentationOutputViewModel.PageSize;
            this.btnEditFolder.Text = documentationOutputViewModel.btnEditFolder;
            this.m_textFooter = documentationOutputViewModel.txtTextFooter ;
            this.m_textHeader = documentationOutputViewModel.txtTextHeader ;
            this.m_textFooterFontIndex = documentationOutputViewModel.txtFooterFontIndex;
            this.m_textHeaderFontIndex = documentationOutputViewModel.txtHeaderFontIndex;

            // These are filled again after the fields are loaded, since the cmbCustomText handler
            // ran earlier with the old values or did not run at all.
            if (m_selectedTextPosition == CustomTextPosition.Header)
            {
                this.txtText.Text = m_textHeader;
                this.cmbFont.SelectedIndex = m_textHeaderFontIndex;
            }
            else
            {
                this.txtText.Text = m_textFooter;
                this.cmbFont.SelectedIndex = m_textFooterFontIndex;
            }

            m_setPreview = true;
            SetPreview();

        }
        #endregion

        /// <summary>
        /// Opens a folder browser that starts at the current folder text and has a title from
        /// resources, then writes the returned path into the edit.
        /// </summary>
        private void btnEditFolder_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            this.btnEditFolder.Text = FolderBrowserHelper.ShowDialog(this, this.btnEditFolder.Text, Resources.SelectDirectoryTemp,
                FolderBrowserDialogStyle.Default);
        }

        /// <summary>
        /// Returns the resource error message when the output folder is null or empty, otherwise an
        /// empty string.
        /// </summary>
        public string ValidateData()
        {
            if (string.IsNullOrEmpty(this.btnEditFolder.Text))
            {
                return Resources.FolderCantBeEmpty;
            }
            return "";
        }
    }
}
