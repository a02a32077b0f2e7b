namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items
{
    public interface ITablix : Base.IItem
    {
    }
}
