using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Cli
{
    /// <summary>
    /// Writes the command-line help as an HTML page: one table of switches per category.
    /// </summary>
    internal class CliHtmlHelpGenerator
    {
        public void GenerateHtmlHelpDocument(string path, Dictionary<string, List<CliSwitch>> categories)
        {
            var title = WebUtility.HtmlEncode(ProductInfo.Instance.ProductName);
            var sb = new StringBuilder();
            sb.AppendLine("<!DOCTYPE html>");
            sb.AppendLine("<html><head><meta charset=\"utf-8\"/><title>" + title + "</title></head><body>");
            sb.AppendLine("<h1>" + title + "</h1>");
            foreach (var category in categories)
            {
                sb.AppendLine("<h2>" + WebUtility.HtmlEncode(category.Key) + "</h2>");
                sb.AppendLine("<table border=\"1\">");
                foreach (var sw in category.Value)
                {
                    if (sw.Hidden)
                    {
                        continue;
                    }
                    string name = string.IsNullOrEmpty(sw.ShortName) ? sw.FullName : string.Format("/{0} [ /{1} ]", sw.ShortName, sw.FullName);
                    sb.AppendLine("<tr><td>" + WebUtility.HtmlEncode(name) + "</td><td>" + WebUtility.HtmlEncode(sw.Description) + "</td></tr>");
                }
                sb.AppendLine("</table>");
            }
            sb.AppendLine("</body></html>");
            File.WriteAllText(path, sb.ToString(), Encoding.UTF8);
        }
    }
}
