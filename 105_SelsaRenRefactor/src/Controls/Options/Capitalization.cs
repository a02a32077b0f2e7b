/*
 * Binds the case settings of a FormattingOptions object to one "enforce" checkbox and five rows,
 * each a checkbox plus a combo box. The constructor fills the combos before SetupTab runs.
 * FetchProfile copies the stored values into the controls while the checkbox handlers are
 * detached, then reattaches them and raises OnSettingsChanged once. StoreProfile copies the
 * control values back into the options, converting between the library's CaseType and the private
 * InternalCaseType that the combo items carry. Ticking or unticking a row's checkbox resets that
 * row's combo to the value held in FormattingOptions.
 */
using System;
using System.Windows.Forms;
using SelsaRen.Common.Formatting.Formatting.Enums;
using System.Collections.Generic;
using Janus.Windows.EditControls;
using SelsaRen.Common.Formatting.Formatting;

namespace SelsaRen.Refactor.Controls.Options
{
    public partial class Capitalization : RefactorSettingsPanel
    {
        #region Protected overriden methods
        protected override void AssignCommonEvents(Control sender = null)
        {
            // The base wiring runs first; this override then adds the handlers for the five row
            // checkboxes.
            base.AssignCommonEvents(sender);

            // Removing a handler before adding it keeps at most one subscription per checkbox,
            // even when this method runs several times, for example after each FetchProfile.
            chkCapitalizationFormatKeywords.CheckBox.CheckedChanged -= chkCapitalizationFormatKeywords_CheckedChanged;
            chkCapitalizationFormatKeywords.CheckBox.CheckedChanged += chkCapitalizationFormatKeywords_CheckedChanged;

            chkCapitalizationFormatTypes.CheckBox.CheckedChanged -= chkCapitalizationFormatTypes_CheckedChanged;
            chkCapitalizationFormatTypes.CheckBox.CheckedChanged += chkCapitalizationFormatTypes_CheckedChanged;

            chkCapitalizationFormatIdentifiers.CheckBox.CheckedChanged -= chkCapitalizationFormatIdentifiers_CheckedChanged;
            chkCapitalizationFormatIdentifiers.CheckBox.CheckedChanged += chkCapitalizationFormatIdentifiers_CheckedChanged;

            chkCapitalizationFormatSystemFunctions.CheckBox.CheckedChanged -= chkCapitalizationFormatSystemFunctions_CheckedChanged;
            chkCapitalizationFormatSystemFunctions.CheckBox.CheckedChanged += chkCapitalizationFormatSystemFunctions_CheckedChanged;

            chkCapitalizationFormatVariables.CheckBox.CheckedChanged -= chkCapitalizationFormatVariables_CheckedChanged;
            chkCapitalizationFormatVariables.CheckBox.CheckedChanged += chkCapitalizationFormatVariables_CheckedChanged;
        }

        protected override void DeAssignCommonEvents(Control sender = null)
        {
            // Detaches the same five handlers, so that setting Checked from code does not run the
            // combo resets.
            base.DeAssignCommonEvents(sender);

            chkCapitalizationFormatKeywords.CheckBox.CheckedChanged -= chkCapitalizationFormatKeywords_CheckedChanged;

            chkCapitalizationFormatTypes.CheckBox.CheckedChanged -= chkCapitalizationFormatTypes_CheckedChanged;

            chkCapitalizationFormatIdentifiers.CheckBox.CheckedChanged -= chkCapitalizationFormatIdentifiers_CheckedChanged;

            chkCapitalizationFormatSystemFunctions.CheckBox.CheckedChanged -= chkCapitalizationFormatSystemFunctions_CheckedChanged;

            chkCapitalizationFormatVariables.CheckBox.CheckedChanged -= chkCapitalizationFormatVariables_CheckedChanged;
        }

        /// <summary>
        /// Makes the enforce checkbox the parent of the five format rows, listed in the same
        /// top-to-bottom order as the layout.
        /// </summary>
        protected override void SetupHierarchy()
        {
            // First child level, second child level etc.
            this.chkCapitalizationEnforceCapitalization.AddChildren(new List<Common.Formatting.UI.Controls.AxControl>() { this.chkCapitalizationFormatKeywords, this.chkCapitalizationFormatTypes, this.chkCapitalizationFormatIdentifiers, this.chkCapitalizationFormatSystemFunctions, this.chkCapitalizationFormatVariables });
        }

        /// <summary>
        /// This panel declares no sibling groups, so the override adds nothing.
        /// </summary>
        protected override void SetupSiblings()
        {
            // First sibling, second sibling etc.
        }

        /// <summary>
        /// Each control takes its tooltip from a resource string in Properties.FormattingTooltips,
        /// one per control.
        /// </summary>
        protected override void SetToolTipsText()
        {
            // Refer to FormattingTooltips.cs
            chkCapitalizationEnforceCapitalization.ToolTipText = Properties.FormattingTooltips.CAPITALIZATION_ENFORCE_CAPITALIZATION;
            chkCapitalizationFormatKeywords.ToolTipText = Properties.FormattingTooltips.CAPITALIZATION_FORMAT_KEYWORDS;
            chkCapitalizationFormatTypes.ToolTipText = Properties.FormattingTooltips.CAPITALIZATION_FORMAT_TYPES;
            chkCapitalizationFormatIdentifiers.ToolTipText = Properties.FormattingTooltips.CAPITALIZATION_FORMAT_IDENTIFIERS;
            chkCapitalizationFormatSystemFunctions.ToolTipText = Properties.FormattingTooltips.CAPITALIZATION_FORMAT_SYSTEM_FUNCTIONS;
            chkCapitalizationFormatVariables.ToolTipText = Properties.FormattingTooltips.CAPITALIZATION_FORMAT_VARIABLES;
        }
        #endregion

        #region Constructors & Destructor

        public Capitalization()
        {
            // InitializeComponent has to run first, because the next call adds items to combo
            // boxes that it creates.
            InitializeComponent();
            // Items are loaded before SetupTab and before any FetchProfile, so that a
            // SelectedValue assignment has entries to match against.
            this.LoadItemsForCapitalizationComboBoxes();
            base.SetupTab();
        }
        #endregion

        #region Public methods
        /// <summary>
        /// Fetches profile
        /// </summary>
        /// <param name="fo">Formatting Options</param>
        public override void FetchProfile(FormattingOptions fo)
        {
            // FormattingOptions is stored right after the handlers are detached, because the
            // Update*Combo methods that the handlers call read this field and not the parameter.
            DeAssignCommonEvents();
            FormattingOptions = fo;

            // Fetch
            chkCapitalizationFormatKeywords.Checked = fo.CaseModifyKeywordCase;
            chkCapitalizationFormatTypes.Checked = fo.CaseModifyTypeCase;
            chkCapitalizationFormatIdentifiers.Checked = fo.CaseModifyIdentifierCase;
            chkCapitalizationFormatSystemFunctions.Checked = fo.CaseModifySystemFunctionCase;
            chkCapitalizationFormatVariables.Checked = fo.CaseModifyVariableCase;

            // Each combo is given the InternalCaseType that matches the stored CaseType. The
            // identifiers combo has only three entries, because
            // LoadItemsForCapitalizationComboBoxes adds no camel-case items to it.
            chkCapitalizationFormatKeywords.SelectedValue = ConvertCaseTypeToInternal(fo.CaseKeywordCase);
            chkCapitalizationFormatTypes.SelectedValue = ConvertCaseTypeToInternal(fo.CaseTypeCase);
            chkCapitalizationFormatIdentifiers.SelectedValue = ConvertCaseTypeToInternal(fo.CaseIdentifierCase);
            chkCapitalizationFormatSystemFunctions.SelectedValue = ConvertCaseTypeToInternal(fo.CaseSystemFunctionCase);
            chkCapitalizationFormatVariables.SelectedValue = ConvertCaseTypeToInternal(fo.CaseVariableCase);

            chkCapitalizationEnforceCapitalization.Checked = fo.CaseEnforceCapitalization;

            // The handlers are reattached only after every control holds its stored value.
            // Listeners are then told once about the change, not once per control.
            AssignCommonEvents();
            OnSettingsChanged(new EventArgs());
        }

        /// <summary>
        /// Stores profile
        /// </summary>
        /// <param name="fo">Formatting Options</param>
        public override void StoreProfile(ref FormattingOptions fo)
        {
            // The base class stores its part first, and then this panel writes its own case fields
            // into the same options object.
            base.StoreProfile(ref fo);

            // Store
            fo.CaseEnforceCapitalization = chkCapitalizationEnforceCapitalization.Checked;
            fo.CaseModifyKeywordCase = chkCapitalizationFormatKeywords.Checked;
            fo.CaseModifyTypeCase = chkCapitalizationFormatTypes.Checked;
            fo.CaseModifyIdentifierCase = chkCapitalizationFormatIdentifiers.Checked;
            fo.CaseModifySystemFunctionCase = chkCapitalizationFormatSystemFunctions.Checked;
            fo.CaseModifyVariableCase = chkCapitalizationFormatVariables.Checked;

            // A null SelectedValue means no entry is chosen, and the existing option value is left
            // as it was. Otherwise ToString gives a name such as "Proper", which Enum.Parse turns
            // into InternalCaseType.Proper (2), and that maps to CaseType.Proper. A numeric string
            // such as "2" would parse to the same value.
            if (chkCapitalizationFormatKeywords.SelectedValue != null)
                fo.CaseKeywordCase = ConvertInternaltoCaseType((InternalCaseType)Enum.Parse(typeof(InternalCaseType), chkCapitalizationFormatKeywords.SelectedValue.ToString()));

            if (chkCapitalizationFormatTypes.SelectedValue != null)
                fo.CaseTypeCase = ConvertInternaltoCaseType((InternalCaseType)Enum.Parse(typeof(InternalCaseType), chkCapitalizationFormatTypes.SelectedValue.ToString()));

            if (chkCapitalizationFormatIdentifiers.SelectedValue != null)
                fo.CaseIdentifierCase = ConvertInternaltoCaseType((InternalCaseType)Enum.Parse(typeof(InternalCaseType), chkCapitalizationFormatIdentifiers.SelectedValue.ToString()));

            if (chkCapitalizationFormatSystemFunctions.SelectedValue != null)
                fo.CaseSystemFunctionCase = ConvertInternaltoCaseType((InternalCaseType)Enum.Parse(typeof(InternalCaseType), chkCapitalizationFormatSystemFunctions.SelectedValue.ToString()));

            if (chkCapitalizationFormatVariables.SelectedValue != null)
                fo.CaseVariableCase = ConvertInternaltoCaseType((InternalCaseType)Enum.Parse(typeof(InternalCaseType), chkCapitalizationFormatVariables.SelectedValue.ToString()));
        }

        /// <summary>
        /// Convert capitalization type to internal (for the UI) one
        /// </summary>
        /// <param name="value">Value of the CaseType to be converted</param>
        /// <returns>Corresponding value as InternalCaseType</returns>
        InternalCaseType ConvertCaseTypeToInternal(CaseType value)
        {
            // The match is by member name, not by number, so the numeric values of the two enums
            // do not have to agree. Any CaseType outside the five listed members falls back to
            // Upper.
            switch (value)
            {
                case CaseType.Lower:
                    return InternalCaseType.Lower;
                case CaseType.Upper:
                    return InternalCaseType.Upper;
                case CaseType.Proper:
                    return InternalCaseType.Proper;
                case CaseType.LowerCamelCase:
                    return InternalCaseType.LowerCamelCase;
                case CaseType.UpperCamelCase:
                    return InternalCaseType.UpperCamelCase;
                default:
                    return InternalCaseType.Upper;
            }
        }
        /// <summary>
        /// Convert from internal (for the UI) to actual capitalization type
        /// </summary>
        /// <param name="value">Value of the InternalCaseType to be converted</param>
        /// <returns>Corresponding value as CaseType</returns>
        CaseType ConvertInternaltoCaseType(InternalCaseType value)
        {
            // This is the reverse of ConvertCaseTypeToInternal. A value outside the five members,
            // such as an out-of-range integer cast to the enum, falls back to CaseType.Upper.
            switch (value)
            {
                case InternalCaseType.Lower:
                    return CaseType.Lower;
                case InternalCaseType.Upper:
                    return CaseType.Upper;
                case InternalCaseType.Proper:
                    return CaseType.Proper;
                case InternalCaseType.LowerCamelCase:
                    return CaseType.LowerCamelCase;
                case InternalCaseType.UpperCamelCase:
                    return CaseType.UpperCamelCase;
                default:
                    return CaseType.Upper;
            }
        }

        void LoadItemsForCapitalizationComboBoxes()
        {
            // The inner combo box of each row is collected, so that all five get the same base
            // list of entries.
            var comboboxes = new List<UIComboBox>();
            comboboxes.Add(chkCapitalizationFormatKeywords.ComboBox);
            comboboxes.Add(chkCapitalizationFormatTypes.ComboBox);
            comboboxes.Add(chkCapitalizationFormatIdentifiers.ComboBox);
            comboboxes.Add(chkCapitalizationFormatSystemFunctions.ComboBox);
            comboboxes.Add(chkCapitalizationFormatVariables.ComboBox);

            foreach (var combo in comboboxes)
            {
                // Each entry pairs the text shown in the list with the InternalCaseType that
                // FetchProfile and StoreProfile read through SelectedValue. Items are appended, so
                // a second call would add duplicate entries.
                combo.Items.Add("UPPER CASE", InternalCaseType.Upper);
                combo.Items.Add("Proper Case", InternalCaseType.Proper);
                combo.Items.Add("lower case", InternalCaseType.Lower);
                // This compares object references. Only the identifiers combo is skipped, so it
                // ends with three entries while the other four have five.
                if (combo != chkCapitalizationFormatIdentifiers.ComboBox)
                {
                    combo.Items.Add("lowerCamelCase", InternalCaseType.LowerCamelCase);
                    combo.Items.Add("UpperCamelCase", InternalCaseType.UpperCamelCase);
                }
            }
        }

        #region Control eventhandlers
        /// <summary>
        /// This handler runs whether the checkbox becomes ticked or unticked. For example, if the
        /// user picks "lower case" for keywords and then unticks and reticks the row, the combo
        /// goes back to the stored CaseKeywordCase and the unsaved choice is lost.
        /// </summary>
        private void chkCapitalizationFormatKeywords_CheckedChanged(object sender, EventArgs e)
        {
            UpdateKeywordsCombo();
        }

        private void chkCapitalizationFormatTypes_CheckedChanged(object sender, EventArgs e)
        {
            UpdateTypeCombo();
        }

        private void chkCapitalizationFormatIdentifiers_CheckedChanged(object sender, EventArgs e)
        {
            UpdateIdentifierCombo();
        }

        private void chkCapitalizationFormatSystemFunctions_CheckedChanged(object sender, EventArgs e)
        {
            UpdateSystemFunctionsCombo();
        }

        private void chkCapitalizationFormatVariables_CheckedChanged(object sender, EventArgs e)
        {
            UpdateVariablesCombo();
        }
        #endregion

        /// <summary>
        /// Refreshes all five combos from FormattingOptions, in the same order as the rows appear.
        /// </summary>
        void UpdateCapitalizationCombos()
        {
            UpdateKeywordsCombo();
            UpdateTypeCombo();
            UpdateIdentifierCombo();
            UpdateSystemFunctionsCombo();
            UpdateVariablesCombo();
        }

        private void UpdateKeywordsCombo()
        {
            // FormattingOptions must already be set, normally by FetchProfile, because a null
            // options object here would throw when this runs.
            chkCapitalizationFormatKeywords.SelectedValue = ConvertCaseTypeToInternal(FormattingOptions.CaseKeywordCase);
        }

        private void UpdateTypeCombo()
        {
            chkCapitalizationFormatTypes.SelectedValue = ConvertCaseTypeToInternal(FormattingOptions.CaseTypeCase);
        }

        private void UpdateIdentifierCombo()
        {
            chkCapitalizationFormatIdentifiers.SelectedValue = ConvertCaseTypeToInternal(FormattingOptions.CaseIdentifierCase);
        }

        private void UpdateSystemFunctionsCombo()
        {
            chkCapitalizationFormatSystemFunctions.SelectedValue = ConvertCaseTypeToInternal(FormattingOptions.CaseSystemFunctionCase);
        }

        private void UpdateVariablesCombo()
        {
            chkCapitalizationFormatVariables.SelectedValue = ConvertCaseTypeToInternal(FormattingOptions.CaseVariableCase);
        }
        #endregion

        /// <summary>
        /// The numeric values do not follow the declaration order: Upper is 0, Lower 1, Proper 2,
        /// LowerCamelCase 4 and UpperCamelCase 5, and no member uses 3. The conversions match
        /// members by name, so these numbers matter only when a value is parsed from a numeric
        /// string.
        /// </summary>
        private enum InternalCaseType : int
        {
            Upper = 0,
            Proper = 2,
            Lower = 1,
            LowerCamelCase = 4,
            UpperCamelCase = 5,
        }
    }
}
