/*
 * Turns a tree of Condition objects into a compiled-ready lambda over AuditEvent and renders such
 * a lambda back as readable text. CreateExpression makes the single auditEvent parameter and hands
 * it to BuildCondition, which recurses through NextConditions and uses ChangeType to give each
 * compared value the property's own type. ExpressionToString depends on the lambda having exactly
 * one parameter.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using SelsaRen.Comply.Shared.Alerts;
using SelsaRen.Comply.Shared.Packages;

namespace SelsaRen.Comply.Shared.Helpers
{
	public static class ExpressionHelper
	{
		/// <summary>
		/// Returns null, not an always-true lambda, when conditions is null; the parameter is named
		/// auditEvent, and ExpressionToString swaps that prefix for the type name.
		/// </summary>
		public static Expression<Func<AuditEvent, bool>> CreateExpression(IEnumerable<Condition> conditions)
		{
			if (conditions == null)
			{
				return null;
			}

			ParameterExpression aeParameter = Expression.Parameter(typeof(AuditEvent), "auditEvent");
			Expression result = BuildCondition(aeParameter, null, conditions);
			return Expression.Lambda<Func<AuditEvent, bool>>(result, new[] {aeParameter});
		}

		/// <summary>
		/// Converts condition to string.
		/// </summary>
		/// <returns>String representation of the condition, e.g. AuditEvent.Host == "value" || AuditEvent.Login == "value"</returns>
		public static string ExpressionToString(Expression<Func<AuditEvent, bool>> exp)
		{
			if (exp == null)
			{
				return String.Empty;
			}

			string bodyContent = exp.Body.ToString();
			string parameterName = exp.Parameters[0].Name;
			string parameterType = exp.Parameters[0].Type.Name;

			// Example: body (auditEvent.Host == "a") OrElse (auditEvent.Login == "b") becomes
			// (AuditEvent.Host == "a") || (AuditEvent.Login == "b").
			return bodyContent.Replace(parameterName + ".", parameterType + ".").Replace("AndAlso", "&&").Replace("OrElse", "||");
		}

		/// <summary>
		/// Within one condition, each of its values gives one clause, and these are joined with Or.
		/// Its NextConditions group is then joined on, and the result is combined with the running
		/// expression, which is seeded by start, using that condition's LogicalOperator.
		/// </summary>
		public static Expression BuildCondition(Expression auditEventParameter, Expression start, IEnumerable<Condition> conditions)
		{
			Expression resultExpression = start;

			foreach (Condition cond in conditions)
			{
				Expression multipleValuesClause = null;

				MemberExpression memberExpression = Expression.Property(auditEventParameter, cond.PropertyName);

				foreach (object valueToCompare in cond.Values)
				{
					// The constant is converted and typed to the property's own type so that Equal
					// and the comparison nodes get operands of the same type.
					ConstantExpression constant = Expression.Constant(ChangeType(valueToCompare, _<AuditEvent>.Property(cond.PropertyName).PropertyType), _<AuditEvent>.Property(cond.PropertyName).PropertyType);
					Expression singleValueClause = null;
					switch (cond.MatchingOperation)
					{
						case MatchingOperation.Equals:
							singleValueClause = Expression.Equal(memberExpression, constant);
							break;
						case MatchingOperation.NotEquals:
							singleValueClause = Expression.Not(Expression.Equal(memberExpression, constant));
							break;
						case MatchingOperation.Contains:
						{
							// The null test comes first in AndAlso, so Contains is never called on
							// a null property value.
							BinaryExpression isMemberNotNull = Expression.NotEqual(memberExpression, Expression.Constant(null, _<AuditEvent>.Property(cond.PropertyName).PropertyType));
							MethodInfo method = typeof(string).GetMethod("Contains", new[] {typeof(string)});
							singleValueClause = Expression.AndAlso(isMemberNotNull, Expression.Call(memberExpression, method, constant));
							break;
						}
						case MatchingOperation.NotContains:
						{
							BinaryExpression isMemberNotNull = Expression.NotEqual(memberExpression, Expression.Constant(null, _<AuditEvent>.Property(cond.PropertyName).PropertyType));
							MethodInfo method = typeof(string).GetMethod("Contains", new[] {typeof(string)});
							UnaryExpression notContains = Expression.Not(Expression.Call(memberExpression, method, constant));

							singleValueClause = Expression.AndAlso(isMemberNotNull, notContains);
							break;
						}
						case MatchingOperation.StartsWith:
						case MatchingOperation.EndsWith:
						{
							BinaryExpression isMemberNotNull = Expression.NotEqual(memberExpression, Expression.Constant(null, _<AuditEvent>.Property(cond.PropertyName).PropertyType));
							// The method name comes from the enum name, so StartsWith and EndsWith
							// map to the string methods of the same name taking one string.
							MethodInfo method = typeof(string).GetMethod(cond.MatchingOperation.ToString(), new[] {typeof(string)});
							singleValueClause = Expression.AndAlso(isMemberNotNull, Expression.Call(memberExpression, method, constant));
							break;
						}
						case MatchingOperation.GreaterThan:
							singleValueClause = Expression.GreaterThan(memberExpression, constant);
							break;
						case MatchingOperation.LessThan:
							singleValueClause = Expression.LessThan(memberExpression, constant);
							break;
					}

					// An operation not handled above leaves singleValueClause null, and that value
					// adds nothing.
					if (multipleValuesClause == null)
					{
						multipleValuesClause = singleValueClause;
					}
					else if (singleValueClause != null)
					{
						multipleValuesClause = Expression.Or(multipleValuesClause, singleValueClause);
					}
				};

				if (cond.NextConditions != null && cond.NextConditions.Any())
				{
					Expression nextExpression = BuildCondition(auditEventParameter, null, cond.NextConditions);
					if (nextExpression != null)
					{
						// The whole nested group is joined with And or OrElse according to the
						// LogicalOperator of its first condition only.
						if (cond.NextConditions.First().LogicalOperator == LogicalOperator.And)
						{
							multipleValuesClause = (multipleValuesClause == null)
								? nextExpression
								: Expression.AndAlso(multipleValuesClause, nextExpression);
						}
						else
						{
							multipleValuesClause = (multipleValuesClause == null)
								? nextExpression
								: Expression.OrElse(multipleValuesClause, nextExpression);
						}
					}
				}

				// The first contributing condition seeds the result, so its own LogicalOperator is
				// not used.
				if (resultExpression == null)
				{
					resultExpression = multipleValuesClause;
				}
				else if (multipleValuesClause != null)
				{
					if (cond.LogicalOperator == LogicalOperator.And)
					{
						resultExpression = Expression.And(resultExpression, multipleValuesClause);
					}
					else
					{
						resultExpression = Expression.Or(resultExpression, multipleValuesClause);
					}
				}
			}
			return resultExpression;
		}

		/// <summary>
		/// Enums are built from their underlying value, and Nullable&lt;T&gt; targets turn null
		/// into null; any other value is converted to T.
		/// </summary>
		public static object ChangeType(object value, Type conversionType)
		{
			if (conversionType == null)
			{
				throw new ArgumentNullException("conversionType");
			}
			if (conversionType.IsEnum)
			{
				return Enum.ToObject(conversionType, value);
			}
			if (conversionType.IsGenericType && conversionType.GetGenericTypeDefinition().Equals(typeof (Nullable<>)))
			{
				if (value == null)
				{
					return null;
				}
				var nullableConverter = new NullableConverter(conversionType);
				conversionType = nullableConverter.UnderlyingType;
			}
			return Convert.ChangeType(value, conversionType);
		}
	}
}
