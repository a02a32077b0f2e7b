namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Ids of the native SQL Server types (sys.types.system_type_id) that the loader tests for.
	/// </summary>
	public enum SqlNativeType
	{
		TimeStamp = 189
	}
}
