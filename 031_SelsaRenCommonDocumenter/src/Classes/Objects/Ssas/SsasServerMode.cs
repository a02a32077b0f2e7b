/*
 * Lists two SSAS server modes numbered from one, so zero matches neither of them.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.Ssas
{
    public enum SsasServerMode
    {
        Multidimensional = 1,
        Tabular = 2
    }
}
