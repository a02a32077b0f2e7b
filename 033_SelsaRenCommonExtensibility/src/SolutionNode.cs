namespace SelsaRen.Common.Extensibility
{
    /// <summary>
    /// A file or folder selected in Solution Explorer.
    /// </summary>
    public class SolutionNode
    {
        public enum SolutionNodeType
        {
            Folder,
            File
        }

        public string Name { get; set; }

        public string Path { get; set; }

        public SolutionNodeType NodeType { get; set; }
    }
}
