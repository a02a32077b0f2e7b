/*
 * Lists seven edition values, numbered implicitly 0 to 6 in declaration order.
 */
namespace SelsaRen.Common.DependencyExplorer.Utils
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
