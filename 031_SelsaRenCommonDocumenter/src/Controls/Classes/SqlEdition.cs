/*
 * SQL Server edition names, numbered by declaration order from 0 (Enterprise) to 6 (Azure).
 */
namespace SelsaRen.Common.Documenter.Controls.Classes
{
    public enum SqlEdition
    {
        Enterprise,
        BusinessInteligence,
        Developer,
        Standard,
        Workgroup,
        Express,
        Azure
    }
}
