namespace SelsaRen.Common.Scripting {
	/// <summary>
	/// this interface shall be implemented by all objects that
	/// have columns and permissions
	/// </summary>
	public interface ISecuredObject:ISqlObject
	{
		/// <summary>
		/// Columns of a table-like object that carries permissions.
		/// </summary>
		ColumnsCollection Columns{get;}		
		/// <summary>
		/// returns column by id, used in scripting process
		/// </summary>
		/// <param name="id"></param>
		/// <returns></returns>
		ITopObjectColumn GetTopObjectColumnById(int id);
	}
}
