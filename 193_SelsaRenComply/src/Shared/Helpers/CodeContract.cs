/*
 * Guard helpers that throw when a check fails: ArgumentNullException or NullReferenceException for
 * a null value, and ArgumentException for a false condition.
 */
using System;

namespace SelsaRen.Comply.Shared.Helpers
{
	public static class CodeContract
	{
		public static void ArgumentNotNull<ReferenceType>(ReferenceType reference, string argumentName)
		{
			// For a value type this comparison is never true, so the call never throws.
			if (reference == null)
			{
				throw new ArgumentNullException(argumentName);
			}
		}

		public static void ReferenceNotNull<ReferenceType>(ReferenceType reference, string message)
		{
			if (reference == null)
			{
				throw new NullReferenceException(message);
			}
		}

		public static void ArgumentConditionIsTrue(bool condition, string message)
		{
			if (!condition)
			{
				throw new ArgumentException(message);
			}
		}
	}
}
