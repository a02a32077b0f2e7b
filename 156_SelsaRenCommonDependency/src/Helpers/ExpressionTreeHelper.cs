/*
 * Turns a script into an expression tree by driving a grammar parser and building nodes from its
 * callbacks, in the manner of a shift-reduce evaluator. InitializeActions fills two lookup tables,
 * one keyed by token symbol index and one by grammar rule index. CreateExpressionTree then hooks
 * TokenActionHandler and ReductionActionHandler into the parser. As tokens are read and rules
 * reduced, those handlers push and pop nodes on a shared static node stack, an operator-text stack
 * and a counter stack. When parsing ends, the single remaining node is the root. All three stacks
 * are static, so each parse runs on state shared by every caller of the class.
 */
namespace SelsaRen.Common.Dependency.Helpers
{
    using SelsaRen.Common.Dependency.Internal;
    using GrammarParser;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using System.Globalization;
    using System.Linq;

    /// <summary>
    /// Every member is static and the tree is built purely as a side effect of parser callbacks. A
    /// handler for a rule can assume that the handlers for that rule's sub-parts have already run
    /// and left their nodes on the stack, in source order from bottom to top.
    /// </summary>
    [SuppressMessage("Microsoft.Performance", "CA1809:AvoidExcessiveLocals", Justification = "Read similar cases in: https://msdn.microsoft.com/en-us/dn481367.aspx?f=255&MSPPError=-2147217396")]
    internal class ExpressionTreeHelper
    {
        /// <summary>
        /// Parses the script and returns the root node. InitializeActions must have filled the
        /// tables beforehand, or every callback finds no handler and nothing is pushed.
        /// </summary>
        internal static ExpressionNode CreateExpressionTree(string script)
        {
            try
            {
                // All three stacks are reset on entry, so leftovers from an earlier parse that
                // failed part-way cannot leak into this tree.
                s_stack.Clear();
                s_operators.Clear();
                s_caseWhenCounts.Clear();

                // The handlers are reassigned on every call. The parser instance comes from a
                // shared list, so this guarantees it reports to this class before Run starts.
                var parser = ParserList.Instance.GetExpressionParser();
                parser.TokenAction = TokenActionHandler;
                parser.ReductionAction = ReductionActionHandler;
                parser.Run(script, Tokenizer.DataSource.String);
            }
            catch (GrammarParser.Exceptions.ParserException)
            {
                // Grammar errors from the parser pass through unchanged. Any other exception, such
                // as a failed cast or a Pop on an empty stack inside a reduce action, is wrapped
                // in a ParsingException below.
                throw;
            }
            catch (Exception e)
            {
                throw new ParsingException("Internal error", e);
            }

            // After a complete parse the root expression is the top node. This Pop sits outside
            // the try, so an empty stack here raises InvalidOperationException directly, without
            // being wrapped in a ParsingException.
            return s_stack.Pop();
        }

        /// <summary>
        /// Delegates to the shared DatabaseInfo instance, the same one whose IdComparator decides
        /// function classification in ProcessQualifiedFunctionReduce.
        /// </summary>
        internal static ObjectRef CreateObjectRef(string text)
        {
            return s_dbInfo.CreateObjectRef(text);
        }

        /// <summary>
        /// Each table is filled only while it is still empty. Dictionary.Add throws on a duplicate
        /// key, so this guard is what makes repeated calls harmless.
        /// </summary>
        internal static void InitializeActions()
        {
            if (s_symbolReadActions.Count == 0)
            {
                InitializeReadSymbolActions();
            }

            if (s_reduceActions.Count == 0)
            {
                InitializeReduceActions();
            }
        }

        /// <summary>
        /// Only Reduction and ReductionEliminated events build nodes. A rule with no registered
        /// action leaves the stack untouched, so a pass-through rule such as a parenthesised
        /// expression simply keeps its inner node on top.
        /// </summary>
        internal static void ReductionActionHandler(ParserState action, Location location, Rule rule)
        {
            if (action != ParserState.ReductionEliminated && action != ParserState.Reduction)
            {
                return;
            }

            ReductionAction reductionAction;

            if (s_reduceActions.TryGetValue(rule.Index, out reductionAction))
            {
                // The rule index is passed on so that one shared handler, such as
                // ProcessCaseReduce, can tell which variant of its rule fired.
                reductionAction(rule.Index);
            }
        }

        /// <summary>
        /// Only TokenRead events matter. Tokens with no entry, such as keywords and punctuation,
        /// push nothing, which is why the reduce actions never pop them.
        /// </summary>
        internal static void TokenActionHandler(ParserState action, Location location, Symbol tokenSymbol, string tokenText)
        {
            if (action != ParserState.TokenRead)
            {
                return;
            }

            SymbolReadAction symbolReadAction;

            if (s_symbolReadActions.TryGetValue(tokenSymbol.Index, out symbolReadAction))
            {
                symbolReadAction(tokenText);
            }
        }

        /// <summary>
        /// Holds integer counts, not nodes. It serves two purposes: the number of WHEN/THEN pairs
        /// in a CASE clause list, and the number of precision/scale arguments of a SQL type. Nested
        /// constructs push and pop their own counts before the enclosing rule reduces, so the top
        /// entry always belongs to the innermost open construct.
        /// </summary>
        private static readonly Stack<int> s_caseWhenCounts = new Stack<int>(32);

        /// <summary>
        /// A single instance shared by all parses, used to build ObjectRef values and to compare
        /// function names.
        /// </summary>
        private static readonly DatabaseInfo s_dbInfo = new DatabaseInfo(string.Empty, string.Empty, string.Empty, false);

        /// <summary>
        /// Operator text waiting for its binary rule. An operator rule reduces after its left
        /// operand and before its right operand is complete, and any operators inside the right
        /// operand are pushed and popped in between. That keeps the matching LIFO. For example, in
        /// 1 + 2 * 3 the stack goes ["+"], then ["+", "*"]; the multiply rule takes "*" for 2*3,
        /// and the add rule then takes "+".
        /// </summary>
        private static readonly Stack<string> s_operators = new Stack<string>(32);

        private static readonly Dictionary<int, ReductionAction> s_reduceActions = new Dictionary<int, ReductionAction>(64);

        /// <summary>
        /// Partial results, with the most recently completed sub-expression on top.
        /// </summary>
        private static readonly Stack<ExpressionNode> s_stack = new Stack<ExpressionNode>(32);

        private static readonly Dictionary<int, SymbolReadAction> s_symbolReadActions = new Dictionary<int, SymbolReadAction>(16);

        /// <summary>
        /// Receives the index of the rule being reduced, which lets one method serve several rule
        /// variants.
        /// </summary>
        internal delegate void ReductionAction(int indexRule);

        internal delegate void SymbolReadAction(string text);

        private static void InitializeReadSymbolActions()
        {
            // Numeric and string literals become ConstantNode values holding the raw token text.
            // All three real-number forms share the Real type.
            s_symbolReadActions.Add(SymbolIds.IntegerNumber, text => s_stack.Push(new ConstantNode(text, ExpressionConstantType.Integer)));
            s_symbolReadActions.Add(SymbolIds.HexNumber, text => s_stack.Push(new ConstantNode(text, ExpressionConstantType.HexLiteral)));
            s_symbolReadActions.Add(SymbolIds.MoneyNumber, text => s_stack.Push(new ConstantNode(text, ExpressionConstantType.Money)));
            s_symbolReadActions.Add(SymbolIds.RealNumber, text => s_stack.Push(new ConstantNode(text, ExpressionConstantType.Real)));
            s_symbolReadActions.Add(SymbolIds.RealExpNumber, text => s_stack.Push(new ConstantNode(text, ExpressionConstantType.Real)));
            s_symbolReadActions.Add(SymbolIds.RealExp2Number, text => s_stack.Push(new ConstantNode(text, ExpressionConstantType.Real)));
            s_symbolReadActions.Add(SymbolIds.AString, text => s_stack.Push(new ConstantNode(text, ExpressionConstantType.ASCIIString)));
            // Identifier tokens and the T, Ts, D and Guid tokens all push a plain IdentifierNode.
            // The ODBC constant rules near the end pop and discard that node.
            s_symbolReadActions.Add(SymbolIds.Identifier, ReadIdentifier);
            s_symbolReadActions.Add(SymbolIds.T, ReadIdentifier);
            s_symbolReadActions.Add(SymbolIds.Ts, ReadIdentifier);
            s_symbolReadActions.Add(SymbolIds.D, ReadIdentifier);
            s_symbolReadActions.Add(SymbolIds.Guid, ReadIdentifier);

            s_symbolReadActions.Add(SymbolIds.Identifier2, text => s_stack.Push(new IdentifierNode(text)));
            s_symbolReadActions.Add(SymbolIds.Variable, text => s_stack.Push(new VariableNode(text)));
            // The DEFAULT keyword is recorded as a literal constant, whatever the token's own text
            // is.
            s_symbolReadActions.Add(SymbolIds.Default, text => s_stack.Push(new ConstantNode("DEFAULT", ExpressionConstantType.Literal)));
        }

        private static void InitializeReduceActions()
        {
            // These three rules wrap only the single node on top as a one-child OperatorNode with
            // the given symbol. Note that the plus and minus forms are typed Addition, while "~"
            // is typed Unary.
            s_reduceActions.Add(RuleIds.ExpressionPlusExpression, e => s_stack.Push(new OperatorNode("+", new[] { s_stack.Pop() }, ExpressionOperatorType.Addition)));
            s_reduceActions.Add(RuleIds.ExpressionMinusExpression, e => s_stack.Push(new OperatorNode("-", new[] { s_stack.Pop() }, ExpressionOperatorType.Addition)));
            s_reduceActions.Add(RuleIds.ExpressionNotExpression, e => s_stack.Push(new OperatorNode("~", new[] { s_stack.Pop() }, ExpressionOperatorType.Unary)));
            // NOT takes only the top node, so its operand must already be complete on the stack.
            s_reduceActions.Add(RuleIds.NotSearchConditionNotNotSearchCondition, e =>
            {
                var node = s_stack.Pop();
                s_stack.Push(new OperatorNode("NOT", new[] { node }, ExpressionOperatorType.Unary));
            });

            // A signed integer such as -5 becomes a unary "-" node around the constant 5, not a
            // negative constant.
            s_reduceActions.Add(RuleIds.IntegerNumberWithSignMinusIntegerNumber, e =>
            {
                var node = s_stack.Pop();
                s_stack.Push(new OperatorNode("-", new[] { node }, ExpressionOperatorType.Unary));
            });

            // The right operand is on top, so it is popped first. The operator text comes from
            // s_operators, which was pushed when the MultOperator rule reduced.
            s_reduceActions.Add(RuleIds.MultExpressionExpressionMultOperatorMultExpression, e =>
            {
                var right = s_stack.Pop();
                var left = s_stack.Pop();

                s_stack.Push(new BinaryOperatorNode(s_operators.Pop(), new[] { left, right }, ExpressionOperatorType.Multiplication));
            });

            s_reduceActions.Add(RuleIds.AddExpressionMultExpressionAddOperatorAddExpression, e =>
            {
                var right = s_stack.Pop();
                var left = s_stack.Pop();

                s_stack.Push(new BinaryOperatorNode(s_operators.Pop(), new[] { left, right }, ExpressionOperatorType.Addition));
            });

            // Bitwise &, | and ^ build the same BinaryOperatorNode shape as addition and also
            // carry the Addition type. Only the operator text tells them apart.
            s_reduceActions.Add(RuleIds.AllExpressionAddExpressionBitwiseOperatorAllExpression, e =>
            {
                var right = s_stack.Pop();
                var left = s_stack.Pop();

                s_stack.Push(new BinaryOperatorNode(s_operators.Pop(), new[] { left, right }, ExpressionOperatorType.Addition));
            });

            // OR and AND have fixed text, so they take nothing from s_operators. Each node has
            // exactly two children, and longer chains nest through repeated reductions.
            s_reduceActions.Add(RuleIds.AllSearchConditionAllSearchConditionOrAndSearchCondition, e =>
            {
                var right = s_stack.Pop();
                var left = s_stack.Pop();

                s_stack.Push(new BinaryOperatorNode("OR", new[] { left, right }, ExpressionOperatorType.Logical));
            });

            s_reduceActions.Add(RuleIds.AndSearchConditionAndSearchConditionAndNotSearchCondition, e =>
            {
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();

                s_stack.Push(new BinaryOperatorNode("AND", new[] { node1, node2 }, ExpressionOperatorType.Logical));
            });

            // The comparison symbol, such as "<>" or "!<", comes from s_operators exactly as it
            // was written, so "<>" and "!=" stay distinct strings.
            s_reduceActions.Add(RuleIds.PredicateAllExpressionComparisonOperatorAllExpression, e =>
            {
                var right = s_stack.Pop();
                var left = s_stack.Pop();

                s_stack.Push(new BinaryOperatorNode(s_operators.Pop(), new[] { left, right }, ExpressionOperatorType.Relational));
            });

            // For LIKE without an escape, the children are [value, pattern] in source order.
            s_reduceActions.Add(RuleIds.PredicateAllExpressionLikeAllExpression, e =>
            {
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();
                s_stack.Push(new LikeOperatorNode("LIKE", new[] { node1, node2, }));
            });

            s_reduceActions.Add(RuleIds.PredicateAllExpressionNotLikeAllExpression, e =>
            {
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();
                s_stack.Push(new LikeOperatorNode("NOT LIKE", new[] { node1, node2 }));
            });

            // With an ESCAPE clause there is a third child, the escape string. It sits on top of
            // the stack and is popped first, then the order is restored.
            s_reduceActions.Add(RuleIds.PredicateAllExpressionLikeAllExpressionEscapeString, e =>
            {
                var node3 = s_stack.Pop();
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();
                s_stack.Push(new LikeOperatorNode("LIKE", new[] { node1, node2, node3 }));
            });

            s_reduceActions.Add(RuleIds.PredicateAllExpressionNotLikeAllExpressionEscapeString, e =>
            {
                var node3 = s_stack.Pop();
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();
                s_stack.Push(new LikeOperatorNode("NOT LIKE", new[] { node1, node2, node3 }));
            });

            // The ODBC escape form produces exactly the same three-child LIKE node as the plain
            // ESCAPE form.
            s_reduceActions.Add(RuleIds.PredicateAllExpressionLikeAllExpressionOdbcEscapeString, e =>
            {
                var node3 = s_stack.Pop();
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();
                s_stack.Push(new LikeOperatorNode("LIKE", new[] { node1, node2, node3 }));
            });

            s_reduceActions.Add(RuleIds.PredicateAllExpressionNotLikeAllExpressionOdbcEscapeString, e =>
            {
                var node3 = s_stack.Pop();
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();
                s_stack.Push(new LikeOperatorNode("NOT LIKE", new[] { node1, node2, node3 }));
            });

            // The children are [tested value, lower bound, upper bound]. For example, x BETWEEN 1
            // AND 9 gives [x, 1, 9].
            s_reduceActions.Add(RuleIds.PredicateAllExpressionBetweenAllExpressionAndAllExpression, e =>
            {
                var node3 = s_stack.Pop();
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();
                s_stack.Push(new BetweenOperatorNode("BETWEEN", new[] { node1, node2, node3 }));
            });

            s_reduceActions.Add(RuleIds.predicate__all_expression__NOT_BETWEEN__all_expression__AND__all_expression, e =>
            {
                var node3 = s_stack.Pop();
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();
                s_stack.Push(new BetweenOperatorNode("NOT BETWEEN", new[] { node1, node2, node3 }));
            });

            // IS NULL and IS NOT NULL wrap only the tested expression and differ only in their
            // operator text.
            s_reduceActions.Add(RuleIds.predicate__all_expression__IS_NULL, e =>
            {
                var node = s_stack.Pop();
                s_stack.Push(new IsNULLOperatorNode("IS NULL", new[] { node }));
            });

            s_reduceActions.Add(RuleIds.predicate__all_expression__IS_NOT_NULL, e =>
            {
                var node = s_stack.Pop();
                s_stack.Push(new IsNULLOperatorNode("IS NOT NULL", new[] { node }));
            });

            // The list node is popped first and flattened, so the tested value becomes the first
            // child, followed by the list items. For example, x IN (1, 2) gives an InOperatorNode
            // with children [x, 1, 2].
            s_reduceActions.Add(RuleIds.predicate__all_expression__IN__all_expression_list, e =>
            {
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();
                var argsNodes = new List<ExpressionNode>(node2.Childs.Count + 1);
                argsNodes.Add(node1);
                argsNodes.AddRange(node2.Childs);
                s_stack.Push(new InOperatorNode("IN", argsNodes));
            });

            s_reduceActions.Add(RuleIds.predicate__all_expression__NOT_IN__all_expression_list, e =>
            {
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();
                var argsNodes = new List<ExpressionNode>(node2.Childs.Count + 1);
                argsNodes.Add(node1);
                argsNodes.AddRange(node2.Childs);
                s_stack.Push(new InOperatorNode("NOT IN", argsNodes));
            });

            // Operator rules push only text. The binary rules above consume that text, so every
            // operator reduction must be followed by exactly one matching binary reduction.
            s_reduceActions.Add(RuleIds.MultOperatorMult, e => s_operators.Push("*"));
            s_reduceActions.Add(RuleIds.MultOperatorDivide, e => s_operators.Push("/"));
            s_reduceActions.Add(RuleIds.MultOperatorMod, e => s_operators.Push("%"));
            s_reduceActions.Add(RuleIds.AddOperatorPlus, e => s_operators.Push("+"));
            s_reduceActions.Add(RuleIds.AddOperatorMinus, e => s_operators.Push("-"));
            s_reduceActions.Add(RuleIds.BitwiseOperatorAnd, e => s_operators.Push("&"));
            s_reduceActions.Add(RuleIds.BitwiseOperatorOr, e => s_operators.Push("|"));
            s_reduceActions.Add(RuleIds.BitwiseOperatorXor, e => s_operators.Push("^"));

            s_reduceActions.Add(RuleIds.ComparisonOperatorEqual, e => s_operators.Push("="));
            s_reduceActions.Add(RuleIds.ComparisonOperatorNotEqual1, e => s_operators.Push("<>"));
            s_reduceActions.Add(RuleIds.ComparisonOperatorNotEqual2, e => s_operators.Push("!="));
            s_reduceActions.Add(RuleIds.ComparisonOperatorGreater, e => s_operators.Push(">"));
            s_reduceActions.Add(RuleIds.ComparisonOperatorGreaterOrEqual, e => s_operators.Push(">="));
            s_reduceActions.Add(RuleIds.ComparisonOperatorNotGreater, e => s_operators.Push("!>"));
            s_reduceActions.Add(RuleIds.ComparisonOperatorLess, e => s_operators.Push("<"));
            s_reduceActions.Add(RuleIds.ComparisonOperatorLessOrEqual, e => s_operators.Push("<="));
            s_reduceActions.Add(RuleIds.ComparisonOperatorNotLess, e => s_operators.Push("!<"));

            // A bare "*" in an object-name position becomes an identifier named "*".
            s_reduceActions.Add(RuleIds.ObjectNameStar, e => s_stack.Push(new IdentifierNode("*")));
            // A name that starts with a dot adds an empty leading part to the identifier on top.
            // Peek is used, so the node stays on the stack.
            s_reduceActions.Add(RuleIds.ObjectNamePunktObjectName, e =>
            {
                var rightIdentifierNode = s_stack.Peek() as IdentifierNode;

                if (rightIdentifierNode != null)
                {
                    rightIdentifierNode.AddPartName(string.Empty);
                }
            });

            // For a dotted name a.b, the parts are folded into the rightmost IdentifierNode by
            // adding the left node's ColumnName as a part. If either popped node is not an
            // IdentifierNode, both are dropped and nothing is pushed back.
            s_reduceActions.Add(RuleIds.ObjectNameBaseObjectNameBasePunktObjectName, e =>
            {
                var rightIdentifierNode = s_stack.Pop() as IdentifierNode;
                var leftIdentifierNode = s_stack.Pop() as IdentifierNode;

                if (rightIdentifierNode == null || leftIdentifierNode == null)
                {
                    return;
                }

                // Longer chains fold one step at a time: a.b.c reduces so the final node carries
                // the earlier parts added one by one.
                rightIdentifierNode.AddPartName(leftIdentifierNode.ColumnName);

                s_stack.Push(rightIdentifierNode);
            });

            // A variable followed by ".name" becomes a new VariableNode whose text is the variable
            // expression, a dot, and the member's ColumnName. If the right node is not an
            // IdentifierNode, the cast throws, and CreateExpressionTree reports that as a
            // ParsingException.
            s_reduceActions.Add(RuleIds.object_name_or_variable_ex__variable__punkt__object_name_base, e =>
            {
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();
                var expression = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", node1.Expression, ((IdentifierNode)node2).ColumnName);
                s_stack.Push(new VariableNode(expression));
            });

            // Same as the dotted form, but joined with "::".
            s_reduceActions.Add(RuleIds.object_name_or_variable_ex__variable__colon__colon__object_name_base, e =>
            {
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();
                var expression = string.Format(CultureInfo.InvariantCulture, "{0}::{1}", node1.Expression, ((IdentifierNode)node2).ColumnName);
                s_stack.Push(new VariableNode(expression));
            });

            // Both sides are unquoted through ObjectRef.UnqouteString before joining with "::".
            // The result is one IdentifierNode rather than a multi-part name.
            s_reduceActions.Add(RuleIds.object_name__object_name_base__colon__colon__object_name, e =>
            {
                var right = s_stack.Pop();
                var left = s_stack.Pop().Expression;
                var right2 = right.Expression;

                ObjectRef.UnqouteString(ref left);
                ObjectRef.UnqouteString(ref right2);

                var expression = string.Format(CultureInfo.InvariantCulture, "{0}::{1}", left, right2);
                s_stack.Push(new IdentifierNode(expression));
            });

            // The two parts are unquoted and concatenated with no separator at all.
            s_reduceActions.Add(RuleIds.object_name__identifier2__object_name, e =>
            {
                var right = s_stack.Pop();
                var left = s_stack.Pop().Expression;
                var right2 = right.Expression;

                ObjectRef.UnqouteString(ref left);
                ObjectRef.UnqouteString(ref right2);

                var expression = string.Format(CultureInfo.InvariantCulture, "{0}{1}", left, right2);
                s_stack.Push(new IdentifierNode(expression));
            });

            // A NULL literal reaches this point as a rule, not a token, so its constant node is
            // created here.
            s_reduceActions.Add(RuleIds.ConstantNull, e => s_stack.Push(new ConstantNode("NULL", ExpressionConstantType.Null)));

            // A plain type name pops the name node and uses its Value, with no precision
            // arguments.
            s_reduceActions.Add(RuleIds.sql_type__object_name, e => s_stack.Push(SqlTypeNode.CreateSqlTypeNodeWithPrecision(s_stack.Pop().Value, null)));
            s_reduceActions.Add(RuleIds.sql_type__CURSOR, e => s_stack.Push(SqlTypeNode.CreateSqlTypeNodeWithPrecision("CURSOR", null)));

            // The number of arguments comes from s_caseWhenCounts, which the precision_scale rule
            // pushed. For example, with decimal(10,2), the count 2 is popped, then 2 and 10 are
            // popped and reversed to [10, 2], and the name node beneath them is popped last.
            s_reduceActions.Add(RuleIds.sql_type__object_name__sql_type_precision_scale, e =>
            {
                var countParameteres = s_caseWhenCounts.Pop();
                var parameteres = new List<ExpressionNode>(countParameteres);

                for (int i = 0; i < countParameteres; i++)
                {
                    parameteres.Add(s_stack.Pop());
                }

                parameteres.Reverse();
                s_stack.Push(SqlTypeNode.CreateSqlTypeNodeWithPrecision(s_stack.Pop().Value, parameteres));
            });

            // For a type written as two names, the second name becomes an upper-cased literal
            // parameter. The first name is the type itself.
            s_reduceActions.Add(RuleIds.sql_type__object_name__object_name, e =>
            {
                var parameteres = new List<ExpressionNode>(1) { new ConstantNode(s_stack.Pop().Value.ToUpperInvariant(), ExpressionConstantType.Literal) };
                s_stack.Push(SqlTypeNode.CreateSqlTypeNodeWithPrecision(s_stack.Pop().Value, parameteres));
            });

            // Both XML forms pop only the schema name node and pass the mode keyword as fixed
            // text.
            s_reduceActions.Add(RuleIds.sql_type__object_name__CONTENT__object_name, e => s_stack.Push(SqlTypeNode.CreateXMLSqlTypeNode("CONTENT", s_stack.Pop().Value)));

            s_reduceActions.Add(RuleIds.sql_type__object_name__DOCUMENT__object_name, e => s_stack.Push(SqlTypeNode.CreateXMLSqlTypeNode("DOCUMENT", s_stack.Pop().Value)));

            // These rules push only a count. Their integer constants stay on the node stack for
            // the sql_type rule above to collect.
            s_reduceActions.Add(RuleIds.sql_type_precision_scale__integer_number, e => s_caseWhenCounts.Push(1));

            s_reduceActions.Add(RuleIds.sql_type_precision_scale__integer_number__comma__integer_number, e => s_caseWhenCounts.Push(2));

            // CAST(x AS type) leaves the type on top, so the children come out as [expression,
            // type].
            s_reduceActions.Add(RuleIds.cast_function__CAST__all_expression__AS__sql_type, e =>
            {
                var secondParameter = s_stack.Pop();
                var firstParameter = s_stack.Pop();

                s_stack.Push(new CastFunctionNode(new[] { firstParameter, secondParameter }));
            });

            // Empty parentheses still produce an empty list node, so function rules can pop an
            // argument list unconditionally.
            s_reduceActions.Add(RuleIds.expression_parameters__parenthesis, e=>
            {
                var expressionNodeList = new ExpressionListNode();
                s_stack.Push(expressionNodeList);
            });

            // The first element of each list kind starts a new list node. The later "comma" rules
            // append to the list below it on the stack.
            s_reduceActions.Add(RuleIds.all_expression_list__all_expression, e =>
            {
                var node1 = s_stack.Pop();

                var expressionNodeList = new ExpressionListNode();
                expressionNodeList.Childs.Add(node1);

                s_stack.Push(expressionNodeList);
            });

            s_reduceActions.Add(RuleIds.expression_parameter_list__expression_parameter, e =>
            {
                var node1 = s_stack.Pop();

                var expressionNodeList = new ExpressionListNode();
                expressionNodeList.Childs.Add(node1);

                s_stack.Push(expressionNodeList);
            });

            // Column name lists use IdentifierListNode rather than ExpressionListNode.
            s_reduceActions.Add(RuleIds.object_name_list__object_name, e =>
            {
                var node1 = s_stack.Pop();

                var identifierNodeList = new IdentifierListNode();
                identifierNodeList.Childs.Add(node1);

                s_stack.Push(identifierNodeList);
            });
            
            // The new element is on top and the growing list is directly beneath it. The element
            // is appended and the same list is pushed back, so a list of n items keeps a single
            // node.
            s_reduceActions.Add(RuleIds.all_expression_list__all_expression_list__comma__all_expression, e =>
            {
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();

                node1.Childs.Add(node2);
                s_stack.Push(node1);
            });

            // This form has no comma between parameters, yet it appends exactly as the comma form
            // does.
            s_reduceActions.Add(RuleIds.expression_parameter_list__expression_parameter_list__expression_parameter, e =>
            {
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();
                node1.Childs.Add(node2);
                s_stack.Push(node1);
            });

            s_reduceActions.Add(RuleIds.expression_parameter_list__expression_parameter_list__comma__expression_parameter, e =>
            {
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();
                node1.Childs.Add(node2);
                s_stack.Push(node1);
            });

            s_reduceActions.Add(RuleIds.object_name_list__object_name_list__comma__object_name, e =>
            {
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();

                node1.Childs.Add(node2);
                s_stack.Push(node1);
            });

            // Both function-call shapes share one handler, which checks the rule index to decide
            // whether an over clause must be popped first.
            s_reduceActions.Add(RuleIds.qualified_function__object_name__expression_parameters, ProcessQualifiedFunctionReduce);
            s_reduceActions.Add(RuleIds.qualified_function__object_name__expression_parameters_over_clause, ProcessQualifiedFunctionReduce);

            // The first WHEN/THEN pair of a list starts a new count of 1. The WHEN and THEN nodes
            // themselves stay on the node stack as two separate entries.
            s_reduceActions.Add(RuleIds.case_when_then_clause_list__case_when_then_clause, e => s_caseWhenCounts.Push(1));

            s_reduceActions.Add(RuleIds.case_when_then_searched_clause_list__case_when_then_searched_clause, e => s_caseWhenCounts.Push(1));

            // Each further pair raises the innermost count by one. A nested CASE inside a WHEN has
            // already pushed and popped its own count by this point, so the outer count is the one
            // on top.
            s_reduceActions.Add(RuleIds.case_when_then_clause_list__case_when_then_clause_list__case_when_then_clause, e =>
            {
                int count = s_caseWhenCounts.Pop() + 1;
                s_caseWhenCounts.Push(count);
            });

            s_reduceActions.Add(RuleIds.case_when_then_searched_clause_list__case_when_then_searched_clause_list__case_when_then_searched_clause, e =>
            {
                int count = s_caseWhenCounts.Pop() + 1;
                s_caseWhenCounts.Push(count);
            });

            // All four CASE shapes use ProcessCaseReduce, which uses the rule index to decide
            // whether to pop an ELSE value and an input expression.
            s_reduceActions.Add(RuleIds.case_function__CASE__all_expression__case_when_then_clause_list__END, ProcessCaseReduce);

            s_reduceActions.Add(RuleIds.case_function__CASE__all_expression__case_when_then_clause_list__ELSE__all_expression__END, ProcessCaseReduce);

            s_reduceActions.Add(RuleIds.case_function__CASE__case_when_then_searched_clause_list__END, ProcessCaseReduce);

            s_reduceActions.Add(RuleIds.case_function__CASE__case_when_then_searched_clause_list__ELSE__all_expression__END, ProcessCaseReduce);

            // All CONTAINS, FREETEXT, CONTAINSTABLE and FREETEXTTABLE variants share one handler,
            // which uses the rule index to pick the name and the optional arguments.
            s_reduceActions.Add(RuleIds.contains_function__CONTAINS__contains_column_parameter__comma__contains_search_parameter, ProcessContainsTableReduce);

            s_reduceActions.Add(RuleIds.contains_function__CONTAINS__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter, ProcessContainsTableReduce);

            s_reduceActions.Add(RuleIds.freetext_function__FREETEXT__contains_column_parameter__comma__contains_search_parameter, ProcessContainsTableReduce);

            s_reduceActions.Add(RuleIds.freetext_function__FREETEXT__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter, ProcessContainsTableReduce);

            s_reduceActions.Add(RuleIds.containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter, ProcessContainsTableReduce);

            s_reduceActions.Add(RuleIds.containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter, ProcessContainsTableReduce);

            s_reduceActions.Add(RuleIds.containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__integer_number, ProcessContainsTableReduce);

            s_reduceActions.Add(RuleIds.containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number, ProcessContainsTableReduce);

            s_reduceActions.Add(RuleIds.freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter, ProcessContainsTableReduce);

            s_reduceActions.Add(RuleIds.freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter, ProcessContainsTableReduce);

            s_reduceActions.Add(RuleIds.freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__integer_number, ProcessContainsTableReduce);

            s_reduceActions.Add(RuleIds.freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number, ProcessContainsTableReduce);

            // A single column is wrapped in an IdentifierListNode, so it has the same shape as a
            // parenthesised column list.
            s_reduceActions.Add(RuleIds.contains_column_parameter__object_name, e =>
            {
                var commaExpressionNode = new IdentifierListNode();

                commaExpressionNode.Childs.Add(s_stack.Pop());

                s_stack.Push(commaExpressionNode);
            });

            // For {fn name(args)}, the function name node becomes the first parameter, followed by
            // the flattened arguments.
            s_reduceActions.Add(RuleIds.canonical_function__fn__object_name_base__expression_parameters, e =>
            {
                var node2 = s_stack.Pop();
                var node1 = s_stack.Pop();
                
                var parameters = new List<ExpressionNode>(node2.Childs.Count + 1);
                parameters.Add(node1);
                parameters.AddRange(node2.Childs);

                s_stack.Push(new CanonicalFunctionNode(parameters));
            });

            // These built-in rowset and string functions reuse the children of their argument list
            // directly as parameters.
            s_reduceActions.Add(RuleIds.rowset_function__OPENQUERY__expression_parameters, e =>
            {
                var arguments = s_stack.Pop();
                s_stack.Push(new BuildInFunctionNode("OPENQUERY", arguments.Childs));
            });
            s_reduceActions.Add(RuleIds.rowset_function__OPENDATASOURCE__expression_parameters, e =>
            {
                var arguments = s_stack.Pop();
                s_stack.Push(new BuildInFunctionNode("OPENDATASOURCE", arguments.Childs));
            });

            s_reduceActions.Add(RuleIds.left_function__LEFT__expression_parameters, e =>
            {
                var arguments = s_stack.Pop();
                s_stack.Push(new BuildInFunctionNode("LEFT", arguments.Childs));
            });
            s_reduceActions.Add(RuleIds.right_function__RIGHT__expression_parameters, e =>
            {
                var arguments = s_stack.Pop();
                s_stack.Push(new BuildInFunctionNode("RIGHT", arguments.Childs));
            });

            // Both IDENTITY forms use ProcessIdentityReduce, which pops seed and increment only
            // for the longer form.
            s_reduceActions.Add(RuleIds.identity_function__IDENTITY__sql_type, ProcessIdentityReduce);

            s_reduceActions.Add(RuleIds.identity_function__IDENTITY__sql_type__comma__integer_number_with_sign__comma__integer_number_with_sign, ProcessIdentityReduce);

            // CONVERT and TRY_CONVERT, with and without a style argument, all use
            // ProcessConvertReduce.
            s_reduceActions.Add(RuleIds.convert_function__CONVERT__sql_type__comma__all_expression, ProcessConvertReduce);

            s_reduceActions.Add(RuleIds.convert_function__CONVERT__sql_type__comma__all_expression__comma__all_expression, ProcessConvertReduce);

            s_reduceActions.Add(RuleIds.try_convert_function__TRY_CONVERT__sql_type__comma__all_expression, ProcessConvertReduce);

            s_reduceActions.Add(RuleIds.TryConvertFunctionTryConvertSqlTypeCommaAllExpressionCommaAllExpression, ProcessConvertReduce);

            // PARSE and TRY_PARSE, with and without a culture, use ProcessParseReduce.
            s_reduceActions.Add(RuleIds.ParseFunctionReduce, ProcessParseReduce);

            s_reduceActions.Add(RuleIds.ParseFunctionWithCultureReduce, ProcessParseReduce);

            s_reduceActions.Add(RuleIds.TryParseFunctionReduce, ProcessParseReduce);

            s_reduceActions.Add(RuleIds.TryParseFunctionWithCultureReduce, ProcessParseReduce);

            s_reduceActions.Add(RuleIds.IifFunctionReduce, ProcessIifReduce);

            // NEXT VALUE FOR wraps the sequence name node and has no over clause.
            s_reduceActions.Add(RuleIds.NextValueFor,
                e =>
                {
                    var node = s_stack.Pop();
                    s_stack.Push(new NextValueForNode(new[] { node }, null));
                });

            // The over clause was reduced last, so it is popped before the sequence name. If the
            // top node is not an OverClauseNode, the "as" cast yields null and that node is lost.
            s_reduceActions.Add(RuleIds.NextValueForWithOverClause,
                e =>
                {
                    var overNode = s_stack.Pop() as OverClauseNode;

                    var node = s_stack.Pop();
                    s_stack.Push(new NextValueForNode(new[] { node }, overNode));
                });

            // With no ASC or DESC, the item is treated as ascending, the same as explicit ASC.
            s_reduceActions.Add(RuleIds.OrderByExpression, e =>
            {
                var exp = s_stack.Pop();
                s_stack.Push(new OrderByExpressionNode(exp, true));
            });
            s_reduceActions.Add(RuleIds.OrderByExpressionAsc, e =>
            {
                var exp = s_stack.Pop();
                s_stack.Push(new OrderByExpressionNode(exp, true));
            });
            s_reduceActions.Add(RuleIds.OrderByExpressionDesc, e =>
            {
                var exp = s_stack.Pop();
                s_stack.Push(new OrderByExpressionNode(exp, false));
            });

            // The first ORDER BY item starts an OrderByExpressionListNode. OrderByExpressionList2
            // then appends each later item to it.
            s_reduceActions.Add(RuleIds.OrderByExpressionList, e =>
            {
                var node = s_stack.Pop();
                var expressionNodeList = new OrderByExpressionListNode();

                expressionNodeList.Childs.Add(node);
                s_stack.Push(expressionNodeList);
            });

            s_reduceActions.Add(RuleIds.OrderByExpressionList2, e =>
            {
                var right = s_stack.Pop();
                var left = s_stack.Pop();

                left.Childs.Add(right);
                s_stack.Push(left);
            });

            // The over-clause variants pop in reverse of source order: rows/range first if
            // present, then ORDER BY, then PARTITION BY. Absent parts are passed as null.
            s_reduceActions.Add(RuleIds.OverClause, e => s_stack.Push(new OverClauseNode(null, null, null)));
            s_reduceActions.Add(RuleIds.OverClauseWithOrderBy, e =>
            {
                var orderBy = s_stack.Pop();

                s_stack.Push(new OverClauseNode(orderBy, null, null));
            });

            // PARTITION BY comes before ORDER BY in the source, so it sits lower on the stack and
            // is popped second.
            s_reduceActions.Add(RuleIds.OverClauseWithOrderByPartition, e =>
            {
                var orderBy = s_stack.Pop();
                var partitionBy = s_stack.Pop();

                s_stack.Push(new OverClauseNode(orderBy, partitionBy, null));
            });
            s_reduceActions.Add(RuleIds.OverClauseWithPartition, e =>
            {
                var partitionBy = s_stack.Pop();

                s_stack.Push(new OverClauseNode(null, partitionBy, null));
            });
            s_reduceActions.Add(RuleIds.OverClauseWithOrderByRowsOrRange, e =>
            {
                var rowsOrRange = s_stack.Pop();
                var orderBy = s_stack.Pop();

                s_stack.Push(new OverClauseNode(orderBy, null, rowsOrRange));
            });
            
            s_reduceActions.Add(RuleIds.OverClauseWithPartitionRowsOrRange, e =>
            {
                var rowsOrRange = s_stack.Pop();
                var partitionBy = s_stack.Pop();

                s_stack.Push(new OverClauseNode(null, partitionBy, rowsOrRange));
            });

            // In the full form, all three parts are popped: rows/range, then ORDER BY, then
            // PARTITION BY.
            s_reduceActions.Add(RuleIds.OverClauseWithOrderByPartitionRowsOrRange, e =>
            {
                var rowsOrRange = s_stack.Pop();
                var orderBy = s_stack.Pop();
                var partitionBy = s_stack.Pop();

                s_stack.Push(new OverClauseNode(orderBy, partitionBy, rowsOrRange));
            });

            // Frame bounds without a number carry a null operand. The PRECEDING and FOLLOWING
            // forms with a number pop that integer constant.
            s_reduceActions.Add(RuleIds.WindowFrameBoundCurrentRow, e => s_stack.Push(new WindowFrameBoundNode(WindowFrameBoundType.CurrentRow, null)));
            s_reduceActions.Add(RuleIds.WindowFrameBoundIntegerFollowing, e =>
            {
                var integer = s_stack.Pop();
                s_stack.Push(new WindowFrameBoundNode(WindowFrameBoundType.IntegerFollowing, integer));
            });
            s_reduceActions.Add(RuleIds.WindowFrameBoundIntegerPreceding, e =>
            {
                var integer = s_stack.Pop();
                s_stack.Push(new WindowFrameBoundNode(WindowFrameBoundType.IntegerPreceding, integer));
            });
            s_reduceActions.Add(RuleIds.WindowFrameBoundUnboundedFollowing, e => s_stack.Push(new WindowFrameBoundNode(WindowFrameBoundType.UnboundedFollowing, null)));
            s_reduceActions.Add(RuleIds.WindowFrameBoundUnboundedPreceding, e => s_stack.Push(new WindowFrameBoundNode(WindowFrameBoundType.UnboundedPreceding, null)));

            // A frame holds one bound, or two for BETWEEN. With BETWEEN, the upper bound is on top
            // and the children come out as [start, end].
            s_reduceActions.Add(RuleIds.WindowFrameExtent, e =>
            {
                var bound = s_stack.Pop();
                s_stack.Push(new WindowFrameNode(new[] { bound }));
            });

            s_reduceActions.Add(RuleIds.WindowFrameExtentBetween, e =>
            {
                var right = s_stack.Pop();
                var left = s_stack.Pop();
                s_stack.Push(new WindowFrameNode(new[] { left , right }));
            });

            // ROWS and RANGE wrap the frame node with their keyword text. The over-clause rules
            // then pop the result as their rows/range part.
            s_reduceActions.Add(RuleIds.RowsOrRangeClauseRange, e =>
            {
                var windowExtent = s_stack.Pop();
                s_stack.Push(new OverClauseRowsRangePartNode("RANGE", windowExtent));
            });

            s_reduceActions.Add(RuleIds.RowsOrRangeClauseRows, e =>
            {
                var windowExtent = s_stack.Pop();
                s_stack.Push(new OverClauseRowsRangePartNode("ROWS", windowExtent));
            });

            // All four percentile shapes share ProcessPercentileFunctionsReduce, which decides
            // from the rule index whether an over clause is present.
            s_reduceActions.Add(RuleIds.PercentileCont, ProcessPercentileFunctionsReduce);
            s_reduceActions.Add(RuleIds.PercentileDisc, ProcessPercentileFunctionsReduce);
            s_reduceActions.Add(RuleIds.PercentileContWithOverClause, ProcessPercentileFunctionsReduce);
            s_reduceActions.Add(RuleIds.PercentileDiscWithOverClause, ProcessPercentileFunctionsReduce);

            // Each argument is wrapped with its qualifier text: empty, "ALL" or "DISTINCT".
            s_reduceActions.Add(RuleIds.ExpressionParameterExpression, e =>
            {
                var exp = s_stack.Pop();
                s_stack.Push(new ExpressionParameterNode(string.Empty, exp));
            });

            s_reduceActions.Add(RuleIds.ExpressionParameterAllExpression, e =>
            {
                var exp = s_stack.Pop();
                s_stack.Push(new ExpressionParameterNode("ALL", exp));
            });

            s_reduceActions.Add(RuleIds.ExpressionParameterDistictExpression, e =>
            {
                var exp = s_stack.Pop();
                s_stack.Push(new ExpressionParameterNode("DISTINCT", exp));
            });

            // The DEFAULT argument form also uses an empty qualifier. Its node is the DEFAULT
            // literal pushed by the token action.
            s_reduceActions.Add(RuleIds.ExpressionParameterDefault, e =>
            {
                var exp = s_stack.Pop();
                s_stack.Push(new ExpressionParameterNode(string.Empty, exp));
            });

            // For an ODBC literal such as {ts '...'}, the string constant is on top and the
            // identifier node from the type token is beneath it. That identifier is discarded, and
            // only the string's Text is kept with the kind fixed by the rule.
            s_reduceActions.Add(RuleIds.OdbcDateTimeTimestamp, e =>
            {
                var node2 = s_stack.Pop();
                s_stack.Pop();
                s_stack.Push(new OdbcConstantNode(node2.Text, OdbcConstantType.Timestamp));
            });

            s_reduceActions.Add(RuleIds.OdbcDateTimeTime, e =>
            {
                var node2 = s_stack.Pop();
                s_stack.Pop();
                s_stack.Push(new OdbcConstantNode(node2.Text, OdbcConstantType.Time));
            });

            s_reduceActions.Add(RuleIds.OdbcDateTimeDate, e =>
            {
                var node2 = s_stack.Pop();
                s_stack.Pop();
                s_stack.Push(new OdbcConstantNode(node2.Text, OdbcConstantType.Date));
            });

            s_reduceActions.Add(RuleIds.OdbcGuid, e =>
            {
                var node2 = s_stack.Pop();
                s_stack.Pop();
                s_stack.Push(new OdbcConstantNode(node2.Text, OdbcConstantType.Guid));
            });
        }

        /// <summary>
        /// The stack holds, from bottom to top: the input expression (simple form only), the
        /// WHEN/THEN nodes in pairs, and the ELSE value if present. Popping runs in reverse. For
        /// example, for CASE x WHEN 1 THEN 'a' WHEN 2 THEN 'b' ELSE 'c' END, the count is 2, 'c' is
        /// popped as the else, then 'b', 2, 'a', 1 are popped. After reversing, that gives WHEN [1,
        /// 2], THEN ['a', 'b'], and x is popped last.
        /// </summary>
        private static void ProcessCaseReduce(int indexRule)
        {
            // The count was built by the clause-list rules. Popping it here leaves the enclosing
            // construct's count on top.
            int countCaseWhens = s_caseWhenCounts.Pop();
            ExpressionNode elseValue = null;
            ExpressionNode caseValue = null;
            var whenValues = new List<ExpressionNode>(countCaseWhens);
            var thenValues = new List<ExpressionNode>(countCaseWhens);

            // The ELSE value was reduced last, so it must come off before any pair.
            if (indexRule == RuleIds.case_function__CASE__all_expression__case_when_then_clause_list__ELSE__all_expression__END
                || indexRule == RuleIds.case_function__CASE__case_when_then_searched_clause_list__ELSE__all_expression__END)
            {
                elseValue = s_stack.Pop();
            }

            // Within each pair the THEN node is above its WHEN node, so it is popped first.
            for (int i = 0; i < countCaseWhens; i++)
            {
                thenValues.Add(s_stack.Pop());
                whenValues.Add(s_stack.Pop());
            }

            // Both lists were filled last-pair-first, and reversing restores the order in which
            // the pairs were written.
            whenValues.Reverse();
            thenValues.Reverse();

            // Only the simple CASE forms with an input expression pop a case value here. The
            // searched forms leave caseValue null.
            if (indexRule == RuleIds.case_function__CASE__all_expression__case_when_then_clause_list__END
                || indexRule == RuleIds.case_function__CASE__all_expression__case_when_then_clause_list__ELSE__all_expression__END)
            {
                caseValue = s_stack.Pop();
            }

            // The first fixed child is the input expression and the second is the ELSE value.
            // Either may be null, depending on the CASE shape.
            s_stack.Push(new CaseExpressionNode(new[] { caseValue, elseValue }, whenValues, thenValues));
        }

        /// <summary>
        /// Rebuilds the full-text function arguments in source order. The optional trailing
        /// arguments are popped first, then the search and column arguments, then the table name
        /// for the table-valued forms. For example, CONTAINSTABLE(t, c, s, LANGUAGE l, n) pops n,
        /// l, s, c, t and reverses them to [t, c, s, [LANGUAGE, l], n].
        /// </summary>
        private static void ProcessContainsTableReduce(int indexRule)
        {
            string functionType;
            // we want to preserve name in node string
            if (indexRule == RuleIds.contains_function__CONTAINS__contains_column_parameter__comma__contains_search_parameter
                || indexRule == RuleIds.contains_function__CONTAINS__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter)
            {
                functionType = "CONTAINS";
            }
            else if (indexRule == RuleIds.freetext_function__FREETEXT__contains_column_parameter__comma__contains_search_parameter
                || indexRule == RuleIds.freetext_function__FREETEXT__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter)
            {
                functionType = "FREETEXT";
            }
            else if (indexRule == RuleIds.containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter
                || indexRule == RuleIds.containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter
                || indexRule == RuleIds.containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__integer_number
                || indexRule == RuleIds.containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number)
            {
                functionType = "CONTAINSTABLE";
            }
            else
            {
                functionType = "FREETEXTTABLE";
            }

            // The optional top-n integer exists only in the table-valued forms. It is the last
            // argument, so it is the first one popped.
            var parameters = new List<ExpressionNode>(8);

            if (indexRule == RuleIds.containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__integer_number
                || indexRule == RuleIds.containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number
                || indexRule == RuleIds.freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__integer_number
                || indexRule == RuleIds.freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number
                )
            {
                parameters.Add(s_stack.Pop());
            }

            // A language argument is kept as a two-item list, a LANGUAGE symbol followed by its
            // value, so the keyword is preserved in the node.
            if (indexRule == RuleIds.contains_function__CONTAINS__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter
                || indexRule == RuleIds.freetext_function__FREETEXT__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter
                || indexRule == RuleIds.containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter
                || indexRule == RuleIds.containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number
                || indexRule == RuleIds.freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter
                || indexRule == RuleIds.freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number)
            {
                var languageParam = new ExpressionListNode();
                languageParam.Childs.Add(new SymbolNode("LANGUAGE"));
                languageParam.Childs.Add(s_stack.Pop());
                parameters.Add(languageParam);
            }

            // The search condition and the column parameter are present in every variant. The
            // search condition comes off first.
            parameters.Add(s_stack.Pop());
            parameters.Add(s_stack.Pop());

            // Only CONTAINSTABLE and FREETEXTTABLE carry a leading table name, and it sits deepest
            // on the stack.
            if (indexRule == RuleIds.containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter
                || indexRule == RuleIds.containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter
                || indexRule == RuleIds.containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__integer_number
                || indexRule == RuleIds.containstable_function__CONTAINSTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number
                || indexRule == RuleIds.freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter
                || indexRule == RuleIds.freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter
                || indexRule == RuleIds.freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__integer_number
                || indexRule == RuleIds.freetexttable_function__FREETEXTTABLE__object_name__comma__contains_column_parameter__comma__contains_search_parameter__comma__contains_language_parameter__comma__integer_number
                )
            {
                parameters.Add(s_stack.Pop());
            }

            // The list was filled last-argument-first, and reversing gives the written order.
            parameters.Reverse();

            s_stack.Push(new BuildInFunctionNode(functionType, parameters));
        }

        /// <summary>
        /// Pops the arguments in reverse and restores their order, so CONVERT(type, expr, style)
        /// gives [type, expr, style]. The style is present only in the two three-argument rules.
        /// </summary>
        private static void ProcessConvertReduce(int indexRule)
        {
            var parameters = new List<ExpressionNode>(3);
            parameters.Add(s_stack.Pop());
            parameters.Add(s_stack.Pop());

            if (indexRule == RuleIds.convert_function__CONVERT__sql_type__comma__all_expression__comma__all_expression
                || indexRule == RuleIds.TryConvertFunctionTryConvertSqlTypeCommaAllExpressionCommaAllExpression)
            {
                parameters.Add(s_stack.Pop());
            }

            parameters.Reverse();

            // The function name depends only on whether the rule is a TRY_CONVERT form. The
            // argument count was already decided above.
            if (indexRule == RuleIds.try_convert_function__TRY_CONVERT__sql_type__comma__all_expression
                || indexRule == RuleIds.TryConvertFunctionTryConvertSqlTypeCommaAllExpressionCommaAllExpression)
            {
                s_stack.Push(new BuildInFunctionNode("TRY_CONVERT", parameters));
            }
            else
            {
                s_stack.Push(new BuildInFunctionNode("CONVERT", parameters));
            }
        }

        /// <summary>
        /// The one-argument form holds just the type. The long form also pops increment then seed,
        /// and after reversing that gives [type, seed, increment].
        /// </summary>
        private static void ProcessIdentityReduce(int indexRule)
        {
            var parameters = new List<ExpressionNode>(1);
            parameters.Add(s_stack.Pop());

            if (indexRule == RuleIds.identity_function__IDENTITY__sql_type__comma__integer_number_with_sign__comma__integer_number_with_sign)
            {
                parameters.Add(s_stack.Pop());
                parameters.Add(s_stack.Pop());
            }

            parameters.Reverse();

            s_stack.Push(new BuildInFunctionNode("IDENTITY", parameters));
        }

        /// <summary>
        /// IIF always takes three arguments, which come out in source order after the reversal.
        /// </summary>
        private static void ProcessIifReduce(int indexRule)
        {
            var parameters = new List<ExpressionNode>(1);
            parameters.Add(s_stack.Pop());
            parameters.Add(s_stack.Pop());
            parameters.Add(s_stack.Pop());
            parameters.Reverse();

            s_stack.Push(new BuildInFunctionNode("IIF", parameters));
        }

        /// <summary>
        /// PARSE and TRY_PARSE take two arguments, or three when a culture is given. After
        /// reversing, they are in source order.
        /// </summary>
        private static void ProcessParseReduce(int indexRule)
        {
            var parameters = new List<ExpressionNode>(1);
            parameters.Add(s_stack.Pop());
            parameters.Add(s_stack.Pop());

            if (indexRule == RuleIds.ParseFunctionWithCultureReduce
                || indexRule == RuleIds.TryParseFunctionWithCultureReduce)
            {
                parameters.Add(s_stack.Pop());
            }

            parameters.Reverse();

            // Only the name differs between PARSE and TRY_PARSE. Both build a ParseFunctionNode.
            if (indexRule == RuleIds.ParseFunctionReduce || indexRule == RuleIds.ParseFunctionWithCultureReduce)
            {
                s_stack.Push(new ParseFunctionNode("PARSE", parameters));
            }
            else
            {
                s_stack.Push(new ParseFunctionNode("TRY_PARSE", parameters));
            }
        }

        /// <summary>
        /// The stack holds, from bottom to top: the percentile argument, the WITHIN GROUP order
        /// item, and an optional over clause. Each is popped in reverse order.
        /// </summary>
        private static void ProcessPercentileFunctionsReduce(int indexRule)
        {
            OverClauseNode overNode = null;

            if (indexRule == RuleIds.PercentileContWithOverClause || indexRule == RuleIds.PercentileDiscWithOverClause)
            {
                overNode = s_stack.Pop() as OverClauseNode;
            }

            // If the popped node is not an OrderByExpressionNode, the "as" cast passes null to the
            // node.
            var orderByParameterNode = s_stack.Pop() as OrderByExpressionNode;
            var parameterNode = s_stack.Pop();

            // The CONT name is chosen for both CONT rules. Every other rule that reaches this
            // method is a DISC rule.
            string functionName = (indexRule == RuleIds.PercentileContWithOverClause || indexRule == RuleIds.PercentileCont) ? "PERCENTILE_CONT" : "PERCENTILE_DISC";

            s_stack.Push(new PercentileFunctionNode(functionName, parameterNode, orderByParameterNode, overNode));
        }

        /// <summary>
        /// Builds a general function call from the name node, its argument list and an optional
        /// over clause. The name decides which node type is created.
        /// </summary>
        private static void ProcessQualifiedFunctionReduce(int indexRule)
        {
            OverClauseNode overNode = null;

            if (indexRule == RuleIds.qualified_function__object_name__expression_parameters_over_clause)
            {
                overNode = s_stack.Pop() as OverClauseNode;
            }

            // The argument list is always present, even if empty, thanks to the parenthesis rule.
            // Beneath it is the name node, whose Expression text becomes the function name.
            var paramsList = s_stack.Pop();
            var function = s_stack.Pop().Expression;

            // Date/time functions are checked before other built-ins, so a name in both lists
            // becomes a DateTimeFunctionNode. Names in neither list become a plain FunctionNode.
            // Both checks compare names using the shared DatabaseInfo's IdComparator.
            if (BuildInFunctionsList.IsDateTimeFunction(function, s_dbInfo.IdComparator))
                s_stack.Push(new DateTimeFunctionNode(function, paramsList.Childs, overNode));
            else if (BuildInFunctionsList.IsBuildInFunction(function, s_dbInfo.IdComparator))
                s_stack.Push(new BuildInFunctionNode(function, paramsList.Childs, overNode));
            else
                s_stack.Push(new FunctionNode(function, paramsList.Childs, overNode));
        }

        /// <summary>
        /// Shared by the Identifier, T, Ts, D and Guid tokens. Each push here is a single
        /// unqualified name part that later dotted-name rules may fold into a larger name.
        /// </summary>
        private static void ReadIdentifier(string text)
        {
            s_stack.Push(new IdentifierNode(text));
        }
    }
}
