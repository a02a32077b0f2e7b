namespace SelsaRen.Common.UI.Classes.SyntaxHighlight
{
    using DevExpress.Skins;
    using DevExpress.XtraRichEdit.API.Native;
    using DevExpress.XtraRichEdit.Services;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Linq;

    /// <summary>
    /// Represents class that handle syntax highlight in RichEditControl
    /// </summary>
    public class SyntaxHighlightService : ISyntaxHighlightService
    {
        #region Fields

        private Document m_document;

        /// <summary>
        /// Contains syntax highlight settings
        /// </summary>
        protected List<SyntaxHighlightSettings> m_syntaxHighlightSettings = new List<SyntaxHighlightSettings>();

        private Color m_windowColor = Color.White;

        /// <summary>
        /// Gets or sets DefaultSyntaxColor
        /// </summary>
        public SyntaxHighlightProperties DefaultSyntaxColor { get; set; } =
            new SyntaxHighlightProperties
            {
                ForeColor = Color.Black
            };

        /// <summary>
        /// Return true if the current theme is a dark theme
        /// </summary>
        protected bool IsDarkTheme
        {
            get
            {
                // Brightness is 0..1, so themes whose window colour sits below mid-grey count as
                // dark.
                return m_windowColor.GetBrightness() < 0.5;
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Class constructor
        /// </summary>
        /// <param name="document">Document object</param>
        public SyntaxHighlightService(Document document)
        {
            this.m_document = document;
            Skin skin = CommonSkins.GetSkin(DevExpress.LookAndFeel.UserLookAndFeel.Default.ActiveLookAndFeel);
            // The window colour is read once here, so a skin change after construction is not
            // reflected in IsDarkTheme.
            this.m_windowColor = skin.TranslateColor(SystemColors.Window);
        }

        /// <summary>
        /// Execute -- parse all tokens and apply syntax highlight
        /// </summary>
        public void Execute()
        {
            m_document.ApplySyntaxHighlight(ParseTokens());
        }

        /// <summary>
        /// Force execute -- parse all tokens and apply syntax highlight
        /// </summary>
        public void ForceExecute()
        {
            this.Execute();
        }

        /// <summary>
        /// Adds plain text tokens in tokens list
        /// </summary>
        /// <param name="tokens">List of tokens</param>
        private void AddPlainTextTokens(List<SyntaxHighlightToken> tokens)
        {
            int tokensCount = tokens.Count;
            if (tokensCount == 0)
            {
                // With no matches the whole document, from position 0 to its end, is one
                // plain-text token.
                tokens.Add(new SyntaxHighlightToken(0, m_document.Range.End.ToInt(), DefaultSyntaxColor));
                return;
            }

            // Relies on tokens being sorted by Start and not overlapping, so the gaps are exactly
            // the plain text between matches.
            tokens.Insert(0, new SyntaxHighlightToken(0, tokens[0].Start, DefaultSyntaxColor));

            for (int i = 1; i < tokensCount; i++)
            {
                // After each insert the list alternates plain, match, plain, match, so match k
                // sits at index 2k-1. For matches [2,5) and [8,10) the gap token is Start 5,
                // Length 3.
                tokens.Insert(i * 2, new SyntaxHighlightToken(tokens[i * 2 - 1].End, tokens[i * 2].Start - tokens[i * 2 - 1].End, DefaultSyntaxColor));
            }

            // The trailing token runs from the last match's end to the document end. Its length is
            // zero when the last match ends the document.
            tokens.Add(new SyntaxHighlightToken(tokens[tokensCount * 2 - 1].End, m_document.Range.End.ToInt() - tokens[tokensCount * 2 - 1].End, DefaultSyntaxColor));
        }

        /// <summary>
        /// Checks if range is contained in token
        /// </summary>
        /// <param name="range">Document range</param>
        /// <param name="token">Syntax highlight token</param>
        /// <returns>True if range is contained in token, otherwise false</returns>
        private bool IsContainToken(DocumentRange range, SyntaxHighlightToken token)
        {
            int documentRangeStart = range.Start.ToInt();
            // The end is made inclusive, so a token that starts exactly at the range's last
            // character still counts.
            int documentRangeEnd = range.End.ToInt() - 1;

            if (token.Start >= documentRangeStart && token.Start <= documentRangeEnd)
            {
                return true;
            }
            if (token.End >= documentRangeStart && token.End < documentRangeEnd)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks if range is intersect with token
        /// </summary>
        /// <param name="range">Document range</param>
        /// <param name="token">Syntax highlight token</param>
        /// <returns>True if range is intersect, otherwise false</returns>
        private bool IsIntersect(DocumentRange range, SyntaxHighlightToken token)
        {
            int documentRangeStart = range.Start.ToInt();
            int documentRangeEnd = range.End.ToInt() - 1;

            // Any overlap in either direction counts, so a later rule's match that touches an
            // earlier token goes down the replacement path instead of being added.
            if ((documentRangeStart >= token.Start && documentRangeStart < token.End) ||
             (documentRangeEnd >= token.Start && documentRangeEnd < token.End) ||
             (token.Start >= documentRangeStart && token.Start < documentRangeEnd) ||
             (token.End > documentRangeStart && token.End <= documentRangeEnd))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Checks if range is contained in tokens
        /// </summary>
        /// <param name="range">Document range</param>
        /// <param name="tokens">List of tokens</param>
        /// <returns>True if range is contained in tokens, otherwise false</returns>
        private bool IsRangeInTokens(DocumentRange range, List<SyntaxHighlightToken> tokens)
        {
            return tokens.Any(t => IsIntersect(range, t));
        }

        /// <summary>
        /// Parse document tokens
        /// </summary>
        /// <returns>List with tokens</returns>
        private List<SyntaxHighlightToken> ParseTokens()
        {
            List<SyntaxHighlightToken> tokens = new List<SyntaxHighlightToken>();

            foreach (SyntaxHighlightSettings settings in m_syntaxHighlightSettings)
            {
                // Settings are applied in list order, and a later pattern's match replaces the
                // earlier tokens it covers. A null or invalid pattern throws here.
                DocumentRange[] ranges = m_document.FindAll(new System.Text.RegularExpressions.Regex(settings.RegexPattern));

                foreach (DocumentRange range in ranges)
                {
                    if (!IsRangeInTokens(range, tokens))
                    {
                        tokens.Add(new SyntaxHighlightToken(range.Start.ToInt(), range.Length, settings.SyntaxColor));
                    }
                    else
                    {
                        bool isFirstTime = false;

                        for (int i = 0; i < tokens.Count; i++)
                        {
                            if (IsContainToken(range, tokens[i]))
                            {
                                // The first covered token is overwritten with this match and the
                                // others are removed, so no overlapping tokens remain.
                                if (isFirstTime)
                                {
                                    tokens.Remove(tokens[i]);
                                    i--;
                                }
                                else
                                {
                                    tokens[i] = new SyntaxHighlightToken(range.Start.ToInt(), range.Length, settings.SyntaxColor);
                                    isFirstTime = true;
                                }
                            }
                        }
                    }
                }
            }

            // Sorting must come before AddPlainTextTokens, which assumes ascending Start.
            tokens.Sort(new SyntaxHighlightTokenComparer());
            AddPlainTextTokens(tokens);

            return tokens;
        }

        #endregion
    }
}
