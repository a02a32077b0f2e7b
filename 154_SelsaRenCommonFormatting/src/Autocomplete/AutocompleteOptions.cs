/*
 * Holds the user-adjustable autocomplete settings as a serializable set of public properties with
 * no validation. The constructor calls LoadDefaultSettings, so a new instance starts from the
 * defaults written there. CopySettings overwrites every property from another instance, and
 * LoadDefaultSettings can be called again at any time to reset. The Select, Insert, Update and
 * Delete settings form four parallel groups of the same shape: an include flag, a square-bracket
 * flag, a return-result flag, a prefix, a postfix and a template.
 */
using System;
using SelsaRen.Common.Formatting.Metadata;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.SyntaxHighlighting.ScriptObjects;

namespace SelsaRen.Common.Formatting.Autocomplete
{
    /// <summary>
    /// Contains all autocomplete options
    /// </summary>
    [Serializable]
    public class AutocompleteOptions
    {
        /// <summary>
        /// Any property that LoadDefaultSettings assigns starts at that value rather than at the
        /// type's zero value; the others stay at false, zero or null.
        /// </summary>
        public AutocompleteOptions()
        {
            LoadDefaultSettings();
        }

        /// <summary>
        /// Gets or sets alerts max size
        /// </summary>
        public int AlertsMaxSize { get; set; }

        /// <summary>
        /// LoadDefaultSettings does not assign this, so it is false on a new instance and keeps its
        /// current value across a reset. CopySettings does copy it, like ShowPatches.
        /// </summary>
        public bool CheckForUpdatesAtStartup { get; set; }

        /// <summary>
        /// True if hint will be chosen by comma, false otherwise
        /// </summary>
        public bool ChooseHintByComma { get; set; }

        /// <summary>
        /// True if hint will be chosen by comparison operator, false otherwise
        /// </summary>
        public bool ChooseHintByComparison { get; set; }

        /// <summary>
        /// True if hint will be chosen by dot, false otherwise
        /// </summary>
        public bool ChooseHintByDot { get; set; }

        /// <summary>
        /// True if hint will be chosen by open and close parenthesis, false otherwise
        /// </summary>
        public bool ChooseHintByParentheses { get; set; }

        /// <summary>
        /// True if hint will be chosen by space, false otherwise
        /// </summary>
        public bool ChooseHintBySpace { get; set; }

        /// <summary>
        /// True if hint will be chosen by tab, false otherwise
        /// </summary>
        public bool ChooseHintByTab { get; set; }

        /// <summary>
        /// True if encrypted objects should be decrypted
        /// </summary>
        public bool DecryptEncryptedObjects { get; set; }

        /// <summary>
        /// Defaults to 1500, while DisplayDefinitionsBox defaults to false.
        /// </summary>
        public int DefinitionsBoxDelay { get; set; }
        /// <summary>
        /// The Delete group defaults to the shared prefix pattern, the postfix "Delete",
        /// CrudTemplates.DELETE_TEMPLATE and a true return-result flag.
        /// </summary>
        public string DeletePostfix { get; set; }
        public string DeletePrefix { get; set; }
        public bool DeleteReturnResult { get; set; }
        public string DeleteTemplate { get; set; }
        public bool DisplayDefinitionsBox { get; set; }
        public bool EnableAutomaticRenaming { get; set; }
        /// <summary>
        /// Defaults are width 350, height 500 and at most 20 items. LimitNumberOfHintListItems,
        /// which defaults to true, sits next to the item count.
        /// </summary>
        public int HintListHeight { get; set; }
        public int HintListMaxItems { get; set; }
        public int HintListWidth { get; set; }
        /// <summary>
        /// Defaults to HintsOrder.ScriptObjectsAtFirst.
        /// </summary>
        public HintsOrder HintsOrder { get; set; }
        /// <summary>
        /// All four Include*Procedure flags default to true. Their *SquareBrackets companions
        /// default to false.
        /// </summary>
        public bool IncludeDeleteProcedure { get; set; }
        public bool IncludeDeleteProcedureSquareBrackets { get; set; }
        public bool IncludeInsertProcedure { get; set; }
        public bool IncludeInsertProcedureSquareBrackets { get; set; }
        public bool IncludeSelectProcedure { get; set; }
        public bool IncludeSelectProcedureSquareBrackets { get; set; }
        public bool IncludeUpdateProcedure { get; set; }
        public bool IncludeUpdateProcedureSquareBrackets { get; set; }
        /// <summary>
        /// Defaults by character: quote true, double quote false, comment mark true, parenthesis
        /// false, square bracket true.
        /// </summary>
        public bool InsertClosingCharacterForCommentMark { get; set; }
        public bool InsertClosingCharacterForDoubleQuote { get; set; }
        public bool InsertClosingCharacterForParenthesis { get; set; }
        public bool InsertClosingCharacterForQuote { get; set; }
        public bool InsertClosingCharacterForSquareBracket { get; set; }
        /// <summary>
        /// InsertColumnOwnerName, InsertOwnerObjectName and InsertProcedureParametersAutomatically
        /// all default to true, and InsertSquareBracketsForIdentifiers to false.
        /// </summary>
        public bool InsertColumnOwnerName { get; set; }
        public bool InsertFullInsertUpdateStatement { get; set; }
        public bool InsertOwnerObjectName { get; set; }
        public string InsertPostfix { get; set; }
        public string InsertPrefix { get; set; }
        public bool InsertProcedureParametersAutomatically { get; set; }
        public bool InsertReturnResult { get; set; }
        public bool InsertSquareBracketsForIdentifiers { get; set; }
        public string InsertTemplate { get; set; }
        /// <summary>
        /// Treated like any other option: CopySettings carries it over, and LoadDefaultSettings
        /// sets it back to false.
        /// </summary>
        public bool IsCrashed { get; set; }

        /// <summary>
        /// Type of case for keywords (uppercase, lowercase,...)
        /// </summary>
        public CaseType KeywordCaseType { get; set; }

        /// <summary>
        /// LoadSubObjectsOnDemand defaults to true.
        /// </summary>
        public bool LimitNumberOfHintListItems { get; set; }
        public bool LoadSubObjectsOnDemand { get; set; }

        /// <summary>
        /// Gets or sets max wait time until refresh of metadata helper is done
        /// </summary>
        public int MaxWaitTime { get; set; }

        /// <summary>
        /// ReplaceUnderlyingText defaults to false.
        /// </summary>
        public bool ReplaceUnderlyingText { get; set; }
        public string SelectPostfix { get; set; }
        public string SelectPrefix { get; set; }
        public bool SelectReturnResult { get; set; }
        public string SelectTemplate { get; set; }
        /// <summary>
        /// Of the member-list switches, column and table lists default to true and
        /// procedure/function lists to false.
        /// </summary>
        public bool ShowColumnMemberLists { get; set; }
        public bool ShowHintsAfterLetter { get; set; }
        public bool ShowHintsAfterSpaceOrDot { get; set; }
        public bool ShowJoinConstraintsInList { get; set; }
        public bool ShowLinkedServersHints { get; set; }
        public bool ShowObjectToolTip { get; set; }
        public bool ShowObjectToolTipAfterOpenParenthesis { get; set; }
        /// <summary>
        /// Defaults are 400 after an open parenthesis and 2000 otherwise. Both ShowObjectToolTip
        /// flags default to false.
        /// </summary>
        public int ShowObjectToolTipAfterOpenParenthesisDelay { get; set; }
        public int ShowObjectToolTipDelay { get; set; }
        /// <summary>
        /// Not assigned by LoadDefaultSettings, so a reset leaves it as it was.
        /// </summary>
        public bool ShowPatches { get; set; }
        public bool ShowProcedureAndFunctionsMemberLists { get; set; }
        /// <summary>
        /// ShowSnippets, ShowTemporaryTableAutocomplete and ShowWhereClauseAutocompleteList default
        /// to true. ShowSystemFunctions, ShowSystemTables and ShowSortedColumnList default to
        /// false.
        /// </summary>
        public bool ShowSnippets { get; set; }
        public bool ShowSortedColumnList { get; set; }
        public bool ShowSystemFunctions { get; set; }
        public bool ShowSystemTables { get; set; }
        public bool ShowTableMemberLists { get; set; }
        public bool ShowTemporaryTableAutocomplete { get; set; }
        public bool ShowWhereClauseAutocompleteList { get; set; }
        /// <summary>
        /// Defaults to false, while ChooseHintByTab defaults to true; every other ChooseHintBy*
        /// flag defaults to false.
        /// </summary>
        public bool SuppressTabKey { get; set; }
        public string UpdatePostfix { get; set; }
        public string UpdatePrefix { get; set; }
        public bool UpdateReturnResult { get; set; }
        public string UpdateTemplate { get; set; }
        /// <summary>
        /// Defaults to true, together with AlertsMaxSize at 1024.
        /// </summary>
        public bool UseAlertsMaxSize { get; set; }
        public bool UseAliasTableInWhereClauseForSingleTable { get; set; }
        /// <summary>
        /// Of the alias options, only UseAutomaticAliasing and
        /// UseAliasTableInWhereClauseForSingleTable default to true.
        /// </summary>
        public bool UseASkeywordForAlias { get; set; }
        public bool UseAutomaticAliasing { get; set; }
        public bool UseFirstLettersAlias { get; set; }
        public bool UseUpperCaseAlias { get; set; }

        #region Public methods

        /// <summary>
        /// Copy provided settings to <see cref="AutocompleteOptions"/>
        /// </summary>
        /// <param name="aco">Autocomplete settings</param>
        public void CopySettings(AutocompleteOptions aco)
        {
            // Assigns every property from aco by plain assignment, so aco must not be null, or
            // this first access throws NullReferenceException. Strings are shared with aco, which
            // is harmless because strings are immutable. A property added to the class keeps its
            // old value on copy unless it is also assigned in this method.
            AlertsMaxSize = aco.AlertsMaxSize;
            UseAlertsMaxSize = aco.UseAlertsMaxSize;
            MaxWaitTime = aco.MaxWaitTime;
            CheckForUpdatesAtStartup = aco.CheckForUpdatesAtStartup;
            ShowPatches = aco.ShowPatches;

            InsertOwnerObjectName = aco.InsertOwnerObjectName;
            InsertColumnOwnerName = aco.InsertColumnOwnerName;
            InsertProcedureParametersAutomatically = aco.InsertProcedureParametersAutomatically;

            ShowColumnMemberLists = aco.ShowColumnMemberLists;
            ShowJoinConstraintsInList = aco.ShowJoinConstraintsInList;
            ShowProcedureAndFunctionsMemberLists = aco.ShowProcedureAndFunctionsMemberLists;
            ShowSortedColumnList = aco.ShowSortedColumnList;
            ShowSystemTables = aco.ShowSystemTables;
            ShowSnippets = aco.ShowSnippets;
            ShowSystemFunctions = aco.ShowSystemFunctions;
            ShowTemporaryTableAutocomplete = aco.ShowTemporaryTableAutocomplete;
            ShowWhereClauseAutocompleteList = aco.ShowWhereClauseAutocompleteList;
            UseAliasTableInWhereClauseForSingleTable = aco.UseAliasTableInWhereClauseForSingleTable;
            DecryptEncryptedObjects = aco.DecryptEncryptedObjects;
            ReplaceUnderlyingText = aco.ReplaceUnderlyingText;
            LoadSubObjectsOnDemand = aco.LoadSubObjectsOnDemand;

            // Both are enums, so the values themselves are copied and later changes to aco do not
            // reach this instance.
            KeywordCaseType = aco.KeywordCaseType;
            HintsOrder = aco.HintsOrder;

            HintListMaxItems = aco.HintListMaxItems;
            HintListWidth = aco.HintListWidth;
            HintListHeight = aco.HintListHeight;
            LimitNumberOfHintListItems = aco.LimitNumberOfHintListItems;
            ChooseHintBySpace = aco.ChooseHintBySpace;
            ChooseHintByTab = aco.ChooseHintByTab;
            SuppressTabKey = aco.SuppressTabKey;
            ChooseHintByDot = aco.ChooseHintByDot;
            ChooseHintByParentheses = aco.ChooseHintByParentheses;
            ChooseHintByComparison = aco.ChooseHintByComparison;
            ChooseHintByComma = aco.ChooseHintByComma;
            UseAutomaticAliasing = aco.UseAutomaticAliasing;
            UseFirstLettersAlias = aco.UseFirstLettersAlias;
            UseASkeywordForAlias = aco.UseASkeywordForAlias;
            UseUpperCaseAlias = aco.UseUpperCaseAlias;
            DisplayDefinitionsBox = aco.DisplayDefinitionsBox;
            DefinitionsBoxDelay = aco.DefinitionsBoxDelay;
            ShowObjectToolTip = aco.ShowObjectToolTip;
            ShowObjectToolTipAfterOpenParenthesis = aco.ShowObjectToolTipAfterOpenParenthesis;
            ShowObjectToolTipDelay = aco.ShowObjectToolTipDelay;
            ShowObjectToolTipAfterOpenParenthesisDelay = aco.ShowObjectToolTipAfterOpenParenthesisDelay;
            
            InsertClosingCharacterForQuote = aco.InsertClosingCharacterForQuote;
            InsertClosingCharacterForDoubleQuote = aco.InsertClosingCharacterForDoubleQuote;
            InsertClosingCharacterForCommentMark = aco.InsertClosingCharacterForCommentMark;
            InsertClosingCharacterForParenthesis = aco.InsertClosingCharacterForParenthesis;
            InsertClosingCharacterForSquareBracket = aco.InsertClosingCharacterForSquareBracket;

            InsertSquareBracketsForIdentifiers = aco.InsertSquareBracketsForIdentifiers;
            InsertFullInsertUpdateStatement = aco.InsertFullInsertUpdateStatement;
            ShowHintsAfterSpaceOrDot = aco.ShowHintsAfterSpaceOrDot;
            ShowHintsAfterLetter = aco.ShowHintsAfterLetter;
            ShowLinkedServersHints = aco.ShowLinkedServersHints;
            ShowTableMemberLists = aco.ShowTableMemberLists;
            EnableAutomaticRenaming = aco.EnableAutomaticRenaming;

            IncludeSelectProcedure = aco.IncludeSelectProcedure;
            IncludeInsertProcedure = aco.IncludeInsertProcedure;
            IncludeUpdateProcedure = aco.IncludeUpdateProcedure;
            IncludeDeleteProcedure = aco.IncludeDeleteProcedure;
            
            IncludeSelectProcedureSquareBrackets = aco.IncludeSelectProcedureSquareBrackets;
            IncludeInsertProcedureSquareBrackets = aco.IncludeInsertProcedureSquareBrackets;
            IncludeUpdateProcedureSquareBrackets = aco.IncludeUpdateProcedureSquareBrackets;
            IncludeDeleteProcedureSquareBrackets = aco.IncludeDeleteProcedureSquareBrackets;
            
            SelectReturnResult = aco.SelectReturnResult;
            InsertReturnResult = aco.InsertReturnResult;
            UpdateReturnResult = aco.UpdateReturnResult;
            DeleteReturnResult = aco.DeleteReturnResult;

            // Prefix and postfix strings are copied as they are, placeholders included, with no
            // expansion.
            SelectPrefix = aco.SelectPrefix;
            InsertPrefix = aco.InsertPrefix;
            UpdatePrefix = aco.UpdatePrefix;
            DeletePrefix = aco.DeletePrefix;
            
            SelectPostfix = aco.SelectPostfix;
            InsertPostfix = aco.InsertPostfix;
            UpdatePostfix = aco.UpdatePostfix;
            DeletePostfix = aco.DeletePostfix;

            // The templates are copied as text, so a template customised in aco replaces the one
            // here even if it was the default.
            SelectTemplate = aco.SelectTemplate;
            InsertTemplate = aco.InsertTemplate;
            UpdateTemplate = aco.UpdateTemplate;
            DeleteTemplate = aco.DeleteTemplate;
            
            // The crash flag travels with the rest, so copying from a saved instance restores its
            // crash state.
            IsCrashed = aco.IsCrashed;
        }

        /// <summary>
        /// Reset options to default values
        /// </summary>
        public void LoadDefaultSettings()
        {
            // Overwrites the properties listed below with fixed values. CheckForUpdatesAtStartup
            // and ShowPatches are not assigned here, so calling this on an existing instance
            // leaves those two as they were.
            AlertsMaxSize = 1024;
            UseAlertsMaxSize = true;
            // The wait limit for refreshing the metadata helper, per the property's own comment.
            MaxWaitTime = 2000;

            InsertOwnerObjectName = true;
            InsertColumnOwnerName = true;
            InsertProcedureParametersAutomatically = true;
            ShowColumnMemberLists = true;
            ShowJoinConstraintsInList = true;
            ShowProcedureAndFunctionsMemberLists = false;
            ShowSortedColumnList = false;
            ShowSystemTables = false;
            ShowSystemFunctions = false;
            ShowTemporaryTableAutocomplete = true;
            ShowWhereClauseAutocompleteList = true;
            UseAliasTableInWhereClauseForSingleTable = true;
            DecryptEncryptedObjects = false;
            ReplaceUnderlyingText = false;
            LoadSubObjectsOnDemand = true;

            // Keywords default to upper case.
            KeywordCaseType = CaseType.Upper;
            HintsOrder = HintsOrder.ScriptObjectsAtFirst;

            HintListWidth = 350;
            HintListHeight = 500;
            HintListMaxItems = 20;
            LimitNumberOfHintListItems = true;
            ChooseHintBySpace = false;
            // Tab is the only key that chooses a hint by default, and SuppressTabKey stays off.
            ChooseHintByTab = true;
            SuppressTabKey = false;
            ChooseHintByDot = false;
            ChooseHintByParentheses = false;
            ChooseHintByComparison = false;
            ChooseHintByComma = false;
            // Automatic aliasing is on, while its first-letters, AS-keyword and upper-case
            // variants are off.
            UseAutomaticAliasing = true;
            UseFirstLettersAlias = false;
            UseASkeywordForAlias = false;
            UseUpperCaseAlias = false;
            DisplayDefinitionsBox = false;
            DefinitionsBoxDelay = 1500;
            ShowObjectToolTip = false;
            ShowObjectToolTipAfterOpenParenthesis = false;
            ShowObjectToolTipDelay = 2000;
            ShowObjectToolTipAfterOpenParenthesisDelay = 400;

            // Closing characters are inserted by default for quote, comment mark and square
            // bracket, but not for double quote or parenthesis.
            InsertClosingCharacterForQuote = true;
            InsertClosingCharacterForDoubleQuote = false;
            InsertClosingCharacterForCommentMark = true;
            InsertClosingCharacterForParenthesis = false;
            InsertClosingCharacterForSquareBracket = true;

            InsertSquareBracketsForIdentifiers = false;
            InsertFullInsertUpdateStatement = true;
            ShowHintsAfterSpaceOrDot = true;
            ShowHintsAfterLetter = true;
            ShowLinkedServersHints = false;
            ShowTableMemberLists = true;
            ShowSnippets = true;
            EnableAutomaticRenaming = false;

            // All four CRUD procedure kinds are included, each without square brackets.
            IncludeSelectProcedure = true;
            IncludeInsertProcedure = true;
            IncludeUpdateProcedure = true;
            IncludeDeleteProcedure = true;
            
            IncludeSelectProcedureSquareBrackets = false;
            IncludeInsertProcedureSquareBrackets = false;
            IncludeUpdateProcedureSquareBrackets = false;
            IncludeDeleteProcedureSquareBrackets = false;
            
            SelectReturnResult = true;
            InsertReturnResult = true;
            UpdateReturnResult = true;
            DeleteReturnResult = true;
            
            // All four prefixes start from the same placeholder pattern, so only the postfix and
            // template tell the kinds apart by default.
            SelectPrefix = "crud_%TableName%%ProcedureType%";
            InsertPrefix = "crud_%TableName%%ProcedureType%";
            UpdatePrefix = "crud_%TableName%%ProcedureType%";
            DeletePrefix = "crud_%TableName%%ProcedureType%";
            
            // Each postfix is the name of its statement kind.
            SelectPostfix = "Select";
            InsertPostfix = "Insert";
            UpdatePostfix = "Update";
            DeletePostfix = "Delete";

            // The templates come from CrudTemplates constants, so changing those constants changes
            // the defaults of every new instance and of every reset.
            SelectTemplate = CrudTemplates.SELECT_TEMPLATE;
            InsertTemplate = CrudTemplates.INSERT_TEMPLATE;
            UpdateTemplate = CrudTemplates.UPDATE_TEMPLATE;
            DeleteTemplate = CrudTemplates.DELETE_TEMPLATE;

            // A reset also clears the crash flag.
            IsCrashed = false;
        }

        #endregion
    }
}
