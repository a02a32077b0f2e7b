namespace SelsaRen.QueryExecutionPlan.DataModel
{
	public static class NullableHelper
	{
		/// <summary>
		/// Gets the value or have false.
		/// null => false, true => true, false => false
		/// </summary>
		/// <param name="value">The value.</param>
		/// <returns></returns>
		public static bool GetValueOrFalse(this bool? value)
		{
			// Treats an unknown value as false, so a caller cannot tell null from false.
			return value ?? false;
		}
	}
}
