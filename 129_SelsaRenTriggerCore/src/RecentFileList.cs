using System.Collections.ObjectModel;
using System.Reflection;

namespace SelsaRen.Common.UI
{
    /// <summary>
    /// List of recently used project files, most recent first as added.
    /// </summary>
    public class RecentFileList : Collection<RecentFile>
    {
        public void Add(string filePath)
        {
            // RecentFile's constructor is internal to SelsaRen.Common.UI.
            Add((RecentFile)System.Activator.CreateInstance(typeof(RecentFile), BindingFlags.Instance | BindingFlags.NonPublic, null, new object[] { filePath }, null));
        }
    }
}
