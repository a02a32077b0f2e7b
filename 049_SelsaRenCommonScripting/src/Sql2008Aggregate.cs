/*
 * Supplies the SQL Server 2008 aggregate's parameter list text and makes its parameter factory
 * return Sql2008Parameter objects.
 */
using System.Text;

namespace SelsaRen.Common.Scripting
{
	/// <summary>
	/// Summary description for Sql2008Aggregate.
	/// </summary>
	public class Sql2008Aggregate : Sql2005Aggregate, ISql2008AssemblyModule
	{		
		#region construction
		internal Sql2008Aggregate() {}
		#endregion

		#region properties and methods
		public override string ParameterDefinition
		{
			get
			{
				System.Text.StringBuilder definition = new System.Text.StringBuilder();
				// Each parameter sits on its own tab-indented line, with a comma and line break
				// before every one but the first. Two parameters give tab p1, comma, line break,
				// tab p2. No parameters give an empty string.
				foreach(Sql2005Parameter parameter in this.Parameters)
				{
					if(definition.Length > 0)
						definition.AppendFormat(",{0}", this.Formater.Cr);
					
					definition.AppendFormat("{0}{1}", this.Formater.Tab, parameter.ParameterDefinition);
				}

				return definition.ToString();
			}
		}

		internal override SqlParameter CreateParameter()
		{
			return new Sql2008Parameter();
		}

		#endregion
	}
}
