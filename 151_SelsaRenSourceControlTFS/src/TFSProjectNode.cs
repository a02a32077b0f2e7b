using System.Diagnostics.CodeAnalysis;
using SelsaRen.Common.SourceControl.Interfaces.NewImplementation;

namespace SelsaRen.SourceControl.TFS
{
    /// <summary>
    /// This class represents a scmDatabase/Project/Folder in TFS source control.
    /// </summary>
    [SuppressMessage("StyleCop.CSharp.OrderingRules", "SA1202", Justification = "private function must be defined after the public properties")]
    public sealed class TFSProjectNode : ProjectNode
    {
        private string m_relativePath;

        /// <summary>
        /// Creates new instance of TFS project node
        /// </summary>
        /// <param name="relativePath">Relative source control path</param>
        public TFSProjectNode(string relativePath)
        {
            this.RelativePath = relativePath;
        }

        /// <summary>
        /// Gets or sets ProjectNode relative path.
        /// </summary>
        public override string RelativePath
        {
            // The stored path may lack the "$/" server root, so the getter adds it on every read.
            get => this.AppendRootIfNeed(this.m_relativePath);

            set => this.m_relativePath = value;
        }

        /// <summary>
        /// Gets projectnode text (UI representation).
        /// </summary>
        public override string Text
        {
            get
            {
                return this.Split();
            }
        }

        /// <summary>
        /// Ads '$/' before path if needed
        /// </summary>
        /// <param name="path"></param>
        /// <returns></returns>
        private string AppendRootIfNeed(string path)
        {
            // Expects a path of at least two characters. A path that already starts with "$/" is
            // returned unchanged, so the root is never doubled.
            if (path[0] == '$' && path[1] == '/')
            {
                return path;
            }

            return "$/" + path;
        }

        /// <summary>
        /// Splits the relative path and returns the project node name
        /// </summary>
        /// <returns>Project node name</returns>
        private string Split()
        {
            // Trailing slashes are trimmed first so that "$/Proj/Sub/" yields "Sub" and not an
            // empty segment. For "$/" itself the result is "$".
            var splitRelativePath = this.RelativePath.TrimEnd(new[] { '/' }).Split('/');
            return splitRelativePath[splitRelativePath.Length - 1];
        }
    }
}
