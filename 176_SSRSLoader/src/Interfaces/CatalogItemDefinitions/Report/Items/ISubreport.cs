namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface ISubreport : Base.IItem
    {
    }
}
