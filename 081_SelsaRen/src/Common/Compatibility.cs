/*
 * Supplies shared building blocks for equality and ordering operators. ReferenceComparisonHelper
 * first sorts a pair of references into a ReferenceComparisonResult. The null and same-reference
 * cases map straight to an Equals or CompareTo answer, and only two distinct non-null objects fall
 * through to the type's own Equals or CompareTo. ValueComparisonHelper serves structs: its object
 * overloads settle null and mismatched runtime types before unboxing, and its operator helpers
 * hand the pair to IComparable<T>.CompareTo. Both classes express ordering as -1, 0 and 1 through
 * their constants.
 */
using System;

namespace SelsaRen.Common
{
  [System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
  public static class ReferenceComparisonHelper
  {
    /// <summary>
    /// Values -1, 0 and 1 double as CompareTo results through the cast in
    /// ConvertResultToCompareToResult, which orders null before non-null. 2 marks the one case that
    /// needs the objects' own comparison, and 3 is remapped to 0 there.
    /// </summary>
    public enum ReferenceComparisonResult
    {
      LeftNullRightNotNull = -1,
      LeftAndRightNull = 0,
      LeftNotNullRightNull = 1,
      LeftAndRightNotNullNotEqual = 2,
      LeftAndRightNotNullAndEqual = 3,
    }

    public const int COMPARE_TO_RESULT_LEFT_LESS_THAN_RIGHT      = -1;
    public const int COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT       =  0;
    public const int COMPARE_TO_RESULT_LEFT_GREATER_THAN_RIGHT   =  1;

    /// <summary>
    /// Both checks reject only LeftAndRightNotNullNotEqual, the one case that references alone
    /// cannot decide; callers then fall back to the objects' own Equals or CompareTo.
    /// </summary>
    public static bool CanConvertResultToCompareToResult(ReferenceComparisonResult result)
    {
      return (result != ReferenceComparisonResult.LeftAndRightNotNullNotEqual);
    }

    public static bool CanConvertResultToEqualsResult(ReferenceComparisonResult result)
    {
      return (result != ReferenceComparisonResult.LeftAndRightNotNullNotEqual);
    }

    /// <summary>
    /// Normalizes a memcmp-style result by its sign: -37 becomes -1, 0 stays 0, and 12 becomes 1.
    /// </summary>
    public static int ConvertMemcmpResultToCompareToResult(int result)
    {
      if (result == COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT)
      {
        return COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT;
      }
      else if (result < 0)
      {
        return COMPARE_TO_RESULT_LEFT_LESS_THAN_RIGHT;
      }
      else
      {
        return COMPARE_TO_RESULT_LEFT_GREATER_THAN_RIGHT;
      }
    }

    /// <summary>
    /// Throws ArgumentException for the undecidable case. The same reference maps to 0, and the
    /// other cases are cast directly, so a null left against a non-null right gives -1.
    /// </summary>
    public static int ConvertResultToCompareToResult(ReferenceComparisonResult result)
    {
      if (!CanConvertResultToCompareToResult(result))
      {
        throw new ArgumentException(string.Format("ReferenceComparisonResult.{0} cannot be converted to CompareTo() result.", result));
      }

      if (result == ReferenceComparisonResult.LeftAndRightNotNullAndEqual)
      {
        return COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT;
      }

      return (int) result;
    }

    /// <summary>
    /// Same reference or both null compare equal, and exactly one null is unequal; the undecidable
    /// case and any value outside the enum throw ArgumentException.
    /// </summary>
    public static bool ConvertResultToEqualsResult(ReferenceComparisonResult result)
    {
      switch (result)
      {
        case ReferenceComparisonResult.LeftAndRightNull:
        {
          return true;
        }

        case ReferenceComparisonResult.LeftNullRightNotNull:
        {
          return false;
        }

        case ReferenceComparisonResult.LeftNotNullRightNull:
        {
          return false;
        }

        case ReferenceComparisonResult.LeftAndRightNotNullNotEqual:
        {
          throw new ArgumentException("ReferenceComparisonResult.LeftAndRightNotNullNotEqual cannot be converted to Equals() result.");
        }

        case ReferenceComparisonResult.LeftAndRightNotNullAndEqual:
        {
          return true;
        }

        default:
        {
          throw new ArgumentException("ReferenceComparisonResult value is unknown.");
        }
      }
    }

    /// <summary>
    /// Swaps the sides of a CompareTo result by negation: 1 becomes -1, -5 becomes 5, and 0 stays
    /// 0.
    /// </summary>
    public static int InvertCompareToResult(int result)
    {
      if (result == COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT)
      {
        return COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT;
      }

      return -(result);
    }

    /// <summary>
    /// Settles null and same-reference pairs first, so Equals is never invoked on a null left; only
    /// distinct non-null objects reach left.Equals(right).
    /// </summary>
    public static bool OperatorEqual<T>(IEquatable<T> left, T right)
    {
      ReferenceComparisonResult result = ReferenceComparison(left, right);

      if (CanConvertResultToEqualsResult(result))
      {
        return ConvertResultToEqualsResult(result);
      }

      return left.Equals(right);
    }

    public static bool OperatorGreaterThan<T>(IComparable<T> left, T right)
    {
      return (CompareTo(left, right) > COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT);
    }

    public static bool OperatorGreaterThanOrEqualTo<T>(IComparable<T> left, T right)
    {
      return (CompareTo(left, right) >= COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT);
    }

    public static bool OperatorLessThan<T>(IComparable<T> left, T right)
    {
      return (CompareTo(left, right) < COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT);
    }

    public static bool OperatorLessThanOrEqualTo<T>(IComparable<T> left, T right)
    {
      return (CompareTo(left, right) <= COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT);
    }

    /// <summary>
    /// Mirrors OperatorEqual with each outcome negated, so the two operators give opposite answers
    /// for a pair.
    /// </summary>
    public static bool OperatorNotEqual<T>(IEquatable<T> left, T right)
    {
      ReferenceComparisonResult result = ReferenceComparison(left, right);

      if (CanConvertResultToEqualsResult(result))
      {
        return !ConvertResultToEqualsResult(result);
      }

      return !left.Equals(right);
    }

    /// <summary>
    /// Identity is tested first; a second null check then tells two nulls apart from one shared
    /// object.
    /// </summary>
    public static ReferenceComparisonResult ReferenceComparison(object left, object right)
    {
      if (object.ReferenceEquals(left, right))
      {
        if (object.ReferenceEquals(left, null))
        {
          return ReferenceComparisonResult.LeftAndRightNull;
        }
        return ReferenceComparisonResult.LeftAndRightNotNullAndEqual;
      }

      if (object.ReferenceEquals(left, null))
      {
        return ReferenceComparisonResult.LeftNullRightNotNull;
      }


      if (object.ReferenceEquals(right, null))
      {
        return ReferenceComparisonResult.LeftNotNullRightNull;
      }

      return ReferenceComparisonResult.LeftAndRightNotNullNotEqual;
    }

    /// <summary>
    /// Never tests left for null. A null right gives LeftNotNullRightNull whatever left is, and a
    /// left equal to a non-null right gives LeftAndRightNotNullAndEqual.
    /// </summary>
    public static ReferenceComparisonResult ReferenceComparisonRight(object left, object right)
    {
      if (object.ReferenceEquals(right, null))
      {
        return ReferenceComparisonResult.LeftNotNullRightNull;
      }

      if (object.ReferenceEquals(left, right))
      {
        return ReferenceComparisonResult.LeftAndRightNotNullAndEqual;
      }

      return ReferenceComparisonResult.LeftAndRightNotNullNotEqual;
    }

    /// <summary>
    /// Backs the four ordering operators. Nulls sort before non-null objects, the same reference is
    /// equal, and only distinct non-null objects reach left.CompareTo(right).
    /// </summary>
    private static int CompareTo<T>(IComparable<T> left, T right)
    {
      ReferenceComparisonResult result = ReferenceComparison(left, right);

      if (CanConvertResultToCompareToResult(result))
      {
        return ConvertResultToCompareToResult(result);
      }

      return left.CompareTo(right);
    }
  }

  public static class ValueComparisonHelper
  {
    public const int COMPARE_TO_RESULT_LEFT_LESS_THAN_RIGHT      = -1;
    public const int COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT       =  0;
    public const int COMPARE_TO_RESULT_LEFT_GREATER_THAN_RIGHT   =  1;

    /// <summary>
    /// A null right ranks below left and returns 1. A right of another runtime type is ordered by
    /// the two type names, so the result then carries only a sign rather than exactly -1 or 1. A
    /// same-type right is unboxed and compared.
    /// </summary>
    public static int CompareTo<T>(IComparable<T> left, object right) where T : struct
    {
      if (object.ReferenceEquals(right, null))
      {
        return COMPARE_TO_RESULT_LEFT_GREATER_THAN_RIGHT;
      }

      if (left.GetType() != right.GetType())
      {
        return left.GetType().ToString().CompareTo(right.GetType().ToString());
      }

      return left.CompareTo((T) right);
    }

    /// <summary>
    /// Returns false for null or for a right of a different runtime type, so the unboxing cast to T
    /// runs only on a matching type.
    /// </summary>
    public static bool Equals<T>(IEquatable<T> left, object right) where T : struct
    {
      if (object.ReferenceEquals(right, null))
      {
        return false;
      }

      if (left.GetType() != right.GetType())
      {
        return false;
      }

      return left.Equals((T) right);
    }

    public static bool OperatorGreaterThan<T>(IComparable<T> left, T right) where T : struct
    {
      return (CompareTo(left, right) > COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT);
    }

    public static bool OperatorGreaterThanOrEqualTo<T>(IComparable<T> left, T right) where T : struct
    {
      return (CompareTo(left, right) >= COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT);
    }

    public static bool OperatorLessThan<T>(IComparable<T> left, T right) where T : struct
    {
      return (CompareTo(left, right) < COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT);
    }

    public static bool OperatorLessThanOrEqualTo<T>(IComparable<T> left, T right) where T : struct
    {
      return (CompareTo(left, right) <= COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT);
    }

    private static int CompareTo<T>(IComparable<T> left, T right) where T : struct
    {
      return left.CompareTo(right);
    }
  }
}
