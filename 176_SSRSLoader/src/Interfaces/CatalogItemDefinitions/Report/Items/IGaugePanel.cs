namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface IGaugePanel : Base.IItem
    {
    }
}
