/*
 * Shows one checkbox row bound by reflection to a named bool property on an options object, with
 * an info-tip icon beside it. LoadOptions copies the property into the checkbox, SaveOptions
 * writes the checkbox back, and SetDefault restores DefaultValue. All three can invert the value.
 * A user toggle raises OptionsChanged, except during a LoadOptions(true) call. Clicking the icon
 * opens an InfoTips window.
 */
using System;
using System.Reflection;
using System.Windows.Forms;
using SelsaRen.DiffEngine.UI.Forms;
using static SelsaRen.DiffEngine.UI.Controls.DiffUserControl;

namespace SelsaRen.DiffEngine.UI.Controls
{
    internal partial class BooleanOption : Option
    {
        #region Private variables
        /// <summary>
        /// When true, the checkbox shows the negation of the property on both load and save, e.g. a
        /// false property displays as checked and saves back as false.
        /// </summary>
        private bool m_invertOption = false;
        /// <summary>
        /// Property name looked up on m_options at each load, save and reset; if no property of
        /// that name exists, those calls do nothing.
        /// </summary>
        private string m_optionName = null;
        /// <summary>
        /// True only inside LoadOptions(true), so the CheckedChanged handler skips OptionsChanged
        /// while values are being copied in.
        /// </summary>
        private bool m_isLoading = false;
        private object m_options;

        private string m_description;
        /// <summary>
        /// A non-empty example is required before clicking the icon opens the InfoTips window.
        /// </summary>
        private string m_example;
        #endregion

        #region Public variables
        /// <summary>
        /// Applied by SetDefault, and read by InfoTips to word the "Checked/Unchecked by default"
        /// sentence.
        /// </summary>
        public bool DefaultValue { get; private set; }
        public string OptionText
        {
            get
            {
                return chkBooleaonOption.Text;
            }
            set
            {
                chkBooleaonOption.Text = value;
            }
        }
        #endregion

        public BooleanOption(string text, string optionName, object options, bool defaultValue, string description, string example, OptionsChangedEvent optionsChangedCallback)
        {
            InitializeComponent();
            this.OptionText = text;
            m_optionName = optionName;
            m_options = options;
            this.DefaultValue = defaultValue;

            m_description = description;
            m_example = example;
            // The icon is shown when either text exists; '&' and ':' are stripped for the tip
            // title, e.g. "&Ignore case:" becomes "Ignore case".
            axInfoTip1.Visible = !string.IsNullOrEmpty(m_example) || !string.IsNullOrEmpty(m_description);
            axInfoTip1.CreateSuperTip(text.Replace("&", "").Replace(":", ""), description);
            if(optionsChangedCallback != null)
            {
                this.OptionsChanged += optionsChangedCallback;
            }
        }
        public BooleanOption(string text, string optionName, object options, bool defaultValue, string description, string example) : this(text,optionName,options,defaultValue,description,example,null) { }
        /// <summary>
        /// Runs after the chained constructors, so inversion is in effect before any LoadOptions
        /// call.
        /// </summary>
        public BooleanOption(string text, string optionName, object options, bool defaultValue, string description, string example, bool invertOption) : this(text, optionName, options,defaultValue,description,example)
        {
            this.m_invertOption = invertOption;
        }

        #region Support functions

        /// <summary>
        /// The bound property must hold a bool, because the value is unboxed with a cast.
        /// </summary>
        public override void LoadOptions(bool dontChangeDirty)
        {

            PropertyInfo pi = m_options.GetType().GetProperty(m_optionName);
            if(pi != null)
            {
                if(dontChangeDirty)
                {
                    m_isLoading = true;
                }
                if(m_invertOption)
                {
                    chkBooleaonOption.Checked = !(bool)pi.GetValue(m_options, null);
                }
                else
                {
                    chkBooleaonOption.Checked = (bool)pi.GetValue(m_options, null);
                }

                if(dontChangeDirty)
                {
                    m_isLoading = false;
                }
            }
        }

        public override void SaveOptions()
        {
            PropertyInfo pi = m_options.GetType().GetProperty(m_optionName);
            if(pi != null)
            {
                if(m_invertOption)
                {
                    pi.SetValue(m_options, !chkBooleaonOption.Checked, null);
                }
                else
                {
                    pi.SetValue(m_options, chkBooleaonOption.Checked, null);
                }
            }
        }

        /// <summary>
        /// Setting Checked here is not guarded by m_isLoading, so a changed value raises
        /// OptionsChanged.
        /// </summary>
        public override void SetDefault()
        {
            if(m_options.GetType().GetProperty(m_optionName) != null)
            {
                this.chkBooleaonOption.Checked = this.DefaultValue;
            }
        }
        #endregion


        private void chkBooleaonOption_CheckedChanged(object sender, EventArgs e)
        {
            if(!m_isLoading)
            {
                this.OptionsChanged?.Invoke();
            }
        }

        private void axInfoTip1_Click(object sender, EventArgs e)
        {
            // The checkbox is passed to InfoTips; its Parent is this control, which InfoTips uses
            // to read DefaultValue.
            this.Focus();
            if(!string.IsNullOrEmpty(m_example))
            {
                var infoTips = new InfoTips(chkBooleaonOption, m_description, m_example);
                infoTips.Show();
            }
        }
    }
}
