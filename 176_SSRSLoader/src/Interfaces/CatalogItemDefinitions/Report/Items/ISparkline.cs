namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface ISparkline : Base.IItem
    {
    }
}
