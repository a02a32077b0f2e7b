using SelsaRen.Common.ScriptMetadata.Internal.Loaders;

namespace SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces
{
	/// <summary>
	/// Common interface for objects which value type depend on data type
	/// </summary>
	internal interface ITypeObject
	{
		/// <summary>
		/// Contains current type's SqlDataType
		/// </summary>
		SqlDataType SqlDataType { get; set; }

		/// <summary>
		/// Sets SqlType and SqlDataType
		/// </summary>
		/// <param name="sqlType">Parsed SqlType object</param>
		/// <param name="sqlDataType">Sql type data stored in m_dbo_systypes table</param>
		void SetSqlType(SqlType sqlType, SqlDataType sqlDataType);
	}
}
