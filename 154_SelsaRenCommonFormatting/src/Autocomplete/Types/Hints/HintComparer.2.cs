namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
	using System.Collections.Generic;

	/// <summary>
	/// Hints comparater
	/// </summary>
	internal class HintComparer : IComparer<IHint>
	{
		/// <summary>
		/// Should compare by name
		/// </summary>
		private readonly bool compareByName;
		
		/// <summary>
		/// Initializes a new instance of the <see cref="HintComparer"/> class
		/// </summary>
		/// <param name="compareByName">Should compare by name</param>
		internal HintComparer(bool compareByName)
		{
			this.compareByName = compareByName;
		}

		/// <summary>
		/// Compare two hints
		/// </summary>
		/// <param name="x">Hint x</param>
		/// <param name="y">Hint y</param>
		/// <returns>Compare result</returns>
		public int Compare(IHint x, IHint y)
		{
			if (x == null)
			{
				throw new System.ArgumentNullException(nameof(x));
			}
			if (y == null)
			{
				throw new System.ArgumentNullException(nameof(y));
			}
			
			// Hints are ordered by type first; names break ties only when compareByName is set.
			int compareResult = x.HintType.CompareTo(y.HintType);
			if (compareResult == 0 && compareByName)
			{
				// Display names compare ordinally and ignore case, so "abc" and "ABC" are equal.
				compareResult = System.StringComparer.OrdinalIgnoreCase.Compare(
					x.DisplayName, y.DisplayName);
			}
			
			return compareResult;
		}
	}
}
