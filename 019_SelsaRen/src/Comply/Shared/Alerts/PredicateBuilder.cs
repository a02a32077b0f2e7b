using System;
using System.Linq;
using System.Linq.Expressions;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Dynamically constructs LINQ query expressions.
    /// </summary>
    public static class PredicateBuilder
    {
        /// <summary>
        /// Returns an expression that is always true.
        /// </summary>
        /// <typeparam name="T">Left side of equals operator</typeparam>
        /// <returns>Equals expression (true)</returns>
        public static Expression<Func<T, bool>> True<T>()
        {
            ParameterExpression parameter = Expression.Parameter(typeof(T), "f");
            return Expression.Lambda<Func<T, bool>>(Expression.Constant(true), parameter);
        }

        /// <summary>
        /// Returns an expression that is always false.
        /// </summary>
        /// <typeparam name="T">Left side of equals operator</typeparam>
        /// <returns>Equals expression (false)</returns>
        public static Expression<Func<T, bool>> False<T>()
        {
            ParameterExpression parameter = Expression.Parameter(typeof(T), "f");
            return Expression.Lambda<Func<T, bool>>(Expression.Constant(false), parameter);
        }

        /// <summary>
        /// Combine two expressions into one Or predicate.
        /// </summary>
        /// <typeparam name="T">Left side of equals operator</typeparam>
        /// <param name="expr1">Left side of OR operator</param>
        /// <param name="expr2">Right side of OR operator</param>
        /// <returns>OR expression</returns>
        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> expr1, Expression<Func<T, bool>> expr2)
        {
            // The second lambda has its own parameter, so it is invoked with the first lambda's
            // parameter. This gives the result a single shared parameter.
            var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
            // OrElse short-circuits, so expr2 is not evaluated when expr1 is true.
            return Expression.Lambda<Func<T, bool>>(Expression.OrElse(expr1.Body, invokedExpr), expr1.Parameters);
        }

        /// <summary>
        /// Combine two expressions into one And predicate.
        /// </summary>
        /// <typeparam name="T">Left side of equals operator</typeparam>
        /// <param name="expr1">Left side of AND operator</param>
        /// <param name="expr2">Right side of AND operator</param>
        /// <returns>AND expression</returns>
        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> expr1, Expression<Func<T, bool>> expr2)
        {
            var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
            // AndAlso short-circuits, so expr2 is not evaluated when expr1 is false.
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(expr1.Body, invokedExpr), expr1.Parameters);
        }

        /// <summary>
        /// Negate a predicate.
        /// </summary>
        /// <typeparam name="T">Left side of equals operator</typeparam>
        /// <param name="expr">Predicate to be negated</param>
        /// <returns>Negated expression</returns>
        public static Expression<Func<T, bool>> Not<T>(this Expression<Func<T, bool>> expr)
        {
            // The predicate is wrapped in an invocation over its own parameters, so the negated
            // lambda keeps the same parameter list.
            var invokedExpr = Expression.Invoke(expr, expr.Parameters.Cast<Expression>());
            return Expression.Lambda<Func<T, bool>>(Expression.Not(invokedExpr), expr.Parameters);
        }
    }
}
