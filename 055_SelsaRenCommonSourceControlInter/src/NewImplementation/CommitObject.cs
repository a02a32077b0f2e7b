/*
 * Public fields pair a CommitChangeType with a path and a relative path, with no constructor
 * logic.
 */
using SelsaRen.Common.SourceControl.Interfaces.Types;

namespace SelsaRen.Common.SourceControl.Interfaces.NewImplementation
{
    public class CommitObject
    {
        public CommitChangeType CommitChangeType;
        public string Path;
        public string RelativePath;
    }
}
