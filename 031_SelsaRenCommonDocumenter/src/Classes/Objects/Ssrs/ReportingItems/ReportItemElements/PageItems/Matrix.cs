/*
 * Declares the internal class Matrix, which has no members or behavior.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements.PageItems
{
    class Matrix
    {
    }
}
