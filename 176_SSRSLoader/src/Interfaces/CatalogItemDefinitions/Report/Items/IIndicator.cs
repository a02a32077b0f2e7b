namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface IIndicator : Base.IItem
    {
    }
}
