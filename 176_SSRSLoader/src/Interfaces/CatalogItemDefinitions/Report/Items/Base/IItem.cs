/*
 * A report item with name, bookmark, z-order and parent. Being a container lets items nest inside
 * each other.
 */
namespace SSRSLoader.Interfaces.CatalogItemDefinitions.Report.Items.Base
{
    public interface IItem : Report.Base.IItemContainer
    {
        string Bookmark { get; }
        string Name { get; }
        IItem Parent { get; }
        int ZIndex { get; }
    }
}
