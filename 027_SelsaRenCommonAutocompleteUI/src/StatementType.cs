/*
 * Lists statement keywords and their combinations, such as CreateTable beside Create and Table;
 * None is 0, so a default value means no statement.
 */
namespace SelsaRen.Common.AutocompleteUI
{
    internal enum StatementType
    {
        None = 0,

        Execute = 1,

        Create = 2,
        Table = 3,
        CreateTable = 4,
        Procedure = 5,
        Role = 6,
        CreateProcedure = 7,

        Alter = 8,
        AlterTable = 9,
        AlterRole = 10,

        Declare = 11,
        DeclareTable = 12,

        Select = 13,
        SelectTop = 14,
        Top = 15,

        CreateSearchPropertyList = 16,

        /// <summary>
        /// Other covers a recognised statement that matches none of the specific members.
        /// </summary>
        Other = 17,

        AlterApplicationRole = 18,
        Revoke = 19
    }
}
