/*
 * Holds a literal constant and decides equality by value where the kinds allow it. The constructor
 * normalises the text of some kinds and marks N-prefixed strings as Unicode. Equals first tries an
 * exact type-and-text match. It then uses IsTypeConstantNode to pick a shared family (integer and
 * hex, float and real, or strings) and compares parsed values or the text without the N prefix.
 * Parse failures make the nodes unequal instead of throwing.
 */
using System;
using System.Globalization;

namespace SelsaRen.Common.Dependency
{
	/// <summary>
	/// Expression node which represents a constant
	/// </summary>
	public class ConstantNode : ExpressionNode
	{
		#region fields

		private static readonly ExpressionConstantType[] s_floatNumber =
		{
			ExpressionConstantType.Float,
			ExpressionConstantType.Real
		};

		private static readonly ExpressionConstantType[] s_literal =
		{
			ExpressionConstantType.ASCIIString,
			ExpressionConstantType.UnicodeString
		};

		private static readonly ExpressionConstantType[] s_numeric =
		{
			ExpressionConstantType.Integer,
			ExpressionConstantType.HexLiteral
		};

		private readonly ExpressionConstantType m_type;

		#endregion
	
		#region constructor

		internal ConstantNode(string text, ExpressionConstantType type)
			: base(text, null)
		{
			m_type = type;
			// Real text is upper-cased and hex text lower-cased, so 1.5e3 and 1.5E3, or 0xFF and
			// 0xff, already match on the text check.
			switch (type)
			{
				case (ExpressionConstantType.Real):
					Text = text.ToUpperInvariant();
					break;
				case (ExpressionConstantType.HexLiteral):
					Text = text.ToLowerInvariant();
					break;
			}
			// An ASCII-string text that begins with N, such as N'abc', is re-typed as Unicode; the
			// text itself keeps the N prefix.
			if (type == ExpressionConstantType.ASCIIString
				&& text.Length > 0 && text[0] == 'N')
			{
				m_type = ExpressionConstantType.UnicodeString;
			}

		}

		#endregion

		#region properties

		/// <summary>
		/// Returns the type of constant expression node.
		/// </summary>
		public ExpressionConstantType ConstantType
		{
			get
			{
				return m_type;
			}
		}

		#endregion

		#region public methods
		
		/// <summary>
		/// This methods copmares two constant nodes and 
		/// returns true if their constant values are equals.
		/// </summary>
		/// <param name="expressionNode">Expression node.</param>
		/// <returns>Equality check.</returns>
		public override bool Equals(ExpressionNode expressionNode)
		{
			if (expressionNode is ConstantNode compareNode)
			{
				if (compareNode.ConstantType == ConstantType && compareNode.Text == Text)
				{
					return true;
				}

				try
				{
					// Example: Integer 255 and HexLiteral 0xff are both numeric; Convert.ToInt64
					// reads them in base 10 and base 16, and both give 255.
					switch (IsTypeConstantNode(this, compareNode))
					{
						case ExpressionConstantType.Null:
							return false;
						case ExpressionConstantType.Integer:
							if (Convert.ToInt64(Text, BaseDecType()).Equals(
								Convert.ToInt64(compareNode.Text, compareNode.BaseDecType())))
							{
								return true;
							}
							break;
						case ExpressionConstantType.Float:
							// A new NumberFormatInfo carries invariant settings, so '.' is the
							// decimal separator whatever the current culture; 1.50 and 1.5 parse
							// as equal.
							NumberFormatInfo numberFormatInfo = new NumberFormatInfo
							{
								CurrencyDecimalSeparator = "."
							};
							if (double.Parse(Text, numberFormatInfo)
								.Equals(double.Parse(compareNode.Text, numberFormatInfo)))
							{
								return true;
							}
							break;
						case ExpressionConstantType.ASCIIString:
							// Strings are compared after the N of Unicode ones is dropped, so
							// N'abc' equals 'abc'; the comparison is ordinal and case-sensitive.
							if (ConvertTextToASCIIString().Equals(compareNode.ConvertTextToASCIIString()))
							{
								return true;
							}
							break;
						default:
							return false;
					}
				}
				catch (ArgumentException)
				{
					// Text that cannot be parsed or is out of range, such as an integer too large
					// for Int64, makes the nodes unequal.
					return false;
				}
				catch (OverflowException)
				{
					return false;
				}
				catch (FormatException)
				{
					return false;
				}
				catch (NullReferenceException)
				{
					return false;
				}
			}
			return false;
		}

		#endregion

		#region private methods

		/// <summary>
		/// Radix for Convert.ToInt64: 10 for Integer and 16 for HexLiteral. Other kinds get 0,
		/// which the integer branch never sees because both nodes are numeric there.
		/// </summary>
		private int BaseDecType()
		{
			switch (ConstantType)
			{
				case ExpressionConstantType.Integer:
					return 10;
				case ExpressionConstantType.HexLiteral:
					return 16;
			}
			return 0;
		}

		private string ConvertTextToASCIIString()
		{
			if (ConstantType == ExpressionConstantType.UnicodeString && !string.IsNullOrEmpty(Text))
			{
				return Text.Substring(1);
			}
			return Text;
		}

		/// <summary>
		/// Returns the family shared by both nodes, or Null when they belong to different families
		/// such as Integer and Float, which Equals treats as unequal.
		/// </summary>
		private static ExpressionConstantType IsTypeConstantNode(ConstantNode node1, ConstantNode node2)
		{
			if (Array.IndexOf(s_numeric, node1.ConstantType) >= 0
				&& Array.IndexOf(s_numeric, node2.ConstantType) >= 0)
			{
				return ExpressionConstantType.Integer;
			}

			if (Array.IndexOf(s_floatNumber, node1.ConstantType) >= 0
				&& Array.IndexOf(s_floatNumber, node2.ConstantType) >= 0)
			{
				return ExpressionConstantType.Float;
			}

			if (Array.IndexOf(s_literal, node1.ConstantType) >= 0
				&& Array.IndexOf(s_literal, node2.ConstantType) >= 0)
			{
				return ExpressionConstantType.ASCIIString;
			}
			return ExpressionConstantType.Null;
		}

		#endregion
	}
}
