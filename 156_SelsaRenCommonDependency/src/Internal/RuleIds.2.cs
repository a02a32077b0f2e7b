/*
 * Maps the text of grammar productions to the numeric rule indexes of a loaded Grammar, so other
 * code can compare a rule number against named values instead of against production text.
 * Initialize walks the grammar's rule table once, turns each entry into text with ToString, and
 * when that text equals one of the fixed production literals stores the entry's Index in the
 * matching static field. The fields are then read either directly, for those declared internal, or
 * through read-only properties over the private ones. Initialize has to run before any value is
 * read, because until then every field holds zero.
 */
namespace SelsaRen.Common.Dependency.Internal
{
    using SelsaRen.Common.GrammarParser;

    /// <summary>
    /// Static holder of rule numbers for expression operators, object names, search conditions,
    /// comparisons, predicates, built-in function forms, window clauses and the braced datetime and
    /// guid literals. It parses no input itself; it only records which rule index belongs to which
    /// production. Because the fields are static, one grammar's numbers are shared by every caller
    /// in the process, and a second Initialize call with another grammar overwrites each number
    /// whose production text it finds while leaving the others as they were.
    /// </summary>
    internal static class RuleIds
    {
        /// <summary>
        /// The private fields from here through the predicate group are reached only through the
        /// same-named properties further down; each receives the Index of one production in
        /// Initialize and otherwise keeps the default value zero.
        /// </summary>
        private static int s_expressionPlusExpression;
        private static int s_expressionMinusExpression;
        private static int s_expressionNotExpression;
        /// <summary>
        /// One binary production per nonterminal level: mult_expression over expression,
        /// add_expression over mult_expression, all_expression over add_expression. Each is
        /// right-recursive, with the same nonterminal after the operator as on the left side, and
        /// the actual operator symbol is told apart by the operator fields that follow.
        /// </summary>
        private static int s_multExpressionExpressionMultOperatorMultExpression;
        private static int s_addExpressionMultExpressionAddOperatorAddExpression;
        private static int s_allExpressionAddExpressionBitwiseOperatorAllExpression;
        /// <summary>
        /// One field per operator symbol: *, / and % under mult_operator, + and - under
        /// add_operator, and &amp;, | and ^ under bitwise_operator, so each alternative has its own
        /// number.
        /// </summary>
        private static int s_multOperatorMult;
        private static int s_multOperatorDivide;
        private static int s_multOperatorMod;
        private static int s_addOperatorPlus;
        private static int s_addOperatorMinus;
        private static int s_bitwiseOperatorAnd;
        private static int s_bitwiseOperatorOr;
        private static int s_bitwiseOperatorXor;
        /// <summary>
        /// Three object_name alternatives: a lone *, a name led by a dot, and an object_name_base
        /// followed by a dot and a further object_name; the last one recurses, so a name with
        /// several dotted parts uses the same rule once per dot.
        /// </summary>
        private static int s_objectNameStar;
        private static int s_objectNamePunktObjectName;
        private static int s_objectNameBaseObjectNameBasePunktObjectName;
        /// <summary>
        /// Left-recursive OR and AND productions plus the prefix NOT production; a condition with
        /// two ORs reduces through the OR rule twice.
        /// </summary>
        private static int s_allSearchConditionAllSearchConditionOrAndSearchCondition;
        private static int s_andSearchConditionAndSearchConditionAndNotSearchCondition;
        private static int s_notSearchConditionNotNotSearchCondition;
        /// <summary>
        /// Only the negative alternative of integer_number_with_sign and only the NULL alternative
        /// of constant are recorded; other alternatives of those nonterminals have no field here.
        /// </summary>
        private static int s_integerNumberWithSignMinusIntegerNumber;
        private static int s_constantNull;
        /// <summary>
        /// Nine comparison operator alternatives. NotEqual1 and NotEqual2 are separate numbers for
        /// the two inequality spellings, &lt; &gt; and ! =, so a test for inequality has to accept
        /// both; NotGreater and NotLess stand for ! &gt; and ! &lt;.
        /// </summary>
        private static int s_comparisonOperatorEqual;
        private static int s_comparisonOperatorNotEqual1;
        private static int s_comparisonOperatorNotEqual2;
        private static int s_comparisonOperatorGreater;
        private static int s_comparisonOperatorGreaterOrEqual;
        private static int s_comparisonOperatorNotGreater;
        private static int s_comparisonOperatorLess;
        private static int s_comparisonOperatorLessOrEqual;
        private static int s_comparisonOperatorNotLess;
        /// <summary>
        /// Predicate alternatives split by keyword: a plain comparison, LIKE and NOT LIKE each in
        /// three variants (no escape, ESCAPE a_string, and that escape wrapped in braces), and
        /// BETWEEN. The remaining predicate forms follow as internal fields.
        /// </summary>
        private static int s_predicateAllExpressionComparisonOperatorAllExpression;
        private static int s_predicateAllExpressionLikeAllExpression;
        private static int s_predicateAllExpressionNotLikeAllExpression;
        private static int s_predicateAllExpressionLikeAllExpressionEscapeString;
        private static int s_predicateAllExpressionNotLikeAllExpressionEscapeString;
        private static int s_predicateAllExpressionLikeAllExpressionOdbcEscapeString;
        private static int s_predicateAllExpressionNotLikeAllExpressionOdbcEscapeString;
        private static int s_predicateAllExpressionBetweenAllExpressionAndAllExpression;
        /// <summary>
        /// From here to the one-expression TRY_CONVERT field the numbers are internal fields with
        /// no property, read directly by other code in the assembly; Initialize sets them exactly
        /// as it sets the private ones.
        /// </summary>
        internal static int predicate__all_expression__NOT_BETWEEN__all_expression__AND__all_expression;
        internal static int predicate__all_expression__IS_NULL;
        internal static int predicate__all_expression__IS_NOT_NULL;
        /// <summary>
        /// all_expression_list is left-recursive: a list of three values reduces once by the
        /// single-item rule and twice by the comma rule. The IN and NOT IN predicates refer to such
        /// a list.
        /// </summary>
        internal static int all_expression_list__all_expression;
        internal static int all_expression_list__all_expression_list__comma__all_expression;
        internal static int predicate__all_expression__IN__all_expression_list;
        internal static int predicate__all_expression__NOT_IN__all_expression_list;
        /// <summary>
        /// Three expression_parameter_list forms: one parameter, a list followed by a parameter
        /// with no separator, and a list followed by a comma and a parameter. The last two are
        /// separate numbers, so code walking a list has to handle both.
        /// </summary>
        internal static int expression_parameter_list__expression_parameter;
        internal static int expression_parameter_list__expression_parameter_list__expression_parameter;
        internal static int expression_parameter_list__expression_parameter_list__comma__expression_parameter;
        /// <summary>
        /// A function call by object_name with its parameter group, with and without a trailing
        /// over_clause; expression_parameters__parenthesis is the alternative whose whole body is
        /// the terminal parenthesis.
        /// </summary>
        internal static int qualified_function__object_name__expression_parameters;
        internal static int qualified_function__object_name__expression_parameters_over_clause;
        internal static int expression_parameters__parenthesis;
        /// <summary>
        /// The simple CASE form, with a value after CASE, and the searched form each have their own
        /// left-recursive clause list, and case_function has four numbers from simple or searched
        /// combined with or without ELSE. A simple CASE with two WHEN branches and an ELSE reduces
        /// its list once by the single-clause rule, once by the list-plus-clause rule, and ends
        /// with the simple ELSE variant.
        /// </summary>
        internal static int case_when_then_clause_list__case_when_then_clause;
        internal static int case_when_then_clause_list__case_when_then_clause_list__case_when_then_clause;
        internal static int case_when_then_searched_clause_list__case_when_then_searched_clause;
        internal static int case_when_then_searched_clause_list__case_when_then_searched_clause_list__case_when_then_searched_clause;
        internal static int case_function__CASE__all_expression__case_when_then_clause_list__END;
        internal static int case_function__CASE__all_expression__case_when_then_clause_list__ELSE__all_expression__END;
        internal static int case_function__CASE__case_when_then_searched_clause_list__END;
        internal static int case_function__CASE__case_when_then_searched_clause_list__ELSE__all_expression__END;
        /// <summary>
        /// Six sql_type forms: a bare name, CURSOR, a name with a precision group, and a name
        /// followed by a parenthesised name, optionally led by CONTENT or DOCUMENT. The precision
        /// group holds one integer or two separated by a comma, as in (10, 2), which reduces by the
        /// two-integer rule.
        /// </summary>
        internal static int sql_type__object_name;
        internal static int sql_type__CURSOR;
        internal static int sql_type__object_name__sql_type_precision_scale;
        internal static int sql_type__object_name__object_name;
        internal static int sql_type__object_name__CONTENT__object_name;
        internal static int sql_type__object_name__DOCUMENT__object_name;
        internal static int sql_type_precision_scale__integer_number;
        internal static int sql_type_precision_scale__integer_number__comma__integer_number;
        /// <summary>
        /// CAST takes an expression and a target sql_type. The CONTAINS and FREETEXT fields after
        /// it differ only by whether a language parameter follows the column and search parameters.
        /// </summary>
        internal static int cast_function__CAST__all_expression__AS__sql_type;
        internal static int contains_function__CONTAINS__contains_column_parameter__comma__contains_search_parameter;
        internal static int contains_function__CONTAINS__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter;
        internal static int freetext_function__FREETEXT__contains_column_parameter__comma__contains_search_parameter;
        internal static int freetext_function__FREETEXT__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter;
        /// <summary>
        /// CONTAINSTABLE and FREETEXTTABLE each have four numbers: after the object name, column
        /// and search parameters there is nothing more, a language parameter, an integer_number, or
        /// a language parameter and then an integer_number, in that order.
        /// </summary>
        internal static int containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter;
        internal static int containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter;
        internal static int containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__integer_number;
        internal static int containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number;
        internal static int freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter;
        internal static int freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter;
        internal static int freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__integer_number;
        internal static int freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number;
        /// <summary>
        /// contains_column_parameter is recorded only for its object_name alternative.
        /// </summary>
        internal static int contains_column_parameter__object_name;
        /// <summary>
        /// The braced fn form wraps an object_name_base and its parameters; OPENQUERY,
        /// OPENDATASOURCE, LEFT and RIGHT are each a keyword followed directly by
        /// expression_parameters.
        /// </summary>
        internal static int canonical_function__fn__object_name_base__expression_parameters;
        internal static int rowset_function__OPENQUERY__expression_parameters;
        internal static int rowset_function__OPENDATASOURCE__expression_parameters;
        internal static int left_function__LEFT__expression_parameters;
        internal static int right_function__RIGHT__expression_parameters;
        /// <summary>
        /// IDENTITY has a form with only a type and a form adding two signed integers; the
        /// object_name_list fields declared between them belong to a separate left-recursive list
        /// of names.
        /// </summary>
        internal static int identity_function__IDENTITY__sql_type;
        internal static int object_name_list__object_name;
        internal static int object_name_list__object_name_list__comma__object_name;
        internal static int identity_function__IDENTITY__sql_type__comma__integer_number_with_sign__comma__integer_number_with_sign;
        /// <summary>
        /// CONVERT puts the sql_type first and takes one or two expressions after it, giving two
        /// numbers.
        /// </summary>
        internal static int convert_function__CONVERT__sql_type__comma__all_expression;
        internal static int convert_function__CONVERT__sql_type__comma__all_expression__comma__all_expression;
        /// <summary>
        /// Names reached from a variable by a dot or by ::, and object names built with :: or led
        /// by the identifier2 terminal; these add to the dotted object_name forms above.
        /// </summary>
        internal static int object_name_or_variable_ex__variable__punkt__object_name_base;
        internal static int object_name_or_variable_ex__variable__colon__colon__object_name_base;
        internal static int object_name__object_name_base__colon__colon__object_name;
        internal static int object_name__identifier2__object_name;
        /// <summary>
        /// Only the two-expression TRY_CONVERT number, on the next line, is a private field with a
        /// property; this one-expression number is read as a field.
        /// </summary>
        internal static int try_convert_function__TRY_CONVERT__sql_type__comma__all_expression;
        /// <summary>
        /// Private fields again from here to the end, each exposed by a property below: the
        /// two-expression TRY_CONVERT, PARSE and TRY_PARSE with and without USING, IIF, ORDER BY
        /// items and lists, OVER and window frames, NEXT VALUE FOR, the percentile functions,
        /// expression parameters and the braced literals.
        /// </summary>
        private static int s_tryConvertFunctionTryConvertSqlTypeCommaAllExpressionCommaAllExpression;
        private static int s_parseFunctionReduce;
        private static int s_parseFunctionWithCultureReduce;
        private static int s_tryParseFunctionReduce;
        private static int s_tryParseFunctionWithCultureReduce;
        private static int s_iifFunctionReduce;
        /// <summary>
        /// order_by_expression_list uses List for the single-item rule and List2 for the
        /// list-comma-item rule; an ordering over three expressions reduces once by the first and
        /// twice by the second.
        /// </summary>
        private static int s_orderByExpressionList;
        private static int s_orderByExpressionList2;
        private static int s_orderByExpression;
        private static int s_orderByExpressionAsc;
        private static int s_orderByExpressionDesc;
        /// <summary>
        /// Seven OVER forms. OverClause is OVER followed by the parenthesis terminal; the others
        /// combine PARTITION BY, an order_by_clause and a rows_or_range_clause, which appear in
        /// that order whenever they are present.
        /// </summary>
        private static int s_overClause;
        private static int s_overClauseWithPartition;
        private static int s_overClauseWithOrderBy;
        private static int s_overClauseWithOrderByPartition;
        private static int s_overClauseWithPartitionRowsOrRange;
        private static int s_overClauseWithOrderByRowsOrRange;
        private static int s_overClauseWithOrderByPartitionRowsOrRange;
        /// <summary>
        /// ROWS and RANGE each wrap a window_frame_extent, which is either one bound or BETWEEN two
        /// bounds.
        /// </summary>
        private static int s_rowsOrRangeClauseRows;
        private static int s_rowsOrRangeClauseRange;
        private static int s_windowFrameExtent;
        private static int s_windowFrameExtentBetween;
        /// <summary>
        /// Five bounds: UNBOUNDED or an integer_number, each with PRECEDING or FOLLOWING, plus
        /// CURRENT ROW.
        /// </summary>
        private static int s_windowFrameBoundUnboundedPreceding;
        private static int s_windowFrameBoundIntegerPreceding;
        private static int s_windowFrameBoundCurrentRow;
        private static int s_windowFrameBoundUnboundedFollowing;
        private static int s_windowFrameBoundIntegerFollowing;
        /// <summary>
        /// NEXT VALUE FOR and the two percentile functions each come with and without a trailing
        /// over_clause, two numbers apiece; both percentile forms require WITHIN GROUP with ORDER
        /// BY a single order_by_expression.
        /// </summary>
        private static int s_nextValueFor;
        private static int s_nextValueForWithOverClause;
        private static int s_percentileDisc;
        private static int s_percentileDiscWithOverClause;
        private static int s_percentileCont;
        private static int s_percentileContWithOverClause;
        /// <summary>
        /// expression_parameter is a plain expression, an expression led by ALL or DISTINCT, or the
        /// DEFAULT keyword; the DISTINCT field and its property are both spelled Distict.
        /// </summary>
        private static int s_expressionParameterExpression;
        private static int s_expressionParameterAllExpression;
        private static int s_expressionParameterDistictExpression;
        private static int s_expressionParameterDefault;
        /// <summary>
        /// Braced literals: ts, t and d followed by a string give the three datetime forms, and
        /// guid followed by a string the guid form.
        /// </summary>
        private static int s_odbcDateTimeTimestamp;
        private static int s_odbcDateTimeTime;
        private static int s_odbcDateTimeDate;
        private static int s_odbcGuid;

        /// <summary>
        /// Read-only views of the private fields. Each getter returns whatever Initialize last
        /// stored, or zero if it has not run or found no matching production, and does no lookup of
        /// its own.
        /// </summary>
        internal static int PercentileContWithOverClause
        {
            get { return s_percentileContWithOverClause; }
        }

        internal static int PercentileCont
        {
            get { return s_percentileCont; }
        }

        internal static int PercentileDiscWithOverClause
        {
            get { return s_percentileDiscWithOverClause; }
        }

        internal static int PercentileDisc
        {
            get { return s_percentileDisc; }
        }

        /// <summary>
        /// NextValueFor and NextValueForWithOverClause are distinct numbers, so a test for NEXT
        /// VALUE FOR that should ignore the over_clause must compare against both.
        /// </summary>
        internal static int NextValueForWithOverClause
        {
            get { return s_nextValueForWithOverClause; }
        }

        internal static int NextValueFor
        {
            get { return s_nextValueFor; }
        }

        /// <summary>
        /// Bound numbers separate PRECEDING from FOLLOWING and UNBOUNDED from integer_number. A
        /// bound written 3 FOLLOWING reduces by WindowFrameBoundIntegerFollowing; the 3 itself is a
        /// child of that rule and not part of this number.
        /// </summary>
        internal static int WindowFrameBoundIntegerFollowing
        {
            get { return s_windowFrameBoundIntegerFollowing; }
        }

        internal static int WindowFrameBoundUnboundedFollowing
        {
            get { return s_windowFrameBoundUnboundedFollowing; }
        }

        internal static int WindowFrameBoundCurrentRow
        {
            get { return s_windowFrameBoundCurrentRow; }
        }

        internal static int WindowFrameBoundIntegerPreceding
        {
            get { return s_windowFrameBoundIntegerPreceding; }
        }

        internal static int WindowFrameBoundUnboundedPreceding
        {
            get { return s_windowFrameBoundUnboundedPreceding; }
        }

        /// <summary>
        /// A frame written BETWEEN UNBOUNDED PRECEDING AND CURRENT ROW reduces its extent by
        /// WindowFrameExtentBetween and its two bounds by WindowFrameBoundUnboundedPreceding and
        /// WindowFrameBoundCurrentRow; a frame with a single bound uses WindowFrameExtent instead.
        /// </summary>
        internal static int WindowFrameExtentBetween
        {
            get { return s_windowFrameExtentBetween; }
        }

        internal static int WindowFrameExtent
        {
            get { return s_windowFrameExtent; }
        }

        internal static int RowsOrRangeClauseRange
        {
            get { return s_rowsOrRangeClauseRange; }
        }

        internal static int RowsOrRangeClauseRows
        {
            get { return s_rowsOrRangeClauseRows; }
        }

        /// <summary>
        /// These names list OrderBy before Partition, but the productions behind the
        /// OrderByPartition numbers write PARTITION BY first and the order_by_clause after it; the
        /// production text in Initialize is what decides each number.
        /// </summary>
        internal static int OverClauseWithOrderByPartitionRowsOrRange
        {
            get { return s_overClauseWithOrderByPartitionRowsOrRange; }
        }

        internal static int OverClauseWithOrderByRowsOrRange
        {
            get { return s_overClauseWithOrderByRowsOrRange; }
        }

        internal static int OverClauseWithPartitionRowsOrRange
        {
            get { return s_overClauseWithPartitionRowsOrRange; }
        }

        internal static int OverClauseWithOrderByPartition
        {
            get { return s_overClauseWithOrderByPartition; }
        }

        internal static int OverClauseWithOrderBy
        {
            get { return s_overClauseWithOrderBy; }
        }

        internal static int OverClauseWithPartition
        {
            get { return s_overClauseWithPartition; }
        }

        internal static int OverClause
        {
            get { return s_overClause; }
        }

        /// <summary>
        /// ASC and DESC have their own numbers, while an item with no direction maps to
        /// OrderByExpression, so code reading a sort direction has three cases to handle.
        /// </summary>
        internal static int OrderByExpressionDesc
        {
            get { return s_orderByExpressionDesc; }
        }

        internal static int OrderByExpressionAsc
        {
            get { return s_orderByExpressionAsc; }
        }

        internal static int OrderByExpression
        {
            get { return s_orderByExpression; }
        }

        internal static int OrderByExpressionList2
        {
            get { return s_orderByExpressionList2; }
        }

        internal static int OrderByExpressionList
        {
            get { return s_orderByExpressionList; }
        }

        /// <summary>
        /// IIF takes an all_search_condition rather than an all_expression as its first argument,
        /// so its first child is a condition subtree, followed by two expressions.
        /// </summary>
        internal static int IifFunctionReduce
        {
            get { return s_iifFunctionReduce; }
        }

        /// <summary>
        /// PARSE and TRY_PARSE each have a form with USING a_string and one without, giving four
        /// numbers; code handling a keyword regardless of USING has to check both of its numbers.
        /// </summary>
        internal static int TryParseFunctionWithCultureReduce
        {
            get { return s_tryParseFunctionWithCultureReduce; }
        }

        internal static int TryParseFunctionReduce
        {
            get { return s_tryParseFunctionReduce; }
        }

        internal static int ParseFunctionWithCultureReduce
        {
            get { return s_parseFunctionWithCultureReduce; }
        }

        internal static int ParseFunctionReduce
        {
            get { return s_parseFunctionReduce; }
        }

        
        /// <summary>
        /// The two-expression TRY_CONVERT is read through this property while the one-expression
        /// form stays an internal field, so the two forms are reached in different ways.
        /// </summary>
        internal static int TryConvertFunctionTryConvertSqlTypeCommaAllExpressionCommaAllExpression
        {
            get { return s_tryConvertFunctionTryConvertSqlTypeCommaAllExpressionCommaAllExpression; }
        }

        /// <summary>
        /// Four expression_parameter numbers; an argument written with DISTINCT reduces by
        /// ExpressionParameterDistictExpression, while an ordinary argument uses
        /// ExpressionParameterExpression.
        /// </summary>
        internal static int ExpressionParameterExpression
        {
            get { return s_expressionParameterExpression; }
        }

        internal static int ExpressionParameterAllExpression
        {
            get { return s_expressionParameterAllExpression; }
        }

        internal static int ExpressionParameterDistictExpression
        {
            get { return s_expressionParameterDistictExpression; }
        }

        internal static int ExpressionParameterDefault
        {
            get { return s_expressionParameterDefault; }
        }

        /// <summary>
        /// The three datetime numbers differ only by the letter after the opening brace: ts, t or
        /// d.
        /// </summary>
        internal static int OdbcDateTimeTimestamp
        {
            get { return s_odbcDateTimeTimestamp; }
        }

        internal static int OdbcDateTimeTime
        {
            get { return s_odbcDateTimeTime; }
        }

        internal static int OdbcDateTimeDate
        {
            get { return s_odbcDateTimeDate; }
        }

        internal static int OdbcGuid
        {
            get { return s_odbcGuid; }
        }

        /// <summary>
        /// Six LIKE numbers come from negation crossed with three escape styles. The braced ESCAPE
        /// forms are separate from the bare ESCAPE forms, so code that needs the escape string must
        /// look at four of these numbers.
        /// </summary>
        internal static int PredicateAllExpressionLikeAllExpression
        {
            get { return s_predicateAllExpressionLikeAllExpression; }
        }

        internal static int PredicateAllExpressionNotLikeAllExpression
        {
            get { return s_predicateAllExpressionNotLikeAllExpression; }
        }

        internal static int PredicateAllExpressionLikeAllExpressionEscapeString
        {
            get { return s_predicateAllExpressionLikeAllExpressionEscapeString; }
        }

        internal static int PredicateAllExpressionNotLikeAllExpressionEscapeString
        {
            get { return s_predicateAllExpressionNotLikeAllExpressionEscapeString; }
        }

        internal static int PredicateAllExpressionBetweenAllExpressionAndAllExpression
        {
            get { return s_predicateAllExpressionBetweenAllExpressionAndAllExpression; }
        }

        internal static int PredicateAllExpressionLikeAllExpressionOdbcEscapeString
        {
            get { return s_predicateAllExpressionLikeAllExpressionOdbcEscapeString; }
        }

        internal static int PredicateAllExpressionNotLikeAllExpressionOdbcEscapeString
        {
            get { return s_predicateAllExpressionNotLikeAllExpressionOdbcEscapeString; }
        }

        /// <summary>
        /// This number says only that two expressions are joined by a comparison_operator; which
        /// operator it is comes from the comparison operator numbers below, one per spelling.
        /// </summary>
        internal static int PredicateAllExpressionComparisonOperatorAllExpression
        {
            get { return s_predicateAllExpressionComparisonOperatorAllExpression; }
        }

        internal static int ComparisonOperatorNotLess
        {
            get { return s_comparisonOperatorNotLess; }
        }
        internal static int ComparisonOperatorLessOrEqual
        {
            get { return s_comparisonOperatorLessOrEqual; }
        }
        internal static int ComparisonOperatorLess
        {
            get { return s_comparisonOperatorLess; }
        }
        internal static int ComparisonOperatorNotGreater
        {
            get { return s_comparisonOperatorNotGreater; }
        }
        internal static int ComparisonOperatorGreaterOrEqual
        {
            get { return s_comparisonOperatorGreaterOrEqual; }
        }
        internal static int ComparisonOperatorGreater
        {
            get { return s_comparisonOperatorGreater; }
        }
        /// <summary>
        /// NotEqual2 holds the ! = spelling and NotEqual1 the &lt; &gt; spelling, following the
        /// literals in Initialize.
        /// </summary>
        internal static int ComparisonOperatorNotEqual2
        {
            get { return s_comparisonOperatorNotEqual2; }
        }
        
        internal static int ComparisonOperatorNotEqual1
        {
            get { return s_comparisonOperatorNotEqual1; }
        }

        internal static int ComparisonOperatorEqual
        {
            get { return s_comparisonOperatorEqual; }
        }

        /// <summary>
        /// NULL written as a constant, distinct from the IS NULL and IS NOT NULL predicate numbers
        /// kept as internal fields.
        /// </summary>
        internal static int ConstantNull
        {
            get { return s_constantNull; }
        }

        internal static int IntegerNumberWithSignMinusIntegerNumber
        {
            get { return s_integerNumberWithSignMinusIntegerNumber; }
        }

        /// <summary>
        /// AND and OR are left-recursive, so a chain a AND b AND c reduces by the AND number twice,
        /// the first time joining a and b; NOT is prefix and recurses to its right.
        /// </summary>
        internal static int NotSearchConditionNotNotSearchCondition
        {
            get { return s_notSearchConditionNotNotSearchCondition; }
        }

        internal static int AndSearchConditionAndSearchConditionAndNotSearchCondition
        {
            get { return s_andSearchConditionAndSearchConditionAndNotSearchCondition; }
        }

        internal static int AllSearchConditionAllSearchConditionOrAndSearchCondition
        {
            get { return s_allSearchConditionAllSearchConditionOrAndSearchCondition; }
        }

        /// <summary>
        /// ObjectNamePunktObjectName is the form starting with a dot,
        /// ObjectNameBaseObjectNameBasePunktObjectName the form with a base name before the dot,
        /// and ObjectNameStar the lone *.
        /// </summary>
        internal static int ObjectNameBaseObjectNameBasePunktObjectName
        {
            get { return s_objectNameBaseObjectNameBasePunktObjectName; }
        }

        internal static int ObjectNamePunktObjectName
        {
            get { return s_objectNamePunktObjectName; }
        }

        internal static int ObjectNameStar
        {
            get { return s_objectNameStar; }
        }
      
        /// <summary>
        /// One number per operator symbol; the binary expression numbers after them give the shape
        /// of a two-operand expression, and the operator nonterminal inside it carries one of
        /// these.
        /// </summary>
        internal static int BitwiseOperatorXor
        {
            get { return s_bitwiseOperatorXor; }
        }

        internal static int BitwiseOperatorOr
        {
            get { return s_bitwiseOperatorOr; }
        }

        internal static int BitwiseOperatorAnd
        {
            get { return s_bitwiseOperatorAnd; }
        }

        internal static int AddOperatorPlus
        {
            get { return s_addOperatorPlus; }
        }

        internal static int AddOperatorMinus
        {
            get { return s_addOperatorMinus; }
        }

        internal static int MultOperatorMod
        {
            get { return s_multOperatorMod; }
        }

        internal static int MultOperatorDivide
        {
            get { return s_multOperatorDivide; }
        }

        internal static int MultOperatorMult
        {
            get { return s_multOperatorMult; }
        }

        /// <summary>
        /// Because each binary production is right-recursive, 1 - 2 - 3 forms 1 - (2 - 3):
        /// AddExpressionMultExpressionAddOperatorAddExpression is used twice, the inner use
        /// covering 2 - 3.
        /// </summary>
        internal static int AllExpressionAddExpressionBitwiseOperatorAllExpression
        {
            get { return s_allExpressionAddExpressionBitwiseOperatorAllExpression; }
        }

        internal static int AddExpressionMultExpressionAddOperatorAddExpression
        {
            get { return s_addExpressionMultExpressionAddOperatorAddExpression; }
        }

        internal static int MultExpressionExpressionMultOperatorMultExpression
        {
            get { return s_multExpressionExpressionMultOperatorMultExpression; }
        }

        /// <summary>
        /// Prefix +, - and ~ on an expression each have their own number, separate from the binary
        /// add_operator numbers that share the + and - symbols.
        /// </summary>
        internal static int ExpressionNotExpression
        {
            get { return s_expressionNotExpression; }
        }
        
        internal static int ExpressionMinusExpression
        {
            get { return s_expressionMinusExpression; }
        }

        internal static int ExpressionPlusExpression
        {
            get { return s_expressionPlusExpression; }
        }

        /// <summary>
        /// Compares the text of every rule table entry with the fixed production literals and, on a
        /// match, stores the entry's Index, not its loop position i, into the single field for that
        /// production. Entries matching nothing are skipped, and literals missing from the grammar
        /// leave their fields unchanged; if two entries give the same text, the later one wins. For
        /// example, an entry with Index 42 whose text is &lt;mult_operator&gt; ::= % sets
        /// s_multOperatorMod to 42, so MultOperatorMod returns 42 afterwards.
        /// </summary>
        internal static void Initialize(Grammar grammar)
        {
            // Runs once per rule entry; an empty table leaves every field as it was.
            for (int i = 0; i < grammar.GetRuleTable().Length; i++)
            {
                int index = grammar.GetRuleTable()[i].Index;
                // A C# switch on a string compares ordinally and case-sensitively, so each literal
                // must equal the entry's text exactly: nonterminals in angle brackets, terminals
                // bare, every symbol separated by one space, which is why the two-character
                // operators appear as < >, ! = and > =.
                switch (grammar.GetRuleTable()[i].ToString())
                {
                    // Unary forms: prefix +, - and ~ applied to an expression.
                    case "<expression> ::= + <expression>":
                        s_expressionPlusExpression = index;
                        break;
                    case "<expression> ::= - <expression>":
                        s_expressionMinusExpression = index;
                        break;
                    case "<expression> ::= ~ <expression>":
                        s_expressionNotExpression = index;
                        break;
                    
                    // Binary shapes, one per nonterminal level, each right-recursive.
                    case "<mult_expression> ::= <expression> <mult_operator> <mult_expression>":
						s_multExpressionExpressionMultOperatorMultExpression = index;
                        break;
                    case "<add_expression> ::= <mult_expression> <add_operator> <add_expression>":
						s_addExpressionMultExpressionAddOperatorAddExpression = index;
                        break;
                    case "<all_expression> ::= <add_expression> <bitwise_operator> <all_expression>":
						s_allExpressionAddExpressionBitwiseOperatorAllExpression = index;
                        break;
                   
                    // Operator alternatives, one symbol per case.
                    case "<mult_operator> ::= *":
                        s_multOperatorMult = index;
                        break;
                    case "<mult_operator> ::= /":
                        s_multOperatorDivide = index;
                        break;
                    case "<mult_operator> ::= %":
                        s_multOperatorMod = index;
                        break;
                   
                    case "<add_operator> ::= +":
                        s_addOperatorPlus = index;
                        break;
                    case "<add_operator> ::= -":
                        s_addOperatorMinus = index;
                        break;
                   
                    case "<bitwise_operator> ::= &":
                        s_bitwiseOperatorAnd = index;
                        break;
                    case "<bitwise_operator> ::= |":
                        s_bitwiseOperatorOr = index;
                        break;
                    case "<bitwise_operator> ::= ^":
                        s_bitwiseOperatorXor = index;
                        break;
                    // Object name alternatives; the dot and the base name are separate symbols in
                    // the text.
                    case "<object_name> ::= *":
                        s_objectNameStar = index;
                        break;
                    case "<object_name> ::= . <object_name>":
                        s_objectNamePunktObjectName = index;
                        break;
                    case "<object_name> ::= <object_name_base> . <object_name>":
                        s_objectNameBaseObjectNameBasePunktObjectName = index;
                        break;
                    // OR and AND recurse on the left, NOT on the right.
                    case "<all_search_condition> ::= <all_search_condition> OR <and_search_condition>":
                        s_allSearchConditionAllSearchConditionOrAndSearchCondition = index;
                        break;
                    case "<and_search_condition> ::= <and_search_condition> AND <not_search_condition>":
                        s_andSearchConditionAndSearchConditionAndNotSearchCondition = index;
                        break;
                    case "<not_search_condition> ::= NOT <not_search_condition>":
                        s_notSearchConditionNotNotSearchCondition = index;
                        break;
                    // integer_number has no angle brackets here, so the literal spells it as a
                    // bare terminal.
                    case "<integer_number_with_sign> ::= - integer_number":
                        s_integerNumberWithSignMinusIntegerNumber = index;
                        break;
                    case "<constant> ::= NULL":
                        s_constantNull = index;
                        break;
                    // Comparison operators; two-character spellings are written as two symbols
                    // separated by a space.
                    case "<comparison_operator> ::= =":
                        s_comparisonOperatorEqual = index;
                        break;
                    case "<comparison_operator> ::= < >":
                        s_comparisonOperatorNotEqual1 = index;
                        break;
                    case "<comparison_operator> ::= ! =":
                        s_comparisonOperatorNotEqual2 = index;
                        break;
                    case "<comparison_operator> ::= >":
                        s_comparisonOperatorGreater = index;
                        break;
                    case "<comparison_operator> ::= > =":
                        s_comparisonOperatorGreaterOrEqual = index;
                        break;
                    case "<comparison_operator> ::= ! >":
                        s_comparisonOperatorNotGreater = index;
                        break;
                    case "<comparison_operator> ::= <":
                        s_comparisonOperatorLess = index;
                        break;
                    case "<comparison_operator> ::= < =":
                        s_comparisonOperatorLessOrEqual = index;
                        break;
                    case "<comparison_operator> ::= ! <":
                        s_comparisonOperatorNotLess = index;
                        break;
                    // LIKE predicates; the braced variants carry { and } as their own symbols
                    // around ESCAPE a_string, and case order does not matter because each literal
                    // matches only its exact text.
                    case "<predicate> ::= <all_expression> <comparison_operator> <all_expression>":
						s_predicateAllExpressionComparisonOperatorAllExpression = index;
                        break;
                    case "<predicate> ::= <all_expression> LIKE <all_expression>":
                        s_predicateAllExpressionLikeAllExpression = index;
                        break;
                    case "<predicate> ::= <all_expression> NOT LIKE <all_expression>":
                        s_predicateAllExpressionNotLikeAllExpression = index;
                        break;
                    case "<predicate> ::= <all_expression> LIKE <all_expression> ESCAPE a_string":
                        s_predicateAllExpressionLikeAllExpressionEscapeString = index;
                        break;
                    case "<predicate> ::= <all_expression> NOT LIKE <all_expression> { ESCAPE a_string }":
                        s_predicateAllExpressionNotLikeAllExpressionOdbcEscapeString = index;
                        break;
                    case "<predicate> ::= <all_expression> LIKE <all_expression> { ESCAPE a_string }":
                        s_predicateAllExpressionLikeAllExpressionOdbcEscapeString = index;
                        break;
                    case "<predicate> ::= <all_expression> NOT LIKE <all_expression> ESCAPE a_string":
                        s_predicateAllExpressionNotLikeAllExpressionEscapeString = index;
                        break;
                    // BETWEEN and NOT BETWEEN both use AND as a terminal between the bounds.
                    case "<predicate> ::= <all_expression> BETWEEN <all_expression> AND <all_expression>":
                        s_predicateAllExpressionBetweenAllExpressionAndAllExpression = index;
                        break;
                    case "<predicate> ::= <all_expression> NOT BETWEEN <all_expression> AND <all_expression>":
                        predicate__all_expression__NOT_BETWEEN__all_expression__AND__all_expression = index;
                        break;
                    // IS NULL and IS NOT NULL are written as separate keywords after the
                    // expression.
                    case "<predicate> ::= <all_expression> IS NULL":
                        predicate__all_expression__IS_NULL = index;
                        break;
                    case "<predicate> ::= <all_expression> IS NOT NULL":
                        predicate__all_expression__IS_NOT_NULL = index;
                        break;
                    // The IN literals include the parentheses around the list as separate
                    // terminals.
                    case "<predicate> ::= <all_expression> IN ( <all_expression_list> )":
                        predicate__all_expression__IN__all_expression_list = index;
                        break;
                    case "<predicate> ::= <all_expression> NOT IN ( <all_expression_list> )":
                        predicate__all_expression__NOT_IN__all_expression_list = index;
                        break;

                    // Left-recursive lists: the single-item rule first, then the list-comma-item
                    // rule.
                    case "<object_name_list> ::= <object_name>":
                        object_name_list__object_name = index;
                        break;
                    case "<object_name_list> ::= <object_name_list> , <object_name>":
                        object_name_list__object_name_list__comma__object_name = index;
                        break;
                    case "<all_expression_list> ::= <all_expression>":
                        all_expression_list__all_expression = index;
                        break;
                    case "<all_expression_list> ::= <all_expression_list> , <all_expression>":
                        all_expression_list__all_expression_list__comma__all_expression = index;
                        break;
                    
                    // The middle expression_parameter_list literal has no comma between the list
                    // and the parameter.
                    case "<expression_parameter_list> ::= <expression_parameter>":
                        expression_parameter_list__expression_parameter = index;
                        break;
                    case "<expression_parameter_list> ::= <expression_parameter_list> <expression_parameter>":
                        expression_parameter_list__expression_parameter_list__expression_parameter = index;
                        break;
                    case "<expression_parameter_list> ::= <expression_parameter_list> , <expression_parameter>":
                        expression_parameter_list__expression_parameter_list__comma__expression_parameter = index;
                        break;
                    // Qualified calls with and without an over_clause, and the parenthesis-only
                    // parameter group.
                    case "<qualified_function> ::= <object_name> <expression_parameters>":
                        qualified_function__object_name__expression_parameters = index;
                        break;
                    case "<qualified_function> ::= <object_name> <expression_parameters> <over_clause>":
                        qualified_function__object_name__expression_parameters_over_clause = index;
                        break;
                    case "<expression_parameters> ::= parenthesis":
                        expression_parameters__parenthesis = index;
                        break;
                    // Searched and simple clause lists, each with a single-clause rule and a
                    // list-plus-clause rule.
                    case "<case_when_then_searched_clause_list> ::= <case_when_then_searched_clause>":
                        case_when_then_searched_clause_list__case_when_then_searched_clause = index;
                        break;
                    case "<case_when_then_searched_clause_list> ::= <case_when_then_searched_clause_list> <case_when_then_searched_clause>":
                        case_when_then_searched_clause_list__case_when_then_searched_clause_list__case_when_then_searched_clause = index;
                        break;
                    case "<case_when_then_clause_list> ::= <case_when_then_clause>":
                        case_when_then_clause_list__case_when_then_clause = index;
                        break;
                    case "<case_when_then_clause_list> ::= <case_when_then_clause_list> <case_when_then_clause>":
                        case_when_then_clause_list__case_when_then_clause_list__case_when_then_clause = index;
                        break;
                    // Four CASE forms: simple or searched, each with or without ELSE before END.
                    case "<case_function> ::= CASE <all_expression> <case_when_then_clause_list> END":
                        case_function__CASE__all_expression__case_when_then_clause_list__END = index;
                        break;
                    case "<case_function> ::= CASE <all_expression> <case_when_then_clause_list> ELSE <all_expression> END":
                        case_function__CASE__all_expression__case_when_then_clause_list__ELSE__all_expression__END = index;
                        break;
                    case "<case_function> ::= CASE <case_when_then_searched_clause_list> END":
                        case_function__CASE__case_when_then_searched_clause_list__END = index;
                        break;
                    case "<case_function> ::= CASE <case_when_then_searched_clause_list> ELSE <all_expression> END":
                        case_function__CASE__case_when_then_searched_clause_list__ELSE__all_expression__END = index;
                        break;
                    // sql_type alternatives, including the CONTENT and DOCUMENT forms inside
                    // parentheses.
                    case "<sql_type> ::= <object_name>":
                        sql_type__object_name = index;
                        break;
                    case "<sql_type> ::= CURSOR":
                        sql_type__CURSOR = index;
                        break;
                    case "<sql_type> ::= <object_name> <sql_type_precision_scale>":
                        sql_type__object_name__sql_type_precision_scale = index;
                        break;
                    case "<sql_type> ::= <object_name> ( <object_name> )":
                        sql_type__object_name__object_name = index;
                        break;
                    case "<sql_type> ::= <object_name> ( CONTENT <object_name> )":
                        sql_type__object_name__CONTENT__object_name = index;
                        break;
                    case "<sql_type> ::= <object_name> ( DOCUMENT <object_name> )":
                        sql_type__object_name__DOCUMENT__object_name = index;
                        break;
                    // Precision groups with one or two integer_number terminals.
                    case "<sql_type_precision_scale> ::= ( integer_number )":
                        sql_type_precision_scale__integer_number = index;
                        break;
                    case "<sql_type_precision_scale> ::= ( integer_number , integer_number )":
                        sql_type_precision_scale__integer_number__comma__integer_number = index;
                        break;
                    // CAST places AS between the expression and the sql_type.
                    case "<cast_function> ::= CAST ( <all_expression> AS <sql_type> )":
                        cast_function__CAST__all_expression__AS__sql_type = index;
                        break;
                    // CONTAINS and FREETEXT with and without a language parameter.
                    case "<contains_function> ::= CONTAINS ( <contains_column_parameter> , <contains_search_parameter> )":
                        contains_function__CONTAINS__contains_column_parameter__comma__contains_search_parameter = index;
                        break;
                    case "<contains_function> ::= CONTAINS ( <contains_column_parameter> , <contains_search_parameter> , <contains_language_parameter> )":
                        contains_function__CONTAINS__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter = index;
                        break;
                    case "<freetext_function> ::= FREETEXT ( <contains_column_parameter> , <contains_search_parameter> )":
                        freetext_function__FREETEXT__contains_column_parameter__comma__contains_search_parameter = index;
                        break;
                    case "<freetext_function> ::= FREETEXT ( <contains_column_parameter> , <contains_search_parameter> , <contains_language_parameter> )":
                        freetext_function__FREETEXT__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter = index;
                        break;
                    // Table forms; the optional integer_number always comes last, after any
                    // language parameter.
                    case "<containstable_function> ::= CONTAINSTABLE ( <object_name> , <contains_column_parameter> , <contains_search_parameter> )":
                        containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter = index;
                        break;
                    case "<containstable_function> ::= CONTAINSTABLE ( <object_name> , <contains_column_parameter> , <contains_search_parameter> , <contains_language_parameter> )":
                        containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter = index;
                        break;
                    case "<containstable_function> ::= CONTAINSTABLE ( <object_name> , <contains_column_parameter> , <contains_search_parameter> , integer_number )":
                        containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__integer_number = index;
                        break;
                    case "<containstable_function> ::= CONTAINSTABLE ( <object_name> , <contains_column_parameter> , <contains_search_parameter> , <contains_language_parameter> , integer_number )":
                        containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number = index;
                        break;
                    case "<freetexttable_function> ::= FREETEXTTABLE ( <object_name> , <contains_column_parameter> , <contains_search_parameter> )":
                        freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter = index;
                        break;
                    case "<freetexttable_function> ::= FREETEXTTABLE ( <object_name> , <contains_column_parameter> , <contains_search_parameter> , <contains_language_parameter> )":
                        freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter = index;
                        break;
                    case "<freetexttable_function> ::= FREETEXTTABLE ( <object_name> , <contains_column_parameter> , <contains_search_parameter> , integer_number )":
                        freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__integer_number = index;
                        break;
                    case "<freetexttable_function> ::= FREETEXTTABLE ( <object_name> , <contains_column_parameter> , <contains_search_parameter> , <contains_language_parameter> , integer_number )":
                        freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number = index;
                        break;
                    case "<contains_column_parameter> ::= <object_name>":
                        contains_column_parameter__object_name = index;
                        break;
                    // The fn literal starts with { and fn as separate terminals and ends with }.
                    case "<canonical_function> ::= { fn <object_name_base> <expression_parameters> }":
                        canonical_function__fn__object_name_base__expression_parameters = index;
                        break;
                    // Rowset, LEFT and RIGHT forms: a keyword directly followed by its parameter
                    // group.
                    case "<rowset_function> ::= OPENQUERY <expression_parameters>":
                        rowset_function__OPENQUERY__expression_parameters = index;
                        break;
                    case "<rowset_function> ::= OPENDATASOURCE <expression_parameters>":
                        rowset_function__OPENDATASOURCE__expression_parameters = index;
                        break;
                    case "<left_function> ::= LEFT <expression_parameters>":
                        left_function__LEFT__expression_parameters = index;
                        break;
                    case "<right_function> ::= RIGHT <expression_parameters>":
                        right_function__RIGHT__expression_parameters = index;
                        break;
                    // IDENTITY with a type alone or with two signed integers after it.
                    case "<identity_function> ::= IDENTITY ( <sql_type> )":
                        identity_function__IDENTITY__sql_type = index;
                        break;
                    case "<identity_function> ::= IDENTITY ( <sql_type> , <integer_number_with_sign> , <integer_number_with_sign> )":
                        identity_function__IDENTITY__sql_type__comma__integer_number_with_sign__comma__integer_number_with_sign = index;
                        break;
                    // CONVERT with one or two expressions after the type.
                    case "<convert_function> ::= CONVERT ( <sql_type> , <all_expression> )":
                        convert_function__CONVERT__sql_type__comma__all_expression = index;
                        break;
                    case "<convert_function> ::= CONVERT ( <sql_type> , <all_expression> , <all_expression> )":
                        convert_function__CONVERT__sql_type__comma__all_expression__comma__all_expression = index;
                        break;
                    // Forms using a variable, and object names using :: or the identifier2
                    // terminal.
                    case "<object_name_or_variable_ex> ::= variable . <object_name_base>":
                        object_name_or_variable_ex__variable__punkt__object_name_base = index;
                        break;
                    case "<object_name_or_variable_ex> ::= variable :: <object_name_base>":
                        object_name_or_variable_ex__variable__colon__colon__object_name_base = index;
                        break;
                    case "<object_name> ::= <object_name_base> :: <object_name>":
                        object_name__object_name_base__colon__colon__object_name = index;
                        break;
                    case "<object_name> ::= identifier2 <object_name>":
                        object_name__identifier2__object_name = index;
                        break;
                    // TRY_CONVERT with one or two expressions; only the second goes to a private
                    // field.
                    case "<try_convert_function> ::= TRY_CONVERT ( <sql_type> , <all_expression> )":
                        try_convert_function__TRY_CONVERT__sql_type__comma__all_expression = index;
                        break;
                    case "<try_convert_function> ::= TRY_CONVERT ( <sql_type> , <all_expression> , <all_expression> )":
                        s_tryConvertFunctionTryConvertSqlTypeCommaAllExpressionCommaAllExpression = index;
                        break;
                    // All four literals use the nonterminal <parse_function>, including the
                    // TRY_PARSE forms, so the four numbers are alternatives of one nonterminal.
                    case "<parse_function> ::= PARSE ( <all_expression> AS <sql_type> )":
                        s_parseFunctionReduce = index;
                        break;
                    case "<parse_function> ::= PARSE ( <all_expression> AS <sql_type> USING a_string )":
                        s_parseFunctionWithCultureReduce = index;
                        break;
                    case "<parse_function> ::= TRY_PARSE ( <all_expression> AS <sql_type> )":
                        s_tryParseFunctionReduce = index;
                        break;
                    case "<parse_function> ::= TRY_PARSE ( <all_expression> AS <sql_type> USING a_string )":
                        s_tryParseFunctionWithCultureReduce = index;
                        break;
                    // IIF takes a search condition and then two expressions.
                    case "<iif_function> ::= IIF ( <all_search_condition> , <all_expression> , <all_expression> )":
                        s_iifFunctionReduce = index;
                        break;
                    // ORDER BY items and lists.
                    case "<order_by_expression> ::= <all_expression>":
                        s_orderByExpression = index;
                        break;
                    case "<order_by_expression> ::= <all_expression> ASC":
                        s_orderByExpressionAsc = index;
                        break;
                    case "<order_by_expression> ::= <all_expression> DESC":
                        s_orderByExpressionDesc = index;
                        break;
                    case "<order_by_expression_list> ::= <order_by_expression>":
                        s_orderByExpressionList = index;
                        break;
                    case "<order_by_expression_list> ::= <order_by_expression_list> , <order_by_expression>":
                        s_orderByExpressionList2 = index;
                        break;
                    // OVER forms; the parenthesis-only form is written with the parenthesis
                    // terminal instead of ( and ).
                    case "<over_clause> ::= OVER ( PARTITION BY <all_expression_list> )":
                        s_overClauseWithPartition = index;
                        break;
                    case "<over_clause> ::= OVER ( <order_by_clause> )":
                        s_overClauseWithOrderBy = index;
                        break;
                    case "<over_clause> ::= OVER parenthesis":
                        s_overClause = index;
                        break;
                    case "<over_clause> ::= OVER ( PARTITION BY <all_expression_list> <order_by_clause> )":
                        s_overClauseWithOrderByPartition = index;
                        break;
                    case "<over_clause> ::= OVER ( PARTITION BY <all_expression_list> <rows_or_range_clause> )":
                        s_overClauseWithPartitionRowsOrRange = index;
                        break;
                    case "<over_clause> ::= OVER ( <order_by_clause> <rows_or_range_clause> )":
                        s_overClauseWithOrderByRowsOrRange = index;
                        break;
                    case "<over_clause> ::= OVER ( PARTITION BY <all_expression_list> <order_by_clause> <rows_or_range_clause> )":
                        s_overClauseWithOrderByPartitionRowsOrRange = index;
                        break;
                    // ROWS and RANGE frames, and frames with one bound or with BETWEEN two bounds.
                    case "<rows_or_range_clause> ::= ROWS <window_frame_extent>":
                        s_rowsOrRangeClauseRows = index;
                        break;
                    case "<rows_or_range_clause> ::= RANGE <window_frame_extent>":
                        s_rowsOrRangeClauseRange = index;
                        break;
                    case "<window_frame_extent> ::= <window_frame_bound>":
                        s_windowFrameExtent = index;
                        break;
                    case "<window_frame_extent> ::= BETWEEN <window_frame_bound> AND <window_frame_bound>":
                        s_windowFrameExtentBetween = index;
                        break;
                    // Window frame bounds, each written as two keywords or an integer_number plus
                    // a keyword.
                    case "<window_frame_bound> ::= UNBOUNDED PRECEDING":
                        s_windowFrameBoundUnboundedPreceding = index;
                        break;
                    case "<window_frame_bound> ::= integer_number PRECEDING":
                        s_windowFrameBoundIntegerPreceding = index;
                        break;
                    case "<window_frame_bound> ::= CURRENT ROW":
                        s_windowFrameBoundCurrentRow = index;
                        break;
                    case "<window_frame_bound> ::= UNBOUNDED FOLLOWING":
                        s_windowFrameBoundUnboundedFollowing = index;
                        break;
                    case "<window_frame_bound> ::= integer_number FOLLOWING":
                        s_windowFrameBoundIntegerFollowing = index;
                        break;
                    // NEXT VALUE FOR with and without a trailing over_clause.
                    case "<next_value_for_function> ::= NEXT VALUE FOR <object_name>":
                        s_nextValueFor = index;
                        break;
                    case "<next_value_for_function> ::= NEXT VALUE FOR <object_name> <over_clause>":
                        s_nextValueForWithOverClause = index;
                        break;
                    // Percentile functions; the over_clause variants add <over_clause> after the
                    // closing parenthesis of WITHIN GROUP.
                    case "<percentile_disc_function> ::= PERCENTILE_DISC ( <all_expression> ) WITHIN GROUP ( ORDER BY <order_by_expression> )":
                        s_percentileDisc = index;
                        break;
                    case "<percentile_disc_function> ::= PERCENTILE_DISC ( <all_expression> ) WITHIN GROUP ( ORDER BY <order_by_expression> ) <over_clause>":
                        s_percentileDiscWithOverClause = index;
                        break;
                    case "<percentile_cont_function> ::= PERCENTILE_CONT ( <all_expression> ) WITHIN GROUP ( ORDER BY <order_by_expression> )":
                        s_percentileCont = index;
                        break;
                    case "<percentile_cont_function> ::= PERCENTILE_CONT ( <all_expression> ) WITHIN GROUP ( ORDER BY <order_by_expression> ) <over_clause>":
                        s_percentileContWithOverClause = index;
                        break;
                    // expression_parameter alternatives: plain, ALL, DISTINCT and DEFAULT.
                    case "<expression_parameter> ::= <all_expression>":
                        s_expressionParameterExpression = index;
                        break;
                    case "<expression_parameter> ::= ALL <all_expression>":
                        s_expressionParameterAllExpression = index;
                        break;
                    case "<expression_parameter> ::= DISTINCT <all_expression>":
                        s_expressionParameterDistictExpression = index;
                        break;
                    case "<expression_parameter> ::= DEFAULT":
                        s_expressionParameterDefault = index;
                        break;
                    // Braced datetime literals keyed by ts, t or d.
                    case "<odbc_datetime> ::= { ts a_string }":
                        s_odbcDateTimeTimestamp = index;
                        break;
                    case "<odbc_datetime> ::= { t a_string }":
                        s_odbcDateTimeTime = index;
                        break;
                    case "<odbc_datetime> ::= { d a_string }":
                        s_odbcDateTimeDate = index;
                        break;
                    // The last case; there is no default branch, so any rule text not listed here
                    // falls through the switch and leaves every field untouched.
                    case "<odbc_guid> ::= { guid a_string }":
                        s_odbcGuid = index;
                        break;
                }
            }
        }
    }
}
