/*
 * Declares how a script object is filled: columns, optionally with identity, primary key and row
 * GUID flags, parameters, function class and select statement data.
 */
using System;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Helpers
{
  internal interface IScriptObject
  {
    void AddColumn(String name, String type);
    void AddColumn(String name, String type, Boolean isIdentity, Boolean isPrimaryKey, Boolean isRowGuidCol);
    void AddParameter(String name, String type);
    void SetFunctionType(SqlObjClassEx sqlObjClassEx);
    void SetSelectStatementData(SelectStatementData selectStatementData);
  }
}
