/*
 * Enumerations for view file level, stored as a byte with Checkout at 255, and for view scope.
 */
namespace SelsaRen.Common.SharePointLoader.Data.Metadata.Web.View
{
    public enum FileLevel : byte
    {
      Published = 1,
      Draft = 2,
      Checkout = 255, // 0xFF
    }

    public enum ViewScope
    {
      Default = 0,
      Recursive = 1,
      RecursiveAll = 2,
      FilesOnly = 3,
    }
}
