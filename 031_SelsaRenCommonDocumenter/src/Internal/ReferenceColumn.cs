/*
 * Pairs a foreign-key column with the column it references and keeps the foreign-key column's type
 * name, which is read once at construction from the key's FK table.
 */
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Documenter.Internal
{
  class ReferenceColumn
  {
    #region Fields

    readonly SqlReferenceColumn m_foreignKeyColumn;
    readonly SqlReferenceColumn m_referenceColumn;
    readonly string m_typeName;

    #endregion

    #region Constructors

    internal ReferenceColumn(SqlReferenceColumn foreignKeyColumn, SqlReferenceColumn referenceColumn, SqlForeignKey foreignKey)
    {
        //set fields
        m_foreignKeyColumn = foreignKeyColumn;
        m_referenceColumn = referenceColumn;

        // FKTable is cast with as, so a table that is not a SqlTable becomes null and the stored
        // type name becomes an empty string.
        m_typeName = GetTypeName(foreignKey.FKTable as SqlTable, foreignKeyColumn.Name);
    }

    #endregion

    #region Internal Static Functions

    internal static string GetForeignKeyColumnName(ReferenceColumn column)
    {
      return column.m_foreignKeyColumn.Name;
    }

    internal static string GetReferenceColumnName(ReferenceColumn column)
    {
      return column.m_referenceColumn.Name;
    }

    internal static string GetTypeName(ReferenceColumn column)
    {
      return column.m_typeName;
    }

    /// <summary>
    /// Finds the column by case-sensitive name match. A matching column with a user type yields
    /// UserTypeName, any other match yields NativeTypeName, and a null table or no match returns an
    /// empty string.
    /// </summary>
    internal static string GetTypeName(SqlTable table, string columnName)
    {
      if (table != null)
      {
        foreach (SqlColumn column in table.Columns)
          if (column.Name.Equals(columnName))
          {
            //column exists in current table, get informations
            if (column.HasUserType)
              return column.UserTypeName;
            return column.NativeTypeName;
          }
      }

      return string.Empty;
    }

    #endregion
  }
}
