/*
 * Holds a three-part log sequence number, made of two 32-bit parts and a 16-bit part, that orders
 * by lsn1, then lsn2, then lsn3. It parses from and prints to colon-separated hex. Its
 * object-typed Equals and CompareTo and its ordering operators go through ValueComparisonHelper,
 * which lands on the typed CompareTo(Lsn) or on the type checks for foreign objects.
 */
using System;
using System.Globalization;
using SelsaRen.Common;

namespace SelsaRen.Log
{
  [Serializable]
	[System.Reflection.Obfuscation(Exclude = true, ApplyToMembers = true)]
	public struct Lsn : IEquatable<Lsn>, IComparable<Lsn>, IComparable
  {
    private const int     THIS_IS_LESS_THAN_RHS_RETURN_VALUE     = ValueComparisonHelper.COMPARE_TO_RESULT_LEFT_LESS_THAN_RIGHT;
    private const int     THIS_IS_EQUAL_TO_RHS_RETURN_VALUE      = ValueComparisonHelper.COMPARE_TO_RESULT_LEFT_EQUAL_TO_RIGHT;
    private const int     THIS_IS_GREATER_THAN_RHS_RETURN_VALUE  = ValueComparisonHelper.COMPARE_TO_RESULT_LEFT_GREATER_THAN_RIGHT;
    /// <summary>
    /// Zero-padded uppercase hex: new Lsn(0x1A, 2, 3) prints 0000001A:00000002:0003, which Parse
    /// reads back.
    /// </summary>
    private const string  LSN_FORMAT                            = "{0:X8}:{1:X8}:{2:X4}";
    private       UInt16  m_lsn3;
    private       UInt32  m_lsn1;
    private       UInt32  m_lsn2;

    public Lsn(Lsn rhs)
    {
      this.m_lsn1 = rhs.m_lsn1;
      this.m_lsn2 = rhs.m_lsn2;
      this.m_lsn3 = rhs.m_lsn3;
    }

    public Lsn(UInt32 lsn1, UInt32 lsn2, UInt16 lsn3)
    {
      this.m_lsn1 = lsn1;
      this.m_lsn2 = lsn2;
      this.m_lsn3 = lsn3;
    }

    /// <summary>
    /// Parse also returns this value on bad input, so a failed parse cannot be told apart from the
    /// text 00000000:00000000:0000.
    /// </summary>
    public static Lsn Zero
    {
      get
      {
        return new Lsn(0, 0, 0);
      }
    }

    public bool IsZero
    {
      get
      {
        return (m_lsn1 == 0 && m_lsn2 == 0 && m_lsn3 == 0);
      }
    }

    public UInt16 Lsn3
    {
      get
      {
        return m_lsn3;
      }
    }

    public UInt32 Lsn1
    {
      get
      {
        return m_lsn1;
      }
    }

    public UInt32 Lsn2
    {
      get
      {
        return m_lsn2;
      }
    }

    public static bool operator !=(Lsn first, Lsn second)
    {
      return (!(first == second));
    }

    public static bool operator ==(Lsn first, Lsn second)
    {
      return (first.Equals(second));
    }

    public static bool operator <(Lsn first, Lsn second)
    {
      return ValueComparisonHelper.OperatorLessThan(first, second);
    }

    public static bool operator <=(Lsn first, Lsn second)
    {
      return ValueComparisonHelper.OperatorLessThanOrEqualTo(first, second);
    }

    public static bool operator >(Lsn first, Lsn second)
    {
      return ValueComparisonHelper.OperatorGreaterThan(first, second);
    }

    public static bool operator >=(Lsn first, Lsn second)
    {
      return ValueComparisonHelper.OperatorGreaterThanOrEqualTo(first, second);
    }

    /// <summary>
    /// Requires exactly three colon-separated parts, each accepted by TryParse as hex without a 0x
    /// prefix. A part too large for its width, such as 10000 in the last part, fails and yields
    /// Zero. A null input throws.
    /// </summary>
    public static Lsn Parse(String input)
    {
      String[]  lsnItems = input.Split(':');
      if (lsnItems.Length != 3)
      {
        return Zero;
      }
      UInt32  l1 = 0;
      UInt32  l2 = 0;
      UInt16  l3 = 0;
      if (UInt32.TryParse(lsnItems[0], NumberStyles.HexNumber, null, out l1) &&
          UInt32.TryParse(lsnItems[1], NumberStyles.HexNumber, null, out l2) &&
          UInt16.TryParse(lsnItems[2], NumberStyles.HexNumber, null, out l3))
      {
        return (new Lsn(l1, l2, l3));
      }
      return Zero;
    }

    /// <summary>
    /// Compares lsn1 first and moves to the next part only on a tie, so 1:FFFFFFFF:0 is less than
    /// 2:0:0.
    /// </summary>
    public int CompareTo(Lsn other)
    {
      if (this.m_lsn1 == other.m_lsn1)
      {
        if (this.m_lsn2 == other.m_lsn2)
        {
          if (this.m_lsn3 == other.m_lsn3)
          {
            return THIS_IS_EQUAL_TO_RHS_RETURN_VALUE;
          }
          return (this.m_lsn3 < other.m_lsn3 ? THIS_IS_LESS_THAN_RHS_RETURN_VALUE : THIS_IS_GREATER_THAN_RHS_RETURN_VALUE);              
        }
        return (this.m_lsn2 < other.m_lsn2 ? THIS_IS_LESS_THAN_RHS_RETURN_VALUE : THIS_IS_GREATER_THAN_RHS_RETURN_VALUE);        
      }
      return (this.m_lsn1 < other.m_lsn1 ? THIS_IS_LESS_THAN_RHS_RETURN_VALUE : THIS_IS_GREATER_THAN_RHS_RETURN_VALUE);
    }

    /// <summary>
    /// A null other ranks below this and returns 1; a value of another type is ordered by type
    /// name.
    /// </summary>
    public int CompareTo(Object other)
    {
      return ValueComparisonHelper.CompareTo(this, other);
    }

    public override bool Equals(Object other)
    {
      return ValueComparisonHelper.Equals(this, other);
    }

    public bool Equals(Lsn other)
    {
      return ((m_lsn1 == other.m_lsn1) && (m_lsn2 == other.m_lsn2) && (m_lsn3 == other.m_lsn3));
    }

    /// <summary>
    /// Combines lsn3, then lsn2, then lsn1, and the result depends on that order. Equal Lsns always
    /// hash alike, because Equals compares the same three fields.
    /// </summary>
    public override int GetHashCode()
    {
      int seed = 0;

      Hasher.Combine(ref seed, m_lsn3);
      Hasher.Combine(ref seed, m_lsn2);
      Hasher.Combine(ref seed, m_lsn1);

      return seed;
    }

    public override string ToString()
    {
      return string.Format(LSN_FORMAT, 
        m_lsn1,
        m_lsn2,
        m_lsn3);
    }
  }
}
