namespace SelsaRen.Defrag.UI.Annotations
{
	/// <summary>
	/// Assertion condition type
	/// </summary>
	public enum AssertionConditionType
	{
		/// <summary>
		/// Explicit values keep the numbers fixed whatever the declared order.
		/// </summary>
		IS_TRUE = 0,
		IS_FALSE = 1,
		IS_NULL = 2,
		IS_NOT_NULL = 3
	}
}
