/*
 * Health-check settings record whose only logic is assignment. It holds the script language, the
 * impact score, show flags for each result kind, violation and impact-score thresholds with their
 * severity types, report and prompt flags, and three severity numbers. No value is checked against
 * any range.
 */
using SelsaRen.Enforce.ScriptingHost;
using SelsaRen.Manage.Shared.Enums;

namespace SelsaRen.Manage.Shared.ViewModels.SettingsViewModels
{
    /// <summary>
    /// Represents the UI view for Health settings entity
    /// </summary>
    public class HealthSettingsViewModel
    {  
        /// <summary>
        /// Leaves every member at its default: false, zero, or the enum value zero.
        /// </summary>
        public HealthSettingsViewModel() { }

        /// <summary>
        /// Assigns each parameter to one property by position. Many neighbouring parameters share
        /// the bool or int type, so swapped arguments are accepted without error and land in the
        /// wrong settings. The int order, for example, is impactScore, isViolationValue,
        /// isImpactScoreValue, isImpactScoreMoreValue, lowSeverity, mediumSeverity, highSeverity.
        /// </summary>
        public HealthSettingsViewModel(ScriptLanguage language, 
            int impactScore, 
            bool showError, 
            bool showFail, 
            bool showIgnore, 
            bool showPass, 
            bool isViolations, 
            int isViolationValue, 
            SeverityRulesEnum isViolationType,
            bool isImpactScore,
            int isImpactScoreValue,
            bool isImpactScoreMore,
            int isImpactScoreMoreValue,
            SeverityRulesEnum severityType,
            bool includeTransactionCode,
            bool showSummaryReport,
            bool promptForReason,
            int lowSeverity,
            int mediumSeverity,
            int highSeverity,
            bool showResults)
        {
            ScriptLanguage = language;
            ImpactScore = impactScore;
            ShowError = showError;
            ShowFail = showFail;
            ShowIgnore = showIgnore;
            ShowPass = showPass;

            IsViolations = isViolations;
            IsViolationsValue = isViolationValue;
            IsViolationType = isViolationType;

            IsImpactScore = isImpactScore;
            IsImpactScoreValue = isImpactScoreValue;

            IsImpactScoreMore = isImpactScoreMore;
            IsImpactScoreMoreValue = isImpactScoreMoreValue;
            // severityType feeds isImpactScoreMoreSeverityType, while isViolationType feeds
            // IsViolationType; the two SeverityRulesEnum parameters differ only in position and
            // name.
            isImpactScoreMoreSeverityType = severityType;
            IncludeTransactionCode = includeTransactionCode;
            ShowSummaryReport = showSummaryReport;
            PromptForReason = promptForReason;

            LowSeverity = lowSeverity;
            MediumSeverity = mediumSeverity;
            HighSeverity = highSeverity;
            ShowResults = showResults;

        }
        public ScriptLanguage ScriptLanguage { get; set; }
        public int ImpactScore { get; set; }
        public bool ShowError { get; set; }
        public bool ShowFail { get; set; }
        public bool ShowIgnore { get; set; }
        public bool ShowPass { get; set; }

        public bool IsViolations { get; set; } 

        public int IsViolationsValue { get; set; }
        public SeverityRulesEnum IsViolationType { get; set; }
        #region Only for settings save
        public bool IsImpactScore { get; set; }

        public int IsImpactScoreValue { get; set; }

        public bool IsImpactScoreMore { get; set; }

        public int IsImpactScoreMoreValue { get; set; }

        public SeverityRulesEnum isImpactScoreMoreSeverityType { get; set; }
        #endregion

        public bool IncludeTransactionCode { get; set; }
        public bool ShowSummaryReport { get; set; }

        public bool PromptForReason { get; set; }
        #region new severity

        /// <summary>
        /// Three independent ints; nothing here orders them, so LowSeverity need not be below
        /// MediumSeverity or HighSeverity.
        /// </summary>
        public int LowSeverity { get; set; }
        public int MediumSeverity { get; set; }
        public int HighSeverity { get; set; }

        public bool ShowResults { get; set; }
        #endregion
    }
}
