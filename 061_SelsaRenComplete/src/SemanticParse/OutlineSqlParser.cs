/*
 * Decides, token by token, where the SQL editor opens and closes collapsible outlining nodes and
 * what label a folded node shows. GetTokenOutliningAction reads the key of the current token and
 * scans its neighbours in the document's token list. From that it marks the token as the start or
 * end of a Statement, Begin, CompilerBlock, MultiLineComment, Region or Para node. To end a
 * Statement it walks the existing outlining tree with getLastOutlineNode and checks whether the
 * nearest earlier node is a Statement that is still open. SetOutliningNodeCollapsedText later
 * builds each label from the tokens at the node's start, and OnDocumentTextChanged folds Region
 * nodes after a reparse.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ActiproSoftware.SyntaxEditor;
using ActiproSoftware.SyntaxEditor.Addons.Dynamic;
using SelsaRen.Common.Formatting.Helpers;

namespace SelsaRen.Complete.SemanticParse
{
    public class OutlineSqlParser : DynamicOutliningSyntaxLanguage
    {
        /// <summary>
        /// Batch terminator word: when a line terminator is classified, a following line that
        /// starts with it is not treated as continuing the current statement.
        /// </summary>
        private readonly string m_sTerminator = "go";

        /// <summary>
        /// a and s are passed to the base to load the dynamic language definition, with 0 as the
        /// base's third argument; the terminator is fixed to "go" here as well.
        /// </summary>
        public OutlineSqlParser(Assembly a, string s)
            : base(a, s, 0)
        {
            m_sTerminator = "go";
        }

        /// <summary>
        /// Runs for the token at the stream's current position. Each early return leaves
        /// outliningKey and tokenAction as the caller passed them, so a return without assignments
        /// means this token changes no outlining.
        /// </summary>
        public override void GetTokenOutliningAction(TokenStream tokenStream, ref string outliningKey,
                                                     ref OutliningNodeAction tokenAction)
        {
            IToken token = tokenStream.Peek();
            IToken peek;

            Document doc = tokenStream.Document;

            int openEndCounter = 0;

            // The stream position is used directly as an index into Document.Tokens, so the scans
            // below read neighbouring tokens by index rather than moving the stream (only the
            // "end" branch reads the stream backwards).
            int sourceIndex = tokenStream.Position;
            bool hasToken = false;
            int closeParenthesis = 0;
            string stringToken;

            // Before assigning, each branch checks context, because the same keyword can start a
            // statement, sit inside a subquery or close a CASE expression.
            switch (token.Key)
            {
                // A line comment takes part in outlining only when it stands alone on its line;
                // the next meaningful token then decides whether it opens a Statement or a
                // CompilerBlock.
                case "CommentStartToken":
                    {
                        #region comment handling

                        // Scans back over whitespace: a BeginEndToken or LineTerminatorToken marks
                        // the comment as the first thing on its line, and any other token means
                        // code precedes it, so the method returns with no action. Reaching index 0
                        // also counts as line start, and an indexing exception is swallowed so the
                        // forward scan still runs.
                        try
                        {
                            // seek back to check if this is a single line comment on a single line.
                            for (int i = sourceIndex - 1; i >= 0; i--)
                            {
                                // The boundary is found in one iteration and the loop stops at the
                                // top of the next one.
                                if (hasToken == true)
                                {
                                    break;
                                }

                                peek = tokenStream.Document.Tokens[i];
                                switch (peek.Key)
                                {
                                    case "WhitespaceToken":
                                        break;

                                    case "BeginEndToken":
                                    case "LineTerminatorToken":
                                        hasToken = true;
                                        break;

                                    default:
                                        return;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }

                        //seek forward to check if the next non-ws token is a relevant one.
                        for (int i = sourceIndex + 1; i < tokenStream.Document.Tokens.Count; i++)
                        {
                            // A break inside this switch leaves only the switch, so the loop goes
                            // on to the next token. Example: a comment body "#BEGIN setup"
                            // lowercases to start with "#begin" and starts a CompilerBlock, while
                            // a body without "#" is passed over.
                            peek = tokenStream.Document.Tokens[i];
                            switch (peek.Key)
                            {
                                case "CommentDefaultToken":
                                    string text = doc.GetTokenText(peek);
                                    if (StringUtility.StartsWith(text, "#"))
                                    {
                                        // The "#begin"/"#end" test lowercases with the invariant
                                        // culture, while the keyword tests below use the current
                                        // culture.
                                        if (StringUtility.StartsWith(text.ToLower(System.Globalization.CultureInfo.InvariantCulture), "#begin"))
                                        {
                                            outliningKey = "CompilerBlock";
                                            tokenAction = OutliningNodeAction.Start;
                                            return;
                                        }
                                        else if (StringUtility.StartsWith(text.ToLower(System.Globalization.CultureInfo.InvariantCulture), "#end"))
                                        {
                                            outliningKey = "CompilerBlock";
                                            tokenAction = OutliningNodeAction.End;
                                            return;
                                        }
                                    }
                                    break;

                                // get to that word
                                case "CommentStartToken":
                                case "CommentStringEndToken":
                                case "WhitespaceToken":
                                    continue;

                                // The first keyword reached decides. A DML keyword starts a
                                // Statement at the comment, so the comment folds together with the
                                // statement under it, and any other keyword returns with no
                                // action. Setting the values does not stop the loop: the scan goes
                                // on and usually ends at the next token of another kind, whose
                                // return keeps the values already assigned.
                                case "ReservedWordToken":
                                case "UpdateStartToken":
                                    string l = doc.GetTokenText(peek).ToLower(System.Globalization.CultureInfo.CurrentCulture);
                                    switch (l)
                                    {
                                        case "select":
                                        case "insert":
                                        case "delete":
                                        case "update":
                                            outliningKey = "Statement";
                                            tokenAction = OutliningNodeAction.Start;
                                            break;
                                        default:
                                            return;
                                    }
                                    break;

                                default:
                                    return;
                            }
                        }

                        #endregion comment handling

                        break;
                    }
                // This token kind always opens a Statement, with no context check.
                case "UpdateStartToken1":
                    {
                        outliningKey = "Statement";
                        tokenAction = OutliningNodeAction.Start;
                        break;
                    }
                // Keyword tokens are tried first as begin/end, then as the start of a DML
                // statement.
                case "UpdateStartToken":
                case "ReservedWordToken":
                    {
                        stringToken = doc.GetTokenText(token).ToLower(System.Globalization.CultureInfo.CurrentCulture);
                        switch (stringToken)
                        {
                            case "begin":
                                {
                                    outliningKey = "Begin";

                                    tokenAction = OutliningNodeAction.Start;
                                    break;
                                }
                            // Reads the stream backwards, pairing each earlier "end" with an
                            // earlier "begin" through openEndCounter. The first unmatched "begin"
                            // closes the Begin node. If an unmatched "case" is reached first, this
                            // "end" belongs to a CASE expression and the method returns with no
                            // action. An earlier "case" that is already matched lowers the
                            // counter, because its own "end" raised it.
                            case "end":
                                {
                                    peek = tokenStream.ReadReverse();
                                    while (peek != null)
                                    {
                                        if (peek.Key == "ReservedWordToken" && doc.GetTokenText(peek).ToLower(System.Globalization.CultureInfo.CurrentCulture) == "end")
                                        {
                                            openEndCounter++;
                                        }

                                        if (peek.Key == "ReservedWordToken" && doc.GetTokenText(peek).ToLower(System.Globalization.CultureInfo.CurrentCulture) == "begin")
                                        {
                                            if (openEndCounter == 0)
                                            {
                                                outliningKey = "Begin";
                                                tokenAction = OutliningNodeAction.End;
                                                // This break leaves only the while loop, and the
                                                // code after the loop sets the same End values.
                                                break;
                                            }
                                            else
                                            {
                                                openEndCounter--;
                                            }
                                        }
                                        else if (peek.Key == "ReservedWordToken" && doc.GetTokenText(peek).ToLower(System.Globalization.CultureInfo.CurrentCulture) == "case")
                                        {
                                            if (openEndCounter == 0)
                                            {
                                                return;
                                            }
                                            openEndCounter--;
                                        }

                                        // The walk stops at position 0 or when no earlier token
                                        // exists, which also ends the loop.
                                        if (tokenStream.Position != 0 && tokenStream.PeekReverse() != null)
                                        {
                                            peek = tokenStream.ReadReverse();
                                        }
                                        else
                                        {
                                            peek = null;
                                        }
                                    }
                                    // Running out of tokens without meeting an unmatched "case"
                                    // still closes a Begin node, so an "end" closes Begin unless a
                                    // "case" claims it.
                                    outliningKey = "Begin";
                                    tokenAction = OutliningNodeAction.End;
                                    break;
                                }
                        }
                        // A token already classified as begin or end skips the DML checks.
                        if (outliningKey == "Begin")
                        {
                            break;
                        }
                        stringToken = doc.GetTokenText(token).ToLower(System.Globalization.CultureInfo.CurrentCulture);
                        switch (stringToken)
                        {
                            // Walks backwards to decide whether this DML keyword starts a new
                            // statement or sits inside an expression. It returns with no action if
                            // an identifier, number or user-object token comes first, if an ALL or
                            // UNION keyword is met, or if an unmatched open parenthesis is met.
                            // Example: for "x IN (SELECT", the "(" is reached while
                            // closeParenthesis is 0, so the nested SELECT opens nothing. For "f(a)
                            // SELECT", the ")" raises the count and the "(" lowers it again.
                            case "select":
                            case "insert":
                            case "delete":
                            case "update":
                                bool bCommentEnd = false;
                                for (int i = sourceIndex - 1; i >= 0; i--)
                                {
                                    peek = tokenStream.Document.Tokens[i];
                                    switch (peek.Key)
                                    {
                                        // Boundary tokens (end of a comment line, keywords, line
                                        // terminators, begin/end markers) raise openEndCounter.
                                        // The first non-boundary token after one lowers it again
                                        // in the default case, so the counter only climbs on
                                        // consecutive boundaries.
                                        case "CommentStringEndToken":
                                            openEndCounter++;
                                            hasToken = true;
                                            bCommentEnd = true;
                                            break;
                                        
                                        case "ReservedWordToken":
                                            if (doc.GetTokenText(peek).ToLower(System.Globalization.CultureInfo.CurrentCulture) == "all"
                                                || doc.GetTokenText(peek).ToLower(System.Globalization.CultureInfo.CurrentCulture) == "union")
                                            {
                                                return;
                                            }
                                            openEndCounter++;
                                            hasToken = true;
                                            break;

                                        case "BeginEndToken":
                                        case "LineTerminatorToken":
                                            openEndCounter++;
                                            hasToken = true;
                                            break;

                                        case "NumberToken":
                                        case "UserTableToken":
                                        case "UserViewToken":
                                        case "UserFunctionToken":
                                        case "UserProcedureToken":
                                        case "UserDataTypeToken":
                                        case "UserCustomToken":
                                        case "UserSchemaToken":
                                        case "IdentifierToken":
                                            return;

                                        // Meeting a comment or another statement-start token means
                                        // the statement is already introduced by that token, which
                                        // bCommentEnd records.
                                        case "UpdateStartToken":
                                        case "InsertStartToken":
                                        case "CommentStartToken":
                                        case "CommentDefaultToken":
                                            bCommentEnd = true;
                                            break;

                                        case "CloseParenthesisToken":
                                            closeParenthesis++;
                                            break;

                                        case "OpenParenthesisToken":
                                            if (closeParenthesis == 0)
                                            {
                                                return;
                                            }
                                            closeParenthesis--;
                                            break;

                                        case "BeginStartToken":
                                            openEndCounter++;
                                            break;

                                        case "WhitespaceToken":
                                            break;

                                        case "StartOfDocument":
                                            break;
                                        default:
                                            if (hasToken)
                                            {
                                                openEndCounter--;
                                                hasToken = false;
                                            }
                                            break;
                                    }
                                    // Two net boundaries give enough context, and this break
                                    // leaves the for loop because it sits outside the switch.
                                    if (openEndCounter > 1)
                                    {
                                        break;
                                    }
                                }
                                // All four keywords lead to the same Statement key; hasToken is
                                // reused here to record that one matched.
                                hasToken = false;
                                stringToken = doc.GetTokenText(token).ToLower(System.Globalization.CultureInfo.CurrentCulture);
                                switch (stringToken)
                                {
                                    case "select":
                                        outliningKey = "Statement";
                                        hasToken = true;
                                        break;

                                    case "update":
                                        outliningKey = "Statement";
                                        hasToken = true;
                                        break;

                                    case "delete":
                                        outliningKey = "Statement";
                                        hasToken = true;
                                        break;

                                    case "insert":
                                        outliningKey = "Statement";
                                        hasToken = true;
                                        break;
                                }
                                // The Statement starts at this keyword only when no comment or
                                // statement-start token came before it in the scan.
                                if (hasToken && !bCommentEnd)
                                {
                                    tokenAction = OutliningNodeAction.Start;
                                    return;
                                }
                                // When a comment came first, the CommentStartToken branch has
                                // already started the Statement at the comment, so this keyword is
                                // given None.
                                if (hasToken && bCommentEnd)
                                {
                                    tokenAction = OutliningNodeAction.None;
                                    return;
                                }
                                break;
                        }
                        break;
                    }
                // These tokens end a line or a block; they close the enclosing Statement unless
                // the next line continues it.
                case "EndEndToken":
                case "FromEndToken":
                case "LineTerminatorToken":
                    {
                        // An index past the last token throws inside this try. The empty catch
                        // lets the Statement-closing check below run anyway.
                        try
                        {
                            peek = tokenStream.Document.Tokens[sourceIndex + 1];
                            // Takes the text of the line that holds the next token, trimmed and
                            // lowercased, and cuts its fixed-length prefixes; lines shorter than a
                            // prefix get an empty string for it.
                            string text = tokenStream.Document.Lines[tokenStream.Document.Lines.IndexOf(peek.StartOffset)].Text.Trim().ToLower(System.Globalization.CultureInfo.CurrentCulture);
                            string firstTwo = text.Length < 2 ? string.Empty : text.Substring(0, 2);
                            string firstThree = text.Length < 3 ? string.Empty : text.Substring(0, 3);
                            string firstFour = text.Length < 4 ? string.Empty : text.Substring(0, 4);
                            string firstFive = text.Length < 5 ? string.Empty : text.Substring(0, 5);
                            string firstSix = text.Length < 6 ? string.Empty : text.Substring(0, 6);
                            string lastThree = text.Length < 3 ? string.Empty : text.Substring(text.Length - 3, 3);

                            string one = m_sTerminator;
                            string two = text.Length < one.Length
                                             ? string.Empty
                                             : text.Substring(0, one.Length);

                            // The next line continues the statement when it is non-empty and
                            // starts with none of the listed prefixes or the terminator; a line
                            // ending in "--!" also counts as continuing. Example: after "SELECT
                            // a", a next line "FROM t" continues the statement and returns here
                            // with no action, while "GO" or a blank line falls through to the
                            // closing check.
                            if (text.Length != 0 &&
                                firstTwo != "--" && firstTwo != "/*" && firstTwo != "go" &&
                                firstFour != "exec" && firstFour != "goto" && firstTwo != "if" && firstFive != "print" &&
                                firstFive != "alter" && firstSix != "create" && firstFour != "drop" && one != two ||
                                lastThree == "--!")
                            {
                                // A continuing line that starts with "end" or "else" may still
                                // close the statement unless it belongs to a CASE expression. Any
                                // other continuing line returns with no action.
                                if (firstThree == "end" || firstFour == "else")
                                {
                                    bool bPrevEndFound = false;
                                    // Scans backwards from this token. The first keyword other
                                    // than when/then/else decides: "case" means the line lies
                                    // inside a CASE expression, so the method returns; any other
                                    // keyword stops the scan and the closing check runs.
                                    for (int i = sourceIndex; i >= 0; i--)
                                    {
                                        //this searches for case...end statements
                                        //since "end" doesnt signal the beginning of a statement
                                        //unless the statement is case..end
                                        if (bPrevEndFound)
                                        {
                                            break;
                                        }
                                        peek = tokenStream.Document.Tokens[i];
                                        switch (peek.Key)
                                        {
                                            //we have a case
                                            case "EndStartToken":
                                            case "ReservedWordToken":
                                                if (StringUtility.Compare(doc.GetTokenText(peek), "when", true) != 0 &&
                                                    StringUtility.Compare(doc.GetTokenText(peek), "then", true) != 0 &&
                                                    StringUtility.Compare(doc.GetTokenText(peek), "else", true) != 0)
                                                {
                                                    if (StringUtility.Compare(doc.GetTokenText(peek), "case", true) == 0)
                                                    {
                                                        return;
                                                    }
                                                    bPrevEndFound = true;
                                                }
                                                break;
                                            default:
                                                break;
                                        }
                                    }
                                }
                                else
                                {
                                    return;
                                }
                            }
                        }
                        catch (Exception)
                        {
                        }

                        try
                        {
                            // Among the root's top-level nodes, the first one that spans this
                            // token is searched for the node starting last before the token. The
                            // search ignores end offsets, so the EndOffset test below checks that
                            // the node found is still open here.
                            OutliningNode ParentNode = null;
                            foreach (OutliningNode outlineNode in tokenStream.Document.Outlining.RootNode)
                            {
                                if ((outlineNode.StartOffset <= token.StartOffset) &&
                                    (outlineNode.EndOffset >= token.EndOffset))
                                {
                                    ParentNode = getLastOutlineNode(token.StartOffset, outlineNode, ParentNode);
                                }
                                if (ParentNode != null)
                                {
                                    break;
                                }
                            }

                            // The token closes the node only when that node is a Statement; the
                            // catch covers any exception from the lookup or from reading
                            // ParseData.
                            if (ParentNode != null && ParentNode.ParseData.Key == "Statement" &&
                                ParentNode.EndOffset >= token.StartOffset)
                            {
                                outliningKey = "Statement";
                                tokenAction = OutliningNodeAction.End;
                            }
                        }
                        catch
                        {
                        }

                        break;
                    }
                // The remaining kinds map directly to start and end actions for MultiLineComment,
                // Region and Para nodes, and each start and its end use the same key.
                case "MultiLineCommentStartToken":
                    {
                        outliningKey = "MultiLineComment";
                        tokenAction = OutliningNodeAction.Start;
                        break;
                    }
                case "MultiLineCommentEndToken":
                    {
                        outliningKey = "MultiLineComment";
                        tokenAction = OutliningNodeAction.End;
                        break;
                    }
                case "RegionStartToken":
                    {
                        outliningKey = "Region";
                        tokenAction = OutliningNodeAction.Start;
                        break;
                    }
                case "EndRegionStartToken":
                    {
                        outliningKey = "Region";
                        tokenAction = OutliningNodeAction.End;
                        break;
                    }
                case "ParaLineStartToken":
                    {
                        outliningKey = "Para";
                        tokenAction = OutliningNodeAction.Start;
                        break;
                    }
                case "ParaLineEndToken":
                    {
                        outliningKey = "Para";
                        tokenAction = OutliningNodeAction.End;
                        break;
                    }
            }
        }

        /// <summary>
        /// After any change that reparsed the document, every Region node is folded again,
        /// including regions the user had opened.
        /// </summary>
        protected override void OnDocumentTextChanged(Document document, DocumentModificationEventArgs e)
        {
            if (e.Modification.HasFlag(DocumentModificationFlags.Reparsed))
                document.Outlining.RootNode.CollapseDescendants("Region");
        }

        /// <summary>
        /// The label is chosen by the key of the token at the node's start offset. Any exception
        /// falls back to the first 20 characters of the node text, or fewer for a shorter node.
        /// </summary>
        public override void SetOutliningNodeCollapsedText(OutliningNode node)
        {
            TokenCollection Tokens = node.Document.Tokens;
            Document doc = node.Document;

            // Get the token at Outlining Node
            int i = Tokens.IndexOf(node.StartOffset);
            string word = doc.GetTokenText(Tokens[i]);
            try
            {
                switch (Tokens[i].Key)
                {
                    case "MultiLineCommentStartToken":
                        string[] lines = node.Text.Split('\n');
                        string outlineText = "/**/";
                        if (lines.Length != 0)
                        {
                            string line = lines[0].Trim();

                            if (line.Length >= 2)
                            {
                                line = line.Remove(0, 2);
                            }
                            if (line.Trim().Length > 0)
                            {
                                outlineText = line.Trim();
                            }
                        }
                        node.CollapsedText = outlineText;
                        break;

                    // Joins the text of every token after the region marker up to the end of the
                    // comment line, so the label is the region's name as written.
                    case "RegionStartToken":
                        {
                            string regionString = string.Empty;
                            while (++i < Tokens.Count)
                            {
                                if (Tokens[i].Key == "CommentStringEndToken")
                                    break;
                                regionString = regionString + doc.GetTokenText(Tokens[i]);
                            }
                            node.CollapsedText = regionString.Trim();
                        }
                        break;

                    // Gathers the text after the keyword up to the block marker or the end of a
                    // comment line, with "--" removed. Example: "BEGIN -- load" shows as "BEGIN
                    // (load)", and a bare "BEGIN" shows as "BEGIN...".
                    case "BeginStartToken":
                        {
                            string beginString = string.Empty;
                            while (++i < Tokens.Count)
                            {
                                if (Tokens[i].Key == "BeginEndToken"
                                    || Tokens[i].Key == "CommentStringEndToken")
                                    break;
                                beginString = beginString + doc.GetTokenText(Tokens[i]);
                            }
                            node.CollapsedText = word + (beginString.Replace("--", string.Empty).Trim() != string.Empty
                                                             ? " (" +
                                                               beginString.Replace("--", string.Empty).Trim() + ")"
                                                             : "...");
                        };
                        break;

                    case "CaseStartToken":

                        node.CollapsedText = "Case...";
                        break;

                    case "ReservedWordToken":
                    case "UpdateStartToken":
                        // When the token three places after the keyword is comment text, that
                        // comment becomes the label; otherwise the keyword is followed by "...".
                        if (Tokens.Count > (i + 3) && Tokens[i + 3].Key == "CommentDefaultToken")
                        {
                            node.CollapsedText = doc.GetTokenText(Tokens[i + 3]).Trim();
                            break;
                        }
                        node.CollapsedText = doc.GetTokenText(Tokens[i]) + "...";
                        break;

                    case "CommentStartToken":
                        try
                        {
                            // The token after the comment marker holds the comment body. If no
                            // such token exists, the fixed DML label is used.
                            node.CollapsedText = doc.GetTokenText(Tokens[i + 1]).Trim();
                        }
                        catch (Exception)
                        {
                            node.CollapsedText = "-- DML Statement...";
                        }
                        break;
                }
            }
            catch (Exception)
            {
                node.CollapsedText = node.Text.Substring(0, Math.Min(node.Text.Length, 20));
            }
        }

        private void CalculateOutline(Document Document)
        {
            IToken token;
            IToken prevToken = null;

            for (int index = 0; index < Document.Tokens.Count; index++)
            {
                token = Document.Tokens[index];

                if (token.Key == "EndOfDocumentToken" || token.Key == "DocumentEndToken")
                {
                    break;
                }

                string word = Document.GetTokenText(token).ToLower(System.Globalization.CultureInfo.CurrentCulture);
                switch (token.Key)
                {
                    case "CommentStartToken":
                        if (prevToken != null && prevToken != null &&
                            Document.GetTokenText(prevToken) == "\n" && prevToken.Key != "CommentStartToken")
                        {
                            continue;
                        }
                        break;

                    case "ReservedWordToken":
                        if (token != null && word == "select")
                        {
                            new OutliningToken("Statement", OutliningNodeAction.Start);
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Recursively returns the node with the greatest start offset below the given offset. Each
        /// child is recursed with the best node found so far, so a deeper result replaces it only
        /// when it starts later.
        /// </summary>
        private OutliningNode getLastOutlineNode(int offset, OutliningNode Node, OutliningNode Current)
        {
            OutliningNode node = Current;

            // Example: searching offset 50 from a node at 0 with children at 10 and 40, where the
            // child at 40 has its own child at 45: the best node moves 0, 10, 40, then the
            // recursion into 40 returns 45.
            if (Node.StartOffset < offset)
            {
                if ((node == null) ||
                    (Node.StartOffset > node.StartOffset))
                {
                    node = Node;
                }
            }

            foreach (OutliningNode childNode in Node)
            {
                if (childNode.StartOffset < offset)
                {
                    if ((node == null) ||
                        (childNode.StartOffset > node.StartOffset))
                    {
                        node = childNode;
                    }
                }
                // The current best node is passed down, so a deeper node replaces it only when it
                // starts later.
                if (childNode.Count > 0)
                {
                    node = getLastOutlineNode(offset, childNode, node);
                }
            }

            return node;
        }
    }

    /// <summary>
    /// Pairs an outlining key with the action a token stands for.
    /// </summary>
    internal struct OutliningToken
    {
        /// <summary>
        /// The desired outlining key of the node.
        /// </summary>
        public string OutliningKey;

        /// <summary>
        /// The action type the token represents.
        /// </summary>
        public OutliningNodeAction Action;

        public OutliningToken(string outliningKey, OutliningNodeAction Action)
        {
            OutliningKey = outliningKey;
            this.Action = Action;
        }
    }
}
