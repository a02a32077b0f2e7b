/*
 * Reflection helpers that turn lambda expressions and the current call stack into member and
 * method names. The GetName overloads all funnel into the Expression-based one, which strips off
 * the lambda and returns the name of the member accessed or the method called. A conversion node
 * wrapping a member or call, as appears when a value-type property is returned as object, is
 * unwrapped first. Any other expression shape is rejected with ArgumentException.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;

namespace SelsaRen.Comply.Shared.Helpers
{
    public static class Meta
    {
        /// <summary>
        /// Joins the names of up to include calling methods, outermost first, with dots.
        /// </summary>
        public static string GetExcutingName(int skip = 0, int include = 5)
        {
            StackTrace stackTrace = new StackTrace();
            // Skipping one frame drops GetExcutingName itself; with A calling B calling this
            // method and skip 0, the frames left are B, A and up to three more callers, which
            // become "...A.B" after reversing.
            IEnumerable<StackFrame> methods = stackTrace.GetFrames().Skip(1 + skip).Take(include);

            String methodNames = string.Empty;
            foreach (StackFrame stackFrame in methods.Reverse())
            {
                methodNames += stackFrame.GetMethod().Name + ".";
            }

            // Removes the trailing dot left by the loop; when no frames remain the result is an
            // empty string.
            if (methodNames.EndsWith("."))
                methodNames = methodNames.Remove(methodNames.Length - 1);

            return methodNames;
        }

        public static string GetName<T>(Expression<Action<T>> expression)
        {
            if (expression == null)
            {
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

            return GetName(expression.Body);
        }

        public static PropertyInfo Property<T>(this T instance, Expression<Func<T, object>> expression)
        {
            string propertyName = GetName(expression);
            // Looks the name up as a public property of T, so a method call expression or
            // non-public member yields null.
            return typeof(T).GetProperty(propertyName);
        }

        public static string GetName<T>(this T instance, Expression<Action<T>> expression)
        {
            return GetName(expression);
        }

        public static string GetName<T>(this T instance, Expression<Func<T, object>> expression)
        {
            return GetName(expression);
        }

        public static string GetName<T,TResult>(this T instance, Expression<Func<T,TResult>> expression)
        {
            // The cast selects the Expression overload and avoids calling this method again.
            return GetName((Expression)expression);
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
                MemberExpression memberExpression = (MemberExpression)expression;
                return memberExpression.Member.Name;
            }

            if (expression is MethodCallExpression)
            {
                MethodCallExpression methodCallExpression = (MethodCallExpression)expression;
                return methodCallExpression.Method.Name;
            }

            // Covers lambdas such as x => x.Count typed as Func<T, object>, where the value-type
            // member is wrapped in a Convert node.
            if (expression is UnaryExpression)
            {
                UnaryExpression unaryExpression = (UnaryExpression)expression;
                return GetName(unaryExpression);
            }

            throw new ArgumentException("Invalid expression");
        }

        static string GetName(UnaryExpression unaryExpression)
        {
            if (unaryExpression.Operand is MethodCallExpression)
            {
                MethodCallExpression methodExpression = (MethodCallExpression)unaryExpression.Operand;
                return methodExpression.Method.Name;
            }

            // Any operand that is neither a method call nor a member access fails here with an
            // InvalidCastException rather than the ArgumentException used above.
            return ((MemberExpression)unaryExpression.Operand).Member.Name;
        }
    }
}
