namespace SelsaRen.Common.ScriptMetadata.Internal.Enums
{
	/// <summary>
	/// Lower-case SQL Server type names used to compare parsed type names; the comparison is plain
	/// text, so the case of these values matters.
	/// </summary>
	internal static class DataTypeNames
	{
		//Exact numeric types

		/// <summary>
		/// bit
		/// </summary>
		internal const string BIT = "bit";

		/// <summary>
		/// int
		/// </summary>
		internal const string INT = "int";

		/// <summary>
		/// tinyint
		/// </summary>
		internal const string TINY_INT = "tinyint";

		/// <summary>
		/// smallint
		/// </summary>
		internal const string SMALL_INT = "smallint";

		/// <summary>
		/// bigint
		/// </summary>
		internal const string BIGINT = "bigint";

		/// <summary>
		/// decimal
		/// </summary>
		internal const string DECIMAL = "decimal";

		/// <summary>
		/// numeric
		/// </summary>
		internal const string NUMERIC = "numeric";

		/// <summary>
		/// money
		/// </summary>
		internal const string MONEY = "money";

		/// <summary>
		/// smallmoney
		/// </summary>
		internal const string SMALL_MONEY = "smallmoney";

		//Approximate numeric types

		/// <summary>
		/// float
		/// </summary>
		internal const string FLOAT = "float";

		/// <summary>
		/// real
		/// </summary>
		internal const string REAL = "real";

		//Character string types

		/// <summary>
		/// char
		/// </summary>
		internal const string CHAR = "char";

		/// <summary>
		/// nchar
		/// </summary>
		internal const string NCHAR = "nchar";

		/// <summary>
		/// sysname
		/// </summary>
		internal const string SYSNAME = "sysname";

		/// <summary>
		/// varchar
		/// </summary>
		internal const string VARCHAR = "varchar";

		//Date and time types

		/// <summary>
		/// datetime
		/// </summary>
		internal const string DATETIME = "datetime";

		/// <summary>
		/// smalldatetime
		/// </summary>
		internal const string SMALL_DATETIME = "smalldatetime";

		/// <summary>
		/// date
		/// </summary>
		internal const string DATE = "date";

		/// <summary>
		/// time
		/// </summary>
		internal const string TIME = "time";

		/// <summary>
		/// datetime2
		/// </summary>
		internal const string DATETIME2 = "datetime2";

		/// <summary>
		/// datetimeoffset
		/// </summary>
		internal const string DATETIMEOFFSET2 = "datetimeoffset";

		//Unique identifier type

		/// <summary>
		/// uniqueidentifier
		/// </summary>
		internal const string UNIQUEIDENTIFIER = "uniqueidentifier";
	}
}
