/*
 * Extracts the name of the member or method a lambda points at, so names come from code instead of
 * string literals: x => x.Name gives "Name" and x => x.Load() gives "Load". Lambdas are unwrapped
 * to their body first, and any other expression shape raises ArgumentException.
 */
using System;
using System.Linq.Expressions;

namespace SelsaRen.Audit
{
    public static class Meta
    {
        public static string GetName<T>(Expression<Func<T, object>> expression)
        {
            if (expression == null)            
                throw new ArgumentException("The expression cannot be null.");
            
            return GetName(expression.Body);
        }

        public static string GetName(Expression expression)
        {
            if (expression == null)
                throw new ArgumentException("The expression cannot be null.");

            if (expression is LambdaExpression)
                return GetName(((LambdaExpression)expression).Body);

            if (expression is MemberExpression)
                return ((MemberExpression)expression).Member.Name;

            if (expression is MethodCallExpression)
                return ((MethodCallExpression)expression).Method.Name;

            // A value-type member returned as object is wrapped in a Convert node, as in x =>
            // x.Count, so the unary overload looks at its operand.
            if (expression is UnaryExpression)
                return GetName((UnaryExpression)expression);

            throw new ArgumentException("Invalid expression");
        }

        private static string GetName(UnaryExpression unaryExpression)
        {
            if (unaryExpression.Operand is MethodCallExpression)            
                return ((MethodCallExpression)unaryExpression.Operand).Method.Name;            

            // An operand that is neither a method call nor a member access makes this cast throw
            // InvalidCastException rather than ArgumentException.
            return ((MemberExpression) unaryExpression.Operand).Member.Name;
        }

    }
}
