/*
 * SQL Server 2008 partition function that creates 2008 boundary values and builds its own type
 * statement for 2008-level scripts.
 */
using System.Xml.Serialization;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008PartitionFunction.
	/// </summary>
	public class Sql2008PartitionFunction : Sql2005PartitionFunction, ISql2008Object
	{
		#region construction

		internal Sql2008PartitionFunction() {}

		#endregion
		
		#region properties and methods			
		internal override Sql2005PartitionFunctionValue CreatePartitionFunctionValue()
		{
			return new Sql2008PartitionFunctionValue();
		}

		#region variable type support
		protected override string GetTypeStatement()
		{			
			// Applies at level Sql2008 or above, or at minus Sql2014 or below; other levels use
			// the base statement. For nchar and nvarchar the length is halved, so MaxLength 20
			// gives a length of 10. Other types pass MaxLength through unchanged.
			if (this.Formater.Options.ScriptCompatibility >= ScriptCompatibilityLevel.Sql2008 ||
				(int)this.Formater.Options.ScriptCompatibility <= -(int)ScriptCompatibilityLevel.Sql2014)
			{
				if (this.SystemTypeName == "nchar" || this.SystemTypeName=="nvarchar")
					return this.Formater.BuildTypeStatement(this.SystemTypeName, this.MaxLength / 2, this.TypeScale, true);					
				else
					return this.Formater.BuildTypeStatement(this.SystemTypeName, this.MaxLength , this.TypeScale, true);					
			}
			else
				return base.GetTypeStatement();
		}
		#endregion 

		#endregion
	}
}
