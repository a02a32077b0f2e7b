/*
 * Declares a sink that receives an object's shape piece by piece: columns (optionally with
 * identity, primary-key and row-GUID flags), parameters, select-statement data and a function
 * class.
 */
using SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns;
using SelsaRen.Common.Scripting;

namespace SelsaRen.Common.Formatting.Helpers
{
    internal interface IScriptObject
    {
        void AddColumn(string name, string type);

        void AddColumn(string name, string type, bool isIdentity, bool isPrimaryKey, bool isRowGuidCol);

        void AddParameter(string name, string type);

        void SetSelectStatementData(SelectStatementData selectStatementData);

        void SetFunctionType(SqlObjClassEx sqlObjClassEx);
    }
}
