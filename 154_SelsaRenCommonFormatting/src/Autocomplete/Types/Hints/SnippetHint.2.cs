/*
 * Presents a stored snippet as an autocomplete hint named after the snippet, with no children and
 * no quoting. Its short and full descriptions both return the snippet's Description, its script is
 * the snippet Text, and the Snippet property gives callers the wrapped object.
 */
namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    using SelsaRen.Common.Formatting.Snippets;
    using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;

    internal class SnippetHint : NamedHint
    {
        private readonly Snippet m_snippet;

        internal SnippetHint(Snippet snippet, HintDataSource dataSource)
            : base(snippet.Name, HintType.Snippet, dataSource)
        {
            m_snippet = snippet;
        }

        public override string Description
        {
            get
            {
                return m_snippet.Description;
            }
        }

        public override bool HasChilds
        {
            get
            {
                return false;
            }
        }

        public override string ObjectScript
        {
            get
            {
                // The snippet's body text serves as this hint's script.
                return m_snippet.Text;
            }
        }

        public override string FullDescription
        {
            get
            {
                // Returns the same value as Description, so both views show identical text.
                return m_snippet.Description;
            }
        }
        
        internal override bool IsAllowedQuoteName
        {
            get
            {
                return false;
            }
        }

        internal Snippet Snippet
        {
            get
            {
                return m_snippet;
            }
        }

        internal override void LoadSubItems()
        {
        }
    }
}
