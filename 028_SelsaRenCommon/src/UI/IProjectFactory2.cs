namespace SelsaRen.Common.UI
{
    /// <summary>
    /// All IDE Addins should provide an implementation of this interface in order to create, open and save project files
    /// </summary>
    public interface IProjectFactory2 : IProjectFactory
    {
        /// <summary>
        /// Caption for the first data source; the second applies only when HasTwoDataSources is
        /// true.
        /// </summary>
        string DatasourceName1 { get; }
        string DatasourceName2 { get; }
        bool HasTwoDataSources { get; }

        RecentFileList RecentProjects { get; }
    }
}
