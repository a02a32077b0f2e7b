using SelsaRen.Common.HtmlToMarkdownConverter.Helpers;
using HtmlAgilityPack;
using System;
using System.Linq;

namespace SelsaRen.Common.HtmlToMarkdownConverter.Elements
{
    public class Ddl
    {
        private string m_text;

        /// <summary>
        /// Collects the span texts of the preformatted block; if that path through row, cell and
        /// pre is missing, the indexer lookups throw and the font text, or the cell's text, is used
        /// instead.
        /// </summary>
        public Ddl(HtmlNode node)
        {
            m_text = string.Empty;
            try
            {
                node.ChildNodes[Html.TableRow].ChildNodes[Html.TableCell].ChildNodes[Html.PreformattedText].ChildNodes.Where(item => Helper.IsSpan(item)).ToList().ForEach(span =>
                {
                    m_text += span.InnerText;
                });
            }
            catch (Exception)
            {
                // Without a preformatted block the font text is used, else the cell's own text (highlighted code
                // whose lines end in breaks), a new line for each break.
                HtmlNode cell = node.ChildNodes[Html.TableRow].ChildNodes[Html.TableCell];
                m_text = cell.ChildNodes[Html.Font] != null ? new Text(cell.ChildNodes[Html.Font]).ToString()
                    : string.Concat(cell.ChildNodes.Select(child => child.Name.Equals(Html.Br) ? Markdown.NewLine : HtmlEntity.DeEntitize(child.InnerText)));
            }
            AdjustText();
        }

        public override string ToString()
        {
            return string.Format(Markdown.Ddl, m_text) + Environment.NewLine;
        }

        private void AdjustText()
        {
            int index = -1;
            // Only the first SQL comment marker gets a line break inserted, one character past the
            // marker's end.
            if ((index = m_text.IndexOf(Html.SqlComment)) != -1)
            {
                m_text = m_text.Insert(index + Html.SqlComment.Length + 1, Markdown.NewLine);
            }
            // Trailing break so the closing fence of the Ddl format lands on its own line.
            m_text += Markdown.NewLine;
        }
    }
}
