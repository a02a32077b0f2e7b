/*
 * Moves health settings between a HealthSettingsViewModel and the option editors. LoadSettings
 * fills the controls from the model, SaveSettings writes them back, and SetHealthDefaults resets
 * the controls. Three check-box handlers enable, seed or clear the value fields paired with each
 * box, and those fields are read or written only while their box is checked. Spinning the Low,
 * Medium or High editor calls SetSeverity, which narrows that editor's range against its
 * neighbours. SaveSettings parses text boxes with Convert.ToInt32, which throws on empty text, so
 * ValidateHealthOptionsControl needs to pass first.
 */
using System;
using System.Windows.Forms;
using DevExpress.XtraEditors.Controls;
using SelsaRen.Enforce.ScriptingHost;
using SelsaRen.Manage.Shared;
using SelsaRen.Manage.Shared.Enums;
using SelsaRen.Manage.Shared.ViewModels.SettingsViewModels;
using SelsaRen.Manage.Shared.Properties;
using SelsaRen.Common.UI.Forms;

namespace SelsaRen.Manage.UI.Controls.Options
{
    public partial class HealthOptionsControl : axBaseControl
    {
        #region Constructor

        public HealthOptionsControl()
        {
            InitializeComponent();

            // Enum.GetValues returns members sorted by value, and Load/Save cast between
            // SelectedIndex and SeverityRulesEnum. An index therefore equals its enum value only
            // while the members are numbered 0, 1, 2… with no gaps.
            cbViolationsSeverity.Properties.Items.AddRange(Enum.GetValues(typeof(SeverityRulesEnum)));
            cbViolationsAbort.Properties.Items.AddRange(Enum.GetValues(typeof(SeverityRulesEnum)));
        }

        #endregion

        #region Methods

        public void LoadSettings(HealthSettingsViewModel settingsView)
        {
            rbCsharp.Checked = settingsView.ScriptLanguage == ScriptLanguage.CSharp;
            txtImpactScoreFailure.Text = settingsView.ImpactScore.ToString();
            // Each box is set before its values because a change of Checked runs its handler,
            // which seeds defaults ("3", High). The stored values below must come afterwards to
            // overwrite them. If the box is already in that state, no handler runs.
            ceOrNoMoreThan.Checked = settingsView.IsImpactScoreMore;
            if (settingsView.IsImpactScoreMore)
            {
                cblNoMoreThanSeverity.Value = Convert.ToDecimal(settingsView.IsImpactScoreMoreValue);
                cbViolationsSeverity.SelectedIndex = (int)settingsView.isImpactScoreMoreSeverityType;
            }

            ceViolations.Checked = settingsView.IsViolations;
            if (settingsView.IsViolations)
            {
                txtViolationsAbort.Text = settingsView.IsViolationsValue.ToString();
                cbViolationsAbort.SelectedIndex = (int)settingsView.IsViolationType;
            }

            ceImpactScore.Checked = settingsView.IsImpactScore;
            if (settingsView.IsImpactScore)
            {
                txtImpactScoreAbort.Text = settingsView.IsImpactScoreValue.ToString();
            }

            ceError.Checked = settingsView.ShowError;
            ceFail.Checked = settingsView.ShowFail;
            ceIgnore.Checked = settingsView.ShowIgnore;
            cePass.Checked = settingsView.ShowPass;
            ceIncludeTransactionHandling.Checked = settingsView.IncludeTransactionCode;
            ceShowSummary.Checked = settingsView.ShowSummaryReport;
            cePromptForReason.Checked = settingsView.PromptForReason;
            chkShowSummary.Checked = settingsView.ShowResults;
            txtLow.Value = Convert.ToDecimal(settingsView.LowSeverity);
            txtMedium.Value = Convert.ToDecimal(settingsView.MediumSeverity);
            txtHigh.Value = Convert.ToDecimal(settingsView.HighSeverity);
        }

        public void SaveSettings(HealthSettingsViewModel settingsView)
        {
            // Anything other than a checked C# radio is saved as VB, so a model that loaded as VB
            // with neither radio checked saves back as VB.
            settingsView.ScriptLanguage = rbCsharp.Checked ? ScriptLanguage.CSharp : ScriptLanguage.VB;

            // The mask allows only digits, so the text is either empty or numeric. Empty text
            // makes Convert.ToInt32 throw, and ValidateHealthOptionsControl rejects that case.
            settingsView.ImpactScore = Convert.ToInt32(txtImpactScoreFailure.Text);
            settingsView.IsImpactScoreMore = ceOrNoMoreThan.Checked;
            // While a box is unchecked, its paired model fields are not written and keep whatever
            // values they already held.
            if (ceOrNoMoreThan.Checked)
            {
                // The cast truncates the decimal, but the n0 mask and whole-number spin steps keep
                // it integral anyway.
                settingsView.IsImpactScoreMoreValue = (int)cblNoMoreThanSeverity.Value;
                settingsView.isImpactScoreMoreSeverityType = (SeverityRulesEnum)cbViolationsSeverity.SelectedIndex;
            }
                
            settingsView.IsViolations = ceViolations.Checked;
            if (ceViolations.Checked)
            {
                settingsView.IsViolationsValue = Convert.ToInt32(txtViolationsAbort.Text);
                settingsView.IsViolationType = (SeverityRulesEnum)cbViolationsAbort.SelectedIndex;
            }

            settingsView.IsImpactScore = ceImpactScore.Checked;
            if (ceImpactScore.Checked)
            {
                settingsView.IsImpactScoreValue = Convert.ToInt32(txtImpactScoreAbort.Text);
            }

            settingsView.ShowError = ceError.Checked;
            settingsView.ShowFail = ceFail.Checked;
            settingsView.ShowIgnore = ceIgnore.Checked;
            settingsView.ShowPass = cePass.Checked;
            settingsView.IncludeTransactionCode = ceIncludeTransactionHandling.Checked;
            settingsView.ShowSummaryReport = ceShowSummary.Checked;
            settingsView.PromptForReason = cePromptForReason.Checked;
            settingsView.ShowResults = chkShowSummary.Checked;

            settingsView.LowSeverity = (int)txtLow.Value;
            settingsView.MediumSeverity = (int)txtMedium.Value;
            settingsView.HighSeverity = (int)txtHigh.Value;
        }

        public void SetHealthDefaults()
        {            
            rbCsharp.Checked = true;            
            // Values 1, 2 and 3 repeat the designer's initial spin values and minimums.
            txtHigh.Value = 3;
            txtMedium.Value = 2;
            txtLow.Value = 1;

            ceError.Checked = true;
            ceFail.Checked = true;
            ceIgnore.Checked = true;
            cePass.Checked = true;

            txtImpactScoreFailure.Text = "3";
            // Unchecking these boxes runs their handlers when the state changes, which clears and
            // disables the paired fields.
            ceOrNoMoreThan.Checked = false;
            ceIncludeTransactionHandling.Checked = false;
            cePromptForReason.Checked = false;
            ceShowSummary.Checked = false;

            ceViolations.Checked = false;
            ceImpactScore.Checked = false;

            chkShowSummary.Checked = true;
        }

        /// <summary>
        /// Keeps the range of the given severity between the values of its neighbouring severities
        /// </summary>
        /// <param name="severity">Low, Medium or High</param>
        public void SetSeverity(string severity)
        {
            // Bounds come from the neighbours' current values. For example, with Low=1, Medium=2
            // and High=3, a Medium spin gives it the range 2..2, so Medium cannot move. Spinning
            // High sets High's minimum to 3, lets it rise to 4, and a later Medium spin then
            // allows 2..3. Low's minimum of 1 and High's maximum of 10 stay at their designer
            // values.
            switch (severity)
            {
                case "Low":
                    txtLow.Properties.MaxValue = (int)txtMedium.Value - 1;
                    break;
                case "Medium":
                    txtMedium.Properties.MinValue = (int)txtLow.Value + 1;
                    txtMedium.Properties.MaxValue = (int)txtHigh.Value - 1;
                    break;
                case "High":
                    txtHigh.Properties.MinValue = (int)txtMedium.Value + 1;
                    break;
                // Any other string leaves every range unchanged.
                default:
                    return;
            }
        }

        /// <summary>
        /// Text entry is disabled on these editors in the designer, so spinning is the way users
        /// change them, and each spin re-checks that editor's bounds.
        /// </summary>
        private void txtHigh_Properties_Spin(object sender, SpinEventArgs e)
        {
            SetSeverity("High");
        }

        private void txtLow_Properties_Spin(object sender, SpinEventArgs e)
        {
            SetSeverity("Low");
        }

        private void txtMedium_Properties_Spin(object sender, SpinEventArgs e)
        {
            SetSeverity("Medium");
        }
        #endregion

        #region validate


        public bool ValidateHealthOptionsControl()
        {
            // Checks run in a fixed order: failure impact score, then violations count, then abort
            // impact score. The first empty field shows its warning and stops the check. Only
            // emptiness is tested, because the masks already restrict input to digits.
            if (!string.IsNullOrEmpty(txtImpactScoreFailure.Text))
            {
                // The violations text is inspected only when its box is checked, which matches
                // SaveSettings converting it only in that case.
                if (ceViolations.Checked)
                {
                    if (string.IsNullOrEmpty(txtViolationsAbort.Text))
                    {
                        MetroMessage.Warning(this, Resources.HealthValidationViolationValue, MessageBoxButtons.OK);
                        return false;
                    }
                    
                }

                if (ceImpactScore.Checked)
                {
                    if (string.IsNullOrEmpty(txtImpactScoreAbort.Text))
                    {
                        MetroMessage.Warning(this, Resources.HealthValidationImpactValue, MessageBoxButtons.OK);
                        return false;
                    }
                }
           
                return true;
            }
            else
            {
                MetroMessage.Warning(this, Resources.HealthValitationImpactScore, MessageBoxButtons.OK);
                return false;
            }

        }

        #endregion

        /// <summary>
        /// "Or more than" CheckChange
        /// If not checked, the value and severity fields are reset and disabled
        /// If checked, the value and severity fields are enabled with a default severity
        /// </summary>
        private void ceOrNoMoreThan_CheckedChanged(object sender, EventArgs e)
        {
            if (!ceOrNoMoreThan.Checked)
            {
                // Resetting to 1, the spin minimum, and index -1 (no selection) means a later
                // check starts from a known state.
                cblNoMoreThanSeverity.Value = 1;
                cblNoMoreThanSeverity.Enabled = false;
                cbViolationsSeverity.SelectedIndex = -1;
                cbViolationsSeverity.Enabled = false;
            }
            else
            {
                cblNoMoreThanSeverity.Enabled = true;
                cbViolationsSeverity.Enabled = true;
                // High severity is taken as the default.
                cbViolationsSeverity.SelectedIndex = (int)SeverityRulesEnum.High;
            }
        }

        /// <summary>
        /// Violations CheckChange
        /// If not checked, cbs and txt fields are disabled and gray out
        /// If checked, cbs and txt fields are available and enabled
        /// </summary>
        private void ceViolations_CheckedChanged(object sender, EventArgs e)
        {
            if (!ceViolations.Checked)
            {
                // The cleared text is never parsed, because validation and saving skip this field
                // while the box is unchecked.
                txtViolationsAbort.Text = "";
                txtViolationsAbort.Enabled = false;
                cbViolationsAbort.SelectedIndex = -1;
                cbViolationsAbort.Enabled = false;
            }
            else
            {
                txtViolationsAbort.Enabled = true;
                // The seeded "3" and High selection make the field valid as soon as the box is
                // checked. LoadSettings then replaces them with stored values.
                txtViolationsAbort.Text = "3";
                cbViolationsAbort.Enabled = true;
                cbViolationsAbort.SelectedIndex = (int)SeverityRulesEnum.High;
            }
        }

        /// <summary>
        /// Impact Score Checkchange
        /// If not checked, the txt field is cleared and disabled
        /// If checked, the txt field is enabled with a default value
        /// </summary>
        private void ceImpactScore_CheckedChanged(object sender, EventArgs e)
        {
            if (!ceImpactScore.Checked)
            {
                // Clearing the text is harmless because SaveSettings reads this box only while
                // ceImpactScore is checked.
                txtImpactScoreAbort.Text = "";
                txtImpactScoreAbort.Enabled = false;
            }
            else
            {
                txtImpactScoreAbort.Enabled = true;
                txtImpactScoreAbort.Text = "3";
            }
        }
    }
}
