/*
 * Abstract tree node with a parent id, an overridable relative path and display text; the root
 * node's text is fixed.
 */
namespace SelsaRen.Common.SourceControl.Interfaces.NewImplementation
{
    public abstract class ProjectNode
    {
        public int ParentId { get; set; }
        public virtual string RelativePath { get; set; }

        public abstract string Text { get; }
    }

    public class RootProjectNode : ProjectNode
    {
        public override string Text
        { get { return RootPath; } }

        /// <summary>
        /// Read-only, so root Text always yields "$".
        /// </summary>
        private string RootPath { get; } = "$";
    }
}
