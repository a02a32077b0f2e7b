namespace SelsaRen.Common.MergeDiff.Reports
{
    /// <summary>
    /// A comparison exported to HTML: the style sheet and the body markup.
    /// </summary>
    public class HtmlStructure
    {
        public HtmlStructure(string style, string body)
        {
            Style = style;
            Body = body;
        }

        public string Style { get; }

        public string Body { get; }
    }
}
