// Stand-in for DevExpress.XtraEditors.Repository (not served by NuGet): the repository a grid or tree list keeps its in-place editors in
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        public void AddRange(RepositoryItem[] items)
        {
            foreach (var item in items)
                Add(item);
        }
    }
}
