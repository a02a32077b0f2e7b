namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface IMap : Base.IItem
    {
    }
}
