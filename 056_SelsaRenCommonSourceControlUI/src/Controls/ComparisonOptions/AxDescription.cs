using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SelsaRen.Common.SourceControl.UI.Properties;
using DevExpress.XtraEditors;
using DevExpress.XtraEditors.Controls;
using DevExpress.XtraGrid;
using TabPage = DevExpress.XtraBars.Navigation.NavigationPage;

namespace SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions
{
    /// <summary>
    /// Shows the description of comparison options
    /// </summary>
    [ProvideProperty("Description", typeof(Control))]
    [ProvideProperty("HTMLExample", typeof(Control))]
    [ProvideProperty("Title", typeof(Control))]
    [ProvideProperty("DefaultValue", typeof(AxDiffNumericUpDown))]
    public class AxDescription : XtraUserControl, IExtenderProvider
    {
        /// <summary>
        /// The component
        /// </summary>
        private IContainer components;

        /// <summary>
        /// The GBX description
        /// </summary>
        private GroupControl gbxDescription;
        /// <summary>
        /// The tabs descr
        /// </summary>
        private DevExpress.XtraBars.Navigation.NavigationPane tabsDescr;
        /// <summary>
        /// The tab descr
        /// </summary>
        private TabPage tabDescr;
        /// <summary>
        /// The tab example
        /// </summary>
        private TabPage tabExample;
        /// <summary>
        /// The LBL left
        /// </summary>
        private LabelControl lblLeft;
        /// <summary>
        /// The LBL header
        /// </summary>
        private LabelControl lblHeader;
        /// <summary>
        /// The web browser
        /// </summary>
        WebBrowser webBrowser;
        /// <summary>
        /// The GBX descr
        /// </summary>
        private GroupControl gbxDescr;
        /// <summary>
        /// The LBL title
        /// </summary>
        private LabelControl lblTitle;
        /// <summary>
        /// The LBL default
        /// </summary>
        private LabelControl lblDefault;
        /// <summary>
        /// The LBL description
        /// </summary>
        private LabelControl lblDescription;

        /// <summary>
        /// The descriptions
        /// </summary>
        private readonly Hashtable m_descriptions = new Hashtable();
        /// <summary>
        /// The defaults
        /// </summary>
        private readonly Hashtable m_defaults = new Hashtable();
        /// <summary>
        /// The titles
        /// </summary>
        private readonly Hashtable m_titles = new Hashtable();
        /// <summary>
        /// The wired
        /// </summary>
        private readonly Hashtable m_wired = new Hashtable();
        /// <summary>
        /// The examples
        /// </summary>
        private readonly Hashtable m_examples = new Hashtable();

        /// <summary>
        /// Initializes a new instance of the <see cref="AxDescription"/> class.
        /// </summary>
        public AxDescription()
        {
            // The designer caption is replaced with the localized string so the group title
            // follows the UI language.
            InitializeComponent();
            gbxDescription.Text = ControlStrings.Description;
            // Font resizing of the example happens only after the browser finishes loading,
            // because the HTML elements do not exist before that.
            webBrowser.DocumentCompleted += WebBrowserDocumentCompleted;
        }

        public void FillCheckBox(object activeObject)
        {
            // A RadioGroupItem is not a Control, so it falls to the else branch and the panel is
            // left blank for it.
            if (activeObject is Control control)
            {
                // Ampersands are removed because they mark mnemonic keys in the control's text and
                // are not meant to be shown.
                lblTitle.Text = control.Text.Replace("&", string.Empty);
                // A Navy fore colour is read as the "on" default; any other colour shows the "off"
                // default.
                lblDefault.Text = string.Format(Properties.GuiStrings.DefaultValue,
                    control.ForeColor == Color.Navy ? Properties.GuiStrings.On : Properties.GuiStrings.Off);
                lblDescription.Text = GetDescription(control);
                UpdateDocText(GetExample(control));

            }
            else
            {
                lblTitle.Text = string.Empty;
                lblDefault.Text = string.Empty;
                lblDescription.Text = string.Empty;
                webBrowser.DocumentText = string.Empty;
            }
        }

        private void UpdateDocText(string text)
        {
            // The flag limits the font adjustment to documents loaded here; Clear and the empty
            // branch of FillCheckBox set DocumentText directly and leave it false.
            m_allowUpdateDoc = true;
            webBrowser.DocumentText = text;
        }
        private void AdjustFontHeight(HtmlElementCollection children)
        {
            foreach (HtmlElement el in children)
            {
                // The size is put before any existing style, so an element that already sets
                // font-size keeps its own value, because the later declaration wins.
                el.Style = string.Format("font-size:{0}px;{1}", m_fontHeighInPixel, el.Style);
                // Recursion covers every nested element, since a font size on the body children
                // alone would not reach descendants with their own styles.
                AdjustFontHeight(el.Children);
            }
        }

        /// <summary>
        /// Fills the specified active object.
        /// </summary>
        /// <param name="activeObject">The active object.</param>
        public void FillNumeric(object activeObject)
        {
            // A null or non-Control argument becomes null here, and the lookups below then use a
            // null key.
            var control = activeObject as Control;
            lblTitle.Text = GetTitle(control);
            lblDefault.Text =
                string.Format(Properties.GuiStrings.DefaultValue, GetDefaultValue(control));
            // Formatting with no arguments turns doubled braces into single ones, but a
            // description holding a placeholder such as {0} makes it throw FormatException.
            lblDescription.Text = string.Format(GetDescription(control), Array.Empty<object>());
            UpdateDocText(GetExample(control));
        }

        /// <summary>
        /// Fills the specified active object.
        /// </summary>
        /// <param name="activeObject">The active object.</param>
        public void FillGridEx(object activeObject)
        {
            var control = activeObject as Control;
            lblTitle.Text = GetTitle(control);
            // The default line stays hidden only until the next Fill call, which makes all labels
            // visible again.
            lblDefault.Visible = false;
            lblDescription.Text = GetDescription(control);
            UpdateDocText(GetExample(control));
        }

        /// <summary>
        /// Fills the description.
        /// </summary>
        /// <param name="activeObject">The active object.</param>
        public void FillDescription(object activeObject)
        {
            // Only the description and example are shown for controls of other types.
            lblTitle.Visible = false;
            lblDefault.Visible = false;
            lblDescription.Text = GetDescription(activeObject as Control);
            UpdateDocText(GetExample(activeObject as Control));
        }


        /// <summary>
        /// Fills the specified active object.
        /// </summary>
        /// <param name="activeObject">The active object.</param>
        public void Fill(object activeObject)
        {
            // Clearing first keeps text from the previously hovered option from showing when the
            // chosen fill method sets only some labels.
            Clear();
            lblTitle.Visible = true;
            lblDefault.Visible = true;
            lblDescription.Visible = true;

            if (activeObject is CheckEdit || activeObject is RadioGroupItem)
            {
                FillCheckBox(activeObject);
            }
            else if (activeObject is AxDiffNumericUpDown)
            {
                FillNumeric(activeObject);
            }
            else if (activeObject is GridControl && !string.IsNullOrEmpty(GetTitle((Control)activeObject)))
            {
                FillGridEx(activeObject);
            }
            else
            {
                FillDescription(activeObject);
            }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            lblTitle.Text = string.Empty;
            lblDefault.Text = string.Empty;
            lblDescription.Text = string.Empty;
            webBrowser.DocumentText = string.Empty;
        }

        /// <summary>
        /// Handles the MouseEnter event of the ax control.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void AxMouseEnter(object sender, EventArgs e)
        {
            var control = sender as Control;
            // The inner parts of a NumericUpDown raise their own mouse events, so the parent is
            // used as the key under which its texts are stored.
            if (control != null && control.Parent != null && control.Parent is NumericUpDown) { sender = control.Parent; }
            Fill(sender);
        }

        private void WebBrowserDocumentCompleted(object sender, System.Windows.Forms.WebBrowserDocumentCompletedEventArgs e)
        {
            if (m_allowUpdateDoc)
            {

                // The flag is reset before the document is touched, so a later load that did not
                // come through UpdateDocText is left unscaled.
                m_allowUpdateDoc = false;
                var doc = webBrowser.Document;
                if (null == doc) return;
                var div = doc.Body;
                if (null != div)
                {
                    // Font.GetHeight() returns the line spacing in pixels for the screen,
                    // truncated here; a 13-pixel line gives font-size:13px.
                    m_fontHeighInPixel = (int)Font.GetHeight();
                    AdjustFontHeight(div.Children);
                }
            }
        }
        private bool m_allowUpdateDoc;
        private int m_fontHeighInPixel;
        private bool m_showTabs = true;

        /// <summary>
        /// Gets or sets a value indicating whether [show tabs].
        /// </summary>
        /// <value>
        ///   <c>true</c> if [show tabs]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowTabs
        {
            get => m_showTabs;
            set
            {
                m_showTabs = value;
                // Moving the description group between the tab page and the outer group keeps it
                // in view in both layouts.
                CheckInterface();
            }
        }

        /// <summary>
        /// Checks the interface.
        /// </summary>
        private void CheckInterface()
        {
            if (ShowTabs)
            {
                gbxDescr.Parent = tabDescr;
                tabsDescr.Visible = true;

            }
            else
            {
                gbxDescr.Parent = gbxDescription;
                tabsDescr.Visible = false;
            }
        }

        /// <summary>
        /// Gets the hash as string.
        /// </summary>
        /// <param name="ht">The ht.</param>
        /// <param name="control">The control.</param>
        /// <returns>System.String.</returns>
        private static string GetHashString(Hashtable ht, Control control)
        {
            // Keys are compared by reference, so each control instance has its own entry.
            var result = ht[control];
            // A missing key gives an empty string rather than null, so callers can assign the
            // result to label text directly.
            if (result != null) { return (string)result; }
            return string.Empty;
        }

        /// <summary>
        /// Sets the hash string.
        /// </summary>
        /// <param name="ht">The ht.</param>
        /// <param name="control">The control.</param>
        /// <param name="value">The value.</param>
        private void SetHashString(Hashtable ht, Control control, string value)
        {
            // Mouse handlers are attached only once per control, however many of the four
            // properties are set for it, so events do not fire twice.
            if (!m_wired.ContainsKey(control))
            {
                control.MouseEnter += AxMouseEnter;
                control.MouseLeave += AxMouseLeave;
                if (control is NumericUpDown)
                {
                    // The child controls present at this moment are wired; children added later
                    // get no handlers.
                    foreach (Control child in (control as NumericUpDown).Controls)
                    {
                        child.MouseEnter += AxMouseEnter;
                        child.MouseLeave += AxMouseLeave;
                    }
                }
                // Controls are never removed from this table, so the handlers and references last
                // as long as this panel does.
                m_wired.Add(control, true);
            }
            ht[control] = value;
        }

        /// <summary>
        /// Handles the MouseLeave event of the ax controls.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="System.EventArgs"/> instance containing the event data.</param>
        private void AxMouseLeave(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// Sets the description.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="value">The value.</param>
        public void SetDescription(Control control, string value)
        {
            SetHashString(m_descriptions, control, value);
        }

        /// <summary>
        /// Gets the description.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns>string.</returns>
        public string GetDescription(Control control)
        {
            return GetHashString(m_descriptions, control);
        }

        /// <summary>
        /// Sets the title.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="value">The value.</param>
        public void SetTitle(Control control, string value)
        {
            SetHashString(m_titles, control, value);
        }

        /// <summary>
        /// Gets the title.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns>string.</returns>
        public string GetTitle(Control control)
        {
            return GetHashString(m_titles, control);
        }

        /// <summary>
        /// Sets the default value.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="value">The value.</param>
        public void SetDefaultValue(Control control, string value)
        {
            SetHashString(m_defaults, control, value);
        }

        /// <summary>
        /// Gets the default value.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns>string.</returns>
        public string GetDefaultValue(Control control)
        {
            return GetHashString(m_defaults, control);
        }

        /// <summary>
        /// Sets the example.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <param name="value">The value.</param>
        public void SetExample(Control control, string value)
        {
            SetHashString(m_examples, control, value);
        }

        /// <summary>
        /// Gets the example.
        /// </summary>
        /// <param name="control">The control.</param>
        /// <returns>string.</returns>
        public string GetExample(Control control)
        {
            return GetHashString(m_examples, control);
        }



        /// <summary>
        /// Determines whether this instance can extend the specified extendee.
        /// </summary>
        /// <param name="extendee">The extendee.</param>
        /// <returns><c>true</c> if this instance can extend the specified extendee; otherwise, <c>false</c>.</returns>
        public bool CanExtend(object extendee)
        {
            // CheckEdit and ComboBoxEdit derive from TextEdit, so the TextEdit check already
            // covers them.
            return extendee is CheckEdit || extendee is RadioGroupItem ||
                   extendee is ComboBoxEdit ||
                   extendee is AxDiffNumericUpDown || extendee is SimpleButton ||
                   extendee is TextEdit || extendee is GridControl;
        }

        /// <summary>
        /// Raises the <see cref="E:System.Windows.Forms.Control.Load" /> event.
        /// </summary>
        /// <param name="e">The <see cref="EventArgs"/> that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);
            //// Microsoft says OnLoad is not a proper place to do design time work.
            if (DesignMode) { return; }

            // Applying the layout at load puts the description group in the right parent for the
            // ShowTabs value set before loading.
            CheckInterface();
        }

        /// <summary>
        /// Releases the unmanaged resources used by the <see cref="T:System.Windows.Forms.control" /> and optionally releases the managed resources.
        /// </summary>
        /// <param name="disposing">true to release both managed and unmanaged resources; false to release only unmanaged resources.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region InitializeComponent

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.gbxDescription = new DevExpress.XtraEditors.GroupControl();
            this.tabsDescr = new DevExpress.XtraBars.Navigation.NavigationPane();
            this.tabDescr = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.gbxDescr = new DevExpress.XtraEditors.GroupControl();
            this.lblDescription = new DevExpress.XtraEditors.LabelControl();
            this.lblDefault = new DevExpress.XtraEditors.LabelControl();
            this.lblTitle = new DevExpress.XtraEditors.LabelControl();
            this.lblHeader = new DevExpress.XtraEditors.LabelControl();
            this.lblLeft = new DevExpress.XtraEditors.LabelControl();
            this.tabExample = new DevExpress.XtraBars.Navigation.NavigationPage();
            this.webBrowser = new System.Windows.Forms.WebBrowser();
            ((System.ComponentModel.ISupportInitialize)(this.gbxDescription)).BeginInit();
            this.gbxDescription.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.tabsDescr)).BeginInit();
            this.tabsDescr.SuspendLayout();
            this.tabDescr.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gbxDescr)).BeginInit();
            this.gbxDescr.SuspendLayout();
            this.tabExample.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbxDescription
            // 
            this.gbxDescription.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.gbxDescription.Appearance.Options.UseBackColor = true;
            this.gbxDescription.Controls.Add(this.tabsDescr);
            this.gbxDescription.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxDescription.Location = new System.Drawing.Point(0, 0);
            this.gbxDescription.Name = "gbxDescription";
            this.gbxDescription.Size = new System.Drawing.Size(390, 199);
            this.gbxDescription.TabIndex = 2;
            this.gbxDescription.Text = "Description";
            // 
            // tabsDescr
            // 
            this.tabsDescr.Controls.Add(this.tabDescr);
            this.tabsDescr.Controls.Add(this.tabExample);
            this.tabsDescr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabsDescr.Location = new System.Drawing.Point(2, 20);
            this.tabsDescr.Name = "tabsDescr";
            this.tabsDescr.Pages.AddRange(new DevExpress.XtraBars.Navigation.NavigationPageBase[] {
            this.tabDescr,
            this.tabExample});
            this.tabsDescr.RegularSize = new System.Drawing.Size(386, 177);
            this.tabsDescr.SelectedPage = this.tabDescr;
            this.tabsDescr.Size = new System.Drawing.Size(386, 177);
            this.tabsDescr.TabIndex = 0;
            this.tabsDescr.Text = "navigationPane1";
            // 
            // tabDescr
            // 
            this.tabDescr.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.tabDescr.Appearance.Options.UseBackColor = true;
            this.tabDescr.Caption = "           ";
            this.tabDescr.Controls.Add(this.gbxDescr);
            this.tabDescr.Name = "tabDescr";
            this.tabDescr.Size = new System.Drawing.Size(304, 117);
            // 
            // gbxDescr
            // 
            this.gbxDescr.BorderStyle = DevExpress.XtraEditors.Controls.BorderStyles.NoBorder;
            this.gbxDescr.Controls.Add(this.lblDescription);
            this.gbxDescr.Controls.Add(this.lblDefault);
            this.gbxDescr.Controls.Add(this.lblTitle);
            this.gbxDescr.Controls.Add(this.lblHeader);
            this.gbxDescr.Controls.Add(this.lblLeft);
            this.gbxDescr.Dock = System.Windows.Forms.DockStyle.Fill;
            this.gbxDescr.Location = new System.Drawing.Point(0, 0);
            this.gbxDescr.Name = "gbxDescr";
            this.gbxDescr.ShowCaption = false;
            this.gbxDescr.Size = new System.Drawing.Size(304, 117);
            this.gbxDescr.TabIndex = 9;
            // 
            // lblDescription
            // 
            this.lblDescription.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDescription.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDescription.Location = new System.Drawing.Point(17, 50);
            this.lblDescription.Name = "lblDescription";
            this.lblDescription.Size = new System.Drawing.Size(287, 64);
            this.lblDescription.TabIndex = 8;
            // 
            // lblDefault
            // 
            this.lblDefault.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblDefault.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblDefault.Location = new System.Drawing.Point(17, 34);
            this.lblDefault.Name = "lblDefault";
            this.lblDefault.Size = new System.Drawing.Size(287, 16);
            this.lblDefault.TabIndex = 7;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblTitle.Location = new System.Drawing.Point(17, 10);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(287, 24);
            this.lblTitle.TabIndex = 6;
            // 
            // lblHeader
            // 
            this.lblHeader.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblHeader.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblHeader.Location = new System.Drawing.Point(17, 0);
            this.lblHeader.Name = "lblHeader";
            this.lblHeader.Size = new System.Drawing.Size(287, 10);
            this.lblHeader.TabIndex = 5;
            // 
            // lblLeft
            // 
            this.lblLeft.Appearance.ForeColor = System.Drawing.Color.Navy;
            this.lblLeft.AutoSizeMode = DevExpress.XtraEditors.LabelAutoSizeMode.Vertical;
            this.lblLeft.Dock = System.Windows.Forms.DockStyle.Left;
            this.lblLeft.Location = new System.Drawing.Point(0, 0);
            this.lblLeft.Name = "lblLeft";
            this.lblLeft.Size = new System.Drawing.Size(17, 117);
            this.lblLeft.TabIndex = 2;
            // 
            // tabExample
            // 
            this.tabExample.Caption = "                ";
            this.tabExample.Controls.Add(this.webBrowser);
            this.tabExample.Name = "tabExample";
            this.tabExample.Size = new System.Drawing.Size(304, 117);
            // 
            // webBrowser
            // 
            this.webBrowser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webBrowser.IsWebBrowserContextMenuEnabled = false;
            this.webBrowser.Location = new System.Drawing.Point(0, 0);
            this.webBrowser.MinimumSize = new System.Drawing.Size(20, 20);
            this.webBrowser.Name = "webBrowser";
            this.webBrowser.Size = new System.Drawing.Size(304, 117);
            this.webBrowser.TabIndex = 9;
            // 
            // AxDescription
            // 
            this.Appearance.BackColor = System.Drawing.Color.Transparent;
            this.Appearance.Options.UseBackColor = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbxDescription);
            this.Name = "AxDescription";
            this.Size = new System.Drawing.Size(390, 199);
            ((System.ComponentModel.ISupportInitialize)(this.gbxDescription)).EndInit();
            this.gbxDescription.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.tabsDescr)).EndInit();
            this.tabsDescr.ResumeLayout(false);
            this.tabDescr.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gbxDescr)).EndInit();
            this.gbxDescr.ResumeLayout(false);
            this.tabExample.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
