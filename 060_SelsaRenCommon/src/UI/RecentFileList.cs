using System.Collections.ObjectModel;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// List of recently used project files, most recent first as added.
    /// </summary>
    public class RecentFileList : Collection<RecentFile>
    {
        public void Add(string filePath)
        {
            Add(new RecentFile(filePath));
        }
    }
}
