namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface IGauge : Base.IItem
    {
    }
}
