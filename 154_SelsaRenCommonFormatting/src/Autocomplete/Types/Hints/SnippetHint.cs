/*
 * Wraps a snippet as a hint. Its name becomes the hint name, its description fills both
 * description properties, and its text is the ObjectScript. Snippet hints have no children and are
 * never quoted, and a null snippet fails in the constructor's base call.
 */
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Snippets;

namespace SelsaRen.Common.Formatting.Autocomplete.Types.Hints
{
    internal class SnippetHint : NamedHint
    {
        internal SnippetHint(Snippet snippet, HintDataSource dataSource)
            : base(snippet.Name, HintType.Snippet, dataSource) {
            Snippet = snippet;
        }

        public override string Description {
            get { return Snippet.Description; }
        }

        public override string FullDescription {
            get { return Snippet.Description; }
        }

        public override bool HasChilds {
            get { return false; }
        }

        internal override bool IsAllowedQuoteName {
            get { return false; }
        }

        public override string ObjectScript {
            get { return Snippet.Text; }
        }


        internal override void LoadSubItems() {
        }

        internal Snippet Snippet { get; }
    }
}
