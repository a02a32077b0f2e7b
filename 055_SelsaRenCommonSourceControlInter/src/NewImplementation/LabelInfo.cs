/*
 * Minimal label data with just a settable name and comment.
 */
namespace SelsaRen.Common.SourceControl.Interfaces.NewImplementation
{
    public class LabelInfo
    {
        public string Comment { get; set; }

        public string Name { get; set; }
    }
}
