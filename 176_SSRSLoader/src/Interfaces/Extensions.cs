/*
 * Extension helpers. One runs a data origin's synchronous parameter lookup on the thread pool; the
 * other finds a catalog item by a file-style path.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using SSRSLoader.Extensions;
using SSRSLoader.Interfaces.CatalogItemDetails.Common;
using SSRSLoader.Interfaces.CatalogItems;
using SSRSLoader.Interfaces.CatalogItems.Base;

namespace SSRSLoader.Interfaces
{
    internal static class DataOriginInterfaceExtensions
    {
        public static Task<IEnumerable<IParameter>> GetParametersAsync(this IDataOrigin t,
            ICatalogItem                                 catalogItem)
        {
            // Task.Run moves the blocking call off the caller's thread; an exception from
            // GetParameters surfaces when the task is awaited.
            return Task.Run(() => t.GetParameters(catalogItem));
        }
    }

    public static class AgentInterfaceExtensions
    {
        /// <summary>
        /// Splits path into folder, name and extension. For example, Reports\Sales.rdl lists the
        /// items of Reports and returns the first one named Sales whose FileExtension is .rdl,
        /// comparing both with case-sensitive equality. An empty folder listing gives null, as does
        /// no match.
        /// </summary>
        public static ICatalogItem GetCatalogItemPath(this IAgent t, string path)
        {
            string folderPath = Path.GetDirectoryName(path);

            ICatalogItemSet items = t.GetCatalogItemsByPath(folderPath);

            if (!items.AnySafe())
            {
                return null;
            }

            string fileName = Path.GetFileNameWithoutExtension(path);
            string fileExt = Path.GetExtension(path);

            return items.FirstOrDefault(i => i.Name == fileName && i.FileExtension == fileExt);
        }
    }
}
