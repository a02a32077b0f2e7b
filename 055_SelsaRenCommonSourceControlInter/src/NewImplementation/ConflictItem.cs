/*
 * Holds the three sides of a conflict as strings: ancestor, ours and theirs, in the same order the
 * constructor takes them.
 */
namespace SelsaRen.Common.SourceControl.Interfaces.NewImplementation
{
    public class ConflictItem
    {
        public string Ancestor { get; set; }
        public string Ours { get; set; }
        public string Theirs { get; set; }

        public ConflictItem(string ancestor, string ours, string theirs)
        {
            Ancestor = ancestor;
            Ours = ours;
            Theirs = theirs;
        }
    }
}
