namespace SelsaRen.Common.Scripting 
{
	/// <summary>
	/// Summary description for Sql2008IndexedConstraint.
	/// </summary>
	public interface ISql2008IndexedConstraint:ISql2005IndexedConstraint
	{
		/// <summary>
		/// Filter text for a filtered index; null means no filter.
		/// </summary>
		string FilterDefinition 
		{
			get;
			set;
		}
	}
}
