/*
 * Backs the documentation style page of the options dialog: four radio-style check edits choose
 * Classic, VS2010Style, MetroStyle or CustomStyle, and an embedded browser shows an HTML preview
 * built from the Templates folder. The selected style, the custom stylesheet path and the preview
 * flag are fields shared by the preview builder, the event handlers and the save methods.
 * LoadDocumentationSettings, SetDefaults and SetMyDefaults detach the CheckedChanged handlers,
 * apply a style with previews suppressed, load the nested output control, reattach the handlers
 * and render once. After that, user clicks flow through SetStyleCustom to the preview, and
 * SaveSettings or SaveMySettings validate before writing to ManageOptions.
 */
using System;
using System.Data;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;
using SelsaRen.Common.Documenter.Classes;
using SelsaRen.Common.Documenter.Classes.Options;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Properties;
using SelsaRen.Common.UI.Controls;

namespace SelsaRen.Manage.UI.Controls.Options
{
    /// <summary>
    /// Class representing user control defining documentation options page in 'Options' dialog
    /// </summary>
    public class DocumentationOptionsControl : SelsaRen.Manage.UI.Controls.axBaseControl
    {
        /// <summary>
        /// Documentation text header
        /// </summary>
        private string m_textHeader;

        /// <summary>
        /// Documentation CSS file name
        /// </summary>
        private string m_customCSSPath;

        /// <summary>
        /// Documentation style
        /// </summary>
        private StyleOptionType StyleOptions;

        /// <summary>
        /// Additional efforts for preview if set to true
        /// </summary>
        private bool m_setPreview = false;

        /// <summary>
        /// Documentation project used for creating the preview
        /// </summary>
        private DocProject docProject = new DocProject();

        #region PRIVATE
        /// <summary>
        /// Set predefined style
        /// </summary>
        /// <param name="styleOptionType">Predefined style option</param>
        private void SetStyle(StyleOptionType styleOptionType)
        {
            // Only ticks the matching check edit and asks for a preview. It does not touch
            // StyleOptions or docProject, because callers have already set StyleOptions. A value
            // outside the four cases does nothing.
            switch (styleOptionType)
            {
                case StyleOptionType.Classic: 
                    // The check edits share RadioGroupIndex 0, so ticking one unticks the others.
                    rbClassic.Checked = true;
                    // During the load methods m_setPreview is false, so this call returns at once
                    // and the single render happens at the end of the load.
                    SetPreview();
                    break;
                case StyleOptionType.VS2010Style: 
                    rbModern.Checked = true;
                    SetPreview();
                    break;
                case StyleOptionType.MetroStyle: 
                    rbMetro.Checked = true;
                    SetPreview();
                    break;
                case StyleOptionType.CustomStyle:
                    rbStylesheet.Checked = true;
                    SetPreview();
                    break;
            }
        }

        /// <summary>
        /// Detects whether javascript is enabled by checking windows registry
        /// </summary>
        /// <returns>True if javascript is enabled; otherwise false</returns>
        static bool IsJavaScriptEnabled()
        {
            // Any registry failure, such as being denied the write access requested by OpenSubKey,
            // ends in the catch block. That reports false, which selects the no-script template.
            try
            {
                string valueName = "1400";
                string jsDisabledValue = "3";
                string noValue = "0";
                bool isJSEnabled = true;

                // read registry value in the registry subkey and determine whether javaScript is enabled
                Microsoft.Win32.RegistryKey hkcu = Microsoft.Win32.Registry.CurrentUser.OpenSubKey(@"Software\Microsoft\Windows\CurrentVersion\Internet Settings\Zones\3", true);
                // A missing key leaves isJSEnabled true.
                if (hkcu != null)
                {
                    // When the value is absent, noValue is returned, which never equals
                    // jsDisabledValue, so an absent value also counts as enabled.
                    object activeSetting = hkcu.GetValue(valueName, noValue);

                    // The comparison is done on the text form, so a DWORD 3 and the string "3" are
                    // treated alike.
                    if ((activeSetting != null) && (activeSetting.ToString().Equals(jsDisabledValue)))
                        isJSEnabled = false;
                }

                return isJSEnabled;
            }
            catch
            {
                return false;
            }
        }
        #endregion

        #region PROPERTIES
        /// <summary>
        /// Gets the HTML text used for the documentation style preview
        /// </summary>
        public string StylePreviewHtmlText
        {
            get
            {
                // Every template, stylesheet and script is resolved against the Templates folder
                // next to the executable.
                string templateDirectory = System.IO.Path.Combine(System.Windows.Forms.Application.StartupPath,
                            "Templates");
                string css2005 = System.IO.Path.Combine(templateDirectory, "style2005.css");
                string css2010 = System.IO.Path.Combine(templateDirectory, "style2010.css");
                string cssMetro = System.IO.Path.Combine(templateDirectory, "styleMetro.css");
                string tmpScriptJs = System.IO.Path.Combine(templateDirectory, "script.js");
                // Path.Combine returns its second argument unchanged when that argument is rooted.
                // For example, a dialog result "C:\styles\my.css" stays "C:\styles\my.css", while
                // a bare "my.css" becomes Templates\my.css. When no path is set, it falls back to
                // Templates\script.js.
                string tmpScriptPathJs = string.IsNullOrEmpty(m_customCSSPath) ? System.IO.Path.Combine(templateDirectory, "script.js") : System.IO.Path.Combine(templateDirectory, m_customCSSPath);

                StringBuilder strRetValue = new StringBuilder();

                // Both branches read the same about page. The no-script variant always passes
                // false for collapsible sections, whatever docProject.Options says.
                if (IsJavaScriptEnabled())
                {
                    strRetValue.Append(DocFiles.ReadTemplateFileStatic("about_multi.htm", docProject.Options.IsCollapsibleSections, templateDirectory, docProject.Options.StyleFormat));
                }
                else
                {
                    strRetValue.Append(DocFiles.ReadTemplateFileStatic("about_multi_no_js.htm", false, templateDirectory, docProject.Options.StyleFormat));
                }

                // The <!--STYLE--> placeholder receives a file path, not CSS text. Any value other
                // than the three built-in styles falls to the custom path.
                if (StyleOptions == StyleOptionType.Classic)
                {
                    strRetValue.Replace("<!--STYLE-->", css2005);
                }
                else if (StyleOptions == StyleOptionType.VS2010Style)
                {
                    strRetValue.Replace("<!--STYLE-->", css2010);
                }
                else if (StyleOptions == StyleOptionType.MetroStyle)
                {
                    strRetValue.Replace("<!--STYLE-->", cssMetro);
                }
                else
                {
                    strRetValue.Replace("<!--STYLE-->", tmpScriptPathJs);
                }

                // The trailing backslash lets the template append file names directly after
                // <!--PATH-->.
                strRetValue.Replace("<!--PATH-->", templateDirectory + @"\");
                strRetValue.Replace("<!--SRC-->", string.Empty);
                // Author and comments are HTML-encoded before insertion. The date is formatted by
                // DocAppOptions, so it is not encoded.
                strRetValue.Replace("<!--AUTHOR-->", DocCommon.HtmlEncode(DocAppOptions.Instance.CopyrightAuthor));
                strRetValue.Replace("<!--CREATED-->", DocAppOptions.Instance.FormatDate(System.DateTime.Now.ToString()));
                strRetValue.Replace("<!--COMMENTS-->", DocCommon.HtmlEncode(DocAppOptions.Instance.CopyrightComments));
                // script.js is read from disk on every build. This getter runs before SetPreview's
                // try block, so a read failure here escapes that method's fallback.
                var scriptResult = new StringBuilder(System.IO.File.ReadAllText(tmpScriptJs));
                // The marker inside the script is turned into a call so that the preview page runs
                // fixPreviewSection.
                scriptResult.Replace("/*FIXPREVIEWSECTIONCALL*/", "fixPreviewSection();");
                strRetValue.Replace("<!--SCRIPT-->", scriptResult.ToString());
                // These replacements run after the script text has been inserted, so image
                // placeholders inside script.js are filled as well.
                strRetValue.Replace("<!--PATH_IMAGE-->", templateDirectory + @"\" + HtmlHelper.GetImageDir(docProject.Options));
                strRetValue.Replace("<!--IMAGE_DIR-->", HtmlHelper.GetImageDir(docProject.Options));

                return strRetValue.ToString();
            }
        }
        #endregion

        #region PUBLIC
        /// <summary>
        /// Creates the documentation options control
        /// </summary>
        public DocumentationOptionsControl()
        {
            // The designer wires only the ellipsis ButtonClick. The style CheckedChanged handlers
            // are attached only by the load and defaults methods, so style clicks do nothing until
            // one of those has run.
            InitializeComponent();
        }      
       
        #region METHODS

        /// <summary>
        /// Shows OpenFileDialog dialog for choosing CSS file
        /// </summary>
        /// <param name="filename">Receive selected file name</param>
        /// <returns></returns>
        static bool ShowOpenDialogCss(ref string filename)
        {
            // The filename passed in only chooses the starting folder; the chosen path, or an
            // empty string on cancel, is written back through the ref.
            System.Windows.Forms.OpenFileDialog frmLoad = new System.Windows.Forms.OpenFileDialog();

            string templateDirectory = Path.Combine(System.Windows.Forms.Application.StartupPath,
                                       "Templates");
            string tmpScriptPathJs = string.IsNullOrEmpty(filename) ? System.IO.Path.Combine(templateDirectory, "script.js") : System.IO.Path.Combine(templateDirectory, filename);

            // Cuts the path at the last backslash to get its folder. For example,
            // "C:\styles\my.css" gives "C:\styles", and an empty filename gives the Templates
            // folder. A path with no backslash gives an empty InitialDirectory.
            int index = tmpScriptPathJs.LastIndexOf(@"\", System.StringComparison.Ordinal);
            if (index == -1)
                tmpScriptPathJs = string.Empty;
            else
                tmpScriptPathJs = tmpScriptPathJs.Substring(0, index);

            frmLoad.InitialDirectory = tmpScriptPathJs;

            frmLoad.Filter = "CSS files (*.css)|*.css";

            frmLoad.FilterIndex = 2;

            // RestoreDirectory puts the process current directory back after the dialog closes, so
            // later relative paths are not affected.
            frmLoad.RestoreDirectory = true;

            frmLoad.DefaultExt = "css";

            frmLoad.CheckFileExists = true;

            frmLoad.ShowReadOnly = true;

            frmLoad.Title = "Select stylesheet";

            if (frmLoad.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                filename = frmLoad.FileName;
                return true;
            }
            // Because the caller passes m_customCSSPath by ref, cancelling clears the stored
            // custom path.
            filename = string.Empty;
            return false;
        }

        /// <summary>
        /// Set style preview
        /// </summary>
        private void SetPreview()
        {
            // Stops renders while the load methods are still changing the controls; they set the
            // flag back to true and render once themselves.
            if (!m_setPreview)
            {
                return;
            }
            string filePath = System.IO.Path.Combine(Application.StartupPath, "Templates", "preview.htm");
            string previewText = StylePreviewHtmlText;

            try
            {
                // Writes the page as Templates\preview.htm and navigates to it by file URI.
                File.WriteAllText(filePath, previewText);
                webFormattingPreview.Url = new Uri(filePath);
            }
            catch
            {
                // If writing or navigating throws, for example because the Templates folder is
                // read-only, the same HTML is handed to the browser directly.
                webFormattingPreview.Refresh();
                webFormattingPreview.DocumentText = previewText;
            }
        }

        /// <summary>
        /// Sets documentation style
        /// </summary>
        /// <param name="style">New style</param>
        void SetStyleCustom(StyleOptionType style)
        {
            // CheckedChanged fires both on the edit being unticked and on the one being ticked.
            // The Checked test makes only the newly ticked edit update StyleOptions, docProject's
            // StyleFormat and the preview.
            switch (style)
            {
                case StyleOptionType.Classic:
                    if (rbClassic.Checked)
                    {
                        StyleOptions = StyleOptionType.Classic;
                        docProject.Options.StyleFormat = StyleOptions;
                        SetPreview();
                    }
                    break;
                case StyleOptionType.VS2010Style:
                    if (rbModern.Checked)
                    {
                        StyleOptions = StyleOptionType.VS2010Style;
                        docProject.Options.StyleFormat = StyleOptions;
                        SetPreview();
                    }
                    break;
                case StyleOptionType.MetroStyle:
                    if (rbMetro.Checked)
                    {
                        StyleOptions = StyleOptionType.MetroStyle;
                        docProject.Options.StyleFormat = StyleOptions;
                        SetPreview();
                    }
                    break;
                case StyleOptionType.CustomStyle:
                    if (rbStylesheet.Checked)
                    {
                        StyleOptions = StyleOptionType.CustomStyle;
                        docProject.Options.StyleFormat = StyleOptions;
                        SetPreview();
                    }
                    break;
            }
        }

        /// <summary>
        /// Load documentation settings
        /// </summary>
        public void LoadDocumentationSettings()
        {
            //Remove event handlers
            rbClassic.CheckedChanged -= rbClassic_CheckedChanged;
            // Handlers are detached so that the programmatic ticking in SetStyle does not run
            // SetStyleCustom or the stylesheet handler.
            rbModern.CheckedChanged -= rbModern_CheckedChanged;
            rbMetro.CheckedChanged -= rbMetro_CheckedChanged;
            rbStylesheet.CheckedChanged -= rbStylesheet_CheckedChanged;

            // Suppresses the previews triggered by SetStyle until the nested control has been
            // loaded.
            m_setPreview = false;
            m_textHeader = ManageOptions.Instance.DocumentationOutput.txtTextHeader;
            StyleOptions = ManageOptions.Instance.DocumentationOutput.StyleType;

            //If custom load custom css file path
            if (StyleOptions == StyleOptionType.CustomStyle)
                txtCssFileName.Text = m_customCSSPath = ManageOptions.Instance.DocumentationOutput.CustomStylePath;

            // Because handlers are detached, this only moves the tick; docProject's StyleFormat
            // and the path box's Enabled state are not updated here.
            SetStyle(StyleOptions);

            // The nested output control loads its own part of the settings between the detach and
            // the reattach.
            documentationOutputControl1.LoadDocumentationOutputSettings();
            //Add event handlers
            rbClassic.CheckedChanged += rbClassic_CheckedChanged;
            rbModern.CheckedChanged += rbModern_CheckedChanged;
            rbMetro.CheckedChanged += rbMetro_CheckedChanged;
            rbStylesheet.CheckedChanged += rbStylesheet_CheckedChanged;
            // Re-enabled only after the handlers are back, so the next call renders the page once.
            m_setPreview = true;

            SetPreview();
        }

        /// <summary>
        /// Save documentation settings
        /// </summary>
        public void SaveSettings()
        {
            // On failed validation nothing is written, including the nested control's settings.
            if (ValidateDocumentSettings())
            {
                ManageOptions.Instance.DocumentationOutput.StyleType = StyleOptions;

                // The custom path is written only for CustomStyle, so a stored path survives when
                // a built-in style is saved.
                if (StyleOptions == StyleOptionType.CustomStyle)
                    ManageOptions.Instance.DocumentationOutput.CustomStylePath = m_customCSSPath;

                documentationOutputControl1.SaveSettings();
            }
        }
        /// <summary>
        /// Saves documentation settings as MyDefaults
        /// </summary>
        public void SaveMySettings()
        {
            // Same flow as SaveSettings, but it targets MyDefaultDocumentationOutput and the
            // nested control's MyDefaults.
            if (ValidateDocumentSettings())
            {
                ManageOptions.Instance.MyDefaultDocumentationOutput.StyleType = StyleOptions;

                if (StyleOptions == StyleOptionType.CustomStyle)
                    ManageOptions.Instance.MyDefaultDocumentationOutput.CustomStylePath = m_customCSSPath;

                documentationOutputControl1.SaveMyDefaults();
            }
        }

        /// <summary>
        /// Set documentation settings to default values
        /// </summary>
        public void SetDefaults()
        {
            //Remove event handlers
            rbClassic.CheckedChanged -= rbClassic_CheckedChanged;
            rbModern.CheckedChanged -= rbModern_CheckedChanged;
            rbMetro.CheckedChanged -= rbMetro_CheckedChanged;
            rbStylesheet.CheckedChanged -= rbStylesheet_CheckedChanged;

            m_setPreview = false;
            m_textHeader = ManageOptions.Instance.DocumentationOutput.txtTextHeader;
            // The default style is fixed to MetroStyle instead of being read from the stored
            // options.
            StyleOptions = StyleOptionType.MetroStyle;

            //If custom load custom css file path
            if (StyleOptions == StyleOptionType.CustomStyle)
                txtCssFileName.Text = ManageOptions.Instance.DocumentationOutput.CustomStylePath;

            SetStyle(StyleOptions);
            // The nested control resets to its own defaults while handlers are still detached.
            documentationOutputControl1.SetSelsaRenDefaults();
            //Add event handlers
            rbClassic.CheckedChanged += rbClassic_CheckedChanged;
            rbModern.CheckedChanged += rbModern_CheckedChanged;
            rbMetro.CheckedChanged += rbMetro_CheckedChanged;
            rbStylesheet.CheckedChanged += rbStylesheet_CheckedChanged;
            m_setPreview = true;

            SetPreview();
        }

        /// <summary>
        /// Set documentation settings as user defined
        /// </summary>
        public void SetMyDefaults()
        {
            //Remove event handlers
            rbClassic.CheckedChanged -= rbClassic_CheckedChanged;
            rbModern.CheckedChanged -= rbModern_CheckedChanged;
            rbMetro.CheckedChanged -= rbMetro_CheckedChanged;
            rbStylesheet.CheckedChanged -= rbStylesheet_CheckedChanged;

            m_setPreview = false;
            // Mirrors LoadDocumentationSettings, but reads from MyDefaultDocumentationOutput.
            m_textHeader = ManageOptions.Instance.MyDefaultDocumentationOutput.txtTextHeader;
            StyleOptions = ManageOptions.Instance.MyDefaultDocumentationOutput.StyleType;

            //If custom load custom css file path
            if (StyleOptions == StyleOptionType.CustomStyle)
                txtCssFileName.Text = m_customCSSPath = ManageOptions.Instance.MyDefaultDocumentationOutput.CustomStylePath;

            SetStyle(StyleOptions);
            documentationOutputControl1.SetMyDefaults();
            //Add event handlers
            rbClassic.CheckedChanged += rbClassic_CheckedChanged;
            rbModern.CheckedChanged += rbModern_CheckedChanged;
            rbMetro.CheckedChanged += rbMetro_CheckedChanged;
            rbStylesheet.CheckedChanged += rbStylesheet_CheckedChanged;
            m_setPreview = true;

            SetPreview();
        }
        #endregion

        #region EVENTS
        /// <summary>
        /// Selects classic style
        /// </summary>
        private void rbClassic_CheckedChanged(object sender, EventArgs e)
        {
            // Each handler passes its own style; SetStyleCustom ignores the call unless this edit
            // is the one now ticked.
            SetStyleCustom(StyleOptionType.Classic);
        }

        /// <summary>
        /// Selects modern style
        /// </summary>
        private void rbModern_CheckedChanged(object sender, EventArgs e)
        {
            SetStyleCustom(StyleOptionType.VS2010Style);
        }

        /// <summary>
        /// Selects metro style
        /// </summary>
        private void rbMetro_CheckedChanged(object sender, EventArgs e)
        {
            SetStyleCustom(StyleOptionType.MetroStyle);
        }
       
        /// <summary>
        /// Selects custom stylesheet
        /// </summary>
        private void rbStylesheet_CheckedChanged(object sender, EventArgs e)
        {
            // This runs first, so the preview it triggers uses whatever m_customCSSPath held
            // before the assignment below.
            SetStyleCustom(StyleOptionType.CustomStyle);
            // The box and m_customCSSPath are filled from the saved option path. Leaving
            // Stylesheet empties the box and disables it.
            if (rbStylesheet.Checked)
            {
                // Also runs on untick, which is what clears and disables the path box when another
                // style is picked.
                txtCssFileName.Enabled = true;
                txtCssFileName.Text = m_customCSSPath = ManageOptions.Instance.DocumentationOutput.CustomStylePath;
            }
            else
            {
                txtCssFileName.Enabled = false;
                txtCssFileName.Text = "";
            }
        }
      
        /// <summary>
        /// Displays OpenFileDialog dialog
        /// </summary>
        private void txtCssFileName_ButtonClick(object sender, DevExpress.XtraEditors.Controls.ButtonPressedEventArgs e)
        {
            
            // The box uses DisableTextEditor, so this button is the only way for the user to set
            // the path. The field is updated through the ref before SetPreview, so the preview
            // shows the new stylesheet.
            if (ShowOpenDialogCss(ref m_customCSSPath))
            {
                SetPreview();
                txtCssFileName.Text = m_customCSSPath;
            }
        }
        #endregion

        #region Validation

        /// <summary>
        /// Validates documentation output controls
        /// </summary>
        public bool ValidateDocumentSettings()
        {
            // m_customCSSPath is checked, not the text box. The dialog and the saved path set it.
            if (rbStylesheet.Checked && string.IsNullOrEmpty(m_customCSSPath))
            {
                // Shows an information box and reports failure; both save methods then skip
                // writing.
                SelsaRen.Common.UI.Forms.MetroMessage.Info(this, Resources.DocumentationStyleValidationError);
                return false;
            }

            return true;
        }

        #endregion

        #endregion

        #region Component Designer generated code

        private DevExpress.XtraLayout.LayoutControl lcRoot;
        private DevExpress.XtraLayout.LayoutControlGroup Root;
        /// <summary>
        /// The four style check edits below use radio check style within group 0, so at most one is
        /// ticked.
        /// </summary>
        private DevExpress.XtraEditors.CheckEdit rbStylesheet;
        private DevExpress.XtraEditors.CheckEdit rbMetro;
        private DevExpress.XtraEditors.CheckEdit rbModern;
        private DevExpress.XtraEditors.CheckEdit rbClassic;
        /// <summary>
        /// The browser has script errors suppressed and no context menu; SetPreview drives it by
        /// URL, or by DocumentText as a fallback.
        /// </summary>
        private System.Windows.Forms.WebBrowser webFormattingPreview;
        /// <summary>
        /// This edit is disabled until the Stylesheet edit is ticked.
        /// </summary>
        private DevExpress.XtraEditors.ButtonEdit txtCssFileName;
        private SelsaRen.Common.UI.Controls.GroupTitle lblStyle;
        private DevExpress.XtraLayout.LayoutControlItem lciStylesheet;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem12;
        private DevExpress.XtraLayout.LayoutControlItem lciMetro;
        private DevExpress.XtraLayout.LayoutControlItem lciModern;
        private DevExpress.XtraLayout.LayoutControlItem lciClassic;
        private DevExpress.XtraLayout.LayoutControlItem lciWebPreview;
        private DevExpress.XtraLayout.LayoutControlItem lciStylesheetPath;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem16;
        private DevExpress.XtraLayout.LayoutControlGroup lcgMain;
        private DevExpress.XtraLayout.LayoutControlItem lciStyle;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem2;
        private DevExpress.XtraLayout.LayoutControlItem lciWebBrowser;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem3;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem4;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem2;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem3;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem4;
        private DevExpress.XtraLayout.LayoutControlItem lciStylesheetLocation;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem1;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem9;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem6;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem5;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem7;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem6;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem10;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem11;
        private DevExpress.XtraEditors.LabelControl lblPreviewl;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem13;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem7;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem15;
        /// <summary>
        /// The embedded control holds the remaining output settings; every load, save and defaults
        /// method here forwards to it.
        /// </summary>
        private DocumentationOutputControl documentationOutputControl1;
        private DevExpress.XtraLayout.LayoutControlItem layoutControlItem8;
        private DevExpress.XtraLayout.EmptySpaceItem emptySpaceItem14;

        /// <summary>
        /// Required designer variable
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false</param>
        protected override void Dispose(bool disposing)
        {
            // Only components from the designer container are disposed here; the base class
            // handles the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support
        /// </summary>
        private void InitializeComponent()
        {
            lcRoot = new DevExpress.XtraLayout.LayoutControl();
            documentationOutputControl1 = new DocumentationOutputControl();
            lblPreviewl = new DevExpress.XtraEditors.LabelControl();
            rbStylesheet = new DevExpress.XtraEditors.CheckEdit();
            rbMetro = new DevExpress.XtraEditors.CheckEdit();
            rbModern = new DevExpress.XtraEditors.CheckEdit();
            rbClassic = new DevExpress.XtraEditors.CheckEdit();
            webFormattingPreview = new System.Windows.Forms.WebBrowser();
            txtCssFileName = new DevExpress.XtraEditors.ButtonEdit();
            lblStyle = new SelsaRen.Common.UI.Controls.GroupTitle();
            Root = new DevExpress.XtraLayout.LayoutControlGroup();
            emptySpaceItem12 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem16 = new DevExpress.XtraLayout.LayoutControlItem();
            lciClassic = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem15 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem8 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem7 = new DevExpress.XtraLayout.LayoutControlItem();
            lciWebPreview = new DevExpress.XtraLayout.LayoutControlItem();
            lciModern = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem13 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem14 = new DevExpress.XtraLayout.EmptySpaceItem();
            lciMetro = new DevExpress.XtraLayout.LayoutControlItem();
            lciStylesheet = new DevExpress.XtraLayout.LayoutControlItem();
            lciStylesheetPath = new DevExpress.XtraLayout.LayoutControlItem();
            lcgMain = new DevExpress.XtraLayout.LayoutControlGroup();
            lciStyle = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem2 = new DevExpress.XtraLayout.EmptySpaceItem();
            lciWebBrowser = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem3 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem4 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem1 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem2 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem3 = new DevExpress.XtraLayout.LayoutControlItem();
            layoutControlItem4 = new DevExpress.XtraLayout.LayoutControlItem();
            lciStylesheetLocation = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem1 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem9 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem5 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem6 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem5 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem7 = new DevExpress.XtraLayout.EmptySpaceItem();
            layoutControlItem6 = new DevExpress.XtraLayout.LayoutControlItem();
            emptySpaceItem8 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem10 = new DevExpress.XtraLayout.EmptySpaceItem();
            emptySpaceItem11 = new DevExpress.XtraLayout.EmptySpaceItem();
            ((System.ComponentModel.ISupportInitialize)(lcRoot)).BeginInit();
            lcRoot.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(rbStylesheet.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rbMetro.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rbModern.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(rbClassic.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(txtCssFileName.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(Root)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem12)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem16)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciClassic)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem15)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciWebPreview)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciModern)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem13)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem14)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciMetro)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciStylesheet)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciStylesheetPath)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lcgMain)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciStyle)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciWebBrowser)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(lciStylesheetLocation)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem9)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem7)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem8)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem10)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem11)).BeginInit();
            SuspendLayout();
            // 
            // lcRoot
            // 
            lcRoot.Controls.Add(documentationOutputControl1);
            lcRoot.Controls.Add(lblPreviewl);
            lcRoot.Controls.Add(rbStylesheet);
            lcRoot.Controls.Add(rbMetro);
            lcRoot.Controls.Add(rbModern);
            lcRoot.Controls.Add(rbClassic);
            lcRoot.Controls.Add(webFormattingPreview);
            lcRoot.Controls.Add(txtCssFileName);
            lcRoot.Controls.Add(lblStyle);
            lcRoot.Dock = System.Windows.Forms.DockStyle.Fill;
            lcRoot.Location = new System.Drawing.Point(0, 0);
            lcRoot.Name = "lcRoot";
            lcRoot.Root = Root;
            lcRoot.Size = new System.Drawing.Size(487, 700);
            lcRoot.TabIndex = 0;
            lcRoot.Text = "layoutControl1";
            // 
            // documentationOutputControl1
            // 
            documentationOutputControl1.Location = new System.Drawing.Point(2, 306);
            documentationOutputControl1.Margin = new System.Windows.Forms.Padding(8);
            documentationOutputControl1.Name = "documentationOutputControl1";
            documentationOutputControl1.Size = new System.Drawing.Size(473, 378);
            documentationOutputControl1.TabIndex = 48;
            // 
            // lblPreviewl
            // 
            lblPreviewl.Location = new System.Drawing.Point(10, 86);
            lblPreviewl.Name = "lblPreviewl";
            lblPreviewl.Size = new System.Drawing.Size(465, 16);
            lblPreviewl.StyleController = lcRoot;
            lblPreviewl.TabIndex = 47;
            lblPreviewl.Text = "Preview:";
            // 
            // rbStylesheet
            // 
            rbStylesheet.Location = new System.Drawing.Point(210, 39);
            rbStylesheet.Name = "rbStylesheet";
            rbStylesheet.Properties.Caption = "Stylesheet";
            rbStylesheet.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            rbStylesheet.Properties.RadioGroupIndex = 0;
            rbStylesheet.Size = new System.Drawing.Size(71, 20);
            rbStylesheet.StyleController = lcRoot;
            rbStylesheet.TabIndex = 46;
            rbStylesheet.TabStop = false;
            // 
            // rbMetro
            // 
            rbMetro.Location = new System.Drawing.Point(147, 39);
            rbMetro.Name = "rbMetro";
            rbMetro.Properties.Caption = "Metro";
            rbMetro.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            rbMetro.Properties.RadioGroupIndex = 0;
            rbMetro.Size = new System.Drawing.Size(49, 20);
            rbMetro.StyleController = lcRoot;
            rbMetro.TabIndex = 45;
            rbMetro.TabStop = false;
            // 
            // rbModern
            // 
            rbModern.Location = new System.Drawing.Point(77, 39);
            rbModern.Name = "rbModern";
            rbModern.Properties.Caption = "Modern";
            rbModern.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            rbModern.Properties.RadioGroupIndex = 0;
            rbModern.Size = new System.Drawing.Size(56, 20);
            rbModern.StyleController = lcRoot;
            rbModern.TabIndex = 44;
            rbModern.TabStop = false;
            // 
            // rbClassic
            // 
            rbClassic.EditValue = true;
            rbClassic.Location = new System.Drawing.Point(12, 39);
            rbClassic.Name = "rbClassic";
            rbClassic.Properties.Caption = "Classic";
            rbClassic.Properties.CheckStyle = DevExpress.XtraEditors.Controls.CheckStyles.Radio;
            rbClassic.Properties.RadioGroupIndex = 0;
            rbClassic.Size = new System.Drawing.Size(51, 20);
            rbClassic.StyleController = lcRoot;
            rbClassic.TabIndex = 43;
            // 
            // webFormattingPreview
            // 
            webFormattingPreview.IsWebBrowserContextMenuEnabled = false;
            webFormattingPreview.Location = new System.Drawing.Point(5, 109);
            webFormattingPreview.Margin = new System.Windows.Forms.Padding(0);
            webFormattingPreview.MinimumSize = new System.Drawing.Size(100, 50);
            webFormattingPreview.Name = "webFormattingPreview";
            webFormattingPreview.ScriptErrorsSuppressed = true;
            webFormattingPreview.ScrollBarsEnabled = false;
            webFormattingPreview.Size = new System.Drawing.Size(467, 190);
            webFormattingPreview.TabIndex = 42;
            // 
            // txtCssFileName
            // 
            txtCssFileName.Enabled = false;
            txtCssFileName.Location = new System.Drawing.Point(295, 39);
            txtCssFileName.Margin = new System.Windows.Forms.Padding(0);
            txtCssFileName.Name = "txtCssFileName";
            txtCssFileName.Properties.Buttons.AddRange(new DevExpress.XtraEditors.Controls.EditorButton[] {
            new DevExpress.XtraEditors.Controls.EditorButton(DevExpress.XtraEditors.Controls.ButtonPredefines.Ellipsis)});
            txtCssFileName.Properties.TextEditStyle = DevExpress.XtraEditors.Controls.TextEditStyles.DisableTextEditor;
            txtCssFileName.Size = new System.Drawing.Size(180, 20);
            txtCssFileName.StyleController = lcRoot;
            txtCssFileName.TabIndex = 38;
            txtCssFileName.ButtonClick += new DevExpress.XtraEditors.Controls.ButtonPressedEventHandler(txtCssFileName_ButtonClick);
            // 
            // lblStyle
            // 
            lblStyle.AutoSizeMode = System.Windows.Forms.AutoSizeMode.GrowAndShrink;
            lblStyle.BottomSpacing = true;
            lblStyle.Image = null;
            lblStyle.Location = new System.Drawing.Point(2, 2);
            lblStyle.Name = "lblStyle";
            lblStyle.Size = new System.Drawing.Size(230, 33);
            lblStyle.TabIndex = 37;
            lblStyle.Title = "Style";
            lblStyle.TopSpacing = false;
            // 
            // Root
            // 
            Root.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            Root.GroupBordersVisible = false;
            Root.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            emptySpaceItem12,
            layoutControlItem16,
            lciClassic,
            emptySpaceItem15,
            layoutControlItem8,
            layoutControlItem7,
            lciWebPreview,
            lciModern,
            emptySpaceItem13,
            emptySpaceItem14,
            lciMetro,
            lciStylesheet,
            lciStylesheetPath});
            Root.Name = "Root";
            Root.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            Root.Size = new System.Drawing.Size(487, 700);
            Root.TextVisible = false;
            // 
            // emptySpaceItem12
            // 
            emptySpaceItem12.AllowHotTrack = false;
            emptySpaceItem12.Location = new System.Drawing.Point(0, 686);
            emptySpaceItem12.Name = "emptySpaceItem12";
            emptySpaceItem12.Size = new System.Drawing.Size(477, 14);
            emptySpaceItem12.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem16
            // 
            layoutControlItem16.Control = lblStyle;
            layoutControlItem16.Location = new System.Drawing.Point(0, 0);
            layoutControlItem16.MaxSize = new System.Drawing.Size(234, 37);
            layoutControlItem16.MinSize = new System.Drawing.Size(234, 37);
            layoutControlItem16.Name = "layoutControlItem16";
            layoutControlItem16.Size = new System.Drawing.Size(234, 37);
            layoutControlItem16.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem16.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem16.TextVisible = false;
            // 
            // lciClassic
            // 
            lciClassic.Control = rbClassic;
            lciClassic.Location = new System.Drawing.Point(0, 37);
            lciClassic.MaxSize = new System.Drawing.Size(0, 23);
            lciClassic.MinSize = new System.Drawing.Size(65, 23);
            lciClassic.Name = "lciClassic";
            lciClassic.Size = new System.Drawing.Size(65, 24);
            lciClassic.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciClassic.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            lciClassic.TextSize = new System.Drawing.Size(0, 0);
            lciClassic.TextVisible = false;
            // 
            // emptySpaceItem15
            // 
            emptySpaceItem15.AllowHotTrack = false;
            emptySpaceItem15.Location = new System.Drawing.Point(477, 0);
            emptySpaceItem15.Name = "emptySpaceItem15";
            emptySpaceItem15.Size = new System.Drawing.Size(10, 700);
            emptySpaceItem15.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem8
            // 
            layoutControlItem8.Control = documentationOutputControl1;
            layoutControlItem8.Location = new System.Drawing.Point(0, 304);
            layoutControlItem8.Name = "layoutControlItem8";
            layoutControlItem8.Size = new System.Drawing.Size(477, 382);
            layoutControlItem8.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem8.TextVisible = false;
            // 
            // layoutControlItem7
            // 
            layoutControlItem7.Control = lblPreviewl;
            layoutControlItem7.Location = new System.Drawing.Point(0, 84);
            layoutControlItem7.MaxSize = new System.Drawing.Size(0, 20);
            layoutControlItem7.MinSize = new System.Drawing.Size(67, 20);
            layoutControlItem7.Name = "layoutControlItem7";
            layoutControlItem7.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 2, 2, 2);
            layoutControlItem7.Size = new System.Drawing.Size(477, 20);
            layoutControlItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem7.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem7.TextVisible = false;
            // 
            // lciWebPreview
            // 
            lciWebPreview.Control = webFormattingPreview;
            lciWebPreview.Location = new System.Drawing.Point(0, 104);
            lciWebPreview.MaxSize = new System.Drawing.Size(0, 200);
            lciWebPreview.MinSize = new System.Drawing.Size(110, 200);
            lciWebPreview.Name = "lciWebPreview";
            lciWebPreview.Padding = new DevExpress.XtraLayout.Utils.Padding(5, 5, 5, 5);
            lciWebPreview.Size = new System.Drawing.Size(477, 200);
            lciWebPreview.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciWebPreview.TextSize = new System.Drawing.Size(0, 0);
            lciWebPreview.TextVisible = false;
            // 
            // lciModern
            // 
            lciModern.Control = rbModern;
            lciModern.Location = new System.Drawing.Point(65, 37);
            lciModern.MaxSize = new System.Drawing.Size(0, 23);
            lciModern.MinSize = new System.Drawing.Size(70, 23);
            lciModern.Name = "lciModern";
            lciModern.Size = new System.Drawing.Size(70, 24);
            lciModern.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciModern.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            lciModern.TextSize = new System.Drawing.Size(0, 0);
            lciModern.TextVisible = false;
            // 
            // emptySpaceItem13
            // 
            emptySpaceItem13.AllowHotTrack = false;
            emptySpaceItem13.Location = new System.Drawing.Point(234, 0);
            emptySpaceItem13.Name = "emptySpaceItem13";
            emptySpaceItem13.Size = new System.Drawing.Size(243, 37);
            emptySpaceItem13.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem14
            // 
            emptySpaceItem14.AllowHotTrack = false;
            emptySpaceItem14.Location = new System.Drawing.Point(0, 61);
            emptySpaceItem14.Name = "emptySpaceItem14";
            emptySpaceItem14.Size = new System.Drawing.Size(477, 23);
            emptySpaceItem14.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciMetro
            // 
            lciMetro.Control = rbMetro;
            lciMetro.Location = new System.Drawing.Point(135, 37);
            lciMetro.MaxSize = new System.Drawing.Size(0, 23);
            lciMetro.MinSize = new System.Drawing.Size(63, 23);
            lciMetro.Name = "lciMetro";
            lciMetro.Size = new System.Drawing.Size(63, 24);
            lciMetro.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciMetro.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            lciMetro.TextSize = new System.Drawing.Size(0, 0);
            lciMetro.TextVisible = false;
            // 
            // lciStylesheet
            // 
            lciStylesheet.Control = rbStylesheet;
            lciStylesheet.Location = new System.Drawing.Point(198, 37);
            lciStylesheet.MaxSize = new System.Drawing.Size(0, 23);
            lciStylesheet.MinSize = new System.Drawing.Size(85, 23);
            lciStylesheet.Name = "lciStylesheet";
            lciStylesheet.Size = new System.Drawing.Size(85, 24);
            lciStylesheet.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciStylesheet.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            lciStylesheet.TextSize = new System.Drawing.Size(0, 0);
            lciStylesheet.TextVisible = false;
            // 
            // lciStylesheetPath
            // 
            lciStylesheetPath.Control = txtCssFileName;
            lciStylesheetPath.Location = new System.Drawing.Point(283, 37);
            lciStylesheetPath.Name = "lciStylesheetPath";
            lciStylesheetPath.Size = new System.Drawing.Size(194, 24);
            lciStylesheetPath.Spacing = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            lciStylesheetPath.TextSize = new System.Drawing.Size(0, 0);
            lciStylesheetPath.TextVisible = false;
            // 
            // lcgMain
            // 
            lcgMain.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            lcgMain.GroupBordersVisible = false;
            lcgMain.Items.AddRange(new DevExpress.XtraLayout.BaseLayoutItem[] {
            lciStyle,
            emptySpaceItem2,
            lciWebBrowser,
            emptySpaceItem3,
            emptySpaceItem4,
            layoutControlItem1,
            layoutControlItem2,
            layoutControlItem3,
            layoutControlItem4,
            lciStylesheetLocation,
            emptySpaceItem1,
            emptySpaceItem9,
            emptySpaceItem5,
            emptySpaceItem6,
            layoutControlItem5,
            emptySpaceItem7,
            layoutControlItem6,
            emptySpaceItem8,
            emptySpaceItem10,
            emptySpaceItem11});
            lcgMain.Location = new System.Drawing.Point(0, 0);
            lcgMain.Name = "Root";
            lcgMain.Padding = new DevExpress.XtraLayout.Utils.Padding(10, 0, 0, 0);
            lcgMain.Size = new System.Drawing.Size(575, 639);
            lcgMain.TextVisible = false;
            // 
            // lciStyle
            // 
            lciStyle.Control = lblStyle;
            lciStyle.Location = new System.Drawing.Point(0, 0);
            lciStyle.MaxSize = new System.Drawing.Size(39, 0);
            lciStyle.MinSize = new System.Drawing.Size(39, 29);
            lciStyle.Name = "lciStyle";
            lciStyle.Size = new System.Drawing.Size(39, 34);
            lciStyle.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciStyle.TextSize = new System.Drawing.Size(0, 0);
            lciStyle.TextVisible = false;
            // 
            // emptySpaceItem2
            // 
            emptySpaceItem2.AllowHotTrack = false;
            emptySpaceItem2.Location = new System.Drawing.Point(0, 127);
            emptySpaceItem2.MinSize = new System.Drawing.Size(20, 24);
            emptySpaceItem2.Name = "emptySpaceItem2";
            emptySpaceItem2.Size = new System.Drawing.Size(20, 63);
            emptySpaceItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem2.TextSize = new System.Drawing.Size(0, 0);
            // 
            // lciWebBrowser
            // 
            lciWebBrowser.Control = webFormattingPreview;
            lciWebBrowser.Location = new System.Drawing.Point(20, 190);
            lciWebBrowser.MinSize = new System.Drawing.Size(480, 375);
            lciWebBrowser.Name = "lciWebBrowser";
            lciWebBrowser.Size = new System.Drawing.Size(489, 424);
            lciWebBrowser.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciWebBrowser.TextSize = new System.Drawing.Size(0, 0);
            lciWebBrowser.TextVisible = false;
            // 
            // emptySpaceItem3
            // 
            emptySpaceItem3.AllowHotTrack = false;
            emptySpaceItem3.Location = new System.Drawing.Point(0, 190);
            emptySpaceItem3.MinSize = new System.Drawing.Size(20, 10);
            emptySpaceItem3.Name = "emptySpaceItem3";
            emptySpaceItem3.Size = new System.Drawing.Size(20, 424);
            emptySpaceItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem3.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem4
            // 
            emptySpaceItem4.AllowHotTrack = false;
            emptySpaceItem4.Location = new System.Drawing.Point(50, 127);
            emptySpaceItem4.MinSize = new System.Drawing.Size(104, 24);
            emptySpaceItem4.Name = "emptySpaceItem4";
            emptySpaceItem4.Size = new System.Drawing.Size(459, 63);
            emptySpaceItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem4.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem1
            // 
            layoutControlItem1.Control = rbClassic;
            layoutControlItem1.Location = new System.Drawing.Point(20, 34);
            layoutControlItem1.MinSize = new System.Drawing.Size(58, 23);
            layoutControlItem1.Name = "layoutControlItem1";
            layoutControlItem1.Size = new System.Drawing.Size(59, 23);
            layoutControlItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            layoutControlItem2.Control = rbModern;
            layoutControlItem2.Location = new System.Drawing.Point(20, 57);
            layoutControlItem2.MinSize = new System.Drawing.Size(62, 23);
            layoutControlItem2.Name = "layoutControlItem2";
            layoutControlItem2.Size = new System.Drawing.Size(63, 23);
            layoutControlItem2.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem2.TextVisible = false;
            // 
            // layoutControlItem3
            // 
            layoutControlItem3.Control = rbMetro;
            layoutControlItem3.Location = new System.Drawing.Point(20, 80);
            layoutControlItem3.MinSize = new System.Drawing.Size(54, 23);
            layoutControlItem3.Name = "layoutControlItem3";
            layoutControlItem3.Size = new System.Drawing.Size(55, 23);
            layoutControlItem3.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem3.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem3.TextVisible = false;
            // 
            // layoutControlItem4
            // 
            layoutControlItem4.Control = rbStylesheet;
            layoutControlItem4.Location = new System.Drawing.Point(20, 103);
            layoutControlItem4.MinSize = new System.Drawing.Size(83, 24);
            layoutControlItem4.Name = "layoutControlItem4";
            layoutControlItem4.Size = new System.Drawing.Size(85, 24);
            layoutControlItem4.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem4.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem4.TextVisible = false;
            // 
            // lciStylesheetLocation
            // 
            lciStylesheetLocation.Control = txtCssFileName;
            lciStylesheetLocation.Location = new System.Drawing.Point(105, 103);
            lciStylesheetLocation.MinSize = new System.Drawing.Size(50, 22);
            lciStylesheetLocation.Name = "lciStylesheetLocation";
            lciStylesheetLocation.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            lciStylesheetLocation.Size = new System.Drawing.Size(377, 24);
            lciStylesheetLocation.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            lciStylesheetLocation.TextSize = new System.Drawing.Size(0, 0);
            lciStylesheetLocation.TextVisible = false;
            // 
            // emptySpaceItem1
            // 
            emptySpaceItem1.AllowHotTrack = false;
            emptySpaceItem1.Location = new System.Drawing.Point(482, 103);
            emptySpaceItem1.MinSize = new System.Drawing.Size(27, 24);
            emptySpaceItem1.Name = "emptySpaceItem1";
            emptySpaceItem1.Size = new System.Drawing.Size(27, 24);
            emptySpaceItem1.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem1.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem9
            // 
            emptySpaceItem9.AllowHotTrack = false;
            emptySpaceItem9.Location = new System.Drawing.Point(0, 34);
            emptySpaceItem9.MinSize = new System.Drawing.Size(20, 93);
            emptySpaceItem9.Name = "emptySpaceItem9";
            emptySpaceItem9.Size = new System.Drawing.Size(20, 93);
            emptySpaceItem9.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem9.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem5
            // 
            emptySpaceItem5.AllowHotTrack = false;
            emptySpaceItem5.Location = new System.Drawing.Point(0, 614);
            emptySpaceItem5.Name = "emptySpaceItem5";
            emptySpaceItem5.Size = new System.Drawing.Size(509, 25);
            emptySpaceItem5.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem6
            // 
            emptySpaceItem6.AllowHotTrack = false;
            emptySpaceItem6.Location = new System.Drawing.Point(509, 0);
            emptySpaceItem6.Name = "emptySpaceItem6";
            emptySpaceItem6.Size = new System.Drawing.Size(66, 639);
            emptySpaceItem6.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem5
            // 
            layoutControlItem5.Location = new System.Drawing.Point(39, 0);
            layoutControlItem5.MaxSize = new System.Drawing.Size(34, 0);
            layoutControlItem5.MinSize = new System.Drawing.Size(34, 29);
            layoutControlItem5.Name = "layoutControlItem5";
            layoutControlItem5.Size = new System.Drawing.Size(34, 34);
            layoutControlItem5.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem5.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem5.TextVisible = false;
            // 
            // emptySpaceItem7
            // 
            emptySpaceItem7.AllowHotTrack = false;
            emptySpaceItem7.Location = new System.Drawing.Point(73, 0);
            emptySpaceItem7.MinSize = new System.Drawing.Size(10, 29);
            emptySpaceItem7.Name = "emptySpaceItem7";
            emptySpaceItem7.Size = new System.Drawing.Size(436, 34);
            emptySpaceItem7.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            emptySpaceItem7.TextSize = new System.Drawing.Size(0, 0);
            // 
            // layoutControlItem6
            // 
            layoutControlItem6.Location = new System.Drawing.Point(20, 127);
            layoutControlItem6.MaxSize = new System.Drawing.Size(30, 0);
            layoutControlItem6.MinSize = new System.Drawing.Size(30, 24);
            layoutControlItem6.Name = "layoutControlItem6";
            layoutControlItem6.Size = new System.Drawing.Size(30, 63);
            layoutControlItem6.SizeConstraintsType = DevExpress.XtraLayout.SizeConstraintsType.Custom;
            layoutControlItem6.TextSize = new System.Drawing.Size(0, 0);
            layoutControlItem6.TextVisible = false;
            // 
            // emptySpaceItem8
            // 
            emptySpaceItem8.AllowHotTrack = false;
            emptySpaceItem8.Location = new System.Drawing.Point(79, 34);
            emptySpaceItem8.Name = "emptySpaceItem8";
            emptySpaceItem8.Size = new System.Drawing.Size(430, 23);
            emptySpaceItem8.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem10
            // 
            emptySpaceItem10.AllowHotTrack = false;
            emptySpaceItem10.Location = new System.Drawing.Point(83, 57);
            emptySpaceItem10.Name = "emptySpaceItem10";
            emptySpaceItem10.Size = new System.Drawing.Size(426, 23);
            emptySpaceItem10.TextSize = new System.Drawing.Size(0, 0);
            // 
            // emptySpaceItem11
            // 
            emptySpaceItem11.AllowHotTrack = false;
            emptySpaceItem11.Location = new System.Drawing.Point(75, 80);
            emptySpaceItem11.Name = "emptySpaceItem11";
            emptySpaceItem11.Size = new System.Drawing.Size(434, 23);
            emptySpaceItem11.TextSize = new System.Drawing.Size(0, 0);
            // 
            // DocumentationOptionsControl
            // 
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(lcRoot);
            Name = "DocumentationOptionsControl";
            Size = new System.Drawing.Size(487, 700);
            ((System.ComponentModel.ISupportInitialize)(lcRoot)).EndInit();
            lcRoot.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(rbStylesheet.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rbMetro.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rbModern.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(rbClassic.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(txtCssFileName.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(Root)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem12)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem16)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciClassic)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem15)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciWebPreview)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciModern)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem13)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem14)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciMetro)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciStylesheet)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciStylesheetPath)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lcgMain)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciStyle)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciWebBrowser)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem3)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem4)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(lciStylesheetLocation)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem9)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem5)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem7)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(layoutControlItem6)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem8)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem10)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(emptySpaceItem11)).EndInit();
            ResumeLayout(false);
        }

        #endregion
    }
}
