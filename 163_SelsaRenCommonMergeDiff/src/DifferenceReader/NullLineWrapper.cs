/*
 * Stands in for a missing line on one side of an alignment: IsNullLine is always true, Text is
 * always empty and ignores writes, RawIndex reads -1 and throws on write, and AddValidDifference
 * throws. Only Index and the differences list hold state, so callers check IsNullLine before
 * treating it as a source line.
 */
using System;
using System.Collections.Generic;

namespace SelsaRen.Common.MergeDiff.DifferenceReader
{
	[Serializable]
	public class NullLineWrapper : ILineWrapper
	{
		public void AddValidDifference(IDifference diff)
		{
			throw new NotImplementedException();
		}

		private List<IDifference> m_differences = new List<IDifference>();
		/// <summary>
		/// List of all differences that occur in the line
		/// </summary>
		public virtual List<IDifference> Differences
		{
			get { return m_differences; }
			set { m_differences = null; }
		}

		/// <summary>
		/// Index of the line
		/// </summary>
		public int Index { get; set; }

		public bool IsNullLine => true;

		public int RawIndex
		{
			get { return -1; }
			set { throw new InvalidOperationException(); }
		}

		public virtual string Text
		{
			get { return string.Empty; }
			set { }
		}


		public override string ToString()
		{
			return string.Join(" , ", Index.ToString(), nameof(NullLineWrapper));
		}
	}
}
