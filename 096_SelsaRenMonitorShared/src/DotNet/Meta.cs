/*
 * Turns lambda expressions into the names of the members they use. The public overloads reject a
 * null expression and unwrap it to its body. GetName(Expression) then takes the name from a member
 * access, a method call, or a conversion around either one. GetNameValue also evaluates the right
 * side of a comparison lambda and returns the left member's name, that value and the operator's
 * description.
 */
using System;
using System.Linq.Expressions;

namespace SelsaRen.Monitor.Shared.DotNet
{
    public static class Meta  
    {
        public static string GetName<T>(Expression<Action<T>> expression)
        {
            if (expression == null)
            {
                // A null expression throws ArgumentException, not ArgumentNullException.
                throw new ArgumentException("The expression cannot be null.");
            }

            return GetName(expression.Body);
        }

        public static string GetName<T>(Expression<Func<T, object>> expression)
        {
            if (expression == null)
            {
                throw new ArgumentException("The expression cannot be null.");
            }

            // For x => x.Count, where the member is a value type, the body is a Convert node,
            // which the UnaryExpression branch handles.
            return GetName(expression.Body);
        }

        /// <summary>
        /// The instance only lets T be inferred from the receiver, as in item.GetName(x =&gt;
        /// x.Name).
        /// </summary>
        public static string GetName<T>(this T instance, Expression<Action<T>> expression)
        {
            return GetName(expression);
        }

        public static string GetName<T>(this T instance, Expression<Func<T, object>> expression)
        {
            return GetName(expression);
        }

        /// <summary>
        /// This call goes to GetName(Expression), because Expression&lt;Func&lt;T, TResult&gt;&gt;
        /// does not convert to the typed overloads unless TResult is object.
        /// </summary>
        public static string GetName<T, TResult>(this T instance, Expression<Func<T, TResult>> expression)
        {
            return GetName(expression);
        }

        public static Tuple<string, object, string> GetNameValue(Expression expression)
        {
            if (expression is LambdaExpression lamdaEx)
            {
                return GetNameValue(lamdaEx.Body);
            }

            // Only a comparison wrapped in a conversion is accepted, as when Expression<Func<T,
            // object>> boxes x => x.Id == 5. A bare BinaryExpression body falls through to the
            // exception.
            if (expression is UnaryExpression un && un.Operand is BinaryExpression be)
            {
                // The ExpressionType is cast to OperatorType, so the description depends on
                // OperatorType values lining up with ExpressionType values.
                string tp = ((OperatorType) be.NodeType).GetEnumDescription();
                // For x => x.Id == 5 this returns ("Id", 5, the Equal description). The right side
                // is compiled on its own, so a captured variable gives its current value, while a
                // right side that reads x fails to compile.
                return new Tuple<string, object, string>
                    (GetName(be.Left), Expression.Lambda(be.Right).Compile().DynamicInvoke(), tp);
            }

            throw new ArgumentException("Invalid expression expected Property == Value");
        }

        public static string GetName(Expression expression)
        {
            if (expression == null)
            {
                throw new ArgumentException("The expression cannot be null.");
            }

            if (expression is LambdaExpression lambdaEx)
            {
                return GetName(lambdaEx.Body);
            }

            if (expression is MemberExpression member)
            {
                return member.Member.Name;
            }

            if (expression is MethodCallExpression methodCall)
            {
                // For x => x.GetTotal() this returns GetTotal, and the call's arguments are
                // ignored.
                return methodCall.Method.Name;
            }

            if (expression is UnaryExpression unary)
            {
                return GetName(unary);
            }


            throw new ArgumentException("Invalid expression");
        }

        private static string GetName(UnaryExpression unaryExpression)
        {
            if (unaryExpression.Operand is MethodCallExpression methodExpression)
            {
                return methodExpression.Method.Name;
            }

            // Any other operand throws InvalidCastException, not the ArgumentException used
            // elsewhere.
            return ((MemberExpression) unaryExpression.Operand).Member.Name;
        }
    }
}
