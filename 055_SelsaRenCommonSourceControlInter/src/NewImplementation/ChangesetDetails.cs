/*
 * Bundles three strings (type, path and status), which the single constructor sets and which stay
 * writable afterwards.
 */
namespace SelsaRen.Common.SourceControl.Interfaces.NewImplementation
{
    public class ChangesetDetails
    {
        public string Type { get; set; }
        public string Path { get; set; }
        public string Status { get; set; }

        public ChangesetDetails(string type, string path, string status)
        {
            Type = type;
            Path = path;
            Status = status;
        }
    }
}
