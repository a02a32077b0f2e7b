using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Text.RegularExpressions;
using DevExpress.LookAndFeel;
using DevExpress.Skins;
using DevExpress.XtraRichEdit;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;

namespace SelsaRen.Common.UI.Classes.SyntaxHighlight
{
    /// <summary>
    /// Default syntax highlight service implementation for RichEditControl
    /// </summary>
    public class SyntaxHighlightService : ISyntaxHighlightService
    {
        #region Fields

        /// <summary>
        /// Set once from the constructor and never reassigned, so Execute always works on the
        /// document given at construction.
        /// </summary>
        private Document m_document;
        /// <summary>
        /// Replaced in the constructor by the skin's translated window color, so White is only an
        /// initial value.
        /// </summary>
        private Color m_windowColor = Color.White;
        protected List<SyntaxHighlightSettings> m_syntaxHighlightSettings
            = new List<SyntaxHighlightSettings>();

        #endregion

        #region Properties

        /// <summary>
        /// Specifies the default syntax highlight color, applied to text
        /// that is not matched by any of the highlight settings.
        /// </summary>
        public SyntaxHighlightProperties DefaultSyntaxColor { get; set; } = new SyntaxHighlightProperties
        {
            ForeColor = Color.Black
        };

        /// <summary>
        /// Brightness runs from 0 (black) to 1 (white), so a window color darker than mid-gray
        /// counts as dark.
        /// </summary>
        protected bool IsDarkTheme
        {
            get { return m_windowColor.GetBrightness() < 0.5; }
        }

        #endregion

        #region Constructor

        public SyntaxHighlightService(Document document)
        {
            m_document = document;
            // The skin is read once here, so a skin change after construction is not reflected in
            // IsDarkTheme.
            var skin = CommonSkins.GetSkin(UserLookAndFeel.Default.ActiveLookAndFeel);
            m_windowColor = skin.TranslateColor(SystemColors.Window);
        }

        #endregion

        #region Methods

        public void Execute()
        {
            // The token list is rebuilt on every call, covering the whole document.
            m_document.ApplySyntaxHighlight(ParseTokens());
        }

        public void ForceExecute()
        {
            Execute();
        }

        /// <summary>
        /// Sets the default color to <see cref="SubDocument"/> tokens which are not
        /// included in the <see cref="SyntaxHighlightToken"/> collection
        /// </summary>
        /// <param name="tokens"></param>
        private void AddPlainTextTokens(List<SyntaxHighlightToken> tokens)
        {
            // The original count is captured because the inserts below grow the list, and the
            // index math depends on the pre-insert size.
            var tokensCount = tokens.Count;
            // With no matches, one default-colored token spans the whole document.
            if (tokensCount == 0)
            {
                tokens.Add(new SyntaxHighlightToken(0, m_document.Range.End.ToInt(), DefaultSyntaxColor));
                return;
            }

            // After this insert, original token k sits at index 2k-1, so each gap goes in at even
            // index 2i, between tokens 2i-1 and 2i. This assumes the tokens are sorted by Start
            // and do not overlap. Example: matches (5,3) and (12,4) in a 20-character document
            // give gaps (0,5), (8,4) and (16,4). Adjacent tokens produce zero-length gaps.
            tokens.Insert(0, new SyntaxHighlightToken(0, tokens[0].Start, DefaultSyntaxColor));
            for (int i = 1; i < tokensCount; i++)
            {
                tokens.Insert(i * 2, new SyntaxHighlightToken(tokens[i * 2 - 1].End,
                    tokens[i * 2].Start - tokens[i * 2 - 1].End, DefaultSyntaxColor));
            }

            // The last original token now sits at 2*count-1. The tail gap runs from its End to the
            // end of the document.
            tokens.Add(new SyntaxHighlightToken(tokens[tokensCount * 2 - 1].End,
                m_document.Range.End.ToInt() - tokens[tokensCount * 2 - 1].End, DefaultSyntaxColor));
        }

        /// <summary>
        /// Indicates whether the token starts or ends within the range.
        /// </summary>
        /// <param name="range"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private bool IsContainToken(DocumentRange range, SyntaxHighlightToken token)
        {
            int rangeStart = range.Start.ToInt();
            // The range end is made inclusive, so the last position is treated as inside the
            // range. The token start is tested inclusively against it.
            int rangeEnd = range.End.ToInt() - 1;
            // If token start in range
            if (token.Start >= rangeStart && token.Start <= rangeEnd)
                return true;
            // If token  end in range
            if (token.End >= rangeStart && token.End < rangeEnd)
                return true;
            return false;
        }

        /// <summary>
        /// Indicates whether the range intersects the token.
        /// </summary>
        /// <param name="range"></param>
        /// <param name="token"></param>
        /// <returns></returns>
        private bool IsIntersect(DocumentRange range, SyntaxHighlightToken token)
        {
            int rangeStart = range.Start.ToInt();
            // Same inclusive end as in IsContainToken. The four tests together catch partial
            // overlap in either direction as well as full containment.
            int rangeEnd = range.End.ToInt() - 1;
            if ((rangeStart >= token.Start && rangeStart < token.End) // If range start intersect token
                || (rangeEnd >= token.Start && rangeEnd < token.End) // If range end intersect token
                || (token.Start >= rangeStart && token.Start < rangeEnd) // If token start in range
                || (token.End > rangeStart && token.End <= rangeEnd)) // If token end in range
                return true;
            return false;
        }

        /// <summary>
        /// Indicates whether the range intersects any of the tokens.
        /// </summary>
        /// <param name="range"></param>
        /// <param name="tokens"></param>
        /// <returns></returns>
        private bool IsRangeInTokens(DocumentRange range, List<SyntaxHighlightToken> tokens)
        {
            return tokens.Any(t => IsIntersect(range, t));
        }

        /// <summary>
        /// Initializes the parsing of <see cref="SubDocument"/> tokens from the
        /// <see cref="SyntaxHighlightSettings"/> collection.
        /// </summary>
        /// <returns></returns>
        private List<SyntaxHighlightToken> ParseTokens()
        {
            List<SyntaxHighlightToken> tokens = new List<SyntaxHighlightToken>();
            foreach (var item in m_syntaxHighlightSettings)
            {
                // A new Regex is built on each pass. Settings are applied in list order, so an
                // earlier setting claims text first.
                Regex regex = new Regex(item.RegexPattern);
                var ranges = m_document.FindAll(regex);
                foreach (var range in ranges)
                {
                    // A match that touches no existing token becomes a new token.
                    if (!IsRangeInTokens(range, tokens))
                    {
                        tokens.Add(new SyntaxHighlightToken(range.Start.ToInt(), range.Length,
                            item.SyntaxColor));
                    }
                    else
                    {
                        // Otherwise the first token that starts or ends inside the match is
                        // replaced by the match. Any further such tokens are removed, so the later
                        // setting's color wins over that span.
                        bool isChanged = false;
                        for (int i = 0; i < tokens.Count; i++)
                        {
                            // If some token is contained in this range then update
                            if (IsContainToken(range, tokens[i]))
                            {
                                if (isChanged)
                                {
                                    //this token is duplicate of another
                                    tokens.Remove(tokens[i]);
                                    i--;
                                }
                                else
                                {
                                    tokens[i] = new SyntaxHighlightToken(range.Start.ToInt(), range.Length,
                                        item.SyntaxColor);
                                    isChanged = true;
                                }
                            }
                        }
                    }
                }
            }
            // AddPlainTextTokens relies on this ordering by Start.
            tokens.Sort(new SyntaxHighlightTokenComparer());
            AddPlainTextTokens(tokens);
            return tokens;
        }

        #endregion
    }

    /// <summary>
    /// Complete syntax highlight token comparer
    /// </summary>
    public class SyntaxHighlightTokenComparer : IComparer<SyntaxHighlightToken>
    {
        public int Compare(SyntaxHighlightToken x, SyntaxHighlightToken y)
        {
            // Starts are non-negative document offsets, so the subtraction cannot overflow.
            return x.Start - y.Start;
        }
    }
}
