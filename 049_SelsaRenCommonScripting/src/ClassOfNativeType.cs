namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Family of a native SQL type, used to tell whether two column types are compatible.
	/// </summary>
	public enum ClassOfNativeType
	{
		None,
		Numeric,
		String,
		DateTime,
		Binary,
		Guid,
		HierarchyId,
		Another,
		Char,
		Text,
		LOB,
		NonNumeric,
		NonGeneral,
		Vardata,
		Nvardata,
		NUMERIC_FIXED,
		NUMERIC_VAR,
		NON_NUMERIC_NON_LOB_FIXED,
		NON_NUMERIC_NON_LOB_VAR,
		SPECIAL
	}
}
