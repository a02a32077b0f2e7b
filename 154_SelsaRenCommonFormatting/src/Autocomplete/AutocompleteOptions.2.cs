namespace SelsaRen.Common.Formatting.Autocomplete
{
    using System;
    using SelsaRen.Common.Formatting.Properties;
    using SelsaRen.Common.UI;

    /// <summary>
    /// The options are set as a whole by LoadDefaultSettings and CopySettings, so a new property
    /// needs a line in both to get a default and to be copied.
    /// </summary>
    [Serializable]
    /// <summary>
    /// Collection of SQL Visual editor autocomplete options
    /// </summary>
    public class AutocompleteOptions : IUpdaterOptions, IThemeOptions
    {
        /// <summary>
        /// Gets or sets the maximum size of Alerts
        /// </summary>
        /// <value>
        /// The maximum size of the alerts.
        /// </value>
        public int AlertsMaxSize { get; set; }
        
        /// <summary>
        /// Gets or sets a value indicating whether to use alerts maximum size
        /// </summary>
        /// <value>
        /// <c>true</c> if [use alerts maximum size]; otherwise, <c>false</c>.
        /// </value>
        public bool UseAlertsMaxSize { get; set; }

        /// <summary>
        /// Gets or sets maximum wait time
        /// </summary>
        /// <value>
        /// The maximum wait time.
        /// </value>
        public int MaxWaitTime { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to insert owner object name
        /// </summary>
        /// <value>
        /// <c>true</c> if insert owner object name; otherwise, <c>false</c>.
        /// </value>
        public bool InsertOwnerObjectName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to insert column owner name
        /// </summary>
        /// <value>
        /// <c>true</c> if insert column owner name; otherwise, <c>false</c>.
        /// </value>
        public bool InsertColumnOwnerName { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether generate join constraint list
        /// </summary>
        /// <value>
        /// <c>true</c> if show join constraints in list; otherwise, <c>false</c>.
        /// </value>
        public bool ShowJoinConstraintsInList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to generate list from procedure and functions members
        /// </summary>
        /// <value>
        /// <c>true</c> if add to autocomplete all procedure and function's member lists; otherwise, <c>false</c>.
        /// </value>
        /// <example>
        /// show procedure and function N (where N is number of procedure or function)
        /// show procedure and function $1 (where "$1" is first N procedure or function param)
        /// </example>
        public bool ShowProcedureAndFunctionsMemberLists { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show sorted column list
        /// </summary>
        /// <value>
        /// <c>true</c> if display sorted column list; otherwise, <c>false</c>.
        /// </value>
        public bool ShowSortedColumnList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether show system tables in list
        /// </summary>
        /// <value>
        /// <c>true</c> if display system tables; otherwise, <c>false</c>.
        /// </value>
        public bool ShowSystemTables { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether show system fuctions in list
        /// </summary>
        /// <value>
        /// <c>true</c> if display system functions; otherwise, <c>false</c>.
        /// </value>
        public bool ShowSystemFunctions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether generate column list for tables
        /// </summary>
        /// <value>
        /// <c>true</c> if show table column member lists; otherwise, <c>false</c>.
        /// </value>
        /// <example>
        /// show table customers will generate list of customers columns
        /// </example>
        public bool ShowTableMemberLists { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether add snippets
        /// </summary>
        /// <value>
        /// <c>true</c> if show snippets; otherwise, <c>false</c>.
        /// </value>
        public bool ShowSnippets { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether generate list of temporary tables
        /// </summary>
        /// <value>
        /// <c>true</c> if show temporary table autocomplete; otherwise, <c>false</c>.
        /// </value>
        public bool ShowTemporaryTableAutocomplete { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether generate where clause autocomplete list
        /// </summary>
        /// <value>
        /// <c>true</c> if show where clause autocomplete list otherwise, <c>false</c>.
        /// </value>
        public bool ShowWhereClauseAutocompleteList { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether decrypt encrypted objects in hints
        /// </summary>
        /// <value>
        /// <c>true</c> will try to decrypt object if is encrypted; otherwise, <c>false</c>.
        /// </value>
        /// <example>
        /// CREATE PROCEDURE [ENCRYPTION].[basic_encryption]
        /// AS
        /// SELECT * FROM dbo.authors
        /// create statement ignored
        /// with option true == create PROCEDURE [ENCRYPTION].[basic_encryption]
        /// with option false == create PROCEDURE [ENCRYPTION].[basic_encryption] WITH ENCRYPTION
        /// </example>
        public bool DecryptEncryptedObjects { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether insert FROM table name if only one table is used
        /// </summary>
        /// <value>
        /// <c>true</c> insert FROM table name if only one table is used; otherwise, <c>false</c>.
        /// </value>
        /// <example>
        /// FROM tablename WHERE tablename.colname = xxx  
        /// if  
        /// FROM tablename WHERE colname = xxx
        /// </example>
        public bool UseAliasTableInWhereClauseForSingleTable { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to replace underlaying text
        /// </summary>
        /// <value>
        /// <c>true</c> if replace underscore text; otherwise, <c>false</c>.
        /// </value>
        public bool ReplaceUnderlyingText { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to support choose by space key
        /// </summary>
        /// <value>
        /// <c>true</c> if choose hint by space; otherwise, <c>false</c>.
        /// </value>
        public bool ChooseHintBySpace { get; set; }

        /// <summary>
        /// Gets or sets the width of the list
        /// </summary>
        /// <value>
        /// The width of the hint list.
        /// </value>
        public int HintListWidth { get; set; }

        /// <summary>
        /// Gets or sets the height of the list
        /// </summary>
        /// <value>
        /// The height of the hint list.
        /// </value>
        public int HintListHeight { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to support choose by tab key
        /// </summary>
        /// <value>
        /// <c>true</c> if choose hint by tab; otherwise, <c>false</c>.
        /// </value>
        public bool ChooseHintByTab { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to suppress tab key
        /// </summary>
        /// <value>
        /// <c>true</c> if suppress tab key; otherwise, <c>false</c>.
        /// </value>
        public bool SuppressTabKey { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to support choose by "dot" key
        /// </summary>
        /// <value>
        /// <c>true</c> if choose hint by dot; otherwise, <c>false</c>.
        /// </value>
        public bool ChooseHintByDot { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to support choose by parentheses key
        /// </summary>
        /// <value>
        /// <c>true</c> if choose hint by parentheses; otherwise, <c>false</c>.
        /// </value>
        public bool ChooseHintByParentheses { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to support choose by comparison key
        /// </summary>
        /// <value>
        /// <c>true</c> if choose hint by comparison; otherwise, <c>false</c>.
        /// </value>
        public bool ChooseHintByComparison { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to support choose by comma key
        /// </summary>
        /// <value>
        /// <c>true</c> if choose hint by comma; otherwise, <c>false</c>.
        /// </value>
        public bool ChooseHintByComma { get; set; }

        /// <summary>
        /// Gets or sets text case type
        /// </summary>
        /// <value>
        /// The type of the auto-generated text case.
        /// </value>
        /// <example>
        /// "upper case" will insert "CREATE CLUSTERED INDEX ix_types" in hint list
        /// "none" will insert "create clustered index" as user selected
        /// "none" will insert "CREATE index ix_au_id ON index(au_lname, au_fname)" as user selected
        /// </example>
        public CaseType KeywordCaseType { get; set; }

        /// <summary>
        /// Gets or sets in which order are show items autocopmlete list
        /// </summary>
        /// <value>
        /// The order of the hints.
        /// </value>
        public HintsOrder HintsOrder { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use automatic aliasing
        /// </summary>
        /// <value>
        /// <c>true</c> if use automatic aliasing; otherwise, <c>false</c>.
        /// </value>
        public bool UseAutomaticAliasing { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether generate list of automatic definitions
        /// </summary>
        /// <value>
        /// <c>true</c> if display definitions box; otherwise, <c>false</c>.
        /// </value>
        public bool DisplayDefinitionsBox { get; set; }

        /// <summary>
        /// Gets or sets definition boxes delay hides in miliseconds
        /// </summary>
        /// <value>
        /// The definitions box delay.
        /// </value>
        public int DefinitionsBoxDelay { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether display tool tip window with object text definition
        /// </summary>
        /// <value>
        /// <c>true</c> if show object tool tip; otherwise, <c>false</c>.
        /// </value>
        public bool ShowObjectToolTip { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether display tool tip window with object text definition after open parenthesis
        /// </summary>
        /// <value>
        /// Dispaly tool tip definition after open parenthesis.
        /// </value>
        public bool ShowObjectToolTipAfterOpenParenthesis { get; set; }

        /// <summary>
        /// Gets or sets the show object tool tip delay in miliseconds
        /// </summary>
        /// <value>
        /// The delay of the show object tool tip.
        /// </value>
        public int ShowObjectToolTipDelay { get; set; }

        /// <summary>
        /// Gets or sets delay until open symbol "(" to display tool tip object definition in miliseconds
        /// </summary>
        /// <value>
        /// The show object tool tip after open parenthesis delay.
        /// </value>
        public int ShowObjectToolTipAfterOpenParenthesisDelay { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to load sub objects ondemand
        /// </summary>
        /// <value>
        /// <c>true</c> if show sub objects on demand; otherwise, <c>false</c>.
        /// </value>
        public bool LoadSubObjectsOnDemand { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to automatically enter procedure parameters from click in autocomplete list
        /// </summary>
        /// <value>
        /// <c>true</c> if insert procedure parameters automatically; otherwise, <c>false</c>.
        /// </value>
        public bool InsertProcedureParametersAutomatically { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to insert closing character for quote ( ' )
        /// </summary>
        /// <value>
        /// <c>true</c> if insert closing character for quote; otherwise, <c>false</c>.
        /// </value>
        public bool InsertClosingCharacterForQuote { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to insert closing character for double quote ( " )
        /// </summary>
        /// <value>
        /// <c>true</c> if insert closing character for double quote; otherwise, <c>false</c>.
        /// </value>
        public bool InsertClosingCharacterForDoubleQuote { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to insert closing character for comment mark ( /*  */ )
        /// </summary>
        /// <value>
        /// <c>true</c> if insert closing character for comment mark; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// StartChar is "/* " and closing is " */"
        /// </remarks>
        public bool InsertClosingCharacterForCommentMark { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to automatically insert closing character for parenthesis  ( ) )
        /// </summary>
        /// <value>
        /// <c>true</c> if insert closing character for parenthesis; otherwise, <c>false</c>.
        /// </value>
        public bool InsertClosingCharacterForParenthesis { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to automatically insert closing character for square bracket ( ] )
        /// </summary>
        /// <value>
        /// <c>true</c> if insert closing character for square bracket; otherwise, <c>false</c>.
        /// </value>
        public bool InsertClosingCharacterForSquareBracket { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to insert square bracket for identifiers [dbo].[tablename]
        /// </summary>
        /// <value>
        /// <c>true</c> if insert square brackets for identifiers; otherwise, <c>false</c>.
        /// </value>
        public bool InsertSquareBracketsForIdentifiers { get; set; }

        /// <summary>
        /// Gets or sets a value indicating insert complete list of columns in INSERT INTO statement
        /// </summary>
        /// <value>
        /// <c>true</c> if [insert full insert update statement]; otherwise, <c>false</c>.
        /// </value>
        public bool InsertFullInsertUpdateStatement { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to generate autocomplete list after space or dot
        /// </summary>
        /// <value>
        /// <c>true</c> if show hints after space or dot; otherwise, <c>false</c>.
        /// </value>
        public bool ShowHintsAfterSpaceOrDot { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to generate autocomplete list after letter
        /// </summary>
        /// <value>
        /// <c>true</c> if show hints after letter; otherwise, <c>false</c>.
        /// </value>
        public bool ShowHintsAfterLetter { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to show linked servers hints
        /// </summary>
        /// <value>
        /// <c>true</c> if [show linked servers hints]; otherwise, <c>false</c>.
        /// </value>
        public bool ShowLinkedServersHints { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use first letters of words as aliases
        /// </summary>
        /// <value>
        /// <c>true</c> if use first letters word alias; otherwise, <c>false</c>.
        /// </value>
        public bool UseFirstLettersAlias { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use “AS” keyword for alias
        /// </summary>
        /// <value>
        /// <c>true</c> if use (AS) keyword for aliasing; otherwise, <c>false</c>.
        /// </value>
        /// <remarks>
        /// [table] AS a  
        /// if  
        /// [table] a
        /// </remarks>
        public bool UseASkeywordForAlias { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to use upper case for alias
        /// </summary>
        /// <value>
        /// <c>true</c> if use upper case for alias; otherwise, <c>false</c>.
        /// </value>
        public bool UseUpperCaseAlias { get; set; }

        /// <summary>
        /// Gets or sets the maximum number of items in the hint list
        /// </summary>
        /// <value>
        /// The maximum hint list items.
        /// </value>
        public int HintListMaxItems { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to limit the number of hint list items
        /// </summary>
        /// <value>
        /// <c>true</c> if limit the number of hint list items; otherwise, <c>false</c>.
        /// </value>
        public bool LimitNumberOfHintListItems { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to autocomplete table column lists
        /// </summary>
        /// <value>
        /// <c>true</c> if show table column member lists; otherwise, <c>false</c>.
        /// </value>
        /// <example>
        /// show table T + show column T$2 = will generate all columns for table T
        /// </example>
        public bool ShowColumnMemberLists { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to rename aliases on Automatic Rename.
        /// </summary>
        /// <value>
        /// <c>true</c> if enabled renaming aliases on Automatic Rename; otherwise, <c>false</c>.
        /// </value>
        /// <example>hello => hello1</example>
        public bool EnableAutomaticRenaming { get; set; }
        #region CRUD procedures

        /// <summary>
        /// Gets or sets a value indicating whether to include select procedure
        /// </summary>
        /// <value>
        /// <c>true</c> if select proc; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeSelectProcedure { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include square brackets for select procedure
        /// </summary>
        /// <value>
        /// <c>true</c> if select proc square brackets; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeSelectProcedureSquareBrackets { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to return result from select procedure
        /// </summary>
        /// <value>
        /// <c>true</c> if return result from select procedure; otherwise, <c>false</c>.
        /// </value>
        public bool SelectReturnResult { get; set; }

        /// <summary>
        /// Gets or sets and returns prefix for name of template
        /// </summary>
        /// <value>
        /// The selet prefix.
        /// </value>
        public string SelectPrefix { get; set; }
        
        /// <summary>
        /// Gets or sets and returns postfix for name of template
        /// </summary>
        /// <value>
        /// The select postfix.
        /// </value>
        public string SelectPostfix { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include insert procedure
        /// </summary>
        /// <value>
        /// <c>true</c> if insert proc; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeInsertProcedure { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include square brackets for insert procedure
        /// </summary>
        /// <value>
        /// <c>true</c> if insert proc square brackets; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeInsertProcedureSquareBrackets { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to return result from insert procedure
        /// </summary>
        /// <value>
        /// <c>true</c> if return result from insert procedure; otherwise, <c>false</c>.
        /// </value>
        public bool InsertReturnResult { get; set; }

        /// <summary>
        /// Gets or sets and returns prefix for name of template
        /// </summary>
        /// <value>
        /// The insert prefix.
        /// </value>
        public string InsertPrefix { get; set; }

        /// <summary>
        /// Gets or sets and returns postfix for name of template
        /// </summary>
        /// <value>
        /// The insert postfix.
        /// </value>
        public string InsertPostfix { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include update procedure
        /// </summary>
        /// <value>
        /// <c>true</c> if update proc; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeUpdateProcedure { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include square brackets for update procedure
        /// </summary>
        /// <value>
        /// <c>true</c> if update proc square brackets; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeUpdateProcedureSquareBrackets { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to return result from update procedure
        /// </summary>
        /// <value>
        /// <c>true</c> if return result from update procedure; otherwise, <c>false</c>.
        /// </value>
        public bool UpdateReturnResult { get; set; }

        /// <summary>
        /// Gets or sets and returns prefix for name of template
        /// </summary>
        /// <value>
        /// The update prefix.
        /// </value>
        public string UpdatePrefix { get; set; }

        /// <summary>
        /// Gets or sets and returns postfix for name of template
        /// </summary>
        /// <value>
        /// The update postfix.
        /// </value>
        public string UpdatePostfix { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include delete procedure
        /// </summary>
        /// <value>
        /// <c>true</c> if delete proc; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeDeleteProcedure { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to include square brackets for delete procedure
        /// </summary>
        /// <value>
        /// <c>true</c> if delete proc square brackets; otherwise, <c>false</c>.
        /// </value>
        public bool IncludeDeleteProcedureSquareBrackets { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to return result from delete procedure
        /// </summary>
        /// <value>
        /// <c>true</c> if return result from delete procedure; otherwise, <c>false</c>.
        /// </value>
        public bool DeleteReturnResult { get; set; }

        /// <summary>
        /// Gets or sets and returns prefix for name of template
        /// </summary>
        /// <value>
        /// The delete prefix.
        /// </value>
        public string DeletePrefix { get; set; }

        /// <summary>
        /// Gets or sets and returns postfix for name of template
        /// </summary>
        /// <value>
        /// The delete postfix.
        /// </value>
        public string DeletePostfix { get; set; }

        /// <summary>
        /// Gets or sets SELECT template
        /// </summary>
        /// <value>
        /// The select template.
        /// </value>
        public string SelectTemplate { get; set; }

        /// <summary>
        /// Gets or sets INSERT template
        /// </summary>
        /// <value>
        /// The insert template.
        /// </value>
        public string InsertTemplate { get; set; }

        /// <summary>
        /// Gets or sets UPDATE template
        /// </summary>
        /// <value>
        /// The update template.
        /// </value>
        public string UpdateTemplate { get; set; }

        /// <summary>
        /// Gets or sets DELETE template
        /// </summary>
        /// <value>
        /// The delete template.
        /// </value>
        public string DeleteTemplate { get; set; }
        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether to show patch list
        /// </summary>
        /// <value>
        /// <c>true</c> if show patches; otherwise, <c>false</c>.
        /// </value>
        public bool ShowPatches { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether not to show renewals
        /// </summary>
        /// <value>
        /// <c>true</c> if don't show renewal; otherwise, <c>false</c>.
        /// </value>
        public bool DontShowRenewal { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether check for updates at startup
        /// </summary>
        /// <value>
        /// <c>true</c> if check for updates at startup; otherwise, <c>false</c>.
        /// </value>
        public bool CheckForUpdatesAtStartup { get; set; }

        /// <summary>
        /// Gets or sets theme value
        /// </summary>
        /// <value>
        /// The theme.
        /// </value>
        public string Theme { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether application crashed
        /// </summary>
        /// <value>
        /// <c>true</c> if crashed; otherwise, <c>false</c>.
        /// </value>
        public bool IsCrashed { get; set; }

        /// <summary>
        /// Loads the default settings.
        /// </summary>
        public void LoadDefaultSettings()
        {
            //Default core options
            AlertsMaxSize = 1024;
            // Works together with AlertsMaxSize and is on by default, so the 1024 limit applies.
            UseAlertsMaxSize = true;
            // This class gives no unit for the wait time.
            MaxWaitTime = 2000;
            // Owner names are inserted for both objects and columns by default.
            InsertOwnerObjectName = true;
            InsertColumnOwnerName = true;
            InsertProcedureParametersAutomatically = true;
            ShowColumnMemberLists = true;
            ShowJoinConstraintsInList = true;
            // Procedure, function and sorted column lists are off by default, as are system tables
            // and functions.
            ShowProcedureAndFunctionsMemberLists = false;
            ShowSortedColumnList = false;
            ShowSystemTables = false;
            ShowSystemFunctions = false;
            ShowTemporaryTableAutocomplete = true;
            ShowWhereClauseAutocompleteList = true;
            UseAliasTableInWhereClauseForSingleTable = true;
            // Encrypted objects are not decrypted for hints unless the user turns this on.
            DecryptEncryptedObjects = false;
            ReplaceUnderlyingText = false;
            // Sub objects are loaded when first needed rather than up front.
            LoadSubObjectsOnDemand = true;

            //Formatting rule
            KeywordCaseType = CaseType.Upper;

            // Objects created by the script are listed ahead of other hints by default.
            HintsOrder = HintsOrder.ScriptObjectsAtFirst;

            //General formatting
            HintListWidth = 350;
            // The list opens at 350 wide and 500 high.
            HintListHeight = 500;
            // The list is capped at 20 items, because LimitNumberOfHintListItems is set just
            // below.
            HintListMaxItems = 20;
            LimitNumberOfHintListItems = true;
            ChooseHintBySpace = false;
            // Tab is the only key that accepts a hint by default. Space, dot, parentheses,
            // comparison and comma are all off.
            ChooseHintByTab = true;
            // Tab is not suppressed, so it still reaches the editor as normal input.
            SuppressTabKey = false;
            ChooseHintByDot = false;
            ChooseHintByParentheses = false;
            ChooseHintByComparison = false;
            ChooseHintByComma = false;
            // Aliases are generated automatically, but without first-letter style, the AS keyword
            // or upper case.
            UseAutomaticAliasing = true;
            UseFirstLettersAlias = false;
            UseASkeywordForAlias = false;
            UseUpperCaseAlias = false;

            //Automatic definitions
            DisplayDefinitionsBox = false;
            // The definitions box is off by default. Its 1500 ms delay only matters once it is
            // turned on.
            DefinitionsBoxDelay = 1500;

            //Object Tool Tip
            ShowObjectToolTip = false;
            ShowObjectToolTipAfterOpenParenthesis = false;
            // The object tool tip waits 2000 ms.
            ShowObjectToolTipDelay = 2000;
            // The tool tip after an open parenthesis waits a much shorter 400 ms. Both tool tips
            // start off.
            ShowObjectToolTipAfterOpenParenthesisDelay = 400;

            //Typing assistance
            InsertClosingCharacterForQuote = true;
            // Closing characters are added for a single quote, a comment mark and a square
            // bracket. Double quotes and parentheses are left unpaired.
            InsertClosingCharacterForDoubleQuote = false;
            InsertClosingCharacterForCommentMark = true;
            InsertClosingCharacterForParenthesis = false;
            InsertClosingCharacterForSquareBracket = true;
            // Identifiers are inserted without square brackets by default.
            InsertSquareBracketsForIdentifiers = false;
            // Full INSERT and UPDATE statements are generated with their column lists.
            InsertFullInsertUpdateStatement = true;

            //Autocomplete list
            ShowHintsAfterSpaceOrDot = true;
            // Hints open both after a space or dot and while typing letters.
            ShowHintsAfterLetter = true;
            // Linked server hints are off, since they are the only list option here left disabled.
            ShowLinkedServersHints = false;
            ShowTableMemberLists = true;
            ShowSnippets = true;
            // Automatic renaming of aliases is off by default.
            EnableAutomaticRenaming = false;

            //Select procedure
            IncludeSelectProcedure = true;
            // All four CRUD procedure kinds are included by default.
            IncludeInsertProcedure = true;
            IncludeUpdateProcedure = true;
            IncludeDeleteProcedure = true;

            //With Square Brackets
            IncludeSelectProcedureSquareBrackets = false;
            IncludeInsertProcedureSquareBrackets = false;
            IncludeUpdateProcedureSquareBrackets = false;
            IncludeDeleteProcedureSquareBrackets = false;

            //Result
            SelectReturnResult = true;
            InsertReturnResult = true;
            UpdateReturnResult = true;
            DeleteReturnResult = true;

            //Preffix
            SelectPrefix = "crud_";
            InsertPrefix = "crud_";
            UpdatePrefix = "crud_";
            DeletePrefix = "crud_";

            //Postfix
            SelectPostfix = "Select";
            InsertPostfix = "Insert";
            UpdatePostfix = "Update";
            DeletePostfix = "Delete";

            //Template
            SelectTemplate = CrudTemplates.SELECT_TEMPLATE;
            InsertTemplate = CrudTemplates.INSERT_TEMPLATE;
            UpdateTemplate = CrudTemplates.UPDATE_TEMPLATE;
            DeleteTemplate = CrudTemplates.DELETE_TEMPLATE;

            // A freshly defaulted options object is never marked as crashed.
            IsCrashed = false;
        }

        /// <summary>
        /// Copies the settings.
        /// </summary>
        /// <param name="other">The other.</param>
        public void CopySettings(AutocompleteOptions other)
        {
            // Copies value by value from other, which must not be null. The strings are immutable,
            // so sharing them with other is harmless.
            AlertsMaxSize = other.AlertsMaxSize;
            UseAlertsMaxSize = other.UseAlertsMaxSize;
            MaxWaitTime = other.MaxWaitTime;
            CheckForUpdatesAtStartup = other.CheckForUpdatesAtStartup;
            ShowPatches = other.ShowPatches;
            InsertOwnerObjectName = other.InsertOwnerObjectName;
            InsertColumnOwnerName = other.InsertColumnOwnerName;
            InsertProcedureParametersAutomatically = other.InsertProcedureParametersAutomatically;
            ShowColumnMemberLists = other.ShowColumnMemberLists;
            ShowJoinConstraintsInList = other.ShowJoinConstraintsInList;
            ShowProcedureAndFunctionsMemberLists = other.ShowProcedureAndFunctionsMemberLists;
            ShowSortedColumnList = other.ShowSortedColumnList;
            ShowSystemTables = other.ShowSystemTables;
            // ShowSnippets is copied here rather than with the list group. The assignment order
            // does not affect the result.
            ShowSnippets = other.ShowSnippets;
            ShowSystemFunctions = other.ShowSystemFunctions;
            ShowTemporaryTableAutocomplete = other.ShowTemporaryTableAutocomplete;
            ShowWhereClauseAutocompleteList = other.ShowWhereClauseAutocompleteList;
            UseAliasTableInWhereClauseForSingleTable = other.UseAliasTableInWhereClauseForSingleTable;
            DecryptEncryptedObjects = other.DecryptEncryptedObjects;
            ReplaceUnderlyingText = other.ReplaceUnderlyingText;
            LoadSubObjectsOnDemand = other.LoadSubObjectsOnDemand;
            
            //Formatting rule
            KeywordCaseType = other.KeywordCaseType;

            // Copied along with the case type, since both control how hints appear.
            HintsOrder = other.HintsOrder;

            //General formatting
            HintListMaxItems = other.HintListMaxItems;
            HintListWidth = other.HintListWidth;
            HintListHeight = other.HintListHeight;
            LimitNumberOfHintListItems = other.LimitNumberOfHintListItems;
            ChooseHintBySpace = other.ChooseHintBySpace;
            ChooseHintByTab = other.ChooseHintByTab;
            SuppressTabKey = other.SuppressTabKey;
            ChooseHintByDot = other.ChooseHintByDot;
            ChooseHintByParentheses = other.ChooseHintByParentheses;
            ChooseHintByComparison = other.ChooseHintByComparison;
            ChooseHintByComma = other.ChooseHintByComma;
            UseAutomaticAliasing = other.UseAutomaticAliasing;
            UseFirstLettersAlias = other.UseFirstLettersAlias;
            UseASkeywordForAlias = other.UseASkeywordForAlias;
            UseUpperCaseAlias = other.UseUpperCaseAlias;

            //Automatic definitions
            DisplayDefinitionsBox = other.DisplayDefinitionsBox;
            DefinitionsBoxDelay = other.DefinitionsBoxDelay;

            //Object Tool Tip
            ShowObjectToolTip = other.ShowObjectToolTip;
            ShowObjectToolTipAfterOpenParenthesis = other.ShowObjectToolTipAfterOpenParenthesis;
            ShowObjectToolTipDelay = other.ShowObjectToolTipDelay;
            ShowObjectToolTipAfterOpenParenthesisDelay = other.ShowObjectToolTipAfterOpenParenthesisDelay;

            //Typing assistance
            InsertClosingCharacterForQuote = other.InsertClosingCharacterForQuote;
            InsertClosingCharacterForDoubleQuote = other.InsertClosingCharacterForDoubleQuote;
            InsertClosingCharacterForCommentMark = other.InsertClosingCharacterForCommentMark;
            InsertClosingCharacterForParenthesis = other.InsertClosingCharacterForParenthesis;
            InsertClosingCharacterForSquareBracket = other.InsertClosingCharacterForSquareBracket;
            InsertSquareBracketsForIdentifiers = other.InsertSquareBracketsForIdentifiers;
            InsertFullInsertUpdateStatement = other.InsertFullInsertUpdateStatement;

            //Autocomplete list
            ShowHintsAfterSpaceOrDot = other.ShowHintsAfterSpaceOrDot;
            ShowHintsAfterLetter = other.ShowHintsAfterLetter;
            ShowLinkedServersHints = other.ShowLinkedServersHints;
            ShowTableMemberLists = other.ShowTableMemberLists;
            // Copies the list flags, including the automatic renaming option.
            EnableAutomaticRenaming = other.EnableAutomaticRenaming;

            //Select procedure
            IncludeSelectProcedure = other.IncludeSelectProcedure;
            IncludeInsertProcedure = other.IncludeInsertProcedure;
            IncludeUpdateProcedure = other.IncludeUpdateProcedure;
            IncludeDeleteProcedure = other.IncludeDeleteProcedure;

            //With Square Brackets
            IncludeSelectProcedureSquareBrackets = other.IncludeSelectProcedureSquareBrackets;
            IncludeInsertProcedureSquareBrackets = other.IncludeInsertProcedureSquareBrackets;
            IncludeUpdateProcedureSquareBrackets = other.IncludeUpdateProcedureSquareBrackets;
            IncludeDeleteProcedureSquareBrackets = other.IncludeDeleteProcedureSquareBrackets;

            //Result
            SelectReturnResult = other.SelectReturnResult;
            InsertReturnResult = other.InsertReturnResult;
            UpdateReturnResult = other.UpdateReturnResult;
            DeleteReturnResult = other.DeleteReturnResult;

            //Preffix
            SelectPrefix = other.SelectPrefix;
            InsertPrefix = other.InsertPrefix;
            UpdatePrefix = other.UpdatePrefix;
            DeletePrefix = other.DeletePrefix;

            //Postfix
            SelectPostfix = other.SelectPostfix;
            InsertPostfix = other.InsertPostfix;
            UpdatePostfix = other.UpdatePostfix;
            DeletePostfix = other.DeletePostfix;

            //Template
            SelectTemplate = other.SelectTemplate;
            InsertTemplate = other.InsertTemplate;
            UpdateTemplate = other.UpdateTemplate;
            DeleteTemplate = other.DeleteTemplate;

            // The crash flag is copied too, so copying from a crashed instance marks this one as
            // crashed.
            IsCrashed = other.IsCrashed;
        }

        /// <summary>
        /// Saves Updater options.
        /// </summary>
        public void SaveUpdaterOptions()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="AutocompleteOptions"/> class.
        /// </summary>
        public AutocompleteOptions()
        {
            // Defaults are applied at construction, so a new instance is usable before any
            // settings are copied in.
            LoadDefaultSettings();
        }
    }
}
