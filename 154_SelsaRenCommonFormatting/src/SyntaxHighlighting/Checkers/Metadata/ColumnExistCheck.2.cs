using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.Metadata
{
  /// <summary>
  /// Represents column existence check.
  /// </summary>
  internal class ColumnExistCheck: TokenCheck
  {
    #region fields

    /// <summary>
    /// Object name.
    /// </summary>
    private readonly ObjectName m_parentName;

    /// <summary>
    /// List of tokens for column items.
    /// </summary>
    private readonly List<Token> m_columnsTokens;

    #endregion

    #region constructors

    /// <summary>
    /// Initializes a new instance of the <see cref="ColumnExistCheck"/> class.
    /// </summary>
    /// <param name="token">The token should be checked.</param>
    /// <param name="baseLocation">The base token position.</param>
    /// <param name="parentName">The parent object name.</param>
    /// <param name="columnsTokens">List of tokens for column items.</param>
    public ColumnExistCheck(Token token, Location baseLocation, ObjectName parentName,
      List<Token> columnsTokens): base(token, baseLocation)
    {
      m_parentName = parentName;
      m_columnsTokens = columnsTokens;
    }

    #endregion

    /// <summary>
    /// Checks for whether specified column token fits the scope.
    /// </summary>
    /// <param name="metadataHelper">The metadata helper instance.</param>
    internal override CheckResult Check(MetadataHelper metadataHelper)
    {
      // When the parent is neither a view nor a table, or is not found, no column errors are
      // raised; the parent's own check reports that.
      ObjectItem parent = metadataHelper.FindObject(m_parentName, SqlTypes.View | SqlTypes.Table);
      if(parent != null)
      {
        // Only the first missing column is reported; the loop stops after one error.
        foreach(Token token in m_columnsTokens)
        {
          ObjectName columnName = ObjectName.GetObjectName(token);
          if(!ContainsColumn(parent, columnName.Name, metadataHelper))
          {
            AddError(new SyntaxError(Properties.Resource.ERROR_COLUMN_DOESNT_EXIST, columnName.Name, token));
            break;
          }
        }
      }
      // Success is returned even when an error was added; errors travel through AddError, not the
      // result.
      return CheckResult.CreateSucceededResult();
    }

    /// <summary>
    /// Determines whether the specified <see cref="ObjectItem"/> is contains column with specified name.
    /// </summary>
    /// <param name="objectItem">The <see cref="ObjectItem"/>.</param>
    /// <param name="columnName">Name of the column.</param>
    /// <param name="metadataHelper">The metadata helper instance.</param>
    /// <returns>True, if the <see cref="ObjectItem"/> is contains, otherwise False.</returns>
    private static bool ContainsColumn(ObjectItem objectItem, string columnName, MetadataHelper metadataHelper)
    {
      // Column names are compared with the helper's comparer, so case sensitivity follows the
      // database.
      return objectItem.Columns.Any(column => metadataHelper.EqualsString(column.Name, columnName));
    }
  }
}
