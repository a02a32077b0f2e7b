using System.IO;
using System.Text;

namespace SelsaRen.SourceControl.Git.Utils
{
    /// <summary>
    /// Collects the patch text a diff formatter writes; each read hands out the text written since
    /// the last read.
    /// </summary>
    public class DiffOutputStream : MemoryStream
    {
        public override string ToString()
        {
            string text = Encoding.UTF8.GetString(ToArray());
            SetLength(0);
            return text;
        }
    }
}
