/*
 * Turns a run of adjacent single-line comments into one block comment when the
 * CommentsAllCommentsToBlockEx option is on. Format takes a comment token and scans its parent's
 * children, starting at that comment. It joins the text of each following single-line comment,
 * together with the whitespace before it, into one string. A new comment node replaces the whole
 * run, and the parent's child list is rebuilt with ReplaceTokens. GetBlockCommentText wraps the
 * joined text in block-comment delimiters.
 */
using System;
using System.Globalization;
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Comments
{
    internal class SqlFormatterChangeCommentsToBlockComments : Formatter
    {
        public SqlFormatterChangeCommentsToBlockComments(FormattingOptions options, FormattingLogger logger) :
            base(options, logger)
        { }

        public override void Format(Token token, FormattingContext formattingContext)
        {
            // Check for Comment
            CommentToken comment = token as CommentToken;
            if (comment == null)
            {
                return;
            }

            // A parentless comment has no child list to rewrite.
            NonterminalToken parent = comment.Parent;
            if (parent == null)
            {
                return;
            }

            if (!options.CommentsAllCommentsToBlockEx)
            {
                return;
            }

            if (!comment.IsSingleline)
            {
                return;
            }

            // The new list is filled in order as the scan goes, so tokens before the run and after
            // it keep their places.
            var parentTokens = parent.Tokens;
            var newParentTokens = new SimpleArray<Token>(parent.Tokens.Length);
            bool isRemoveComment = false;
            string commentText = string.Empty;
            CommentToken lastComment = null;
            CommentToken multilineComment = null;
            
            for (int i = 0; i < parentTokens.Length; i++)
            {
                Token tok = parentTokens[i];

                // The merge run can only start here, at the comment passed in. Once a non-comment
                // ends the run, removal is not switched back on.
                if (tok == comment)
                {
                    lastComment = comment;
                    isRemoveComment = true;
                }
                // While removal is on, merged comments are not copied, because the loop continues
                // past them.
                if (isRemoveComment)
                {
                    bool isLastToken = i == parentTokens.Length - 1;
                    if (tok.Symbol.Index == SelsaRen.Common.GrammarParser.Formatting.FormattingRules.SingleLineCommentSymbol)
                    {
                        // The first comment's preceding garbage is left out of the text, because
                        // the block comment takes it over as its own preceding garbage. The first
                        // two characters of each comment's text, the single-line marker, are
                        // dropped. For example, "-- a" adds " a".
                        lastComment = tok.AsComment;
                        commentText = string.Format(CultureInfo.InvariantCulture, "{0}{1}{2}",
                                                    commentText,
                                                    tok == comment ? string.Empty : tok.PrecedingGarbage.Text,
                                                    tok.Text.Remove(0, 2));
                        // The block comment is built only when the run ends: either a non-comment
                        // token appears or the list runs out while still inside the run.
                        if (!isLastToken)
                            continue;
                    }
                    else
                    {
                        isRemoveComment = false;
                    }
                    
                    multilineComment = new CommentToken(new Symbol(5, "internal_Comment_Start", SymbolType.CommentStart),
                        GetBlockCommentText(commentText), new Location(), comment.PrecedingGarbage);
                    newParentTokens.Add(multilineComment);
                    // A line break is added before the following garbage of the last merged
                    // comment, so the code after the block comment starts on a new line.
                    SqlFormatterHelper.InsertLeadingLineBreak(lastComment.FollowingGarbage); 
                }

                if (!isRemoveComment)
                {
                    newParentTokens.Add(tok);
                }
            }

            // When the merged run ends the whole tree, its trailing garbage is moved onto the new
            // block comment, or onto the previous terminal, so it is not lost with the removed
            // tokens.
            if (lastComment != null && lastComment.IsLastToken)
            {
                TerminalToken beforeComment = multilineComment ?? lastComment.PreviousTerminal;
                if (beforeComment != null)
                {
                    beforeComment.SetFollowingGarbage(lastComment.FollowingGarbage);
                }
            }

            ParsedTreeHelper.ReplaceTokens(parent, newParentTokens);
        }

        private static string GetBlockCommentText(string commentText)
        {

            if (commentText.EndsWith(System.Environment.NewLine, StringComparison.Ordinal))
            {
                commentText = commentText.Substring(0, commentText.Length - System.Environment.NewLine.Length);
            }

            commentText = string.Format(CultureInfo.InvariantCulture, "/*{0}*/", commentText);

            return commentText;
        }
    }
}
