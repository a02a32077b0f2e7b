/*
 * Walks a ScriptDom syntax tree for an EXECUTE statement and the scalar expressions it may
 * contain, passing each reachable node through the overloads of this partial class. With typeTest
 * true, an overload checks the node's runtime type and forwards it to the overload for the most
 * specific class it lists. With typeTest false, it instead calls its base class's overload on the
 * same node, then visits its own child properties with typeTest true. A node is therefore handled
 * once per level of its class chain, down to the TSqlFragment overload, and each child is
 * dispatched again from its declared property type. The cast at each call picks the overload at
 * compile time, so the casts decide which level runs next.
 */
using System.Linq;
using Microsoft.SqlServer.TransactSql.ScriptDom;

namespace SelsaRen.Common.SyncScriptBuilder.Sql.Expressions
{
    /// <summary>
    /// Set of methods for cleaning T-SQL fragments from any 
    /// references to tokens on index 0.
    /// </summary>
    public partial class TokensRefererencesCleaner
    {
        /// <summary>
        /// Cleans execute statement script from references to tokens on index 0.
        /// </summary>
        /// <param name="statement">T-SQL ExecuteStatement.</param>
        /// <param name="typeTest">Scan for type test of passed parameters.</param>
        public static void Clean(ExecuteStatement statement, bool typeTest)
        {
            // A null root is a no-op, so callers can pass an absent statement without checking.
            if (statement == null)
                return;

            // The cast picks the TSqlStatement overload, so the statement's own level is handled
            // before any of its children.
            CleanType((TSqlStatement)statement, false);
            // The specification and the options are children, so they get typeTest true and are
            // routed by their runtime types.
            CleanType(statement.ExecuteSpecification, true);
            CleanEnumerable(statement.Options, true);
        }

        /// <summary>
        /// Handles the parts of an EXEC call: the variable that receives the return status, the
        /// linked server name, the EXECUTE AS context and the called module or string.
        /// </summary>
        private static void CleanType(ExecuteSpecification statement, bool typeTest)
        {
            if (statement == null)
                return;

            // The base level comes first, then the children. Any child may be null because every
            // overload returns early on null.
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.Variable, true);
            CleanType(statement.LinkedServer, true);
            CleanType(statement.ExecuteContext, true);
            CleanType(statement.ExecutableEntity, true);
        }


        /// <summary>
        /// Visits no child properties and never reads typeTest. It only passes the node up to the
        /// ValueExpression level with typeTest false.
        /// </summary>
        private static void CleanType(VariableReference statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((ValueExpression)statement, false);
        }


        private static void CleanType(ValueExpression statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                // Testing for an exact type match or IsSubclassOf is true for the class and every
                // class derived from it, so subclasses of a listed class also take its branch.
                if (statement.GetType() == typeof(Literal) || statement.GetType().IsSubclassOf(typeof(Literal)))
                {
                    CleanType((Literal)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(VariableReference) || statement.GetType().IsSubclassOf(typeof(VariableReference)))
                {
                    CleanType((VariableReference)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(GlobalVariableExpression) || statement.GetType().IsSubclassOf(typeof(GlobalVariableExpression)))
                {
                    CleanType((GlobalVariableExpression)statement, true);
                    return;
                }
            }

            // Passing false stops the PrimaryExpression overload from dispatching back down to
            // ValueExpression, which would recurse without end.
            CleanType((PrimaryExpression)statement, false);
        }


        /// <summary>
        /// Routes each literal kind to its own overload. Every one of those overloads climbs back
        /// here with typeTest false, so each literal is handled at the Literal, ValueExpression,
        /// PrimaryExpression, ScalarExpression and TSqlFragment levels, plus its Collation.
        /// </summary>
        private static void CleanType(Literal statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                // The first matching branch wins and returns, so if one listed class derived from
                // another, the order of these tests would decide which overload runs.
                if (statement.GetType() == typeof(IdentifierLiteral) || statement.GetType().IsSubclassOf(typeof(IdentifierLiteral)))
                {
                    CleanType((IdentifierLiteral)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(IntegerLiteral) || statement.GetType().IsSubclassOf(typeof(IntegerLiteral)))
                {
                    CleanType((IntegerLiteral)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(NumericLiteral) || statement.GetType().IsSubclassOf(typeof(NumericLiteral)))
                {
                    CleanType((NumericLiteral)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(RealLiteral) || statement.GetType().IsSubclassOf(typeof(RealLiteral)))
                {
                    CleanType((RealLiteral)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(MoneyLiteral) || statement.GetType().IsSubclassOf(typeof(MoneyLiteral)))
                {
                    CleanType((MoneyLiteral)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(BinaryLiteral) || statement.GetType().IsSubclassOf(typeof(BinaryLiteral)))
                {
                    CleanType((BinaryLiteral)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(StringLiteral) || statement.GetType().IsSubclassOf(typeof(StringLiteral)))
                {
                    CleanType((StringLiteral)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(NullLiteral) || statement.GetType().IsSubclassOf(typeof(NullLiteral)))
                {
                    CleanType((NullLiteral)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(DefaultLiteral) || statement.GetType().IsSubclassOf(typeof(DefaultLiteral)))
                {
                    CleanType((DefaultLiteral)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(MaxLiteral) || statement.GetType().IsSubclassOf(typeof(MaxLiteral)))
                {
                    CleanType((MaxLiteral)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(OdbcLiteral) || statement.GetType().IsSubclassOf(typeof(OdbcLiteral)))
                {
                    CleanType((OdbcLiteral)statement, true);
                    return;
                }
            }

            // Unmatched literal types and calls with typeTest false both land here and continue
            // one level up.
            CleanType((ValueExpression)statement, false);
        }


        /// <summary>
        /// Leaf literal overloads share one shape: skip null, then hand the node to the Literal
        /// overload with typeTest false so it is not routed back down. For an IntegerLiteral the
        /// trace is IntegerLiteral, then Literal(false), ValueExpression(false),
        /// PrimaryExpression(false), ScalarExpression(false) and TSqlFragment(false); after that,
        /// PrimaryExpression visits Collation.
        /// </summary>
        private static void CleanType(IdentifierLiteral statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((Literal)statement, false);
        }


        private static void CleanType(IntegerLiteral statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((Literal)statement, false);
        }


        private static void CleanType(NumericLiteral statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((Literal)statement, false);
        }


        private static void CleanType(RealLiteral statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((Literal)statement, false);
        }


        private static void CleanType(MoneyLiteral statement, bool typeTest)
        {
            if (statement == null)
                return;

            // Money literals add no child visits; the whole chain comes from the Literal level.
            CleanType((Literal)statement, false);
        }


        private static void CleanType(BinaryLiteral statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((Literal)statement, false);
        }


        private static void CleanType(StringLiteral statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((Literal)statement, false);
        }


        private static void CleanType(NullLiteral statement, bool typeTest)
        {
            if (statement == null)
                return;

            // NULL has no value text of its own here, but it still goes through the same chain,
            // including a possible Collation.
            CleanType((Literal)statement, false);
        }


        private static void CleanType(DefaultLiteral statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((Literal)statement, false);
        }


        private static void CleanType(MaxLiteral statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((Literal)statement, false);
        }


        private static void CleanType(OdbcLiteral statement, bool typeTest)
        {
            if (statement == null)
                return;

            // ODBC literals, like the other leaves, add no child visits of their own.
            CleanType((Literal)statement, false);
        }


        /// <summary>
        /// Goes up to the ValueExpression level, not Literal, because global variables sit beside
        /// literals rather than under them.
        /// </summary>
        private static void CleanType(GlobalVariableExpression statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((ValueExpression)statement, false);
        }


        /// <summary>
        /// Dispatcher for the primary expression family: values, CASE and its shorthand forms,
        /// conversion and parse calls, function calls, subqueries, parentheses, column references
        /// and sequence values.
        /// </summary>
        private static void CleanType(PrimaryExpression statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                // ValueExpression is tested first and is itself a PrimaryExpression subclass, so
                // every literal and variable leaves here and is refined again by the
                // ValueExpression overload.
                if (statement.GetType() == typeof(ValueExpression) || statement.GetType().IsSubclassOf(typeof(ValueExpression)))
                {
                    CleanType((ValueExpression)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(UserDefinedTypePropertyAccess) || statement.GetType().IsSubclassOf(typeof(UserDefinedTypePropertyAccess)))
                {
                    CleanType((UserDefinedTypePropertyAccess)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(CaseExpression) || statement.GetType().IsSubclassOf(typeof(CaseExpression)))
                {
                    CleanType((CaseExpression)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(NullIfExpression) || statement.GetType().IsSubclassOf(typeof(NullIfExpression)))
                {
                    CleanType((NullIfExpression)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(CoalesceExpression) || statement.GetType().IsSubclassOf(typeof(CoalesceExpression)))
                {
                    CleanType((CoalesceExpression)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(IIfCall) || statement.GetType().IsSubclassOf(typeof(IIfCall)))
                {
                    CleanType((IIfCall)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(ConvertCall) || statement.GetType().IsSubclassOf(typeof(ConvertCall)))
                {
                    CleanType((ConvertCall)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(TryConvertCall) || statement.GetType().IsSubclassOf(typeof(TryConvertCall)))
                {
                    CleanType((TryConvertCall)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(ParseCall) || statement.GetType().IsSubclassOf(typeof(ParseCall)))
                {
                    CleanType((ParseCall)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(TryParseCall) || statement.GetType().IsSubclassOf(typeof(TryParseCall)))
                {
                    CleanType((TryParseCall)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(CastCall) || statement.GetType().IsSubclassOf(typeof(CastCall)))
                {
                    CleanType((CastCall)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(TryCastCall) || statement.GetType().IsSubclassOf(typeof(TryCastCall)))
                {
                    CleanType((TryCastCall)statement, true);
                    return;
                }

                // Each call kind listed from here on has its own overload taking the same flag;
                // this branch passes the node on unchanged.
                if (statement.GetType() == typeof(FunctionCall) || statement.GetType().IsSubclassOf(typeof(FunctionCall)))
                {
                    CleanType((FunctionCall)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(LeftFunctionCall) || statement.GetType().IsSubclassOf(typeof(LeftFunctionCall)))
                {
                    CleanType((LeftFunctionCall)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(RightFunctionCall) || statement.GetType().IsSubclassOf(typeof(RightFunctionCall)))
                {
                    CleanType((RightFunctionCall)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(PartitionFunctionCall) || statement.GetType().IsSubclassOf(typeof(PartitionFunctionCall)))
                {
                    CleanType((PartitionFunctionCall)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(ParameterlessCall) || statement.GetType().IsSubclassOf(typeof(ParameterlessCall)))
                {
                    CleanType((ParameterlessCall)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(ScalarSubquery) || statement.GetType().IsSubclassOf(typeof(ScalarSubquery)))
                {
                    CleanType((ScalarSubquery)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(OdbcFunctionCall) || statement.GetType().IsSubclassOf(typeof(OdbcFunctionCall)))
                {
                    CleanType((OdbcFunctionCall)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(ParenthesisExpression) || statement.GetType().IsSubclassOf(typeof(ParenthesisExpression)))
                {
                    CleanType((ParenthesisExpression)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(ColumnReferenceExpression) || statement.GetType().IsSubclassOf(typeof(ColumnReferenceExpression)))
                {
                    CleanType((ColumnReferenceExpression)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(NextValueForExpression) || statement.GetType().IsSubclassOf(typeof(NextValueForExpression)))
                {
                    CleanType((NextValueForExpression)statement, true);
                    return;
                }
            }

            // Shared handling for primary expressions: the ScalarExpression level first, then the
            // optional COLLATE name, an Identifier dispatched with typeTest true. A
            // PrimaryExpression subclass not listed above ends here, so only its base levels and
            // Collation are visited by this code.
            CleanType((ScalarExpression)statement, false);
            CleanType(statement.Collation, true);
        }


        /// <summary>
        /// Covers property access on a user-defined type value, where the target and the property
        /// name are both children.
        /// </summary>
        private static void CleanType(UserDefinedTypePropertyAccess statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((PrimaryExpression)statement, false);
            // The target is a CallTarget and is routed by its runtime kind; the property name goes
            // to the Identifier dispatcher.
            CleanType(statement.CallTarget, true);
            CleanType(statement.PropertyName, true);
        }


        /// <summary>
        /// Dispatcher for call targets. A plain CallTarget, or a call with typeTest false, falls to
        /// the TSqlFragment level, because CallTarget has no shared children here.
        /// </summary>
        private static void CleanType(CallTarget statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(ExpressionCallTarget) || statement.GetType().IsSubclassOf(typeof(ExpressionCallTarget)))
                {
                    CleanType((ExpressionCallTarget)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(MultiPartIdentifierCallTarget) || statement.GetType().IsSubclassOf(typeof(MultiPartIdentifierCallTarget)))
                {
                    CleanType((MultiPartIdentifierCallTarget)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(UserDefinedTypeCallTarget) || statement.GetType().IsSubclassOf(typeof(UserDefinedTypeCallTarget)))
                {
                    CleanType((UserDefinedTypeCallTarget)statement, true);
                    return;
                }
            }

            CleanType((TSqlFragment)statement, false);
        }


        /// <summary>
        /// The target's Expression is a ScalarExpression child, so it enters the full dispatch
        /// chain from the top.
        /// </summary>
        private static void CleanType(ExpressionCallTarget statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((CallTarget)statement, false);
            CleanType(statement.Expression, true);
        }


        /// <summary>
        /// The root dispatcher for any expression-typed property. PrimaryExpression is checked
        /// first, so that large family is split off before the binary, unary, snippet and other
        /// scalar kinds are tested.
        /// </summary>
        private static void CleanType(ScalarExpression statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(PrimaryExpression) || statement.GetType().IsSubclassOf(typeof(PrimaryExpression)))
                {
                    CleanType((PrimaryExpression)statement, true);
                    return;
                }
                
                if (statement.GetType() == typeof(ExtractFromExpression) || statement.GetType().IsSubclassOf(typeof(ExtractFromExpression)))
                {
                    CleanType((ExtractFromExpression)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(OdbcConvertSpecification) || statement.GetType().IsSubclassOf(typeof(OdbcConvertSpecification)))
                {
                    CleanType((OdbcConvertSpecification)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(BinaryExpression) || statement.GetType().IsSubclassOf(typeof(BinaryExpression)))
                {
                    CleanType((BinaryExpression)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(IdentityFunctionCall) || statement.GetType().IsSubclassOf(typeof(IdentityFunctionCall)))
                {
                    CleanType((IdentityFunctionCall)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(UnaryExpression) || statement.GetType().IsSubclassOf(typeof(UnaryExpression)))
                {
                    CleanType((UnaryExpression)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(ScalarExpressionSnippet) || statement.GetType().IsSubclassOf(typeof(ScalarExpressionSnippet)))
                {
                    CleanType((ScalarExpressionSnippet)statement, true);
                    return;
                }
                
                if (statement.GetType() == typeof(SourceDeclaration) || statement.GetType().IsSubclassOf(typeof(SourceDeclaration)))
                {
                    CleanType((SourceDeclaration)statement, true);
                    return;
                }
            }

            // This fallback is also the final step of every typeTest-false chain above, so the
            // fragment level runs once for every expression node.
            CleanType((TSqlFragment)statement, false);
        }


        /// <summary>
        /// Holds an expression and the element name extracted from it (an Identifier). The base
        /// level is handled before both children.
        /// </summary>
        private static void CleanType(ExtractFromExpression statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((ScalarExpression)statement, false);
            CleanType(statement.Expression, true);
            CleanType(statement.ExtractedElement, true);
        }


        /// <summary>
        /// Dispatcher for identifiers. Only the two listed subclasses are refined; a plain
        /// Identifier skips both tests.
        /// </summary>
        private static void CleanType(Identifier statement, bool typeTest)
        {
            if (statement == null)
                return;

            if (typeTest)
            {
                if (statement.GetType() == typeof(SqlCommandIdentifier) || statement.GetType().IsSubclassOf(typeof(SqlCommandIdentifier)))
                {
                    CleanType((SqlCommandIdentifier)statement, true);
                    return;
                }
                
                if (statement.GetType() == typeof(IdentifierSnippet) || statement.GetType().IsSubclassOf(typeof(IdentifierSnippet)))
                {
                    CleanType((IdentifierSnippet)statement, true);
                    return;
                }
            }

            // A plain Identifier, such as a Collation or LinkedServer name, goes straight to the
            // TSqlFragment level. This overload visits no child properties.
            CleanType((TSqlFragment)statement, false);
        }


        private static void CleanType(SqlCommandIdentifier statement, bool typeTest)
        {
            if (statement == null)
                return;

            // Passes false so the Identifier overload does not dispatch back here.
            CleanType((Identifier)statement, false);
        }


        private static void CleanType(IdentifierSnippet statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((Identifier)statement, false);
        }


        private static void CleanType(OdbcConvertSpecification statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((ScalarExpression)statement, false);
            // The ODBC conversion's target is held as an Identifier, so it goes through the
            // identifier dispatcher.
            CleanType(statement.Identifier, true);
        }


        /// <summary>
        /// Both operands are ScalarExpressions and are dispatched first operand then second. Nested
        /// binary expressions recurse, so the stack grows by one chain of calls per nesting level.
        /// </summary>
        private static void CleanType(BinaryExpression statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((ScalarExpression)statement, false);
            CleanType(statement.FirstExpression, true);
            CleanType(statement.SecondExpression, true);
        }


        /// <summary>
        /// Handles IDENTITY(type, seed, increment). Seed and Increment can be null when only the
        /// type is given, and the null guard at the top of the ScalarExpression overload absorbs
        /// that.
        /// </summary>
        private static void CleanType(IdentityFunctionCall statement, bool typeTest)
        {
            if (statement == null)
                return;

            CleanType((ScalarExpression)statement, false);
            CleanType(statement.DataType, true);
            CleanType(statement.Seed, true);
            CleanType(statement.Increment, true);
        }


        /// <summary>
        /// Dispatcher for data type references. With typeTest false, or for an unlisted subclass,
        /// it handles only the fragment level and the type's name.
        /// </summary>
        private static void CleanType(DataTypeReference statement, bool typeTest)
        {
            if (statement == null)
                return;
         
            if (typeTest)
            {
                // SqlDataTypeReference and UserDataTypeReference derive from
                // ParameterizedDataTypeReference, so the IsSubclassOf test sends both down this
                // branch.
                if (statement.GetType() == typeof(ParameterizedDataTypeReference) || statement.GetType().IsSubclassOf(typeof(ParameterizedDataTypeReference)))
                {
                    CleanType((ParameterizedDataTypeReference)statement, true);
                    return;
                }

                if (statement.GetType() == typeof(XmlDataTypeReference) || statement.GetType().IsSubclassOf(typeof(XmlDataTypeReference)))
                {
                    CleanType((XmlDataTypeReference)statement, true);
                    return;
                }
            }

            // Base handling for data types: the fragment level first, then the Name, a
            // SchemaObjectName dispatched with typeTest true.
            CleanType((TSqlFragment)statement, false);
            CleanType(statement.Name, true);
        }
    }
}
