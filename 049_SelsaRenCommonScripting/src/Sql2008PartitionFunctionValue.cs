namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Microsoft Sql2008 object implements IScriptableObject.
	/// </summary>
	public class Sql2008PartitionFunctionValue : Sql2005PartitionFunctionValue
	{
		#region Constructors
		/// <summary>
		/// Adds nothing to the 2005 value; it exists so Sql2008 objects create their own type.
		/// </summary>
		internal Sql2008PartitionFunctionValue()
		{
		}
		#endregion
	}
}
