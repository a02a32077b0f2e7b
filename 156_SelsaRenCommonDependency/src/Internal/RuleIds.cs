/*
 * Finds grammar productions by their exact text and keeps each one's integer rule index in a
 * static member of RuleIds, one member per production. Initialize walks the grammar's rule table
 * once, renders each rule to text and, when the text equals one of the known productions, stores
 * that rule's Index in the matching member. Rules whose text matches no case are skipped, and
 * members whose production is absent from the table are left unchanged. Every member reads 0 until
 * Initialize has run, so it has to be called with the grammar before any member is read.
 */
using System;
using SelsaRen.Common.GrammarParser;

namespace SelsaRen.Common.Dependency.Internal
{
    /// <summary>
    /// Each member holds the Index of one grammar rule, set by Initialize. The member's name, in
    /// either of its two naming styles, spells out its production. The case label in Initialize
    /// that assigns the member gives the exact rule text it is bound to.
    /// </summary>
    internal static class RuleIds
    {
        /// <summary>
        /// Unary rules: a sign or ~ followed by an expression. All three reduce to the same
        /// &lt;expression&gt; nonterminal, so only these ids tell which prefix was used.
        /// </summary>
        internal static int ExpressionPlusExpression { get; private set; }
        internal static int ExpressionMinusExpression { get; private set; }
        internal static int ExpressionNotExpression { get; private set; }

        /// <summary>
        /// Binary multiplicative rule; the operator symbol itself is reduced separately through one
        /// of the MultOperator rules below. The right operand recurses, so a*b*c parses with b*c
        /// grouped under the outer node.
        /// </summary>
        internal static int MultExpressionExpressionMultOperatorMultExpression { get; private set; }

        /// <summary>
        /// The additive and bitwise levels have the same right-recursive shape, each one level
        /// looser than the last: &lt;add_expression&gt; builds on &lt;mult_expression&gt;, and
        /// &lt;all_expression&gt; builds on &lt;add_expression&gt;.
        /// </summary>
        internal static int AddExpressionMultExpressionAddOperatorAddExpression { get; private set; }
        internal static int AllExpressionAddExpressionBitwiseOperatorAllExpression { get; private set; }

        /// <summary>
        /// Operator rules carry no operands; their ids tell which symbol stood between the two
        /// operands of the matching binary rule.
        /// </summary>
        internal static int MultOperatorMult { get; private set; }
        internal static int MultOperatorDivide { get; private set; }
        internal static int MultOperatorMod { get; private set; }

        internal static int AddOperatorPlus { get; private set; }
        internal static int AddOperatorMinus { get; private set; }

        /// <summary>
        /// Bitwise operators sit at the loosest expression level, so in a+b&amp;c the addition is
        /// grouped inside the left operand of &amp;.
        /// </summary>
        internal static int BitwiseOperatorAnd { get; private set; }
        internal static int BitwiseOperatorOr { get; private set; }
        internal static int BitwiseOperatorXor { get; private set; }

        /// <summary>
        /// Three of the object_name rules: a lone star, a name that starts with a dot, and a base
        /// part followed by a dot and the rest of the name. Two more object_name forms, :: and
        /// identifier2, are held in fields further down.
        /// </summary>
        internal static int ObjectNameStar { get; private set; }
        internal static int ObjectNamePunktObjectName { get; private set; }
        internal static int ObjectNameBaseObjectNameBasePunktObjectName { get; private set; }

        /// <summary>
        /// Boolean rules are left-recursive, unlike the arithmetic ones, so a OR b OR c groups (a
        /// OR b) first. AND binds tighter than OR because &lt;and_search_condition&gt; is the right
        /// operand of the OR rule.
        /// </summary>
        internal static int AllSearchConditionAllSearchConditionOrAndSearchCondition { get; private set; }
        internal static int AndSearchConditionAndSearchConditionAndNotSearchCondition { get; private set; }
        internal static int NotSearchConditionNotNotSearchCondition { get; private set; }
        /// <summary>
        /// Only the negative form of a signed integer has an id here; integer_number is a terminal
        /// in this rule, not a nonterminal.
        /// </summary>
        internal static int IntegerNumberWithSignMinusIntegerNumber { get; private set; }
        /// <summary>
        /// The literal NULL constant, distinct from the IS NULL and IS NOT NULL predicates further
        /// down.
        /// </summary>
        internal static int ConstantNull { get; private set; }

        /// <summary>
        /// Nine comparison rules. Not-equal has two of them, one for the '&lt;' '&gt;' form and one
        /// for the '!' '=' form, so an inequality can arrive as either of two ids.
        /// </summary>
        internal static int ComparisonOperatorEqual { get; private set; }
        internal static int ComparisonOperatorNotEqual1 { get; private set; }
        internal static int ComparisonOperatorNotEqual2 { get; private set; }
        internal static int ComparisonOperatorGreater { get; private set; }
        internal static int ComparisonOperatorGreaterOrEqual { get; private set; }
        internal static int ComparisonOperatorNotGreater { get; private set; }
        internal static int ComparisonOperatorLess { get; private set; }
        internal static int ComparisonOperatorLessOrEqual { get; private set; }
        internal static int ComparisonOperatorNotLess { get; private set; }

        /// <summary>
        /// Predicate rules. LIKE comes in six forms, each with its own id: plain, with ESCAPE
        /// a_string, and with the ESCAPE clause wrapped in braces, each with or without NOT.
        /// </summary>
        internal static int PredicateAllExpressionComparisonOperatorAllExpression { get; private set; }
        internal static int PredicateAllExpressionLikeAllExpression { get; private set; }
        internal static int PredicateAllExpressionNotLikeAllExpression { get; private set; }
        internal static int PredicateAllExpressionLikeAllExpressionEscapeString { get; private set; }
        internal static int PredicateAllExpressionNotLikeAllExpressionOdbcEscapeString { get; private set; }
        internal static int PredicateAllExpressionLikeAllExpressionOdbcEscapeString { get; private set; }
        internal static int PredicateAllExpressionNotLikeAllExpressionEscapeString { get; private set; }
        internal static int PredicateAllExpressionBetweenAllExpressionAndAllExpression { get; private set; }
        /// <summary>
        /// From here to the one-expression TRY_CONVERT entry the ids are internal static fields
        /// rather than private-set properties, so any code in the assembly can assign them, not
        /// only Initialize.
        /// </summary>
        internal static int predicate__all_expression__NOT_BETWEEN__all_expression__AND__all_expression;
        /// <summary>
        /// IS NULL and IS NOT NULL take a single operand. IN and NOT IN take a parenthesized
        /// &lt;all_expression_list&gt;, whose elements are built by the list rules below.
        /// </summary>
        internal static int predicate__all_expression__IS_NULL;
        internal static int predicate__all_expression__IS_NOT_NULL;
        internal static int predicate__all_expression__IN__all_expression_list;
        internal static int predicate__all_expression__NOT_IN__all_expression_list;

        /// <summary>
        /// List rules come in pairs: a base rule for one element and a left-recursive rule that
        /// appends one more. A list of three names reduces the base rule once and the append rule
        /// twice.
        /// </summary>
        internal static int object_name_list__object_name;
        internal static int object_name_list__object_name_list__comma__object_name;

        internal static int all_expression_list__all_expression;
        internal static int all_expression_list__all_expression_list__comma__all_expression;
        /// <summary>
        /// Parameter lists have three rules: a single element, an element appended after a comma,
        /// and an element appended with no comma between them.
        /// </summary>
        internal static int expression_parameter_list__expression_parameter;
        internal static int expression_parameter_list__expression_parameter_list__expression_parameter;
        internal static int expression_parameter_list__expression_parameter_list__comma__expression_parameter;

        /// <summary>
        /// A call by name, either plain or followed by an OVER clause; both forms start with an
        /// &lt;object_name&gt; and its &lt;expression_parameters&gt;.
        /// </summary>
        internal static int qualified_function__object_name__expression_parameters;
        internal static int qualified_function__object_name__expression_parameters_over_clause;
        /// <summary>
        /// Here parenthesis is one terminal making up the whole parameter part. Other rules spell
        /// out ( and ) as separate symbols instead.
        /// </summary>
        internal static int expression_parameters__parenthesis;
        /// <summary>
        /// Case clause lists use the same base-plus-append pattern with no separator. The searched
        /// list serves the CASE forms that have no leading expression, and the other list serves
        /// the forms that do.
        /// </summary>
        internal static int case_when_then_searched_clause_list__case_when_then_searched_clause;
        internal static int case_when_then_searched_clause_list__case_when_then_searched_clause_list__case_when_then_searched_clause;
        internal static int case_when_then_clause_list__case_when_then_clause;
        internal static int case_when_then_clause_list__case_when_then_clause_list__case_when_then_clause;

        /// <summary>
        /// Four CASE forms: a leading &lt;all_expression&gt; followed by a
        /// &lt;case_when_then_clause_list&gt;, or a &lt;case_when_then_searched_clause_list&gt;
        /// with no leading expression. Each comes with or without ELSE.
        /// </summary>
        internal static int case_function__CASE__all_expression__case_when_then_clause_list__END;
        internal static int case_function__CASE__all_expression__case_when_then_clause_list__ELSE__all_expression__END;
        internal static int case_function__CASE__case_when_then_searched_clause_list__END;
        internal static int case_function__CASE__case_when_then_searched_clause_list__ELSE__all_expression__END;
        /// <summary>
        /// Type rules: a bare name, CURSOR, a name with precision and scale, or a name with a
        /// parenthesized inner name, optionally preceded by CONTENT or DOCUMENT.
        /// </summary>
        internal static int sql_type__object_name;
        internal static int sql_type__CURSOR;
        internal static int sql_type__object_name__sql_type_precision_scale;
        internal static int sql_type__object_name__object_name;
        internal static int sql_type__object_name__CONTENT__object_name;
        internal static int sql_type__object_name__DOCUMENT__object_name;
        /// <summary>
        /// One integer, or two comma-separated integers, inside parentheses. A type written with
        /// (10, 2) reduces the two-integer rule, and (50) reduces the one-integer rule.
        /// </summary>
        internal static int sql_type_precision_scale__integer_number;
        internal static int sql_type_precision_scale__integer_number__comma__integer_number;
        /// <summary>
        /// CAST puts the expression first and the type after AS, the reverse of the CONVERT rules
        /// below.
        /// </summary>
        internal static int cast_function__CAST__all_expression__AS__sql_type;

        /// <summary>
        /// Full-text rules. CONTAINS and FREETEXT have two forms each, with or without a language
        /// parameter. CONTAINSTABLE and FREETEXTTABLE take a leading &lt;object_name&gt; and have
        /// four forms each, adding an optional trailing integer_number.
        /// </summary>
        internal static int contains_function__CONTAINS__contains_column_parameter__comma__contains_search_parameter;
        internal static int contains_function__CONTAINS__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter;
        internal static int freetext_function__FREETEXT__contains_column_parameter__comma__contains_search_parameter;
        internal static int freetext_function__FREETEXT__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter;
        internal static int containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter;
        internal static int containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter;
        internal static int containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__integer_number;
        internal static int containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number;
        internal static int freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter;
        internal static int freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter;
        internal static int freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__integer_number;
        internal static int freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number;
        /// <summary>
        /// The column parameter has an id only for its &lt;object_name&gt; form.
        /// </summary>
        internal static int contains_column_parameter__object_name;

        /// <summary>
        /// Brace-wrapped call with fn; it takes an &lt;object_name_base&gt; rather than a full
        /// &lt;object_name&gt;.
        /// </summary>
        internal static int canonical_function__fn__object_name_base__expression_parameters;

        /// <summary>
        /// Rowset, LEFT and RIGHT rules each take one &lt;expression_parameters&gt; node after the
        /// keyword, so their arguments live in that node rather than in the rule.
        /// </summary>
        internal static int rowset_function__OPENQUERY__expression_parameters;
        internal static int rowset_function__OPENDATASOURCE__expression_parameters;
        internal static int left_function__LEFT__expression_parameters;
        internal static int right_function__RIGHT__expression_parameters;
        /// <summary>
        /// IDENTITY with only a type, or with a type and two signed integers. The signed integers
        /// may reduce through the negative-integer rule above.
        /// </summary>
        internal static int identity_function__IDENTITY__sql_type;
        internal static int identity_function__IDENTITY__sql_type__comma__integer_number_with_sign__comma__integer_number_with_sign;
        /// <summary>
        /// CONVERT with a type and one expression, or with a third expression after a further
        /// comma.
        /// </summary>
        internal static int convert_function__CONVERT__sql_type__comma__all_expression;
        internal static int convert_function__CONVERT__sql_type__comma__all_expression__comma__all_expression;

        /// <summary>
        /// Member access on a variable, by . or by ::, with the member name as an
        /// &lt;object_name_base&gt;.
        /// </summary>
        internal static int object_name_or_variable_ex__variable__punkt__object_name_base;
        internal static int object_name_or_variable_ex__variable__colon__colon__object_name_base;
        /// <summary>
        /// The remaining object_name forms: :: between a base and the rest of the name, and the
        /// identifier2 terminal before a name. With the three properties above, five object_name
        /// rules have ids.
        /// </summary>
        internal static int object_name__object_name_base__colon__colon__object_name;
        internal static int object_name__identifier2__object_name;

        /// <summary>
        /// TRY_CONVERT mirrors CONVERT. Its two-expression form on the next line is a private-set
        /// property again, while this one-expression form is a field.
        /// </summary>
        internal static int try_convert_function__TRY_CONVERT__sql_type__comma__all_expression;
        internal static int TryConvertFunctionTryConvertSqlTypeCommaAllExpressionCommaAllExpression { get; private set; }
        /// <summary>
        /// PARSE and TRY_PARSE both reduce to &lt;parse_function&gt;, so only these four ids tell
        /// the two keywords apart, and with or without USING a_string.
        /// </summary>
        internal static int ParseFunctionReduce { get; private set; }
        internal static int ParseFunctionWithCultureReduce { get; private set; }
        internal static int TryParseFunctionReduce { get; private set; }
        internal static int TryParseFunctionWithCultureReduce { get; private set; }
        /// <summary>
        /// IIF takes a search condition followed by two expressions.
        /// </summary>
        internal static int IifFunctionReduce { get; private set; }
        /// <summary>
        /// ORDER BY items: an expression with no direction, with ASC, or with DESC, followed by the
        /// base and append rules of the item list.
        /// </summary>
        internal static int OrderByExpression { get; private set; }
        internal static int OrderByExpressionAsc { get; private set; }
        internal static int OrderByExpressionDesc { get; private set; }
        internal static int OrderByExpressionList { get; private set; }
        internal static int OrderByExpressionList2 { get; private set; }
        /// <summary>
        /// Seven OVER forms. One is empty parenthesis. The other six combine a PARTITION BY list,
        /// an &lt;order_by_clause&gt; and a &lt;rows_or_range_clause&gt; in that order, and none of
        /// them has the frame clause alone.
        /// </summary>
        internal static int OverClauseWithPartition { get; private set; }
        internal static int OverClauseWithOrderBy { get; private set; }
        internal static int OverClause { get; private set; }
        internal static int OverClauseWithOrderByPartition { get; private set; }
        internal static int OverClauseWithPartitionRowsOrRange { get; private set; }
        internal static int OverClauseWithOrderByRowsOrRange { get; private set; }
        internal static int OverClauseWithOrderByPartitionRowsOrRange { get; private set; }
        /// <summary>
        /// ROWS or RANGE, each followed by a &lt;window_frame_extent&gt;.
        /// </summary>
        internal static int RowsOrRangeClauseRows { get; private set; }
        internal static int RowsOrRangeClauseRange { get; private set; }
        /// <summary>
        /// A frame extent is one bound or BETWEEN two bounds. For example, BETWEEN 2 PRECEDING AND
        /// CURRENT ROW reduces WindowFrameBoundIntegerPreceding, then WindowFrameBoundCurrentRow,
        /// then WindowFrameExtentBetween.
        /// </summary>
        internal static int WindowFrameExtent { get; private set; }
        internal static int WindowFrameExtentBetween { get; private set; }
        /// <summary>
        /// A bound is UNBOUNDED or an integer_number, each with PRECEDING or FOLLOWING, or else
        /// CURRENT ROW.
        /// </summary>
        internal static int WindowFrameBoundUnboundedPreceding { get; private set; }
        internal static int WindowFrameBoundIntegerPreceding { get; private set; }
        internal static int WindowFrameBoundCurrentRow { get; private set; }
        internal static int WindowFrameBoundUnboundedFollowing { get; private set; }
        internal static int WindowFrameBoundIntegerFollowing { get; private set; }
        /// <summary>
        /// NEXT VALUE FOR a name, optionally with an OVER clause.
        /// </summary>
        internal static int NextValueFor { get; private set; }
        internal static int NextValueForWithOverClause { get; private set; }
        /// <summary>
        /// PERCENTILE_DISC and PERCENTILE_CONT each have a form with and without a trailing OVER
        /// clause. WITHIN GROUP takes a single &lt;order_by_expression&gt;, not a list.
        /// </summary>
        internal static int PercentileDisc { get; private set; }
        internal static int PercentileDiscWithOverClause { get; private set; }
        internal static int PercentileCont { get; private set; }
        internal static int PercentileContWithOverClause { get; private set; }

        /// <summary>
        /// Function argument rules: a plain expression, an expression prefixed by ALL or DISTINCT,
        /// or the DEFAULT keyword alone.
        /// </summary>
        internal static int ExpressionParameterExpression { get; private set; }
        internal static int ExpressionParameterAllExpression { get; private set; }
        internal static int ExpressionParameterDistictExpression { get; private set; }
        internal static int ExpressionParameterDefault { get; private set; }

        /// <summary>
        /// Brace-wrapped literal rules keyed by ts, t, d and guid, each followed by a_string.
        /// </summary>
        internal static int OdbcDateTimeTimestamp { get; private set; }
        internal static int OdbcDateTimeTime { get; private set; }
        internal static int OdbcDateTimeDate { get; private set; }
        internal static int OdbcGuid { get; private set; }


        /// <summary>
        /// Fills the members from the rule table of the given grammar; it must run before any
        /// member is read, since until then all of them read 0. A second call with another grammar
        /// overwrites only the members whose rule text it finds, and the rest keep their earlier
        /// values.
        /// </summary>
        internal static void Initialize(Grammar grammar)
        {
            // Each pass fetches the table through GetRuleTable up to three times. The count, the
            // Index and the text are meant to belong to one rule, so every call has to return the
            // same table.
            for (int i = 0; i < grammar.GetRuleTable().Length; i++)
            {
                // The stored id is the rule's own Index, not the loop position i. If the rule at
                // position 5 reports Index 12, its member receives 12.
                int ruleIndex = grammar.GetRuleTable()[i].Index;
                // Matching uses the rule's full text with exact, case-sensitive string equality,
                // so the spacing between symbols must agree with what ToString produces. A rule
                // whose text matches no case is skipped. If two rules render to the same text, the
                // one later in the table wins.
                switch (grammar.GetRuleTable()[i].ToString())
                {
                    // Example: a rule with Index 7 whose text is '<expression> ::= - <expression>'
                    // takes the second case below and sets ExpressionMinusExpression to 7.
                    case "<expression> ::= + <expression>":
                        ExpressionPlusExpression = ruleIndex;
                        break;
                    case "<expression> ::= - <expression>":
                        ExpressionMinusExpression = ruleIndex;
                        break;
                    case "<expression> ::= ~ <expression>":
                        ExpressionNotExpression = ruleIndex;
                        break;
                    // Binary rule texts name the operator nonterminal, not the symbol. The symbol
                    // comes from a separate reduction matched by the operator cases that follow.
                    case "<mult_expression> ::= <expression> <mult_operator> <mult_expression>":
                        MultExpressionExpressionMultOperatorMultExpression = ruleIndex;
                        break;
                    case "<add_expression> ::= <mult_expression> <add_operator> <add_expression>":
                        AddExpressionMultExpressionAddOperatorAddExpression = ruleIndex;
                        break;
                    case "<all_expression> ::= <add_expression> <bitwise_operator> <all_expression>":
                        AllExpressionAddExpressionBitwiseOperatorAllExpression = ruleIndex;
                        break;
                    case "<mult_operator> ::= *":
                        MultOperatorMult = ruleIndex;
                        break;
                    case "<mult_operator> ::= /":
                        MultOperatorDivide = ruleIndex;
                        break;
                    case "<mult_operator> ::= %":
                        MultOperatorMod = ruleIndex;
                        break;
                    case "<add_operator> ::= +":
                        AddOperatorPlus = ruleIndex;
                        break;
                    case "<add_operator> ::= -":
                        AddOperatorMinus = ruleIndex;
                        break;
                    case "<bitwise_operator> ::= &":
                        BitwiseOperatorAnd = ruleIndex;
                        break;
                    case "<bitwise_operator> ::= |":
                        BitwiseOperatorOr = ruleIndex;
                        break;
                    case "<bitwise_operator> ::= ^":
                        BitwiseOperatorXor = ruleIndex;
                        break;
                    // A star here is a whole <object_name>, distinct from the * multiplication
                    // operator matched a few cases above because the left-hand side differs.
                    case "<object_name> ::= *":
                        ObjectNameStar = ruleIndex;
                        break;
                    case "<object_name> ::= . <object_name>":
                        ObjectNamePunktObjectName = ruleIndex;
                        break;
                    case "<object_name> ::= <object_name_base> . <object_name>":
                        ObjectNameBaseObjectNameBasePunktObjectName = ruleIndex;
                        break;
                    case "<all_search_condition> ::= <all_search_condition> OR <and_search_condition>":
                        AllSearchConditionAllSearchConditionOrAndSearchCondition = ruleIndex;
                        break;
                    case "<and_search_condition> ::= <and_search_condition> AND <not_search_condition>":
                        AndSearchConditionAndSearchConditionAndNotSearchCondition = ruleIndex;
                        break;
                    case "<not_search_condition> ::= NOT <not_search_condition>":
                        NotSearchConditionNotNotSearchCondition = ruleIndex;
                        break;
                    // integer_number has no angle brackets in this text because it is a terminal,
                    // and the case must keep it bare to match.
                    case "<integer_number_with_sign> ::= - integer_number":
                        IntegerNumberWithSignMinusIntegerNumber = ruleIndex;
                        break;
                    case "<constant> ::= NULL":
                        ConstantNull = ruleIndex;
                        break;
                    case "<comparison_operator> ::= =":
                        ComparisonOperatorEqual = ruleIndex;
                        break;
                    // Not-equal shows up as the two symbols '<' and '>' joined by a space, and in
                    // the next case as '!' and '='. Each form needs its own case.
                    case "<comparison_operator> ::= < >":
                        ComparisonOperatorNotEqual1 = ruleIndex;
                        break;
                    case "<comparison_operator> ::= ! =":
                        ComparisonOperatorNotEqual2 = ruleIndex;
                        break;
                    case "<comparison_operator> ::= >":
                        ComparisonOperatorGreater = ruleIndex;
                        break;
                    case "<comparison_operator> ::= > =":
                        ComparisonOperatorGreaterOrEqual = ruleIndex;
                        break;
                    case "<comparison_operator> ::= ! >":
                        ComparisonOperatorNotGreater = ruleIndex;
                        break;
                    case "<comparison_operator> ::= <":
                        ComparisonOperatorLess = ruleIndex;
                        break;
                    case "<comparison_operator> ::= < =":
                        ComparisonOperatorLessOrEqual = ruleIndex;
                        break;
                    // The negated comparisons '! <' and '! >' are bound to NotLess and NotGreater.
                    case "<comparison_operator> ::= ! <":
                        ComparisonOperatorNotLess = ruleIndex;
                        break;
                    case "<predicate> ::= <all_expression> <comparison_operator> <all_expression>":
                        PredicateAllExpressionComparisonOperatorAllExpression = ruleIndex;
                        break;
                    case "<predicate> ::= <all_expression> LIKE <all_expression>":
                        PredicateAllExpressionLikeAllExpression = ruleIndex;
                        break;
                    case "<predicate> ::= <all_expression> NOT LIKE <all_expression>":
                        PredicateAllExpressionNotLikeAllExpression = ruleIndex;
                        break;
                    // The four ESCAPE cases differ only in NOT and in braces around ESCAPE
                    // a_string; the braced ones go to the Odbc-named members.
                    case "<predicate> ::= <all_expression> LIKE <all_expression> ESCAPE a_string":
                        PredicateAllExpressionLikeAllExpressionEscapeString = ruleIndex;
                        break;
                    case "<predicate> ::= <all_expression> NOT LIKE <all_expression> { ESCAPE a_string }":
                        PredicateAllExpressionNotLikeAllExpressionOdbcEscapeString = ruleIndex;
                        break;
                    case "<predicate> ::= <all_expression> LIKE <all_expression> { ESCAPE a_string }":
                        PredicateAllExpressionLikeAllExpressionOdbcEscapeString = ruleIndex;
                        break;
                    case "<predicate> ::= <all_expression> NOT LIKE <all_expression> ESCAPE a_string":
                        PredicateAllExpressionNotLikeAllExpressionEscapeString = ruleIndex;
                        break;
                    case "<predicate> ::= <all_expression> BETWEEN <all_expression> AND <all_expression>":
                        PredicateAllExpressionBetweenAllExpressionAndAllExpression = ruleIndex;
                        break;
                    // From this case on, most targets are fields rather than properties, and they
                    // are assigned the same way.
                    case "<predicate> ::= <all_expression> NOT BETWEEN <all_expression> AND <all_expression>":
                        predicate__all_expression__NOT_BETWEEN__all_expression__AND__all_expression = ruleIndex;
                        break;
                    case "<predicate> ::= <all_expression> IS NULL":
                        predicate__all_expression__IS_NULL = ruleIndex;
                        break;
                    case "<predicate> ::= <all_expression> IS NOT NULL":
                        predicate__all_expression__IS_NOT_NULL = ruleIndex;
                        break;
                    case "<predicate> ::= <all_expression> IN ( <all_expression_list> )":
                        predicate__all_expression__IN__all_expression_list = ruleIndex;
                        break;
                    case "<predicate> ::= <all_expression> NOT IN ( <all_expression_list> )":
                        predicate__all_expression__NOT_IN__all_expression_list = ruleIndex;
                        break;
                    case "<object_name_list> ::= <object_name>":
                        object_name_list__object_name = ruleIndex;
                        break;
                    case "<object_name_list> ::= <object_name_list> , <object_name>":
                        object_name_list__object_name_list__comma__object_name = ruleIndex;
                        break;
                    case "<all_expression_list> ::= <all_expression>":
                        all_expression_list__all_expression = ruleIndex;
                        break;
                    case "<all_expression_list> ::= <all_expression_list> , <all_expression>":
                        all_expression_list__all_expression_list__comma__all_expression = ruleIndex;
                        break;
                    case "<expression_parameter_list> ::= <expression_parameter>":
                        expression_parameter_list__expression_parameter = ruleIndex;
                        break;
                    case "<expression_parameter_list> ::= <expression_parameter_list> <expression_parameter>":
                        expression_parameter_list__expression_parameter_list__expression_parameter = ruleIndex;
                        break;
                    case "<expression_parameter_list> ::= <expression_parameter_list> , <expression_parameter>":
                        expression_parameter_list__expression_parameter_list__comma__expression_parameter = ruleIndex;
                        break;
                    case "<qualified_function> ::= <object_name> <expression_parameters>":
                        qualified_function__object_name__expression_parameters = ruleIndex;
                        break;
                    case "<qualified_function> ::= <object_name> <expression_parameters> <over_clause>":
                        qualified_function__object_name__expression_parameters_over_clause = ruleIndex;
                        break;
                    // parenthesis is matched as one terminal here and in the OVER parenthesis
                    // rule, not as ( and ).
                    case "<expression_parameters> ::= parenthesis":
                        expression_parameters__parenthesis = ruleIndex;
                        break;
                    case "<case_when_then_searched_clause_list> ::= <case_when_then_searched_clause>":
                        case_when_then_searched_clause_list__case_when_then_searched_clause = ruleIndex;
                        break;
                    case "<case_when_then_searched_clause_list> ::= <case_when_then_searched_clause_list> <case_when_then_searched_clause>":
                        case_when_then_searched_clause_list__case_when_then_searched_clause_list__case_when_then_searched_clause = ruleIndex;
                        break;
                    case "<case_when_then_clause_list> ::= <case_when_then_clause>":
                        case_when_then_clause_list__case_when_then_clause = ruleIndex;
                        break;
                    case "<case_when_then_clause_list> ::= <case_when_then_clause_list> <case_when_then_clause>":
                        case_when_then_clause_list__case_when_then_clause_list__case_when_then_clause = ruleIndex;
                        break;
                    case "<case_function> ::= CASE <all_expression> <case_when_then_clause_list> END":
                        case_function__CASE__all_expression__case_when_then_clause_list__END = ruleIndex;
                        break;
                    case "<case_function> ::= CASE <all_expression> <case_when_then_clause_list> ELSE <all_expression> END":
                        case_function__CASE__all_expression__case_when_then_clause_list__ELSE__all_expression__END = ruleIndex;
                        break;
                    case "<case_function> ::= CASE <case_when_then_searched_clause_list> END":
                        case_function__CASE__case_when_then_searched_clause_list__END = ruleIndex;
                        break;
                    case "<case_function> ::= CASE <case_when_then_searched_clause_list> ELSE <all_expression> END":
                        case_function__CASE__case_when_then_searched_clause_list__ELSE__all_expression__END = ruleIndex;
                        break;
                    case "<sql_type> ::= <object_name>":
                        sql_type__object_name = ruleIndex;
                        break;
                    case "<sql_type> ::= CURSOR":
                        sql_type__CURSOR = ruleIndex;
                        break;
                    case "<sql_type> ::= <object_name> <sql_type_precision_scale>":
                        sql_type__object_name__sql_type_precision_scale = ruleIndex;
                        break;
                    // These three sql_type cases differ only in whether CONTENT or DOCUMENT
                    // precedes the inner <object_name>.
                    case "<sql_type> ::= <object_name> ( <object_name> )":
                        sql_type__object_name__object_name = ruleIndex;
                        break;
                    case "<sql_type> ::= <object_name> ( CONTENT <object_name> )":
                        sql_type__object_name__CONTENT__object_name = ruleIndex;
                        break;
                    case "<sql_type> ::= <object_name> ( DOCUMENT <object_name> )":
                        sql_type__object_name__DOCUMENT__object_name = ruleIndex;
                        break;
                    case "<sql_type_precision_scale> ::= ( integer_number )":
                        sql_type_precision_scale__integer_number = ruleIndex;
                        break;
                    case "<sql_type_precision_scale> ::= ( integer_number , integer_number )":
                        sql_type_precision_scale__integer_number__comma__integer_number = ruleIndex;
                        break;
                    case "<cast_function> ::= CAST ( <all_expression> AS <sql_type> )":
                        cast_function__CAST__all_expression__AS__sql_type = ruleIndex;
                        break;
                    case "<contains_function> ::= CONTAINS ( <contains_column_parameter> , <contains_search_parameter> )":
                        contains_function__CONTAINS__contains_column_parameter__comma__contains_search_parameter = ruleIndex;
                        break;
                    case "<contains_function> ::= CONTAINS ( <contains_column_parameter> , <contains_search_parameter> , <contains_language_parameter> )":
                        contains_function__CONTAINS__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter = ruleIndex;
                        break;
                    case "<freetext_function> ::= FREETEXT ( <contains_column_parameter> , <contains_search_parameter> )":
                        freetext_function__FREETEXT__contains_column_parameter__comma__contains_search_parameter = ruleIndex;
                        break;
                    case "<freetext_function> ::= FREETEXT ( <contains_column_parameter> , <contains_search_parameter> , <contains_language_parameter> )":
                        freetext_function__FREETEXT__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter = ruleIndex;
                        break;
                    case "<containstable_function> ::= CONTAINSTABLE ( <object_name> , <contains_column_parameter> , <contains_search_parameter> )":
                        containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter = ruleIndex;
                        break;
                    case "<containstable_function> ::= CONTAINSTABLE ( <object_name> , <contains_column_parameter> , <contains_search_parameter> , <contains_language_parameter> )":
                        containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter = ruleIndex;
                        break;
                    // The trailing integer_number can follow the search parameter directly or
                    // follow the language parameter. Each placement is a separate rule with its
                    // own member.
                    case "<containstable_function> ::= CONTAINSTABLE ( <object_name> , <contains_column_parameter> , <contains_search_parameter> , integer_number )":
                        containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__integer_number = ruleIndex;
                        break;
                    case "<containstable_function> ::= CONTAINSTABLE ( <object_name> , <contains_column_parameter> , <contains_search_parameter> , <contains_language_parameter> , integer_number )":
                        containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number = ruleIndex;
                        break;
                    case "<freetexttable_function> ::= FREETEXTTABLE ( <object_name> , <contains_column_parameter> , <contains_search_parameter> )":
                        freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter = ruleIndex;
                        break;
                    case "<freetexttable_function> ::= FREETEXTTABLE ( <object_name> , <contains_column_parameter> , <contains_search_parameter> , <contains_language_parameter> )":
                        freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter = ruleIndex;
                        break;
                    case "<freetexttable_function> ::= FREETEXTTABLE ( <object_name> , <contains_column_parameter> , <contains_search_parameter> , integer_number )":
                        freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__integer_number = ruleIndex;
                        break;
                    case "<freetexttable_function> ::= FREETEXTTABLE ( <object_name> , <contains_column_parameter> , <contains_search_parameter> , <contains_language_parameter> , integer_number )":
                        freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number = ruleIndex;
                        break;
                    case "<contains_column_parameter> ::= <object_name>":
                        contains_column_parameter__object_name = ruleIndex;
                        break;
                    // The text keeps the brace and fn as separate symbols, each followed by a
                    // space.
                    case "<canonical_function> ::= { fn <object_name_base> <expression_parameters> }":
                        canonical_function__fn__object_name_base__expression_parameters = ruleIndex;
                        break;
                    case "<rowset_function> ::= OPENQUERY <expression_parameters>":
                        rowset_function__OPENQUERY__expression_parameters = ruleIndex;
                        break;
                    case "<rowset_function> ::= OPENDATASOURCE <expression_parameters>":
                        rowset_function__OPENDATASOURCE__expression_parameters = ruleIndex;
                        break;
                    case "<left_function> ::= LEFT <expression_parameters>":
                        left_function__LEFT__expression_parameters = ruleIndex;
                        break;
                    case "<right_function> ::= RIGHT <expression_parameters>":
                        right_function__RIGHT__expression_parameters = ruleIndex;
                        break;
                    case "<identity_function> ::= IDENTITY ( <sql_type> )":
                        identity_function__IDENTITY__sql_type = ruleIndex;
                        break;
                    case "<identity_function> ::= IDENTITY ( <sql_type> , <integer_number_with_sign> , <integer_number_with_sign> )":
                        identity_function__IDENTITY__sql_type__comma__integer_number_with_sign__comma__integer_number_with_sign = ruleIndex;
                        break;
                    case "<convert_function> ::= CONVERT ( <sql_type> , <all_expression> )":
                        convert_function__CONVERT__sql_type__comma__all_expression = ruleIndex;
                        break;
                    case "<convert_function> ::= CONVERT ( <sql_type> , <all_expression> , <all_expression> )":
                        convert_function__CONVERT__sql_type__comma__all_expression__comma__all_expression = ruleIndex;
                        break;
                    case "<object_name_or_variable_ex> ::= variable . <object_name_base>":
                        object_name_or_variable_ex__variable__punkt__object_name_base = ruleIndex;
                        break;
                    // '::' is one symbol in these rule texts, unlike the two-symbol comparison
                    // operators above.
                    case "<object_name_or_variable_ex> ::= variable :: <object_name_base>":
                        object_name_or_variable_ex__variable__colon__colon__object_name_base = ruleIndex;
                        break;
                    case "<object_name> ::= <object_name_base> :: <object_name>":
                        object_name__object_name_base__colon__colon__object_name = ruleIndex;
                        break;
                    case "<object_name> ::= identifier2 <object_name>":
                        object_name__identifier2__object_name = ruleIndex;
                        break;
                    case "<try_convert_function> ::= TRY_CONVERT ( <sql_type> , <all_expression> )":
                        try_convert_function__TRY_CONVERT__sql_type__comma__all_expression = ruleIndex;
                        break;
                    case "<try_convert_function> ::= TRY_CONVERT ( <sql_type> , <all_expression> , <all_expression> )":
                        // The two-expression TRY_CONVERT form is a property, while its
                        // one-expression sibling above is a field; both are set the same way.
                        TryConvertFunctionTryConvertSqlTypeCommaAllExpressionCommaAllExpression = ruleIndex;
                        break;
                    case "<parse_function> ::= PARSE ( <all_expression> AS <sql_type> )":
                        ParseFunctionReduce = ruleIndex;
                        break;
                    case "<parse_function> ::= PARSE ( <all_expression> AS <sql_type> USING a_string )":
                        ParseFunctionWithCultureReduce = ruleIndex;
                        break;
                    // TRY_PARSE rules share the <parse_function> left-hand side with PARSE, so
                    // only the keyword in the text tells them apart.
                    case "<parse_function> ::= TRY_PARSE ( <all_expression> AS <sql_type> )":
                        TryParseFunctionReduce = ruleIndex;
                        break;
                    case "<parse_function> ::= TRY_PARSE ( <all_expression> AS <sql_type> USING a_string )":
                        TryParseFunctionWithCultureReduce = ruleIndex;
                        break;
                    case "<iif_function> ::= IIF ( <all_search_condition> , <all_expression> , <all_expression> )":
                        IifFunctionReduce = ruleIndex;
                        break;
                    case "<order_by_expression> ::= <all_expression>":
                        OrderByExpression = ruleIndex;
                        break;
                    case "<order_by_expression> ::= <all_expression> ASC":
                        OrderByExpressionAsc = ruleIndex;
                        break;
                    case "<order_by_expression> ::= <all_expression> DESC":
                        OrderByExpressionDesc = ruleIndex;
                        break;
                    case "<order_by_expression_list> ::= <order_by_expression>":
                        OrderByExpressionList = ruleIndex;
                        break;
                    case "<order_by_expression_list> ::= <order_by_expression_list> , <order_by_expression>":
                        OrderByExpressionList2 = ruleIndex;
                        break;
                    case "<over_clause> ::= OVER ( PARTITION BY <all_expression_list> )":
                        OverClauseWithPartition = ruleIndex;
                        break;
                    case "<over_clause> ::= OVER ( <order_by_clause> )":
                        OverClauseWithOrderBy = ruleIndex;
                        break;
                    // The empty OVER form; OverClause is the only member of this group with no
                    // partition, order or frame part.
                    case "<over_clause> ::= OVER parenthesis":
                        OverClause = ruleIndex;
                        break;
                    case "<over_clause> ::= OVER ( PARTITION BY <all_expression_list> <order_by_clause> )":
                        OverClauseWithOrderByPartition = ruleIndex;
                        break;
                    case "<over_clause> ::= OVER ( PARTITION BY <all_expression_list> <rows_or_range_clause> )":
                        OverClauseWithPartitionRowsOrRange = ruleIndex;
                        break;
                    case "<over_clause> ::= OVER ( <order_by_clause> <rows_or_range_clause> )":
                        OverClauseWithOrderByRowsOrRange = ruleIndex;
                        break;
                    // The full OVER form needs PARTITION BY, <order_by_clause> and
                    // <rows_or_range_clause> in that order. A rule listing them in any other order
                    // matches no case.
                    case "<over_clause> ::= OVER ( PARTITION BY <all_expression_list> <order_by_clause> <rows_or_range_clause> )":
                        OverClauseWithOrderByPartitionRowsOrRange = ruleIndex;
                        break;
                    case "<rows_or_range_clause> ::= ROWS <window_frame_extent>":
                        RowsOrRangeClauseRows = ruleIndex;
                        break;
                    case "<rows_or_range_clause> ::= RANGE <window_frame_extent>":
                        RowsOrRangeClauseRange = ruleIndex;
                        break;
                    case "<window_frame_extent> ::= <window_frame_bound>":
                        WindowFrameExtent = ruleIndex;
                        break;
                    case "<window_frame_extent> ::= BETWEEN <window_frame_bound> AND <window_frame_bound>":
                        WindowFrameExtentBetween = ruleIndex;
                        break;
                    case "<window_frame_bound> ::= UNBOUNDED PRECEDING":
                        WindowFrameBoundUnboundedPreceding = ruleIndex;
                        break;
                    // integer_number is a terminal here, so the bound's offset is a token of the
                    // rule, not a child nonterminal.
                    case "<window_frame_bound> ::= integer_number PRECEDING":
                        WindowFrameBoundIntegerPreceding = ruleIndex;
                        break;
                    case "<window_frame_bound> ::= CURRENT ROW":
                        WindowFrameBoundCurrentRow = ruleIndex;
                        break;
                    case "<window_frame_bound> ::= UNBOUNDED FOLLOWING":
                        WindowFrameBoundUnboundedFollowing = ruleIndex;
                        break;
                    case "<window_frame_bound> ::= integer_number FOLLOWING":
                        WindowFrameBoundIntegerFollowing = ruleIndex;
                        break;
                    case "<next_value_for_function> ::= NEXT VALUE FOR <object_name>":
                        NextValueFor = ruleIndex;
                        break;
                    case "<next_value_for_function> ::= NEXT VALUE FOR <object_name> <over_clause>":
                        NextValueForWithOverClause = ruleIndex;
                        break;
                    // The percentile cases differ only in the keyword and the trailing
                    // <over_clause>.
                    case "<percentile_disc_function> ::= PERCENTILE_DISC ( <all_expression> ) WITHIN GROUP ( ORDER BY <order_by_expression> )":
                        PercentileDisc = ruleIndex;
                        break;
                    case "<percentile_disc_function> ::= PERCENTILE_DISC ( <all_expression> ) WITHIN GROUP ( ORDER BY <order_by_expression> ) <over_clause>":
                        PercentileDiscWithOverClause = ruleIndex;
                        break;
                    case "<percentile_cont_function> ::= PERCENTILE_CONT ( <all_expression> ) WITHIN GROUP ( ORDER BY <order_by_expression> )":
                        PercentileCont = ruleIndex;
                        break;
                    case "<percentile_cont_function> ::= PERCENTILE_CONT ( <all_expression> ) WITHIN GROUP ( ORDER BY <order_by_expression> ) <over_clause>":
                        PercentileContWithOverClause = ruleIndex;
                        break;
                    case "<expression_parameter> ::= <all_expression>":
                        ExpressionParameterExpression = ruleIndex;
                        break;
                    case "<expression_parameter> ::= ALL <all_expression>":
                        ExpressionParameterAllExpression = ruleIndex;
                        break;
                    // Assigns ExpressionParameterDistictExpression, the member for the DISTINCT
                    // form.
                    case "<expression_parameter> ::= DISTINCT <all_expression>":
                        ExpressionParameterDistictExpression = ruleIndex;
                        break;
                    case "<expression_parameter> ::= DEFAULT":
                        ExpressionParameterDefault = ruleIndex;
                        break;
                    // Each brace-wrapped literal case starts with '{' and a short keyword before
                    // a_string; ts, t and d pick the Timestamp, Time and Date members.
                    case "<odbc_datetime> ::= { ts a_string }":
                        OdbcDateTimeTimestamp = ruleIndex;
                        break;
                    case "<odbc_datetime> ::= { t a_string }":
                        OdbcDateTimeTime = ruleIndex;
                        break;
                    case "<odbc_datetime> ::= { d a_string }":
                        OdbcDateTimeDate = ruleIndex;
                        break;
                    // Last case, the guid form. A rule whose text reaches past every case leaves
                    // all members as they were.
                    case "<odbc_guid> ::= { guid a_string }":
                        OdbcGuid = ruleIndex;
                        break;
                }
            }
        }
    }
}
