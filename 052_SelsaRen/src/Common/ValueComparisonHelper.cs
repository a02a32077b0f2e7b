namespace SelsaRen.Common
{
	using System;


	/// <summary>
	/// Helper class providing generic comparison support for value types
	/// </summary>
	public static class ValueComparisonHelper
	{
		/// <summary>
		/// Callers should test only the sign: the type-mismatch branch returns a string comparison
		/// result, which is not limited to -1, 0 and 1.
		/// </summary>
		public const int COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT = 0;
		public const int COMPARE_TO_RESULT_LEFT_GREATER_THAN_RIGHT = 1;
		public const int COMPARE_TO_RESULT_LEFT_LESS_THAN_RIGHT = -1;


		/// <summary>
		/// Compares two values of the same type.
		/// </summary>
		/// <typeparam name="T">Type of values to compare</typeparam>
		/// <param name="left">First value to compare</param>
		/// <param name="right">Second value to compare</param>
		/// <returns>Returns 0 if both values are equal, -1 if left is less than right and 1 if left is greater than right.</returns>
		public static int CompareTo<T>(IComparable<T> left, object right)
			where T : struct
		{
			if (right == null)
			{
				// According MSDN "Any instance of any type is considered to follow a null reference in the sort order." 
				return 1;
			}

			// Different runtime types are ordered by type name with a culture-sensitive string
			// comparison. The order is consistent but says nothing about the values.
			if (left.GetType() != right.GetType())
			{
				return left.GetType().ToString().CompareTo(right.GetType().ToString());
			}

			// The unboxing cast matches, because the runtime types were found equal above.
			return left.CompareTo((T)right);
		}


		/// <summary>
		/// Checks whether the specified value is equal to this value.
		/// </summary>
		/// <typeparam name="T">Type of values to compare</typeparam>
		/// <param name="left">First value to compare</param>
		/// <param name="right">Second value to compare</param>
		/// <returns>True if both instances have the same type and value, false otherwise.</returns>
		public static bool Equals<T>(IEquatable<T> left, object right)
			where T : struct
		{
			// A value type instance never equals null.
			if (right == null)
			{
				return false;
			}

			if (left.GetType() != right.GetType())
			{
				return false;
			}

			return left.Equals((T)right);
		}


		/// <summary>
		/// Checks whether the left operand value is greater than the right operand value.
		/// </summary>
		/// <typeparam name="T">Type of values to compare</typeparam>
		/// <param name="left">First value to compare</param>
		/// <param name="right">Second value to compare</param>
		/// <returns>True if left is greater than right, false otherwise.</returns>
		public static bool OperatorGreaterThan<T>(IComparable<T> left, T right)
			where T : struct
		{
			// Overload resolution picks the private (IComparable<T>, T) overload, not the object
			// one. So right is not boxed and there is no null or type check.
			return CompareTo<T>(left, right) > 0;
		}


		/// <summary>
		/// Checks whether the left operand value is greater than the right operand value or whether the values are equal.
		/// </summary>
		/// <typeparam name="T">Type of values to compare</typeparam>
		/// <param name="left">First value to compare</param>
		/// <param name="right">Second value to compare</param>
		/// <returns>True if left is greater than right, or if values are equal, false otherwise.</returns>
		public static bool OperatorGreaterThanOrEqualTo<T>(IComparable<T> left, T right)
			where T : struct
		{
			return CompareTo<T>(left, right) >= 0;
		}


		/// <summary>
		/// Checks whether the left operand value is less than the right operand value.
		/// </summary>
		/// <typeparam name="T">Type of values to compare</typeparam>
		/// <param name="left">First value to compare</param>
		/// <param name="right">Second value to compare</param>
		/// <returns>True if left is less than right, false otherwise.</returns>
		public static bool OperatorLessThan<T>(IComparable<T> left, T right)
			where T : struct
		{
			return CompareTo<T>(left, right) < 0;
		}


		/// <summary>
		/// Checks whether the left operand value is less than the right operand value or whether the values are equal.
		/// </summary>
		/// <typeparam name="T">Type of values to compare</typeparam>
		/// <param name="left">First value to compare</param>
		/// <param name="right">Second value to compare</param>
		/// <returns>True if left is less than right, or if values are equal, false otherwise.</returns>
		public static bool OperatorLessThanOrEqualTo<T>(IComparable<T> left, T right)
			where T : struct
		{
			return CompareTo<T>(left, right) <= 0;
		}


		/// <summary>
		/// Compares two values of the same type.
		/// </summary>
		/// <typeparam name="T">Type of values to compare</typeparam>
		/// <param name="left">First value to compare</param>
		/// <param name="right">Second value to compare</param>
		/// <returns>Returns 0 if both values are equal, -1 if left is less than right and 1 if left is greater than right.</returns>
		private static int CompareTo<T>(IComparable<T> left, T right)
			where T : struct
		{
			// Passes straight to the type's own CompareTo(T), which decides the result range.
			return left.CompareTo(right);
		}
	}
}
