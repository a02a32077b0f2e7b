namespace SelsaRen.Common.Formatting.Autocomplete.Types
{
	/// <summary>
	/// Provides inner class Pair
	/// </summary>
	/// <typeparam name="TFirst">The first class</typeparam>
	/// <typeparam name="TSecond">The second class</typeparam>
	internal class Pair<TFirst, TSecond> where TFirst : struct where TSecond : struct
	{
		/// <summary>
		/// Both type arguments are value types, so the parameterless constructor leaves each at its
		/// default, e.g. 0 for int.
		/// </summary>
		private TFirst m_first;
		private TSecond m_second;

		/// <summary>
		/// Initialize instance of <see cref="Pair{TFirst,TSecond}"/>
		/// </summary>
		internal Pair()
		{
		}
        
		/// <summary>
		/// Initialize instance of <see cref="Pair{TFirst,TSecond}"/>
		/// </summary>
		/// <param name="first">The name of first variable</param>
		/// <param name="second">The name of second variable</param>
		internal Pair( TFirst first, TSecond second )
		{
			m_first = first;
			m_second = second;
		}

		/// <summary>
		/// Gets or sets first
		/// </summary>
		internal TFirst First
		{
			// Because TFirst is a struct, this returns a copy; changing a field of the copy does
			// not change the pair.
			get { return m_first; }
			set { m_first = value; }
		}

		/// <summary>
		/// Gets or sets second
		/// </summary>
		internal TSecond Second
		{
			get { return m_second; }
			set { m_second = value; }
		}
	}
}
