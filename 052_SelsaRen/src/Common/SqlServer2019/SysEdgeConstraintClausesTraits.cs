/*
 * Constant metadata for the sys view edge_constraint_clauses. FULL_NAME wraps SCHEMA and NAME each
 * in square brackets and joins them with a dot.
 */
namespace SelsaRen.Common.SqlServer2019
{
//-------------------------------------------------------------------------
public static class SysEdgeConstraintClausesTraits
{		
	/// <summary>
	/// Schema: sys
	/// Table: edge_constraint_clauses
	/// </summary>
   	public const string FULL_NAME = "[sys].[edge_constraint_clauses]";

	public const int ID = -602;
	public const string SCHEMA = "sys";
	public const string NAME = "edge_constraint_clauses";
	public const string TYPE = "V";
	public const bool IS_SYSTEM_TABLE = false;
	public const bool IS_TABLE = false;
	public const bool IS_FAKE_TABLE = false;
	public const bool IS_TABLE_FUNCTION = false;

	/// <summary>
	/// The four column numbers run from 1 to 4. OBJECT_ID comes first, and FROM_OBJECT_ID and
	/// TO_OBJECT_ID take 3 and 4.
	/// </summary>
	public const int OBJECT_ID_COLUMN_ID = 1;
	public const int CLAUSE_NUMBER_COLUMN_ID = 2;
	public const int FROM_OBJECT_ID_COLUMN_ID = 3;
	public const int TO_OBJECT_ID_COLUMN_ID = 4;
	}
}
