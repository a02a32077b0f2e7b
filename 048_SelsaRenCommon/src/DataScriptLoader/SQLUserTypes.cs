namespace SelsaRen.Common.DataScriptLoader
{
	/// <summary>The enum holds all User Defined Native SQL Server user defined types extracted in the INSERT statement parser core.</summary>
	public enum SQLUserTypes
	{
		/// <value>HIERARCHYID</value>
		Hierarchyid = 128,
		/// <value>GEOMETRY</value>
		Geometry,
		/// <value>GEOGRAPHY</value>
		Geography
	}

}
