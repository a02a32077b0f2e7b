/*
 * Lists supported page sizes; A3 is zero, the default when unset.
 */
namespace SelsaRen.Common.Documenter
{
    public enum PageSize
    {
        A3,
        A4,
        Letter
    }
}
