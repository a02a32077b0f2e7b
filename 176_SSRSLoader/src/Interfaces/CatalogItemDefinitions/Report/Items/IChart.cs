namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface IChart : Base.IItem
    {
    }
}
