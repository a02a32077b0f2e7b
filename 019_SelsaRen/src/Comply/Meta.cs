using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace SelsaRen.Comply
{
	public static class Meta
	{
		/// <summary>
		/// Builds a dotted chain of calling method names, outermost first. With skip 0 and include
		/// 5 the frame for this method is dropped and up to five callers are kept, e.g.
		/// "Main.Run.Load".
		/// </summary>
		public static string GetExcutingName(int skip = 0, int include = 5)
		{
			var stackTrace = new StackTrace();
			// Skip(1) drops the frame for GetExcutingName itself, so skip counts only the frames
			// above the direct caller.
			var X = stackTrace.GetFrames().Skip(1 + skip).Take(include);
			string sName = string.Empty;

			// Frames come innermost first, so they are reversed to read from the outer caller
			// inward.
			foreach (var frame in X.Reverse())
			{
				sName = sName + frame.GetMethod().Name + ".";
			}

			// This drops the trailing dot; if no frames were taken the result stays empty.
			if (sName.EndsWith("."))
			{
				sName = sName.Remove(sName.Length - 1);
			}

			return sName;
		}

		/// <summary>
		/// Name of the variable - argument.
		/// Example: string name = Meta.GetName((string a) => a);
		/// Returns name = "a".
		/// </summary>
		/// <typeparam name="T">Type of the variable.</typeparam>
		/// <param name="expression">Empty expression like "i => i".</param>
		/// <returns>Name of the variable passed to expression.</returns>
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

		/// <summary>
		/// Gets the returned PropertyInfo for the given expression.
		/// </summary>
		/// <typeparam name="T">The type of value to be returned.</typeparam>
		/// <param name="expression">The expression that returns a property.</param>
		/// <returns>PropertyInfo.</returns>
		public static PropertyInfo Property<T>(this T instance, Expression<Func<T, object>> expression)
		{
			var name = GetName(expression);
			return typeof(T).GetProperty(name);
		}

		/// <summary>
		/// Name of the variable - argument.
		/// </summary>
		/// <typeparam name="T">Type of the variable.</typeparam>
		/// <param name="expression">Empty expression like "i => i".</param>
		/// <returns>Name of the variable passed to expression.</returns>
		public static string GetName<T>(this T instance, Expression<Action<T>> expression)
		{
			return GetName(expression);
		}

		/// <summary>
		/// Name of the variable - argument.
		/// </summary>
		/// <typeparam name="T">Type of the variable.</typeparam>
		/// <param name="expression">Empty expression like "i => i".</param>
		/// <returns>Name of the variable passed to expression.</returns>
		public static string GetName<T>(this T instance, Expression<Func<T, object>> expression)
		{
			return GetName(expression);
		}

		/// <summary>
		/// Name of the variable - argument.
		/// </summary>
		/// <typeparam name="T">Type of the variable.</typeparam>
		/// <param name="expression">Empty expression like "i => i".</param>
		/// <returns>Name of the variable passed to expression.</returns>
		public static string GetName<T, TResult>(this T instance, Expression<Func<T, TResult>> expression)
		{
			return GetName(expression);
		}

		/// <summary>
		/// Resolves a member or method name from an expression tree, unwrapping lambdas and unary
		/// nodes. Any other node kind throws ArgumentException.
		/// </summary>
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

			if (expression is ParameterExpression)
			{
				return ((ParameterExpression)expression).Name;
			}

			if (expression is MemberExpression)
			{
				var memberExpression = (MemberExpression)expression;
				return memberExpression.Member.Name;
			}

			if (expression is MethodCallExpression)
			{
				var methodCallExpression = (MethodCallExpression)expression;
				return methodCallExpression.Method.Name;
			}

			// Value-type members in a Func<T, object> body arrive wrapped in a Convert node, so
			// the operand is unwrapped here.
			if (expression is UnaryExpression)
			{
				var unaryExpression = (UnaryExpression)expression;
				return GetName(unaryExpression);
			}

			throw new ArgumentException("Invalid expression");
		}

		private static string GetName(UnaryExpression unaryExpression)
		{
			if (unaryExpression.Operand is MethodCallExpression)
			{
				var methodExpression = (MethodCallExpression)unaryExpression.Operand;
				return methodExpression.Method.Name;
			}

			// This assumes the operand is a member access; any other operand throws
			// InvalidCastException here.
			return ((MemberExpression)unaryExpression.Operand).Member.Name;
		}

		/// <summary>
		/// Meant for enum values: ToString gives the field name, whose Description is returned if
		/// present. A non-enum value, or a combined flags value, finds no field and falls back to
		/// ToString.
		/// </summary>
		public static string GetDescriptionFromObject(this object value)
		{
			Type type = value.GetType();
			FieldInfo fieldInfo = type.GetField(value.ToString());
			var attribs =
				 fieldInfo?.GetCustomAttributes(typeof(DescriptionAttribute), false) ?? new object[0];
			// SingleOrDefault throws if more than one DescriptionAttribute is found.
			var attrib = attribs.SingleOrDefault() as DescriptionAttribute;
			if (attrib != null)
			{
				return attrib.Description;
			}
			return value.ToString();
		}

		public static string GetDescriptionFromProperty(this PropertyInfo property)
		{
			var attribs = property.GetCustomAttributes(typeof(DescriptionAttribute), false);
			var attrib = attribs.SingleOrDefault() as DescriptionAttribute;
			if (attrib != null)
			{
				return attrib.Description;
			}
			return property.Name;
		}

		/// <summary>
		/// Returns null both when the property does not exist and when its value is null.
		/// </summary>
		public static object GetValueForProperty(this object target, string propertyName)
		{
			if (target == null)
			{
				throw new ArgumentNullException("target");
			}

			if (propertyName == null)
			{
				throw new ArgumentNullException("propertyName");
			}

			var pi = target.GetType().GetProperty(propertyName);

			if (pi != null)
			{
				return pi.GetValue(target);
			}

			return null;
		}
	}
}
