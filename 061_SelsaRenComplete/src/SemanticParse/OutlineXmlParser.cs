/*
 * Outlines XML: a start tag opens a StartTag node only when a line break follows it before the
 * next tag, and its matching end tag closes the node under the same newline rule. This keeps
 * single-line elements and self-closing tags from folding. A folded node shows the text of the
 * token after its first token followed by "...".
 */
using System;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;

namespace SelsaRen.Complete.SemanticParse
{
    public class OutlineXmlParser : DynamicOutliningSyntaxLanguage
    {

        /// <summary>
        /// Initializes a new instance of the OutlineXmlParser class.
        /// </summary>
        public OutlineXmlParser()
            : base()
        {
        }
        
        /// <summary>
        /// Determines the desired outlining action for the specified token.
        /// </summary>
        /// <param name="tokenStream">The TokenStream to parse.</param>
        /// <param name="outliningKey">Receives the outlining key to apply to the token when OutliningNodeAction.Start is passed to tokenAction or OutliningNodeAction.End is passed to tokenAction.</param>
        /// <param name="tokenAction">Receives the desired OutliningNodeAction for the specified token.</param>
        public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey, ref OutliningNodeAction tokenAction)
        {
            IToken token = tokenStream.Peek();
            String check = token.Key;
            TokenCollection toks = tokenStream.Document.Tokens;
            // index is the current token's place in the token list, found from its start offset;
            // both scans count from it.
            int index = toks.IndexOf(token.StartOffset);
            Document doc = tokenStream.Document;

            switch (check)
            {
                // Scans forward until the next start or end tag. Any newline token on the way sets
                // Start, and a "/>" resets the action to None, so "<a\n b='1'/>" opens nothing
                // while "<a>\n" opens a StartTag node. If no later tag exists, the scan runs to
                // the end of the document.
                case "StartTagStartToken":
            
                    for (int i = index + 1; i < toks.Count; i++)
                    {
                        switch (toks[i].Key)
                        {
                            case "StartTagStartToken":
                            case "EndTagStartToken":
                                return;

                            case "StartTagEndToken":
                                if (doc.GetTokenText(toks[i]) == "/>")
                                {
                                    tokenAction = OutliningNodeAction.None;
                                    return;
                                }
                                break;
                        }
                        if (doc.GetTokenText(toks[i]) != null && doc.GetTokenText(toks[i]) == "\n")
                        {
                            outliningKey = "StartTag";
                            tokenAction = OutliningNodeAction.Start;
                        }
                    }
                    break;

                case "EndTagEndToken":
                    // Looks back to the matching start tag, skipping nested elements. A newline between
                    // that start tag and the next tag marks this end tag as closing a StartTag node.
                    int depth = 0;
                    bool selfClosing = false;
                    bool newline = false;
                    for (int i = index - 1; i >= 0; i--)
                    {
                        check = toks[i].Key;
                        string text = doc.GetTokenText(toks[i]);
                        if (text == "\n")
                        {
                            newline = true;
                        }
                        if (check == "StartTagEndToken" && text == "/>")
                        {
                            selfClosing = true;
                        }
                        else if (check == "EndTagStartToken")
                        {
                            // Example: for "<a>\n<b/>\n</a>", the scan from "</a>" raises depth to
                            // 1 at its "</". The self-closing "<b/>" is skipped, clearing the
                            // newline flag. Then the newline before "<b" is seen, and at "<a"
                            // depth drops to 0 with a newline recorded, so a StartTag node closes.
                            depth++;
                            newline = false;
                        }
                        else if (check == "StartTagStartToken")
                        {
                            if (selfClosing)
                            {
                                selfClosing = false;
                            }
                            else if (--depth <= 0)
                            {
                                if (newline)
                                {
                                    outliningKey = "StartTag";
                                    tokenAction = OutliningNodeAction.End;
                                }
                                return;
                            }
                            newline = false;
                        }
                    }

                    break;

            }
        }

        /// <summary>
        /// Only StartTag nodes get a label. It is the token after the node's first token, which
        /// assumes that token exists in the list.
        /// </summary>
        public override void SetOutliningNodeCollapsedText(OutliningNode node)
        {
            TokenCollection toks = node.Document.Tokens;
            Document doc = node.Document;
            int startTagtemp = toks.IndexOf(node.StartOffset) + 1;
            IToken startTag = toks[startTagtemp];

            string flag = node.ParseData.Key;
            switch (flag)
            {
                case "StartTag":
                    node.CollapsedText = doc.GetTokenText(startTag) + "...";
                    break;
            }
        }
    }
}
