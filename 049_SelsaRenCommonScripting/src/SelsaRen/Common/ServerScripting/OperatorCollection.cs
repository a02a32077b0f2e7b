/*
 * Loads SQL Server operators into this collection, keyed by each operator's key. Fill builds
 * either a full-metadata query, optionally filtered to a list of names, or a name-only query. It
 * reads the result into a DataTable through a SqlDataAdapter. It then creates and initialises one
 * Operator per row and adds it.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Collections.Specialized;
using System.Text;

namespace SelsaRen.Common.ServerScripting
{
	/// <summary>
	/// OperatorCollection class
	/// </summary>
	public class OperatorCollection : Common.Scripting.SqlObjectsCollection
	{
		/// <summary>
		/// OperatorCollection class constructor
		/// </summary>
		public OperatorCollection() : base("JobOperators")
		{
		}

		#region Fill collections

		/// <summary>
		/// Fills operator collection
		/// </summary>
		/// <param name="connection">Connection to sql server</param>
		/// <param name="fullReload">True if it should get all propertiese, false if just name of the object</param>
		/// <returns>True if successful</returns>
		internal bool Fill(SqlConnection connection, bool fullReload, StringCollection list)
		{
			SqlCommand command = connection.CreateCommand();
			command.CommandTimeout = 7200;
			command.CommandType = CommandType.Text;

			if (fullReload)
			{
				StringBuilder builder = new StringBuilder();
				// A null list adds no WHERE clause, so every operator is returned. An empty list
				// restricts the query to a name equal to an empty string.
				if (list == null)
				{
					builder.Append(string.Empty);
				}
				else if (list.Count == 0)
				{
					builder.Append("WHERE so.name in ('')");
				}
				else
				{
					builder.Append("WHERE so.name in (");
					// Each name becomes its own parameter, so two names produce "WHERE so.name in
					// (@operatorName0,@operatorName1)".
					for (int i=0;i<list.Count;i++)
					{
						string parameterName = string.Format(CultureInfo.InvariantCulture, "@operatorName{0}", i);
						builder.Append(parameterName);
						command.Parameters.AddWithValue(parameterName, (object)list[i] ?? DBNull.Value);
						if (i != list.Count-1)
							builder.Append(",");
					}
					builder.Append(")");
				}


				// The filter text built above is passed as the format argument to the metadata
				// query template.
				command.CommandText = string.Format(CultureInfo.InvariantCulture, QueryConstants.ReloadMetadataOperator, builder);

			}
			else
			{
				command.CommandText = QueryConstants.ReloadListOperator;
			}

			DataTable sqlOperators = new DataTable();
			SqlDataAdapter adapter = new SqlDataAdapter(command);
			adapter.Fill(sqlOperators);

			adapter.Dispose();
			command.Dispose();


			foreach (DataRow row in sqlOperators.Rows)
			{
				Operator oper = new Operator();
				oper.Init(row, fullReload);
				// Init sets Key from the object class and row id, for example "Operator.5".
				Add(oper.Key, oper);
			}

			return true;
		}

		#endregion

	}
}
