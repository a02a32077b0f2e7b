namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface ICustomReportItem : Base.IItem
    {
    }
}
