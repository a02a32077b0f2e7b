namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface IList : Base.IItem
    {
    }
}
