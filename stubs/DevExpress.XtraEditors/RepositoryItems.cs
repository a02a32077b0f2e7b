// Stand-in for DevExpress.XtraEditors.Repository (not served by NuGet): the repository a grid or tree list keeps its in-place editors in
using System.Collections.ObjectModel;

namespace DevExpress.XtraEditors.Repository
{
    public class RepositoryItemCollection : Collection<RepositoryItem>
    {
        /// <summary>A new editor of the named kind ("CheckEdit" is a RepositoryItemCheckEdit), added to the collection.</summary>
        public RepositoryItem Add(string editorName)
        {
            System.Type type = typeof(RepositoryItem).Assembly.GetType("DevExpress.XtraEditors.Repository.RepositoryItem" + editorName) ?? typeof(RepositoryItemTextEdit);
            RepositoryItem item = (RepositoryItem)System.Activator.CreateInstance(type);
            Add(item);
            return item;
        }

        public void AddRange(RepositoryItem[] items)
        {
            foreach (var item in items)
                Add(item);
        }
    }
}
