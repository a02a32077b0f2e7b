namespace SelsaRen.Common.Scripting.Types
{
	/// <summary>
	/// Comparing variant SQL objects(ADO.NET objects).
	/// </summary>
	internal class VariantComparer : BaseValueComparer
	{
		/// <summary>
		/// Compares values.
		/// </summary>
		/// <param name="value1">Value to be compared.</param>
		/// <param name="value2">Value to be compared to.</param>
		/*!
        * 
        * \returns
        * 0 - if values are equal; 1 - <i>value1</i> is greater than <i>value2</i>; -1 - <i>value2</i> is greater than <i>value1</i>.
        * 
        * Compares two variant values.
        * 
        * */
		internal override int InternalCompare(object value1, object value2)
		{
			// Types come from the runtime values, not from column metadata, so each pair of
			// variant values can resolve to a different common type.
			var type1 = TypeHelper.GetColumnTypeByValue(value1);
			var type2 = TypeHelper.GetColumnTypeByValue(value2);
			var commonType = TypeHelper.GetCommonType(type1, type2);

			// All conversion and comparison is delegated to TypeHelper. This comparer holds no
			// state, so one instance can be reused for any pair of values.
			return TypeHelper.CompareValues(commonType, type1, value1, type2, value2);
		}
	}
}
