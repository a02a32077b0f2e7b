/*
 * A report item that also carries a text value.
 */
namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface ITextbox : Base.IItem, Report.Base.IItemContainer
    {
        string Value { get; }
    }
}
