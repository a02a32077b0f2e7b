/*
 * Shows one boolean setting as a checkbox with an optional info tip, bound by reflection to a
 * property on an arbitrary options object that is named by a string. LoadOptions copies the
 * property into the checkbox and SaveOptions writes it back, optionally inverting the value so the
 * box shows the opposite of the stored flag. SetDefault changes only the checkbox, so the options
 * object keeps its value until SaveOptions runs. User toggles call SetDirty, but not while
 * LoadOptions runs with dontChangeDirty set. Mouse-wheel events from the child controls are
 * forwarded to this control.
 */
using SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions;
using System;
using System.Reflection;
using DevExpress.XtraEditors;
using DevExpress.XtraLayout;
using static SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axOption;

namespace SelsaRen.Common.SourceControl.UI.Controls
{
    /// <summary>
    /// Control used for settings boolean options
    /// </summary>
    public class axBooleanOption : SelsaRen.Common.SourceControl.UI.Controls.ComparisonOptions.axOption
    {
        /// <summary>
        /// Name of a public property on m_options, looked up by reflection on every load, save and
        /// reset. If no such property exists, those calls silently do nothing.
        /// </summary>
        readonly string m_optionName;
        /// <summary>
        /// Property/object to setup
        /// </summary>
        readonly object m_options;
        /// <summary>
        /// Description for the infotip
        /// </summary>
        readonly string m_description;
        /// <summary>
        /// Example for the infotip
        /// </summary>
        readonly string m_example;
        /// <summary>
        /// If this option should be inverted (UI=opposite of property)
        /// </summary>
        readonly bool m_invertOption;
        /// <summary>
        /// Default value
        /// </summary>
        readonly bool m_defaultValue;

        /// <summary>
        /// Indicate if we're reading config
        /// </summary>
        bool m_isLoading;

        private System.ComponentModel.IContainer components;
        private CheckEdit chkBooleaonOption;
        private axInfoTip axInfoTip1;
        private LayoutControl layoutControl1;
        private LayoutControlGroup layoutControlGroup1;
        private LayoutControlItem layoutControlItem1;
        private LayoutControlItem layoutControlItem2;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="text">Option text</param>
        /// <param name="optionName">Option name</param>
        /// <param name="options">Options class</param>
        /// <param name="defaultValue">Default value</param>
        /// <param name="description">Option description</param>
        /// <param name="example">Option example</param>
        /// <param name="optionsChangedCallback">Callback to call when changing the options</param>
        public axBooleanOption(string text, string optionName, object options,
            bool defaultValue, string description, string example, OptionsChangedEvent optionsChangedCallback)
        {
            InitializeComponent();
            OptionText = text;
            m_optionName = optionName;
            m_options = options;
            m_defaultValue = defaultValue;
            m_description = description;
            m_example = example;
            axInfoTip1.Visible = !string.IsNullOrEmpty(m_example) || !string.IsNullOrEmpty(m_description);
            // The info tip is shown when either a description or an example is present. Its header
            // drops '&' and ':', so "&Ignore case:" becomes "Ignore case".
            axInfoTip1.HeaderText = text.Replace("&", "").Replace(":", "");
            axInfoTip1.Description = description;
            if (optionsChangedCallback != null)
            {
                OptionsChanged += optionsChangedCallback;
            }
            // The checkbox and layout control would otherwise keep wheel events, so these handlers
            // pass them to the base OnMouseWheel for scrolling.
            chkBooleaonOption.MouseWheel += (sender, args) => { base.OnMouseWheel(args); };
            layoutControl1.MouseWheel += (sender, args) => { base.OnMouseWheel(args); };
        }

        private void ChkBooleanOptionCheckedChanged(object sender, EventArgs e)
        {
            // A change made by LoadOptions(true) arrives while m_isLoading is true and is ignored.
            // Every other change, including one from SetDefault, marks the option dirty.
            if (!m_isLoading)
                SetDirty();

        }
        /// <summary>
        /// Same as the main constructor, but with no OptionsChanged callback attached.
        /// </summary>
        public axBooleanOption(string text, string optionName, object options,
            bool defaultValue, string description, string example) : this(text, optionName, options, defaultValue ,description, example, null)
        {
            
            
        }        
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="text">Option text</param>
        /// <param name="optionName">Option name</param>
        /// <param name="options">Options class</param>
        /// <param name="defaultValue">Default value</param>
        /// <param name="description">Option description</param>
        /// <param name="example">Option example</param>
        /// <param name="optionsChangedCallback">Callback to call when changing the options</param>
        /// <param name="scroll">Scroll mouse</param>
        public axBooleanOption(string text, string optionName, object options, 
            bool defaultValue, string description, string example, OptionsChangedEvent optionsChangedCallback,
            IMouseScroll scroll, bool invertOption = false) : 
            this(text, optionName, options, defaultValue, description, example, optionsChangedCallback)
        {
            // Set after the chained constructor runs. With the default of false, the checkbox
            // mirrors the property directly.
            m_invertOption = invertOption;
            ScrollMouse = scroll;
        }
        /// <summary>
        /// Get or set the option text
        /// </summary>
        public string OptionText{
            get { return this.chkBooleaonOption.Text; }
            set { this.chkBooleaonOption.Text = value; }
        }

        /// <summary>
        /// default value
        /// </summary>
        public bool DefaultValue
        {
            get { return m_defaultValue; }
        }

        /// <summary>
        /// Show infotip
        /// </summary>
        private void AxInfoTip1Click(object sender, EventArgs e)
        {
            this.Focus();
            // A description alone makes the tip icon visible, but a click then only focuses the
            // control. The popup opens only when an example exists.
            if (string.IsNullOrEmpty(m_example))
                return;

            InfoTip f = new InfoTip(chkBooleaonOption, m_description, m_example);
            f.Show();
        }

        /// <summary>
        /// Load properties from compare options
        /// </summary>
        public override void LoadOptions(bool dontChangeDirty)
        {
            // The property is resolved on the options object's runtime type. Its value is unboxed
            // as bool, so the property must have type bool.
            PropertyInfo prop = m_options.GetType().GetProperty(m_optionName);
            if (prop == null)
                return;
            // m_isLoading is raised only around the Checked assignment, so the CheckedChanged
            // handler can tell a programmatic load from a user toggle.
            if (dontChangeDirty)
                m_isLoading = true;
            // With inversion, a stored true shows as an unchecked box, and a stored false as a
            // checked one.
            if (m_invertOption)
            {
                chkBooleaonOption.Checked = !(bool)prop.GetValue(m_options, null);
            }
            else
            {
                chkBooleaonOption.Checked = (bool)prop.GetValue(m_options, null);
            }
            if (dontChangeDirty)
                m_isLoading = false;
        }

        /// <summary>
        /// Save properties to compare options
        /// </summary>
        public override void SaveOptions()
        {
            PropertyInfo prop = m_options.GetType().GetProperty(m_optionName);
            if (prop == null)
                return;

            // This mirrors the inversion in LoadOptions, so loading and then saving leaves the
            // stored value unchanged.
            if (m_invertOption)
            {
                prop.SetValue(m_options, !chkBooleaonOption.Checked, null);
            }
            else
            {
                prop.SetValue(m_options, chkBooleaonOption.Checked,null);
            }
        }    

        /// <summary>
        /// Set the default value for options
        /// </summary>
        public override void SetDefault()
        {
            if (m_options.GetType().GetProperty(m_optionName) != null)
            {
                // The default is applied to the checkbox as is, without inversion, so it describes
                // the UI state rather than the stored property value.
                chkBooleaonOption.Checked = m_defaultValue;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Places the checkbox in a 59-pixel layout cell on the left and the info tip in the
        /// remaining 891 pixels of a borderless 950×24 row.
        /// </summary>
        private void InitializeComponent()
        {
            this.chkBooleaonOption = new CheckEdit();
            this.axInfoTip1 = new axInfoTip();
            this.layoutControl1 = new LayoutControl();
            this.layoutControlGroup1 = new LayoutControlGroup();
            this.layoutControlItem1 = new LayoutControlItem();
            this.layoutControlItem2 = new LayoutControlItem();
            ((System.ComponentModel.ISupportInitialize)(this.chkBooleaonOption.Properties)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).BeginInit();
            this.layoutControl1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).BeginInit();
            this.SuspendLayout();
            // 
            // chkBooleaonOption
            // 
            this.chkBooleaonOption.Location = new System.Drawing.Point(2, 2);
            this.chkBooleaonOption.Name = "chkBooleaonOption";
            this.chkBooleaonOption.Properties.Caption = "Option";
            this.chkBooleaonOption.Size = new System.Drawing.Size(55, 19);
            this.chkBooleaonOption.StyleController = this.layoutControl1;
            this.chkBooleaonOption.TabIndex = 0;
            this.chkBooleaonOption.CheckedChanged += new System.EventHandler(this.ChkBooleanOptionCheckedChanged);
            // 
            // layoutControl1
            // 
            this.layoutControl1.AllowCustomization = false;
            this.layoutControl1.Controls.Add(this.axInfoTip1);
            this.layoutControl1.Controls.Add(this.chkBooleaonOption);
            this.layoutControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.layoutControl1.Location = new System.Drawing.Point(0, 0);
            this.layoutControl1.Name = "layoutControl1";
            this.layoutControl1.Root = this.layoutControlGroup1;
            this.layoutControl1.Size = new System.Drawing.Size(950, 24);
            this.layoutControl1.TabIndex = 2;
            this.layoutControl1.Text = "layoutControl1";
            // 
            // axInfoTip1
            // 
            this.axInfoTip1.BackColor = System.Drawing.Color.Transparent;
            this.axInfoTip1.ControlSize = axInfoTip.TipSize.Small;
            this.axInfoTip1.Description = "";
            this.axInfoTip1.HeaderText = "";
            this.axInfoTip1.Location = new System.Drawing.Point(61, 2);
            this.axInfoTip1.Name = "axInfoTip1";
            this.axInfoTip1.Size = new System.Drawing.Size(887, 20);
            this.axInfoTip1.TabIndex = 1;
            this.axInfoTip1.Click += new System.EventHandler(this.AxInfoTip1Click);
            // 
            // layoutControlGroup1
            // 
            this.layoutControlGroup1.EnableIndentsWithoutBorders = DevExpress.Utils.DefaultBoolean.True;
            this.layoutControlGroup1.GroupBordersVisible = false;
            this.layoutControlGroup1.Items.AddRange(new BaseLayoutItem[] {
            this.layoutControlItem1,
            this.layoutControlItem2});
            this.layoutControlGroup1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlGroup1.Name = "layoutControlGroup1";
            this.layoutControlGroup1.Padding = new DevExpress.XtraLayout.Utils.Padding(0, 0, 0, 0);
            this.layoutControlGroup1.Size = new System.Drawing.Size(950, 24);
            this.layoutControlGroup1.TextVisible = false;
            // 
            // layoutControlItem1
            // 
            this.layoutControlItem1.Control = this.chkBooleaonOption;
            this.layoutControlItem1.Location = new System.Drawing.Point(0, 0);
            this.layoutControlItem1.Name = "layoutControlItem1";
            this.layoutControlItem1.Size = new System.Drawing.Size(59, 24);
            this.layoutControlItem1.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem1.TextVisible = false;
            // 
            // layoutControlItem2
            // 
            this.layoutControlItem2.Control = this.axInfoTip1;
            this.layoutControlItem2.Location = new System.Drawing.Point(59, 0);
            this.layoutControlItem2.Name = "layoutControlItem2";
            this.layoutControlItem2.Size = new System.Drawing.Size(891, 24);
            this.layoutControlItem2.TextSize = new System.Drawing.Size(0, 0);
            this.layoutControlItem2.TextVisible = false;
            // 
            // axBooleanOption
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.layoutControl1);
            this.Name = "axBooleanOption";
            this.Size = new System.Drawing.Size(950, 24);
            ((System.ComponentModel.ISupportInitialize)(this.chkBooleaonOption.Properties)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControl1)).EndInit();
            this.layoutControl1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlGroup1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.layoutControlItem2)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
