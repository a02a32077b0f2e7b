namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface IDataBar : Base.IItem
    {
    }
}
