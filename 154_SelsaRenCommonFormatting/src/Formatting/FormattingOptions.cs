/*
 * Holds one SQL formatting profile as a flat set of typed settings plus two keyed collections: one
 * of list options per ListType, and one of parenthesis options per allowed parenthesis type. The
 * constructor fills it through LoadDefaultSettings, while Clear resets it to a plainer baseline of
 * mostly false flags, lowercase casing and small fixed indents. GetCSharpCode walks the public
 * properties by reflection and writes one "Name = value;" line for each value that differs from a
 * freshly cleared instance. FromCSharpCode starts from that same cleared state and replays such
 * lines through reflection and type converters, so the two methods depend on the baseline and the
 * text shape staying in step. CopySettings moves a profile into an existing instance through the
 * public setters, and the internal members ending in Ex combine several stored flags into the
 * effective switches that formatting code reads.
 */
#region Using

using System;
using System.ComponentModel;
using System.Reflection;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Formatters.Parenthesis;
using SelsaRen.Common.Formatting.Properties;

#endregion

namespace SelsaRen.Common.Formatting.Formatting
{
    /// <summary>
    /// Marked for runtime serialization, which stores every instance field, including the two
    /// option collections and the hidden backing fields of the automatic properties. Renaming or
    /// retyping a field therefore changes the stored shape of an instance. The collection and entry
    /// types held here must also be serializable for a whole instance to serialize.
    /// </summary>
    [Serializable]
    public class FormattingOptions
    {
        #region .: Fields & Contants :.

        /// <summary>
        /// Shared indent of 3. Clear uses it for the arithmetic and comparison operand indents, and
        /// LoadDefaultSettings uses it for most of the parenthesis indent sizes. Being internal, it
        /// can also be read by other types in this assembly.
        /// </summary>
        internal const int DEFAULT_INDENT_SIZE = 3;
        /// <summary>
        /// Clear writes this value of 4 into GeneralIndentSpacesCount. No other method in this
        /// class assigns that property.
        /// </summary>
        private const int DEFAULT_INDENT_SPACES_COUNT = 4;
        private const int DEFAULT_JOIN_OBJECT_INDENT_SIZE = 0;
        /// <summary>
        /// Indent of 4 that both Clear and LoadDefaultSettings write into the BEGIN/END space count
        /// and into the space count for statements inside BEGIN/END. Those two settings therefore
        /// start at 4 in either baseline, and GetCSharpCode only writes them after a caller changes
        /// them.
        /// </summary>
        private const int DEFAULT_KEYWORD_INDENT_SIZE = 4;
        private const int DEFAULT_ON_KEYWORD_INDENT_SIZE = 0;
        private const int DEFAULT_OPERATION_INDENT_SIZE = 7;
        internal const int DEFAULT_PARAMETERS_INDENT_SIZE = 5;
        /// <summary>
        /// Clear uses this value for the tab width, and LoadDefaultSettings writes the literal 5.
        /// Both baselines therefore agree on 5 spaces per tab, and GeneralSpaceCountInTab appears
        /// in GetCSharpCode output only when set to something else.
        /// </summary>
        private const int DEFAULT_SPACES_IN_TAB_COUNT = 5;
        /// <summary>
        /// Public constants are copied into any assembly that reads them at build time, so a
        /// changed value here only reaches other assemblies after they are rebuilt. Inside this
        /// class they feed LoadDefaultSettings; DefaultGeneralCharactersToWrap and
        /// DefaultSQLTypesIndentSize also feed Clear.
        /// </summary>
        public const int DefaultConditionBodyStatementIndentSize = 4;
        public const int DefaultDefinitionsPlaceBodyOnNewLineIndentSize = 5;
        /// <summary>
        /// Wrap width of 75 used by both Clear and LoadDefaultSettings. GetCSharpCode therefore
        /// never writes GeneralCharactersToWrap for a profile that kept it, and FromCSharpCode
        /// leaves it at 75 when the text does not mention it.
        /// </summary>
        public const int DefaultGeneralCharactersToWrap = 75;
        public const int DefaultGeneralClosingParenthesisFixedIndentSize = 4;
        public const int DefaultGeneralOpeningParenthesisFixedIndentSize = 3;
        public const int DefaultGeneralSpaceCountInTab = 5;
        /// <summary>
        /// LoadDefaultSettings uses 20 here, while Clear writes 10. A freshly constructed instance
        /// therefore produces the line "JoinsExceptFormatJoinsStatementMinLength = 20;" from
        /// GetCSharpCode, because 20 differs from the cleared value 10.
        /// </summary>
        public const int DefaultJoinsExceptFormatJoinsStatementMinLength = 20;
        public const int DefaultJoinsJoinStatementsFixedIndentSize = 5;
        public const int DefaultJoinsPlaceJoinKeywordFixedIndentSize = 5;
        public const int DefaultJoinsPlaceJoinObjectFixedIndentSize = 0;
        public const int DefaultJoinsPlaceNestedJoinStatementsFixedIndentSize = 0;
        public const int DefaultJoinsPlaceOnKeywordFixedIndentSize = 0;
        public const int DefaultKeywordsIndentElseSpaceCount = 4;
        public const int DefaultKeywordsIndentThenSpaceCount = 4;
        public const int DefaultKeywordsIndentWhenSpaceCount = 4;
        public const int DefaultListsColumnsFirstItemIndentSize = 3;
        public const int DefaultListsExecuteParameterListFirstItemIndentSize = 3;
        public const int DefaultListsFROMListFirstItemIndentSize = 3;
        public const int DefaultListsParametersFirstItemIndentSize = 5;
        public const int DefaultListsVariablesFirstItemIndentSize = 0;
        public const int DefaultListsWhereInValuesListFirstItemIndentSize = 3;
        /// <summary>
        /// LoadDefaultSettings uses 15 for the arithmetic and comparison operation-length
        /// thresholds, while Clear writes 0 to both. A fresh instance therefore emits both counts
        /// as 15 in GetCSharpCode output.
        /// </summary>
        public const int DefaultOperationsArithmeticExceptCharactersCount = 15;
        /// <summary>
        /// Arithmetic and comparison first-operand indents default to 7 in LoadDefaultSettings but
        /// to DEFAULT_INDENT_SIZE (3) after Clear. So each one is written by GetCSharpCode for a
        /// fresh instance.
        /// </summary>
        public const int DefaultOperationsArithmeticOperationIndent = 7;
        public const int DefaultOperationsComparisonExceptCharactersCount = 15;
        public const int DefaultOperationsComparisonOperationIndent = 7;
        public const int DefaultOperationsLogicalExceptCharactersCount = 15;
        /// <summary>
        /// The logical-operation indent is 12 in LoadDefaultSettings, while Clear writes 0 here
        /// rather than the 3 it gives the arithmetic and comparison indents.
        /// </summary>
        public const int DefaultOperationsLogicalOperationIndent = 12;
        public const int DefaultQueriesAliasesPlaceAsFixedIndentSize = 3;
        /// <summary>
        /// LoadDefaultSettings uses 25 for the data-statement minimum length, while Clear writes
        /// 10. A fresh instance therefore emits "QueriesFormatDataStatementsMinLength = 25;".
        /// </summary>
        public const int DefaultQueriesFormatDataStatementsMinLength = 25;
        public const int DefaultQueriesNestedQueriesPlaceFirstNestedSelectFixedIndentSize = 4;
        public const int DefaultQueriesNestedQueriesPlaceSubsequentNestedSelectsFixedIndentSize = 9;
        /// <summary>
        /// The FROM and WHERE fixed indents are 0 in LoadDefaultSettings but 5 after Clear. A
        /// profile keeping the defaults therefore writes both as 0 in GetCSharpCode output.
        /// </summary>
        public const int DefaultQueriesPlaceFromFixedIndentSize = 0;
        /// <summary>
        /// The SET fixed indent is 2 in LoadDefaultSettings against 5 after Clear. ORDER BY has no
        /// constant here; LoadDefaultSettings writes the literal 0 for it.
        /// </summary>
        public const int DefaultQueriesPlaceSetFixedIndentSize = 2;
        public const int DefaultQueriesPlaceWhereFixedIndentSize = 0;
        /// <summary>
        /// Indent size 1 for SQL data types. It is used by both Clear and LoadDefaultSettings, so
        /// SqlTypesIndenSize only appears in GetCSharpCode output after a caller changes it.
        /// </summary>
        public const int DefaultSQLTypesIndentSize = 1;
        public const int DefaultValueListsFirstItemIndentSize = 5;
        public const int DefaultValueListsRowValuesFirstItemIndentSize = 5;
        private const int JOINS_STATEMENT_MIN_LENGTH = 20;
        private bool m_alignSelectWithInsert;
        /// <summary>
        /// Profile metadata alongside m_name and m_description. Clear does not assign these three,
        /// so in the baseline used by GetCSharpCode and FromCSharpCode they keep the texts
        /// LoadDefaultSettings gave them.
        /// </summary>
        private string m_author;
        private bool m_caseEnforceCapitalization;
        private CaseType m_caseIdentifierCase;
        /// <summary>
        /// Each of the five ProperOffset fields stays at 0 or above when set through its property,
        /// because every such setter rejects negatives. Clear writes 0 to each field directly, and
        /// LoadDefaultSettings leaves them at whatever they already hold, which is 0 on a new
        /// instance.
        /// </summary>
        private int m_caseIdentifierProperOffset;
        private CaseType m_caseKeywordCase;

        private int m_caseKeywordProperOffset;
        private bool m_caseModifyIdentifierCase;
        private bool m_caseModifyKeywordCase;
        private bool m_caseModifySystemFunctionCase;
        private bool m_caseModifyTypeCase;
        private bool m_caseModifyVariableCase;
        private CaseType m_caseSystemFunctionCase;
        private int m_caseSystemFunctionProperOffset;
        private CaseType m_caseTypeCase;

        private int m_caseTypeProperOffset;
        private CaseType m_caseVariableCase;
        private int m_caseVariableProperOffset;
        /// <summary>
        /// The comment fields below hold the user's raw choices. Formatting code is meant to read
        /// them through the Ex properties, which also require m_isUseCommentsOptions, so a stored
        /// true here can still be ineffective.
        /// </summary>
        private bool m_commentsAddRowOfCharacterToFirstLine;
        private bool m_commentsAddRowOfCharacterToLastLine;
        /// <summary>
        /// Characters for the rows added above and below a comment, set to '*' in both baselines.
        /// GetCSharpCode writes a char without quotes, as in "CommentsAddRowToFirstLineCharacter =
        /// #;". A ';' or '=' stored here would be taken as a separator when that text is read back.
        /// </summary>
        private char m_commentsAddRowToFirstLineCharacter;
        private char m_commentsAddRowToLastLineCharacter;
        private bool m_commentsEnforceComments;
        /// <summary>
        /// A single enforced type serves both CommentsAllCommentsToBlockEx and
        /// CommentsAllCommentsToLineEx, so at most one of the two can be true at a time.
        /// </summary>
        private EnforceCommentType m_commentsEnforceCommentType;
        private bool m_commentsInsertLineAfterBlockComment;
        private bool m_commentsInsertLineBeforeBlockComment;
        private bool m_commentsRemoveBlockComments;
        private bool m_commentsRemoveLineComments;
        private bool m_conditionBodyStatementIndent;
        private int m_conditionBodyStatementIndentSize;
        private bool m_definitionsPlaceBodyOnNewLine;
        private bool m_definitionsPlaceBodyOnNewLineIndent;
        private int m_definitionsPlaceBodyOnNewLineIndentSize;
        private string m_description;
        private bool m_expressionsAddSpacesAroundArithmeticOperators;
        private bool m_expressionsAddSpacesAroundComparisonOperators;
        private bool m_generalAddSpacesAfterCommas;
        private bool m_generalAddSpacesAroundAssignmentOperators;
        private bool m_generalAddSpacesBeforeCommas;
        /// <summary>
        /// Created by the field initializer, which runs before the constructor body. This lets
        /// LoadDefaultSettings empty and refill the collection on the very first call without a
        /// null check. The ListOptions setter can later swap in a different collection object.
        /// </summary>
        private ListFormattingOptionsList m_listsOptions = new ListFormattingOptionsList();
        private bool m_generalAddStatementTerminator;
        /// <summary>
        /// Wrap width read together with m_generalWrapText. Neither this field nor its property
        /// checks the range, so 0 or a negative value is stored as given.
        /// </summary>
        private int m_generalCharactersToWrap;
        private bool m_generalEncloseColumnsInBrackets;
        private bool m_generalEncloseIdentifiersInBrackets;
        private IndentType m_generalIndentType;
        private bool m_generalInsertEmptyLineBeforeEachStatement;
        private bool m_generalKeepEmptyLineAroundComments;
        private bool m_generalKeepEmptyLineBeforeStatement;
        private bool m_generalKeepEmtyLinesBeforeAfterScript;
        /// <summary>
        /// Master switch for white-space handling. The two Ex properties that read it also compare
        /// m_generalManageWhiteSpaceType against a different member, so no more than one of them is
        /// true at once.
        /// </summary>
        private bool m_generalManageWhiteSpace;
        private ManageWhiteSpaceType m_generalManageWhiteSpaceType;
        private bool m_generalQualifyObjectNames;

        private bool m_generalRemoveBracketSystemName;
        private bool m_generalRemoveUnnecessaryBrackets;
        private bool m_generalReplaceTabsWithSpaces;
        /// <summary>
        /// Spaces per tab. It has no range check, and Clear and LoadDefaultSettings both set it to
        /// 5.
        /// </summary>
        private int m_generalSpaceCountInTab;
        private bool m_generalWrapText;
        /// <summary>
        /// Master switch for comment handling. Every Comments...Ex property ANDs its own flag with
        /// this one, so turning it off disables all of them without losing the stored choices.
        /// </summary>
        private bool m_isUseCommentsOptions;
        private int m_joinsExceptFormatJoinsStatementMinLength;
        private bool m_joinsExceptFormatJoinsStatementWithLength;
        private bool m_joinsFormatJoinStatements;
        /// <summary>
        /// Backs the JoinsJoinKeywordAlignment property. The text format of GetCSharpCode and
        /// FromCSharpCode uses that property name, so renaming this field does not affect stored
        /// text.
        /// </summary>
        private JoinKeywordAlignment m_joinsJoinKeywordPlacement;
        private int m_joinsJoinStatementsFixedIndentSize;
        private JoinStatementsIndentType m_joinsJoinStatementsIndentType;
        private bool m_joinsMoveJoinOperationToNewLine;
        private int m_joinsPlaceJoinKeywordFixedIndentSize;
        private bool m_joinsPlaceJoinKeywordIndent;
        private bool m_joinsPlaceJoinKeywordOnNewLine;
        /// <summary>
        /// Backs a property whose name ends in 2, as do the next two fields. That exact property
        /// name is what GetCSharpCode writes and what FromCSharpCode looks up, so renaming the
        /// property stops older text from setting it.
        /// </summary>
        private int m_joinsPlaceJoinObjectFixedIndentSize;
        private bool m_joinsPlaceJoinObjectIndent;
        private bool m_joinsPlaceJoinObjectOnNewLine;
        private bool m_joinsPlaceNestedJoinStatementsFixedIndent;
        private int m_joinsPlaceNestedJoinStatementsFixedIndentSize;
        private NestedJoinStatementsIndentType m_joinsPlaceNestedJoinStatementsIndentType;
        private bool m_joinsPlaceNestedJoinStatementsOnSeparateLines;
        private bool m_joinsPlaceOnKeywordFixedIndent;
        private int m_joinsPlaceOnKeywordFixedIndentSize;
        private OnKeywordIndentType m_joinsPlaceOnKeywordIndentType;

        private bool m_joinsPlaceOnKeywordOnNewLine;
        /// <summary>
        /// The BEGIN/END flags for procedures and IF statements are read through
        /// KeywordsBeginScopeOnCreateProcEx and KeywordsBeginScopeOnIfStatementEx, which pass the
        /// public values through unchanged.
        /// </summary>
        private bool m_keywordsAlwaysUseBeginAndEndInCreateProc;
        private bool m_keywordsAlwaysUseBeginAndEndInIfStatement;
        private bool m_keywordsIndentBeginEnd;
        private int m_keywordsIndentBeginEndSpaceCount;
        private bool m_keywordsIndentElse;
        private int m_keywordsIndentElseSpaceCount;
        private bool m_keywordsIndentThen;
        private int m_keywordsIndentThenSpaceCount;
        private bool m_keywordsIndentWhen;

        private int m_keywordsIndentWhenSpaceCount;
        private bool m_keywordsIndentWithinBeginEnd;
        private int m_keywordsIndentWithinBeginEndSpaceCount;
        private bool m_keywordsPlaceElseOnNewLine;
        private bool m_keywordsPlaceThenOnNewLine;
        private bool m_keywordsPlaceWhenOnNewLine;
        /// <summary>
        /// Profile name, returned by ToString. Like the author and description, Clear leaves it
        /// untouched.
        /// </summary>
        private string m_name;
        private int m_operationsArithmeticExceptCharactersCount;
        private bool m_operationsArithmeticExceptIfOperationLengthIsLess;
        private bool m_operationsArithmeticFormat;
        private bool m_operationsArithmeticMoveOperationOnNewLine;
        private int m_operationsArithmeticOperationIndent;
        private ExpressionFirstOperandIndentType m_operationsArithmeticOperationIndentType;
        private bool m_operationsArithmeticShowOnMultipleLines;

        private ArithmeticSubsequentOperandsPositionType m_operationsArithmeticShowOnMultipleLinesPositionType;
        private int m_operationsComparisonExceptCharactersCount;
        private bool m_operationsComparisonExceptIfOperationLengthIsLess;
        private bool m_operationsComparisonFormat;
        private bool m_operationsComparisonMoveOperationOnNewLine;
        /// <summary>
        /// The comparison group keeps its first-operand indent type under this
        /// MoveOperationOnNewLineType name. The arithmetic and logical groups use
        /// OperationIndentType fields for the same role, so the three groups are not symmetric by
        /// name.
        /// </summary>
        private ExpressionFirstOperandIndentType m_operationsComparisonMoveOperationOnNewLineType;
        private int m_operationsComparisonOperationIndent;
        private bool m_operationsComparisonShowOnMultipleLines;
        private ArithmeticSubsequentOperandsPositionType m_operationsComparisonShowOnMultipleLinesPositionType;

        private int m_operationsLogicalExceptCharactersCount;
        private bool m_operationsLogicalExceptIfOperationLengthIsLess;
        private bool m_operationsLogicalFormat;
        private bool m_operationsLogicalMoveOperationOnNewLine;
        private int m_operationsLogicalOperationIndent;
        private ExpressionFirstOperandIndentType m_operationsLogicalOperationIndentType;
        private bool m_operationsLogicalShowOnMultipleLines;
        private ArithmeticSubsequentOperandsPositionType m_operationsLogicalShowOnMultipleLinesPositionType;
        /// <summary>
        /// Created by the field initializer for the same reason as m_listsOptions. Clear and
        /// LoadDefaultSettings empty it and add one entry per allowed parenthesis type.
        /// </summary>
        private ParenthesisTypeOptionsList m_parenthesisOptions = new ParenthesisTypeOptionsList();
        private bool m_queriesAliasesAlignAllAliasNames;
        private bool m_queriesAliasesAlwaysUseAsForAliases;
        private int m_queriesAliasesPlaceAsFixedIndentSize;
        private AsIndentType m_queriesAliasesPlaceAsIndentType;
        private bool m_queriesAliasesPlaceAsOnNewLine;
        private bool m_queriesFormatDataStatements;
        private bool m_queriesFormatDataStatementsExceptWithLength;
        private int m_queriesFormatDataStatementsMinLength;
        private bool m_queriesOtherAlwaysUseIntoInInsertStatements;
        private int m_queriesPlaceFromFixedIndentSize;
        private FromIndentType m_queriesPlaceFromIndentType;
        private bool m_queriesPlaceFromOnNewLine;
        private int m_queriesPlaceOrderByFixedIndentSize;
        private OrderByIndentType m_queriesPlaceOrderByIndentType;
        private bool m_queriesPlaceOrderByOnNewLine;
        private int m_queriesPlaceSetFixedIndentSize;
        private SetIndentType m_queriesPlaceSetIndentType;
        private bool m_queriesPlaceSetOnNewLine;
        private int m_queriesPlaceWhereFixedIndentSize;
        private WhereIndentType m_queriesPlaceWhereIndentType;
        private bool m_queriesPlaceWhereOnNewLine;
        private bool m_smartIndent;
        /// <summary>
        /// Backs the SqlTypeAlign property, which has a different name from this field. Both
        /// baselines set it to Left.
        /// </summary>
        private SqlTypesAlign m_sqlTypesAlign;

        #endregion

        /// <summary>
        /// A new instance carries the full LoadDefaultSettings profile, not the Clear baseline.
        /// Code that wants the baseline, such as GetCSharpCode and FromCSharpCode, calls Clear
        /// immediately after constructing.
        /// </summary>
        public FormattingOptions()
        {
            LoadDefaultSettings();
        }

        #region .: Properties & methods :.

        /// <summary>
        /// Aligns SELECT FROM (or its equivalent statement) List Columns items with the DML INSERT statement Columns list items
        /// </summary>
        public bool AlignSelectWithInsert
        {
            // Clear and LoadDefaultSettings both set this false, so GetCSharpCode writes it only
            // when it has been switched on, as "AlignSelectWithInsert = true;".
            get
            {
                return m_alignSelectWithInsert;
            }
            set
            {
                m_alignSelectWithInsert = value;
            }
        }

        /// <summary>
        /// Represents the profile author property
        /// </summary>
        public string Author
        {
            // GetCSharpCode writes this in double quotes whenever it differs from the baseline
            // text. Because FromCSharpCode splits its input on ';' and '=', text stored here
            // survives a round trip only if it contains neither character.
            get
            {
                return m_author;
            }
            set
            {
                m_author = value;
            }
        }

        /// <summary>
        /// Represents the CaseEnforceCapitalization property which enforces capitalization on the whole SQL code
        /// </summary>
        public bool CaseEnforceCapitalization
        {
            // Clear sets this false and LoadDefaultSettings sets it true. A fresh instance's
            // GetCSharpCode output therefore contains "CaseEnforceCapitalization = true;".
            get
            {
                return m_caseEnforceCapitalization;
            }
            set
            {
                m_caseEnforceCapitalization = value;
            }
        }

        /// <summary>
        /// Case of identifier
        /// </summary>
        public CaseType CaseIdentifierCase
        {
            // GetCSharpCode writes enum values prefixed with the enum type name, for example
            // "CaseIdentifierCase = CaseType.Upper;". Both baselines hold Lower, so this line
            // appears only after a change.
            get
            {
                return m_caseIdentifierCase;
            }
            set
            {
                m_caseIdentifierCase = value;
            }
        }

        /// <summary>
        /// Represents the CaseIdentifierProperOffset property
        /// </summary>
        public int CaseIdentifierProperOffset
        {
            get
            {
                return m_caseIdentifierProperOffset;
            }
            // Negatives are rejected before anything is stored, so a failed set leaves the
            // previous offset in place. 0 is accepted and is the value Clear writes directly to
            // the field. When FromCSharpCode triggers this through reflection, the exception
            // reaches its caller wrapped in a TargetInvocationException.
            set
            {
                if(value < 0)
                    throw new ArgumentOutOfRangeException("value", Resource.ERRORWRONGCASEPROPEROFFSET);

                m_caseIdentifierProperOffset = value;
            }
        }

        /// <summary>
        /// Case of keyword
        /// </summary>
        public CaseType CaseKeywordCase
        {
            // Lower after Clear and Upper after LoadDefaultSettings, so a fresh instance emits
            // "CaseKeywordCase = CaseType.Upper;".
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
        /// Represents the CaseKeywordProperOffset property
        /// </summary>
        public int CaseKeywordProperOffset
        {
            get
            {
                return m_caseKeywordProperOffset;
            }
            // Same non-negative rule as the identifier offset: a value of -1 throws and leaves the
            // stored offset unchanged, while 0 and above are stored.
            set
            {
                if(value < 0)
                    throw new ArgumentOutOfRangeException("value", Resource.ERRORWRONGCASEPROPEROFFSET);

                m_caseKeywordProperOffset = value;
            }
        }

        /// <summary>
        /// Represent the property for IdentifierCase
        /// </summary>
        public bool CaseModifyIdentifierCase
        {
            // False in both baselines, so the identifier case in CaseIdentifierCase is stored even
            // while this flag leaves it switched off.
            get
            {
                return m_caseModifyIdentifierCase;
            }
            set
            {
                m_caseModifyIdentifierCase = value;
            }
        }

        /// <summary>
        /// Represent the property for KeywordCase
        /// </summary>
        public bool CaseModifyKeywordCase
        {
            // False after Clear but true after LoadDefaultSettings. This is one of the keyword,
            // type and system-function switches that the default profile turns on.
            get
            {
                return m_caseModifyKeywordCase;
            }
            set
            {
                m_caseModifyKeywordCase = value;
            }
        }

        /// <summary>
        /// Represent the property for SystemFunctionCase
        /// </summary>
        public bool CaseModifySystemFunctionCase
        {
            // False after Clear, true after LoadDefaultSettings, where it pairs with an Upper
            // CaseSystemFunctionCase.
            get
            {
                return m_caseModifySystemFunctionCase;
            }
            set
            {
                m_caseModifySystemFunctionCase = value;
            }
        }

        /// <summary>
        /// Represent the property for TypeCase
        /// </summary>
        public bool CaseModifyTypeCase
        {
            // False after Clear, true after LoadDefaultSettings, where it pairs with an Upper
            // CaseTypeCase.
            get
            {
                return m_caseModifyTypeCase;
            }
            set
            {
                m_caseModifyTypeCase = value;
            }
        }

        /// <summary>
        /// Represent the property for VariableCase
        /// </summary>
        public bool CaseModifyVariableCase
        {
            // False in both baselines, like the identifier switch, so variable casing is stored
            // but not turned on by default.
            get
            {
                return m_caseModifyVariableCase;
            }
            set
            {
                m_caseModifyVariableCase = value;
            }
        }

        /// <summary>
        /// Case of system function
        /// </summary>
        public CaseType CaseSystemFunctionCase
        {
            // Lower after Clear and Upper after LoadDefaultSettings.
            get
            {
                return m_caseSystemFunctionCase;
            }
            set
            {
                m_caseSystemFunctionCase = value;
            }
        }

        /// <summary>
        /// Represents the CaseSystemFunctionProperOffset property
        /// </summary>
        public int CaseSystemFunctionProperOffset
        {
            get
            {
                return m_caseSystemFunctionProperOffset;
            }
            // Rejects negatives with the same exception and message as the other ProperOffset
            // setters; zero and above are stored as given.
            set
            {
                if(value < 0)
                    throw new ArgumentOutOfRangeException("value", Resource.ERRORWRONGCASEPROPEROFFSET);

                m_caseSystemFunctionProperOffset = value;
            }
        }

        /// <summary>
        /// Case of type
        /// </summary>
        public CaseType CaseTypeCase
        {
            // Lower after Clear and Upper after LoadDefaultSettings, so data type names are
            // uppercased in the default profile.
            get
            {
                return m_caseTypeCase;
            }
            set
            {
                m_caseTypeCase = value;
            }
        }

        /// <summary>
        /// Represents the CaseTypeProperOffset property
        /// </summary>
        public int CaseTypeProperOffset
        {
            get
            {
                return m_caseTypeProperOffset;
            }
            // Non-negative rule as for the other offsets; Clear bypasses it by writing 0 to the
            // field.
            set
            {
                if(value < 0)
                    throw new ArgumentOutOfRangeException("value", Resource.ERRORWRONGCASEPROPEROFFSET);

                m_caseTypeProperOffset = value;
            }
        }

        /// <summary>
        /// Case of variable
        /// </summary>
        public CaseType CaseVariableCase
        {
            // Lower in both baselines, so a fresh instance writes no line for it.
            get
            {
                return m_caseVariableCase;
            }
            set
            {
                m_caseVariableCase = value;
            }
        }

        /// <summary>
        /// Represents the CaseVariableProperOffset property
        /// </summary>
        public int CaseVariableProperOffset
        {
            get
            {
                return m_caseVariableProperOffset;
            }
            // Non-negative rule as for the other offsets; a rejected value leaves the old one in
            // place.
            set
            {
                if(value < 0)
                    throw new ArgumentOutOfRangeException("value", Resource.ERRORWRONGCASEPROPEROFFSET);

                m_caseVariableProperOffset = value;
            }
        }

        /// <summary>
        /// Specifies whether the refactor should check for updates at the startup of the application
        /// </summary>
        public bool CheckForUpdatesAtStartup { get; set; }

        /// <summary>
        /// Represents the CommentsAddRowOfCharacterToFirstLine property
        /// </summary>
        public bool CommentsAddRowOfCharacterToFirstLine
        {
            // The raw choice. Formatting code reads CommentsAddRowOfCharacterToFirstLineEx, which
            // also requires IsUseCommentsOptions.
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
        /// Effective switch, true only when both the row option and IsUseCommentsOptions are on.
        /// With the LoadDefaultSettings values (row false, master true) it is false; after Clear
        /// both are false.
        /// </summary>
        internal bool CommentsAddRowOfCharacterToFirstLineEx
        {
            get
            {
                return m_commentsAddRowOfCharacterToFirstLine && m_isUseCommentsOptions;
            }
        }

        /// <summary>
        /// Represents the CommentsAddRowOfCharacterToLastLine property
        /// </summary>
        public bool CommentsAddRowOfCharacterToLastLine
        {
            // Raw choice for the closing row, read by formatting code through
            // CommentsAddRowOfCharacterToLastLineEx.
            get
            {
                return m_commentsAddRowOfCharacterToLastLine;
            }
            set
            {
                m_commentsAddRowOfCharacterToLastLine = value;
            }
        }

        /// <summary>
        /// True only when the closing-row option and IsUseCommentsOptions are both on. For example,
        /// row true with master false gives false.
        /// </summary>
        internal bool CommentsAddRowOfCharacterToLastLineEx
        {
            get
            {
                return m_commentsAddRowOfCharacterToLastLine && m_isUseCommentsOptions;
            }
        }

        /// <summary>
        /// Represents the CommentsAddRowToFirstLineCharacter property
        /// </summary>
        public char CommentsAddRowToFirstLineCharacter
        {
            // Character used for the row when the first-line option is active. It is '*' in both
            // baselines.
            get
            {
                return m_commentsAddRowToFirstLineCharacter;
            }
            set
            {
                m_commentsAddRowToFirstLineCharacter = value;
            }
        }

        /// <summary>
        /// Represents the CommentsAddRowToLastLineCharacter property
        /// </summary>
        public char CommentsAddRowToLastLineCharacter
        {
            // Character for the closing row, '*' in both baselines. GetCSharpCode writes it
            // unquoted, and FromCSharpCode strips any quote characters before converting it back.
            get
            {
                return m_commentsAddRowToLastLineCharacter;
            }
            set
            {
                m_commentsAddRowToLastLineCharacter = value;
            }
        }

        /// <summary>
        /// All three conditions must hold: type Block, enforcement on, and the comments master
        /// switch on. With the LoadDefaultSettings values (Block, enforcement false, master true)
        /// the result is false.
        /// </summary>
        internal bool CommentsAllCommentsToBlockEx
        {
            get
            {
                return ((m_commentsEnforceCommentType == EnforceCommentType.Block) && m_commentsEnforceComments) && m_isUseCommentsOptions;
            }
        }

        /// <summary>
        /// Reads the same type field as the Block property. Because Line and Block are different
        /// members, this and CommentsAllCommentsToBlockEx are never both true.
        /// </summary>
        internal bool CommentsAllCommentsToLineEx
        {
            get
            {
                return ((m_commentsEnforceCommentType == EnforceCommentType.Line) && m_commentsEnforceComments) && m_isUseCommentsOptions;
            }
        }

        /// <summary>
        /// Represents the CommentsEnforceComments property which determines whether all comments should be converted to the enforced comment type
        /// </summary>
        public bool CommentsEnforceComments
        {
            // Raw enforcement flag, false in both baselines. It only takes effect through the two
            // AllComments Ex properties, which also check the type and the master switch.
            get
            {
                return m_commentsEnforceComments;
            }
            set
            {
                m_commentsEnforceComments = value;
            }
        }

        /// <summary>
        /// Represents the CommentsEnforceCommentType property
        /// </summary>
        public EnforceCommentType CommentsEnforceCommentType
        {
            // Selects which of the two AllComments Ex properties can become true. Block is the
            // value in both baselines.
            get
            {
                return m_commentsEnforceCommentType;
            }
            set
            {
                m_commentsEnforceCommentType = value;
            }
        }

        /// <summary>
        /// Represents the CommnetsInsertLineAfterBlockComment property
        /// </summary>
        public bool CommentsInsertLineAfterBlockComment
        {
            // True after LoadDefaultSettings and false after Clear, so a fresh instance emits
            // "CommentsInsertLineAfterBlockComment = true;".
            get
            {
                return m_commentsInsertLineAfterBlockComment;
            }
            set
            {
                m_commentsInsertLineAfterBlockComment = value;
            }
        }

        /// <summary>
        /// With the LoadDefaultSettings values (option true, master true) this is true. Switching
        /// IsUseCommentsOptions off makes it false without touching the stored option.
        /// </summary>
        internal bool CommentsInsertLineAfterBlockCommentEx
        {
            get
            {
                return m_commentsInsertLineAfterBlockComment && m_isUseCommentsOptions;
            }
        }

        /// <summary>
        /// Represents the CommentsInsertLineBeforeBlockComment property
        /// </summary>
        public bool CommentsInsertLineBeforeBlockComment
        {
            // True after LoadDefaultSettings and false after Clear, just like the after-comment
            // option.
            get
            {
                return m_commentsInsertLineBeforeBlockComment;
            }
            set
            {
                m_commentsInsertLineBeforeBlockComment = value;
            }
        }

        /// <summary>
        /// Gated by IsUseCommentsOptions in the same way as the after-comment switch; true in the
        /// default profile.
        /// </summary>
        internal bool CommentsInsertLineBeforeBlockCommentEx
        {
            get
            {
                return m_commentsInsertLineBeforeBlockComment && m_isUseCommentsOptions;
            }
        }

        /// <summary>
        /// Represents the CommnetsRemoveBlockComments property
        /// </summary>
        public bool CommentsRemoveBlockComments
        {
            // Raw removal flag for block comments, false in both baselines.
            get
            {
                return m_commentsRemoveBlockComments;
            }
            set
            {
                m_commentsRemoveBlockComments = value;
            }
        }

        /// <summary>
        /// Effective block-comment removal, needing both this flag and the comments master switch.
        /// </summary>
        internal bool CommentsRemoveBlockCommentsEx
        {
            get
            {
                return m_commentsRemoveBlockComments && m_isUseCommentsOptions;
            }
        }

        /// <summary>
        /// Represents the CommentsRemoveLineComments property
        /// </summary>
        public bool CommentsRemoveLineComments
        {
            // Raw removal flag for line comments, false in both baselines. It is stored apart from
            // the block flag, so the two kinds can be removed independently.
            get
            {
                return m_commentsRemoveLineComments;
            }
            set
            {
                m_commentsRemoveLineComments = value;
            }
        }

        /// <summary>
        /// Effective line-comment removal, requiring IsUseCommentsOptions in the same way as the
        /// block switch.
        /// </summary>
        internal bool CommentsRemoveLineCommentsEx
        {
            get
            {
                return m_commentsRemoveLineComments && m_isUseCommentsOptions;
            }
        }

        /// <summary>
        /// Specifies whether the statement inside the condition body should be indented
        /// </summary>
        public bool ConditionBodyStatementIndent
        {
            // True after LoadDefaultSettings. Clear sets it false but does not touch
            // ConditionBodyStatementIndentSize.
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
        /// Represents the indent size used when ConditionBodyStatementIndent enabled
        /// </summary>
        public int ConditionBodyStatementIndentSize
        {
            // No range check. Because Clear does not assign this value, a baseline built by
            // construction and Clear keeps DefaultConditionBodyStatementIndentSize (4) from
            // LoadDefaultSettings.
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
        /// Specifies whether the create procedure code body should be placed on its own line
        /// </summary>
        public bool DefinitionsPlaceBodyOnNewLine
        {
            // True after LoadDefaultSettings and false after Clear. Its indent flag and size are
            // stored separately and copied alongside it.
            get
            {
                return m_definitionsPlaceBodyOnNewLine;
            }
            set
            {
                m_definitionsPlaceBodyOnNewLine = value;
            }
        }

        /// <summary>
        /// Specifies whether the create procedure code body (AFTER clause) should be indented.
        /// This option works only if the DefinitionsPlaceBodyOnNewLine option is enabled
        /// </summary>
        public bool DefinitionsPlaceBodyOnNewLineIndent
        {
            // True after LoadDefaultSettings and false after Clear; the size it uses is
            // DefinitionsPlaceBodyOnNewLineIndentSize.
            get
            {
                return m_definitionsPlaceBodyOnNewLineIndent;
            }
            set
            {
                m_definitionsPlaceBodyOnNewLineIndent = value;
            }
        }

        /// <summary>
        /// Represents the indent size used when DefinitionsPlaceBodyOnNewLineIndent available
        /// </summary>
        public int DefinitionsPlaceBodyOnNewLineIndentSize
        {
            // 5 after LoadDefaultSettings (DefaultDefinitionsPlaceBodyOnNewLineIndentSize) and 0
            // after Clear, so a fresh instance emits "DefinitionsPlaceBodyOnNewLineIndentSize =
            // 5;".
            get
            {
                return m_definitionsPlaceBodyOnNewLineIndentSize;
            }
            set
            {
                m_definitionsPlaceBodyOnNewLineIndentSize = value;
            }
        }

        /// <summary>
        /// Represents the profile description property
        /// </summary>
        public string Description
        {
            // Quoted in GetCSharpCode output. The same ';' and '=' limit as Author applies when
            // the text is read back by FromCSharpCode.
            get
            {
                return m_description;
            }
            set
            {
                m_description = value;
            }
        }

        /// <summary>
        /// Represents the space character around arithmetic operation sign
        /// </summary>
        public bool ExpressionsAddSpacesAroundArithmeticOperators
        {
            // True after LoadDefaultSettings and false after Clear, as are the comparison and
            // assignment spacing flags.
            get
            {
                return m_expressionsAddSpacesAroundArithmeticOperators;
            }
            set
            {
                m_expressionsAddSpacesAroundArithmeticOperators = value;
            }
        }

        /// <summary>
        /// Represents the space character around boolean operation sign
        /// </summary>
        public bool ExpressionsAddSpacesAroundComparisonOperators
        {
            // True after LoadDefaultSettings and false after Clear, like the arithmetic spacing
            // flag.
            get
            {
                return m_expressionsAddSpacesAroundComparisonOperators;
            }
            set
            {
                m_expressionsAddSpacesAroundComparisonOperators = value;
            }
        }

        /// <summary>
        /// Represents GeneralAddSpacesAfterCommas property
        /// </summary>
        public bool GeneralAddSpacesAfterCommas
        {
            // True after LoadDefaultSettings and false after Clear. The flag for spaces before
            // commas is stored separately and is false in both.
            get
            {
                return m_generalAddSpacesAfterCommas;
            }
            set
            {
                m_generalAddSpacesAfterCommas = value;
            }
        }

        /// <summary>
        /// Represents GeneralAddSpacesAroundAssignmentOperators property which
        /// defines whether to add spaces around all variables assignment operators
        /// </summary>
        public bool GeneralAddSpacesAroundAssignmentOperators
        {
            // True after LoadDefaultSettings and false after Clear.
            get
            {
                return m_generalAddSpacesAroundAssignmentOperators;
            }
            set
            {
                m_generalAddSpacesAroundAssignmentOperators = value;
            }
        }

        /// <summary>
        /// Represents GeneralAddSpacesBeforeCommas property
        /// </summary>
        public bool GeneralAddSpacesBeforeCommas
        {
            // False in both baselines, so it appears in GetCSharpCode output only once turned on.
            get
            {
                return m_generalAddSpacesBeforeCommas;
            }
            set
            {
                m_generalAddSpacesBeforeCommas = value;
            }
        }

        /// <summary>
        /// Represents the option GeneralAddStatementTerminator
        /// </summary>
        public bool GeneralAddStatementTerminator
        {
            // True after LoadDefaultSettings and false after Clear, so a fresh instance emits
            // "GeneralAddStatementTerminator = true;".
            get
            {
                return m_generalAddStatementTerminator;
            }
            set
            {
                m_generalAddStatementTerminator = value;
            }
        }

        /// <summary>
        /// True only when white-space management is on and the selected type is
        /// ChangeSeveralEmptyLinesIntoOneEmptyLine. With the default profile (on, RemoveEmptyLines)
        /// this is false and GeneralRemoveEmptyLinesEx is true.
        /// </summary>
        internal bool GeneralChangeSeveralEmptyLinesIntoOneEmptyLineEx
        {
            get
            {
                return (m_generalManageWhiteSpace && (m_generalManageWhiteSpaceType == ManageWhiteSpaceType.ChangeSeveralEmptyLinesIntoOneEmptyLine));
            }
        }

        /// <summary>
        /// This option works ONLY if GeneralWrapText is true. It represents the number of characters in the text block which the text should be wrapped inside of.
        /// </summary>
        public int GeneralCharactersToWrap
        {
            // Stored without a range check. Both baselines use 75
            // (DefaultGeneralCharactersToWrap).
            get
            {
                return m_generalCharactersToWrap;
            }
            set
            {
                m_generalCharactersToWrap = value;
            }
        }

        /// <summary>
        /// Represents the GeneralEncloseColumnsToBrackets property
        /// </summary>
        public bool GeneralEncloseColumnsInBrackets
        {
            // False in both baselines, as is the identifier variant.
            get
            {
                return m_generalEncloseColumnsInBrackets;
            }
            set
            {
                m_generalEncloseColumnsInBrackets = value;
            }
        }

        /// <summary>
        /// Represents the GeneralEncloseIdentifiersToBrackets property
        /// </summary>
        public bool GeneralEncloseIdentifiersInBrackets
        {
            // False in both baselines; stored separately from the columns flag.
            get
            {
                return m_generalEncloseIdentifiersInBrackets;
            }
            set
            {
                m_generalEncloseIdentifiersInBrackets = value;
            }
        }

        /// <summary>
        /// Internal, so GetCSharpCode's reflection, which sees public properties only, never writes
        /// it, and FromCSharpCode cannot set it. Inside this class only Clear assigns it, with 4.
        /// </summary>
        internal int GeneralIndentSpacesCount { get; private set; }

        /// <summary>
        /// Indent type
        /// </summary>
        public IndentType GeneralIndentType
        {
            // Spaces in both baselines. GetCSharpCode writes a changed value as "GeneralIndentType
            // = IndentType.<member>;".
            get
            {
                return m_generalIndentType;
            }
            set
            {
                m_generalIndentType = value;
            }
        }

        /// <summary>
        /// Inserts empty lines before every batch statement
        /// </summary>
        public bool GeneralInsertEmptyLineBeforeEachStatement
        {
            // False in both baselines.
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
        /// GeneralKeepEmtyLineAroundComments property represents option where
        /// user can choose whether empty line should be kept before and after every
        /// block (or line) comment
        /// </summary>
        public bool GeneralKeepEmptyLineAroundComments
        {
            // True after LoadDefaultSettings and false after Clear.
            get
            {
                return m_generalKeepEmptyLineAroundComments;
            }
            set
            {
                m_generalKeepEmptyLineAroundComments = value;
            }
        }

        /// <summary>
        /// GeneralKeepEmptyLineBeforeStatement property represents option where
        /// user can choose whether empty line should be kept before every T-SQL statement
        /// </summary>
        public bool GeneralKeepEmptyLineBeforeStatement
        {
            // False in both baselines.
            get
            {
                return m_generalKeepEmptyLineBeforeStatement;
            }
            set
            {
                m_generalKeepEmptyLineBeforeStatement = value;
            }
        }

        /// <summary>
        /// Keeps empty lines after script END and script START on top of the script
        /// </summary>
        public bool GeneralKeepEmptyLinesBeforeAfterScript
        {
            // The backing field is written directly by LoadDefaultSettings, Clear and
            // CopySettings. GetCSharpCode and FromCSharpCode still use this property name in text.
            get
            {
                return m_generalKeepEmtyLinesBeforeAfterScript;
            }
            set
            {
                m_generalKeepEmtyLinesBeforeAfterScript = value;
            }
        }

        /// <summary>
        /// Represents the GeneralManageWhiteSpace property
        /// </summary>
        public bool GeneralManageWhiteSpace
        {
            // True after LoadDefaultSettings and false after Clear. When false, both white-space
            // Ex properties are false whatever the type holds.
            get
            {
                return m_generalManageWhiteSpace;
            }
            set
            {
                m_generalManageWhiteSpace = value;
            }
        }

        /// <summary>
        /// Manage white space type
        /// </summary>
        public ManageWhiteSpaceType GeneralManageWhiteSpaceType
        {
            // RemoveEmptyLines in both baselines. This single value decides which of the two
            // white-space Ex properties can be true.
            get
            {
                return m_generalManageWhiteSpaceType;
            }
            set
            {
                m_generalManageWhiteSpaceType = value;
            }
        }

        /// <summary>
        /// Represents the GeneralQualifyObjectNames property
        /// </summary>
        public bool GeneralQualifyObjectNames
        {
            // False in both baselines.
            get
            {
                return m_generalQualifyObjectNames;
            }
            set
            {
                m_generalQualifyObjectNames = value;
            }
        }

        /// <summary>
        /// Represents the GeneralRemoveBracketSystemName property
        /// </summary>
        public bool GeneralRemoveBracketsSystemName
        {
            // Clear does not assign this field, so the baseline keeps the false that
            // LoadDefaultSettings writes. The property name differs from the field name, and the
            // property name is the one used in text.
            get
            {
                return m_generalRemoveBracketSystemName;
            }
            set
            {
                m_generalRemoveBracketSystemName = value;
            }
        }

        /// <summary>
        /// True only when white-space management is on and the type is RemoveEmptyLines; both hold
        /// in the default profile, so there it is true.
        /// </summary>
        internal bool GeneralRemoveEmptyLinesEx
        {
            get
            {
                return (m_generalManageWhiteSpace && (m_generalManageWhiteSpaceType == ManageWhiteSpaceType.RemoveEmptyLines));
            }
        }

        /// <summary>
        /// Represents the GeneralRemoveUnnecessaryBrackets property
        /// </summary>
        public bool GeneralRemoveUnnecessaryBrackets
        {
            // False in both baselines.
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
        /// Represents the GeneralReplaceTabsWithSpaces property
        /// </summary>
        public bool GeneralReplaceTabsWithSpaces
        {
            // False in both baselines.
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
        /// Represents the GeneralSpaceCountInTab property
        /// </summary>
        public int GeneralSpaceCountInTab
        {
            // Stored without checks; 5 in both baselines.
            get
            {
                return m_generalSpaceCountInTab;
            }
            set
            {
                m_generalSpaceCountInTab = value;
            }
        }

        /// <summary>
        /// When long text is found (defined with string of characters count) it gets wrapped on that defined character
        /// </summary>
        public bool GeneralWrapText
        {
            // False in both baselines. GeneralCharactersToWrap is kept regardless of this flag.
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
        /// IsUseCommentsOptions property represents options when user can wether using or not comments options
        /// </summary>
        public bool IsUseCommentsOptions
        {
            // False after Clear and true after LoadDefaultSettings, so a fresh instance emits
            // "IsUseCommentsOptions = true;". Every comment Ex property depends on it.
            get
            {
                return m_isUseCommentsOptions;
            }
            set
            {
                m_isUseCommentsOptions = value;
            }
        }

        /// <summary>
        /// Represents the JoinsExceptFormatJoinsStatementMinLength property
        /// </summary>
        public int JoinsExceptFormatJoinsStatementMinLength
        {
            // 20 after LoadDefaultSettings and 10 after Clear, with no range check.
            get
            {
                return m_joinsExceptFormatJoinsStatementMinLength;
            }
            set
            {
                m_joinsExceptFormatJoinsStatementMinLength = value;
            }
        }

        /// <summary>
        /// Represents the JoinsExceptFormatJoinsStatementWithLength property
        /// </summary>
        public bool JoinsExceptFormatJoinsStatementWithLength
        {
            // False in both baselines. The minimum length is stored whether or not this flag is
            // on.
            get
            {
                return m_joinsExceptFormatJoinsStatementWithLength;
            }
            set
            {
                m_joinsExceptFormatJoinsStatementWithLength = value;
            }
        }

        /// <summary>
        /// Represents the property which specifies whether to format JOIN statements or leave as it was originally written
        /// </summary>
        public bool JoinsFormatJoinStatements
        {
            // True after LoadDefaultSettings and false after Clear.
            get
            {
                return m_joinsFormatJoinStatements;
            }
            set
            {
                m_joinsFormatJoinStatements = value;
            }
        }

        /// <summary>
        /// JoinsJoinKeywordAlignment represents options where user can set the alignment for JOIN keyword
        /// </summary>
        public JoinKeywordAlignment JoinsJoinKeywordAlignment
        {
            // Backed by m_joinsJoinKeywordPlacement. AlignWithTable in both baselines.
            get
            {
                return m_joinsJoinKeywordPlacement;
            }
            set
            {
                m_joinsJoinKeywordPlacement = value;
            }
        }

        /// <summary>
        /// Represents the property defining the indent size of each JOIN statement.
        /// This will be taken into account if the JoinsJoinStatementsIndentType is
        /// set to Fixed
        /// </summary>
        public int JoinsJoinStatementsFixedIndentSize
        {
            // 5 in both baselines, so it only appears in GetCSharpCode output after a change.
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
        /// JoinsJoinStatementsIndentType propery represents indent type selected by user for JOIN statements
        /// </summary>
        public JoinStatementsIndentType JoinsJoinStatementsIndentType
        {
            // Fixed after Clear but AlignWithPreviousKeyword after LoadDefaultSettings, so a fresh
            // instance writes this enum line.
            get
            {
                return m_joinsJoinStatementsIndentType;
            }
            set
            {
                m_joinsJoinStatementsIndentType = value;
            }
        }

        /// <summary>
        /// JoinsMoveJoinOperationToNewLine propery represents option where user can choose wether to move JOIN operation
        /// (INNER, LEFT OUTER, RIGHT, CROSS, etc.) to the new line (new line should be set for JOIN operation)
        /// </summary>
        public bool JoinsMoveJoinOperationToNewLine
        {
            // False in both baselines.
            get
            {
                return m_joinsMoveJoinOperationToNewLine;
            }
            set
            {
                m_joinsMoveJoinOperationToNewLine = value;
            }
        }

        /// <summary>
        /// Represents the property defining the indent size of JOIN KEYWORD in the JOIN statement.
        /// This will be taken into account ONLY if JoinsPlaceJoinKeywordIndent is true
        /// and it is set to indent type Fixed for JOIN keyword
        /// </summary>
        public int JoinsPlaceJoinKeywordFixedIndentSize
        {
            // 5 in both baselines (DefaultJoinsPlaceJoinKeywordFixedIndentSize after
            // LoadDefaultSettings).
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
        /// Represents the property defining whether the JOIN keyword should be indented
        /// with certain size of spaces
        /// </summary>
        public bool JoinsPlaceJoinKeywordIndent
        {
            // False in both baselines.
            get
            {
                return m_joinsPlaceJoinKeywordIndent;
            }
            set
            {
                m_joinsPlaceJoinKeywordIndent = value;
            }
        }

        /// <summary>
        /// Represents the property defining whether the JOIN keyword should be placed on new line
        /// (set on new line and indent it after, etc.)
        /// </summary>
        public bool JoinsPlaceJoinKeywordOnNewLine
        {
            // True after LoadDefaultSettings and false after Clear.
            get
            {
                return m_joinsPlaceJoinKeywordOnNewLine;
            }
            set
            {
                m_joinsPlaceJoinKeywordOnNewLine = value;
            }
        }

        /// <summary>
        /// JoinsPlaceJoinObjectFixedIndentSize property represents the value for the fixed indent of the JOIN object name
        /// </summary>
        public int JoinsPlaceJoinObjectFixedIndentSize2
        {
            // 0 after LoadDefaultSettings but 5 after Clear, so a fresh instance emits
            // "JoinsPlaceJoinObjectFixedIndentSize2 = 0;" under this exact name.
            get
            {
                return m_joinsPlaceJoinObjectFixedIndentSize;
            }
            set
            {
                m_joinsPlaceJoinObjectFixedIndentSize = value;
            }
        }

        /// <summary>
        /// Represents the property defining whether the name of the object after the JOIN keyword should be indented
        /// with certain size of spaces
        /// </summary>
        public bool JoinsPlaceJoinObjectIndent2
        {
            // False in both baselines; the name ends in 2 and is used that way in text.
            get
            {
                return m_joinsPlaceJoinObjectIndent;
            }
            set
            {
                m_joinsPlaceJoinObjectIndent = value;
            }
        }

        /// <summary>
        /// Represents the property defining whether the name of the object after the JOIN keyword should be placed on new line
        /// (set on new line and indent it after, etc.)
        /// </summary>
        public bool JoinsPlaceJoinObjectOnNewLine2
        {
            // False in both baselines; the property name with its trailing 2 is the key in
            // GetCSharpCode and FromCSharpCode text.
            get
            {
                return m_joinsPlaceJoinObjectOnNewLine;
            }
            set
            {
                m_joinsPlaceJoinObjectOnNewLine = value;
            }
        }

        /// <summary>
        /// JoinsPlaceNestedJoinStatementsFixedIndent property represents the value for the fixed indent of each
        /// nested JOIN statement within the parent JOIN statement.
        /// NOTE: This option is only available of both JoinsPlaceNestedJoinStatementsOnSeparateLines and PlaceNestedJoinStatementInsideFixedIndentType are enabled
        /// </summary>
        public bool JoinsPlaceNestedJoinStatementsFixedIndent
        {
            // False in both baselines.
            get
            {
                return m_joinsPlaceNestedJoinStatementsFixedIndent;
            }
            set
            {
                m_joinsPlaceNestedJoinStatementsFixedIndent = value;
            }
        }

        /// <summary>
        /// JoinsPlaceNestedJoinStatementsFixedIndentSize property represents the value of spaces of fixed indent
        /// NOTE: This option is only available of both JoinsPlaceNestedJoinStatementsOnSeparateLines and PlaceNestedJoinStatementInsideFixedIndentType are enabled
        /// </summary>
        public int JoinsPlaceNestedJoinStatementsFixedIndentSize
        {
            // 0 after LoadDefaultSettings and 5 after Clear.
            get
            {
                return m_joinsPlaceNestedJoinStatementsFixedIndentSize;
            }
            set
            {
                m_joinsPlaceNestedJoinStatementsFixedIndentSize = value;
            }
        }

        /// <summary>
        /// JoinsPlaceNestedJoinStatementsIndentType represents indent type selected for
        /// nested JOIN statements
        /// NOTE: This option is only available of both JoinsPlaceNestedJoinStatementsOnSeparateLines are enabled
        /// </summary>
        public NestedJoinStatementsIndentType JoinsPlaceNestedJoinStatementsIndentType
        {
            // Fixed after Clear and AlignWithPreviousJoinKeyword after LoadDefaultSettings.
            get
            {
                return m_joinsPlaceNestedJoinStatementsIndentType;
            }
            set
            {
                m_joinsPlaceNestedJoinStatementsIndentType = value;
            }
        }

        /// <summary>
        /// JoinsPlaceNestedJoinStatementsOnSeparateLines property represents the value for whether to place
        /// nested JOIN statement on separate lines
        /// </summary>
        public bool JoinsPlaceNestedJoinStatementsOnSeparateLines
        {
            // True after LoadDefaultSettings and false after Clear.
            get
            {
                return m_joinsPlaceNestedJoinStatementsOnSeparateLines;
            }
            set
            {
                m_joinsPlaceNestedJoinStatementsOnSeparateLines = value;
            }
        }

        /// <summary>
        /// JoinsPlaceOnKeywordFixedIndent property represents option where user sets the value for ON keyword fixed indent
        /// </summary>
        public bool JoinsPlaceOnKeywordFixedIndent
        {
            // False in both baselines.
            get
            {
                return m_joinsPlaceOnKeywordFixedIndent;
            }
            set
            {
                m_joinsPlaceOnKeywordFixedIndent = value;
            }
        }

        /// <summary>
        /// JoinsPlaceOnKeywordFixedIndentSize property represents value for ON keyword fixed indent
        /// </summary>
        public int JoinsPlaceOnKeywordFixedIndentSize
        {
            // 0 after LoadDefaultSettings and 5 after Clear.
            get
            {
                return m_joinsPlaceOnKeywordFixedIndentSize;
            }
            set
            {
                m_joinsPlaceOnKeywordFixedIndentSize = value;
            }
        }

        /// <summary>
        /// JoinsPlaceOnKeywordIndentType property represents options where user can set indent for ON keyword
        /// </summary>
        public OnKeywordIndentType JoinsPlaceOnKeywordIndentType
        {
            // AlignWithJoinKeyword after Clear but AlignWithFirstTable after LoadDefaultSettings.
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
        /// JoinsPlaceOnKeworOnNewLine property represents options where user can choose wether to wether to place ON keywordo n new line
        /// </summary>
        public bool JoinsPlaceOnKeywordOnNewLine
        {
            // False in both baselines.
            get
            {
                return m_joinsPlaceOnKeywordOnNewLine;
            }
            set
            {
                m_joinsPlaceOnKeywordOnNewLine = value;
            }
        }

        /// <summary>
        /// Represents KeywordsAlwaysUseBeginAndEndInCreateProc option where user can specify whether
        /// BEGIN/END scope should be added after AS (mostly used in stored procedures)
        /// </summary>
        public bool KeywordsAlwaysUseBeginAndEndInCreateProc
        {
            // False in both baselines. Formatting code reads it through
            // KeywordsBeginScopeOnCreateProcEx.
            get
            {
                return m_keywordsAlwaysUseBeginAndEndInCreateProc;
            }
            set
            {
                m_keywordsAlwaysUseBeginAndEndInCreateProc = value;
            }
        }

        /// <summary>
        /// Represents KeywordsAlwaysUseBeginAndEndInIfStatement option where user can specify whether
        /// BEGIN/END scope should be added after IF condition
        /// </summary>
        public bool KeywordsAlwaysUseBeginAndEndInIfStatement
        {
            // False in both baselines; read through KeywordsBeginScopeOnIfStatementEx.
            get
            {
                return m_keywordsAlwaysUseBeginAndEndInIfStatement;
            }
            set
            {
                m_keywordsAlwaysUseBeginAndEndInIfStatement = value;
            }
        }

        /// <summary>
        /// Passes the public property through unchanged, so any later change to that getter applies
        /// here too.
        /// </summary>
        internal bool KeywordsBeginScopeOnCreateProcEx
        {
            get
            {
                return KeywordsAlwaysUseBeginAndEndInCreateProc;
            }
        }

        /// <summary>
        /// Same pass-through as the procedure variant, here for IF statements.
        /// </summary>
        internal bool KeywordsBeginScopeOnIfStatementEx
        {
            get
            {
                return KeywordsAlwaysUseBeginAndEndInIfStatement;
            }
        }

        /// <summary>
        /// Represents KeywordsIndentBeginEnd option where user can specify whether
        /// BEGIN/END scope should be indented by defined or not
        /// If set to false, KeywordsIndentBeginEndSpaceCount value will be set as zero
        /// </summary>
        public bool KeywordsIndentBeginEnd
        {
            // The setter stores only this flag. KeywordsIndentBeginEndSpaceCount keeps its own
            // value, which is 4 in both baselines.
            get
            {
                return m_keywordsIndentBeginEnd;
            }
            set
            {
                m_keywordsIndentBeginEnd = value;
            }
        }

        /// <summary>
        /// Represents KeywordsIndentBeginEndSpaceCount option where user can specify how many
        /// spaces to indent BEGIN/END scope
        /// If set to zero, it means that we do not wish to indent BEGIN/END
        /// </summary>
        public int KeywordsIndentBeginEndSpaceCount
        {
            // No range check. DEFAULT_KEYWORD_INDENT_SIZE (4) in both baselines.
            get
            {
                return m_keywordsIndentBeginEndSpaceCount;
            }
            set
            {
                m_keywordsIndentBeginEndSpaceCount = value;
            }
        }

        /// <summary>
        /// Represents KeywordsIndentElse option where user can specify whether
        /// ELSE keyword should be indented by defined or not
        /// If set to false, KeywordsIndentElseSpaceCount value will be set as zero
        /// </summary>
        public bool KeywordsIndentElse
        {
            // True after LoadDefaultSettings and false after Clear. Its effect goes through
            // KeywordsIndentElseEx.
            get
            {
                return m_keywordsIndentElse;
            }
            set
            {
                m_keywordsIndentElse = value;
            }
        }

        /// <summary>
        /// True only when ELSE goes on a new line and is also indented. The default profile sets
        /// both, giving true; Clear sets both false, giving false.
        /// </summary>
        internal bool KeywordsIndentElseEx
        {
            get
            {
                return KeywordsPlaceElseOnNewLineEx && KeywordsIndentElse;
            }
        }

        /// <summary>
        /// Represents KeywordsIndentElseSpaceCount option where user can specify how many
        /// spaces to indent ELSE keyword
        /// If set to zero, it means that we do not wish to indent ELSE
        /// </summary>
        public int KeywordsIndentElseSpaceCount
        {
            // 4 after LoadDefaultSettings but 5 after Clear, so a fresh instance emits
            // "KeywordsIndentElseSpaceCount = 4;".
            get
            {
                return m_keywordsIndentElseSpaceCount;
            }
            set
            {
                m_keywordsIndentElseSpaceCount = value;
            }
        }

        /// <summary>
        /// Represents KeywordsIndentThen option where user can specify whether
        /// THEN keyword should be indented by defined or not
        /// If set to false, KeywordsIndentThenSpaceCount value will be set as zero
        /// </summary>
        public bool KeywordsIndentThen
        {
            // True after LoadDefaultSettings and false after Clear.
            get
            {
                return m_keywordsIndentThen;
            }
            set
            {
                m_keywordsIndentThen = value;
            }
        }

        /// <summary>
        /// Requires THEN on a new line as well as the indent flag; for example, new line false with
        /// indent true gives false.
        /// </summary>
        internal bool KeywordsIndentThenEx
        {
            get
            {
                return KeywordsPlaceThenOnNewLineEx && KeywordsIndentThen;
            }
        }

        /// <summary>
        /// Represents KeywordsIndentThenSpaceCount option where user can specify how many
        /// spaces to indent THEN keyword
        /// If set to zero, it means that we do not wish to indent THEN
        /// </summary>
        public int KeywordsIndentThenSpaceCount
        {
            // 4 after LoadDefaultSettings and 5 after Clear, so it is written for a fresh
            // instance.
            get
            {
                return m_keywordsIndentThenSpaceCount;
            }
            set
            {
                m_keywordsIndentThenSpaceCount = value;
            }
        }

        /// <summary>
        /// Represents KeywordsIndentWhen option where user can specify whether
        /// WHEN keyword should be indented by defined or not
        /// If set to false, KeywordsIndentWhenSpaceCount value will be set as zero
        /// </summary>
        public bool KeywordsIndentWhen
        {
            // True after LoadDefaultSettings and false after Clear.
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
        /// Requires WHEN on a new line and the indent flag, built from the two Ex and public
        /// properties in that order.
        /// </summary>
        internal bool KeywordsIndentWhenEx
        {
            get
            {
                return KeywordsPlaceWhenOnNewLineEx && KeywordsIndentWhen;
            }
        }

        /// <summary>
        /// Represents KeywordsIndentWhenSpaceCount option where user can specify how many
        /// spaces to indent WHEN keyword
        /// If set to zero, it means that we do not wish to indent WHEN
        /// </summary>
        public int KeywordsIndentWhenSpaceCount
        {
            // 4 after LoadDefaultSettings and 5 after Clear.
            get
            {
                return m_keywordsIndentWhenSpaceCount;
            }
            set
            {
                m_keywordsIndentWhenSpaceCount = value;
            }
        }

        /// <summary>
        /// Represents KeywordsIndentWithinBeginEnd option where user can specify whether
        /// batch statements inside BEGIN/END scope should be indented by defined or not
        /// If set to false, KeywordsIndentWithinBeginEndSpaceCount value will be set as zero
        /// </summary>
        public bool KeywordsIndentWithinBeginEnd
        {
            // True after LoadDefaultSettings and false after Clear. As with BEGIN/END, the space
            // count is stored independently.
            get
            {
                return m_keywordsIndentWithinBeginEnd;
            }
            set
            {
                m_keywordsIndentWithinBeginEnd = value;
            }
        }

        /// <summary>
        /// Represents KeywordsIndentWithinBeginEndSpaceCount option where user can specify how many
        /// spaces to batch statements inside BEGIN/END scope
        /// If set to zero, it means that we do not wish to indent batch statemets inside BEGIN/END
        /// </summary>
        public int KeywordsIndentWithinBeginEndSpaceCount
        {
            // 4 in both baselines, taken from DEFAULT_KEYWORD_INDENT_SIZE.
            get
            {
                return m_keywordsIndentWithinBeginEndSpaceCount;
            }
            set
            {
                m_keywordsIndentWithinBeginEndSpaceCount = value;
            }
        }

        /// <summary>
        /// KeywordsPlaceElseOnNewLine option where user can choose wether to wether to place ELSE keyword on new line
        /// </summary>
        public bool KeywordsPlaceElseOnNewLine
        {
            // True after LoadDefaultSettings and false after Clear. KeywordsIndentElseEx depends
            // on it through KeywordsPlaceElseOnNewLineEx.
            get
            {
                return m_keywordsPlaceElseOnNewLine;
            }
            set
            {
                m_keywordsPlaceElseOnNewLine = value;
            }
        }

        /// <summary>
        /// Passes the public flag through unchanged; KeywordsIndentElseEx builds on this value.
        /// </summary>
        internal bool KeywordsPlaceElseOnNewLineEx
        {
            get
            {
                return KeywordsPlaceElseOnNewLine;
            }
        }

        /// <summary>
        /// KeywordsPlaceThenOnNewLine option where user can choose wether to wether to place THEN keyword on new line
        /// </summary>
        public bool KeywordsPlaceThenOnNewLine
        {
            // True after LoadDefaultSettings and false after Clear.
            get
            {
                return m_keywordsPlaceThenOnNewLine;
            }
            set
            {
                m_keywordsPlaceThenOnNewLine = value;
            }
        }

        /// <summary>
        /// Pass-through used by KeywordsIndentThenEx.
        /// </summary>
        internal bool KeywordsPlaceThenOnNewLineEx
        {
            get
            {
                return KeywordsPlaceThenOnNewLine;
            }
        }

        /// <summary>
        /// KeywordsPlaceWhenOnNewLine option where user can choose wether to wether to place WHEN keyword on new line
        /// </summary>
        public bool KeywordsPlaceWhenOnNewLine
        {
            // True after LoadDefaultSettings and false after Clear.
            get
            {
                return m_keywordsPlaceWhenOnNewLine;
            }
            set
            {
                m_keywordsPlaceWhenOnNewLine = value;
            }
        }

        /// <summary>
        /// Pass-through used by KeywordsIndentWhenEx.
        /// </summary>
        internal bool KeywordsPlaceWhenOnNewLineEx
        {
            get
            {
                return KeywordsPlaceWhenOnNewLine;
            }
        }

        /// <summary>
        /// Represents the ListOptions property
        /// </summary>
        public ListFormattingOptionsList ListOptions
        {
            // Hands out the held collection object. Because the collection is a reference type,
            // callers that change its entries are changing this profile's list settings.
            get
            {
                return m_listsOptions;
            }
            // Replaces the whole collection. The two Ex properties below index it by
            // ListType.Columns, and GetCSharpCode indexes it by every ListType value, so a
            // replacement needs entries for those keys.
            set
            {
                m_listsOptions = value;
            }
        }

        /// <summary>
        /// With the LoadDefaultSettings Columns entry (FormatList true, PlaceListOnNewLine false)
        /// this yields false, while ListsColumnsSubsequentItemsOnNewLineEx yields true.
        /// </summary>
        internal bool ListsColumnsFirstItemOnNewLineEx
        {
            get
            {
                return ((ListOptions[ListType.Columns].FormatList && ListOptions[ListType.Columns].PlaceListOnNewLine));
            }
        }

        /// <summary>
        /// True only when the Columns list is formatted and each item goes on its own line, which
        /// both hold in the default profile.
        /// </summary>
        internal bool ListsColumnsSubsequentItemsOnNewLineEx
        {
            get
            {
                return (ListOptions[ListType.Columns].FormatList && ListOptions[ListType.Columns].PlaceEachItemOnSeparateLine);
            }
        }

        /// <summary>
        /// Represents the profile name property
        /// </summary>
        public string Name
        {
            // Also the text ToString returns. Quoted in GetCSharpCode output, with the same ';'
            // and '=' limit as Author.
            get
            {
                return m_name;
            }
            set
            {
                m_name = value;
            }
        }

        /// <summary>
        /// Represents the OperationsArithmeticExceptCharactersCount property
        /// </summary>
        public int OperationsArithmeticExceptCharactersCount
        {
            // 15 after LoadDefaultSettings and 0 after Clear, with no range check.
            get
            {
                return m_operationsArithmeticExceptCharactersCount;
            }
            set
            {
                m_operationsArithmeticExceptCharactersCount = value;
            }
        }

        /// <summary>
        /// Represents the OperationsArithmeticExceptIfOperationLengthIsLess property
        /// </summary>
        public bool OperationsArithmeticExceptIfOperationLengthIsLess
        {
            // True after LoadDefaultSettings and false after Clear. The threshold count is stored
            // separately.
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
        /// Represents the OperationsArithmeticFormat property
        /// </summary>
        public bool OperationsArithmeticFormat
        {
            // True after LoadDefaultSettings and false after Clear.
            get
            {
                return m_operationsArithmeticFormat;
            }
            set
            {
                m_operationsArithmeticFormat = value;
            }
        }

        /// <summary>
        /// Represents the OperationsArithmeticMoveOperationOnNewLine property
        /// </summary>
        public bool OperationsArithmeticMoveOperationOnNewLine
        {
            // False in both baselines.
            get
            {
                return m_operationsArithmeticMoveOperationOnNewLine;
            }
            set
            {
                m_operationsArithmeticMoveOperationOnNewLine = value;
            }
        }

        /// <summary>
        /// Represents the OperationsArithmeticOperationIndent property
        /// </summary>
        public int OperationsArithmeticOperationIndent
        {
            // 7 after LoadDefaultSettings and DEFAULT_INDENT_SIZE (3) after Clear.
            get
            {
                return m_operationsArithmeticOperationIndent;
            }
            set
            {
                m_operationsArithmeticOperationIndent = value;
            }
        }

        /// <summary>
        /// Represents the OperationsArithmeticOperationIndentType property
        /// </summary>
        public ExpressionFirstOperandIndentType OperationsArithmeticOperationIndentType
        {
            // Fixed after LoadDefaultSettings and SamePosition after Clear.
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
        /// OperationsArithmeticShowOnMultipleLines option
        /// </summary>
        public bool OperationsArithmeticShowOnMultipleLines
        {
            // False in both baselines.
            get
            {
                return m_operationsArithmeticShowOnMultipleLines;
            }
            set
            {
                m_operationsArithmeticShowOnMultipleLines = value;
            }
        }

        /// <summary>
        /// OperationsArithmeticShowOnMultipleLinesPositionType property
        /// </summary>
        public ArithmeticSubsequentOperandsPositionType OperationsArithmeticShowOnMultipleLinesPositionType
        {
            // PlaceOperatorBeforeOperand after LoadDefaultSettings and PlaceOperatorAfterOperand
            // after Clear.
            get
            {
                return m_operationsArithmeticShowOnMultipleLinesPositionType;
            }
            set
            {
                m_operationsArithmeticShowOnMultipleLinesPositionType = value;
            }
        }

        /// <summary>
        /// Represents the OperationsComparisonExceptCharactersCount property
        /// </summary>
        public int OperationsComparisonExceptCharactersCount
        {
            // 15 after LoadDefaultSettings and 0 after Clear.
            get
            {
                return m_operationsComparisonExceptCharactersCount;
            }
            set
            {
                m_operationsComparisonExceptCharactersCount = value;
            }
        }

        /// <summary>
        /// Represents the OperationsComparisonExceptIfOperationLengthIsLess property
        /// </summary>
        public bool OperationsComparisonExceptIfOperationLengthIsLess
        {
            // True after LoadDefaultSettings and false after Clear.
            get
            {
                return m_operationsComparisonExceptIfOperationLengthIsLess;
            }
            set
            {
                m_operationsComparisonExceptIfOperationLengthIsLess = value;
            }
        }

        /// <summary>
        /// Represents the OperationsComparisonFormat property
        /// </summary>
        public bool OperationsComparisonFormat
        {
            // True after LoadDefaultSettings and false after Clear.
            get
            {
                return m_operationsComparisonFormat;
            }
            set
            {
                m_operationsComparisonFormat = value;
            }
        }

        /// <summary>
        /// Represents the OperationsComparisonMoveOperationOnNewLine property
        /// </summary>
        public bool OperationsComparisonMoveOperationOnNewLine
        {
            // False in both baselines.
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
        /// Represents the OperationsComparisonMoveOperationOnNewLineType property
        /// </summary>
        public ExpressionFirstOperandIndentType OperationsComparisonMoveOperationOnNewLineType
        {
            // The comparison group's first-operand indent type: Fixed after LoadDefaultSettings
            // and SamePosition after Clear.
            get
            {
                return m_operationsComparisonMoveOperationOnNewLineType;
            }
            set
            {
                m_operationsComparisonMoveOperationOnNewLineType = value;
            }
        }

        /// <summary>
        /// Represents the OperationsComparisonOperationIndent property
        /// </summary>
        public int OperationsComparisonOperationIndent
        {
            // 7 after LoadDefaultSettings and 3 after Clear.
            get
            {
                return m_operationsComparisonOperationIndent;
            }
            set
            {
                m_operationsComparisonOperationIndent = value;
            }
        }

        /// <summary>
        /// OperationsComparisonShowOnMultipleLines option
        /// </summary>
        public bool OperationsComparisonShowOnMultipleLines
        {
            // False in both baselines.
            get
            {
                return m_operationsComparisonShowOnMultipleLines;
            }
            set
            {
                m_operationsComparisonShowOnMultipleLines = value;
            }
        }

        /// <summary>
        /// OperationsComparisonShowOnMultipleLinesPositionType property
        /// </summary>
        public ArithmeticSubsequentOperandsPositionType OperationsComparisonShowOnMultipleLinesPositionType
        {
            // PlaceOperatorOnSeparateLine after LoadDefaultSettings, unlike the arithmetic and
            // logical groups, and PlaceOperatorAfterOperand after Clear.
            get
            {
                return m_operationsComparisonShowOnMultipleLinesPositionType;
            }
            set
            {
                m_operationsComparisonShowOnMultipleLinesPositionType = value;
            }
        }

        /// <summary>
        /// Represents the OperationsLogicalExceptCharactersCount property
        /// </summary>
        public int OperationsLogicalExceptCharactersCount
        {
            // 20 after LoadDefaultSettings (a literal, not a constant) and 0 after Clear.
            get
            {
                return m_operationsLogicalExceptCharactersCount;
            }
            set
            {
                m_operationsLogicalExceptCharactersCount = value;
            }
        }

        /// <summary>
        /// Represents the OperationsLogicalExceptIfOperationLengthIsLess property
        /// </summary>
        public bool OperationsLogicalExceptIfOperationLengthIsLess
        {
            // False in both baselines, so the logical threshold of 20 is stored but not switched
            // on by default.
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
        /// Represents the OperationsLogicalFormat property
        /// </summary>
        public bool OperationsLogicalFormat
        {
            // True after LoadDefaultSettings and false after Clear.
            get
            {
                return m_operationsLogicalFormat;
            }
            set
            {
                m_operationsLogicalFormat = value;
            }
        }

        /// <summary>
        /// Represents the OperationsLogicalMoveOperationOnNewLine property
        /// </summary>
        public bool OperationsLogicalMoveOperationOnNewLine
        {
            // False in both baselines.
            get
            {
                return m_operationsLogicalMoveOperationOnNewLine;
            }
            set
            {
                m_operationsLogicalMoveOperationOnNewLine = value;
            }
        }

        /// <summary>
        /// Represents the OperationsLogicalOperationIndent property
        /// </summary>
        public int OperationsLogicalOperationIndent
        {
            // 12 after LoadDefaultSettings and 0 after Clear.
            get
            {
                return m_operationsLogicalOperationIndent;
            }
            set
            {
                m_operationsLogicalOperationIndent = value;
            }
        }

        /// <summary>
        /// Represents the OperationsLogicalOperationIndentType property
        /// </summary>
        public ExpressionFirstOperandIndentType OperationsLogicalOperationIndentType
        {
            // Fixed after LoadDefaultSettings and SamePosition after Clear.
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
        /// OperationsLogicalShowOnMultipleLines option
        /// </summary>
        public bool OperationsLogicalShowOnMultipleLines
        {
            // True after LoadDefaultSettings, the only operation group shown on multiple lines by
            // default, and false after Clear.
            get
            {
                return m_operationsLogicalShowOnMultipleLines;
            }
            set
            {
                m_operationsLogicalShowOnMultipleLines = value;
            }
        }

        /// <summary>
        /// OperationsLogicalShowOnMultipleLinesPositionType property
        /// </summary>
        public ArithmeticSubsequentOperandsPositionType OperationsLogicalShowOnMultipleLinesPositionType
        {
            // PlaceOperatorBeforeOperand after LoadDefaultSettings and PlaceOperatorAfterOperand
            // after Clear.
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
        /// Represents the ParenthesisOptions property
        /// </summary>
        public ParenthesisTypeOptionsList ParenthesisOptions
        {
            // Hands out the held collection object, so changes to its entries through this getter
            // change this profile.
            get
            {
                return m_parenthesisOptions;
            }
            // Replaces the whole collection. GetCSharpCode indexes the new one by every allowed
            // parenthesis type, so it needs entries for those types.
            set
            {
                m_parenthesisOptions = value;
            }
        }

        /// <summary>
        /// Represents the QueriesAliasesAlignAllAliasNames property which determines whether to align all alias names, used only for columns list
        /// </summary>
        public bool QueriesAliasesAlignAllAliasNames
        {
            // False in both baselines.
            get
            {
                return m_queriesAliasesAlignAllAliasNames;
            }
            set
            {
                m_queriesAliasesAlignAllAliasNames = value;
            }
        }

        /// <summary>
        /// Represents the QueriesAliasesAlwaysUseAsForAliases property
        /// </summary>
        public bool QueriesAliasesAlwaysUseAsForAliases
        {
            // False in both baselines. Formatting code reads it through
            // QueriesAliasesAlwaysUseAsForAliasesEx.
            get
            {
                return m_queriesAliasesAlwaysUseAsForAliases;
            }
            set
            {
                m_queriesAliasesAlwaysUseAsForAliases = value;
            }
        }

        /// <summary>
        /// Plain pass-through of the public flag.
        /// </summary>
        internal bool QueriesAliasesAlwaysUseAsForAliasesEx
        {
            get
            {
                return QueriesAliasesAlwaysUseAsForAliases;
            }
        }

        /// <summary>
        /// Represents the QueriesAliasesPlaceAsFixedIndentSize property
        /// </summary>
        public int QueriesAliasesPlaceAsFixedIndentSize
        {
            // 3 after LoadDefaultSettings and 5 after Clear.
            get
            {
                return m_queriesAliasesPlaceAsFixedIndentSize;
            }
            set
            {
                m_queriesAliasesPlaceAsFixedIndentSize = value;
            }
        }

        /// <summary>
        /// Represents the QueriesAliasesPlaceAsIndentType property
        /// </summary>
        public AsIndentType QueriesAliasesPlaceAsIndentType
        {
            // AlignWithKeyword after LoadDefaultSettings and Fixed after Clear.
            get
            {
                return m_queriesAliasesPlaceAsIndentType;
            }
            set
            {
                m_queriesAliasesPlaceAsIndentType = value;
            }
        }

        /// <summary>
        /// Represents the QueriesAliasesPlaceAsOnNewLine property
        /// </summary>
        public bool QueriesAliasesPlaceAsOnNewLine
        {
            // False in both baselines.
            get
            {
                return m_queriesAliasesPlaceAsOnNewLine;
            }
            set
            {
                m_queriesAliasesPlaceAsOnNewLine = value;
            }
        }

        /// <summary>
        /// Represents the QueriesFormatDataStatements property which determines whether to align the rest of the SELECT, INSERT, UPDATE, etc. statements or leave them as they were by user
        /// </summary>
        public bool QueriesFormatDataStatements
        {
            // Gate for the four Queries...OnNewLineEx properties. Each of them is true only when
            // this is true as well, so switching it off disables FROM, WHERE, ORDER BY and SET
            // placement together.
            get
            {
                return m_queriesFormatDataStatements;
            }
            set
            {
                m_queriesFormatDataStatements = value;
            }
        }

        /// <summary>
        /// Represents the QueriesFormatDataStatementsExceptWithLength property
        /// </summary>
        public bool QueriesFormatDataStatementsExceptWithLength
        {
            // False in both baselines. The minimum length is stored independently.
            get
            {
                return m_queriesFormatDataStatementsExceptWithLength;
            }
            set
            {
                m_queriesFormatDataStatementsExceptWithLength = value;
            }
        }

        /// <summary>
        /// Represents the QueriesFormatDataStatementsMinLength property
        /// </summary>
        public int QueriesFormatDataStatementsMinLength
        {
            // 25 after LoadDefaultSettings and 10 after Clear.
            get
            {
                return m_queriesFormatDataStatementsMinLength;
            }
            set
            {
                m_queriesFormatDataStatementsMinLength = value;
            }
        }

        /// <summary>
        /// QueriesOtherAlwaysUseIntoInInsertStatements property represents the option where user
        /// can choose whether the INTO keyword in the INSERT INTO statement should be forced to be
        /// used in any case or not (in original code, it could be placed or not)
        /// </summary>
        public bool QueriesOtherAlwaysUseIntoInInsertStatements
        {
            // True after LoadDefaultSettings and false after Clear, so a fresh instance emits
            // "QueriesOtherAlwaysUseIntoInInsertStatements = true;".
            get
            {
                return m_queriesOtherAlwaysUseIntoInInsertStatements;
            }
            set
            {
                m_queriesOtherAlwaysUseIntoInInsertStatements = value;
            }
        }

        /// <summary>
        /// Plain pass-through of the public flag.
        /// </summary>
        internal bool QueriesOtherAlwaysUseIntoInInsertStatementsEx
        {
            get
            {
                return QueriesOtherAlwaysUseIntoInInsertStatements;
            }
        }

        /// <summary>
        /// Represents the QueriesPlaceFromFixedIndentSize property
        /// </summary>
        public int QueriesPlaceFromFixedIndentSize
        {
            // 0 after LoadDefaultSettings and 5 after Clear.
            get
            {
                return m_queriesPlaceFromFixedIndentSize;
            }
            set
            {
                m_queriesPlaceFromFixedIndentSize = value;
            }
        }

        /// <summary>
        /// Represents the QueriesPlaceFromIndentType property
        /// </summary>
        public FromIndentType QueriesPlaceFromIndentType
        {
            // Fixed in both baselines.
            get
            {
                return m_queriesPlaceFromIndentType;
            }
            set
            {
                m_queriesPlaceFromIndentType = value;
            }
        }

        /// <summary>
        /// Represents the QueriesPlaceFromOnNewLine property
        /// </summary>
        public bool QueriesPlaceFromOnNewLine
        {
            // True after LoadDefaultSettings and false after Clear. Its effect goes through
            // QueriesPlaceFromOnNewLineEx.
            get
            {
                return m_queriesPlaceFromOnNewLine;
            }
            set
            {
                m_queriesPlaceFromOnNewLine = value;
            }
        }

        /// <summary>
        /// For example, with data-statement formatting off and this flag on, the result is false.
        /// The default profile has both on, giving true.
        /// </summary>
        internal bool QueriesPlaceFromOnNewLineEx
        {
            get
            {
                return (QueriesFormatDataStatements && QueriesPlaceFromOnNewLine);
            }
        }

        /// <summary>
        /// Represents the QueriesPlaceOrderByFixedIndentSize property
        /// </summary>
        public int QueriesPlaceOrderByFixedIndentSize
        {
            // 0 after LoadDefaultSettings (a literal) and 5 after Clear.
            get
            {
                return m_queriesPlaceOrderByFixedIndentSize;
            }
            set
            {
                m_queriesPlaceOrderByFixedIndentSize = value;
            }
        }

        /// <summary>
        /// Represents the QueriesPlaceOrderByIndentType property
        /// </summary>
        public OrderByIndentType QueriesPlaceOrderByIndentType
        {
            // Fixed in both baselines.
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
        /// Represents the QueriesPlaceOrderByOnNewLine property
        /// </summary>
        public bool QueriesPlaceOrderByOnNewLine
        {
            // True after LoadDefaultSettings and false after Clear.
            get
            {
                return m_queriesPlaceOrderByOnNewLine;
            }
            set
            {
                m_queriesPlaceOrderByOnNewLine = value;
            }
        }

        /// <summary>
        /// Requires QueriesFormatDataStatements as well as the ORDER BY flag.
        /// </summary>
        internal bool QueriesPlaceOrderByOnNewLineEx
        {
            get
            {
                return (QueriesFormatDataStatements && QueriesPlaceOrderByOnNewLine);
            }
        }

        /// <summary>
        /// Represents the QueriesPlaceSetFixedIndentSize property
        /// </summary>
        public int QueriesPlaceSetFixedIndentSize
        {
            // 2 after LoadDefaultSettings and 5 after Clear.
            get
            {
                return m_queriesPlaceSetFixedIndentSize;
            }
            set
            {
                m_queriesPlaceSetFixedIndentSize = value;
            }
        }

        /// <summary>
        /// Represents the QueriesPlaceSetIndentType property
        /// </summary>
        public SetIndentType QueriesPlaceSetIndentType
        {
            // Fixed in both baselines.
            get
            {
                return m_queriesPlaceSetIndentType;
            }
            set
            {
                m_queriesPlaceSetIndentType = value;
            }
        }

        /// <summary>
        /// Represents the QueriesPlaceSetOnNewLine property
        /// </summary>
        public bool QueriesPlaceSetOnNewLine
        {
            // True after LoadDefaultSettings and false after Clear.
            get
            {
                return m_queriesPlaceSetOnNewLine;
            }
            set
            {
                m_queriesPlaceSetOnNewLine = value;
            }
        }

        /// <summary>
        /// Requires QueriesFormatDataStatements as well as the SET flag.
        /// </summary>
        internal bool QueriesPlaceSetOnNewLineEx
        {
            get
            {
                return (QueriesFormatDataStatements && QueriesPlaceSetOnNewLine);
            }
        }

        /// <summary>
        /// Represents the QueriesPlaceWhereFixedIndentSize property
        /// </summary>
        public int QueriesPlaceWhereFixedIndentSize
        {
            // 0 after LoadDefaultSettings and 5 after Clear.
            get
            {
                return m_queriesPlaceWhereFixedIndentSize;
            }
            set
            {
                m_queriesPlaceWhereFixedIndentSize = value;
            }
        }

        /// <summary>
        /// Represents the QueriesPlaceWhereIndentType property
        /// </summary>
        public WhereIndentType QueriesPlaceWhereIndentType
        {
            // Fixed in both baselines.
            get
            {
                return m_queriesPlaceWhereIndentType;
            }
            set
            {
                m_queriesPlaceWhereIndentType = value;
            }
        }

        /// <summary>
        /// Represents the QueriesPlaceWhereOnNewLine property
        /// </summary>
        public bool QueriesPlaceWhereOnNewLine
        {
            // True after LoadDefaultSettings and false after Clear.
            get
            {
                return m_queriesPlaceWhereOnNewLine;
            }
            set
            {
                m_queriesPlaceWhereOnNewLine = value;
            }
        }

        /// <summary>
        /// Requires QueriesFormatDataStatements as well as the WHERE flag.
        /// </summary>
        internal bool QueriesPlaceWhereOnNewLineEx
        {
            get
            {
                return (QueriesFormatDataStatements && QueriesPlaceWhereOnNewLine);
            }
        }

        /// <summary>
        /// Specifies whether the refactor should display patches while running the application at the startup of the application
        /// </summary>
        public bool ShowPatches { get; set; }

        /// <summary>
        /// Represents the SmartIndent property
        /// </summary>
        public bool SmartIndent
        {
            // Clear sets false and LoadDefaultSettings does not assign it, so on a new instance it
            // stays at the field's default of false.
            get
            {
                return m_smartIndent;
            }
            set
            {
                m_smartIndent = value;
            }
        }

        /// <summary>
        /// Represents the SQLTypeAlign option which chooses either right, left or no align of T-SQL types
        /// </summary>
        public SqlTypesAlign SqlTypeAlign
        {
            // Left in both baselines. GetCSharpCode writes a change under this property name
            // together with the SqlTypesAlign type name.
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
        /// Represents option where user specifies whether to format DATA TYPES according to setting defined in this panel
        /// </summary>
        public bool SqlTypesFormatting { get; set; }

        /// <summary>
        /// 1 (DefaultSQLTypesIndentSize) in both baselines. The property name is the exact key used
        /// by GetCSharpCode and FromCSharpCode.
        /// </summary>
        public int SqlTypesIndenSize { get; set; }

        #endregion

        #region .: Methods :.

        /// <summary>
        /// Clear method
        /// </summary>
        public void Clear()
        {
            // Resets each group to a plain baseline. This baseline, not the LoadDefaultSettings
            // profile, is what GetCSharpCode compares against and what FromCSharpCode starts from,
            // so changing any value here changes which lines those two methods write and which
            // values unmentioned settings take when text is read.
            GeneralIndentSpacesCount = DEFAULT_INDENT_SPACES_COUNT;
            m_generalSpaceCountInTab = DEFAULT_SPACES_IN_TAB_COUNT;
            m_generalReplaceTabsWithSpaces = false;
            m_smartIndent = false;
            m_generalIndentType = IndentType.Spaces;

            //SQL Expressions
            m_generalAddSpacesAroundAssignmentOperators = false;
            m_expressionsAddSpacesAroundArithmeticOperators = false;
            m_expressionsAddSpacesAroundComparisonOperators = false;
            m_generalAddSpacesBeforeCommas = false;
            m_generalAddSpacesAfterCommas = false;

            // For each allowed parenthesis type, builds a fresh entry, clears it and passes it to
            // UpdateOptions for that type. The collection is rebuilt again further down.
            foreach(ParenthesisTypes type in ParenthesisTypeOptionsList.AllowedParenthesisTypes)
            {
                var parenthesisOptions = new ParenthesisTypeOptions(type);
                parenthesisOptions.Clear();

                ParenthesisOptions.UpdateOptions(type, parenthesisOptions);
            }

            //SQL Objects
            m_generalRemoveUnnecessaryBrackets = false;
            m_generalAddStatementTerminator = false;
            m_generalEncloseIdentifiersInBrackets = false;
            m_generalEncloseColumnsInBrackets = false;
            m_generalQualifyObjectNames = false;

            //General
            m_generalWrapText = false;
            // The wrap width is restored even though wrapping is switched off, so turning wrapping
            // on later starts from 75.
            m_generalCharactersToWrap = DefaultGeneralCharactersToWrap;

            m_generalManageWhiteSpace = false;
            // With management off, both white-space Ex properties read false regardless of this
            // type.
            m_generalManageWhiteSpaceType = ManageWhiteSpaceType.RemoveEmptyLines;
            m_generalKeepEmptyLineAroundComments = false;
            m_generalKeepEmptyLineBeforeStatement = false;
            m_generalInsertEmptyLineBeforeEachStatement = false;
            m_generalKeepEmtyLinesBeforeAfterScript = false;

            //Data Types
            SqlTypesFormatting = false;
            SqlTypeAlign = SqlTypesAlign.Left;
            SqlTypesIndenSize = DefaultSQLTypesIndentSize;

            //Enforce Capitalization
            m_caseEnforceCapitalization = false;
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

            //Comments
            m_isUseCommentsOptions = false;
            // With the comments master switch set false just above, every comment Ex property
            // reads false whatever the individual flags hold.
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

            //Expressions
            m_operationsArithmeticFormat = false;
            m_operationsArithmeticExceptIfOperationLengthIsLess = false;
            m_operationsArithmeticExceptCharactersCount = 0;
            m_operationsArithmeticMoveOperationOnNewLine = false;
            m_operationsArithmeticOperationIndentType = ExpressionFirstOperandIndentType.SamePosition;
            // Arithmetic and comparison indents get DEFAULT_INDENT_SIZE (3), while the logical
            // indent below gets 0.
            m_operationsArithmeticOperationIndent = DEFAULT_INDENT_SIZE;
            m_operationsArithmeticShowOnMultipleLines = false;
            m_operationsArithmeticShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorAfterOperand;

            m_operationsComparisonFormat = false;
            m_operationsComparisonExceptIfOperationLengthIsLess = false;
            m_operationsComparisonExceptCharactersCount = 0;
            m_operationsComparisonMoveOperationOnNewLine = false;
            m_operationsComparisonMoveOperationOnNewLineType = ExpressionFirstOperandIndentType.SamePosition;
            m_operationsComparisonOperationIndent = DEFAULT_INDENT_SIZE;
            m_operationsComparisonShowOnMultipleLines = false;
            m_operationsComparisonShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorAfterOperand;

            m_operationsLogicalFormat = false;
            m_operationsLogicalExceptIfOperationLengthIsLess = false;
            m_operationsLogicalExceptCharactersCount = 0;
            m_operationsLogicalMoveOperationOnNewLine = false;
            m_operationsLogicalOperationIndentType = ExpressionFirstOperandIndentType.SamePosition;
            m_operationsLogicalOperationIndent = 0;
            m_operationsLogicalShowOnMultipleLines = false;
            m_operationsLogicalShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorAfterOperand;

            //Lists
            //Cleally list options
            m_listsOptions.Clear();            
            // After the collection is emptied, one cleared entry is added per ListType value. This
            // leaves an entry for every key that the Columns Ex properties and GetCSharpCode's
            // per-ListType walk index.
            foreach (ListType item in Enum.GetValues(typeof(ListType)))
            {
                var option = new ListFormattingOptions(item);
                option.Clear(item);
                m_listsOptions.Add(item, option);
            }

            //Clearing parenthesis options
            m_parenthesisOptions.ClearOptions();
            // Same rebuild for the parenthesis collection, one cleared entry per allowed type.
            // These are the types GetCSharpCode walks.
            foreach (ParenthesisTypes type in ParenthesisTypeOptionsList.AllowedParenthesisTypes)
            {
                var option = new ParenthesisTypeOptions(type);
                option.Clear();
                m_parenthesisOptions.Add(type, option);
            }

            //Data Statements
            QueriesFormatDataStatements = false;
            QueriesFormatDataStatementsExceptWithLength = false;
            // 10 here, against 25 in LoadDefaultSettings.
            QueriesFormatDataStatementsMinLength = 10;

            QueriesPlaceFromOnNewLine = false;
            QueriesPlaceFromIndentType = FromIndentType.Fixed;
            // FROM, alias AS, WHERE, ORDER BY and SET all get the Fixed type with size 5 in this
            // baseline.
            QueriesPlaceFromFixedIndentSize = 5;

            QueriesAliasesPlaceAsOnNewLine = false;
            QueriesAliasesPlaceAsIndentType = AsIndentType.Fixed;
            QueriesAliasesPlaceAsFixedIndentSize = 5;

            //WHERE clause
            QueriesPlaceWhereOnNewLine = false;
            QueriesPlaceWhereIndentType = WhereIndentType.Fixed;
            QueriesPlaceWhereFixedIndentSize = 5;

            //ORDER BY clause
            QueriesPlaceOrderByOnNewLine = false;
            QueriesPlaceOrderByIndentType = OrderByIndentType.Fixed;
            QueriesPlaceOrderByFixedIndentSize = 5;

            //SET clause
            QueriesPlaceSetOnNewLine = false;
            QueriesPlaceSetIndentType = SetIndentType.Fixed;
            QueriesPlaceSetFixedIndentSize = 5;

            //Aliases
            QueriesAliasesAlignAllAliasNames = false;
            // The BEGIN/END flags for IF and procedures are reset here, in the aliases block, by
            // writing their fields directly.
            m_keywordsAlwaysUseBeginAndEndInIfStatement = false;
            m_keywordsAlwaysUseBeginAndEndInCreateProc = false;
            QueriesAliasesAlwaysUseAsForAliases = false;
            //Other
            QueriesOtherAlwaysUseIntoInInsertStatements = false;
            AlignSelectWithInsert = false;

            //Joins
            m_joinsFormatJoinStatements = false;
            m_joinsExceptFormatJoinsStatementWithLength = false;
            // 10 here, against 20 in LoadDefaultSettings.
            m_joinsExceptFormatJoinsStatementMinLength = 10;

            m_joinsMoveJoinOperationToNewLine = false;
            m_joinsJoinStatementsIndentType = JoinStatementsIndentType.Fixed;
            m_joinsJoinStatementsFixedIndentSize = 5;

            m_joinsPlaceJoinObjectOnNewLine = false;
            m_joinsPlaceJoinObjectIndent = false;
            m_joinsPlaceJoinObjectFixedIndentSize = 5;

            m_joinsPlaceJoinKeywordOnNewLine = false;
            // Join keyword alignment is AlignWithTable in both baselines, so only other alignments
            // are written by GetCSharpCode.
            m_joinsJoinKeywordPlacement = JoinKeywordAlignment.AlignWithTable;
            m_joinsPlaceJoinKeywordIndent = false;
            m_joinsPlaceJoinKeywordFixedIndentSize = 5;

            m_joinsPlaceOnKeywordOnNewLine = false;
            // AlignWithJoinKeyword here, while LoadDefaultSettings uses AlignWithFirstTable.
            m_joinsPlaceOnKeywordIndentType = OnKeywordIndentType.AlignWithJoinKeyword;
            m_joinsPlaceOnKeywordFixedIndentSize = 5;
            m_joinsPlaceOnKeywordFixedIndent = false;

            m_joinsPlaceNestedJoinStatementsOnSeparateLines = false;
            m_joinsPlaceNestedJoinStatementsIndentType = NestedJoinStatementsIndentType.Fixed;
            m_joinsPlaceNestedJoinStatementsFixedIndentSize = 5;
            m_joinsPlaceNestedJoinStatementsFixedIndent = false;

            //Definitions
            m_definitionsPlaceBodyOnNewLine = false;
            m_definitionsPlaceBodyOnNewLineIndent = false;
            m_definitionsPlaceBodyOnNewLineIndentSize = 0;
            
            //Keywords
            KeywordsPlaceWhenOnNewLine = false;
            KeywordsIndentWhen = false;
            // WHEN, THEN and ELSE get 5 spaces here, while LoadDefaultSettings uses 4 from the
            // DefaultKeywords... constants.
            KeywordsIndentWhenSpaceCount = 5;

            KeywordsPlaceThenOnNewLine = false;
            KeywordsIndentThen = false;
            KeywordsIndentThenSpaceCount = 5;

            KeywordsPlaceElseOnNewLine = false;
            KeywordsIndentElse = false;
            KeywordsIndentElseSpaceCount = 5;

            KeywordsIndentBeginEnd = false;
            // BEGIN/END and the statements inside it get 4 in both baselines.
            KeywordsIndentBeginEndSpaceCount = DEFAULT_KEYWORD_INDENT_SIZE;

            KeywordsIndentWithinBeginEnd = false;
            KeywordsIndentWithinBeginEndSpaceCount = DEFAULT_KEYWORD_INDENT_SIZE;

            //Condition body
            ConditionBodyStatementIndent = false;
        }

        /// <summary>
        /// Copy settings from input FormattingOptions parameter
        /// </summary>
        /// <param name="format">FormattingOptions from witch to copy settings to current instance</param>
        public void CopySettings(FormattingOptions format)
        {
            // The null check runs before any assignment, so a null argument throws
            // ArgumentNullException and leaves this instance exactly as it was.
            if (format == null)
            {
                throw new ArgumentNullException("CopySettings - Input paramteter is not initialized.");
            }

            // Assignments go through the public setters, so any check a setter has runs on the
            // copied value too.
            Name = format.Name;
            Description = format.Description;
            Author = format.Author;

            //General settings
            GeneralIndentType = format.GeneralIndentType;
            GeneralReplaceTabsWithSpaces = format.GeneralReplaceTabsWithSpaces;
            GeneralSpaceCountInTab = format.GeneralSpaceCountInTab;
            SmartIndent = format.SmartIndent;
            GeneralWrapText = format.GeneralWrapText;
            GeneralCharactersToWrap = format.GeneralCharactersToWrap;

            //SQL Expressions
            ExpressionsAddSpacesAroundArithmeticOperators = format.ExpressionsAddSpacesAroundArithmeticOperators;
            GeneralAddSpacesAroundAssignmentOperators = format.GeneralAddSpacesAroundAssignmentOperators;
            ExpressionsAddSpacesAroundComparisonOperators = format.ExpressionsAddSpacesAroundComparisonOperators;
            GeneralAddSpacesAfterCommas = format.GeneralAddSpacesAfterCommas;
            GeneralAddSpacesBeforeCommas = format.GeneralAddSpacesBeforeCommas;

            //Whitespaces
            GeneralManageWhiteSpace = format.GeneralManageWhiteSpace;
            GeneralManageWhiteSpaceType = format.GeneralManageWhiteSpaceType;
            GeneralKeepEmptyLineAroundComments = format.GeneralKeepEmptyLineAroundComments;
            GeneralKeepEmptyLineBeforeStatement = format.GeneralKeepEmptyLineBeforeStatement;
            GeneralInsertEmptyLineBeforeEachStatement = format.GeneralInsertEmptyLineBeforeEachStatement;
            // The source's private field is read directly, which C# allows between instances of
            // the same class.
            m_generalKeepEmtyLinesBeforeAfterScript = format.m_generalKeepEmtyLinesBeforeAfterScript;

            //SQL Objects
            GeneralRemoveUnnecessaryBrackets = format.GeneralRemoveUnnecessaryBrackets;
            GeneralRemoveBracketsSystemName = format.GeneralRemoveBracketsSystemName;
            GeneralAddStatementTerminator = format.GeneralAddStatementTerminator;
            GeneralEncloseIdentifiersInBrackets = format.GeneralEncloseIdentifiersInBrackets;
            GeneralEncloseColumnsInBrackets = format.GeneralEncloseColumnsInBrackets;
            GeneralQualifyObjectNames = format.GeneralQualifyObjectNames;

            //Parenthesis
            foreach (ParenthesisTypes type in ParenthesisTypeOptionsList.AllowedParenthesisTypes)
            {
                // The lookup runs for each allowed parenthesis type. When the source's Get yields
                // null, that type is skipped and this instance keeps its own entry for it.
                ParenthesisTypeOptions parenthesisOption = format.ParenthesisOptions.Get(type);
                if(parenthesisOption != null)
                    ParenthesisOptions.UpdateOptions(type, parenthesisOption);
            }

            //Lists
            foreach (ListType item in Enum.GetValues(typeof(ListType)))
            {
                // Walks every ListType value. A type whose source entry comes back null is
                // skipped, leaving this instance's entry in place.
                ListFormattingOptions option = format.ListOptions.Get(item);
                if (option != null)
                    ListOptions.UpdateOptions(item, option);
            }

            //Data types
            SqlTypesFormatting = format.SqlTypesFormatting;
            // Copied through the SqlTypeAlign property, which is backed by m_sqlTypesAlign.
            SqlTypeAlign = format.SqlTypeAlign;
            SqlTypesIndenSize = format.SqlTypesIndenSize;

            //Case capitalization
            CaseEnforceCapitalization = format.CaseEnforceCapitalization;
            
            // Each modify flag is copied next to its case value, so a case stays paired with the
            // switch that enables it.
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
            
            //Comments
            IsUseCommentsOptions = format.IsUseCommentsOptions;
            // The comments master switch is copied first; the Ex properties read it together with
            // the flags copied after it.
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

            //Expressions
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
            // The comparison group's indent type is copied under its MoveOperationOnNewLineType
            // name.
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

            //Definitions
            DefinitionsPlaceBodyOnNewLine = format.DefinitionsPlaceBodyOnNewLine;
            DefinitionsPlaceBodyOnNewLineIndent = format.DefinitionsPlaceBodyOnNewLineIndent;
            DefinitionsPlaceBodyOnNewLineIndentSize = format.DefinitionsPlaceBodyOnNewLineIndentSize;

            //Data statements
            QueriesFormatDataStatements = format.QueriesFormatDataStatements;
            // Data-statement formatting and its minimum length travel together with the FROM,
            // WHERE, ORDER BY and SET placement below, which the Ex properties gate on it.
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
                       
            //Aliases
            QueriesAliasesAlignAllAliasNames = format.QueriesAliasesAlignAllAliasNames;
            // The AS options are copied in the same group as the other alias settings.
            QueriesAliasesAlwaysUseAsForAliases = format.QueriesAliasesAlwaysUseAsForAliases;
            QueriesAliasesPlaceAsOnNewLine = format.QueriesAliasesPlaceAsOnNewLine;
            QueriesAliasesPlaceAsIndentType = format.QueriesAliasesPlaceAsIndentType;
            QueriesAliasesPlaceAsFixedIndentSize = format.QueriesAliasesPlaceAsFixedIndentSize;
            //Other
            QueriesOtherAlwaysUseIntoInInsertStatements = format.QueriesOtherAlwaysUseIntoInInsertStatements;
            AlignSelectWithInsert = format.AlignSelectWithInsert;
            
            //Joins
            JoinsFormatJoinStatements = format.JoinsFormatJoinStatements;
            JoinsExceptFormatJoinsStatementWithLength = format.JoinsExceptFormatJoinsStatementWithLength;
            JoinsExceptFormatJoinsStatementMinLength = format.JoinsExceptFormatJoinsStatementMinLength;

            JoinsMoveJoinOperationToNewLine = format.JoinsMoveJoinOperationToNewLine;
            JoinsJoinStatementsIndentType = format.JoinsJoinStatementsIndentType;
            JoinsJoinStatementsFixedIndentSize = format.JoinsJoinStatementsFixedIndentSize;

            // Copied through the properties whose names end in 2, which are the only public access
            // to these three join-object fields.
            JoinsPlaceJoinObjectOnNewLine2 = format.JoinsPlaceJoinObjectOnNewLine2;
            JoinsPlaceJoinObjectIndent2 = format.JoinsPlaceJoinObjectIndent2;
            JoinsPlaceJoinObjectFixedIndentSize2 = format.JoinsPlaceJoinObjectFixedIndentSize2;

            JoinsPlaceJoinKeywordOnNewLine = format.JoinsPlaceJoinKeywordOnNewLine;
            JoinsJoinKeywordAlignment = format.JoinsJoinKeywordAlignment;
            JoinsPlaceJoinKeywordIndent = format.JoinsPlaceJoinKeywordIndent;
            JoinsPlaceJoinKeywordFixedIndentSize = format.JoinsPlaceJoinKeywordFixedIndentSize;

            JoinsPlaceOnKeywordOnNewLine = format.JoinsPlaceOnKeywordOnNewLine;
            JoinsPlaceOnKeywordIndentType = format.JoinsPlaceOnKeywordIndentType;
            JoinsPlaceOnKeywordFixedIndentSize = format.JoinsPlaceOnKeywordFixedIndentSize;
            JoinsPlaceOnKeywordFixedIndent = format.JoinsPlaceOnKeywordFixedIndent;

            JoinsPlaceNestedJoinStatementsOnSeparateLines = format.JoinsPlaceNestedJoinStatementsOnSeparateLines;
            JoinsPlaceNestedJoinStatementsIndentType = format.JoinsPlaceNestedJoinStatementsIndentType;
            JoinsPlaceNestedJoinStatementsFixedIndentSize = format.JoinsPlaceNestedJoinStatementsFixedIndentSize;
            JoinsPlaceNestedJoinStatementsFixedIndent = format.JoinsPlaceNestedJoinStatementsFixedIndent;

            //Keywords
            KeywordsPlaceWhenOnNewLine = format.KeywordsPlaceWhenOnNewLine;
            // WHEN, THEN and ELSE each carry a new-line flag, an indent flag and a count. All
            // three parts are needed for the Ex properties to give the same result as in the
            // source.
            KeywordsIndentWhen = format.KeywordsIndentWhen;
            KeywordsIndentWhenSpaceCount = format.KeywordsIndentWhenSpaceCount;

            KeywordsPlaceThenOnNewLine = format.KeywordsPlaceThenOnNewLine;
            KeywordsIndentThen = format.KeywordsIndentThen;
            KeywordsIndentThenSpaceCount = format.KeywordsIndentThenSpaceCount;

            KeywordsPlaceElseOnNewLine = format.KeywordsPlaceElseOnNewLine;
            KeywordsIndentElse = format.KeywordsIndentElse;
            KeywordsIndentElseSpaceCount = format.KeywordsIndentElseSpaceCount;

            // The BEGIN/END flags are copied via the public properties that the pass-through Ex
            // properties read.
            KeywordsAlwaysUseBeginAndEndInCreateProc = format.KeywordsAlwaysUseBeginAndEndInCreateProc;
            KeywordsAlwaysUseBeginAndEndInIfStatement = format.KeywordsAlwaysUseBeginAndEndInIfStatement;

            KeywordsIndentBeginEnd = format.KeywordsIndentBeginEnd;
            KeywordsIndentBeginEndSpaceCount = format.KeywordsIndentBeginEndSpaceCount;

            KeywordsIndentWithinBeginEnd = format.KeywordsIndentWithinBeginEnd;
            KeywordsIndentWithinBeginEndSpaceCount = format.KeywordsIndentWithinBeginEndSpaceCount;

            //Condition body
            ConditionBodyStatementIndent = format.ConditionBodyStatementIndent;
            // Copied even though Clear never resets it, so after CopySettings the size matches the
            // source.
            ConditionBodyStatementIndentSize = format.ConditionBodyStatementIndentSize;
        }

        /// <summary>
        /// Converts input CSharp string to FormattingOptions
        /// </summary>
        /// <param name="cSharpCode">CSharp string to be converted into FormattingOptions</param>
        /// <returns>Created FormattingOptions from input CSharp string</returns>
        public static FormattingOptions FromCSharpCode(string cSharpCode)
        {
            // Starts from the Clear baseline rather than the LoadDefaultSettings profile, because
            // GetCSharpCode only writes properties that differ from that same baseline. A setting
            // absent from the text therefore takes its Clear value.
            var format = new FormattingOptions();
            format.Clear();

            // A null argument throws NullReferenceException from Trim. Empty or whitespace-only
            // text returns the baseline unchanged.
            if (!string.Equals(cSharpCode.Trim(), string.Empty))
            {
                // Each statement ends at ';', so the text "A = 1;" + newline + "B = true;" splits
                // into "A = 1", a piece starting with the newline followed by "B = true", and a
                // trailing empty piece.
                string[] cSharpTokens = cSharpCode.Split(new char[] { ';' });
                if (cSharpTokens.Length > 0)
                {
                    // Trimming removes the newlines GetCSharpCode puts after each ';', and any
                    // spaces around the statements.
                    for (int i = 0; i < cSharpTokens.Length; i++)
                    {
                        cSharpTokens[i] = cSharpTokens[i].Trim();
                    }

                    // Drops only the empty piece after a final ';'. With the three pieces above,
                    // the loop runs for the first two. An empty piece elsewhere, as in ";;", is
                    // still processed and has no '=' in it.
                    int lastCharIndex = 0;
                    if (string.Equals(cSharpTokens[cSharpTokens.Length - 1], string.Empty))
                        lastCharIndex = 1;

                    for (int i = 0; i < cSharpTokens.Length - lastCharIndex; i++)
                    {
                        // Splitting on every '=' means a statement needs exactly one meaningful
                        // '='. With none, reading options[1] throws IndexOutOfRangeException; with
                        // more, the text after the second '=' is ignored.
                        string[] options = cSharpTokens[i].Split(new char[] { '=' });

                        //Left side of "=" sign
                        options[0] = options[0].Trim();
                        // Everything up to and including the first dot is removed from the left
                        // side. For example, "format.GeneralSpaceCountInTab" becomes
                        // "GeneralSpaceCountInTab".
                        // A list or parenthesis entry such as "ListOptions[ListType.Columns].FormatList"
                        // is set on the entry named inside the brackets.
                        object target = format;
                        // Worked example: for "ListOptions[ListType.Columns].FormatList",
                        // openIndex is 11 and the bracket text is "ListType.Columns". The key
                        // below becomes "Columns", and the property name becomes "FormatList".
                        if (options[0].Contains("["))
                        {
                            int openIndex = options[0].IndexOf('[');
                            // Takes the text between the first '[' and the first ']', then drops
                            // everything up to its first dot, which removes the enum type name.
                            string keyName = options[0].Substring(openIndex + 1, options[0].IndexOf(']') - openIndex - 1);
                            keyName = keyName.Substring(keyName.IndexOf('.') + 1);
                            // Any bracketed name without "ListOptions[" is treated as a
                            // parenthesis entry. An enum member name that does not exist makes
                            // Enum.Parse throw ArgumentException.
                            if (options[0].Contains("ListOptions["))
                                target = format.ListOptions.Get((ListType)Enum.Parse(typeof(ListType), keyName));
                            else
                                target = format.ParenthesisOptions.Get((ParenthesisTypes)Enum.Parse(typeof(ParenthesisTypes), keyName));
                            // Keeps only the segment after the last dot, which is the property of
                            // the entry, for example FormatList.
                            options[0] = options[0].Remove(0, options[0].LastIndexOf('.') + 1);
                        }
                        else if (options[0].Contains("."))
                            options[0] = options[0].Remove(0, options[0].IndexOf('.') + 1);

                        //Right side of "=" sign
                        options[1] = options[1].Trim();
                        // Everything up to and including the last dot is removed from the right
                        // side, which turns "CaseType.Upper" into "Upper" for the enum converter.
                        // Any unquoted value that contains a dot keeps only its last segment; for
                        // example, a.b becomes "b". A value in double quotes keeps its text as is.
                        if (options[1].Length > 1 && options[1].StartsWith("\"") && options[1].EndsWith("\""))
                            options[1] = options[1].Substring(1, options[1].Length - 2);
                        else
                        {
                            if (options[1].Contains("."))
                                options[1] = options[1].Remove(0, options[1].LastIndexOf('.') + 1);

                            // Both kinds of quote are stripped from unquoted values, so a char
                            // written as '*' reaches the converter as * and an enum member stays
                            // bare.
                            options[1] = options[1].Replace("'", "");
                            options[1] = options[1].Replace("\"", "");
                        }

                        //Create options from the existing values
                        PropertyInfo property = target.GetType().GetProperty(options[0], BindingFlags.Instance | BindingFlags.Public);
                        // Looks for a public instance property of that exact, case-sensitive name
                        // on the target. Names that do not match a writable property, for example
                        // a misspelt or renamed setting, are skipped silently, so that setting
                        // keeps its baseline value.
                        if (property != null && property.CanWrite)
                        {
                            // The converter for the property's type turns the text into a value:
                            // "true" becomes a bool, "12" an int and "Upper" a CaseType member.
                            // Text it cannot convert throws. A setter's own exception, such as a
                            // negative ProperOffset, comes back wrapped in
                            // TargetInvocationException.
                            object value = TypeDescriptor.GetConverter(property.PropertyType).ConvertFrom(options[1]);
                            property.SetValue(target, value, null);
                        }
                    }
                }
            }

            // The result is a new, independent profile; lines that were skipped or absent leave
            // the Clear values in it.
            return format;
        }

        /// <summary>
        /// Gets this FormattingOptions in value of CSharp format
        /// </summary>
        /// <returns></returns>
        public string GetCSharpCode()
        {
            //Create FormattingOptions with default values to all properties
            var defFormattingOptions = new FormattingOptions();
            // The comparison partner is built the same way FromCSharpCode builds its starting
            // point, by construction followed by Clear. The two methods therefore agree on which
            // values need no line.
            defFormattingOptions.Clear();

            // Only differences are written, one line each ending in a newline. An instance that
            // matches the baseline yields an empty string.
            string equals = ReflectiveEquals(this, defFormattingOptions); 

            return equals;
        }

        /// <summary>
        /// Loads default settings for the refactoring
        /// </summary>
        public void LoadDefaultSettings()
        {
            //Cleally list options
            m_listsOptions.Clear();
            // Empties the list collection and adds one newly constructed entry per ListType value.
            // The groups set below then adjust the entries they look up by type.
            foreach (ListType item in Enum.GetValues(typeof(ListType)))
            {
                m_listsOptions.Add(item, new ListFormattingOptions(item));
            }

            //Clearing parenthesis options
            m_parenthesisOptions.ClearOptions();
            // Same rebuild for parenthesis entries, one per allowed type, before the per-type
            // blocks below fill them in.
            foreach (ParenthesisTypes type in ParenthesisTypeOptionsList.AllowedParenthesisTypes)
            {
                m_parenthesisOptions.Add(type, new ParenthesisTypeOptions(type));
            }

            // Fixed profile texts. Clear leaves them in place, so the baseline used for text
            // conversion carries them too.
            Name = "SelsaRen";
            Description = "Default SelsaRen Refactor profile made for easier code reading";
            Author = "SelsaRen";

            //General settings
            GeneralIndentType = IndentType.Spaces;
            GeneralReplaceTabsWithSpaces = false;
            // The literal 5 matches DEFAULT_SPACES_IN_TAB_COUNT, which Clear uses.
            GeneralSpaceCountInTab = 5;

            GeneralWrapText = false;
            GeneralCharactersToWrap = DefaultGeneralCharactersToWrap;

            //SQL Expressions
            ExpressionsAddSpacesAroundArithmeticOperators = true;
            GeneralAddSpacesAroundAssignmentOperators = true;
            ExpressionsAddSpacesAroundComparisonOperators = true;
            GeneralAddSpacesAfterCommas = true;
            GeneralAddSpacesBeforeCommas = false;

            //Whitespaces
            GeneralManageWhiteSpace = true;
            // With management on and this type, GeneralRemoveEmptyLinesEx is true and the
            // several-lines-into-one variant is false.
            GeneralManageWhiteSpaceType = ManageWhiteSpaceType.RemoveEmptyLines;
            GeneralKeepEmptyLineAroundComments = true;
            GeneralKeepEmptyLineBeforeStatement = false;
            GeneralInsertEmptyLineBeforeEachStatement = false;
            m_generalKeepEmtyLinesBeforeAfterScript = false;
            
            //SQL Objects
            GeneralRemoveUnnecessaryBrackets = false;
            GeneralRemoveBracketsSystemName = false;
            GeneralAddStatementTerminator = true;
            GeneralEncloseIdentifiersInBrackets = false;
            GeneralEncloseColumnsInBrackets = false;
            GeneralQualifyObjectNames = false;
            
            //Columns list
            ListFormattingOptions columnsListOptions = ListOptions.Get(ListType.Columns);
            // Each group is adjusted only if Get yields an entry for its type; otherwise that
            // group is left as the collection holds it.
            if(columnsListOptions != null)
            {
                columnsListOptions.FormatList = true;
                columnsListOptions.PlaceListOnNewLine = false;
                // The Columns, Tables, Assignments and MultiRowValues lists get indent size 3,
                // while Values, Parameters and Variables below get 5.
                columnsListOptions.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                columnsListOptions.FirstItemIndentSize = 3;
                columnsListOptions.PlaceEachItemOnSeparateLine = true;
                columnsListOptions.CommaPosition = CommaPosition.AfterItem;
                columnsListOptions.DoNotIndentComma = false;
            }

            //Assignments List
            ListFormattingOptions updateValuesListOptions = ListOptions.Get(ListType.Assignments);
            if (updateValuesListOptions != null)
            {
                updateValuesListOptions.FormatList = true;
                // Assignments is the only list here set to start on a new line.
                updateValuesListOptions.PlaceListOnNewLine = true;
                updateValuesListOptions.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                updateValuesListOptions.FirstItemIndentSize = 3;
                updateValuesListOptions.PlaceEachItemOnSeparateLine = true;
                updateValuesListOptions.CommaPosition = CommaPosition.AfterItem;
                updateValuesListOptions.DoNotIndentComma = false;
            }

            //Tables list
            ListFormattingOptions tablesListOptions = ListOptions.Get(ListType.Tables);
            if (tablesListOptions != null)
            {
                tablesListOptions.FormatList = true;
                tablesListOptions.PlaceListOnNewLine = false;
                tablesListOptions.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                tablesListOptions.FirstItemIndentSize = 3;
                tablesListOptions.PlaceEachItemOnSeparateLine = true;
                tablesListOptions.CommaPosition = CommaPosition.AfterItem;
                tablesListOptions.DoNotIndentComma = false;
            }

            //Value list
            ListFormattingOptions valuesListOptions = ListOptions.Get(ListType.Values);
            if (valuesListOptions != null)
            {
                valuesListOptions.FormatList = true;
                valuesListOptions.PlaceListOnNewLine = false;
                valuesListOptions.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                valuesListOptions.FirstItemIndentSize = 5;
                valuesListOptions.PlaceEachItemOnSeparateLine = true;
                valuesListOptions.CommaPosition = CommaPosition.AfterItem;
                valuesListOptions.DoNotIndentComma = false;
            }

            //Parameters list
            ListFormattingOptions executeProcedureParameterListOptions = ListOptions.Get(ListType.Parameters);
            if (executeProcedureParameterListOptions != null)
            {
                executeProcedureParameterListOptions.FormatList = true;
                executeProcedureParameterListOptions.PlaceListOnNewLine = false;
                executeProcedureParameterListOptions.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                executeProcedureParameterListOptions.FirstItemIndentSize = 5;
                executeProcedureParameterListOptions.PlaceEachItemOnSeparateLine = true;
                executeProcedureParameterListOptions.CommaPosition = CommaPosition.AfterItem;
                executeProcedureParameterListOptions.DoNotIndentComma = false;
            }

            //Multi row insert list
            ListFormattingOptions multiRowInsertListOptions = ListOptions.Get(ListType.MultiRowValues);
            if (multiRowInsertListOptions != null)
            {
                multiRowInsertListOptions.FormatList = true;
                multiRowInsertListOptions.PlaceListOnNewLine = false;
                multiRowInsertListOptions.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                multiRowInsertListOptions.FirstItemIndentSize = 3;
                multiRowInsertListOptions.PlaceEachItemOnSeparateLine = true;
                multiRowInsertListOptions.CommaPosition = CommaPosition.AfterItem;
                multiRowInsertListOptions.DoNotIndentComma = false;
            }

            //Variables list
            ListFormattingOptions variablesListOptions = ListOptions.Get(ListType.Variables);
            if (variablesListOptions != null)
            {
                variablesListOptions.FormatList = true;
                variablesListOptions.PlaceListOnNewLine = false;
                variablesListOptions.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                variablesListOptions.FirstItemIndentSize = 5;
                // Variables and the WHERE IN values list keep their items on one line, unlike the
                // other lists.
                variablesListOptions.PlaceEachItemOnSeparateLine = false;
                variablesListOptions.CommaPosition = CommaPosition.AfterItem;
                variablesListOptions.DoNotIndentComma = false;
            }

            //In clause list
            ListFormattingOptions inListOptions = ListOptions.Get(ListType.WhereInValues);
            if (inListOptions != null)
            {
                inListOptions.FormatList = true;
                inListOptions.PlaceListOnNewLine = false;
                inListOptions.FirstItemIndentType = ItemListIndentType.AlignWithKeyword;
                inListOptions.FirstItemIndentSize = 3;
                inListOptions.PlaceEachItemOnSeparateLine = false;
                inListOptions.CommaPosition = CommaPosition.AfterItem;
                inListOptions.DoNotIndentComma = false;
            }

            //Default parenthesis format
            ParenthesisTypeOptions formatParenthesisAll = ParenthesisOptions.Get(ParenthesisTypes.Nothing);
            // The entry for ParenthesisTypes.Nothing is set up like the others, with every
            // move-to-new-line switch off.
            if (formatParenthesisAll != null)
            {
                formatParenthesisAll.FormatParenthesisOnOff = true;
                formatParenthesisAll.AddSpaceInsideParenthesis = false;
                formatParenthesisAll.AddSpaceOutsideParenthesis = false;
                formatParenthesisAll.DontMoveToNewLineIfNoNewLinesInBetween = false;
                formatParenthesisAll.DontFormatIfNested = false;
                formatParenthesisAll.OpeningParenthesisMoveToNewLineOnOff = false;
                // Opening parentheses align with the keyword for this type, while the arithmetic
                // and comparison types below use PlaceAtSamePosition.
                formatParenthesisAll.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.AlignWithKeyword;
                formatParenthesisAll.OpeningParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
                formatParenthesisAll.ClosingParenthesisMoveToNewLineOnOff = false;
                formatParenthesisAll.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignWithOpeningParenthesis;
                formatParenthesisAll.ClosingParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
                formatParenthesisAll.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                formatParenthesisAll.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                formatParenthesisAll.CodeBetweenParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
            }

            ParenthesisTypeOptions formatParenthesisArithmetic = ParenthesisOptions.Get(ParenthesisTypes.Arithmetic);
            if (formatParenthesisArithmetic != null)
            {
                formatParenthesisArithmetic.FormatParenthesisOnOff = true;
                formatParenthesisArithmetic.AddSpaceInsideParenthesis = false;
                formatParenthesisArithmetic.AddSpaceOutsideParenthesis = false;
                formatParenthesisArithmetic.DontMoveToNewLineIfNoNewLinesInBetween = false;
                formatParenthesisArithmetic.DontFormatIfNested = false;
                formatParenthesisArithmetic.OpeningParenthesisMoveToNewLineOnOff = false;
                formatParenthesisArithmetic.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.PlaceAtSamePosition;
                formatParenthesisArithmetic.OpeningParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
                formatParenthesisArithmetic.ClosingParenthesisMoveToNewLineOnOff = false;
                // Closing parentheses for arithmetic and comparison align to the end of the
                // previous line; most other types align with the opening parenthesis or use a
                // fixed indent.
                formatParenthesisArithmetic.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignToEndOfPreviousLine;
                formatParenthesisArithmetic.ClosingParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
                formatParenthesisArithmetic.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                formatParenthesisArithmetic.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                formatParenthesisArithmetic.CodeBetweenParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
            }

            ParenthesisTypeOptions formatParenthesisComparison = ParenthesisOptions.Get(ParenthesisTypes.Comparison);
            if (formatParenthesisComparison != null)
            {
                formatParenthesisComparison.FormatParenthesisOnOff = true;
                formatParenthesisComparison.AddSpaceInsideParenthesis = false;
                formatParenthesisComparison.AddSpaceOutsideParenthesis = false;
                formatParenthesisComparison.DontMoveToNewLineIfNoNewLinesInBetween = false;
                formatParenthesisComparison.DontFormatIfNested = false;
                formatParenthesisComparison.OpeningParenthesisMoveToNewLineOnOff = false;
                formatParenthesisComparison.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.PlaceAtSamePosition;
                formatParenthesisComparison.OpeningParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
                formatParenthesisComparison.ClosingParenthesisMoveToNewLineOnOff = false;
                formatParenthesisComparison.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignToEndOfPreviousLine;
                formatParenthesisComparison.ClosingParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
                formatParenthesisComparison.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                formatParenthesisComparison.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                formatParenthesisComparison.CodeBetweenParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
            }

            ParenthesisTypeOptions formatParenthesisLogical = ParenthesisOptions.Get(ParenthesisTypes.Logical);
            if (formatParenthesisLogical != null)
            {
                formatParenthesisLogical.FormatParenthesisOnOff = true;
                formatParenthesisLogical.AddSpaceInsideParenthesis = false;
                formatParenthesisLogical.AddSpaceOutsideParenthesis = false;
                formatParenthesisLogical.DontMoveToNewLineIfNoNewLinesInBetween = false;
                formatParenthesisLogical.DontFormatIfNested = false;
                formatParenthesisLogical.OpeningParenthesisMoveToNewLineOnOff = false;
                // Logical parentheses use Fixed indents of DEFAULT_INDENT_SIZE for the opening
                // parenthesis and the enclosed code.
                formatParenthesisLogical.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.Fixed;
                formatParenthesisLogical.OpeningParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
                formatParenthesisLogical.ClosingParenthesisMoveToNewLineOnOff = false;
                formatParenthesisLogical.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignWithOpeningParenthesis;
                formatParenthesisLogical.ClosingParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
                formatParenthesisLogical.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                formatParenthesisLogical.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.Fixed;
                formatParenthesisLogical.CodeBetweenParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
            }

            ParenthesisTypeOptions formatParenthesisColumns = ParenthesisOptions.Get(ParenthesisTypes.Columns);
            if (formatParenthesisColumns != null)
            {
                formatParenthesisColumns.FormatParenthesisOnOff = true;
                formatParenthesisColumns.AddSpaceInsideParenthesis = false;
                formatParenthesisColumns.AddSpaceOutsideParenthesis = false;
                // For the columns, values, WHERE IN values, parameters and assignments types, this
                // switch is on and both parentheses move to new lines, with enclosed code at a
                // fixed indent of 4.
                formatParenthesisColumns.DontMoveToNewLineIfNoNewLinesInBetween = true;
                formatParenthesisColumns.DontFormatIfNested = false;
                formatParenthesisColumns.OpeningParenthesisMoveToNewLineOnOff = true;
                formatParenthesisColumns.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.Fixed;
                // An opening indent of 0 with the Fixed type puts the parenthesis at the start of
                // its new line.
                formatParenthesisColumns.OpeningParenthesisMoveToNewLineIndentSize = 0;
                formatParenthesisColumns.ClosingParenthesisMoveToNewLineOnOff = true;
                formatParenthesisColumns.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignWithOpeningParenthesis;
                formatParenthesisColumns.ClosingParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
                formatParenthesisColumns.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                formatParenthesisColumns.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.Fixed;
                formatParenthesisColumns.CodeBetweenParenthesisMoveToNewLineIndentSize = 4;
            }

            ParenthesisTypeOptions formatParenthesisValueList = ParenthesisOptions.Get(ParenthesisTypes.Values);
            if (formatParenthesisValueList != null)
            {
                formatParenthesisValueList.FormatParenthesisOnOff = true;
                formatParenthesisValueList.AddSpaceInsideParenthesis = false;
                formatParenthesisValueList.AddSpaceOutsideParenthesis = false;
                formatParenthesisValueList.DontMoveToNewLineIfNoNewLinesInBetween = true;
                formatParenthesisValueList.DontFormatIfNested = false;
                formatParenthesisValueList.OpeningParenthesisMoveToNewLineOnOff = true;
                formatParenthesisValueList.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.Fixed;
                formatParenthesisValueList.OpeningParenthesisMoveToNewLineIndentSize = 0;
                formatParenthesisValueList.ClosingParenthesisMoveToNewLineOnOff = true;
                formatParenthesisValueList.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignWithOpeningParenthesis;
                formatParenthesisValueList.ClosingParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
                formatParenthesisValueList.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                formatParenthesisValueList.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.Fixed;
                formatParenthesisValueList.CodeBetweenParenthesisMoveToNewLineIndentSize = 4;
            }

            ParenthesisTypeOptions formatParenthesisWhereInValues = ParenthesisOptions.Get(ParenthesisTypes.WhereInValues);
            if (formatParenthesisWhereInValues != null)
            {
                formatParenthesisWhereInValues.FormatParenthesisOnOff = true;
                formatParenthesisWhereInValues.AddSpaceInsideParenthesis = false;
                formatParenthesisWhereInValues.AddSpaceOutsideParenthesis = false;
                formatParenthesisWhereInValues.DontMoveToNewLineIfNoNewLinesInBetween = true;
                formatParenthesisWhereInValues.DontFormatIfNested = false;
                formatParenthesisWhereInValues.OpeningParenthesisMoveToNewLineOnOff = true;
                formatParenthesisWhereInValues.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.Fixed;
                formatParenthesisWhereInValues.OpeningParenthesisMoveToNewLineIndentSize = 0;
                formatParenthesisWhereInValues.ClosingParenthesisMoveToNewLineOnOff = true;
                formatParenthesisWhereInValues.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.AlignWithOpeningParenthesis;
                formatParenthesisWhereInValues.ClosingParenthesisMoveToNewLineIndentSize = DEFAULT_INDENT_SIZE;
                formatParenthesisWhereInValues.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                formatParenthesisWhereInValues.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.Fixed;
                formatParenthesisWhereInValues.CodeBetweenParenthesisMoveToNewLineIndentSize = 4;
            }

            ParenthesisTypeOptions formatParenthesisNestedSelect = ParenthesisOptions.Get(ParenthesisTypes.NestedSelect);
            if (formatParenthesisNestedSelect != null)
            {
                // Nested SELECT is the only type here that also moves the enclosed code to a new
                // line, with closing indent 0 and code indent 4.
                formatParenthesisNestedSelect.FormatParenthesisOnOff = true;
                formatParenthesisNestedSelect.AddSpaceInsideParenthesis = false;
                formatParenthesisNestedSelect.AddSpaceOutsideParenthesis = false;
                formatParenthesisNestedSelect.DontMoveToNewLineIfNoNewLinesInBetween = false;
                formatParenthesisNestedSelect.DontFormatIfNested = false;
                formatParenthesisNestedSelect.OpeningParenthesisMoveToNewLineOnOff = true;
                formatParenthesisNestedSelect.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.Fixed;
                formatParenthesisNestedSelect.OpeningParenthesisMoveToNewLineIndentSize = 0;
                formatParenthesisNestedSelect.ClosingParenthesisMoveToNewLineOnOff = true;
                formatParenthesisNestedSelect.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.Fixed;
                formatParenthesisNestedSelect.ClosingParenthesisMoveToNewLineIndentSize = 0;
                formatParenthesisNestedSelect.CodeBetweenParenthesisMoveToNewLineOnOff = true;
                formatParenthesisNestedSelect.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.Fixed;
                formatParenthesisNestedSelect.CodeBetweenParenthesisMoveToNewLineIndentSize = 4;
            }

            ParenthesisTypeOptions formatParenthesisParameters = ParenthesisOptions.Get(ParenthesisTypes.Parameters);
            if (formatParenthesisParameters != null)
            {
                formatParenthesisParameters.FormatParenthesisOnOff = true;
                formatParenthesisParameters.AddSpaceInsideParenthesis = false;
                formatParenthesisParameters.AddSpaceOutsideParenthesis = false;
                formatParenthesisParameters.DontMoveToNewLineIfNoNewLinesInBetween = true;
                formatParenthesisParameters.DontFormatIfNested = false;
                formatParenthesisParameters.OpeningParenthesisMoveToNewLineOnOff = true;
                formatParenthesisParameters.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.Fixed;
                formatParenthesisParameters.OpeningParenthesisMoveToNewLineIndentSize = 0;
                formatParenthesisParameters.ClosingParenthesisMoveToNewLineOnOff = true;
                // Parameters and assignments close with a Fixed indent of 0, while columns, values
                // and WHERE IN values align the closing parenthesis with the opening one.
                formatParenthesisParameters.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.Fixed;
                formatParenthesisParameters.ClosingParenthesisMoveToNewLineIndentSize = 0;
                formatParenthesisParameters.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                formatParenthesisParameters.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.Fixed;
                formatParenthesisParameters.CodeBetweenParenthesisMoveToNewLineIndentSize = 4;
            }

            ParenthesisTypeOptions formatParenthesisAssignments = ParenthesisOptions.Get(ParenthesisTypes.Assignments);
            if (formatParenthesisAssignments != null)
            {
                formatParenthesisAssignments.FormatParenthesisOnOff = true;
                formatParenthesisAssignments.AddSpaceInsideParenthesis = false;
                formatParenthesisAssignments.AddSpaceOutsideParenthesis = false;
                formatParenthesisAssignments.DontMoveToNewLineIfNoNewLinesInBetween = true;
                formatParenthesisAssignments.DontFormatIfNested = false;
                formatParenthesisAssignments.OpeningParenthesisMoveToNewLineOnOff = true;
                formatParenthesisAssignments.OpeningParenthesisNewLineIndentType = OpeningParenthesisIndentType.Fixed;
                formatParenthesisAssignments.OpeningParenthesisMoveToNewLineIndentSize = 0;
                formatParenthesisAssignments.ClosingParenthesisMoveToNewLineOnOff = true;
                formatParenthesisAssignments.ClosingParenthesisNewLineIndentType = ClosingParenthesisIndentType.Fixed;
                formatParenthesisAssignments.ClosingParenthesisMoveToNewLineIndentSize = 0;
                formatParenthesisAssignments.CodeBetweenParenthesisMoveToNewLineOnOff = false;
                formatParenthesisAssignments.CodeBetweenParenthesisNewLineIndentType = CodeWithinParenthesisIndentType.Fixed;
                formatParenthesisAssignments.CodeBetweenParenthesisMoveToNewLineIndentSize = 4;
            }

            //Data types
            SqlTypesFormatting = true;
            // Data type formatting is on with left alignment and DefaultSQLTypesIndentSize (1).
            SqlTypeAlign = SqlTypesAlign.Left;
            SqlTypesIndenSize = DefaultSQLTypesIndentSize;

            //Case capitalization
            CaseEnforceCapitalization = true;

            // Keywords, types and system functions are uppercased; identifiers and variables keep
            // Lower with their switches off. ProperOffsets are not touched and stay as they were.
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

            //Comments
            IsUseCommentsOptions = true;
            // With the master switch on, the insert-line options set true here make both
            // insert-line Ex properties true.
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

            //Expressions
            OperationsArithmeticFormat = true;
            // Arithmetic and comparison are excepted below 15 characters; logical formatting has
            // its exception switched off with a stored count of 20.
            OperationsArithmeticExceptIfOperationLengthIsLess = true;
            OperationsArithmeticExceptCharactersCount = DefaultOperationsArithmeticExceptCharactersCount;
            OperationsArithmeticMoveOperationOnNewLine = false;
            OperationsArithmeticOperationIndentType = ExpressionFirstOperandIndentType.Fixed;
            OperationsArithmeticOperationIndent = DefaultOperationsArithmeticOperationIndent;
            OperationsArithmeticShowOnMultipleLines = false;
            OperationsArithmeticShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand;

            OperationsComparisonFormat = true;
            OperationsComparisonExceptIfOperationLengthIsLess = true;
            OperationsComparisonExceptCharactersCount = DefaultOperationsComparisonExceptCharactersCount;
            OperationsComparisonMoveOperationOnNewLine = false;
            OperationsComparisonMoveOperationOnNewLineType = ExpressionFirstOperandIndentType.Fixed;
            OperationsComparisonOperationIndent = DefaultOperationsComparisonOperationIndent;
            OperationsComparisonShowOnMultipleLines = false;
            // Comparison uses PlaceOperatorOnSeparateLine, while arithmetic and logical place the
            // operator before the operand.
            OperationsComparisonShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorOnSeparateLine;

            OperationsLogicalFormat = true;
            OperationsLogicalExceptIfOperationLengthIsLess = false;
            OperationsLogicalExceptCharactersCount = 20;
            OperationsLogicalMoveOperationOnNewLine = false;
            OperationsLogicalOperationIndentType = ExpressionFirstOperandIndentType.Fixed;
            OperationsLogicalOperationIndent = DefaultOperationsLogicalOperationIndent;
            // Of the three operation groups, only logical operations are shown on multiple lines
            // here.
            OperationsLogicalShowOnMultipleLines = true;
            OperationsLogicalShowOnMultipleLinesPositionType = ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand;

            //Definitions
            DefinitionsPlaceBodyOnNewLine = true;
            // Procedure bodies go on a new line indented by
            // DefaultDefinitionsPlaceBodyOnNewLineIndentSize (5).
            DefinitionsPlaceBodyOnNewLineIndent = true;
            DefinitionsPlaceBodyOnNewLineIndentSize = DefaultDefinitionsPlaceBodyOnNewLineIndentSize;

            // Turning this on lets the FROM, WHERE, ORDER BY and SET new-line flags set below take
            // effect through their Ex properties.
            QueriesFormatDataStatements = true;
            QueriesFormatDataStatementsExceptWithLength = false;
            QueriesFormatDataStatementsMinLength = DefaultQueriesFormatDataStatementsMinLength;

            // Data statements
            //FROM
            QueriesPlaceFromOnNewLine = true;
            // FROM and WHERE go on new lines with Fixed indent 0, ORDER BY with the literal 0, and
            // SET with 2.
            QueriesPlaceFromIndentType = FromIndentType.Fixed;
            QueriesPlaceFromFixedIndentSize = DefaultQueriesPlaceFromFixedIndentSize;

            //WHERE clause
            QueriesPlaceWhereOnNewLine = true;
            QueriesPlaceWhereIndentType = WhereIndentType.Fixed;
            QueriesPlaceWhereFixedIndentSize = DefaultQueriesPlaceWhereFixedIndentSize;

            //ORDER BY clause
            QueriesPlaceOrderByOnNewLine = true;
            QueriesPlaceOrderByIndentType = OrderByIndentType.Fixed;
            QueriesPlaceOrderByFixedIndentSize = 0;

            //SET clause
            QueriesPlaceSetOnNewLine = true;
            QueriesPlaceSetIndentType = SetIndentType.Fixed;
            QueriesPlaceSetFixedIndentSize = DefaultQueriesPlaceSetFixedIndentSize;

            //Aliases
            QueriesAliasesAlignAllAliasNames = false;
            QueriesAliasesAlwaysUseAsForAliases = false;
            QueriesAliasesPlaceAsOnNewLine = false;
            // AS is aligned with the keyword, and its fixed size of 3 is stored for use when the
            // type is switched to Fixed.
            QueriesAliasesPlaceAsIndentType = AsIndentType.AlignWithKeyword;
            QueriesAliasesPlaceAsFixedIndentSize = DefaultQueriesAliasesPlaceAsFixedIndentSize;
            //Other
            QueriesOtherAlwaysUseIntoInInsertStatements = true;
            // INTO is forced in INSERT statements, while SELECT alignment with INSERT stays off.
            AlignSelectWithInsert = false;


            //Joins
            JoinsFormatJoinStatements = true;
            // Join formatting is on with no length exception; the stored minimum is 20.
            JoinsExceptFormatJoinsStatementWithLength = false;
            JoinsExceptFormatJoinsStatementMinLength = DefaultJoinsExceptFormatJoinsStatementMinLength;

            JoinsMoveJoinOperationToNewLine = false;
            // JOIN statements align with the previous keyword; the fixed size of 5 is stored for
            // when the type is switched to Fixed.
            JoinsJoinStatementsIndentType = JoinStatementsIndentType.AlignWithPreviousKeyword;
            JoinsJoinStatementsFixedIndentSize = DefaultJoinsJoinStatementsFixedIndentSize;

            JoinsPlaceJoinObjectOnNewLine2 = false;
            JoinsPlaceJoinObjectIndent2 = false;
            JoinsPlaceJoinObjectFixedIndentSize2 = DefaultJoinsPlaceJoinObjectFixedIndentSize;

            // The JOIN keyword goes on a new line aligned with the table, while the ON keyword
            // below stays on the same line.
            JoinsPlaceJoinKeywordOnNewLine = true;
            JoinsJoinKeywordAlignment = JoinKeywordAlignment.AlignWithTable;
            JoinsPlaceJoinKeywordIndent = false;
            JoinsPlaceJoinKeywordFixedIndentSize = DefaultJoinsPlaceJoinKeywordFixedIndentSize;

            JoinsPlaceOnKeywordOnNewLine = false;
            // The ON keyword aligns with the first table, with fixed indent off and size 0.
            JoinsPlaceOnKeywordIndentType = OnKeywordIndentType.AlignWithFirstTable;
            JoinsPlaceOnKeywordFixedIndent = false;
            JoinsPlaceOnKeywordFixedIndentSize = DefaultJoinsPlaceOnKeywordFixedIndentSize;

            // Nested JOIN statements go on separate lines aligned with the previous JOIN keyword.
            JoinsPlaceNestedJoinStatementsOnSeparateLines = true;
            JoinsPlaceNestedJoinStatementsIndentType = NestedJoinStatementsIndentType.AlignWithPreviousJoinKeyword;
            JoinsPlaceNestedJoinStatementsFixedIndent = false;
            JoinsPlaceNestedJoinStatementsFixedIndentSize = DefaultJoinsPlaceNestedJoinStatementsFixedIndentSize;
            
            //Keywords
            KeywordsPlaceWhenOnNewLine = true;
            // WHEN, THEN and ELSE are all placed on new lines and indented by 4, so all three
            // keyword Ex properties are true in this profile.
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

            // BEGIN/END and the statements inside it are indented by DEFAULT_KEYWORD_INDENT_SIZE
            // (4).
            KeywordsIndentBeginEnd = true;
            KeywordsIndentBeginEndSpaceCount = DEFAULT_KEYWORD_INDENT_SIZE;

            KeywordsIndentWithinBeginEnd = true;
            KeywordsIndentWithinBeginEndSpaceCount = DEFAULT_KEYWORD_INDENT_SIZE;

            //Condition body
            ConditionBodyStatementIndent = true;
            // Condition bodies are indented by DefaultConditionBodyStatementIndentSize (4). Clear
            // leaves this size in place when it switches the indent off.
            ConditionBodyStatementIndentSize = DefaultConditionBodyStatementIndentSize;
        }

        /// <summary>
        /// Overridden ToString method
        /// </summary>
        public override string ToString()
        {
            // The profile name stands for the whole object whenever it is turned into text; a null
            // Name gives null here.
            return Name;
        }

        #endregion

        #region .: Private methods :.
        /// <summary>
        /// Builds the left-hand prefix that FromCSharpCode's bracket branch parses back, for
        /// example "ListOptions[ListType.Columns].". The list type is read by reflection through a
        /// public property named ListType, so if that property is renamed or hidden, GetProperty
        /// yields null and this call throws NullReferenceException.
        /// </summary>
        private string GetListsPrefix(ListFormattingOptions listOptions)
        {
            ListType listType = (ListType)listOptions.GetType().GetProperty("ListType").GetValue(listOptions, null);

            // The enum value is appended by name, which is the text Enum.Parse in FromCSharpCode
            // turns back into the key.
            return "ListOptions[ListType." + listType + "].";
        }

        /// <summary>
        /// Same prefix shape for parenthesis entries, for example
        /// "ParenthesisOptions[ParenthesisTypes.Values].", read through a public property named
        /// ParenthesisType.
        /// </summary>
        private string GetParenthesisPrefix(ParenthesisTypeOptions parenthesisOptions)
        {
            ParenthesisTypes parenthesisType = (ParenthesisTypes)parenthesisOptions.GetType().GetProperty("ParenthesisType").GetValue(parenthesisOptions, null);

            // Because this prefix does not contain "ListOptions[", FromCSharpCode routes it to the
            // parenthesis collection.
            return "ParenthesisOptions[ParenthesisTypes." + parenthesisType + "].";
        }
        #endregion

        #region .: Static methods :.

        /// <summary>
        /// Check reflective equals of first and second object
        /// </summary>
        /// <param name="first">First object</param>
        /// <param name="second">Second object</param>
        /// <returns></returns>
        private string ReflectiveEquals(object first, object second)
        {
            //Base set
            string equals = "";

            // Null on either side, or objects of different runtime types, contribute no text. So
            // when a nested entry comes back null on either side during the recursion, it simply
            // adds nothing.
            if (first == null || second == null)
            {
                return string.Empty;
            }

            Type firstType = first.GetType();
            if (second.GetType() != firstType)
            {
                return string.Empty;
            }

            // get list of public properties and check their values
            foreach (PropertyInfo propertyInfo in (firstType).GetProperties())
            {
                // Reflection here returns public properties only, so the internal Ex members and
                // GeneralIndentSpacesCount never appear. Write-only properties are skipped by this
                // check. Lines come out in the order reflection lists the properties, which the
                // runtime does not promise to keep.
                if (propertyInfo.CanRead)
                {
                    object firstValue = propertyInfo.GetValue(first, null);
                    object secondValue = propertyInfo.GetValue(second, null);

                    //First if we have complex type, then we need to go some level deep into reflective properties
                    ListFormattingOptionsList firstAsListOptionsList = firstValue as ListFormattingOptionsList;
                    // Each value is tested against the two collection types and the two entry
                    // types. The first match decides how it is compared, and anything else is
                    // compared as a plain value.
                    ParenthesisTypeOptionsList firstAsParenthesesOptionsList = firstValue as ParenthesisTypeOptionsList;
                    ListFormattingOptions firstAsListOptions = firstValue as ListFormattingOptions;
                    ParenthesisTypeOptions firstAsParenthesesOptions = firstValue as ParenthesisTypeOptions;
                    // Collections are walked key by key rather than compared as objects. Every
                    // ListType value is visited, so each list entry's differing properties get
                    // their own prefixed lines.
                    if (firstAsListOptionsList != null)
                    {
                        ListFormattingOptionsList secondAsListOptionsList = secondValue as ListFormattingOptionsList;
                        foreach (ListType listType in Enum.GetValues(typeof(ListType)))
                        {
                            // Recursing with the entries themselves makes the nested call see
                            // ListFormattingOptions as firstType, which is what selects the list
                            // prefix further down.
                            equals += ReflectiveEquals(firstAsListOptionsList[listType], secondAsListOptionsList[listType]);
                        }
                    }
                    else if (firstAsParenthesesOptionsList != null)
                    {
                        ParenthesisTypeOptionsList secondAsParenthesesOptionsList = secondValue as ParenthesisTypeOptionsList;
                        foreach (ParenthesisTypes parenthesisType in ParenthesisTypeOptionsList.AllowedParenthesisTypes)
                        {
                            // Parenthesis entries are visited only for the allowed types, the same
                            // set Clear and LoadDefaultSettings build.
                            equals += ReflectiveEquals(firstAsParenthesesOptionsList[parenthesisType], secondAsParenthesesOptionsList[parenthesisType]);
                        }
                    }
                    else if(firstAsListOptions != null)
                    {
                        // A property that holds a single list entry, rather than the collection,
                        // is compared the same way as one collection entry.
                        ListFormattingOptions secondAsListOptions = secondValue as ListFormattingOptions;
                        equals += ReflectiveEquals(firstAsListOptions, secondAsListOptions);
                    }
                    else if(firstAsParenthesesOptions != null)
                    {
                        ParenthesisTypeOptions secondAsParenthesesOptions = secondValue as ParenthesisTypeOptions;
                        equals += ReflectiveEquals(firstAsParenthesesOptions, secondAsParenthesesOptions);
                    }
                    else
                    {
                        // object.Equals compares boxed bools, ints, chars and enums by value and
                        // strings by text, so only a real change in value produces a line.
                        if (!object.Equals(firstValue, secondValue))
                        {
                            //If we have different values, then we are able to create CS code
                            if (string.Equals(firstType.Name, "ListFormattingOptions"))
                            {
                                // The prefix is chosen by the type's simple name. At the top level
                                // no prefix is added and a line reads like Name = "X";, while
                                // inside a list entry it reads like
                                // "ListOptions[ListType.Columns].FormatList = true;".
                                equals += GetListsPrefix(first as ListFormattingOptions);
                            }
                            else if (string.Equals(firstType.Name, "ParenthesisTypeOptions"))
                            {
                                // Inside a parenthesis entry, the parenthesis prefix is placed
                                // before the property name in the same way.
                                equals += GetParenthesisPrefix(first as ParenthesisTypeOptions);
                            }

                            //There are Enums and bool and string - convert output accordingly
                            if (propertyInfo.PropertyType.IsEnum)
                            {
                                // Enums are written with their type name, for example
                                // "CaseKeywordCase = CaseType.Upper;", in the form FromCSharpCode
                                // reduces back to the member name.
                                equals += propertyInfo.Name + " = " + propertyInfo.PropertyType.Name + "." + firstValue + ";" + Environment.NewLine;    
                            }
                            else
                            {
                                // Booleans are lowercased, so True is written as true, to look
                                // like C# literals. The converter on the reading side accepts
                                // either case.
                                if (string.Equals(propertyInfo.PropertyType.FullName, "System.Boolean"))
                                {
                                    firstValue = firstValue.ToString().ToLower();
                                }

                                // Strings are wrapped in double quotes. A null string becomes two
                                // quote marks, which FromCSharpCode reads back as empty text
                                // rather than null.
                                if (string.Equals(propertyInfo.PropertyType.FullName, "System.String"))
                                {
                                    firstValue = "\"" + firstValue + "\"";
                                }
                                
                                equals += propertyInfo.Name + " = " + firstValue + ";" + Environment.NewLine;
                            }
                            
                        }
                    }
                }
            }

            // Returns the concatenated lines of this level and of every nested entry; each line
            // ends with Environment.NewLine, which FromCSharpCode's trimming removes.
            return equals;
        }

        #endregion
        
    }
}
