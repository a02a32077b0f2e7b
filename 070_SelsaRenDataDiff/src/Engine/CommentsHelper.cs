using System.Text;

namespace SelsaRen.DataDiff.Engine
{
    /// <summary>
    /// Builds the comment lines of synchronization scripts; nothing is written when the options
    /// suppress comments.
    /// </summary>
    internal static class CommentsHelper
    {
        internal static string GetComment(Options options, string commentText)
        {
            if (options.SuppressComments)
            {
                return string.Empty;
            }
            StringBuilder sb = new StringBuilder();
            // CRLF pairs are removed so that a multi-line text cannot end the comment early.
            sb.AppendFormat("-- {0}\r\n", commentText.Replace("\r\n", string.Empty));
            return sb.ToString();
        }
    }
}
