/*
 * Builds preset FormattingOptions objects for a SQL formatter. Each of the class's three static
 * properties creates a new options object, calls Clear on it, assigns a fixed set of values and
 * returns it. The values cover list, parenthesis, general, operation, query, join, case and
 * keyword settings. Nothing is cached or shared between the properties, so every read repeats the
 * whole construction and returns a new instance. A setting that a profile does not assign keeps
 * whatever Clear left, so each profile is Clear's result plus the assignments listed in its
 * getter.
 */
using System;
using System.Xml;
using System.Xml.Serialization;
using SelsaRen.Common.Formatting.Formatting.Enums;
using SelsaRen.Common.Formatting.Formatting.Options;
using SelsaRen.Common.Formatting.Formatting.OptionsEntities;

namespace SelsaRen.Common.Formatting.Formatting
{
	/// <summary>
	/// Formatting profiles
	/// </summary>
	public static class FormattingProfiles
    {
        /// <summary>
        /// Compact profile
        /// </summary>
        public static FormattingOptions Compact
        {
            // This getter runs in full on every access. Two reads of Compact give two distinct
            // objects built from the same assignments. Code that reads the profile in a loop pays
            // for every assignment each time and can keep the returned object instead.
            get
            {
                // A fresh object is allocated for each read. Changes a caller makes to the
                // returned profile therefore stay out of every later read and out of the other two
                // profiles.
                FormattingOptions options = new FormattingOptions();

                // Clear runs before any value is assigned, so nothing it resets can overwrite the
                // choices below. If an assignment moved above this call, Clear could undo it.
                // Every option that this getter never mentions ends up at the value Clear leaves.
                options.Clear();

                // Name and Description are assigned after Clear so they survive it. None of the
                // settings below read them; they only label the profile.
                options.Name = "Compact";
                options.Description = "Compact code formatting profile, this profile makes SQL dense";
                // Columns gets four settings: list formatting on, AlignWithKeyword for the first
                // item, a first-item size of 3, and each item on its own line. Extended repeats
                // the first three but leaves the separate-line flag at Clear's value. That single
                // flag is the only difference between the two profiles' column lists.
                options.ListOptions[ListType.Columns].FormatList = true;
                options.ListOptions[ListType.Columns].FirstItemIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ItemListIndentType.AlignWithKeyword;
                options.ListOptions[ListType.Columns].FirstItemIndentSize = 3;
                options.ListOptions[ListType.Columns].PlaceEachItemOnSeparateLine = true;
                // MultiRowValues sets an indent size of 2 and one item per line, but FormatList is
                // not assigned here, so it keeps Clear's value. Every other list type in this
                // profile turns FormatList on explicitly.
                options.ListOptions[ListType.MultiRowValues].FirstItemIndentSize = 2;
                options.ListOptions[ListType.MultiRowValues].PlaceEachItemOnSeparateLine = true;
                // Values, Parameters and Variables share a pattern: list formatting on, the list
                // placed on a new line, and a first-item size of 2. Parameters and Variables also
                // put each item on its own line, while Values does not. Values is the one list
                // type in this profile without that flag.
                options.ListOptions[ListType.Values].FormatList = true;
                options.ListOptions[ListType.Values].PlaceListOnNewLine = true;
                options.ListOptions[ListType.Values].FirstItemIndentSize = 2;
                options.ListOptions[ListType.Parameters].FormatList = true;
                options.ListOptions[ListType.Parameters].PlaceListOnNewLine = true;
                options.ListOptions[ListType.Parameters].FirstItemIndentSize = 2;
                options.ListOptions[ListType.Parameters].PlaceEachItemOnSeparateLine = true;
                options.ListOptions[ListType.Variables].FormatList = true;
                options.ListOptions[ListType.Variables].PlaceListOnNewLine = true;
                options.ListOptions[ListType.Variables].FirstItemIndentSize = 2;
                options.ListOptions[ListType.Variables].PlaceEachItemOnSeparateLine = true;
                // WhereInValues aligns its first item with the keyword at size 2 and puts each
                // item on its own line. It does not set PlaceListOnNewLine, unlike Values,
                // Parameters, Variables and Assignments.
                options.ListOptions[ListType.WhereInValues].FormatList = true;
                options.ListOptions[ListType.WhereInValues].FirstItemIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ItemListIndentType.AlignWithKeyword;
                options.ListOptions[ListType.WhereInValues].FirstItemIndentSize = 2;
                options.ListOptions[ListType.WhereInValues].PlaceEachItemOnSeparateLine = true;
                // Assignments sets all five list settings used in this profile. That makes it the
                // fullest list configuration here, combining the new-line placement of Parameters
                // with the keyword alignment of Columns and WhereInValues.
                options.ListOptions[ListType.Assignments].FormatList = true;
                options.ListOptions[ListType.Assignments].PlaceListOnNewLine = true;
                options.ListOptions[ListType.Assignments].FirstItemIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ItemListIndentType.AlignWithKeyword;
                options.ListOptions[ListType.Assignments].FirstItemIndentSize = 2;
                options.ListOptions[ListType.Assignments].PlaceEachItemOnSeparateLine = true;
                // Tables turns formatting on with size 2 and one item per line. It leaves
                // FirstItemIndentType and PlaceListOnNewLine at Clear's values.
                options.ListOptions[ListType.Tables].FormatList = true;
                options.ListOptions[ListType.Tables].FirstItemIndentSize = 2;
                options.ListOptions[ListType.Tables].PlaceEachItemOnSeparateLine = true;
                // Arithmetic, Comparison and Logical parentheses get identical blocks. Opening and
                // closing are Fixed at 0, and code between them is Fixed at 2. None of the three
                // sets a MoveToNewLineOnOff flag, so those flags keep Clear's values. To change
                // one of these types in step with the others, edit all three blocks.
                options.ParenthesisOptions[ParenthesisTypes.Arithmetic].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Arithmetic].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Arithmetic].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Arithmetic].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Arithmetic].ClosingParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Arithmetic].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Arithmetic].CodeBetweenParenthesisMoveToNewLineIndentSize = 2;
                options.ParenthesisOptions[ParenthesisTypes.Comparison].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Comparison].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Comparison].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Comparison].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Comparison].ClosingParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Comparison].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Comparison].CodeBetweenParenthesisMoveToNewLineIndentSize = 2;
                options.ParenthesisOptions[ParenthesisTypes.Logical].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Logical].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Logical].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Logical].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Logical].ClosingParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Logical].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Logical].CodeBetweenParenthesisMoveToNewLineIndentSize = 2;
                // Columns, Values, WhereInValues and Parameters share one block. The opening-move
                // flag is on, opening and closing are Fixed at 0, and inner code uses
                // PlaceAtSamePosition. No code-between size is assigned, because
                // PlaceAtSamePosition is chosen instead of Fixed here. Assignments, further down,
                // differs by using Fixed with size 2.
                options.ParenthesisOptions[ParenthesisTypes.Columns].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Columns].OpeningParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Columns].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Columns].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Columns].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Columns].ClosingParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Columns].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                options.ParenthesisOptions[ParenthesisTypes.Values].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Values].OpeningParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Values].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Values].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Values].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Values].ClosingParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Values].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].OpeningParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].ClosingParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                // NestedSelect is the one parenthesis type in this profile with all three
                // MoveToNewLineOnOff flags on, plus DontMoveToNewLineIfNoNewLinesInBetween. It
                // indents inner code Fixed at 2. MsdnSqlBol assigns the same NestedSelect options,
                // except for a code-between size of 4.
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].DontMoveToNewLineIfNoNewLinesInBetween = true;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].OpeningParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].ClosingParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].ClosingParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].CodeBetweenParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].CodeBetweenParenthesisMoveToNewLineIndentSize = 2;
                // Nothing is the one parenthesis type here with AddSpaceInsideParenthesis on. No
                // move flags are set for it, so its Fixed and PlaceAtSamePosition choices apply
                // only with whatever move settings Clear leaves.
                options.ParenthesisOptions[ParenthesisTypes.Nothing].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Nothing].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Nothing].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Nothing].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Nothing].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Nothing].ClosingParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Nothing].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].OpeningParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].ClosingParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                // Assignments parentheses match Parameters except for inner code. Here it is Fixed
                // with size 2, the same inner indent used for the arithmetic, comparison and
                // logical blocks.
                options.ParenthesisOptions[ParenthesisTypes.Assignments].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].OpeningParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].ClosingParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].CodeBetweenParenthesisMoveToNewLineIndentSize = 2;
                // Comma spacing, statement terminators and an empty line before each statement are
                // turned on in all three profiles. The two bracket settings are assigned in
                // Compact alone; RemoveBracketsSystemName is written as false explicitly rather
                // than left to Clear.
                options.GeneralAddSpacesAfterCommas = true;
                options.GeneralRemoveUnnecessaryBrackets = true;
                options.GeneralRemoveBracketsSystemName = false;
                options.GeneralAddStatementTerminator = true;
                // The wrap value differs per profile: 60 here and 150 in Extended. MsdnSqlBol
                // never assigns it and keeps Clear's value. Lowering the number here affects
                // Compact alone.
                options.GeneralCharactersToWrap = 60;
                options.GeneralManageWhiteSpace = true;
                options.GeneralInsertEmptyLineBeforeEachStatement = true;
                // SqlTypesFormatting and IsUseCommentsOptions are turned on by all three profiles.
                options.SqlTypesFormatting = true;
                //Comments options
                options.IsUseCommentsOptions = true;
                //Operations
                options.OperationsArithmeticFormat = true;
                // Arithmetic operations use a characters count of 4 and an operation indent of 4.
                // Neither ExceptIfOperationLengthIsLess nor OperationIndentType is assigned, so
                // both keep Clear's values. MsdnSqlBol, by contrast, sets both alongside a count
                // of 15.
                options.OperationsArithmeticExceptCharactersCount = 4;
                options.OperationsArithmeticOperationIndent = 4;
                options.OperationsArithmeticShowOnMultipleLinesPositionType = SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand;
                // Comparison uses Fixed placement with an indent of 0 and puts the operator on its
                // own line. The position enum is named ArithmeticSubsequentOperandsPositionType
                // but serves comparison and logical settings as well, so its values are shared
                // across all three operation kinds.
                options.OperationsComparisonFormat = true;
                options.OperationsComparisonExceptCharactersCount = 4;
                options.OperationsComparisonMoveOperationOnNewLineType = SelsaRen.Common.Formatting.Formatting.Enums.ExpressionFirstOperandIndentType.Fixed;
                options.OperationsComparisonOperationIndent = 0;
                options.OperationsComparisonShowOnMultipleLinesPositionType = SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType.PlaceOperatorOnSeparateLine;
                // Logical operations are shown on multiple lines with a count of 4, Fixed indent
                // type and the operator before the operand. No OperationsLogicalOperationIndent is
                // assigned, so the Fixed type pairs with Clear's indent value.
                options.OperationsLogicalFormat = true;
                options.OperationsLogicalExceptCharactersCount = 4;
                options.OperationsLogicalOperationIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ExpressionFirstOperandIndentType.Fixed;
                options.OperationsLogicalShowOnMultipleLines = true;
                options.OperationsLogicalShowOnMultipleLinesPositionType = SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand;
                //Queries
                options.QueriesFormatDataStatements = true;
                // The data-statement minimum of 25 is identical in all three profiles. Changing it
                // here alters Compact only.
                options.QueriesFormatDataStatementsMinLength = 25;
                options.QueriesPlaceFromOnNewLine = true;
                options.QueriesPlaceFromFixedIndentSize = 0;
                // FROM and WHERE go on new lines with fixed sizes of 0.
                // QueriesPlaceWhereIndentType is not assigned here, while Extended and MsdnSqlBol
                // both set it to AlignWithFrom.
                options.QueriesPlaceWhereOnNewLine = true;
                options.QueriesPlaceWhereFixedIndentSize = 0;
                // ORDER BY uses AlignWithWhere with a fixed size of 0 in all three profiles. This
                // keeps it tied to the WHERE placement chosen just above.
                options.QueriesPlaceOrderByOnNewLine = true;
                options.QueriesPlaceOrderByIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OrderByIndentType.AlignWithWhere;
                options.QueriesPlaceOrderByFixedIndentSize = 0;
                options.QueriesPlaceSetOnNewLine = true;
                options.QueriesPlaceSetFixedIndentSize = 0;
                // Compact is the one profile that sets the aliases-on-new-line flag and
                // AlignAllAliasNames. The other two instead assign AsIndentType.AlignWithKeyword,
                // a fixed size of 3 and AlwaysUseAsForAliases.
                options.QueriesAliasesPlaceAsOnNewLine = true;
                options.QueriesAliasesPlaceAsFixedIndentSize = 0;
                options.QueriesAliasesAlignAllAliasNames = true;
                // AlwaysUseIntoInInsertStatements is on in every profile.
                options.QueriesOtherAlwaysUseIntoInInsertStatements = true;
                //Joins
                options.JoinsFormatJoinStatements = true;
                // The join minimum of 20 and the AlignWithPreviousKeyword indent type are the same
                // in all three profiles.
                options.JoinsExceptFormatJoinsStatementMinLength = 20;
                options.JoinsJoinStatementsIndentType = SelsaRen.Common.Formatting.Formatting.Enums.JoinStatementsIndentType.AlignWithPreviousKeyword;
                // The join object goes on a new line with a fixed size of 4 through the properties
                // ending in 2, used as named. MsdnSqlBol turns the same flag on with size 0.
                // Extended assigns only the size 0 and leaves the flag at Clear's value.
                options.JoinsPlaceJoinObjectOnNewLine2 = true;
                options.JoinsPlaceJoinObjectFixedIndentSize2 = 4;
                // The JOIN keyword goes on a new line with AlignWithKeyword alignment. The ON
                // keyword goes on a new line with a fixed size of 4, matching the join-object size
                // above.
                options.JoinsPlaceJoinKeywordOnNewLine = true;
                options.JoinsJoinKeywordAlignment = SelsaRen.Common.Formatting.Formatting.Enums.JoinKeywordAlignment.AlignWithKeyword;
                options.JoinsPlaceOnKeywordOnNewLine = true;
                options.JoinsPlaceOnKeywordFixedIndentSize = 4;
                // Nested joins go on separate lines aligned with the previous join keyword. This
                // profile also turns on the nested fixed indent with size 4, which neither of the
                // other profiles assigns.
                options.JoinsPlaceNestedJoinStatementsOnSeparateLines = true;
                options.JoinsPlaceNestedJoinStatementsIndentType = SelsaRen.Common.Formatting.Formatting.Enums.NestedJoinStatementsIndentType.AlignWithPreviousJoinKeyword;
                options.JoinsPlaceNestedJoinStatementsFixedIndent = true;
                options.JoinsPlaceNestedJoinStatementsFixedIndentSize = 4;
                //Case
                options.CaseEnforceCapitalization = true;
                // Keyword, type and system-function case are all modified to Upper here and in
                // Extended. MsdnSqlBol modifies type case without assigning CaseTypeCase, so its
                // type case value comes from Clear.
                options.CaseModifyKeywordCase = true;
                options.CaseKeywordCase = SelsaRen.Common.Formatting.Formatting.Enums.CaseType.Upper;
                options.CaseModifyTypeCase = true;
                options.CaseTypeCase = SelsaRen.Common.Formatting.Formatting.Enums.CaseType.Upper;
                options.CaseModifySystemFunctionCase = true;
                options.CaseSystemFunctionCase = SelsaRen.Common.Formatting.Formatting.Enums.CaseType.Upper;
                //Definitions
                options.DefinitionsPlaceBodyOnNewLineIndent = true;
                // WHEN, THEN and ELSE are each placed on a new line and indented by 2. Extended
                // uses 4 for all three, and MsdnSqlBol uses 0. Keep the three counts equal within
                // a profile if CASE branches should line up the way the profiles already do.
                options.KeywordsPlaceWhenOnNewLine = true;
                options.KeywordsIndentWhen = true;
                options.KeywordsIndentWhenSpaceCount = 2;
                options.KeywordsPlaceThenOnNewLine = true;
                options.KeywordsIndentThen = true;
                options.KeywordsIndentThenSpaceCount = 2;
                options.KeywordsPlaceElseOnNewLine = true;
                options.KeywordsIndentElse = true;
                options.KeywordsIndentElseSpaceCount = 2;
                // BEGIN/END counts of 2 are assigned, but KeywordsIndentBeginEnd and
                // KeywordsIndentWithinBeginEnd are not. Extended does the reverse, setting both
                // flags and leaving both counts at Clear's values.
                options.KeywordsIndentBeginEndSpaceCount = 2;
                options.KeywordsIndentWithinBeginEndSpaceCount = 2;
                // ConditionBodyStatementIndent is turned on by every profile.
                options.ConditionBodyStatementIndent = true;

                // Returns the object just built. Since no reference is kept, the caller is its
                // sole owner.
                return options;
            }
        }

        /// <summary>
        /// Extended profile
        /// </summary>
        public static FormattingOptions Extended
        {
            // This getter follows the same build-then-return path as Compact. Every access creates
            // and fills a new object, so reading Extended twice yields two independent instances.
            get
            {
                FormattingOptions options = new FormattingOptions();

                // Clear runs first for the same reason as in Compact. An assignment placed above
                // it could be reset, and unassigned options take Clear's values.
                options.Clear();

                // The label is assigned after Clear so it is not reset. No setting below depends
                // on it.
                options.Name = "Extended";
                options.Description = "Extended code formatting profile, this profile expands SQL with empty lines, spaces, and tabs";
                // Columns repeats Compact's formatting flag, AlignWithKeyword and size 3, but does
                // not set PlaceEachItemOnSeparateLine.
                options.ListOptions[ListType.Columns].FormatList = true;
                options.ListOptions[ListType.Columns].FirstItemIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ItemListIndentType.AlignWithKeyword;
                options.ListOptions[ListType.Columns].FirstItemIndentSize = 3;
                // MultiRowValues, Values and Parameters all align with the keyword at size 5.
                // MultiRowValues does not turn FormatList on, so its formatting flag keeps Clear's
                // value.
                options.ListOptions[ListType.MultiRowValues].FirstItemIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ItemListIndentType.AlignWithKeyword;
                options.ListOptions[ListType.MultiRowValues].FirstItemIndentSize = 5;
                options.ListOptions[ListType.Values].FormatList = true;
                options.ListOptions[ListType.Values].FirstItemIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ItemListIndentType.AlignWithKeyword;
                options.ListOptions[ListType.Values].FirstItemIndentSize = 5;
                // Parameters is the one list type in this profile that is both placed on a new
                // line and split one item per line.
                options.ListOptions[ListType.Parameters].FormatList = true;
                options.ListOptions[ListType.Parameters].PlaceListOnNewLine = true;
                options.ListOptions[ListType.Parameters].FirstItemIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ItemListIndentType.AlignWithKeyword;
                options.ListOptions[ListType.Parameters].FirstItemIndentSize = 5;
                options.ListOptions[ListType.Parameters].PlaceEachItemOnSeparateLine = true;
                // Variables sets formatting on with size 3 but no indent type, so
                // FirstItemIndentType comes from Clear. In Compact the same list is placed on a
                // new line with size 2.
                options.ListOptions[ListType.Variables].FormatList = true;
                options.ListOptions[ListType.Variables].FirstItemIndentSize = 3;
                options.ListOptions[ListType.WhereInValues].FormatList = true;
                options.ListOptions[ListType.WhereInValues].FirstItemIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ItemListIndentType.AlignWithKeyword;
                options.ListOptions[ListType.WhereInValues].FirstItemIndentSize = 3;
                // Assignments sets placement, alignment, size 3 and separate lines, but not
                // FormatList. MsdnSqlBol turns that flag on for the same list.
                options.ListOptions[ListType.Assignments].PlaceListOnNewLine = true;
                options.ListOptions[ListType.Assignments].FirstItemIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ItemListIndentType.AlignWithKeyword;
                options.ListOptions[ListType.Assignments].FirstItemIndentSize = 3;
                options.ListOptions[ListType.Assignments].PlaceEachItemOnSeparateLine = true;
                // Tables aligns with the keyword at size 3. It does not split items onto separate
                // lines, unlike Tables in Compact and MsdnSqlBol.
                options.ListOptions[ListType.Tables].FormatList = true;
                options.ListOptions[ListType.Tables].FirstItemIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ItemListIndentType.AlignWithKeyword;
                options.ListOptions[ListType.Tables].FirstItemIndentSize = 3;
                // Every parenthesis type here except Nothing adds spaces both inside and outside.
                // Arithmetic's closing parenthesis uses IndentWithKeyword and no opening type is
                // assigned, so the opening type is Clear's.
                options.ParenthesisOptions[ParenthesisTypes.Arithmetic].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Arithmetic].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Arithmetic].AddSpaceOutsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Arithmetic].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.IndentWithKeyword;
                options.ParenthesisOptions[ParenthesisTypes.Arithmetic].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                // Comparison and Logical use identical blocks: spaces inside and out,
                // AlignWithKeyword opening and PlaceAtSamePosition inner code. Neither sets a
                // closing type or any move flag.
                options.ParenthesisOptions[ParenthesisTypes.Comparison].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Comparison].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Comparison].AddSpaceOutsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Comparison].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.AlignWithKeyword;
                options.ParenthesisOptions[ParenthesisTypes.Comparison].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                options.ParenthesisOptions[ParenthesisTypes.Logical].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Logical].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Logical].AddSpaceOutsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Logical].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.AlignWithKeyword;
                options.ParenthesisOptions[ParenthesisTypes.Logical].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                // Columns, Values, WhereInValues and Parameters share one block. Each adds spaces,
                // turns the closing-move flag on and indents inner code Fixed at 4. The opening
                // parenthesis keeps Clear's settings for all four.
                options.ParenthesisOptions[ParenthesisTypes.Columns].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Columns].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Columns].AddSpaceOutsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Columns].ClosingParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Columns].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Columns].CodeBetweenParenthesisMoveToNewLineIndentSize = 4;
                options.ParenthesisOptions[ParenthesisTypes.Values].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Values].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Values].AddSpaceOutsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Values].ClosingParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Values].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Values].CodeBetweenParenthesisMoveToNewLineIndentSize = 4;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].AddSpaceOutsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].ClosingParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].CodeBetweenParenthesisMoveToNewLineIndentSize = 4;
                // NestedSelect turns on DontMoveToNewLineIfNoNewLinesInBetween and the
                // closing-move flag, with opening Fixed at 0 and inner code Fixed at 4. The
                // opening-move and code-between move flags are not assigned, whereas Compact and
                // MsdnSqlBol turn both on.
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].AddSpaceOutsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].DontMoveToNewLineIfNoNewLinesInBetween = true;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].ClosingParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].CodeBetweenParenthesisMoveToNewLineIndentSize = 4;
                // Nothing is the one type in this profile without FormatParenthesisOnOff and
                // without outside spacing. It turns both the opening and closing move flags on,
                // using AlignWithKeyword and Fixed 0.
                options.ParenthesisOptions[ParenthesisTypes.Nothing].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Nothing].OpeningParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Nothing].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.AlignWithKeyword;
                options.ParenthesisOptions[ParenthesisTypes.Nothing].ClosingParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Nothing].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Nothing].ClosingParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Nothing].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].AddSpaceOutsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].ClosingParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].CodeBetweenParenthesisMoveToNewLineIndentSize = 4;
                // Assignments moves the opening parenthesis with a Fixed size of 4. Inner code is
                // Fixed, but no code-between size is assigned, so that size comes from Clear.
                options.ParenthesisOptions[ParenthesisTypes.Assignments].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].AddSpaceOutsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].OpeningParenthesisMoveToNewLineIndentSize = 4;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].ClosingParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.Fixed;
                // Spacing is turned on around assignment, arithmetic and comparison operators.
                // Spaces before commas are also turned on, which neither other profile does.
                options.GeneralAddSpacesAroundAssignmentOperators = true;
                
                options.ExpressionsAddSpacesAroundArithmeticOperators = true;
                options.ExpressionsAddSpacesAroundComparisonOperators = true;
                options.GeneralAddSpacesBeforeCommas = true;
                options.GeneralAddSpacesAfterCommas = true;
                options.GeneralAddStatementTerminator = true;
                // A wrap value of 150 is assigned, against 60 in Compact.
                options.GeneralCharactersToWrap = 150;
                options.GeneralManageWhiteSpace = true;
                // Empty lines around comments are kept here and in MsdnSqlBol. Separate blank
                // lines before and after block comments are requested only in this profile, just
                // below.
                options.GeneralKeepEmptyLineAroundComments = true;
                options.GeneralInsertEmptyLineBeforeEachStatement = true;
                options.SqlTypesFormatting = true;
                //Comments options
                options.IsUseCommentsOptions = true;
                options.CommentsInsertLineBeforeBlockComment = true;
                options.CommentsInsertLineAfterBlockComment = true;
                // Arithmetic uses a characters count of 15 without turning
                // ExceptIfOperationLengthIsLess on. Comparison, right after, sets that flag with
                // the same 15, so the two kinds can behave differently for expressions of the same
                // length.
                options.OperationsArithmeticFormat = true;
                options.OperationsArithmeticExceptCharactersCount = 15;
                options.OperationsArithmeticOperationIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ExpressionFirstOperandIndentType.Fixed;
                options.OperationsArithmeticOperationIndent = 7;
                options.OperationsComparisonFormat = true;
                options.OperationsComparisonExceptIfOperationLengthIsLess = true;
                options.OperationsComparisonExceptCharactersCount = 15;
                options.OperationsComparisonMoveOperationOnNewLineType = SelsaRen.Common.Formatting.Formatting.Enums.ExpressionFirstOperandIndentType.Fixed;
                options.OperationsComparisonOperationIndent = 7;
                options.OperationsLogicalFormat = true;
                // Logical uses a count of 20 and an indent of 12, and puts the operator on its own
                // line. No OperationsLogicalOperationIndentType is assigned, so the 12 pairs with
                // Clear's indent type.
                options.OperationsLogicalExceptCharactersCount = 20;
                options.OperationsLogicalOperationIndent = 12;
                options.OperationsLogicalShowOnMultipleLines = true;
                options.OperationsLogicalShowOnMultipleLinesPositionType = SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType.PlaceOperatorOnSeparateLine;
                //Queries
                options.QueriesFormatDataStatements = true;
                // The data-statement threshold of 25 matches the other profiles. WHERE is aligned
                // with FROM, and ORDER BY with WHERE.
                options.QueriesFormatDataStatementsMinLength = 25;
                options.QueriesPlaceFromOnNewLine = true;
                options.QueriesPlaceFromFixedIndentSize = 0;
                options.QueriesPlaceWhereOnNewLine = true;
                options.QueriesPlaceWhereIndentType = SelsaRen.Common.Formatting.Formatting.Enums.WhereIndentType.AlignWithFrom;
                options.QueriesPlaceWhereFixedIndentSize = 0;
                options.QueriesPlaceOrderByOnNewLine = true;
                options.QueriesPlaceOrderByIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OrderByIndentType.AlignWithWhere;
                options.QueriesPlaceOrderByFixedIndentSize = 0;
                options.QueriesPlaceSetOnNewLine = true;
                // The short and fully qualified enum names used in these getters resolve the same
                // way while the using directives keep those types in scope.
                options.QueriesPlaceSetIndentType = SetIndentType.AlignWithKeyword;
                options.QueriesPlaceSetFixedIndentSize = 0;
                // Aliases align with the keyword at a fixed size of 3, and AS is always used, as
                // in MsdnSqlBol.
                options.QueriesAliasesPlaceAsIndentType = AsIndentType.AlignWithKeyword;
                options.QueriesAliasesPlaceAsFixedIndentSize = 3;
                options.QueriesAliasesAlwaysUseAsForAliases = true;
                options.QueriesOtherAlwaysUseIntoInInsertStatements = true;
                //Joins
                options.JoinsFormatJoinStatements = true;
                // Join statements are formatted with the shared minimum of 20 and the shared
                // indent type. The JOIN-keyword and ON new-line flags are not assigned, so
                // placement relies on the ON indent type AlignWithBeginningOfPreviousKeyword, with
                // the fixed ON indent on at size 0.
                options.JoinsExceptFormatJoinsStatementMinLength = 20;
                options.JoinsJoinStatementsIndentType = JoinStatementsIndentType.AlignWithPreviousKeyword;
                options.JoinsPlaceJoinObjectFixedIndentSize2 = 0;
                options.JoinsPlaceOnKeywordIndentType = OnKeywordIndentType.AlignWithBeginningOfPreviousKeyword;
                options.JoinsPlaceOnKeywordFixedIndent = true;
                options.JoinsPlaceOnKeywordFixedIndentSize = 0;
                options.JoinsPlaceNestedJoinStatementsOnSeparateLines = true;
                options.JoinsPlaceNestedJoinStatementsIndentType = NestedJoinStatementsIndentType.AlignWithPreviousJoinKeyword;
                //Case
                options.CaseEnforceCapitalization = true;
                // All three case targets are set to Upper with their modify flags on, matching
                // Compact.
                options.CaseModifyKeywordCase = true;
                options.CaseKeywordCase = CaseType.Upper;
                options.CaseModifyTypeCase = true;
                options.CaseTypeCase = CaseType.Upper;
                options.CaseModifySystemFunctionCase = true;
                options.CaseSystemFunctionCase = CaseType.Upper;
                // This profile alone sets DefinitionsPlaceBodyOnNewLine. It pairs that with an
                // indent of 5, against 4 in MsdnSqlBol and no size in Compact.
                options.DefinitionsPlaceBodyOnNewLine = true;
                options.DefinitionsPlaceBodyOnNewLineIndent = true;
                options.DefinitionsPlaceBodyOnNewLineIndentSize = 5;
                // BEGIN and END are always used in IF statements and in CREATE PROC bodies.
                // MsdnSqlBol also sets both, and Compact sets neither.
                options.KeywordsAlwaysUseBeginAndEndInIfStatement = true;
                options.KeywordsAlwaysUseBeginAndEndInCreateProc = true;
                // WHEN, THEN and ELSE are each placed on a new line with a count of 4, double
                // Compact's 2.
                options.KeywordsPlaceWhenOnNewLine = true;
                options.KeywordsIndentWhen = true;
                options.KeywordsIndentWhenSpaceCount = 4;
                options.KeywordsPlaceThenOnNewLine = true;
                options.KeywordsIndentThen = true;
                options.KeywordsIndentThenSpaceCount = 4;
                options.KeywordsPlaceElseOnNewLine = true;
                options.KeywordsIndentElse = true;
                options.KeywordsIndentElseSpaceCount = 4;
                // Both BEGIN/END indent flags are on, but their space counts are left at Clear's
                // values.
                options.KeywordsIndentBeginEnd = true;
                options.KeywordsIndentWithinBeginEnd = true;
                options.ConditionBodyStatementIndent = true;

                // Returns the new object; nothing here keeps a reference to it.
                return options;
            }
        }

        /// <summary>
        /// Msdn sql profile
        /// </summary>
        public static FormattingOptions MsdnSqlBol
        {
            // This getter builds a new object on every access, like the other two profiles.
            get
            {
                FormattingOptions options = new FormattingOptions();

                // Clear runs before any assignment, so unassigned options in this profile take
                // Clear's values and nothing assigned below is reset.
                options.Clear();

                // Name and Description are assigned after Clear; no setting depends on them.
                options.Name = "MSDN SQL BOL";
                options.Description = "Profile that mimic formatting used in MSDN resource site";
                // Columns, MultiRowValues and Variables put the comma before each item. This
                // profile is the one that assigns CommaPosition at all. Columns uses size 4 with
                // no indent type assigned.
                options.ListOptions[ListType.Columns].FormatList = true;
                options.ListOptions[ListType.Columns].FirstItemIndentSize = 4;
                options.ListOptions[ListType.Columns].CommaPosition = SelsaRen.Common.Formatting.Formatting.Enums.CommaPosition.BeforeItem;
                options.ListOptions[ListType.MultiRowValues].FirstItemIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ItemListIndentType.AlignWithKeyword;
                options.ListOptions[ListType.MultiRowValues].FirstItemIndentSize = 5;
                options.ListOptions[ListType.MultiRowValues].PlaceEachItemOnSeparateLine = true;
                options.ListOptions[ListType.MultiRowValues].CommaPosition = SelsaRen.Common.Formatting.Formatting.Enums.CommaPosition.BeforeItem;
                options.ListOptions[ListType.Values].FormatList = true;
                options.ListOptions[ListType.Values].FirstItemIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ItemListIndentType.AlignWithKeyword;
                options.ListOptions[ListType.Values].FirstItemIndentSize = 5;
                // Parameters is placed on a new line aligned with the keyword at size 5. Unlike
                // the other two profiles, it does not split items one per line.
                options.ListOptions[ListType.Parameters].FormatList = true;
                options.ListOptions[ListType.Parameters].PlaceListOnNewLine = true;
                options.ListOptions[ListType.Parameters].FirstItemIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ItemListIndentType.AlignWithKeyword;
                options.ListOptions[ListType.Parameters].FirstItemIndentSize = 5;
                // Variables is placed on a new line, one item per line, comma first, but
                // FormatList is not assigned for it. The same holds for Tables further down.
                options.ListOptions[ListType.Variables].PlaceListOnNewLine = true;
                options.ListOptions[ListType.Variables].PlaceEachItemOnSeparateLine = true;
                options.ListOptions[ListType.Variables].CommaPosition = SelsaRen.Common.Formatting.Formatting.Enums.CommaPosition.BeforeItem;
                options.ListOptions[ListType.WhereInValues].FormatList = true;
                options.ListOptions[ListType.WhereInValues].FirstItemIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ItemListIndentType.AlignWithKeyword;
                options.ListOptions[ListType.WhereInValues].FirstItemIndentSize = 3;
                // Assignments turns formatting on with keyword alignment at size 3 but no new-line
                // placement, which is the reverse of Extended's Assignments settings.
                options.ListOptions[ListType.Assignments].FormatList = true;
                options.ListOptions[ListType.Assignments].FirstItemIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ItemListIndentType.AlignWithKeyword;
                options.ListOptions[ListType.Assignments].FirstItemIndentSize = 3;
                options.ListOptions[ListType.Tables].FirstItemIndentSize = 3;
                options.ListOptions[ListType.Tables].PlaceEachItemOnSeparateLine = true;
                // Arithmetic adds inside spacing and uses AlignToEndOfPreviousLine for the closing
                // parenthesis. No profile other than this one uses that closing type.
                options.ParenthesisOptions[ParenthesisTypes.Arithmetic].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Arithmetic].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Arithmetic].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.AlignToEndOfPreviousLine;
                options.ParenthesisOptions[ParenthesisTypes.Arithmetic].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                // Comparison sets spacing, both move flags and a closing type, but
                // FormatParenthesisOnOff is not assigned, so it keeps Clear's value. All nine
                // other parenthesis types in this profile turn that flag on.
                options.ParenthesisOptions[ParenthesisTypes.Comparison].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Comparison].OpeningParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Comparison].ClosingParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Comparison].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.AlignToEndOfPreviousLine;
                options.ParenthesisOptions[ParenthesisTypes.Comparison].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                // Logical turns on formatting, inside spacing and the closing-move flag, with
                // inner code at PlaceAtSamePosition.
                options.ParenthesisOptions[ParenthesisTypes.Logical].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Logical].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Logical].ClosingParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Logical].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                // Columns, Values and WhereInValues share one block: inside spacing,
                // DontMoveToNewLineIfNoNewLinesInBetween, opening Fixed at 0 and
                // PlaceAtSamePosition. None of the three turns a move flag on.
                options.ParenthesisOptions[ParenthesisTypes.Columns].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Columns].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Columns].DontMoveToNewLineIfNoNewLinesInBetween = true;
                options.ParenthesisOptions[ParenthesisTypes.Columns].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Columns].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Columns].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                options.ParenthesisOptions[ParenthesisTypes.Values].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Values].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Values].DontMoveToNewLineIfNoNewLinesInBetween = true;
                options.ParenthesisOptions[ParenthesisTypes.Values].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Values].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Values].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].DontMoveToNewLineIfNoNewLinesInBetween = true;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.WhereInValues].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                // NestedSelect matches Compact's NestedSelect block setting for setting, except
                // the inner code size is 4 instead of 2.
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].DontMoveToNewLineIfNoNewLinesInBetween = true;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].OpeningParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].ClosingParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].ClosingParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].CodeBetweenParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.NestedSelect].CodeBetweenParenthesisMoveToNewLineIndentSize = 4;
                // Nothing gets formatting on, AlignWithKeyword opening and PlaceAtSamePosition
                // inner code, without inside spacing or move flags.
                options.ParenthesisOptions[ParenthesisTypes.Nothing].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Nothing].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.AlignWithKeyword;
                options.ParenthesisOptions[ParenthesisTypes.Nothing].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.PlaceAtSamePosition;
                // Parameters and Assignments use identical blocks. Both move the opening and
                // closing parentheses with Fixed 0 and indent inner code Fixed at 4, without
                // turning the code-between move flag on.
                options.ParenthesisOptions[ParenthesisTypes.Parameters].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].DontMoveToNewLineIfNoNewLinesInBetween = true;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].OpeningParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].ClosingParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].ClosingParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Parameters].CodeBetweenParenthesisMoveToNewLineIndentSize = 4;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].FormatParenthesisOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].AddSpaceInsideParenthesis = true;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].DontMoveToNewLineIfNoNewLinesInBetween = true;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].OpeningParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].OpeningParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.OpeningParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].OpeningParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].ClosingParenthesisMoveToNewLineOnOff = true;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].ClosingParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ClosingParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].ClosingParenthesisMoveToNewLineIndentSize = 0;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].CodeBetweenParenthesisNewLineIndentType = SelsaRen.Common.Formatting.Formatting.Enums.CodeWithinParenthesisIndentType.Fixed;
                options.ParenthesisOptions[ParenthesisTypes.Assignments].CodeBetweenParenthesisMoveToNewLineIndentSize = 4;
                // This profile alone assigns an indent type, Tabs, and a tab width of 4.
                options.GeneralSpaceCountInTab = 4;
                options.GeneralIndentType = SelsaRen.Common.Formatting.Formatting.Enums.IndentType.Tabs;
                options.GeneralAddSpacesAroundAssignmentOperators = true;
                options.ExpressionsAddSpacesAroundArithmeticOperators = true;
                options.ExpressionsAddSpacesAroundComparisonOperators = true;
                options.GeneralAddSpacesAfterCommas = true;
                options.GeneralAddStatementTerminator = true;
                // Whitespace is managed through ManageWhiteSpaceType rather than the boolean
                // GeneralManageWhiteSpace used by the other two profiles.
                options.GeneralManageWhiteSpaceType = SelsaRen.Common.Formatting.Formatting.Enums.ManageWhiteSpaceType.ChangeSeveralEmptyLinesIntoOneEmptyLine;
                options.GeneralKeepEmptyLineAroundComments = true;
                // Existing empty lines before statements are kept, and an empty line is inserted
                // before each statement. Empty lines around comments are kept as well.
                options.GeneralKeepEmptyLineBeforeStatement = true;
                options.GeneralInsertEmptyLineBeforeEachStatement = true;
                options.SqlTypesFormatting = true;
                //Comments options
                options.IsUseCommentsOptions = true;
                options.OperationsArithmeticFormat = true;
                // Arithmetic and comparison both pair ExceptIfOperationLengthIsLess with a count
                // of 15 and a Fixed indent of 7.
                options.OperationsArithmeticExceptIfOperationLengthIsLess = true;
                options.OperationsArithmeticExceptCharactersCount = 15;
                options.OperationsArithmeticOperationIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ExpressionFirstOperandIndentType.Fixed;
                options.OperationsArithmeticOperationIndent = 7;
                options.OperationsArithmeticShowOnMultipleLinesPositionType = SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType.PlaceOperatorBeforeOperand;
                options.OperationsComparisonFormat = true;
                options.OperationsComparisonExceptIfOperationLengthIsLess = true;
                options.OperationsComparisonExceptCharactersCount = 15;
                options.OperationsComparisonMoveOperationOnNewLineType = SelsaRen.Common.Formatting.Formatting.Enums.ExpressionFirstOperandIndentType.Fixed;
                options.OperationsComparisonOperationIndent = 7;
                options.OperationsComparisonShowOnMultipleLinesPositionType = SelsaRen.Common.Formatting.Formatting.Enums.ArithmeticSubsequentOperandsPositionType.PlaceOperatorOnSeparateLine;
                options.OperationsLogicalFormat = true;
                // Logical uses a count of 20 and a Fixed indent of 7, shown on multiple lines. No
                // position type is assigned, so operator placement comes from Clear.
                options.OperationsLogicalExceptCharactersCount = 20;
                options.OperationsLogicalOperationIndentType = SelsaRen.Common.Formatting.Formatting.Enums.ExpressionFirstOperandIndentType.Fixed;
                options.OperationsLogicalOperationIndent = 7;
                options.OperationsLogicalShowOnMultipleLines = true;
                // The query and join thresholds of 25 and 20 match the other profiles.
                options.QueriesFormatDataStatements = true;
                options.QueriesFormatDataStatementsMinLength = 25;
                options.QueriesPlaceFromOnNewLine = true;
                options.QueriesPlaceFromFixedIndentSize = 0;
                options.QueriesPlaceWhereOnNewLine = true;
                options.QueriesPlaceWhereIndentType = SelsaRen.Common.Formatting.Formatting.Enums.WhereIndentType.AlignWithFrom;
                options.QueriesPlaceWhereFixedIndentSize = 0;
                options.QueriesPlaceOrderByOnNewLine = true;
                options.QueriesPlaceOrderByIndentType = OrderByIndentType.AlignWithWhere;
                options.QueriesPlaceOrderByFixedIndentSize = 0;
                options.QueriesPlaceSetOnNewLine = true;
                // SET gets a fixed indent of 2 with no SetIndentType assigned. This is the one
                // profile with a non-zero SET size.
                options.QueriesPlaceSetFixedIndentSize = 2;
                options.QueriesAliasesPlaceAsIndentType = AsIndentType.AlignWithKeyword;
                options.QueriesAliasesPlaceAsFixedIndentSize = 3;
                options.QueriesAliasesAlwaysUseAsForAliases = true;
                options.QueriesOtherAlwaysUseIntoInInsertStatements = true;
                // This profile turns on all three join new-line flags, for the object, the JOIN
                // keyword and the ON keyword, each with a fixed size of 0.
                options.JoinsFormatJoinStatements = true;
                options.JoinsExceptFormatJoinsStatementMinLength = 20;
                options.JoinsJoinStatementsIndentType = JoinStatementsIndentType.AlignWithPreviousKeyword;
                options.JoinsPlaceJoinObjectOnNewLine2 = true;
                options.JoinsPlaceJoinObjectFixedIndentSize2 = 0;
                options.JoinsPlaceJoinKeywordOnNewLine = true;
                options.JoinsPlaceJoinKeywordFixedIndentSize = 0;
                options.JoinsPlaceOnKeywordOnNewLine = true;
                options.JoinsPlaceOnKeywordFixedIndentSize = 0;
                options.JoinsPlaceNestedJoinStatementsOnSeparateLines = true;
                options.JoinsPlaceNestedJoinStatementsIndentType = NestedJoinStatementsIndentType.AlignWithPreviousJoinKeyword;
                // Keyword and system-function case are forced to Upper. Type case is modified, but
                // CaseTypeCase is not assigned here.
                options.CaseEnforceCapitalization = true;
                options.CaseModifyKeywordCase = true;
                options.CaseKeywordCase = CaseType.Upper;
                options.CaseModifyTypeCase = true;
                options.CaseModifySystemFunctionCase = true;
                options.CaseSystemFunctionCase = CaseType.Upper;
                // The body indent is set to 4 without DefinitionsPlaceBodyOnNewLine, which
                // Extended alone assigns.
                options.DefinitionsPlaceBodyOnNewLineIndent = true;
                options.DefinitionsPlaceBodyOnNewLineIndentSize = 4;
                options.KeywordsAlwaysUseBeginAndEndInIfStatement = true;
                options.KeywordsAlwaysUseBeginAndEndInCreateProc = true;
                options.KeywordsPlaceWhenOnNewLine = true;
                options.KeywordsIndentWhen = true;
                // WHEN, THEN and ELSE are indented with a count of 0. WHEN and ELSE are placed on
                // new lines, but THEN has no new-line flag assigned here.
                options.KeywordsIndentWhenSpaceCount = 0;
                options.KeywordsIndentThen = true;
                options.KeywordsIndentThenSpaceCount = 0;
                options.KeywordsPlaceElseOnNewLine = true;
                options.KeywordsIndentElse = true;
                options.KeywordsIndentElseSpaceCount = 0;
                // Indentation within BEGIN/END is turned on, while the BEGIN/END indent flag
                // itself is left at Clear's value.
                options.KeywordsIndentWithinBeginEnd = true;
                options.ConditionBodyStatementIndent = true;

                // Returns the new object to the caller, who is its sole owner.
                return options;
            }
        }
    }
}
