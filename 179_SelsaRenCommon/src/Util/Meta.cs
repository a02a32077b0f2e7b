/*
 * Returns the name of the member or method that a lambda expression refers to. Every overload ends
 * in GetName(Expression). That method unwraps a lambda to its body and returns the member name or
 * the called method's name. For a Convert node, such as the one added when Func<T, object> boxes a
 * value-type property, it reads the name from the node's operand. Any other expression shape
 * throws ArgumentException.
 */
using System;
using System.Linq.Expressions;

namespace SelsaRen.Common.Util
{
    public static class Meta
    {
        /// <summary>
        /// Action form for methods: x =&gt; x.Save() yields "Save".
        /// </summary>
        public static string GetName<T>(Expression<Action<T>> expression)
        {
            if (expression == null)
            {
                throw new ArgumentException("The expression cannot be null.");
            }

            return GetName(expression.Body);
        }

        public static string GetName<T>(Expression<Func<T, Object>> expression)
        {
            if (expression == null)
            {
                throw new ArgumentException("The expression cannot be null.");
            }

            return GetName(expression.Body);
        }

        /// <summary>
        /// The instance is never read; it only lets the compiler infer T from the receiver.
        /// </summary>
        public static string GetName<T>(this T instance, Expression<Action<T>> expression)
        {
            return GetName<T>(expression);
        }

        public static string GetName<T>(this T instance, Expression<Func<T, Object>> expression)
        {
            return GetName<T>(expression);
        }

        /// <summary>
        /// TResult avoids the boxing Convert node. The whole lambda is passed on, and GetName
        /// unwraps it.
        /// </summary>
        public static string GetName<T, TResult>(this T instance, System.Linq.Expressions.Expression<Func<T, TResult>> expression)
        {
            return GetName(expression);
        }

        public static string GetName(Expression expression)
        {
            if (expression == null)
            {
                throw new ArgumentException("The expression cannot be null.");
            }

            if (expression is LambdaExpression)
            {
                return GetName(((LambdaExpression)expression).Body);
            }

            if (expression is MemberExpression)
            {
                // For a chain such as x => x.Address.City, only the outermost member is returned,
                // here "City".
                return ((MemberExpression)expression).Member.Name;
            }

            if (expression is MethodCallExpression)
            {
                return ((MethodCallExpression)expression).Method.Name;
            }

            if (expression is UnaryExpression)
            {
                return GetName((UnaryExpression)expression);
            }

            throw new ArgumentException("Invalid expression");
        }

        private static string GetName(UnaryExpression unaryExpression)
        {
            if (unaryExpression.Operand is MethodCallExpression)
            {
                MethodCallExpression methodExpression = ((MethodCallExpression)unaryExpression.Operand);
                return methodExpression.Method.Name;
            }

            // An operand that is neither a method call nor a member access makes this cast throw
            // InvalidCastException rather than ArgumentException.
            return ((MemberExpression)unaryExpression.Operand).Member.Name;
        }
    }
}
