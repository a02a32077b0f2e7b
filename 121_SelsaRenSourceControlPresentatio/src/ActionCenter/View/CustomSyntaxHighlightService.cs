/*
 * Colors hash references, such as R or A followed by digits, blue in a rich edit document, and
 * everything else in a caller-chosen color. Execute finds the matches, then AddPlainTextTokens
 * fills the gaps so the tokens cover the document from start to end in order.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text.RegularExpressions;
using DevExpress.XtraRichEdit.API.Native;
using DevExpress.XtraRichEdit.Services;

namespace SelsaRen.SourceControl.Presentation.ActionCenter.View
{
    public class CustomSyntaxHighlightService : ISyntaxHighlightService
    {
        private static Color m_color;

        private SyntaxHighlightProperties defaultSettings = new SyntaxHighlightProperties
        {
            ForeColor = m_color
        };
        private SyntaxHighlightProperties stringSettings = new SyntaxHighlightProperties { ForeColor = Color.DodgerBlue };

        private readonly Document document;

        public CustomSyntaxHighlightService(Document document, Color color)
        {
            this.document = document;
            m_color = color;
            // Field initializers run before this body, so defaultSettings was built with the
            // previous static color; reassigning applies this one.
            defaultSettings.ForeColor = m_color;
        }

        public void Execute()
        {
            document.ApplySyntaxHighlight(ParseTokens());
        }

        public void ForceExecute()
        {
            Execute();
        }

        void AddPlainTextTokens(List<SyntaxHighlightToken> tokens)
        {
            int count = tokens.Count;
            if (count == 0)
            {
                tokens.Add(new SyntaxHighlightToken(0, document.Range.End.ToInt(), defaultSettings));
                return;
            }
            // Tokens must be sorted and non-overlapping, and the gaps are interleaved: for
            // example, matches (5,3) and (12,4) give plain (0,5), the first match, plain (8,4),
            // the second match, then plain from 16 to the end.
            tokens.Insert(0, new SyntaxHighlightToken(0, tokens[0].Start, defaultSettings));
            for (int i = 1; i < count; i++)
            {
                tokens.Insert(i * 2, new SyntaxHighlightToken(tokens[i * 2 - 1].End, tokens[i * 2].Start - tokens[i * 2 - 1].End, defaultSettings));
            }
            tokens.Add(new SyntaxHighlightToken(tokens[count * 2 - 1].End, document.Range.End.ToInt() - tokens[count * 2 - 1].End, defaultSettings));
        }

        List<SyntaxHighlightToken> ParseTokens()
        {
            try
            {
                var tokens = new List<SyntaxHighlightToken>();

                // A match is '#', one of R, r, A or a, then digits, then exactly one whitespace
                // character, which is included in the colored span.
                var regex = new System.Text.RegularExpressions.Regex("#(R|r|A|a)(\\d+[\\s])");
                var result = document.FindAll(regex);

                for (int i = 0; i < result.Length; i++)
                {
                    tokens.Add(new SyntaxHighlightToken(result[i].Start.ToInt(), result[i].Length, stringSettings));
                }

                AddPlainTextTokens(tokens);
                return tokens;
            }
            catch (Exception e)
            {
                Console.WriteLine(e);
                return null;
            }
        }
    }
}
