namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface ITable : Base.IItem
    {
    }
}
