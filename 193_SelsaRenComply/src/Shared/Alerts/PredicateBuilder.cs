/*
 * Builds boolean expression-tree predicates by combining lambdas: True and False give starting
 * seeds, and Or, And and Not wrap existing lambdas into new ones over the first lambda's
 * parameters, so a filter can be grown one call at a time.
 */
using System;
using System.Linq;
using System.Linq.Expressions;

namespace SelsaRen.Comply.Shared.Alerts
{
    /// <summary>
    /// Class for dealing with Expression trees
    /// </summary>
    public static class PredicateBuilder
    {
        public static Expression<Func<T, bool>> True<T>() { return f => true; }
        public static Expression<Func<T, bool>> False<T>() { return f => false; }

        public static Expression<Func<T, bool>> Or<T>(this Expression<Func<T, bool>> expr1, Expression<Func<T, bool>> expr2)
        {
            // The second lambda is invoked with the first lambda's parameters rather than having
            // its body merged, so both bodies read the same argument; OrElse skips expr2 whenever
            // expr1 is already true.
            var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
            return Expression.Lambda<Func<T, bool>>(Expression.OrElse(expr1.Body, invokedExpr), expr1.Parameters);
        }

        public static Expression<Func<T, bool>> And<T>(this Expression<Func<T, bool>> expr1, Expression<Func<T, bool>> expr2)
        {
            var invokedExpr = Expression.Invoke(expr2, expr1.Parameters.Cast<Expression>());
            return Expression.Lambda<Func<T, bool>>(Expression.AndAlso(expr1.Body, invokedExpr), expr1.Parameters);
        }

        public static Expression<Func<T, bool>> Not<T>(this Expression<Func<T, bool>> expr)
        {
            var invokedExpr = Expression.Invoke(expr, expr.Parameters.Cast<Expression>());
            return Expression.Lambda<Func<T, bool>>(Expression.Not(invokedExpr), expr.Parameters);
        }
    }
}
