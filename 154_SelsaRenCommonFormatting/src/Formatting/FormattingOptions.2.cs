/*
 * Holds one complete SQL formatting profile: flags, indent sizes and enum choices for whitespace,
 * case, comments, operators, queries, joins and keywords, plus per-kind list and parenthesis
 * settings kept in two keyed collections. The constructor fills everything through
 * LoadDefaultSettings, Clear switches most features off, and CopySettings transfers another
 * profile's values through the public properties and the collections' UpdateOptions. GetCSharpCode
 * and FromCSharpCode form a text round trip: both start from an instance that ran
 * LoadDefaultSettings and then Clear, the first writes a Name = Value; line for each public
 * property that differs from it, and the second applies such lines by reflection. Internal
 * properties ending in Ex fold a master switch and a detail flag into the one value formatting
 * code reads.
 */
#region Usings
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Reflection;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters;
using SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis;
using SelsaRen.Common.Formatting.Formatting.Formatters.Lists;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Shared;
using SelsaRen.Common.UI;
#endregion

namespace SelsaRen.Common.Formatting.Formatting
{
    /// <summary>
    /// Every setting sits in a private field behind a get/set property, and only the five
    /// ...ProperOffset setters check their input. GetCSharpCode, FromCSharpCode and the comparison
    /// behind them find settings by reflecting over public properties, so adding, renaming or
    /// removing a public property changes which assignment lines are written and which names are
    /// accepted. Internal members, including the Ex properties and GeneralIndentSpacesCount, stay
    /// outside that text format because the reflection calls look at public members only.
    /// </summary>
    [Serializable]
    public class FormattingOptions : IUpdaterOptions, IThemeOptions
    {
        #region Constants

        /// <summary>
        /// Base indent of 5 shared by several public defaults: join statement and JOIN keyword
        /// indents, the first items of value, row value and parameter lists, and the body indent of
        /// definitions. Clear also writes it as the fixed indent for FROM, WHERE, ORDER BY, SET and
        /// AS placement, so changing it moves all of these together.
        /// </summary>
        internal const int DEFAULT_PARAMETERS_INDENT_SIZE = 5;
        /// <summary>
        /// Base indent of 3. Many settings use it as written, and several add one:
        /// DEFAULT_INDENT_SIZE + 1 gives 4, the value used for BEGIN/END indents, for code between
        /// parentheses of the columns, values, WHERE IN, nested select, parameters and assignments
        /// kinds, and for DefaultConditionBodyStatementIndentSize.
        /// </summary>
        internal const int DEFAULT_INDENT_SIZE = 3;

        /// <summary>
        /// Private defaults, visible only inside this class. Clear copies
        /// DEFAULT_INDENT_SPACES_COUNT (4) into m_generalIndentSpacesCount and
        /// DEFAULT_SPACES_IN_TAB_COUNT (5) into m_generalSpaceCountInTab, while
        /// DEFAULT_OPERATION_INDENT_SIZE, DEFAULT_KEYWORD_INDENT_SIZE,
        /// DEFAULT_JOIN_OBJECT_INDENT_SIZE and DEFAULT_ON_KEYWORD_INDENT_SIZE feed public Default
        /// constants below.
        /// </summary>
        private const int DEFAULT_INDENT_SPACES_COUNT = 4;
        private const int DEFAULT_SPACES_IN_TAB_COUNT = 5;
        private const int DEFAULT_OPERATION_INDENT_SIZE = 7;
        private const int DEFAULT_KEYWORD_INDENT_SIZE = 4;
        private const int DEFAULT_JOIN_OBJECT_INDENT_SIZE = 0;
        private const int DEFAULT_ON_KEYWORD_INDENT_SIZE = 0;
        /// <summary>
        /// Holds 20, the same value as the public DefaultJoinsExceptFormatJoinsStatementMinLength,
        /// which is the constant LoadDefaultSettings reads for the join length threshold.
        /// </summary>
        private const int JOINS_STATEMENT_MIN_LENGTH = 20;

        /// <summary>
        /// Public Default values read by LoadDefaultSettings and open to other code. Being const,
        /// each value is compiled into every assembly that reads it, so a changed value reaches
        /// those assemblies only after they are rebuilt. The tab width follows
        /// DEFAULT_SPACES_IN_TAB_COUNT (5) and the wrap width is 75 characters.
        /// </summary>
        public const int DefaultGeneralSpaceCountInTab = DEFAULT_SPACES_IN_TAB_COUNT;
        public const int DefaultGeneralCharactersToWrap = 75;
        public const int DefaultGeneralOpeningParenthesisFixedIndentSize = DEFAULT_INDENT_SIZE;
        public const int DefaultGeneralClosingParenthesisFixedIndentSize = 4;
        public const int DefaultDefinitionsPlaceBodyOnNewLineIndentSize = DEFAULT_PARAMETERS_INDENT_SIZE;

        /// <summary>
        /// Length thresholds and indents for the three operator groups. Arithmetic and comparison
        /// share DEFAULT_OPERATION_INDENT_SIZE (7) and a threshold of 15 characters; the logical
        /// group keeps 15 as its threshold constant but indents by 12.
        /// </summary>
        public const int DefaultOperationsArithmeticExceptCharactersCount = 15;
        public const int DefaultOperationsArithmeticOperationIndent = DEFAULT_OPERATION_INDENT_SIZE;
        public const int DefaultOperationsComparisonExceptCharactersCount = 15;
        public const int DefaultOperationsComparisonOperationIndent = DEFAULT_OPERATION_INDENT_SIZE;
        public const int DefaultOperationsLogicalExceptCharactersCount = 15;
        public const int DefaultOperationsLogicalOperationIndent = 12;

        public const int DefaultListsColumnsFirstItemIndentSize = DEFAULT_INDENT_SIZE;
        /// <summary>
        /// Query placement defaults: data statements use 25 as their minimum length, FROM and WHERE
        /// fixed indents are 0, SET is 2, and the first-item indents for FROM, WHERE IN and EXECUTE
        /// lists take DEFAULT_INDENT_SIZE (3).
        /// </summary>
        public const int DefaultQueriesFormatDataStatementsMinLength = 25;
        public const int DefaultQueriesPlaceFromFixedIndentSize = 0;
        public const int DefaultListsFROMListFirstItemIndentSize = DEFAULT_INDENT_SIZE;  
        public const int DefaultQueriesPlaceWhereFixedIndentSize = 0;
        public const int DefaultListsWhereInValuesListFirstItemIndentSize = DEFAULT_INDENT_SIZE;
        public const int DefaultListsExecuteParameterListFirstItemIndentSize = DEFAULT_INDENT_SIZE;
        public const int DefaultQueriesPlaceSetFixedIndentSize = 2;
        public const int DefaultQueriesNestedQueriesPlaceFirstNestedSelectFixedIndentSize = 4;
        public const int DefaultQueriesNestedQueriesPlaceSubsequentNestedSelectsFixedIndentSize = 9;
        public const int DefaultQueriesAliasesPlaceAsFixedIndentSize = DEFAULT_INDENT_SIZE;

        /// <summary>
        /// Join defaults: the length threshold is 20; statement and JOIN keyword indents take
        /// DEFAULT_PARAMETERS_INDENT_SIZE (5); join object, ON keyword and nested join indents take
        /// 0 through their private constants.
        /// </summary>
        public const int DefaultJoinsExceptFormatJoinsStatementMinLength = 20;
        public const int DefaultJoinsJoinStatementsFixedIndentSize = DEFAULT_PARAMETERS_INDENT_SIZE;
        public const int DefaultJoinsPlaceJoinObjectFixedIndentSize = DEFAULT_JOIN_OBJECT_INDENT_SIZE;
        public const int DefaultJoinsPlaceJoinKeywordFixedIndentSize = DEFAULT_PARAMETERS_INDENT_SIZE;
        public const int DefaultJoinsPlaceOnKeywordFixedIndentSize = DEFAULT_ON_KEYWORD_INDENT_SIZE;
        public const int DefaultJoinsPlaceNestedJoinStatementsFixedIndentSize = DEFAULT_JOIN_OBJECT_INDENT_SIZE;

        /// <summary>
        /// First-item indents for value, row value and parameter lists are 5; the variables list
        /// constant is 0.
        /// </summary>
        public const int DefaultValueListsFirstItemIndentSize = DEFAULT_PARAMETERS_INDENT_SIZE; 
        public const int DefaultValueListsRowValuesFirstItemIndentSize = DEFAULT_PARAMETERS_INDENT_SIZE;  
        public const int DefaultListsParametersFirstItemIndentSize = DEFAULT_PARAMETERS_INDENT_SIZE;      
        public const int DefaultListsVariablesFirstItemIndentSize = 0; 

        /// <summary>
        /// WHEN, THEN and ELSE share DEFAULT_KEYWORD_INDENT_SIZE, so each defaults to an indent of
        /// 4.
        /// </summary>
        public const int DefaultKeywordsIndentWhenSpaceCount = DEFAULT_KEYWORD_INDENT_SIZE;
        public const int DefaultKeywordsIndentThenSpaceCount = DEFAULT_KEYWORD_INDENT_SIZE;
        public const int DefaultKeywordsIndentElseSpaceCount = DEFAULT_KEYWORD_INDENT_SIZE;

        /// <summary>
        /// Indent of 1 used for SQL type alignment by both LoadDefaultSettings and Clear.
        /// </summary>
        public const int DefaultSQLTypesIndentSize = 1;

        /// <summary>
        /// 3 + 1 = 4; LoadDefaultSettings writes ConditionBodyStatementIndentSize as the literal 4,
        /// which equals this value.
        /// </summary>
        public const int DefaultConditionBodyStatementIndentSize = DEFAULT_INDENT_SIZE + 1;

        #endregion

        #region Variables

        /// <summary>
        /// Profile identity. LoadDefaultSettings fills name, description and author, Clear leaves
        /// all four of these fields untouched, and m_theme stays null unless the Theme setter or
        /// FromCSharpCode assigns it.
        /// </summary>
        string m_name = null;

        string m_description = null;

        string m_author = null;

        string m_theme = null;

        /// <summary>
        /// Space count behind the internal GeneralIndentSpacesCount getter. It has no setter, so
        /// only code inside this class changes it; Clear sets it to DEFAULT_INDENT_SPACES_COUNT
        /// (4).
        /// </summary>
        int m_generalIndentSpacesCount;

        int m_generalSpaceCountInTab;
        /// <summary>
        /// These initialisers run before the constructor body, which then overwrites most of the
        /// fields through LoadDefaultSettings.
        /// </summary>
        bool m_generalReplaceTabsWithSpaces = false;
        bool m_smartIndent = false;
        IndentType m_generalIndentType;
        bool m_generalAddSpacesAroundAssignmentOperators = false;
        bool m_expressionsAddSpacesAroundArithmeticOperators = false;
        bool m_expressionsAddSpacesAroundComparisonOperators = false;
        bool m_generalAddSpacesBeforeCommas = false;
        bool m_generalAddSpacesAfterCommas = false;
        bool m_generalRemoveUnnecessaryBrackets = false;
        bool m_generalRemoveBracketSystemName = false;
        bool m_generalAddStatementTerminator = false;
        bool m_generalEncloseIdentifiersInBrackets = false;
        bool m_generalEncloseColumnsInBrackets = false;
        bool m_generalQualifyObjectNames = false;
        bool m_generalWrapText = false;
        int m_generalCharactersToWrap;
        bool m_generalManageWhiteSpace = false;
        /// <summary>
        /// Which empty-line treatment applies while m_generalManageWhiteSpace is on; the two
        /// white-space Ex properties near the end test it against RemoveEmptyLines and
        /// ChangeSeveralEmptyLinesIntoOneEmptyLine.
        /// </summary>
        ManageWhiteSpaceType m_generalManageWhiteSpaceType;
        bool m_generalKeepEmptyLineAroundComments = false;
        bool m_generalKeepEmptyLineBeforeStatement = false;
        bool m_generalInsertEmptyLineBeforeEachStatement = false;
        bool m_generalKeepEmtyLinesBeforeAfterScript = false;
        bool m_sqlTypesFormatting = false;

        SqlTypesAlign m_sqlTypesAlign;

        int m_sqlTypesIndenSize;
        bool m_caseEnforceCapitalization = false;
        bool m_caseModifyKeywordCase = false;

        CaseType m_caseKeywordCase;
        /// <summary>
        /// Each case group pairs a modify flag, a CaseType and a proper offset. The offset setters
        /// reject values below 0, and both the initialiser and Clear use 0.
        /// </summary>
        int m_caseKeywordProperOffset = 0;
        bool m_caseModifyTypeCase = false;
        CaseType m_caseTypeCase;
        int m_caseTypeProperOffset = 0;
        bool m_caseModifySystemFunctionCase = false;
        CaseType m_caseSystemFunctionCase;
        int m_caseSystemFunctionProperOffset = 0;
        bool m_caseModifyIdentifierCase = false;
        CaseType m_caseIdentifierCase;
        int m_caseIdentifierProperOffset = 0;
        bool m_caseModifyVariableCase = false;
        CaseType m_caseVariableCase;
        int m_caseVariableProperOffset = 0;
        bool m_isUseCommentsOptions = false;
        bool m_commentsInsertLineBeforeBlockComment = false;
        bool m_commentsInsertLineAfterBlockComment = false;
        bool m_commentsAddRowOfCharacterToFirstLine = false;
        /// <summary>
        /// Character repeated in the row added to the first comment line; both LoadDefaultSettings
        /// and Clear set '*', as they do for the last-line counterpart below.
        /// </summary>
        char m_commentsAddRowToFirstLineCharacter;
        bool m_commentsAddRowOfCharacterToLastLine = false;
        char m_commentsAddRowToLastLineCharacter;
        bool m_commentsEnforceComments = false;
        /// <summary>
        /// Block or Line target used while m_commentsEnforceComments is on;
        /// CommentsAllCommentsToBlockEx and CommentsAllCommentsToLineEx each test one of the two
        /// values.
        /// </summary>
        EnforceCommentType m_commentsEnforceCommentType;
        bool m_commentsRemoveBlockComments = false;
        bool m_commentsRemoveLineComments = false;

        /// <summary>
        /// Arithmetic operator settings: a master format flag, an optional length threshold,
        /// placement of the operation on a new line with an indent type and size, and the layout of
        /// subsequent operands over several lines. The comparison and logical groups below repeat
        /// this shape.
        /// </summary>
        bool m_operationsArithmeticFormat = false;
        bool m_operationsArithmeticExceptIfOperationLengthIsLess = false;
        int m_operationsArithmeticExceptCharactersCount = 0;
        bool m_operationsArithmeticMoveOperationOnNewLine = false;
        ExpressionFirstOperandIndentType m_operationsArithmeticOperationIndentType;
        int m_operationsArithmeticOperationIndent;
        bool m_operationsArithmeticShowOnMultipleLines = false;
        ArithmeticSubsequentOperandsPositionType m_operationsArithmeticShowOnMultipleLinesPositionType;

        bool m_operationsComparisonFormat = false;
        bool m_operationsComparisonExceptIfOperationLengthIsLess = false;
        int m_operationsComparisonExceptCharactersCount = 0;
        bool m_operationsComparisonMoveOperationOnNewLine = false;
        /// <summary>
        /// Comparison's first-operand indent type, the counterpart of
        /// m_operationsArithmeticOperationIndentType; it is exposed as
        /// OperationsComparisonMoveOperationOnNewLineType.
        /// </summary>
        ExpressionFirstOperandIndentType m_operationsComparisonMoveOperationOnNewLineType;
        int m_operationsComparisonOperationIndent;
        bool m_operationsComparisonShowOnMultipleLines = false;
        ArithmeticSubsequentOperandsPositionType m_operationsComparisonShowOnMultipleLinesPositionType;

        bool m_operationsLogicalFormat = false;
        bool m_operationsLogicalExceptIfOperationLengthIsLess = false;
        int m_operationsLogicalExceptCharactersCount = 0;
        bool m_operationsLogicalMoveOperationOnNewLine = false;
        ExpressionFirstOperandIndentType m_operationsLogicalOperationIndentType;
        int m_operationsLogicalOperationIndent = 0;
        bool m_operationsLogicalShowOnMultipleLines = false;
        /// <summary>
        /// All three operator groups use ArithmeticSubsequentOperandsPositionType for their
        /// multi-line layout.
        /// </summary>
        ArithmeticSubsequentOperandsPositionType m_operationsLogicalShowOnMultipleLinesPositionType;

        /// <summary>
        /// Per-kind list and parenthesis settings, created once at field initialisation.
        /// LoadDefaultSettings and Clear empty and refill these same collection objects instead of
        /// creating new ones, so code holding a reference obtained from ListOptions or
        /// ParenthesisOptions sees the refilled entries.
        /// </summary>
        ListFormattingOptionsList m_listsOptions = new ListFormattingOptionsList();
        ParenthesisTypeOptionsList m_parenthesisOptions = new ParenthesisTypeOptionsList();

        /// <summary>
        /// Data statement settings: a master flag, an optional minimum length, and for FROM, WHERE,
        /// ORDER BY and SET a new-line flag, an indent type and a fixed indent size. The Ex
        /// properties near the end combine each new-line flag with m_queriesFormatDataStatements.
        /// </summary>
        bool m_queriesFormatDataStatements = false;
        bool m_queriesFormatDataStatementsExceptWithLength = false;
        int m_queriesFormatDataStatementsMinLength;
        bool m_queriesPlaceFromOnNewLine = false;
        FromIndentType m_queriesPlaceFromIndentType;
        int m_queriesPlaceFromFixedIndentSize;
        bool m_queriesPlaceWhereOnNewLine = false;
        WhereIndentType m_queriesPlaceWhereIndentType;
        int m_queriesPlaceWhereFixedIndentSize;
        bool m_queriesPlaceOrderByOnNewLine = false;
        OrderByIndentType m_queriesPlaceOrderByIndentType;
        int m_queriesPlaceOrderByFixedIndentSize;
        bool m_queriesPlaceSetOnNewLine = false;
        SetIndentType m_queriesPlaceSetIndentType;
        int m_queriesPlaceSetFixedIndentSize;
        bool m_queriesAliasesAlignAllAliasNames = false;
        bool m_queriesAliasesAlwaysUseAsForAliases = false;
        bool m_queriesAliasesPlaceAsOnNewLine = false;
        AsIndentType m_queriesAliasesPlaceAsIndentType;
        int m_queriesAliasesPlaceAsFixedIndentSize;
        bool m_queriesOtherAlwaysUseIntoInInsertStatements = false;
        bool m_alignSelectWithInsert = false;

        /// <summary>
        /// Join layout settings. The three join object fields are reached through properties whose
        /// names end in 2, and m_joinsJoinKeywordPlacement through JoinsJoinKeywordAlignment, so
        /// the text produced by GetCSharpCode uses those property names.
        /// </summary>
        bool m_joinsFormatJoinStatements = false;
        bool m_joinsExceptFormatJoinsStatementWithLength = false;
        int m_joinsExceptFormatJoinsStatementMinLength;
        bool m_joinsMoveJoinOperationToNewLine = false;
        JoinStatementsIndentType m_joinsJoinStatementsIndentType;
        int m_joinsJoinStatementsFixedIndentSize;
        bool m_joinsPlaceJoinObjectOnNewLine = false;
        bool m_joinsPlaceJoinObjectIndent = false;
        int m_joinsPlaceJoinObjectFixedIndentSize;
        bool m_joinsPlaceJoinKeywordOnNewLine = false;
        bool m_joinsPlaceJoinKeywordIndent = false;
        int m_joinsPlaceJoinKeywordFixedIndentSize;
        JoinKeywordAlignment m_joinsJoinKeywordPlacement; 
        bool m_joinsPlaceOnKeywordOnNewLine = false;
        OnKeywordIndentType m_joinsPlaceOnKeywordIndentType;
        /// <summary>
        /// Separate on/off flag for a fixed ON keyword indent, kept next to the OnKeywordIndentType
        /// choice; the two are stored and copied independently.
        /// </summary>
        bool m_joinsPlaceOnKeywordFixedIndent = false;
        int m_joinsPlaceOnKeywordFixedIndentSize;
        bool m_joinsPlaceNestedJoinStatementsOnSeparateLines = false;
        NestedJoinStatementsIndentType m_joinsPlaceNestedJoinStatementsIndentType;
        int m_joinsPlaceNestedJoinStatementsFixedIndentSize;
        bool m_joinsPlaceNestedJoinStatementsFixedIndent = false;

        /// <summary>
        /// Body placement for definitions: on a new line, optionally indented by
        /// m_definitionsPlaceBodyOnNewLineIndentSize.
        /// </summary>
        bool m_definitionsPlaceBodyOnNewLine = false;
        bool m_definitionsPlaceBodyOnNewLineIndent = false;
        int m_definitionsPlaceBodyOnNewLineIndentSize = 0;

        /// <summary>
        /// WHEN, THEN and ELSE each have a new-line flag, an indent flag and a space count; the Ex
        /// properties near the end count an indent flag only when its new-line flag is also set.
        /// </summary>
        bool m_keywordsPlaceWhenOnNewLine = false;
        bool m_keywordsIndentWhen = false;
        int m_keywordsIndentWhenSpaceCount;
        bool m_keywordsPlaceThenOnNewLine = false;
        bool m_keywordsIndentThen = false;
        int  m_keywordsIndentThenSpaceCount;
        bool m_keywordsPlaceElseOnNewLine = false;
        bool m_keywordsIndentElse = false;
        int m_keywordsIndentElseSpaceCount;
        /// <summary>
        /// BEGIN/END insertion for IF and CREATE PROC, plus indent flags and counts for the
        /// keywords themselves and for the code within them.
        /// </summary>
        bool m_keywordsAlwaysUseBeginAndEndInIfStatement = false;
        bool m_keywordsAlwaysUseBeginAndEndInCreateProc = false;
        bool m_keywordsIndentBeginEnd = false;
        bool m_keywordsIndentWithinBeginEnd = false;
        int m_keywordsIndentBeginEndSpaceCount;
        int m_keywordsIndentWithinBeginEndSpaceCount;
        /// <summary>
        /// Indent for statements in a condition body; Clear turns the flag off but leaves the size
        /// as it was.
        /// </summary>
        bool m_conditionBodyStatementIndent = false;
        int m_conditionBodyStatementIndentSize;
        #endregion

        #region Constructors
        /// <summary>
        /// Starts every instance from the built-in profile. No other constructor exists, so
        /// FromCSharpCode and GetCSharpCode also pass through LoadDefaultSettings before they call
        /// Clear.
        /// </summary>
        public FormattingOptions()
        {
            LoadDefaultSettings();
        }

        /// <summary>
        /// Builds a profile from text in the form GetCSharpCode writes: statements separated by
        /// ';', each of the form Name = Value. Settings are applied over a cleared instance, so
        /// anything the text does not mention keeps Clear's value, or the LoadDefaultSettings value
        /// for fields Clear leaves alone. For example, GeneralWrapText = true; yields a cleared
        /// profile whose GeneralWrapText is true. cSharpCode must not be null, because Trim is
        /// called on it first.
        /// </summary>
        public static FormattingOptions FromCSharpCode(string cSharpCode)
        {
            FormattingOptions tmpFormatOptions = new FormattingOptions();
            // Clear sets the same baseline that GetCSharpCode compares against, so only the
            // differences recorded in the text need to be applied.
            tmpFormatOptions.Clear();

            // Empty or all-whitespace input skips parsing and returns the cleared instance as it
            // is.
            if (false == string.Equals(cSharpCode.Trim(), string.Empty))
            {
                string[] splitCSharpCode = cSharpCode.Split(';');

                if (splitCSharpCode.Length > 0)
                {
                    // Trimming removes the Environment.NewLine that GetCSharpCode writes after
                    // each ';', along with any other surrounding spaces.
                    for (int i = 0; i < splitCSharpCode.Length; i++)
                    {
                        splitCSharpCode[i] = splitCSharpCode[i].Trim();
                    }

                    int lastProperty = 0;
                    // Text that ends with ';' leaves an empty last segment after the split, and
                    // lastProperty = 1 keeps the loop from processing it. For "A = 1;B = 2;" the
                    // split gives three segments, the last one empty, so two are processed; text
                    // without a final ';' has its last segment processed too.
                    if (string.Equals(splitCSharpCode[splitCSharpCode.Length - 1], string.Empty)) 
                    {
                        lastProperty = 1;
                    }

                    for (int i = 0; i < splitCSharpCode.Length - lastProperty; i++)
                    {
                        // Each processed segment must contain '=' so that splitNameValue[1] exists
                        // below.
                        string[] splitNameValue = splitCSharpCode[i].Split('=');

                        splitNameValue[0] = splitNameValue[0].Trim();

                        // A prefix such as "ListOptions[ListType.Columns]." selects the nested
                        // entry the setting belongs to; the prefix up to ']' is then dropped.
                        object target = tmpFormatOptions;
                        if (splitNameValue[0].StartsWith("ListOptions[") || splitNameValue[0].StartsWith("ParenthesisOptions["))
                        {
                            // Worked example for ListOptions[ListType.Columns].FormatList: the
                            // substring before ']' is "ListOptions[ListType.Columns"; removing
                            // through its last '.' leaves "Columns", which Enum.Parse turns into
                            // ListType.Columns. An unknown kind name makes Enum.Parse throw
                            // ArgumentException.
                            string key = splitNameValue[0].Substring(0, splitNameValue[0].IndexOf(']'));
                            key = key.Remove(0, key.LastIndexOf('.') + 1);
                            if (splitNameValue[0].StartsWith("ListOptions["))
                            {
                                // The entry returned by the collection's indexer becomes the
                                // target of the reflection lookup and property set below.
                                target = tmpFormatOptions.ListOptions[(ListType)Enum.Parse(typeof(ListType), key)];
                            }
                            else
                            {
                                target = tmpFormatOptions.ParenthesisOptions[(ParenthesisTypes)Enum.Parse(typeof(ParenthesisTypes), key)];
                            }
                            // Removing through ']' turns
                            // "ListOptions[ListType.Columns].FormatList" into ".FormatList"; the
                            // leading '.' is stripped by the next step.
                            splitNameValue[0] = splitNameValue[0].Remove(0, splitNameValue[0].IndexOf(']') + 1);
                        }

                        if (splitNameValue[0].Contains("."))
                        {
                            // Drops everything through the first '.', so ".FormatList" becomes
                            // "FormatList" and a qualified name such as "options.GeneralWrapText"
                            // becomes "GeneralWrapText". A name with further dots keeps everything
                            // after the first one.
                            splitNameValue[0] = splitNameValue[0].Remove(0, splitNameValue[0].IndexOf('.') + 1);
                        }

                        splitNameValue[1] = splitNameValue[1].Trim();

                        // Everything up to the last '.' is dropped from an unquoted value, which
                        // turns an enum form such as "IndentType.Spaces" into "Spaces" for the
                        // converter. Quoted string values are kept whole.
                        if (splitNameValue[1].Contains(".") && false == splitNameValue[1].StartsWith("\""))
                        {
                            // For "CaseType.Upper" the last '.' is at index 8, so Remove(0, 9)
                            // leaves "Upper". A quoted value such as "My.Profile" keeps its '.'
                            // because the test above excludes values starting with a double quote.
                            splitNameValue[1] = splitNameValue[1].Remove(0, splitNameValue[1].LastIndexOf('.') + 1);
                        }

                        // Strips the quotes around char and string values, so '*' becomes * and
                        // "SelsaRen" becomes SelsaRen, ready for the type converter.
                        splitNameValue[1] = splitNameValue[1].Replace("'", "");
                        splitNameValue[1] = splitNameValue[1].Replace("\"", ""); 

                        // Looks the name up among the public instance properties of the target,
                        // matching case exactly; internal members such as the Ex properties are
                        // therefore never found.
                        System.Reflection.PropertyInfo propInfo = target.GetType().GetProperty(splitNameValue[0], BindingFlags.Public | BindingFlags.Instance);

                        // Unknown names and properties without a setter are skipped silently
                        // rather than reported.
                        if (null != propInfo && propInfo.CanWrite)
                        {
                            // The property type's converter parses the text: true or false for
                            // bool, digits for int, a member name such as Upper for an enum, a
                            // single character for char. Text the converter cannot parse makes
                            // ConvertFrom throw, which ends the whole parse.
                            object value = System.ComponentModel.TypeDescriptor.GetConverter(propInfo.PropertyType).ConvertFrom(splitNameValue[1]);
                            // PropertyInfo.SetValue runs the setter; an exception raised there,
                            // such as the ArgumentOutOfRangeException from a negative
                            // ...ProperOffset value, reaches the caller wrapped in
                            // TargetInvocationException.
                            propInfo.SetValue(target, value, null);
                        }
                    }
                }
            }
            // When every name was unknown the result is simply the cleared profile.
            return tmpFormatOptions;
        }

        /// <summary>
        /// Resets the profile to the built-in defaults. It first rebuilds the list and parenthesis
        /// collections with one fresh entry per kind, then looks each entry up again with Get and
        /// configures it, skipping any kind for which Get returns null. Scalar settings are written
        /// through their public properties.
        /// </summary>
        public void LoadDefaultSettings()
        {
            m_listsOptions.Clear();

            // One new entry, built for its own kind, is added per ListType member.
            foreach (ListType item in Enum.GetValues(typeof(ListType)))
            {
                m_listsOptions.Add(item, new ListFormattingOptions(item));
            }

            m_parenthesisOptions.ClearOptions();

            // Parenthesis entries are built only for
            // ParenthesisTypeOptionsList.AllowedParenthesisTypes, not for every ParenthesisTypes
            // member; CopySettings, Clear and ReflectiveEquals loop over the same set.
            foreach (ParenthesisTypes item in ParenthesisTypeOptionsList.AllowedParenthesisTypes)
            {
                m_parenthesisOptions.Add(item, new ParenthesisTypeOptions(item));
            }

            // Identity of the built-in profile; Clear keeps these values, so a cleared instance is
            // still named SelsaRen.
            Name = "SelsaRen";
            
            Description = "Default SelsaRen Refactor profile made for easier code reading";

            Author = "SelsaRen";


            #region General
            // General defaults: space indentation, no wrapping, spaces around assignment,
            // arithmetic and comparison operators, a space after but not before commas, and a
            // statement terminator added.
            GeneralIndentType = IndentType.Spaces;

            GeneralReplaceTabsWithSpaces = false;

            GeneralSpaceCountInTab = FormattingOptions.DefaultGeneralSpaceCountInTab;

            GeneralWrapText = false;

            GeneralCharactersToWrap = FormattingOptions.DefaultGeneralCharactersToWrap;

            ExpressionsAddSpacesAroundArithmeticOperators = true;

            GeneralAddSpacesAroundAssignmentOperators = true;

            ExpressionsAddSpacesAroundComparisonOperators = true;

            GeneralAddSpacesAfterCommas = true;

            GeneralAddSpacesBeforeCommas = false;

            // White-space management on with RemoveEmptyLines, so GeneralRemoveEmptyLinesEx reads
            // true and GeneralChangeSeveralEmptyLinesIntoOneEmptyLineEx reads false.
            GeneralManageWhiteSpace = true;

            GeneralManageWhiteSpaceType = Enums.ManageWhiteSpaceType.RemoveEmptyLines;

            GeneralKeepEmptyLineAroundComments = true;

            GeneralKeepEmptyLineBeforeStatement = false;

            GeneralInsertEmptyLineBeforeEachStatement = false;

            // Written to the field directly; the GeneralKeepEmptyLinesBeforeAfterScript property
            // stores to the same field, so the effect is the same.
            m_generalKeepEmtyLinesBeforeAfterScript = false;

            GeneralRemoveUnnecessaryBrackets = false;

            GeneralRemoveBracketsSystemName = false;

            GeneralAddStatementTerminator = true;

            GeneralEncloseIdentifiersInBrackets = false;

            GeneralEncloseColumnsInBrackets = false;

            GeneralQualifyObjectNames = false;

            #endregion

            #region Lists
            #region Columns
            // Columns list: formatted, first item kept on the keyword's line, every item on its
            // own line with the comma after it. With these values
            // ListsColumnsSubsequentItemsOnNewLineEx reads true and
            // ListsColumnsFirstItemOnNewLineEx reads false.
            ListFormattingOptions listColumns = ListOptions.Get(ListType.Columns);

            if (null != listColumns)
            {
                listColumns.FormatList = true;
                listColumns.PlaceListOnNewLine = false;
                listColumns.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                listColumns.FirstItemIndentSize = FormattingOptions.DefaultListsColumnsFirstItemIndentSize;
                listColumns.PlaceEachItemOnSeparateLine = true;
                listColumns.CommaPosition = CommaPosition.AfterItem;
                listColumns.DoNotIndentComma = false;
            }
            #endregion

            #region Assignments
            // Assignments are the only list kind here whose list starts on a new line
            // (PlaceListOnNewLine = true); the other kinds keep it on the keyword's line.
            ListFormattingOptions listAssignments = ListOptions.Get(ListType.Assignments);

            if (null != listAssignments)
            {
                listAssignments.FormatList = true;
                listAssignments.PlaceListOnNewLine = true;
                listAssignments.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                listAssignments.FirstItemIndentSize = FormattingOptions.DEFAULT_INDENT_SIZE;
                listAssignments.PlaceEachItemOnSeparateLine = true;
                listAssignments.CommaPosition = CommaPosition.AfterItem;
                listAssignments.DoNotIndentComma = false;
            }    
            #endregion

            #region Tables
            ListFormattingOptions listTables = ListOptions.Get(ListType.Tables);

            if (null != listTables)
            {
                listTables.FormatList = true;
                listTables.PlaceListOnNewLine = false;
                listTables.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                listTables.FirstItemIndentSize = FormattingOptions.DEFAULT_INDENT_SIZE;
                listTables.PlaceEachItemOnSeparateLine = true;
                listTables.CommaPosition = CommaPosition.AfterItem;
                listTables.DoNotIndentComma = false;
            }    
            #endregion

            #region Values
            // Values and parameters use a first-item indent of 5, where columns, assignments,
            // tables and row values use 3.
            ListFormattingOptions listValues = ListOptions.Get(ListType.Values);

            if (null != listValues)
            {
                listValues.FormatList = true;
                listValues.PlaceListOnNewLine = false;
                listValues.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                listValues.FirstItemIndentSize = FormattingOptions.DefaultValueListsFirstItemIndentSize;
                listValues.PlaceEachItemOnSeparateLine = true;
                listValues.CommaPosition = CommaPosition.AfterItem;
                listValues.DoNotIndentComma = false;
            }    
            #endregion

            #region Parameters
            ListFormattingOptions listParameters = ListOptions.Get(ListType.Parameters);

            if (null != listParameters)
            {
                listParameters.FormatList = true;
                listParameters.PlaceListOnNewLine = false;
                listParameters.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                listParameters.FirstItemIndentSize = FormattingOptions.DefaultListsParametersFirstItemIndentSize;
                listParameters.PlaceEachItemOnSeparateLine = true;
                listParameters.CommaPosition = CommaPosition.AfterItem;
                listParameters.DoNotIndentComma = false;
            }    
            #endregion

            #region RowValues
            // Row values are configured on the ListType.MultiRowValues entry.
            ListFormattingOptions listRowValues = ListOptions.Get(ListType.MultiRowValues);

            if (null != listRowValues)
            {
                listRowValues.FormatList = true;
                listRowValues.PlaceListOnNewLine = false;
                listRowValues.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                listRowValues.FirstItemIndentSize = FormattingOptions.DEFAULT_INDENT_SIZE;
                listRowValues.PlaceEachItemOnSeparateLine = true;
                listRowValues.CommaPosition = CommaPosition.AfterItem;
                listRowValues.DoNotIndentComma = false;
            }    
            #endregion

            #region Variables
            // Variables and WHERE IN values keep all items on one line
            // (PlaceEachItemOnSeparateLine = false); every other list kind here puts each item on
            // its own line. Variables get a first-item indent of 5, WHERE IN values 3.
            ListFormattingOptions listVariables = ListOptions.Get(ListType.Variables);

            if (null != listVariables)
            {
                listVariables.FormatList = true;
                listVariables.PlaceListOnNewLine = false;
                listVariables.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                listVariables.FirstItemIndentSize = FormattingOptions.DefaultListsParametersFirstItemIndentSize;
                listVariables.PlaceEachItemOnSeparateLine = false;
                listVariables.CommaPosition = CommaPosition.AfterItem;
                listVariables.DoNotIndentComma = false;
            }    
            #endregion

            #region Where In
            ListFormattingOptions listWhereInValues = ListOptions.Get(ListType.WhereInValues);

            if (null != listWhereInValues)
            {
                listWhereInValues.FormatList = true;
                listWhereInValues.PlaceListOnNewLine = false;
                listWhereInValues.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                listWhereInValues.FirstItemIndentSize = FormattingOptions.DefaultListsWhereInValuesListFirstItemIndentSize;
                listWhereInValues.PlaceEachItemOnSeparateLine = false;
                listWhereInValues.CommaPosition = CommaPosition.AfterItem;
                listWhereInValues.DoNotIndentComma = false;
            }    
            #endregion
            #endregion

            #region Parenthesis
            #region Nothing
            // Parenthesis defaults. Every kind has formatting on and no spaces inside or outside.
            // The Nothing, Arithmetic and Comparison kinds keep the opening, closing and enclosed
            // code where they are and differ only in the indent types stored for when moving is
            // switched on.
            ParenthesisTypeOptions parenthesisNothing = ParenthesisOptions.Get(ParenthesisTypes.Nothing);

            if (null != parenthesisNothing)
            {
                parenthesisNothing.FormatParenthesisOnOff = true;
                parenthesisNothing.AddSpaceInsideParenthesis = false;
                parenthesisNothing.AddSpaceOutsideParenthesis = false;
                parenthesisNothing.DontMoveToNewLineIfNoNewLinesInBetween = false;
                parenthesisNothing.DontFormatIfNested = false;
                parenthesisNothing.OpeningParenthesisMoveToNewLineOnOff = false;
                parenthesisNothing.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.AlignWithKeyword;
                parenthesisNothing.OpeningParenthesisMoveToNewLineIndentSize = DefaultGeneralOpeningParenthesisFixedIndentSize;
                parenthesisNothing.ClosingParenthesisMoveToNewLineOnOff = false;
                parenthesisNothing.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignWithOpeningParenthesis;
                parenthesisNothing.ClosingParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
                parenthesisNothing.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                parenthesisNothing.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                parenthesisNothing.CodeBetweenParenthesisMoveToNewLineIndentSize = DefaultGeneralOpeningParenthesisFixedIndentSize;
            }
            #endregion

            #region Arithmetic
            ParenthesisTypeOptions parenthesisArithmetic = ParenthesisOptions.Get(ParenthesisTypes.Arithmetic);

            if (null != parenthesisArithmetic)
            {
                parenthesisArithmetic.FormatParenthesisOnOff = true;
                parenthesisArithmetic.AddSpaceInsideParenthesis = false;
                parenthesisArithmetic.AddSpaceOutsideParenthesis = false;
                parenthesisArithmetic.DontMoveToNewLineIfNoNewLinesInBetween = false;
                parenthesisArithmetic.DontFormatIfNested = false;
                parenthesisArithmetic.OpeningParenthesisMoveToNewLineOnOff = false;
                parenthesisArithmetic.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.PlaceAtSamePosition;
                parenthesisArithmetic.OpeningParenthesisMoveToNewLineIndentSize = DefaultGeneralOpeningParenthesisFixedIndentSize;
                parenthesisArithmetic.ClosingParenthesisMoveToNewLineOnOff = false;
                parenthesisArithmetic.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignToEndOfPreviousLine;
                parenthesisArithmetic.ClosingParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
                parenthesisArithmetic.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                parenthesisArithmetic.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                parenthesisArithmetic.CodeBetweenParenthesisMoveToNewLineIndentSize = DefaultGeneralOpeningParenthesisFixedIndentSize;
            }
            #endregion

            #region Comparison
            ParenthesisTypeOptions parenthesisComparison = ParenthesisOptions.Get(ParenthesisTypes.Comparison);

            if (null != parenthesisComparison)
            {
                parenthesisComparison.FormatParenthesisOnOff = true;
                parenthesisComparison.AddSpaceInsideParenthesis = false;
                parenthesisComparison.AddSpaceOutsideParenthesis = false;
                parenthesisComparison.DontMoveToNewLineIfNoNewLinesInBetween = false;
                parenthesisComparison.DontFormatIfNested = false;
                parenthesisComparison.OpeningParenthesisMoveToNewLineOnOff = false;
                parenthesisComparison.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.PlaceAtSamePosition;
                parenthesisComparison.OpeningParenthesisMoveToNewLineIndentSize = DefaultGeneralOpeningParenthesisFixedIndentSize;
                parenthesisComparison.ClosingParenthesisMoveToNewLineOnOff = false;
                parenthesisComparison.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignToEndOfPreviousLine;
                parenthesisComparison.ClosingParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
                parenthesisComparison.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                parenthesisComparison.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                parenthesisComparison.CodeBetweenParenthesisMoveToNewLineIndentSize = DefaultGeneralOpeningParenthesisFixedIndentSize;
            }
            #endregion

            #region Logical
            // Logical parentheses also stay in place, but store Fixed indent types for the opening
            // parenthesis and the enclosed code, each with size 3.
            ParenthesisTypeOptions parenthesisLogical = ParenthesisOptions.Get(ParenthesisTypes.Logical);

            if (null != parenthesisLogical)
            {
                parenthesisLogical.FormatParenthesisOnOff = true;
                parenthesisLogical.AddSpaceInsideParenthesis = false;
                parenthesisLogical.AddSpaceOutsideParenthesis = false;
                parenthesisLogical.DontMoveToNewLineIfNoNewLinesInBetween = false;
                parenthesisLogical.DontFormatIfNested = false;
                parenthesisLogical.OpeningParenthesisMoveToNewLineOnOff = false;
                parenthesisLogical.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.Fixed;
                parenthesisLogical.OpeningParenthesisMoveToNewLineIndentSize = DefaultGeneralOpeningParenthesisFixedIndentSize;
                parenthesisLogical.ClosingParenthesisMoveToNewLineOnOff = false;
                parenthesisLogical.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignWithOpeningParenthesis;
                parenthesisLogical.ClosingParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
                parenthesisLogical.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                parenthesisLogical.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.Fixed;
                parenthesisLogical.CodeBetweenParenthesisMoveToNewLineIndentSize = DefaultGeneralOpeningParenthesisFixedIndentSize;
            }
            #endregion

            #region Columns
            // Columns, values and WHERE IN parentheses move both parentheses to new lines, the
            // opening one at a Fixed indent of 0 and the closing one aligned with it, and set
            // DontMoveToNewLineIfNoNewLinesInBetween. The enclosed code keeps its line, with a
            // Fixed indent of 4 stored for it.
            ParenthesisTypeOptions parenthesisColumns = ParenthesisOptions.Get(ParenthesisTypes.Columns);

            if (null != parenthesisColumns)
            {
                parenthesisColumns.FormatParenthesisOnOff = true;
                parenthesisColumns.AddSpaceInsideParenthesis = false;
                parenthesisColumns.AddSpaceOutsideParenthesis = false;
                parenthesisColumns.DontMoveToNewLineIfNoNewLinesInBetween = true;
                parenthesisColumns.DontFormatIfNested = false;
                parenthesisColumns.OpeningParenthesisMoveToNewLineOnOff = true;
                parenthesisColumns.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.Fixed;
                parenthesisColumns.OpeningParenthesisMoveToNewLineIndentSize = 0;
                parenthesisColumns.ClosingParenthesisMoveToNewLineOnOff = true;
                parenthesisColumns.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignWithOpeningParenthesis;
                parenthesisColumns.ClosingParenthesisMoveToNewLineIndentSize = FormattingOptions.DEFAULT_INDENT_SIZE;
                parenthesisColumns.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                parenthesisColumns.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.Fixed;
                parenthesisColumns.CodeBetweenParenthesisMoveToNewLineIndentSize = FormattingOptions.DEFAULT_INDENT_SIZE + 1;
            }
            #endregion

            #region Values
            ParenthesisTypeOptions parenthesisValues = ParenthesisOptions.Get(ParenthesisTypes.Values);

            if (null != parenthesisValues)
            {
                parenthesisValues.FormatParenthesisOnOff = true;
                parenthesisValues.AddSpaceInsideParenthesis = false;
                parenthesisValues.AddSpaceOutsideParenthesis = false;
                parenthesisValues.DontMoveToNewLineIfNoNewLinesInBetween = true;
                parenthesisValues.DontFormatIfNested = false;
                parenthesisValues.OpeningParenthesisMoveToNewLineOnOff = true;
                parenthesisValues.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.Fixed;
                parenthesisValues.OpeningParenthesisMoveToNewLineIndentSize = 0;
                parenthesisValues.ClosingParenthesisMoveToNewLineOnOff = true;
                parenthesisValues.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignWithOpeningParenthesis;
                parenthesisValues.ClosingParenthesisMoveToNewLineIndentSize = FormattingOptions.DEFAULT_INDENT_SIZE;
                parenthesisValues.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                parenthesisValues.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.Fixed;
                parenthesisValues.CodeBetweenParenthesisMoveToNewLineIndentSize = FormattingOptions.DEFAULT_INDENT_SIZE + 1;
            }
            #endregion

            #region Where In
            ParenthesisTypeOptions parenthesisWhereIn = ParenthesisOptions.Get(ParenthesisTypes.WhereInValues);

            if (null != parenthesisWhereIn)
            {
                parenthesisWhereIn.FormatParenthesisOnOff = true;
                parenthesisWhereIn.AddSpaceInsideParenthesis = false;
                parenthesisWhereIn.AddSpaceOutsideParenthesis = false;
                parenthesisWhereIn.DontMoveToNewLineIfNoNewLinesInBetween = true;
                parenthesisWhereIn.DontFormatIfNested = false;
                parenthesisWhereIn.OpeningParenthesisMoveToNewLineOnOff = true;
                parenthesisWhereIn.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.Fixed;
                parenthesisWhereIn.OpeningParenthesisMoveToNewLineIndentSize = 0;
                parenthesisWhereIn.ClosingParenthesisMoveToNewLineOnOff = true;
                parenthesisWhereIn.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignWithOpeningParenthesis;
                parenthesisWhereIn.ClosingParenthesisMoveToNewLineIndentSize = FormattingOptions.DEFAULT_INDENT_SIZE;
                parenthesisWhereIn.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                parenthesisWhereIn.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.Fixed;
                parenthesisWhereIn.CodeBetweenParenthesisMoveToNewLineIndentSize = FormattingOptions.DEFAULT_INDENT_SIZE + 1;
            }
            #endregion

            #region NestedSelect
            // Nested select is the only kind that also moves the enclosed code to a new line
            // (indent 4), and the only kind that moves its parentheses while leaving
            // DontMoveToNewLineIfNoNewLinesInBetween off; its closing parenthesis uses a Fixed
            // indent of 0.
            ParenthesisTypeOptions parenthesisNestedSelect = ParenthesisOptions.Get(ParenthesisTypes.NestedSelect);

            if (null != parenthesisNestedSelect)
            {
                parenthesisNestedSelect.FormatParenthesisOnOff = true;
                parenthesisNestedSelect.AddSpaceInsideParenthesis = false;
                parenthesisNestedSelect.AddSpaceOutsideParenthesis = false;
                parenthesisNestedSelect.DontMoveToNewLineIfNoNewLinesInBetween = false;
                parenthesisNestedSelect.DontFormatIfNested = false;
                parenthesisNestedSelect.OpeningParenthesisMoveToNewLineOnOff = true;
                parenthesisNestedSelect.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.Fixed;
                parenthesisNestedSelect.OpeningParenthesisMoveToNewLineIndentSize = 0;
                parenthesisNestedSelect.ClosingParenthesisMoveToNewLineOnOff = true;
                parenthesisNestedSelect.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.Fixed;
                parenthesisNestedSelect.ClosingParenthesisMoveToNewLineIndentSize = 0;
                parenthesisNestedSelect.CodeBetweenParenthesisMoveToNewLineOnOff = true;
                parenthesisNestedSelect.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.Fixed;
                parenthesisNestedSelect.CodeBetweenParenthesisMoveToNewLineIndentSize = FormattingOptions.DEFAULT_INDENT_SIZE + 1;
            }
            #endregion

            #region Parameters
            // Parameters and assignments match the columns setup except that the closing
            // parenthesis gets a Fixed indent of 0 instead of aligning with the opening one.
            ParenthesisTypeOptions parenthesisParameters = ParenthesisOptions.Get(ParenthesisTypes.Parameters);

            if (null != parenthesisParameters)
            {
                parenthesisParameters.FormatParenthesisOnOff = true;
                parenthesisParameters.AddSpaceInsideParenthesis = false;
                parenthesisParameters.AddSpaceOutsideParenthesis = false;
                parenthesisParameters.DontMoveToNewLineIfNoNewLinesInBetween = true;
                parenthesisParameters.DontFormatIfNested = false;
                parenthesisParameters.OpeningParenthesisMoveToNewLineOnOff = true;
                parenthesisParameters.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.Fixed;
                parenthesisParameters.OpeningParenthesisMoveToNewLineIndentSize = 0;
                parenthesisParameters.ClosingParenthesisMoveToNewLineOnOff = true;
                parenthesisParameters.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.Fixed;
                parenthesisParameters.ClosingParenthesisMoveToNewLineIndentSize = 0;
                parenthesisParameters.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                parenthesisParameters.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.Fixed;
                parenthesisParameters.CodeBetweenParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE + 1;
            }
            #endregion

            #region Assignments
            ParenthesisTypeOptions parenthesisAssignments = ParenthesisOptions.Get(ParenthesisTypes.Assignments);

            if (null != parenthesisAssignments)
            {
                parenthesisAssignments.FormatParenthesisOnOff = true;
                parenthesisAssignments.AddSpaceInsideParenthesis = false;
                parenthesisAssignments.AddSpaceOutsideParenthesis = false;
                parenthesisAssignments.DontMoveToNewLineIfNoNewLinesInBetween = true;
                parenthesisAssignments.DontFormatIfNested = false;
                parenthesisAssignments.OpeningParenthesisMoveToNewLineOnOff = true;
                parenthesisAssignments.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.Fixed;
                parenthesisAssignments.OpeningParenthesisMoveToNewLineIndentSize = 0;
                parenthesisAssignments.ClosingParenthesisMoveToNewLineOnOff = true;
                parenthesisAssignments.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.Fixed;
                parenthesisAssignments.ClosingParenthesisMoveToNewLineIndentSize = 0;
                parenthesisAssignments.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                parenthesisAssignments.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.Fixed;
                parenthesisAssignments.CodeBetweenParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE + 1;
            }
            #endregion
            #endregion

            #region SQL Types
            // SQL type formatting on, aligned left with an indent of 1.
            SqlTypesFormatting = true;
            SqlTypeAlign = SqlTypesAlign.Left;
            SqlTypesIndenSize = FormattingOptions.DefaultSQLTypesIndentSize;
            #endregion

            #region Case
            // Keywords, types and system functions are upper-cased; identifier and variable case
            // is left alone, with Lower stored for when their modify flags are turned on.
            CaseEnforceCapitalization = true;

            CaseModifyKeywordCase = true;

            CaseKeywordCase = CaseType.Upper;

            CaseModifyTypeCase = true;

            CaseTypeCase = CaseType.Upper;

            CaseModifyIdentifierCase = false;

            CaseIdentifierCase = CaseType.Lower;

            CaseModifySystemFunctionCase = true;

            CaseSystemFunctionCase = CaseType.Upper;

            CaseModifyVariableCase = false;

            CaseVariableCase = CaseType.Lower;
            #endregion

            #region Comments
            // Comment options are on as a group, with an empty line inserted before and after
            // block comments; rows of '*' are stored but not enabled, and enforcing or removing
            // comments is off. With these values CommentsInsertLineBeforeBlockCommentEx and
            // CommentsInsertLineAfterBlockCommentEx read true and the other comment Ex properties
            // read false.
            IsUseCommentsOptions = true;

            CommentsInsertLineAfterBlockComment = true;

            CommentsInsertLineBeforeBlockComment = true;

            CommentsAddRowOfCharacterToFirstLine = false;

            CommentsAddRowOfCharacterToLastLine = false;

            CommentsAddRowToFirstLineCharacter = '*';

            CommentsAddRowToLastLineCharacter = '*';

            CommentsEnforceCommentType = EnforceCommentType.Block;

            CommentsEnforceComments = false;

            CommentsRemoveBlockComments = false;

            CommentsRemoveLineComments = false;
            #endregion

            #region

            #region Operations
            #region Arithmetic
            // Arithmetic and comparison formatting are on with a 15-character length exception
            // enabled, operations kept on their line, a Fixed indent of 7, and multi-line layout
            // off. They differ in the stored operand position: arithmetic places the operator
            // before the operand, comparison on a separate line.
            OperationsArithmeticFormat = true;

            OperationsArithmeticExceptIfOperationLengthIsLess = true;

            OperationsArithmeticExceptCharactersCount = FormattingOptions.DefaultOperationsArithmeticExceptCharactersCount;

            OperationsArithmeticMoveOperationOnNewLine = false;

            OperationsArithmeticOperationIndentType = ExpressionFirstOperandIndentType.Fixed;

            OperationsArithmeticOperationIndent = FormattingOptions.DefaultOperationsArithmeticOperationIndent;

            OperationsArithmeticShowOnMultipleLines = false;

            OperationsArithmeticShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand;
            #endregion

            #region Comparison
            OperationsComparisonFormat = true;

            OperationsComparisonExceptIfOperationLengthIsLess = true;

            OperationsComparisonExceptCharactersCount = FormattingOptions.DefaultOperationsComparisonExceptCharactersCount;

            OperationsComparisonMoveOperationOnNewLine = false;

            OperationsComparisonMoveOperationOnNewLineType = ExpressionFirstOperandIndentType.Fixed;

            OperationsComparisonOperationIndent = FormattingOptions.DefaultOperationsComparisonOperationIndent; 

            OperationsComparisonShowOnMultipleLines = false;

            OperationsComparisonShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorOnSeparateLine;
            #endregion

            #region Logical
            // Logical operations differ: no length exception (20 is stored as the threshold),
            // indent 12, and multi-line layout on with the operator placed before each operand.
            OperationsLogicalFormat = true;

            OperationsLogicalExceptIfOperationLengthIsLess = false;

            OperationsLogicalExceptCharactersCount = 20;

            OperationsLogicalMoveOperationOnNewLine = false;

            OperationsLogicalOperationIndentType = ExpressionFirstOperandIndentType.Fixed;

            OperationsLogicalOperationIndent = FormattingOptions.DefaultOperationsLogicalOperationIndent;

            OperationsLogicalShowOnMultipleLines = true;

            OperationsLogicalShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand;
            #endregion
            #endregion

            #region Definitions
            // Definition bodies go on a new line, indented by
            // DefaultDefinitionsPlaceBodyOnNewLineIndentSize (5).
            DefinitionsPlaceBodyOnNewLine = true;

            DefinitionsPlaceBodyOnNewLineIndent = true;

            DefinitionsPlaceBodyOnNewLineIndentSize = FormattingOptions.DefaultDefinitionsPlaceBodyOnNewLineIndentSize;
            #endregion
            #endregion

            #region Queries
            #region Data statements
            // Data statement formatting on without a length exception (threshold 25 stored); FROM,
            // WHERE, ORDER BY and SET each start a new line at a Fixed indent, 0 for the first
            // three and 2 for SET. Since QueriesFormatDataStatements is true, the four
            // QueriesPlace...OnNewLineEx properties read true.
            QueriesFormatDataStatements = true;

            QueriesFormatDataStatementsExceptWithLength = false;

            QueriesFormatDataStatementsMinLength = DefaultQueriesFormatDataStatementsMinLength;

            QueriesPlaceFromOnNewLine = true;

            QueriesPlaceFromIndentType = FromIndentType.Fixed;

            QueriesPlaceFromFixedIndentSize = FormattingOptions.DefaultQueriesPlaceFromFixedIndentSize;

            QueriesPlaceWhereOnNewLine = true;

            QueriesPlaceWhereIndentType = WhereIndentType.Fixed;

            QueriesPlaceWhereFixedIndentSize = FormattingOptions.DefaultQueriesPlaceWhereFixedIndentSize;

            QueriesPlaceOrderByOnNewLine = true;

            QueriesPlaceOrderByIndentType = OrderByIndentType.Fixed;

            QueriesPlaceOrderByFixedIndentSize = FormattingOptions.DefaultQueriesPlaceFromFixedIndentSize;

            QueriesPlaceSetOnNewLine = true;

            QueriesPlaceSetIndentType = SetIndentType.Fixed;

            QueriesPlaceSetFixedIndentSize = FormattingOptions.DefaultQueriesPlaceSetFixedIndentSize;
            #endregion

            #region Aliases
            // Alias and INSERT defaults: aliases not aligned, AS neither forced nor moved
            // (AlignWithKeyword stored with size 3), INTO always used in INSERT, and SELECT not
            // aligned with INSERT.
            QueriesAliasesAlignAllAliasNames = false;

            QueriesAliasesAlwaysUseAsForAliases = false;

            QueriesAliasesPlaceAsOnNewLine = false;

            QueriesAliasesPlaceAsIndentType = AsIndentType.AlignWithKeyword;

            QueriesAliasesPlaceAsFixedIndentSize = FormattingOptions.DefaultQueriesAliasesPlaceAsFixedIndentSize;
            #endregion

            #region Other
            QueriesOtherAlwaysUseIntoInInsertStatements = true;

            AlignSelectWithInsert = false;
            #endregion
            #endregion

            #region Joins
            // Join formatting on with no length exception; statements align with the previous
            // keyword. Join objects stay on their line, the JOIN keyword goes on a new line
            // aligned with the table, ON stays on its line with AlignWithFirstTable stored, and
            // nested joins go on separate lines aligned with the previous JOIN keyword.
            JoinsFormatJoinStatements = true;

            JoinsExceptFormatJoinsStatementWithLength = false;

            JoinsExceptFormatJoinsStatementMinLength = DefaultJoinsExceptFormatJoinsStatementMinLength;

            JoinsMoveJoinOperationToNewLine = false;

            JoinsJoinStatementsIndentType = JoinStatementsIndentType.AlignWithPreviousKeyword;

            JoinsJoinStatementsFixedIndentSize = DefaultJoinsJoinStatementsFixedIndentSize;

            JoinsPlaceJoinObjectOnNewLine2 = false;

            JoinsPlaceJoinObjectIndent2 = false;

            JoinsPlaceJoinObjectFixedIndentSize2 = DefaultJoinsPlaceJoinObjectFixedIndentSize;

            JoinsPlaceJoinKeywordOnNewLine = true;

            JoinsJoinKeywordAlignment = JoinKeywordAlignment.AlignWithTable;

            JoinsPlaceJoinKeywordIndent = false;

            JoinsPlaceJoinKeywordFixedIndentSize = DefaultJoinsPlaceJoinKeywordFixedIndentSize;

            JoinsPlaceOnKeywordOnNewLine = false;

            JoinsPlaceOnKeywordIndentType = OnKeywordIndentType.AlignWithFirstTable;

            JoinsPlaceOnKeywordFixedIndentSize = DefaultJoinsPlaceOnKeywordFixedIndentSize;

            JoinsPlaceOnKeywordFixedIndent = false;

            JoinsPlaceNestedJoinStatementsOnSeparateLines = true;

            JoinsPlaceNestedJoinStatementsIndentType = NestedJoinStatementsIndentType.AlignWithPreviousJoinKeyword;

            JoinsPlaceNestedJoinStatementsFixedIndent = false;

            JoinsPlaceNestedJoinStatementsFixedIndentSize = DefaultJoinsPlaceNestedJoinStatementsFixedIndentSize;
            #endregion

            #region Keywords
            // WHEN, THEN and ELSE each start a new line indented by 4, so the three Keywords...Ex
            // indent properties read true. BEGIN/END are not forced into IF or CREATE PROC, but
            // both the keywords and their contents are indented by 4 (3 + 1).
            KeywordsPlaceWhenOnNewLine = true;
        
            KeywordsIndentWhen = true;

            KeywordsIndentWhenSpaceCount = DefaultKeywordsIndentWhenSpaceCount;

            KeywordsPlaceThenOnNewLine = true;

            KeywordsIndentThen = true;

            KeywordsIndentThenSpaceCount = DefaultKeywordsIndentThenSpaceCount;
                  
            KeywordsPlaceElseOnNewLine = true;

            KeywordsIndentElse = true;

            KeywordsIndentElseSpaceCount = DefaultKeywordsIndentElseSpaceCount;

            KeywordsAlwaysUseBeginAndEndInCreateProc = false;

            KeywordsAlwaysUseBeginAndEndInIfStatement = false;

            KeywordsIndentBeginEnd = true;

            KeywordsIndentBeginEndSpaceCount = DEFAULT_INDENT_SIZE + 1;

            KeywordsIndentWithinBeginEnd = true;

            KeywordsIndentWithinBeginEndSpaceCount = DEFAULT_INDENT_SIZE + 1;

            // Condition bodies are indented by 4.
            ConditionBodyStatementIndent = true;

            ConditionBodyStatementIndentSize = 4;
            #endregion
        }

        /// <summary>
        /// Copies another profile's settings into this one, scalar values through their properties
        /// and nested settings kind by kind. Entries are passed to the collections' UpdateOptions
        /// under the same key instead of replacing the collections, so this instance keeps its own
        /// ListFormattingOptionsList and ParenthesisTypeOptionsList objects. A null argument throws
        /// ArgumentNullException before anything is changed.
        /// </summary>
        public void CopySettings(FormattingOptions format)
        {
            if (null == format)
            {
                throw new ArgumentNullException("CopySettings - Input paramteter is not initialized.");
            }

            Name = format.Name;

            Description = format.Description;

            Author = format.Author;

            GeneralIndentType = format.GeneralIndentType;

            GeneralReplaceTabsWithSpaces = format.GeneralReplaceTabsWithSpaces;

            GeneralSpaceCountInTab = format.GeneralSpaceCountInTab;

            SmartIndent = format.SmartIndent;

            GeneralWrapText = format.GeneralWrapText;

            GeneralCharactersToWrap = format.GeneralCharactersToWrap;

            ExpressionsAddSpacesAroundArithmeticOperators = format.ExpressionsAddSpacesAroundArithmeticOperators;

            GeneralAddSpacesAroundAssignmentOperators = format.GeneralAddSpacesAroundAssignmentOperators;

            ExpressionsAddSpacesAroundComparisonOperators = format.ExpressionsAddSpacesAroundComparisonOperators;

            GeneralAddSpacesAfterCommas = format.GeneralAddSpacesAfterCommas;

            GeneralAddSpacesBeforeCommas = format.GeneralAddSpacesBeforeCommas;

            GeneralManageWhiteSpace = format.GeneralManageWhiteSpace;

            GeneralManageWhiteSpaceType = format.GeneralManageWhiteSpaceType;

            GeneralKeepEmptyLineAroundComments = format.GeneralKeepEmptyLineAroundComments;

            GeneralKeepEmptyLineBeforeStatement = format.GeneralKeepEmptyLineBeforeStatement;

            GeneralInsertEmptyLineBeforeEachStatement = format.GeneralInsertEmptyLineBeforeEachStatement;

            // Reads the source's field directly; the GeneralKeepEmptyLinesBeforeAfterScript getter
            // returns that same field.
            GeneralKeepEmptyLinesBeforeAfterScript = format.m_generalKeepEmtyLinesBeforeAfterScript;

            GeneralRemoveUnnecessaryBrackets = format.GeneralRemoveUnnecessaryBrackets;

            GeneralRemoveBracketsSystemName = format.GeneralRemoveBracketsSystemName;

            GeneralAddStatementTerminator = format.GeneralAddStatementTerminator;
                        
            GeneralEncloseIdentifiersInBrackets = format.GeneralEncloseIdentifiersInBrackets;

            GeneralEncloseColumnsInBrackets = format.GeneralEncloseColumnsInBrackets;

            GeneralQualifyObjectNames = format.GeneralQualifyObjectNames;
            
            // Only kinds in AllowedParenthesisTypes are visited, and a kind the source lacks (Get
            // returns null) leaves this instance's entry as it was.
            foreach (ParenthesisTypes item in ParenthesisTypeOptionsList.AllowedParenthesisTypes)
            {
                ParenthesisTypeOptions option = format.ParenthesisOptions.Get(item);
                if (null != option)
                {
                    ParenthesisOptions.UpdateOptions(item, option);
                }
            }

            // Every ListType member is visited; as with parentheses, a null entry in the source is
            // skipped.
            foreach (ListType item in Enum.GetValues(typeof(ListType)))
            {
                ListFormattingOptions option = format.ListOptions.Get(item);
                if (null != option)
                {
                    ListOptions.UpdateOptions(item, option);
                }
            }

            SqlTypesFormatting = format.SqlTypesFormatting;

            SqlTypeAlign = format.SqlTypeAlign;

            SqlTypesIndenSize = format.SqlTypesIndenSize;

            CaseEnforceCapitalization = format.CaseEnforceCapitalization;

            CaseModifyKeywordCase = format.CaseModifyKeywordCase;

            CaseKeywordCase = format.CaseKeywordCase;

            CaseModifyTypeCase = format.CaseModifyTypeCase;

            CaseTypeCase = format.CaseTypeCase;

            CaseModifyIdentifierCase = format.CaseModifyIdentifierCase;

            CaseIdentifierCase = format.CaseIdentifierCase;

            CaseModifySystemFunctionCase = format.CaseModifySystemFunctionCase;

            CaseSystemFunctionCase = format.CaseSystemFunctionCase;

            CaseModifyVariableCase = format.CaseModifyVariableCase;

            CaseVariableCase = format.CaseVariableCase;

            IsUseCommentsOptions = format.IsUseCommentsOptions;

            CommentsInsertLineAfterBlockComment = format.CommentsInsertLineAfterBlockComment;

            CommentsInsertLineBeforeBlockComment = format.CommentsInsertLineBeforeBlockComment;

            CommentsAddRowOfCharacterToFirstLine = format.CommentsAddRowOfCharacterToFirstLine;

            CommentsAddRowOfCharacterToLastLine = format.CommentsAddRowOfCharacterToLastLine;

            CommentsAddRowToFirstLineCharacter = format.CommentsAddRowToFirstLineCharacter;

            CommentsAddRowToLastLineCharacter = format.CommentsAddRowToLastLineCharacter;

            CommentsEnforceCommentType = format.CommentsEnforceCommentType;

            CommentsEnforceComments = format.CommentsEnforceComments;

            CommentsRemoveBlockComments = format.CommentsRemoveBlockComments;

            CommentsRemoveLineComments = format.CommentsRemoveLineComments;

            OperationsArithmeticFormat = format.OperationsArithmeticFormat;

            OperationsArithmeticExceptIfOperationLengthIsLess = format.OperationsArithmeticExceptIfOperationLengthIsLess;

            OperationsArithmeticExceptCharactersCount = format.OperationsArithmeticExceptCharactersCount;

            OperationsArithmeticMoveOperationOnNewLine = format.OperationsArithmeticMoveOperationOnNewLine;

            OperationsArithmeticOperationIndentType = format.OperationsArithmeticOperationIndentType;

            OperationsArithmeticOperationIndent = format.OperationsArithmeticOperationIndent;

            OperationsArithmeticShowOnMultipleLines = format.OperationsArithmeticShowOnMultipleLines;

            OperationsArithmeticShowOnMultipleLinesPositionType = format.OperationsArithmeticShowOnMultipleLinesPositionType;

            OperationsComparisonFormat = format.OperationsComparisonFormat;

            OperationsComparisonExceptIfOperationLengthIsLess = format.OperationsComparisonExceptIfOperationLengthIsLess;

            OperationsComparisonExceptCharactersCount = format.OperationsComparisonExceptCharactersCount;

            OperationsComparisonMoveOperationOnNewLine = format.OperationsComparisonMoveOperationOnNewLine;

            OperationsComparisonMoveOperationOnNewLineType = format.OperationsComparisonMoveOperationOnNewLineType;

            OperationsComparisonOperationIndent = format.OperationsComparisonOperationIndent;

            OperationsComparisonShowOnMultipleLines = format.OperationsComparisonShowOnMultipleLines;

            OperationsComparisonShowOnMultipleLinesPositionType = format.OperationsComparisonShowOnMultipleLinesPositionType;

            OperationsLogicalFormat = format.OperationsLogicalFormat;

            OperationsLogicalExceptIfOperationLengthIsLess = format.OperationsLogicalExceptIfOperationLengthIsLess;

            OperationsLogicalExceptCharactersCount = format.OperationsLogicalExceptCharactersCount;

            OperationsLogicalMoveOperationOnNewLine = format.OperationsLogicalMoveOperationOnNewLine;

            OperationsLogicalOperationIndentType = format.OperationsLogicalOperationIndentType;

            OperationsLogicalOperationIndent = format.OperationsLogicalOperationIndent;

            OperationsLogicalShowOnMultipleLines = format.OperationsLogicalShowOnMultipleLines;

            OperationsLogicalShowOnMultipleLinesPositionType = format.OperationsLogicalShowOnMultipleLinesPositionType;

            DefinitionsPlaceBodyOnNewLine = format.DefinitionsPlaceBodyOnNewLine;

            DefinitionsPlaceBodyOnNewLineIndent = format.DefinitionsPlaceBodyOnNewLineIndent;

            DefinitionsPlaceBodyOnNewLineIndentSize = format.DefinitionsPlaceBodyOnNewLineIndentSize;

            QueriesFormatDataStatements = format.QueriesFormatDataStatements;
            QueriesFormatDataStatementsExceptWithLength = format.QueriesFormatDataStatementsExceptWithLength;
            QueriesFormatDataStatementsMinLength = format.QueriesFormatDataStatementsMinLength;
            QueriesPlaceFromOnNewLine = format.QueriesPlaceFromOnNewLine;
            QueriesPlaceFromIndentType = format.QueriesPlaceFromIndentType;
            QueriesPlaceFromFixedIndentSize = format.QueriesPlaceFromFixedIndentSize;
            QueriesPlaceWhereOnNewLine = format.QueriesPlaceWhereOnNewLine;
            QueriesPlaceWhereIndentType = format.QueriesPlaceWhereIndentType;
            QueriesPlaceWhereFixedIndentSize = format.QueriesPlaceWhereFixedIndentSize;
            QueriesPlaceOrderByOnNewLine = format.QueriesPlaceOrderByOnNewLine;
            QueriesPlaceOrderByIndentType = format.QueriesPlaceOrderByIndentType;
            QueriesPlaceOrderByFixedIndentSize = format.QueriesPlaceOrderByFixedIndentSize;
            QueriesPlaceSetOnNewLine = format.QueriesPlaceSetOnNewLine;
            QueriesPlaceSetIndentType = format.QueriesPlaceSetIndentType;
            QueriesPlaceSetFixedIndentSize = format.QueriesPlaceSetFixedIndentSize;
            QueriesAliasesAlignAllAliasNames = format.QueriesAliasesAlignAllAliasNames;
            QueriesAliasesAlwaysUseAsForAliases = format.QueriesAliasesAlwaysUseAsForAliases;
            QueriesAliasesPlaceAsOnNewLine = format.QueriesAliasesPlaceAsOnNewLine;
            QueriesAliasesPlaceAsIndentType = format.QueriesAliasesPlaceAsIndentType;
            QueriesAliasesPlaceAsFixedIndentSize = format.QueriesAliasesPlaceAsFixedIndentSize;
            QueriesOtherAlwaysUseIntoInInsertStatements = format.QueriesOtherAlwaysUseIntoInInsertStatements;
            AlignSelectWithInsert = format.AlignSelectWithInsert;
            JoinsFormatJoinStatements = format.JoinsFormatJoinStatements;
            JoinsExceptFormatJoinsStatementWithLength = format.JoinsExceptFormatJoinsStatementWithLength;
            JoinsExceptFormatJoinsStatementMinLength = format.JoinsExceptFormatJoinsStatementMinLength;
            JoinsMoveJoinOperationToNewLine = format.JoinsMoveJoinOperationToNewLine;
            JoinsJoinStatementsIndentType = format.JoinsJoinStatementsIndentType;
            JoinsJoinStatementsFixedIndentSize = format.JoinsJoinStatementsFixedIndentSize;
            // The join object settings are copied through their ...2 property names.
            JoinsPlaceJoinObjectOnNewLine2 = format.JoinsPlaceJoinObjectOnNewLine2;
            JoinsPlaceJoinObjectIndent2 = format.JoinsPlaceJoinObjectIndent2;
            JoinsPlaceJoinObjectFixedIndentSize2 = format.JoinsPlaceJoinObjectFixedIndentSize2;
            JoinsPlaceJoinKeywordOnNewLine = format.JoinsPlaceJoinKeywordOnNewLine;
            JoinsJoinKeywordAlignment = format.JoinsJoinKeywordAlignment;
            JoinsPlaceJoinKeywordIndent= format.JoinsPlaceJoinKeywordIndent;
            JoinsPlaceJoinKeywordFixedIndentSize = format.JoinsPlaceJoinKeywordFixedIndentSize;
            JoinsPlaceOnKeywordOnNewLine = format.JoinsPlaceOnKeywordOnNewLine;
            JoinsPlaceOnKeywordIndentType = format.JoinsPlaceOnKeywordIndentType;
            JoinsPlaceOnKeywordFixedIndentSize = format.JoinsPlaceOnKeywordFixedIndentSize;
            JoinsPlaceOnKeywordFixedIndent = format.JoinsPlaceOnKeywordFixedIndent;
            JoinsPlaceNestedJoinStatementsOnSeparateLines = format.JoinsPlaceNestedJoinStatementsOnSeparateLines;
            JoinsPlaceNestedJoinStatementsIndentType = format.JoinsPlaceNestedJoinStatementsIndentType;
            JoinsPlaceNestedJoinStatementsFixedIndentSize = format.JoinsPlaceNestedJoinStatementsFixedIndentSize;
            JoinsPlaceNestedJoinStatementsFixedIndent = format.JoinsPlaceNestedJoinStatementsFixedIndent;
            KeywordsPlaceWhenOnNewLine = format.KeywordsPlaceWhenOnNewLine;
            KeywordsIndentWhen = format.KeywordsIndentWhen;
            KeywordsIndentWhenSpaceCount = format.KeywordsIndentWhenSpaceCount;
            KeywordsPlaceThenOnNewLine = format.KeywordsPlaceThenOnNewLine;
            KeywordsIndentThen = format.KeywordsIndentThen;
            KeywordsIndentThenSpaceCount = format.KeywordsIndentThenSpaceCount;
            KeywordsPlaceElseOnNewLine = format.KeywordsPlaceElseOnNewLine;
            KeywordsIndentElse = format.KeywordsIndentElse;
            KeywordsIndentElseSpaceCount = format.KeywordsIndentElseSpaceCount;
            KeywordsAlwaysUseBeginAndEndInCreateProc = format.KeywordsAlwaysUseBeginAndEndInCreateProc;
            KeywordsAlwaysUseBeginAndEndInIfStatement = format.KeywordsAlwaysUseBeginAndEndInIfStatement;
            KeywordsIndentBeginEnd = format.KeywordsIndentBeginEnd;
            KeywordsIndentBeginEndSpaceCount = format.KeywordsIndentBeginEndSpaceCount;
            KeywordsIndentWithinBeginEnd = format.KeywordsIndentWithinBeginEnd;
            KeywordsIndentWithinBeginEndSpaceCount = format.KeywordsIndentWithinBeginEndSpaceCount;
            ConditionBodyStatementIndent = format.ConditionBodyStatementIndent;  
            ConditionBodyStatementIndentSize = format.ConditionBodyStatementIndentSize;
        }


        /// <summary>
        /// Serialises the profile as assignment statements that FromCSharpCode can read back. The
        /// baseline is a new instance after Clear, the same starting point FromCSharpCode uses, so
        /// only settings that differ from it are written. A profile whose keyword case is Upper
        /// yields CaseKeywordCase = CaseType.Upper; plus a line break, because Clear sets Lower; a
        /// profile equal to the baseline yields an empty string.
        /// </summary>
        public string GetCSharpCode()
        {
            FormattingOptions defaultFormatting = new FormattingOptions();
            defaultFormatting.Clear();
            
            return ReflectiveEquals(this, defaultFormatting);
        }

        /// <summary>
        /// Returns the assignment lines for every readable public property whose value in first
        /// differs from second, recursing into the list and parenthesis collections. The result is
        /// text, not a bool: an empty string means no difference was found. When first is a list or
        /// parenthesis entry, each line carries the prefix that FromCSharpCode uses to find that
        /// entry again.
        /// </summary>
        private string ReflectiveEquals(object first, object second)
        {
            string cSharpCode = "";

            // A null on either side, or objects of different runtime types, give an empty string,
            // which the caller cannot tell apart from no differences.
            if (null == first || null == second) 
            {
                return String.Empty;
            }

            Type type = first.GetType();

            if (second.GetType() != type) 
            {
                return String.Empty; 
            }

            // GetProperties with no binding flags returns public properties only, so internal
            // members such as the Ex properties and GeneralIndentSpacesCount never appear in the
            // output. The runtime does not promise any particular order for the returned
            // properties, so line order in the output may vary.
            foreach (PropertyInfo propertyInfo in type.GetProperties()) 
            {
                if (propertyInfo.CanRead) 
                {
                    // Both values are read for every property; the as casts below decide which
                    // branch handles them, and only the type of first's value is tested.
                    object firstValue = propertyInfo.GetValue(first, null);
                    object secondValue = propertyInfo.GetValue(second, null);
                    
                    ListFormattingOptionsList firstValueList = firstValue as ListFormattingOptionsList; 
                    ParenthesisTypeOptionsList firstParenthesisValueList = firstValue as ParenthesisTypeOptionsList;

                    ListFormattingOptions firstFormatOptions = firstValue as ListFormattingOptions;
                    ParenthesisTypeOptions firstParenthesisFormatOptions = firstValue as ParenthesisTypeOptions;

                    if (null != firstValueList)
                    {
                        ListFormattingOptionsList secondValueList = secondValue as ListFormattingOptionsList;

                        foreach (ListType item in Enum.GetValues(typeof(ListType)))
                        {
                            // The second collection is indexed with the same key, so both
                            // collections need an entry for every ListType member, as
                            // LoadDefaultSettings and Clear arrange. Each call returns that
                            // entry's own prefixed lines, concatenated in enum order.
                            cSharpCode += ReflectiveEquals(firstValueList[item], secondValueList[item]);
                        }
                    }

                    else if (null != firstParenthesisValueList)
                    {
                        ParenthesisTypeOptionsList secondParenthesisValueList = secondValue as ParenthesisTypeOptionsList;

                        // Parenthesis entries are compared only for the allowed kinds, matching
                        // the set the other methods in this class build and copy.
                        foreach (ParenthesisTypes par in ParenthesisTypeOptionsList.AllowedParenthesisTypes)
                        {
                            cSharpCode += ReflectiveEquals(firstParenthesisValueList[par], secondParenthesisValueList[par]);
                        }
                    }

                    else if (null != firstFormatOptions)
                    {
                        // A property holding a single list or parenthesis entry is compared the
                        // same way, with the entry's own prefix.
                        ListFormattingOptions secondFormatOptions = secondValue as ListFormattingOptions;
                        cSharpCode += ReflectiveEquals(firstFormatOptions, secondFormatOptions);
                    }

                    else if (null != firstParenthesisFormatOptions)
                    {
                        ParenthesisTypeOptions secondParenthesisFormatOptions = secondValue as ParenthesisTypeOptions;
                        cSharpCode += ReflectiveEquals(firstParenthesisFormatOptions, secondParenthesisFormatOptions);
                    }

                    else if (false == Object.Equals(firstValue, secondValue))
                    {
                        // Object.Equals compares boxed values, so two ints or two enum members
                        // count as equal when their values match. The entry prefix is added only
                        // for a differing value; a FormatList that differs on the Columns entry,
                        // for example, yields a line starting
                        // ListOptions[ListType.Columns].FormatList = .
                        if (true == string.Equals(type.Name, "ListFormattingOptions"))
                        {
                            cSharpCode += GetListsPrefix(first as ListFormattingOptions);
                        }

                        else if (true == string.Equals(type.Name, "ParenthesisTypeOptions"))
                        {
                            cSharpCode += GetParenthesisPrefix(first as ParenthesisTypeOptions);
                        }

                        if (propertyInfo.PropertyType.IsEnum)
                        {
                            // Enums are written as TypeName.Member, for example CaseKeywordCase =
                            // CaseType.Upper;, which FromCSharpCode reduces back to Upper before
                            // conversion.
                            cSharpCode += propertyInfo.Name + " = " + propertyInfo.PropertyType.Name + "." + firstValue + ";"  + Environment.NewLine;
                        }
                        else 
                        {
                            if (true == string.Equals(propertyInfo.PropertyType.FullName, "System.Boolean"))
                            {
                                // bool.ToString gives True or False; lowering it produces true or
                                // false, which BooleanConverter accepts when the text is read
                                // back.
                                firstValue = firstValue.ToString().ToLower();
                            }
                            
                            if (true == string.Equals(propertyInfo.PropertyType.FullName, "System.String"))
                            {
                                // Strings are wrapped in double quotes so FromCSharpCode keeps any
                                // '.' inside them; ints are written bare, for example
                                // GeneralCharactersToWrap = 100;.
                                firstValue = "\"" + firstValue + "\"" ;
                            }
                            // Each statement ends with ';' and Environment.NewLine; FromCSharpCode
                            // splits on the ';' and trims away the line break.
                            cSharpCode += propertyInfo.Name + " = " + firstValue + ";" + Environment.NewLine;
                        }
                    }
                }
            }
            return cSharpCode;
        }

        /// <summary>
        /// Builds the prefix FromCSharpCode parses, reading the kind through reflection from the
        /// entry's public ListType property; for the Columns entry it returns
        /// ListOptions[ListType.Columns]. including the trailing dot.
        /// </summary>
        private string GetListsPrefix(ListFormattingOptions listOptions)
        {
            ListType listType = (ListType)listOptions.GetType().GetProperty("ListType").GetValue(listOptions, null);
            return "ListOptions[ListType." + listType + "].";
        }

        /// <summary>
        /// Same as GetListsPrefix for parenthesis entries, reading the public ParenthesisType
        /// property; for the Logical entry it returns ParenthesisOptions[ParenthesisTypes.Logical].
        /// including the trailing dot.
        /// </summary>
        private string GetParenthesisPrefix(ParenthesisTypeOptions parenthesisOptions)
        {
            ParenthesisTypes parenthesisType = (ParenthesisTypes)parenthesisOptions.GetType().GetProperty("ParenthesisType").GetValue(parenthesisOptions, null);
            return "ParenthesisOptions[ParenthesisTypes." + parenthesisType + "].";
        }

        /// <summary>
        /// Resets the profile to a baseline with most features switched off; it is the reference
        /// state for GetCSharpCode and the starting state for FromCSharpCode. Most fields are
        /// written directly and some through their properties, which for these plain setters has
        /// the same effect. Name, Description, Author, Theme and a few other fields are not
        /// touched, so they keep their LoadDefaultSettings values in both the compared copy and the
        /// parsed one, which keeps the two baselines identical.
        /// </summary>
        public void Clear()
        {          
            m_generalIndentSpacesCount = DEFAULT_INDENT_SPACES_COUNT;
            m_generalSpaceCountInTab = DEFAULT_SPACES_IN_TAB_COUNT;
            m_generalReplaceTabsWithSpaces = false;
            m_smartIndent = false;
            m_generalIndentType = IndentType.Spaces;
            m_generalAddSpacesAroundAssignmentOperators = false;
            m_expressionsAddSpacesAroundArithmeticOperators = false;
            m_expressionsAddSpacesAroundComparisonOperators = false;
            m_generalAddSpacesBeforeCommas = false;
            m_generalAddSpacesAfterCommas = false;

            // Each allowed parenthesis kind receives a new entry reset by its own Clear, handed to
            // UpdateOptions under that key.
            foreach (ParenthesisTypes par in ParenthesisTypeOptionsList.AllowedParenthesisTypes)
            {
                ParenthesisTypeOptions obj = new ParenthesisTypeOptions(par);
                obj.Clear();
                ParenthesisOptions.UpdateOptions(par, obj);
            }

            m_generalRemoveUnnecessaryBrackets = false;

            m_generalAddStatementTerminator = false;

            m_generalEncloseIdentifiersInBrackets = false;

            m_generalEncloseColumnsInBrackets = false;

            m_generalQualifyObjectNames = false;

            m_generalWrapText = false;

            m_generalCharactersToWrap = FormattingOptions.DefaultGeneralCharactersToWrap;

            m_generalManageWhiteSpace = false;

            m_generalManageWhiteSpaceType = ManageWhiteSpaceType.RemoveEmptyLines;

            m_generalKeepEmptyLineAroundComments = false;

            m_generalKeepEmptyLineBeforeStatement = false;

            m_generalInsertEmptyLineBeforeEachStatement = false;

            m_generalKeepEmtyLinesBeforeAfterScript = false;

            SqlTypesFormatting = false;

            SqlTypeAlign = SqlTypesAlign.Left;

            SqlTypesIndenSize = FormattingOptions.DefaultSQLTypesIndentSize;
                  
            m_caseEnforceCapitalization = false;

            // All five case groups go back to unmodified, Lower and offset 0. The offsets are
            // written to their fields, so the setters' non-negative check is not run; 0 satisfies
            // it anyway.
            m_caseModifyKeywordCase = false;
            m_caseKeywordCase = CaseType.Lower;
            m_caseKeywordProperOffset = 0;
            m_caseModifyTypeCase = false;
            m_caseTypeCase = CaseType.Lower;
            m_caseTypeProperOffset = 0;
            m_caseModifySystemFunctionCase = false;
            m_caseSystemFunctionCase = CaseType.Lower;
            m_caseSystemFunctionProperOffset = 0;
            m_caseModifyIdentifierCase = false;
            m_caseIdentifierCase = CaseType.Lower;
            m_caseIdentifierProperOffset = 0;
            m_caseModifyVariableCase = false;
            m_caseVariableCase = CaseType.Lower;
            m_caseVariableProperOffset = 0;

            m_isUseCommentsOptions = false;

            m_commentsInsertLineBeforeBlockComment = false;

            m_commentsInsertLineAfterBlockComment = false;

            m_commentsAddRowOfCharacterToFirstLine = false;

            m_commentsAddRowToFirstLineCharacter = '*';

            m_commentsAddRowOfCharacterToLastLine = false;

            m_commentsAddRowToLastLineCharacter = '*';

            m_commentsEnforceComments = false;

            m_commentsEnforceCommentType = EnforceCommentType.Block;

            m_commentsRemoveBlockComments = false;

            m_commentsRemoveLineComments = false;

            #region Operations
            #region Arithmetic
            m_operationsArithmeticFormat = false;

            m_operationsArithmeticExceptIfOperationLengthIsLess = false;

            m_operationsArithmeticExceptCharactersCount = 0;

            m_operationsArithmeticMoveOperationOnNewLine = false;

            // Arithmetic and comparison return to SamePosition with indent 3 and
            // operator-after-operand layout; the logical group uses the same choices with indent
            // 0.
            m_operationsArithmeticOperationIndentType = ExpressionFirstOperandIndentType.SamePosition;

            m_operationsArithmeticOperationIndent = DEFAULT_INDENT_SIZE;

            m_operationsArithmeticShowOnMultipleLines = false;

            m_operationsArithmeticShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorAfterOperand;
            #endregion

            #region Comparison
            m_operationsComparisonFormat = false;

            m_operationsComparisonExceptIfOperationLengthIsLess = false;

            m_operationsComparisonExceptCharactersCount = 0;

            m_operationsComparisonMoveOperationOnNewLine = false;

            m_operationsComparisonMoveOperationOnNewLineType = ExpressionFirstOperandIndentType.SamePosition;

            m_operationsComparisonOperationIndent = DEFAULT_INDENT_SIZE;

            m_operationsComparisonShowOnMultipleLines = false;

            m_operationsComparisonShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorAfterOperand;
            #endregion

            #region Logical
            m_operationsLogicalFormat = false;

            m_operationsLogicalExceptIfOperationLengthIsLess = false;

            m_operationsLogicalExceptCharactersCount = 0;

            m_operationsLogicalMoveOperationOnNewLine = false;

            m_operationsLogicalOperationIndentType = ExpressionFirstOperandIndentType.SamePosition;

            m_operationsLogicalOperationIndent = 0;

            m_operationsLogicalShowOnMultipleLines = false;

            m_operationsLogicalShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorAfterOperand;           
            #endregion
            #endregion
            #region Lists
            // Lists are rebuilt with a fresh entry per ListType, each reset by Clear(item) before
            // it is added.
            m_listsOptions.Clear();

            foreach (ListType item in Enum.GetValues(typeof(ListType)))
            {
                ListFormattingOptions list = new ListFormattingOptions(item);
                list.Clear(item);
                m_listsOptions.Add(item, list);
            }
            #endregion

            #region Parentehsis
            // The parenthesis collection is emptied and refilled with fresh cleared entries for
            // the allowed kinds, so after Clear each entry is a new object.
            m_parenthesisOptions.ClearOptions();

            foreach (ParenthesisTypes item in ParenthesisTypeOptionsList.AllowedParenthesisTypes)
            {
                ParenthesisTypeOptions parenthesis = new ParenthesisTypeOptions(item);
                parenthesis.Clear();
                m_parenthesisOptions.Add(item, parenthesis);
            }
            #endregion

            #region Queries
            #region Data statements
            // Data statements off with a threshold of 10; FROM, WHERE, ORDER BY, SET and AS all
            // revert to Fixed placement at DEFAULT_PARAMETERS_INDENT_SIZE (5), none on a new line.
            QueriesFormatDataStatements = false;

            QueriesFormatDataStatementsExceptWithLength = false;

            QueriesFormatDataStatementsMinLength = 10;

            QueriesPlaceFromOnNewLine = false;

            QueriesPlaceFromIndentType = FromIndentType.Fixed;

            QueriesPlaceFromFixedIndentSize = DEFAULT_PARAMETERS_INDENT_SIZE;

            QueriesAliasesPlaceAsOnNewLine = false;

            QueriesAliasesPlaceAsIndentType = AsIndentType.Fixed;

            QueriesAliasesPlaceAsFixedIndentSize = DEFAULT_PARAMETERS_INDENT_SIZE;

            QueriesPlaceWhereOnNewLine = false;

            QueriesPlaceWhereIndentType = WhereIndentType.Fixed;

            QueriesPlaceWhereFixedIndentSize = FormattingOptions.DEFAULT_PARAMETERS_INDENT_SIZE;

            QueriesPlaceOrderByOnNewLine = false;

            QueriesPlaceOrderByIndentType = OrderByIndentType.Fixed;

            QueriesPlaceOrderByFixedIndentSize = FormattingOptions.DEFAULT_PARAMETERS_INDENT_SIZE;

            QueriesPlaceSetOnNewLine = false;

            QueriesPlaceSetIndentType = SetIndentType.Fixed;

            QueriesPlaceSetFixedIndentSize = FormattingOptions.DEFAULT_PARAMETERS_INDENT_SIZE;
            #endregion            
            #endregion

            #region Joins
            // Joins off with a threshold of 10; every join indent size is 5, the ON keyword aligns
            // with the JOIN keyword, and nested joins use a Fixed indent.
            m_joinsFormatJoinStatements = false;

            m_joinsExceptFormatJoinsStatementWithLength = false;

            m_joinsExceptFormatJoinsStatementMinLength = 10;

            m_joinsMoveJoinOperationToNewLine = false;

            m_joinsJoinStatementsIndentType = JoinStatementsIndentType.Fixed;

            m_joinsJoinStatementsFixedIndentSize = 5;

            m_joinsPlaceJoinObjectOnNewLine = false;

            m_joinsPlaceJoinObjectIndent = false;

            m_joinsPlaceJoinObjectFixedIndentSize = 5;

            m_joinsPlaceJoinKeywordOnNewLine = false;

            m_joinsPlaceJoinKeywordIndent = false;

            m_joinsPlaceJoinKeywordFixedIndentSize = 5;

            m_joinsJoinKeywordPlacement = JoinKeywordAlignment.AlignWithTable;

            m_joinsPlaceOnKeywordOnNewLine = false;

            m_joinsPlaceOnKeywordFixedIndent = false;

            m_joinsPlaceOnKeywordIndentType = OnKeywordIndentType.AlignWithJoinKeyword;

            m_joinsPlaceOnKeywordFixedIndentSize = 5;

            m_joinsPlaceNestedJoinStatementsOnSeparateLines = false;

            m_joinsPlaceNestedJoinStatementsIndentType = NestedJoinStatementsIndentType.Fixed;

            m_joinsPlaceNestedJoinStatementsFixedIndentSize = 5;

            m_joinsPlaceNestedJoinStatementsFixedIndent = false;
            #endregion

            #region Definitions
            // Definition bodies stay in place, with no indent and size 0.
            m_definitionsPlaceBodyOnNewLine = false;

            m_definitionsPlaceBodyOnNewLineIndent = false;

            m_definitionsPlaceBodyOnNewLineIndentSize = 0;
            #endregion

            #region Queries
            // Alias, INSERT and BEGIN/END insertion flags are all off.
            QueriesAliasesAlignAllAliasNames = false;
            m_keywordsAlwaysUseBeginAndEndInIfStatement = false;
            m_keywordsAlwaysUseBeginAndEndInCreateProc = false;
            QueriesAliasesAlwaysUseAsForAliases = false;
            QueriesOtherAlwaysUseIntoInInsertStatements = false;
            AlignSelectWithInsert = false;
            #endregion

            #region Keywords
            // WHEN, THEN and ELSE lose their new-line and indent flags but keep a count of 5;
            // BEGIN/END indents are off with a count of 4.
            KeywordsPlaceWhenOnNewLine = false;
            m_keywordsIndentWhen = false;
            KeywordsIndentWhenSpaceCount = 5;
            KeywordsPlaceThenOnNewLine = false;
            m_keywordsIndentThen = false;
            KeywordsIndentThenSpaceCount = 5;
            KeywordsPlaceElseOnNewLine = false;
            m_keywordsIndentElse = false;
            KeywordsIndentElseSpaceCount = 5;
            KeywordsIndentBeginEnd = false;
            KeywordsIndentBeginEndSpaceCount = 4;
            KeywordsIndentWithinBeginEnd = false;
            KeywordsIndentWithinBeginEndSpaceCount = 4;   
            ConditionBodyStatementIndent = false;
            #endregion
        }

        /// <summary>
        /// Returns Name, so a profile shows as SelsaRen after construction or Clear, and as null if
        /// Name was set to null.
        /// </summary>
        public override string ToString()
        {
            return this.Name;
        }
        #endregion

        #region IUpdaterOptions implementation
        public void SaveUpdaterOptions()
        {

        }
        #endregion

        #region Properties

        /// <summary>
        /// Name, Description, Author and Theme store whatever they are given, null included;
        /// GetCSharpCode writes them in double quotes when they differ from the baseline.
        /// </summary>
        public string Name
        {
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        public string Description
        {
            get
            {
                return m_description;
            }
            set
            {
                m_description = value;
            }
        }

        public string Author
        {
            get
            {
                return m_author;
            }
            set
            {
                m_author = value;
            }
        }

        public string Theme
        {
            get
            {
                return m_theme;
            }
            set
            {
                m_theme = value;
            }
        }

        /// <summary>
        /// The setter stores the given collection by reference, so two profiles given the same
        /// object share it, and LoadDefaultSettings or Clear on either one empties and refills it.
        /// CopySettings does not use this setter; it passes entries to UpdateOptions.
        /// </summary>
        public ListFormattingOptionsList ListOptions
        {
            get
            {
                return m_listsOptions;
            }
            set
            {
                m_listsOptions = value;
            }
        }

        /// <summary>
        /// Same reference behaviour as ListOptions; every loop over this collection in the class
        /// iterates AllowedParenthesisTypes.
        /// </summary>
        public ParenthesisTypeOptionsList ParenthesisOptions
        {
            get
            {
                return m_parenthesisOptions;
            }
            set
            {
                m_parenthesisOptions = value;
            }
        }

        /// <summary>
        /// Tab width in spaces: 5 after both LoadDefaultSettings and Clear, so it appears in
        /// GetCSharpCode output only when changed.
        /// </summary>
        public int GeneralSpaceCountInTab
        {
            get
            {
                return m_generalSpaceCountInTab;
            }
            set
            {
                m_generalSpaceCountInTab = value;
            }
        }

        public bool GeneralReplaceTabsWithSpaces
        {
            get
            {
                return m_generalReplaceTabsWithSpaces;
            }
            set
            {
                m_generalReplaceTabsWithSpaces = value;
            }
        }

        /// <summary>
        /// False after Clear; LoadDefaultSettings does not set it, so a new instance keeps the
        /// field's false initialiser.
        /// </summary>
        public bool SmartIndent
        {
            get
            {
                return m_smartIndent;
            }
            set
            {
                m_smartIndent = value;
            }
        }

        public IndentType GeneralIndentType
        {
            get
            {
                return m_generalIndentType;
            }
            set
            {
                m_generalIndentType = value;
            }
        }

        public bool GeneralAddSpacesAroundAssignmentOperators
        {
            get
            {
                return m_generalAddSpacesAroundAssignmentOperators;
            }
            set
            {
                m_generalAddSpacesAroundAssignmentOperators = value;
            }
        }

        public bool ExpressionsAddSpacesAroundArithmeticOperators
        {
            get
            {
                return m_expressionsAddSpacesAroundArithmeticOperators;
            }
            set
            {
                m_expressionsAddSpacesAroundArithmeticOperators = value;
            }
        }

        public bool ExpressionsAddSpacesAroundComparisonOperators
        {
            get
            {
                return m_expressionsAddSpacesAroundComparisonOperators;
            }
            set
            {
                m_expressionsAddSpacesAroundComparisonOperators = value;
            }
        }

        public bool GeneralAddSpacesBeforeCommas
        {
            get
            {
                return m_generalAddSpacesBeforeCommas;
            }
            set
            {
                m_generalAddSpacesBeforeCommas = value;
            }
        }

        public bool GeneralAddSpacesAfterCommas
        {
            get
            {
                return m_generalAddSpacesAfterCommas;
            }
            set
            {
                m_generalAddSpacesAfterCommas = value;
            }
        }

        public bool GeneralRemoveUnnecessaryBrackets
        {
            get
            {
                return m_generalRemoveUnnecessaryBrackets;
            }
            set
            {
                m_generalRemoveUnnecessaryBrackets = value;
            }
        }

        /// <summary>
        /// Stores to m_generalRemoveBracketSystemName; LoadDefaultSettings sets it to false and
        /// Clear does not change it.
        /// </summary>
        public bool GeneralRemoveBracketsSystemName
        {
            get
            {
                return m_generalRemoveBracketSystemName;
            }
            set
            {
                m_generalRemoveBracketSystemName = value;
            }
        }

        public bool GeneralAddStatementTerminator
        {
            get
            {
                return m_generalAddStatementTerminator;
            }
            set
            {
                m_generalAddStatementTerminator = value;
            }
        }

        public bool GeneralEncloseIdentifiersInBrackets
        {
            get
            {
                return m_generalEncloseIdentifiersInBrackets;
            }
            set
            {
                m_generalEncloseIdentifiersInBrackets = value;
            }
        }

        public bool GeneralEncloseColumnsInBrackets
        {
            get
            {
                return m_generalEncloseColumnsInBrackets;
            }
            set
            {
                m_generalEncloseColumnsInBrackets = value;
            }
        }

        public bool GeneralQualifyObjectNames
        {
            get
            {
                return m_generalQualifyObjectNames;
            }
            set
            {
                m_generalQualifyObjectNames = value;
            }
        }

        public bool GeneralWrapText
        {
            get
            {
                return m_generalWrapText;
            }
            set
            {
                m_generalWrapText = value;
            }
        }

        /// <summary>
        /// Wrap width, 75 in both the default and the cleared profile; the setter accepts any int,
        /// 0 and negatives included.
        /// </summary>
        public int GeneralCharactersToWrap
        {
            get
            {
                return m_generalCharactersToWrap;
            }
            set
            {
                m_generalCharactersToWrap = value;
            }
        }

        public bool GeneralManageWhiteSpace
        {
            get
            {
                return m_generalManageWhiteSpace;
            }
            set
            {
                m_generalManageWhiteSpace = value;
            }
        }

        public ManageWhiteSpaceType GeneralManageWhiteSpaceType
        {
            get
            {
                return m_generalManageWhiteSpaceType;
            }
            set
            {
                m_generalManageWhiteSpaceType = value;
            }
        }

        public bool GeneralKeepEmptyLineAroundComments
        {
            get
            {
                return m_generalKeepEmptyLineAroundComments;
            }
            set
            {
                m_generalKeepEmptyLineAroundComments = value;
            }
        }

        public bool GeneralKeepEmptyLineBeforeStatement
        {
            get
            {
                return m_generalKeepEmptyLineBeforeStatement;
            }
            set
            {
                m_generalKeepEmptyLineBeforeStatement = value;
            }
        }

        public bool GeneralInsertEmptyLineBeforeEachStatement
        {
            get
            {
                return m_generalInsertEmptyLineBeforeEachStatement;
            }
            set
            {
                m_generalInsertEmptyLineBeforeEachStatement = value;
            }
        }

        /// <summary>
        /// GetCSharpCode and FromCSharpCode use this property's name, while LoadDefaultSettings and
        /// Clear write the backing field directly and CopySettings reads the source's field.
        /// </summary>
        public bool GeneralKeepEmptyLinesBeforeAfterScript
        {
            get
            {
                return m_generalKeepEmtyLinesBeforeAfterScript;
            }
            set
            {
                m_generalKeepEmtyLinesBeforeAfterScript = value;
            }
        }

        public bool SqlTypesFormatting
        {
            get
            {
                return m_sqlTypesFormatting;
            }
            set
            {
                m_sqlTypesFormatting = value;
            }
        }

        public SqlTypesAlign SqlTypeAlign
        {
            get
            {
                return m_sqlTypesAlign;
            }
            set
            {
                m_sqlTypesAlign = value;
            }
        }

        /// <summary>
        /// Indent for SQL type alignment; 1 in both the default and the cleared profile.
        /// </summary>
        public int SqlTypesIndenSize
        {
            get
            {
                return m_sqlTypesIndenSize;
            }
            set
            {
                m_sqlTypesIndenSize = value;
            }
        }

        /// <summary>
        /// Master switch for the comment settings: every comment Ex property near the end reads
        /// false while this is off, whatever the individual flag holds.
        /// </summary>
        public bool IsUseCommentsOptions
        {
            get
            {
                return m_isUseCommentsOptions;
            }
            set
            {
                m_isUseCommentsOptions = value;
            }
        }

        public bool CommentsInsertLineBeforeBlockComment
        {
            get
            {
                return m_commentsInsertLineBeforeBlockComment;
            }
            set
            {
                m_commentsInsertLineBeforeBlockComment = value;
            }
        }

        public bool CommentsInsertLineAfterBlockComment
        {
            get
            {
                return m_commentsInsertLineAfterBlockComment;
            }
            set
            {
                m_commentsInsertLineAfterBlockComment = value;
            }
        }

        public bool CommentsAddRowOfCharacterToFirstLine
        {
            get
            {
                return m_commentsAddRowOfCharacterToFirstLine;
            }
            set
            {
                m_commentsAddRowOfCharacterToFirstLine = value;
            }
        }

        /// <summary>
        /// Character for the first-line row; GetCSharpCode writes it bare, for example
        /// CommentsAddRowToFirstLineCharacter = #;, and FromCSharpCode converts the one-character
        /// string back to a char.
        /// </summary>
        public char CommentsAddRowToFirstLineCharacter
        {
            get
            {
                return m_commentsAddRowToFirstLineCharacter;
            }
            set
            {
                m_commentsAddRowToFirstLineCharacter = value;
            }
        }

        public bool CommentsAddRowOfCharacterToLastLine
        {
            get
            {
                return m_commentsAddRowOfCharacterToLastLine;
            }
            set
            {
                m_commentsAddRowOfCharacterToLastLine = value;
            }
        }

        public char CommentsAddRowToLastLineCharacter
        {
            get
            {
                return m_commentsAddRowToLastLineCharacter;
            }
            set
            {
                m_commentsAddRowToLastLineCharacter = value;
            }
        }

        public EnforceCommentType CommentsEnforceCommentType
        {
            get
            {
                return m_commentsEnforceCommentType;
            }
            set
            {
                m_commentsEnforceCommentType = value;
            }
        }

        public bool CommentsEnforceComments
        {
            get
            {
                return m_commentsEnforceComments;
            }
            set
            {
                m_commentsEnforceComments = value;
            }
        }

        public bool CommentsRemoveBlockComments
        {
            get
            {
                return m_commentsRemoveBlockComments;
            }
            set
            {
                m_commentsRemoveBlockComments = value;
            }
        }

        public bool CommentsRemoveLineComments
        {
            get
            {
                return m_commentsRemoveLineComments;
            }
            set
            {
                m_commentsRemoveLineComments = value;
            }
        }

        public bool OperationsArithmeticFormat
        {
            get
            {
                return m_operationsArithmeticFormat;
            }
            set
            {
                m_operationsArithmeticFormat = value;
            }
        }

        public bool OperationsArithmeticExceptIfOperationLengthIsLess
        {
            get
            {
                return m_operationsArithmeticExceptIfOperationLengthIsLess;
            }
            set
            {
                m_operationsArithmeticExceptIfOperationLengthIsLess = value;
            }
        }

        /// <summary>
        /// Threshold used with OperationsArithmeticExceptIfOperationLengthIsLess: 15 after
        /// LoadDefaultSettings, 0 after Clear. Any int is accepted.
        /// </summary>
        public int OperationsArithmeticExceptCharactersCount
        {
            get
            {
                return m_operationsArithmeticExceptCharactersCount;
            }
            set
            {
                m_operationsArithmeticExceptCharactersCount = value;
            }
        }

        public bool OperationsArithmeticMoveOperationOnNewLine
        {
            get
            {
                return m_operationsArithmeticMoveOperationOnNewLine;
            }
            set
            {
                m_operationsArithmeticMoveOperationOnNewLine = value;
            }
        }

        public ExpressionFirstOperandIndentType OperationsArithmeticOperationIndentType
        {
            get
            {
                return m_operationsArithmeticOperationIndentType;
            }
            set
            {
                m_operationsArithmeticOperationIndentType = value;
            }
        }

        /// <summary>
        /// Indent size for the arithmetic first operand: 7 by default, 3 after Clear.
        /// </summary>
        public int OperationsArithmeticOperationIndent
        {
            get
            {
                return m_operationsArithmeticOperationIndent;
            }
            set
            {
                m_operationsArithmeticOperationIndent = value;
            }
        }

        public bool OperationsArithmeticShowOnMultipleLines
        {
            get
            {
                return m_operationsArithmeticShowOnMultipleLines;
            }
            set
            {
                m_operationsArithmeticShowOnMultipleLines = value;
            }
        }

        public ArithmeticSubsequentOperandsPositionType OperationsArithmeticShowOnMultipleLinesPositionType
        {
            get
            {
                return m_operationsArithmeticShowOnMultipleLinesPositionType;
            }
            set
            {
                m_operationsArithmeticShowOnMultipleLinesPositionType = value;
            }
        }

        public bool OperationsComparisonFormat
        {
            get
            {
                return m_operationsComparisonFormat;
            }
            set
            {
                m_operationsComparisonFormat = value;
            }
        }

        public bool OperationsComparisonExceptIfOperationLengthIsLess
        {
            get
            {
                return m_operationsComparisonExceptIfOperationLengthIsLess;
            }
            set
            {
                m_operationsComparisonExceptIfOperationLengthIsLess = value;
            }
        }

        public int OperationsComparisonExceptCharactersCount
        {
            get
            {
                return m_operationsComparisonExceptCharactersCount;
            }
            set
            {
                m_operationsComparisonExceptCharactersCount = value;
            }
        }

        public bool OperationsComparisonMoveOperationOnNewLine
        {
            get
            {
                return m_operationsComparisonMoveOperationOnNewLine;
            }
            set
            {
                m_operationsComparisonMoveOperationOnNewLine = value;
            }
        }

        /// <summary>
        /// Comparison's first-operand indent type, the counterpart of
        /// OperationsArithmeticOperationIndentType; GetCSharpCode writes it under this name.
        /// </summary>
        public ExpressionFirstOperandIndentType OperationsComparisonMoveOperationOnNewLineType
        {
            get
            {
                return m_operationsComparisonMoveOperationOnNewLineType;
            }
            set
            {
                m_operationsComparisonMoveOperationOnNewLineType = value;
            }
        }

        public int OperationsComparisonOperationIndent
        {
            get
            {
                return m_operationsComparisonOperationIndent;
            }
            set
            {
                m_operationsComparisonOperationIndent = value;
            }
        }

        public bool OperationsComparisonShowOnMultipleLines
        {
            get
            {
                return m_operationsComparisonShowOnMultipleLines;
            }
            set
            {
                m_operationsComparisonShowOnMultipleLines = value;
            }
        }

        public ArithmeticSubsequentOperandsPositionType OperationsComparisonShowOnMultipleLinesPositionType
        {
            get
            {
                return m_operationsComparisonShowOnMultipleLinesPositionType;
            }
            set
            {
                m_operationsComparisonShowOnMultipleLinesPositionType = value;
            }
        }

        public bool OperationsLogicalFormat
        {
            get
            {
                return m_operationsLogicalFormat;
            }
            set
            {
                m_operationsLogicalFormat = value;
            }
        }

        public bool OperationsLogicalExceptIfOperationLengthIsLess
        {
            get
            {
                return m_operationsLogicalExceptIfOperationLengthIsLess;
            }
            set
            {
                m_operationsLogicalExceptIfOperationLengthIsLess = value;
            }
        }

        /// <summary>
        /// Logical threshold: 20 after LoadDefaultSettings even though the except flag is off
        /// there, 0 after Clear.
        /// </summary>
        public int OperationsLogicalExceptCharactersCount
        {
            get
            {
                return m_operationsLogicalExceptCharactersCount;
            }
            set
            {
                m_operationsLogicalExceptCharactersCount = value;
            }
        }

        public bool OperationsLogicalMoveOperationOnNewLine
        {
            get
            {
                return m_operationsLogicalMoveOperationOnNewLine;
            }
            set
            {
                m_operationsLogicalMoveOperationOnNewLine = value;
            }
        }

        public ExpressionFirstOperandIndentType OperationsLogicalOperationIndentType
        {
            get
            {
                return m_operationsLogicalOperationIndentType;
            }
            set
            {
                m_operationsLogicalOperationIndentType = value;
            }
        }

        /// <summary>
        /// Logical indent: 12 by default and 0 after Clear, where the other two groups get 3.
        /// </summary>
        public int OperationsLogicalOperationIndent
        {
            get
            {
                return m_operationsLogicalOperationIndent;
            }
            set
            {
                m_operationsLogicalOperationIndent = value;
            }
        }

        public bool OperationsLogicalShowOnMultipleLines
        {
            get
            {
                return m_operationsLogicalShowOnMultipleLines;
            }
            set
            {
                m_operationsLogicalShowOnMultipleLines = value;
            }
        }

        public ArithmeticSubsequentOperandsPositionType OperationsLogicalShowOnMultipleLinesPositionType
        {
            get
            {
                return m_operationsLogicalShowOnMultipleLinesPositionType;
            }
            set
            {
                m_operationsLogicalShowOnMultipleLinesPositionType = value;
            }
        }

        /// <summary>
        /// Master switch for data statement formatting; the four QueriesPlace...OnNewLineEx
        /// properties read false while it is off.
        /// </summary>
        public bool QueriesFormatDataStatements
        {
            get
            {
                return m_queriesFormatDataStatements;
            }
            set
            {
                m_queriesFormatDataStatements = value;
            }
        }

        public bool QueriesFormatDataStatementsExceptWithLength
        {
            get
            {
                return m_queriesFormatDataStatementsExceptWithLength;
            }
            set
            {
                m_queriesFormatDataStatementsExceptWithLength = value;
            }
        }

        public int QueriesFormatDataStatementsMinLength
        {
            get
            {
                return m_queriesFormatDataStatementsMinLength;
            }
            set
            {
                m_queriesFormatDataStatementsMinLength = value;
            }
        }

        public bool QueriesPlaceFromOnNewLine
        {
            get
            {
                return m_queriesPlaceFromOnNewLine;
            }
            set
            {
                m_queriesPlaceFromOnNewLine = value;
            }
        }

        public FromIndentType QueriesPlaceFromIndentType
        {
            get
            {
                return m_queriesPlaceFromIndentType;
            }
            set
            {
                m_queriesPlaceFromIndentType = value;
            }
        }

        public int QueriesPlaceFromFixedIndentSize
        {
            get
            {
                return m_queriesPlaceFromFixedIndentSize;
            }
            set
            {
                m_queriesPlaceFromFixedIndentSize = value;
            }
        }

        public bool QueriesPlaceWhereOnNewLine
        {
            get
            {
                return m_queriesPlaceWhereOnNewLine;
            }
            set
            {
                m_queriesPlaceWhereOnNewLine = value;
            }
        }

        public WhereIndentType QueriesPlaceWhereIndentType
        {
            get
            {
                return m_queriesPlaceWhereIndentType;
            }
            set
            {
                m_queriesPlaceWhereIndentType = value;
            }
        }

        public int QueriesPlaceWhereFixedIndentSize
        {
            get
            {
                return m_queriesPlaceWhereFixedIndentSize;
            }
            set
            {
                m_queriesPlaceWhereFixedIndentSize = value;
            }
        }

        public bool QueriesPlaceOrderByOnNewLine
        {
            get
            {
                return m_queriesPlaceOrderByOnNewLine;
            }
            set
            {
                m_queriesPlaceOrderByOnNewLine = value;
            }
        }

        public OrderByIndentType QueriesPlaceOrderByIndentType
        {
            get
            {
                return m_queriesPlaceOrderByIndentType;
            }
            set
            {
                m_queriesPlaceOrderByIndentType = value;
            }
        }

        /// <summary>
        /// ORDER BY fixed indent: 0 after LoadDefaultSettings, 5 after Clear.
        /// </summary>
        public int QueriesPlaceOrderByFixedIndentSize
        {
            get
            {
                return m_queriesPlaceOrderByFixedIndentSize;
            }
            set
            {
                m_queriesPlaceOrderByFixedIndentSize = value;
            }
        }

        public bool QueriesPlaceSetOnNewLine
        {
            get
            {
                return m_queriesPlaceSetOnNewLine;
            }
            set
            {
                m_queriesPlaceSetOnNewLine = value;
            }
        }

        public SetIndentType QueriesPlaceSetIndentType
        {
            get
            {
                return m_queriesPlaceSetIndentType;
            }
            set
            {
                m_queriesPlaceSetIndentType = value;
            }
        }

        public int QueriesPlaceSetFixedIndentSize
        {
            get
            {
                return m_queriesPlaceSetFixedIndentSize;
            }
            set
            {
                m_queriesPlaceSetFixedIndentSize = value;
            }
        }

        public bool QueriesAliasesPlaceAsOnNewLine
        {
            get
            {
                return m_queriesAliasesPlaceAsOnNewLine;
            }
            set
            {
                m_queriesAliasesPlaceAsOnNewLine = value;
            }
        }

        public AsIndentType QueriesAliasesPlaceAsIndentType
        {
            get
            {
                return m_queriesAliasesPlaceAsIndentType;
            }
            set
            {
                m_queriesAliasesPlaceAsIndentType = value;
            }
        }

        public int QueriesAliasesPlaceAsFixedIndentSize
        {
            get
            {
                return m_queriesAliasesPlaceAsFixedIndentSize;
            }
            set
            {
                m_queriesAliasesPlaceAsFixedIndentSize = value;
            }
        }

        public bool QueriesAliasesAlignAllAliasNames
        {
            get
            {
                return m_queriesAliasesAlignAllAliasNames;
            }
            set
            {
                m_queriesAliasesAlignAllAliasNames = value;
            }
        }

        public bool QueriesAliasesAlwaysUseAsForAliases
        {
            get
            {
                return m_queriesAliasesAlwaysUseAsForAliases;
            }
            set
            {
                m_queriesAliasesAlwaysUseAsForAliases = value;
            }
        }

        public bool QueriesOtherAlwaysUseIntoInInsertStatements
        {
            get
            {
                return m_queriesOtherAlwaysUseIntoInInsertStatements;
            }
            set
            {
                m_queriesOtherAlwaysUseIntoInInsertStatements = value;
            }
        }

        public bool AlignSelectWithInsert
        {
            get
            {
                return m_alignSelectWithInsert;
            }
            set
            {
                m_alignSelectWithInsert = value;
            }
        }

        public bool JoinsFormatJoinStatements
        {
            get
            {
                return m_joinsFormatJoinStatements;
            }
            set
            {
                m_joinsFormatJoinStatements = value;
            }
        }

        public bool JoinsExceptFormatJoinsStatementWithLength
        {
            get
            {
                return m_joinsExceptFormatJoinsStatementWithLength;
            }
            set
            {
                m_joinsExceptFormatJoinsStatementWithLength = value;
            }
        }

        public int JoinsExceptFormatJoinsStatementMinLength
        {
            get
            {
                return m_joinsExceptFormatJoinsStatementMinLength;
            }
            set
            {
                m_joinsExceptFormatJoinsStatementMinLength = value;
            }
        }

        public bool JoinsMoveJoinOperationToNewLine
        {
            get
            {
                return m_joinsMoveJoinOperationToNewLine;
            }
            set
            {
                m_joinsMoveJoinOperationToNewLine = value;
            }
        }

        public JoinStatementsIndentType JoinsJoinStatementsIndentType
        {
            get
            {
                return m_joinsJoinStatementsIndentType;
            }
            set
            {
                m_joinsJoinStatementsIndentType = value;
            }
        }

        public int JoinsJoinStatementsFixedIndentSize
        {
            get
            {
                return m_joinsJoinStatementsFixedIndentSize;
            }
            set
            {
                m_joinsJoinStatementsFixedIndentSize = value;
            }
        }

        /// <summary>
        /// The three ...2 properties are the only public access to the join object fields;
        /// CopySettings and the text format use these names.
        /// </summary>
        public bool JoinsPlaceJoinObjectOnNewLine2
        {
            get
            {
                return m_joinsPlaceJoinObjectOnNewLine;
            }
            set
            {
                m_joinsPlaceJoinObjectOnNewLine = value;
            }
        }

        public bool JoinsPlaceJoinObjectIndent2
        {
            get
            {
                return m_joinsPlaceJoinObjectIndent;
            }
            set
            {
                m_joinsPlaceJoinObjectIndent = value;
            }
        }

        public int JoinsPlaceJoinObjectFixedIndentSize2
        {
            get
            {
                return m_joinsPlaceJoinObjectFixedIndentSize;
            }
            set
            {
                m_joinsPlaceJoinObjectFixedIndentSize = value;
            }
        }

        public bool JoinsPlaceJoinKeywordOnNewLine
        {
            get
            {
                return m_joinsPlaceJoinKeywordOnNewLine;
            }
            set
            {
                m_joinsPlaceJoinKeywordOnNewLine = value;
            }
        }

        public bool JoinsPlaceJoinKeywordIndent
        {
            get
            {
                return m_joinsPlaceJoinKeywordIndent;
            }
            set
            {
                m_joinsPlaceJoinKeywordIndent = value;
            }
        }

        public int JoinsPlaceJoinKeywordFixedIndentSize
        {
            get
            {
                return m_joinsPlaceJoinKeywordFixedIndentSize;
            }
            set
            {
                m_joinsPlaceJoinKeywordFixedIndentSize = value;
            }
        }

        /// <summary>
        /// Exposes m_joinsJoinKeywordPlacement; AlignWithTable in both the default and the cleared
        /// profile.
        /// </summary>
        public JoinKeywordAlignment JoinsJoinKeywordAlignment
        {
            get
            {
                return m_joinsJoinKeywordPlacement;
            }
            set
            {
                m_joinsJoinKeywordPlacement = value;
            }
        }

        public bool JoinsPlaceOnKeywordOnNewLine
        {
            get
            {
                return m_joinsPlaceOnKeywordOnNewLine;
            }
            set
            {
                m_joinsPlaceOnKeywordOnNewLine = value;
            }
        }

        public OnKeywordIndentType JoinsPlaceOnKeywordIndentType
        {
            get
            {
                return m_joinsPlaceOnKeywordIndentType;
            }
            set
            {
                m_joinsPlaceOnKeywordIndentType = value;
            }
        }

        /// <summary>
        /// Fixed-indent flag for ON, false in both profiles; it is stored next to
        /// JoinsPlaceOnKeywordIndentType and neither is adjusted when the other changes.
        /// </summary>
        public bool JoinsPlaceOnKeywordFixedIndent
        {
            get
            {
                return m_joinsPlaceOnKeywordFixedIndent;
            }
            set
            {
                m_joinsPlaceOnKeywordFixedIndent = value;
            }
        }

        public int JoinsPlaceOnKeywordFixedIndentSize
        {
            get
            {
                return m_joinsPlaceOnKeywordFixedIndentSize;
            }
            set
            {
                m_joinsPlaceOnKeywordFixedIndentSize = value;
            }
        }

        public bool JoinsPlaceNestedJoinStatementsOnSeparateLines
        {
            get
            {
                return m_joinsPlaceNestedJoinStatementsOnSeparateLines;
            }
            set
            {
                m_joinsPlaceNestedJoinStatementsOnSeparateLines = value;
            }
        }

        public NestedJoinStatementsIndentType JoinsPlaceNestedJoinStatementsIndentType
        {
            get
            {
                return m_joinsPlaceNestedJoinStatementsIndentType;
            }
            set
            {
                m_joinsPlaceNestedJoinStatementsIndentType = value;
            }
        }

        public bool JoinsPlaceNestedJoinStatementsFixedIndent
        {
            get
            {
                return m_joinsPlaceNestedJoinStatementsFixedIndent;
            }
            set
            {
                m_joinsPlaceNestedJoinStatementsFixedIndent = value;
            }
        }

        public int JoinsPlaceNestedJoinStatementsFixedIndentSize
        {
            get
            {
                return m_joinsPlaceNestedJoinStatementsFixedIndentSize;
            }
            set
            {
                m_joinsPlaceNestedJoinStatementsFixedIndentSize = value;
            }
        }

        #region Case Management
        /// <summary>
        /// Master case flag: true by default, false after Clear.
        /// </summary>
        public bool CaseEnforceCapitalization
        {
            get
            {
                return m_caseEnforceCapitalization;
            }
            set
            {
                m_caseEnforceCapitalization = value;
            }
        }

        public bool CaseModifyKeywordCase
        {
            get
            {
                return m_caseModifyKeywordCase;
            }
            set
            {
                m_caseModifyKeywordCase = value;
            }
        }

        public CaseType CaseKeywordCase
        {
            get
            {
                return m_caseKeywordCase;
            }
            set
            {
                m_caseKeywordCase = value;
            }
        }

        /// <summary>
        /// Rejects negative values with ArgumentOutOfRangeException carrying the message from
        /// Resource.ERRORWRONGCASEPROPEROFFSET; 0 and positive values are stored. Setting -1 throws
        /// and leaves the old value, setting 2 stores 2. The other four ...ProperOffset setters
        /// apply the same rule.
        /// </summary>
        public int CaseKeywordProperOffset
        {
            get
            {
                return m_caseKeywordProperOffset;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", Resource.ERRORWRONGCASEPROPEROFFSET);
                }
                else
                {
                    m_caseKeywordProperOffset = value;
                }
            }
        }

        public bool CaseModifyTypeCase
        {
            get
            {
                return m_caseModifyTypeCase;
            }
            set
            {
                m_caseModifyTypeCase = value;
            }
        }

        public CaseType CaseTypeCase
        {
            get
            {
                return m_caseTypeCase;
            }
            set
            {
                m_caseTypeCase = value;
            }
        }

        public int CaseTypeProperOffset
        {
            get
            {
                return m_caseTypeProperOffset;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", Resource.ERRORWRONGCASEPROPEROFFSET);
                }
                else
                {
                    m_caseTypeProperOffset = value;
                }
            }
        }

        public bool CaseModifySystemFunctionCase
        {
            get
            {
                return m_caseModifySystemFunctionCase;
            }
            set
            {
                m_caseModifySystemFunctionCase = value;
            }
        }

        public CaseType CaseSystemFunctionCase
        {
            get
            {
                return m_caseSystemFunctionCase;
            }
            set
            {
                m_caseSystemFunctionCase = value;
            }
        }

        public int CaseSystemFunctionProperOffset
        {
            get
            {
                return m_caseSystemFunctionProperOffset;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", Resource.ERRORWRONGCASEPROPEROFFSET);
                }
                else
                {
                    m_caseSystemFunctionProperOffset = value;
                }
            }
        }

        public bool CaseModifyIdentifierCase
        {
            get
            {
                return m_caseModifyIdentifierCase;
            }
            set
            {
                m_caseModifyIdentifierCase = value;
            }
        }

        public CaseType CaseIdentifierCase
        {
            get
            {
                return m_caseIdentifierCase;
            }
            set
            {
                m_caseIdentifierCase = value;
            }
        }

        public int CaseIdentifierProperOffset
        {
            get
            {
                return m_caseIdentifierProperOffset;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", Resource.ERRORWRONGCASEPROPEROFFSET);
                }
                else
                {
                    m_caseIdentifierProperOffset = value;
                }
            }
        }

        public bool CaseModifyVariableCase
        {
            get
            {
                return m_caseModifyVariableCase;
            }
            set
            {
                m_caseModifyVariableCase = value;
            }
        }

        public CaseType CaseVariableCase
        {
            get
            {
                return m_caseVariableCase;
            }
            set
            {
                m_caseVariableCase = value;
            }
        }

        public int CaseVariableProperOffset
        {
            get
            {
                return m_caseVariableProperOffset;
            }
            set
            {
                if (value < 0)
                {
                    throw new ArgumentOutOfRangeException("value", Resource.ERRORWRONGCASEPROPEROFFSET);
                }
                else
                {
                    m_caseVariableProperOffset = value;
                }
            }
        }
        #endregion

        #region Definitions Management

        /// <summary>
        /// Definition body placement: new line with indent 5 by default, off with size 0 after
        /// Clear.
        /// </summary>
        public bool DefinitionsPlaceBodyOnNewLine
        {
            get
            {
                return m_definitionsPlaceBodyOnNewLine;
            }
            set
            {
                m_definitionsPlaceBodyOnNewLine = value;
            }
        }

        public bool DefinitionsPlaceBodyOnNewLineIndent
        {
            get
            {
                return m_definitionsPlaceBodyOnNewLineIndent;
            }
            set
            {
                m_definitionsPlaceBodyOnNewLineIndent = value;
            }
        }

        public int DefinitionsPlaceBodyOnNewLineIndentSize
        {
            get
            {
                return m_definitionsPlaceBodyOnNewLineIndentSize;
            }
            set
            {
                m_definitionsPlaceBodyOnNewLineIndentSize = value;
            }
        }

        #endregion

        /// <summary>
        /// Both BEGIN/END insertion flags are false in the default and the cleared profile;
        /// KeywordsBeginScopeOnIfStatementEx and KeywordsBeginScopeOnCreateProcEx return them
        /// unchanged.
        /// </summary>
        public bool KeywordsAlwaysUseBeginAndEndInIfStatement
        {
            get
            {
                return m_keywordsAlwaysUseBeginAndEndInIfStatement;
            }
            set
            {
                m_keywordsAlwaysUseBeginAndEndInIfStatement = value;
            }
        }

        public bool KeywordsAlwaysUseBeginAndEndInCreateProc
        {
            get
            {
                return m_keywordsAlwaysUseBeginAndEndInCreateProc;
            }
            set
            {
                m_keywordsAlwaysUseBeginAndEndInCreateProc = value;
            }
        }

        #region WHEN keyword
        public bool KeywordsPlaceWhenOnNewLine
        {
            get
            {
                return m_keywordsPlaceWhenOnNewLine;
            }
            set
            {
                m_keywordsPlaceWhenOnNewLine = value;
            }
        }

        public bool KeywordsIndentWhen
        {
            get
            {
                return m_keywordsIndentWhen;
            }
            set
            {
                m_keywordsIndentWhen = value;
            }
        }

        /// <summary>
        /// Indent for WHEN; it counts only through KeywordsIndentWhenEx, which also needs the
        /// new-line flag. 4 by default, 5 after Clear.
        /// </summary>
        public int KeywordsIndentWhenSpaceCount
        {
            get
            {
                return m_keywordsIndentWhenSpaceCount;
            }
            set
            {
                m_keywordsIndentWhenSpaceCount = value;
            }
        }
        #endregion

        #region THEN keyword
        public bool KeywordsPlaceThenOnNewLine
        {
            get
            {
                return m_keywordsPlaceThenOnNewLine;
            }
            set
            {
                m_keywordsPlaceThenOnNewLine = value;
            }
        }

        public bool KeywordsIndentThen
        {
            get
            {
                return m_keywordsIndentThen;
            }
            set
            {
                m_keywordsIndentThen = value;
            }
        }

        public int KeywordsIndentThenSpaceCount
        {
            get
            {
                return m_keywordsIndentThenSpaceCount;
            }
            set
            {
                m_keywordsIndentThenSpaceCount = value;
            }
        }
        #endregion

        #region ELSE keyword
        public bool KeywordsPlaceElseOnNewLine
        {
            get
            {
                return m_keywordsPlaceElseOnNewLine;
            }
            set
            {
                m_keywordsPlaceElseOnNewLine = value;
            }
        }

        public bool KeywordsIndentElse
        {
            get
            {
                return m_keywordsIndentElse;
            }
            set
            {
                m_keywordsIndentElse = value;
            }
        }

        public int KeywordsIndentElseSpaceCount
        {
            get
            {
                return m_keywordsIndentElseSpaceCount;
            }
            set
            {
                m_keywordsIndentElseSpaceCount = value;
            }
        }
        #endregion    

        #region BEGIN/END keywords
        /// <summary>
        /// BEGIN/END indent flags and counts: on with 4 by default, off with 4 after Clear.
        /// </summary>
        public bool KeywordsIndentBeginEnd
        {
            get
            {
                return m_keywordsIndentBeginEnd;

            }
            set
            {
                m_keywordsIndentBeginEnd = value;
            }
        }

        public bool KeywordsIndentWithinBeginEnd
        {
            get
            {
                return m_keywordsIndentWithinBeginEnd;
            }
            set
            {
                m_keywordsIndentWithinBeginEnd = value;
            }
        }

        public int KeywordsIndentBeginEndSpaceCount
        {
            get
            {
                return m_keywordsIndentBeginEndSpaceCount;
            }
            set
            {
                m_keywordsIndentBeginEndSpaceCount = value;
            }
        }

        public int KeywordsIndentWithinBeginEndSpaceCount
        {
            get
            {
                return m_keywordsIndentWithinBeginEndSpaceCount;
            }
            set
            {
                m_keywordsIndentWithinBeginEndSpaceCount = value;
            }
        }
        #endregion

        public bool ConditionBodyStatementIndent
        {
            get
            {
                return m_conditionBodyStatementIndent;
            }
            set
            {
                m_conditionBodyStatementIndent = value;
            }
        }

        /// <summary>
        /// Condition body indent: 4 by default and not changed by Clear.
        /// </summary>
        public int ConditionBodyStatementIndentSize
        {
            get
            {
                return m_conditionBodyStatementIndentSize;
            }
            set
            {
                m_conditionBodyStatementIndentSize = value;
            }
        }

        /// <summary>
        /// Effective flag for collapsing empty lines: true only when white-space management is on
        /// and the type is ChangeSeveralEmptyLinesIntoOneEmptyLine. Because the type holds one
        /// value, this and GeneralRemoveEmptyLinesEx are never both true; with the defaults (on,
        /// RemoveEmptyLines) this reads false and the next one true.
        /// </summary>
        internal bool GeneralChangeSeveralEmptyLinesIntoOneEmptyLineEx
        {
            get
            {
                return (m_generalManageWhiteSpace && (m_generalManageWhiteSpaceType == ManageWhiteSpaceType.ChangeSeveralEmptyLinesIntoOneEmptyLine));
            }
        }

        internal bool GeneralRemoveEmptyLinesEx
        {
            get
            {
                return (m_generalManageWhiteSpace && (m_generalManageWhiteSpaceType == ManageWhiteSpaceType.RemoveEmptyLines));
            }
        }


        #region Comments
        /// <summary>
        /// Each comment Ex property combines its flag with IsUseCommentsOptions, so switching the
        /// master off disables them all without losing the individual values. After
        /// LoadDefaultSettings, for example, CommentsInsertLineBeforeBlockComment and the master
        /// are both true, so the before and after Ex values read true; setting IsUseCommentsOptions
        /// to false makes them read false.
        /// </summary>
        internal bool CommentsAddRowOfCharacterToFirstLineEx
        {
            get
            {
                return (m_commentsAddRowOfCharacterToFirstLine && m_isUseCommentsOptions);
            }
        }

        internal bool CommentsAddRowOfCharacterToLastLineEx
        {
            get
            {
                return (m_commentsAddRowOfCharacterToLastLine && m_isUseCommentsOptions);
            }
        }

        internal bool CommentsInsertLineBeforeBlockCommentEx
        {
            get
            {
                return (m_commentsInsertLineBeforeBlockComment && m_isUseCommentsOptions);
            }
        }

        internal bool CommentsInsertLineAfterBlockCommentEx
        {
            get
            {
                return (m_commentsInsertLineAfterBlockComment && m_isUseCommentsOptions);
            }
        }

        /// <summary>
        /// True only when enforcement is on, the master switch is on and the enforce type is Block;
        /// CommentsAllCommentsToLineEx needs Line instead, so at most one of the two is true. In
        /// the default profile enforcement is off, so both read false.
        /// </summary>
        internal bool CommentsAllCommentsToBlockEx
        {
            get
            {
                return (m_commentsEnforceCommentType == EnforceCommentType.Block) && m_commentsEnforceComments && m_isUseCommentsOptions;
            }
        }

        internal bool CommentsAllCommentsToLineEx
        {
            get
            {
                return (m_commentsEnforceCommentType == EnforceCommentType.Line) && m_commentsEnforceComments && m_isUseCommentsOptions;
            }
        }

        internal bool CommentsRemoveBlockCommentsEx
        {
            get
            {
                return (m_commentsRemoveBlockComments && m_isUseCommentsOptions);
            }
        }

        internal bool CommentsRemoveLineCommentsEx
        {
            get
            {
                return (m_commentsRemoveLineComments && m_isUseCommentsOptions);
            }
        }
        #endregion

        /// <summary>
        /// Read-only view of m_generalIndentSpacesCount. Being internal and without a setter, it is
        /// neither written by GetCSharpCode nor settable through FromCSharpCode.
        /// </summary>
        internal int GeneralIndentSpacesCount
        {
            get
            {
                return m_generalIndentSpacesCount;
            }
        }

        #region Lists
        /// <summary>
        /// Columns list flags that apply only while that list's FormatList is on. They index
        /// ListOptions on every read, so they follow later changes to the entry or a replaced
        /// ListOptions. Default profile: FormatList and PlaceEachItemOnSeparateLine true,
        /// PlaceListOnNewLine false, so this reads true and the next one false.
        /// </summary>
        internal bool ListsColumnsSubsequentItemsOnNewLineEx
        {
            get
            {
                return (ListOptions[ListType.Columns].FormatList && ListOptions[ListType.Columns].PlaceEachItemOnSeparateLine);
            }
        }

        internal bool ListsColumnsFirstItemOnNewLineEx
        {
            get
            {
                return (ListOptions[ListType.Columns].FormatList && ListOptions[ListType.Columns].PlaceListOnNewLine);
            }
        }
        #endregion

        /// <summary>
        /// FROM, WHERE, ORDER BY and SET go on a new line only when both data statement formatting
        /// and the specific flag are on; after Clear all four read false.
        /// </summary>
        internal bool QueriesPlaceFromOnNewLineEx
        {
            get
            {
                return (QueriesFormatDataStatements && QueriesPlaceFromOnNewLine);
            }
        }

        internal bool QueriesPlaceWhereOnNewLineEx
        {
            get
            {
                return (QueriesFormatDataStatements && QueriesPlaceWhereOnNewLine);
            }
        }

        internal bool QueriesPlaceOrderByOnNewLineEx
        {
            get
            {
                return (QueriesFormatDataStatements && QueriesPlaceOrderByOnNewLine);
            }
        }

        internal bool QueriesPlaceSetOnNewLineEx
        {
            get
            {
                return (QueriesFormatDataStatements && QueriesPlaceSetOnNewLine);
            }
        }

        /// <summary>
        /// These four return their public flag unchanged, with no master switch involved.
        /// </summary>
        internal bool QueriesAliasesAlwaysUseAsForAliasesEx
        {
            get
            {
                return (QueriesAliasesAlwaysUseAsForAliases);
            }
        }

        internal bool QueriesOtherAlwaysUseIntoInInsertStatementsEx
        {
            get
            {
                return (QueriesOtherAlwaysUseIntoInInsertStatements);
            }
        }

        internal bool KeywordsBeginScopeOnIfStatementEx
        {
            get
            {
                return (KeywordsAlwaysUseBeginAndEndInIfStatement);
            }
        }

        internal bool KeywordsBeginScopeOnCreateProcEx
        {
            get
            {
                return (KeywordsAlwaysUseBeginAndEndInCreateProc);
            }
        }

        internal bool KeywordsPlaceWhenOnNewLineEx
        {
            get
            {
                return (KeywordsPlaceWhenOnNewLine);
            }
        }

        /// <summary>
        /// An indent for WHEN applies only when WHEN is also placed on a new line: with
        /// KeywordsPlaceWhenOnNewLine false and KeywordsIndentWhen true this reads false. The THEN
        /// and ELSE versions below follow the same rule.
        /// </summary>
        internal bool KeywordsIndentWhenEx
        {
            get
            {
                return ((true == KeywordsPlaceWhenOnNewLineEx) && (true == KeywordsIndentWhen));
            }
        }

        internal bool KeywordsPlaceThenOnNewLineEx
        {
            get
            {
                return (KeywordsPlaceThenOnNewLine);
            }
        }

        internal bool KeywordsIndentThenEx
        {
            get
            {
                return ((true == KeywordsPlaceThenOnNewLineEx) && (true == KeywordsIndentThen));
            }
        }

        internal bool KeywordsPlaceElseOnNewLineEx
        {
            get
            {
                return (KeywordsPlaceElseOnNewLine);
            }
        }

        internal bool KeywordsIndentElseEx
        {
            get
            {
                return ((true == KeywordsPlaceElseOnNewLineEx) && (true == KeywordsIndentElse));
            }
        }

        /// <summary>
        /// Auto-properties with no named field; nothing in this class assigns them, so they start
        /// false. As public read-write properties they are compared by GetCSharpCode and can be set
        /// by FromCSharpCode, for example with CheckForUpdatesAtStartup = true;.
        /// </summary>
        public bool CheckForUpdatesAtStartup
        {
            get;
            set;
        }

        public bool ShowPatches
        {
            get;
            set;
        }

        public bool DontShowRenewal
        {
            get;
            set;
        }
        #endregion
    }
}
