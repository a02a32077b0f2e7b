namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface IMatrix : Base.IItem
    {
    }
}
