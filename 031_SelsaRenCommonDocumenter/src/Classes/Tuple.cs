namespace SelsaRen.Common.Documenter.Classes
{
	/// <summary>
	/// Tuple static class
	/// </summary>
	public static class Tuple
	{
		#region Methods

		/// <summary>
		/// Initializes new instance of Tuple class
		/// <typeparam name="T1"></typeparam>
		/// <typeparam name="T2"></typeparam>
		/// </summary>
		/// <param name="parameter1">Parameter 1</param>
		/// <param name="parameter2">Parameter 2</param>
		/// <returns>New instance of Tuple</returns>
		public static Tuple<T1, T2> New<T1, T2>(T1 parameter1, T2 parameter2)
		{
			// Lets the type arguments be inferred from the parameters, so callers need not spell
			// out both types.
			return new Tuple<T1, T2>(parameter1, parameter2);
		}

		/// <summary>
		/// Initializes new instance of Tuple class
		/// <typeparam name="T1"></typeparam>
		/// <typeparam name="T2"></typeparam>
		/// <typeparam name="T3"></typeparam>
		/// </summary>
		/// <param name="parameter1">Parameter 1</param>
		/// <param name="parameter2">Parameter 2</param>
		/// <param name="parameter3">Parameter 3</param>
		/// <returns>New instance of Tuple</returns>
		public static Tuple<T1, T2, T3> New<T1, T2, T3>(T1 parameter1, T2 parameter2, T3 parameter3)
		{
			// Builds the three-value form; its properties are First, Second and Third, not Item1
			// to Item3.
			return new Tuple<T1, T2, T3>(parameter1, parameter2, parameter3);
		}


		/// <summary>
		/// Initializes new instance of Tuple class
		/// <typeparam name="T1"></typeparam>
		/// <typeparam name="T2"></typeparam>
		/// <typeparam name="T3"></typeparam>
		/// <typeparam name="T4"></typeparam>
		/// </summary>
		/// <param name="parameter1">Parameter 1</param>
		/// <param name="parameter2">Parameter 2</param>
		/// <param name="parameter3">Parameter 3</param>
		/// <param name="parameter4">Parameter 4</param>
		/// <returns>New instance of Tuple</returns>
		public static Tuple<T1, T2, T3, T4> New<T1, T2, T3, T4>(T1 parameter1, T2 parameter2, T3 parameter3, T4 parameter4)
		{
			// Each larger tuple inherits from the smaller one, so a four-value tuple can be passed
			// where a two-value one is expected.
			return new Tuple<T1, T2, T3, T4>(parameter1, parameter2, parameter3, parameter4);
		}


		#endregion
	}

	/// <summary>
	/// Tuple class
	/// </summary>
	/// <typeparam name="T">First type</typeparam>
	public class Tuple<T>
	{
		#region Constructor

		/// <summary>
		/// Initializes new instance of Tuple class
		/// </summary>
		/// <param name="first">First parameter</param>
		public Tuple(T first)
		{
			// The properties have setters, so unlike the framework tuples these values can change
			// after construction and should not be used as dictionary keys while they may change.
			First = first;
		}

		#endregion

		#region Properties

		/// <summary>
		/// First parameter
		/// </summary>
		public T First { get; set; }

		#endregion
	}

	/// <summary>
	/// Tuple class
	/// </summary>
	/// <typeparam name="T">First type</typeparam>
	/// <typeparam name="T2">Second type</typeparam>
	public class Tuple<T, T2> : Tuple<T>
	{
		#region Constructor

		/// <summary>
		/// Initializes new instance of Tuple class
		/// </summary>
		/// <param name="first">First parameter</param>
		/// <param name="second">Second parameter</param>
		public Tuple(T first, T2 second)
			: base(first)
		{
			// The base constructor has already set First before Second is assigned.
			Second = second;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Second parameter
		/// </summary>
		public T2 Second { get; set; }

		#endregion
	}

	/// <summary>
	/// Tuple class
	/// </summary>
	/// <typeparam name="T">First type</typeparam>
	/// <typeparam name="T2">Second type</typeparam>
	/// <typeparam name="T3">Third type</typeparam>
	public class Tuple<T, T2, T3> : Tuple<T, T2>
	{
		#region Constructor

		/// <summary>
		/// Initializes new instance of Tuple class
		/// </summary>
		/// <param name="first">First parameter</param>
		/// <param name="second">Second parameter</param>
		/// <param name="third">Third parameter</param>
		public Tuple(T first, T2 second, T3 third)
			: base(first, second)
		{
			// First and Second are set by the base chain; only the new value is stored here.
			Third = third;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Third parameter
		/// </summary>
		public T3 Third { get; set; }

		#endregion
	}

	/// <summary>
	/// Tuple class
	/// </summary>
	/// <typeparam name="T">First type</typeparam>
	/// <typeparam name="T2">Second type</typeparam>
	/// <typeparam name="T3">Third type</typeparam>
	/// <typeparam name="T4">Fourth type</typeparam>
	public class Tuple<T, T2, T3, T4> : Tuple<T, T2, T3>
	{
		#region Constructor

		/// <summary>
		/// Initializes new instance of Tuple class
		/// </summary>
		/// <param name="first">First parameter</param>
		/// <param name="second">Second parameter</param>
		/// <param name="third">Third parameter</param>
		/// <param name="fourth">Fourth parameter</param>
		public Tuple(T first, T2 second, T3 third, T4 fourth)
			: base(first, second, third)
		{
			// Equality is reference equality, since no Equals override exists, so two tuples with
			// the same values are not equal.
			Fourth = fourth;
		}

		#endregion

		#region Properties

		/// <summary>
		/// Fourth parameter
		/// </summary>
		public T4 Fourth { get; set; }

		#endregion
	}
}
