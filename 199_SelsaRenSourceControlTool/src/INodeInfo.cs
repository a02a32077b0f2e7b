/*
 * Identifies a tree node by server, database and node type strings.
 */
namespace SelsaRen.SourceControlTool
{
    public interface INodeInfo
    {
        string Server { get; }

        string Database { get; }

        string NodeType { get; }
    }
}
