namespace SelsaRen.SourceControl.StaticData
{
    public interface IStaticObjectInfo
    {
        /// <summary>
        /// Table name
        /// </summary>
        string TableName { get; }

        /// <summary>
        /// Path to repo
        /// </summary>
        string RepoPath { get; }

        /// <summary>
        /// Local path
        /// </summary>
        string LocalPath { get; }

        /// <summary>
        /// Path to xml file
        /// </summary>
        string XmlPath { get; }

        /// <summary>
        /// Finds right xml path by comparing table names
        /// </summary>
        /// <param name="name">Table name</param>
        void FindXmlFileForTable(string name);
    }
}
