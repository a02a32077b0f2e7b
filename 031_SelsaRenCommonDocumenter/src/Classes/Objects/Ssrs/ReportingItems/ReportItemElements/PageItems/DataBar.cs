/*
 * Declares the internal class DataBar, which has no members or behavior.
 */
namespace SelsaRen.Common.Documenter.Classes.Objects.Ssrs.ReportingItems.ReportItemElements.PageItems
{
    class DataBar
    {
    }
}
