namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface IImage : Base.IItem
    {
    }
}
