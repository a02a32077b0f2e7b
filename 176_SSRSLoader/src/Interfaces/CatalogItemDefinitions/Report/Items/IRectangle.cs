namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface IRectangle : Base.IItem
    {
    }
}
