namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface ILine : Base.IItem
    {
    }
}
