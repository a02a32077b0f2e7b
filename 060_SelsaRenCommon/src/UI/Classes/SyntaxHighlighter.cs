/*
 * Sets up a ScintillaNET editor control to color source text, with ten methods, one per language,
 * each offering a light and a dark palette. Each method first selects a built-in Scintilla lexer,
 * then assigns foreground colors to that lexer's style numbers, and most then load keyword lists
 * from Properties.Keywords into numbered keyword sets. The isLight flag picks named System.Drawing
 * colors for the light palette and RGB values for the dark one, though a few styles use one fixed
 * color in both. The methods share no state and none calls another; each writes straight into the
 * control passed in, so the last call decides the look.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using ScintillaNET;

namespace SelsaRen.Common.UI.Classes
{
    /// <summary>
    /// Only ForeColor is written. Backgrounds, fonts and any style a method skips keep whatever
    /// values the control already had. Switching from one language or palette to another can
    /// therefore leave colors from the earlier call on styles the new method does not touch, and a
    /// caller wanting a clean slate would need to reset styles first.
    /// </summary>
    public static class SyntaxHighlighter
    {
        /// <summary>
        /// Colors C and C++ on the Cpp lexer. Keyword set 0 feeds the Word style and set 1 feeds
        /// Word2, and both get the same blue here, so moving a word between the two lists changes
        /// nothing visible.
        /// </summary>
        public static void CPlusPlus(Scintilla scintilla, bool isLight)
        {
            // The lexer is chosen first so that the keyword lists loaded at the end go to the Cpp
            // lexer.
            scintilla.Lexer = Lexer.Cpp;

            // With isLight true, comments use Color.Green; with isLight false, they use RGB (86,
            // 164, 57). The eight comment styles below, including doc comments and doc-comment
            // keywords, all share this one color.
            Color green = isLight ? Color.Green : Color.FromArgb(86, 164, 57);
            scintilla.Styles[Style.Cpp.CommentLine].ForeColor = green;
            scintilla.Styles[Style.Cpp.CommentLineDoc].ForeColor = green;
            scintilla.Styles[Style.Cpp.Comment].ForeColor = green;
            scintilla.Styles[Style.Cpp.PreprocessorComment].ForeColor = green;
            scintilla.Styles[Style.Cpp.CommentDoc].ForeColor = green;
            scintilla.Styles[Style.Cpp.CommentDocKeywordError].ForeColor = green;
            scintilla.Styles[Style.Cpp.CommentDocKeyword].ForeColor = green;
            scintilla.Styles[Style.Cpp.PreprocessorCommentDoc].ForeColor = green;

            Color blue= isLight ? Color.Blue : Color.FromArgb(86, 156, 214);
            // Default shares the keyword blue rather than the identifier color.
            scintilla.Styles[Style.Cpp.Default].ForeColor = blue;
            scintilla.Styles[Style.Cpp.Word].ForeColor = blue;
            scintilla.Styles[Style.Cpp.Word2].ForeColor = blue;

            // Number is the only style that is purple in the light palette; the dark palette uses
            // (181, 206, 168).
            scintilla.Styles[Style.Cpp.Number].ForeColor = isLight ? Color.Purple : Color.FromArgb(181, 206, 168);

            // Verbatim and TripleVerbatim get the same color as String and Character, so every
            // literal form the lexer marks looks alike.
            Color maroon = isLight ? Color.Maroon : Color.FromArgb(214, 157, 133);
            scintilla.Styles[Style.Cpp.String].ForeColor = maroon;
            scintilla.Styles[Style.Cpp.Character].ForeColor = maroon;
            scintilla.Styles[Style.Cpp.Verbatim].ForeColor = maroon;
            scintilla.Styles[Style.Cpp.TripleVerbatim].ForeColor = maroon;

            // The dark palette swaps this for Color.White, so these styles flip between black and
            // white with the theme.
            Color black = isLight ? Color.Black : Color.White;
            scintilla.Styles[Style.Cpp.Operator].ForeColor = black;
            scintilla.Styles[Style.Cpp.Identifier].ForeColor = black;
            scintilla.Styles[Style.Cpp.Preprocessor].ForeColor = black;
            scintilla.Styles[Style.Cpp.Uuid].ForeColor = black;
            scintilla.Styles[Style.Cpp.Regex].ForeColor = black;
            // GlobalClass ignores isLight and is always (189, 99, 197). The Cpp lexer gives this
            // style to words in keyword set 3, and this method loads only sets 0 and 1.
            scintilla.Styles[Style.Cpp.GlobalClass].ForeColor = Color.FromArgb(189, 99, 197);
            // StringEol marks a string left unclosed at the end of a line; here it looks like
            // plain identifiers rather than like a string.
            scintilla.Styles[Style.Cpp.StringEol].ForeColor = black;
            // Set 0 drives the Word style and set 1 drives Word2; each SetKeywords call replaces
            // whatever list that set already held.
            scintilla.SetKeywords(0, Properties.Keywords.CPlusPlus1);
            scintilla.SetKeywords(1, Properties.Keywords.CPlusPlus2);
        }

        /// <summary>
        /// Uses the same Cpp lexer and palette as CPlusPlus. The differences are that GlobalClass
        /// follows the black/white theme color instead of a fixed violet, and the keyword lists are
        /// the CSharp ones. Because the color lines are repeated in each method, a palette change
        /// has to be made in every method separately.
        /// </summary>
        public static void CSharp(Scintilla scintilla, bool isLight)
        {
            scintilla.Lexer = Lexer.Cpp;

            Color green = isLight ? Color.Green : Color.FromArgb(86, 164, 57);
            scintilla.Styles[Style.Cpp.CommentLine].ForeColor = green;
            scintilla.Styles[Style.Cpp.CommentLineDoc].ForeColor = green;
            scintilla.Styles[Style.Cpp.Comment].ForeColor = green;
            scintilla.Styles[Style.Cpp.PreprocessorComment].ForeColor = green;
            scintilla.Styles[Style.Cpp.CommentDoc].ForeColor = green;
            scintilla.Styles[Style.Cpp.CommentDocKeywordError].ForeColor = green;
            scintilla.Styles[Style.Cpp.CommentDocKeyword].ForeColor = green;
            scintilla.Styles[Style.Cpp.PreprocessorCommentDoc].ForeColor = green;

            Color blue = isLight ? Color.Blue : Color.FromArgb(86, 156, 214);
            scintilla.Styles[Style.Cpp.Default].ForeColor = blue;
            scintilla.Styles[Style.Cpp.Word].ForeColor = blue;
            scintilla.Styles[Style.Cpp.Word2].ForeColor = blue;

            scintilla.Styles[Style.Cpp.Number].ForeColor = isLight ? Color.Purple : Color.FromArgb(181, 206, 168);

            Color maroon = isLight ? Color.Maroon : Color.FromArgb(214, 157, 133);
            scintilla.Styles[Style.Cpp.String].ForeColor = maroon;
            scintilla.Styles[Style.Cpp.Character].ForeColor = maroon;
            scintilla.Styles[Style.Cpp.Verbatim].ForeColor = maroon;
            scintilla.Styles[Style.Cpp.TripleVerbatim].ForeColor = maroon;

            Color black = isLight ? Color.Black : Color.White;
            scintilla.Styles[Style.Cpp.Operator].ForeColor = black;
            scintilla.Styles[Style.Cpp.Identifier].ForeColor = black;
            scintilla.Styles[Style.Cpp.Preprocessor].ForeColor = black;
            scintilla.Styles[Style.Cpp.Uuid].ForeColor = black;
            scintilla.Styles[Style.Cpp.Regex].ForeColor = black;
            // Unlike CPlusPlus, GlobalClass here follows the theme.
            scintilla.Styles[Style.Cpp.GlobalClass].ForeColor = black;
            scintilla.Styles[Style.Cpp.StringEol].ForeColor = black;

            scintilla.SetKeywords(0, Properties.Keywords.CSharp1);
            scintilla.SetKeywords(1, Properties.Keywords.CSharp2);
        }

        /// <summary>
        /// Colors HTML on the Html lexer. No keyword lists are loaded, and only foreground colors
        /// are set.
        /// </summary>
        public static void Html(Scintilla scintilla, bool isLight)
        {
            scintilla.Lexer = Lexer.Html;

            Color green = isLight ? Color.Green : Color.FromArgb(86, 164, 57);
            // XcComment is also a comment style and shares the comment green.
            scintilla.Styles[Style.Html.Comment].ForeColor = green;
            scintilla.Styles[Style.Html.XcComment].ForeColor = green;

            Color blue = isLight ? Color.Blue : Color.FromArgb(86, 156, 214);
            // Default, Script, Question and Value all take the same blue that the tag styles get
            // below.
            scintilla.Styles[Style.Html.Default].ForeColor = blue;
            scintilla.Styles[Style.Html.Script].ForeColor = blue;
            scintilla.Styles[Style.Html.Question].ForeColor = blue;
            scintilla.Styles[Style.Html.Value].ForeColor = blue;

            Color maroon = isLight ? Color.Maroon : Color.FromArgb(214, 157, 133);
            scintilla.Styles[Style.Html.SingleString].ForeColor = maroon;
            scintilla.Styles[Style.Html.DoubleString].ForeColor = maroon;
            // Number uses purple in light mode and (181, 206, 168) in dark mode, matching the
            // number color of the Cpp-based methods.
            scintilla.Styles[Style.Html.Number].ForeColor = isLight ? Color.Purple : Color.FromArgb(181, 206, 168);
            // Known and unknown tags share one blue, just as known and unknown attributes share
            // one red further down. As a result, the lexer's split between them has no visible
            // effect.
            scintilla.Styles[Style.Html.Tag].ForeColor = blue;
            scintilla.Styles[Style.Html.TagUnknown].ForeColor = blue;
            scintilla.Styles[Style.Html.TagEnd].ForeColor = blue;
            scintilla.Styles[Style.Html.XmlStart].ForeColor = blue;
            scintilla.Styles[Style.Html.XmlEnd].ForeColor = blue;

            Color black = isLight ? Color.Black : Color.White;
            scintilla.Styles[Style.Html.Asp].ForeColor = black;
            scintilla.Styles[Style.Html.AspAt].ForeColor = black;

            // Gray (128, 128, 128) is used in both palettes, so CData and Other look the same
            // whatever isLight is.
            Color gray = Color.FromArgb(128, 128, 128);
            scintilla.Styles[Style.Html.CData].ForeColor = gray;
            scintilla.Styles[Style.Html.Other].ForeColor = gray;

            // Entity shares the attribute red.
            Color red = isLight ? Color.Red : Color.FromArgb(244, 146, 146);
            scintilla.Styles[Style.Html.Attribute].ForeColor = red;
            scintilla.Styles[Style.Html.AttributeUnknown].ForeColor = red;
            scintilla.Styles[Style.Html.Entity].ForeColor = red;
        }

        /// <summary>
        /// JavaScript also runs on the Cpp lexer. Compared with CSharp, Word2 and Number drop to
        /// the plain black/white color, so words in keyword set 1 look like ordinary identifiers
        /// and numeric literals are not set apart.
        /// </summary>
        public static void JavaScript(Scintilla scintilla, bool isLight)
        {
            scintilla.Lexer = Lexer.Cpp;

            Color green = isLight ? Color.Green : Color.FromArgb(86, 164, 57);
            scintilla.Styles[Style.Cpp.CommentLine].ForeColor = green;
            scintilla.Styles[Style.Cpp.CommentLineDoc].ForeColor = green;
            scintilla.Styles[Style.Cpp.Comment].ForeColor = green;
            scintilla.Styles[Style.Cpp.PreprocessorComment].ForeColor = green;
            scintilla.Styles[Style.Cpp.CommentDoc].ForeColor = green;
            scintilla.Styles[Style.Cpp.CommentDocKeywordError].ForeColor = green;
            scintilla.Styles[Style.Cpp.CommentDocKeyword].ForeColor = green;
            scintilla.Styles[Style.Cpp.PreprocessorCommentDoc].ForeColor = green;

            Color blue = isLight ? Color.Blue : Color.FromArgb(86, 156, 214);
            scintilla.Styles[Style.Cpp.Default].ForeColor = blue;
            scintilla.Styles[Style.Cpp.Word].ForeColor = blue;

            // In this method black is declared before the string colors, because Word2 and Number
            // use it there.
            Color black = isLight ? Color.Black : Color.White;
            scintilla.Styles[Style.Cpp.Word2].ForeColor = black;
            scintilla.Styles[Style.Cpp.Number].ForeColor = black;

            Color maroon = isLight ? Color.Maroon : Color.FromArgb(214, 157, 133);

            scintilla.Styles[Style.Cpp.String].ForeColor = maroon;
            scintilla.Styles[Style.Cpp.Character].ForeColor = maroon;
            scintilla.Styles[Style.Cpp.Verbatim].ForeColor = maroon;
            scintilla.Styles[Style.Cpp.TripleVerbatim].ForeColor = maroon;

            scintilla.Styles[Style.Cpp.Operator].ForeColor = black;
            scintilla.Styles[Style.Cpp.Identifier].ForeColor = black;
            scintilla.Styles[Style.Cpp.Preprocessor].ForeColor = black;
            scintilla.Styles[Style.Cpp.Uuid].ForeColor = black;
            scintilla.Styles[Style.Cpp.Regex].ForeColor = black;
            scintilla.Styles[Style.Cpp.GlobalClass].ForeColor = black;
            scintilla.Styles[Style.Cpp.StringEol].ForeColor = black;

            // Set 0 drives Word (blue) and set 1 drives Word2 (black/white).
            scintilla.SetKeywords(0, Properties.Keywords.JavaScript1);
            scintilla.SetKeywords(1, Properties.Keywords.JavaScript2);
        }

        /// <summary>
        /// Colors the SQL Server dialect on the Sql lexer with its own dark palette. Plain text
        /// uses (220, 220, 220) rather than White, and strings use a different red from the other
        /// languages.
        /// </summary>
        public static void MsSql(Scintilla scintilla, bool isLight)
        {
            scintilla.Lexer = Lexer.Sql;

            Color green = isLight ? Color.Green : Color.FromArgb(86, 164, 57);
            scintilla.Styles[Style.Sql.Comment].ForeColor = green;
            scintilla.Styles[Style.Sql.CommentDoc].ForeColor = green;
            scintilla.Styles[Style.Sql.CommentLine].ForeColor = green;
            scintilla.Styles[Style.Sql.SqlPlusComment].ForeColor = green;
            scintilla.Styles[Style.Sql.CommentLineDoc].ForeColor = green;
            scintilla.Styles[Style.Sql.CommentDocKeyword].ForeColor = green;
            scintilla.Styles[Style.Sql.CommentDocKeywordError].ForeColor = green;

            // In light mode numbers are black like identifiers; only the dark palette sets them
            // apart with (181, 206, 168).
            scintilla.Styles[Style.Sql.Number].ForeColor = isLight ? Color.Black : Color.FromArgb(181, 206, 168);

            // Strings are red here rather than the maroon used elsewhere; dark mode uses (203, 65,
            // 65).
            Color red = isLight ? Color.Red : Color.FromArgb(203, 65, 65);
            scintilla.Styles[Style.Sql.String].ForeColor = red;
            scintilla.Styles[Style.Sql.Character].ForeColor = red;

            Color gray = isLight ? Color.Gray : Color.FromArgb(129, 129, 129);
            scintilla.Styles[Style.Sql.Operator].ForeColor = gray;
            scintilla.Styles[Style.Sql.QOperator].ForeColor = gray;

            Color black = isLight ? Color.Black : Color.FromArgb(220, 220, 220);
            scintilla.Styles[Style.Sql.Default].ForeColor = black;
            scintilla.Styles[Style.Sql.Identifier].ForeColor = black;
            scintilla.Styles[Style.Sql.QuotedIdentifier].ForeColor = black;
            scintilla.Styles[Style.Sql.SqlPlus].ForeColor = black;
            scintilla.Styles[Style.Sql.SqlPlusPrompt].ForeColor = black;

            scintilla.Styles[Style.Sql.Word].ForeColor = isLight ? Color.Blue : Color.FromArgb(86, 156, 214);
            // The four-argument Color.FromArgb takes alpha first, so (255, 253, 0, 253) is fully
            // opaque with red 253, green 0 and blue 253.
            scintilla.Styles[Style.Sql.Word2].ForeColor = isLight ? Color.FromArgb(255, 253, 0, 253) : Color.FromArgb(201, 117, 213);
            // User1, User2 and User3 each get their own color, so words in keyword sets 4, 5 and 6
            // can be told apart.
            scintilla.Styles[Style.Sql.User1].ForeColor = isLight ? Color.Green : Color.FromArgb(185, 232, 115);
            scintilla.Styles[Style.Sql.User2].ForeColor = isLight ? Color.DarkGray : Color.FromArgb(129, 129, 129);
            scintilla.Styles[Style.Sql.User3].ForeColor = isLight ? Color.Maroon : Color.FromArgb(179, 114, 91);

            // On the Sql lexer, keyword set 0 feeds Word and set 1 feeds Word2, while sets 4 to 6
            // feed User1 to User3. That is why the indices skip 2 and 3 and line up with the
            // styles colored above.
            scintilla.SetKeywords(0, Properties.Keywords.MsSql1);
            scintilla.SetKeywords(1, Properties.Keywords.MsSql2);
            scintilla.SetKeywords(4, Properties.Keywords.MsSql3);
            scintilla.SetKeywords(5, Properties.Keywords.MsSql4);
            scintilla.SetKeywords(6, Properties.Keywords.MsSql5);
        }

        /// <summary>
        /// Same layout as MsSql, but only Word and User2 are colored among the keyword styles.
        /// Word2, User1 and User3 are left as they were, so if the control last showed MsSql or
        /// PostgreSql, those colors remain.
        /// </summary>
        public static void MySql(Scintilla scintilla, bool isLight)
        {
            scintilla.Lexer = Lexer.Sql;

            Color green = isLight ? Color.Green : Color.FromArgb(86, 164, 57);
            scintilla.Styles[Style.Sql.Comment].ForeColor = green;
            scintilla.Styles[Style.Sql.CommentDoc].ForeColor = green;
            scintilla.Styles[Style.Sql.CommentLine].ForeColor = green;
            scintilla.Styles[Style.Sql.SqlPlusComment].ForeColor = green;
            scintilla.Styles[Style.Sql.CommentLineDoc].ForeColor = green;
            scintilla.Styles[Style.Sql.CommentDocKeyword].ForeColor = green;
            scintilla.Styles[Style.Sql.CommentDocKeywordError].ForeColor = green;

            scintilla.Styles[Style.Sql.Number].ForeColor = isLight ? Color.Black : Color.FromArgb(181, 206, 168);

            Color red = isLight ? Color.Red : Color.FromArgb(203, 65, 65);
            scintilla.Styles[Style.Sql.String].ForeColor = red;
            scintilla.Styles[Style.Sql.Character].ForeColor = red;

            Color gray = isLight ? Color.Gray : Color.FromArgb(129, 129, 129);
            scintilla.Styles[Style.Sql.Operator].ForeColor = gray;
            scintilla.Styles[Style.Sql.QOperator].ForeColor = gray;

            Color black = isLight ? Color.Black : Color.FromArgb(220, 220, 220);
            scintilla.Styles[Style.Sql.Default].ForeColor = black;
            scintilla.Styles[Style.Sql.Identifier].ForeColor = black;
            scintilla.Styles[Style.Sql.QuotedIdentifier].ForeColor = black;
            scintilla.Styles[Style.Sql.SqlPlus].ForeColor = black;
            scintilla.Styles[Style.Sql.SqlPlusPrompt].ForeColor = black;

            scintilla.Styles[Style.Sql.Word].ForeColor = isLight ? Color.Blue : Color.FromArgb(86, 156, 214);
            scintilla.Styles[Style.Sql.User2].ForeColor = isLight ? Color.DarkGray : Color.FromArgb(129, 129, 129);

            // Set 0 feeds Word and set 5 feeds User2, the two keyword styles colored above; sets
            // 1, 4 and 6 are not touched here.
            scintilla.SetKeywords(0, Properties.Keywords.MySql1);
            scintilla.SetKeywords(5, Properties.Keywords.MySql2);
        }

        /// <summary>
        /// Shares the comment, number, string, operator and plain-text colors of MsSql; only the
        /// keyword styles differ.
        /// </summary>
        public static void PostgreSql(Scintilla scintilla, bool isLight)
        {
            scintilla.Lexer = Lexer.Sql;

            Color green = isLight ? Color.Green : Color.FromArgb(86, 164, 57);
            scintilla.Styles[Style.Sql.Comment].ForeColor = green;
            scintilla.Styles[Style.Sql.CommentDoc].ForeColor = green;
            scintilla.Styles[Style.Sql.CommentLine].ForeColor = green;
            scintilla.Styles[Style.Sql.SqlPlusComment].ForeColor = green;
            scintilla.Styles[Style.Sql.CommentLineDoc].ForeColor = green;
            scintilla.Styles[Style.Sql.CommentDocKeyword].ForeColor = green;
            scintilla.Styles[Style.Sql.CommentDocKeywordError].ForeColor = green;

            scintilla.Styles[Style.Sql.Number].ForeColor = isLight ? Color.Black : Color.FromArgb(181, 206, 168);

            Color red = isLight ? Color.Red : Color.FromArgb(203, 65, 65);
            scintilla.Styles[Style.Sql.String].ForeColor = red;
            scintilla.Styles[Style.Sql.Character].ForeColor = red;

            Color gray = isLight ? Color.Gray : Color.FromArgb(129, 129, 129);
            scintilla.Styles[Style.Sql.Operator].ForeColor = gray;
            scintilla.Styles[Style.Sql.QOperator].ForeColor = gray;

            Color black = isLight ? Color.Black : Color.FromArgb(220, 220, 220);
            scintilla.Styles[Style.Sql.Default].ForeColor = black;
            scintilla.Styles[Style.Sql.Identifier].ForeColor = black;
            scintilla.Styles[Style.Sql.QuotedIdentifier].ForeColor = black;
            scintilla.Styles[Style.Sql.SqlPlus].ForeColor = black;
            scintilla.Styles[Style.Sql.SqlPlusPrompt].ForeColor = black;

            scintilla.Styles[Style.Sql.Word].ForeColor = isLight ? Color.Blue : Color.FromArgb(86, 156, 214);
            // Word2 follows the theme as plain black or white, so words from keyword set 1 look
            // like identifiers.
            scintilla.Styles[Style.Sql.Word2].ForeColor = isLight ? Color.Black : Color.White;
            // User1 (255, 163, 107) and User2 (201, 117, 213) are fixed in both palettes. User3,
            // by contrast, reuses the theme-dependent gray of the operators.
            scintilla.Styles[Style.Sql.User1].ForeColor = Color.FromArgb(255, 163, 107);
            scintilla.Styles[Style.Sql.User2].ForeColor = Color.FromArgb(201, 117, 213);
            scintilla.Styles[Style.Sql.User3].ForeColor = gray;

            // Uses the same set indices as MsSql (0, 1, 4, 5 and 6), each feeding the matching
            // Word, Word2 or User style.
            scintilla.SetKeywords(0, Properties.Keywords.PgSql1);
            scintilla.SetKeywords(1, Properties.Keywords.PgSql2);
            scintilla.SetKeywords(4, Properties.Keywords.PgSql3);
            scintilla.SetKeywords(5, Properties.Keywords.PgSql4);
            scintilla.SetKeywords(6, Properties.Keywords.PgSql5);
        }

        /// <summary>
        /// Colors Python on the Python lexer; keyword set 0 feeds Word and set 1 feeds Word2.
        /// </summary>
        public static void Python(Scintilla scintilla, bool isLight)
        {
            scintilla.Lexer = Lexer.Python;

            Color blue= isLight ? Color.Blue : Color.FromArgb(86, 156, 214);
            // Default shares the keyword blue, as in the Cpp-based methods.
            scintilla.Styles[Style.Python.Default].ForeColor = blue;
            scintilla.Styles[Style.Python.Word].ForeColor = blue;

            Color green = isLight ? Color.Green : Color.FromArgb(86, 164, 57);
            scintilla.Styles[Style.Python.CommentLine].ForeColor = green;
            scintilla.Styles[Style.Python.CommentBlock].ForeColor = green;

            scintilla.Styles[Style.Python.Number].ForeColor = isLight ? Color.Purple : Color.FromArgb(181, 206, 168);

            Color maroon = isLight ? Color.Maroon : Color.FromArgb(214, 157, 133);
            scintilla.Styles[Style.Python.String].ForeColor = maroon;
            // All four string styles, including the triple-quoted forms, share maroon.
            scintilla.Styles[Style.Python.TripleDouble].ForeColor = maroon;
            scintilla.Styles[Style.Python.Character].ForeColor = maroon;
            scintilla.Styles[Style.Python.Triple].ForeColor = maroon;

            // ClassName, DefName and Decorator use fixed RGB colors in both palettes; DefName and
            // Decorator share (189, 99, 197).
            scintilla.Styles[Style.Python.ClassName].ForeColor = Color.FromArgb(78, 201, 176);
            scintilla.Styles[Style.Python.DefName].ForeColor = Color.FromArgb(189, 99, 197);

            scintilla.Styles[Style.Python.Decorator].ForeColor = Color.FromArgb(189, 99, 197);

            // Word2 is a fixed gray (129, 129, 129) in both palettes, so words from keyword set 1
            // read dimmer than ordinary code.
            scintilla.Styles[Style.Python.Word2].ForeColor = Color.FromArgb(129, 129, 129);

            // Only Operator and Identifier use the black/white theme color in this method.
            Color black= isLight ? Color.Black : Color.White;
            scintilla.Styles[Style.Python.Operator].ForeColor = black;
            scintilla.Styles[Style.Python.Identifier].ForeColor = black;

            scintilla.SetKeywords(0, Properties.Keywords.Python1);
            scintilla.SetKeywords(1, Properties.Keywords.Python2);
        }

        /// <summary>
        /// Colors VBScript on the Vb lexer, which reads four keyword sets, one for each of the
        /// Keyword to Keyword4 styles.
        /// </summary>
        public static void VBScript(Scintilla scintilla, bool isLight)
        {
            scintilla.Lexer = Lexer.Vb;

            Color green = isLight ? Color.Green : Color.FromArgb(86, 164, 57);
            scintilla.Styles[Style.Vb.Comment].ForeColor = green;

            scintilla.Styles[Style.Vb.CommentBlock].ForeColor = green;
            scintilla.Styles[Style.Vb.DocLine].ForeColor = green;
            scintilla.Styles[Style.Vb.DocBlock].ForeColor = green;
            scintilla.Styles[Style.Vb.DocKeyword].ForeColor = green;

            Color blue = isLight ? Color.Blue : Color.FromArgb(86, 156, 214);
            scintilla.Styles[Style.Vb.Default].ForeColor = blue;
            // Date literals share the keyword blue.
            scintilla.Styles[Style.Vb.Keyword].ForeColor = blue;
            scintilla.Styles[Style.Vb.Date].ForeColor = blue;

            // Decimal, hex and binary numbers all take purple or (181, 206, 168); each line
            // repeats the same conditional instead of sharing a variable.
            scintilla.Styles[Style.Vb.Number].ForeColor = isLight ? Color.Purple : Color.FromArgb(181, 206, 168);
            scintilla.Styles[Style.Vb.HexNumber].ForeColor = isLight ? Color.Purple : Color.FromArgb(181, 206, 168);
            scintilla.Styles[Style.Vb.BinNumber].ForeColor = isLight ? Color.Purple : Color.FromArgb(181, 206, 168);

            Color maroon = isLight ? Color.Maroon : Color.FromArgb(214, 157, 133);
            scintilla.Styles[Style.Vb.String].ForeColor = maroon;

            Color black = isLight ? Color.Black : Color.White;
            scintilla.Styles[Style.Vb.Preprocessor].ForeColor = black;
            scintilla.Styles[Style.Vb.Operator].ForeColor = black;
            scintilla.Styles[Style.Vb.Identifier].ForeColor = black;
            scintilla.Styles[Style.Vb.StringEol].ForeColor = black;
            // Keyword2 to Keyword4 take the plain black/white color. Only words in set 0 are
            // highlighted, and sets 1 to 3 are loaded but look like identifiers.
            scintilla.Styles[Style.Vb.Keyword2].ForeColor = black;
            scintilla.Styles[Style.Vb.Keyword3].ForeColor = black;
            scintilla.Styles[Style.Vb.Keyword4].ForeColor = black;
            scintilla.Styles[Style.Vb.Asm].ForeColor = black;
            scintilla.Styles[Style.Vb.Label].ForeColor = black;
            // Error uses the same color as plain text, so tokens the lexer marks as errors are not
            // set apart.
            scintilla.Styles[Style.Vb.Error].ForeColor = black;

            Color red = isLight ? Color.Red : Color.FromArgb(244, 146, 146);
            // Constant is the only Vb style in red: Color.Red in light mode and (244, 146, 146) in
            // dark mode.
            scintilla.Styles[Style.Vb.Constant].ForeColor = red;

            scintilla.SetKeywords(0, Properties.Keywords.VbScript1);
            scintilla.SetKeywords(1, Properties.Keywords.VbScript2);
            scintilla.SetKeywords(2, Properties.Keywords.VbScript3);
            scintilla.SetKeywords(3, Properties.Keywords.VbScript4);
        }

        /// <summary>
        /// Colors XML on the Xml lexer with the same colors and style groups as Html, and no
        /// keyword lists.
        /// </summary>
        public static void Xml(Scintilla scintilla, bool isLight)
        {
            scintilla.Lexer = Lexer.Xml;

            Color green = isLight ? Color.Green : Color.FromArgb(86, 164, 57);
            scintilla.Styles[Style.Xml.Comment].ForeColor = green;
            scintilla.Styles[Style.Xml.XcComment].ForeColor = green;

            Color blue = isLight ? Color.Blue : Color.FromArgb(86, 156, 214);
            scintilla.Styles[Style.Xml.Default].ForeColor = blue;
            scintilla.Styles[Style.Html.Script].ForeColor = blue;
            scintilla.Styles[Style.Xml.Question].ForeColor = blue;
            scintilla.Styles[Style.Xml.Value].ForeColor = blue;

            Color maroon = isLight ? Color.Maroon : Color.FromArgb(214, 157, 133);
            scintilla.Styles[Style.Xml.SingleString].ForeColor = maroon;
            scintilla.Styles[Style.Xml.DoubleString].ForeColor = maroon;
            scintilla.Styles[Style.Xml.Number].ForeColor = isLight ? Color.Purple : Color.FromArgb(181, 206, 168);
            // Known and unknown tags share the blue, as in Html.
            scintilla.Styles[Style.Xml.Tag].ForeColor = blue;
            scintilla.Styles[Style.Xml.TagUnknown].ForeColor = blue;
            scintilla.Styles[Style.Xml.TagEnd].ForeColor = blue;
            scintilla.Styles[Style.Xml.XmlStart].ForeColor = blue;
            scintilla.Styles[Style.Xml.XmlEnd].ForeColor = blue;

            Color black = isLight ? Color.Black : Color.White;
            scintilla.Styles[Style.Html.Asp].ForeColor = black;
            scintilla.Styles[Style.Html.AspAt].ForeColor = black;

            // As in Html, this gray is the same in both palettes.
            Color gray = Color.FromArgb(128, 128, 128);
            scintilla.Styles[Style.Xml.CData].ForeColor = gray;
            scintilla.Styles[Style.Xml.Other].ForeColor = gray;

            // Attributes, unknown attributes and entities share one red, as in Html.
            Color red = isLight ? Color.Red : Color.FromArgb(244, 146, 146);
            scintilla.Styles[Style.Xml.Attribute].ForeColor = red;
            scintilla.Styles[Style.Xml.AttributeUnknown].ForeColor = red;
            scintilla.Styles[Style.Xml.Entity].ForeColor = red;
        }
    }
}
