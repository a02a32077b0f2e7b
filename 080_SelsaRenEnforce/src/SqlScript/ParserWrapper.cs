/*
 * Converts SQL script text into an XmlDocument rooted at a script element. While the parser runs,
 * its callbacks append batch, batch_delimiter and error elements to the root and hold comment
 * elements aside in a list. After the run, passes in a fixed order give each batch its length and
 * text, move comments into the batch that spans them, fold stray semicolons into the preceding
 * query text, and rewrite cursor variable declarations. The fields xml, batch_el, errInfo and
 * comments are the state shared between the callbacks and these passes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Enforce.SqlMetaData;

namespace SelsaRen.Enforce.SqlScript
{
	public sealed class ParserWrapper : IDisposable
	{
		const string EMPTY_XML = "<?xml version=\"1.0\" encoding=\"UTF-8\"?><script/>";

		public void Dispose() {
		}

		/// <summary>
		/// Each call builds a new wrapper, so batch, error and comment state never carries over
		/// from one script to the next.
		/// </summary>
		public static XmlDocument BuildInternalDOMFromSqlScript(string script) {
			using (var wrapper = new ParserWrapper()) {
				return wrapper.ParseToXml(script);
			}
		}

		private void AppendBatchDelimiterElementFromToken(Token token) {
			var el = xml.CreateElement("batch_delimiter");
			if (token.Location != null) {
				el.SetAttribute("line", (token.Location.Line + 1).ToString());
				el.SetAttribute("position", (token.Location.Position + 1).ToString());
				el.SetAttribute("char_pos", (token.Location.Column + 1).ToString());
			}
			if (!token.IsComment)
				el.SetAttribute("text", glide(token));
			xml.DocumentElement.AppendChild(el);
		}

		private XmlElement AppendBatchElement(Location location) {
			var el = xml.CreateElement("batch");
			if (location != null) {
				el.SetAttribute("line", (location.Line + 1).ToString());
				el.SetAttribute("position", (location.Position + 1).ToString());
				el.SetAttribute("char_pos", (location.Column + 1).ToString());
			}
			xml.DocumentElement.AppendChild(el);
			return el;
		}

		private XmlElement AppendElementFromToken(XmlElement parent, Token token, int level) {
			string name = token.Symbol.Name;
			// name_to_el_name is called with no list, so only query_list_with_go is renamed (to
			// query_list), and token_symbol then keeps the grammar name.
			string el_name = (token.IsComment ? "comment" : name_to_el_name(name));
			var el = xml.CreateElement(el_name);
			
			if (name != el_name)
				el.SetAttribute("token_symbol", name);
			el.SetAttribute("level", level.ToString());

			if (token.Location != null) {
				el.SetAttribute("line", (token.Location.Line + 1).ToString());
				el.SetAttribute("position", (token.Location.Position + 1).ToString());
				el.SetAttribute("char_pos", (token.Location.Column + 1).ToString());
				el.SetAttribute("length", token.TextWithGarbage.Length.ToString());
			}
			// Statement elements never carry text, and a token whose trimmed text is empty gets no
			// text attribute.
			if (!token.IsComment && el.Name != "statement" && !string.IsNullOrEmpty(glide(token)))
				el.SetAttribute("text", glide(token));
			parent.AppendChild(el);
			return el;
		}

		/// <summary>
		/// This reads the errInfo that ErrorActionHandler stored before the statement callback
		/// arrived, then clears it, so it depends on that order; location must not be null here.
		/// </summary>
		private void AppendErrorElement(string errorStatement, XmlElement batch_el, Location location) {
			var el = xml.CreateElement("error");
			// 0 - based form
			el.SetAttribute("line", (location.Line + 1).ToString());
			el.SetAttribute("position", (location.Position + 1).ToString());
			el.SetAttribute("char_pos", (location.Column + 1).ToString());
			el.SetAttribute("length", errInfo.length.ToString());
			el.SetAttribute("message", errInfo.errmsg);
			el.SetAttribute("text", errorStatement.Trim(new char[] { ' ', '\t', '\r', '\n' }));
			batch_el.AppendChild(el);
			errInfo = null;
		}

		private void ErrorActionHandler(ParserState action, LRState currentState, Location startLocation, Location endLocation, string errorMessage) {
			// The length counts both ends: start 10 and end 14 give 5.
			errInfo = new ErrorInfo {
				length = endLocation.Position - startLocation.Position + 1,
				errmsg = errorMessage
			};
		}

        /// <summary>
        /// Null tokens are dropped and comment tokens kept; a query_list* token whose text is SET
        /// in any case is dropped together with its whole subtree.
        /// </summary>
        private static bool Exclude(Token token) {
			if (token == null)
				return true;
			if (token.IsComment)
				return false;

			if (token.Symbol.Name.StartsWith("query_list") && token.Text.ToUpper() == "SET") {
				return true;
			}
			return false;
		}

		private static string glide(Token token) {
			return token.TextWithGarbageNonComment.Trim(new char[] { ' ', '\t', '\r', '\n' });
		}

		/// <summary>
		/// Builds the element tree depth first, one level deeper for each child; children that
		/// convert to null fail the null check and are skipped.
		/// </summary>
		private XmlElement HandleToken(NonterminalToken token, int level, XmlElement parent) {
			XmlElement el = null;
			if (token != null && !Exclude(token)) {
				el = AppendElementFromToken(parent, token, level);
				if (token.IsNonterminal) {
					var subtokens = token.Tokens;
					if (subtokens != null) {
						for (int i = 0; i < subtokens.Length; i++)
							HandleToken(subtokens[i].AsNonterminal, level + 1, el);
					}
				}
				if (level == 1)
					last_stmt_el = el;
			}
			return el;
		}

		private static string name_to_el_name(string name, params string[] list) {
			if (name == "query_list_with_go")
				return "query_list";
			// Returns the first list entry that occurs in the name; with no list the name is
			// returned unchanged.
			foreach (string ss in list) {
				if (name.Contains(ss))
					return ss;
			}
			return name;
		}

		private XmlDocument ParseToXml(string script) {
			using (var tokenizer = new Tokenizer(new Grammar(GrammarType.MsSql, true))) {
				using (var parser = new Parser(tokenizer)) {
					parser.Mode = Parser.TokenMode.TokensAndComments;
					// Run invokes the three handlers below while it parses. The passes that follow
					// need every batch, delimiter and comment in place, and PostProcessingComments
					// needs the length attributes set by PostProcessingBatches.
					parser.States = Parser.OptionStates.BuildErrorStatement | Parser.OptionStates.SplitByStatement;
					parser.StatementAction += StatementActionHandler;
					parser.ErrorAction += ErrorActionHandler;
					parser.TokenAction += TokenActionHandler;
					parser.Run(script, Tokenizer.DataSource.String);
				}
			}
			PostProcessingBatches(script);
			PostProcessingComments();
			PostProcessingSemicolons(script);
			PostProcessingFixVariableCursorsDeclarations();
			// Normalize merges adjacent text nodes before the document is returned.
			xml.Normalize();
			return xml;
		}

		/// <summary>
		/// Measures each batch up to the next delimiter in document order. When the last delimiter
		/// lies after the last batch, the first collected comment past that delimiter opens a new
		/// batch, and the Location arguments are turned back to 0-based. The last batch found or
		/// added is then measured to the end of the script.
		/// </summary>
		private void PostProcessingBatches(string script) {
			XmlElement batch_el = null;

			int max_batch_pos = 0;
			int max_go_pos = 0;

			// add length attribute for each batch
			foreach (XmlElement el in xml.DocumentElement.SelectNodes("./batch|./batch_delimiter")) {
				int pos = el.GetIntAttribute("position").Value;
				if (el.Name == "batch") {
					batch_el = el;
					if (pos > max_batch_pos)
						max_batch_pos = pos;
				} else if (el.Name == "batch_delimiter") {
					if (batch_el != null)
						SetLenForBatch(script, batch_el, el);
					if (pos > max_go_pos)
						max_go_pos = pos;
				}
			}

			if (max_batch_pos < max_go_pos) {
				// adding batch after last batch delimiter

				foreach (var c in comments) {
					int comment_pos = c.GetIntAttribute("position").Value;
					if (comment_pos > max_go_pos) {
						batch_el = AppendBatchElement(new Location(comment_pos - 1, c.GetIntAttribute("line").Value - 1, c.GetIntAttribute("char_pos").Value - 1));
						break;
					}
				}
			}

			SetLenForBatch(script, batch_el);
		}

		/// <summary>
		/// A comment joins the first batch whose span holds it: a batch at position 1 with length
		/// 20 takes a comment at 15 but not one at 21. Comments outside every batch are never added
		/// to the document.
		/// </summary>
		private void PostProcessingComments() {
			foreach (var c in comments) {
				int comment_pos = c.GetIntAttribute("position").Value;

				foreach (XmlElement batch in xml.DocumentElement.SelectNodes("./batch")) {
					int batch_pos = batch.GetIntAttribute("position").Value;
					if (batch_pos > comment_pos)
						continue;
					if (batch_pos + batch.GetIntAttribute("length").Value > comment_pos) {
						// comment belongs to the batch
						batch.AppendChild(c);
						break;
					}
				}
			}
		}

		/// <summary>
		/// For a declare with a CURSOR type, a declare_cursor_variable_statement sibling is added
		/// that copies its attributes, with one object_name_base per body ending in CURSOR, named
		/// by Word(1) of that body. The original is removed when it declares only cursors;
		/// otherwise only its cursor bodies are removed.
		/// </summary>
		private void PostProcessingFixVariableCursorsDeclarations()
		{
			foreach (XmlElement el in xml.DocumentElement.SelectNodes(".//declare_statement"))
			{
				bool hasCursor = false, hasOtherTypes = false;
				foreach (XmlElement sql_type in el.SelectNodes(".//sql_type"))
				{
					if (sql_type.Text().IsEqual("CURSOR"))
					{
						hasCursor = true;
					}
					else
						hasOtherTypes = true;
				}
				if (hasCursor)
				{
					XmlElement dcvs_el = xml.CreateElement("declare_cursor_variable_statement");
					foreach (XmlAttribute attr in el.Attributes)
						dcvs_el.SetAttribute(attr.Name, attr.Value);
					foreach (XmlElement body in el.SelectNodes(".//declare_body"))
					{
						if (body.Text().ToUpper().EndsWith("CURSOR"))
						{
							var name = body.Text().Word(1);
							XmlElement obn_el = xml.CreateElement("object_name_base");
							foreach (XmlAttribute attr in el.Attributes)
								obn_el.SetAttribute(attr.Name, attr.Value);
							obn_el.SetAttribute("text", name);
							dcvs_el.AppendChild(obn_el);
						}
					}
					el.ParentNode.AppendChild(dcvs_el);
					if (!hasOtherTypes)
						el.ParentNode.RemoveChild(el);
					else
					{
						foreach(XmlElement el2 in el.SelectNodes(".//declare_body"))
						{
							if(el2.Text().ToUpper().EndsWith("CURSOR"))
								el2.ParentNode.RemoveChild(el2);
						}
					}
				}
			}
		}

		private void PostProcessingSemicolons(string script) {
			// Step one merges a node whose text is only ";" into the node before it, if they share
			// a parent: "SELECT 1" followed by ";" becomes "SELECT 1;", and descendants with the
			// same text change with it.
			var query_list_els = xml.DocumentElement.SelectNodes(".//query_list | .//query").Cast<XmlElement>().Select((XmlElement qlist) => qlist).OrderBy(q => q.Position()).ToList();

			if (query_list_els.Count > 1) {
				int i;
				foreach (int pos in Enumerable.Range(1, query_list_els.Count - 1)) {
					i = pos - 1;
					if (query_list_els[pos].Text() == ";" && !query_list_els[i].Text().EndsWith(";") && query_list_els[pos].ParentNode == query_list_els[i].ParentNode) {
						var qlist_text = query_list_els[i].Text();
						var new_text = qlist_text + ";";
						query_list_els[i].SetAttribute("text", new_text);
						foreach (var el in query_list_els[i].SelectNodes(".//*[@text]").Cast<XmlElement>().Where((XmlElement el) => (el.Name == "query_list" || el.Name == "query" || el.Name.Contains("statement")) && el.Text() == qlist_text))
							el.SetAttribute("text", new_text);
						query_list_els[pos].ParentNode.RemoveChild(query_list_els[pos]);
					}
				}
			}

			var query_list_no_semicolon_els = xml.DocumentElement.SelectNodes(".//query_list | .//query").Cast<XmlElement>().Where(el => el.Text().EndsWith(";")).Select(qlist => qlist);
			foreach (var query_list_el in query_list_no_semicolon_els) {
				var qlist_text = query_list_el.Text();
				// For "SELECT 1  ;", body is "SELECT 1" and extra_spaces is 2, so descendants
				// whose text ends the body get two spaces and ";" and then match the parent.
				var body = qlist_text.Substring(0, qlist_text.Length - 1).TrimEnd();
				var extra_spaces = (uint)(qlist_text.Length - body.Length - 1);

				if (body.Length > 0) {
					foreach (var el in query_list_el.SelectNodes(".//*[@text]").Cast<XmlElement>().Where((XmlElement e) => {
						if (e.Name.Contains("query") || e.Name.Contains("statement"))
							if (!e.Text().EndsWith(";"))
								return body.EndsWith(e.Text());
						return false;
					}
					))
						el.SetAttribute("text", el.Text() + " ".Replicate(extra_spaces) + ";");
				}
			}

			var query_no_semicolon_els = xml.DocumentElement.SelectNodes(".//*[@text]").Cast<XmlElement>().Where((XmlElement e) => e.Name.Contains("query") || e.Name.Contains("statement")).Where(e => !e.Text().EndsWith(";")).Select(qlist => qlist).ToList();
			if (query_no_semicolon_els.Count > 0) {
				// For text still without ";", the script is compared with ";" spaced, spaces
				// normalized and letters lowered, so "select 1;" becomes "select 1 ;" and matches
				// element text "SELECT 1" followed by " ;".
				string norm_script = script.Replace(";", " ;").NormalizeSpaces().ToLower();
				foreach (var el in query_no_semicolon_els) {
					if (el.ParentNode.Text().Contains(";") && norm_script.FastIndexOf((el.Text().NormalizeSpaces()).ToLower() + " ;") >= 0)
						el.SetAttribute("text", el.Text() + ";");
				}
			}

			// Nodes that still hold only ";" are removed.
			foreach (var el in xml.DocumentElement.SelectNodes(".//query_list | .//query").Cast<XmlElement>().Where((XmlElement el) => el.Text() == ";").Select(qlist => qlist)) {
				el.ParentNode.RemoveChild(el);
			}
		}

		private static void SetLenForBatch(string script, XmlElement batch_el, XmlElement go_el = null) {
			int start = batch_el.GetIntAttribute("position").Value - 1;
			// With no delimiter the length is script.Length minus start. A batch at position 1 and
			// GO at position 21 give start 0 and len 20 - 0 - 1 = 19.
			int len = (go_el == null ? script.Length + 1 : go_el.GetIntAttribute("position").Value - 1) - start - 1;
			batch_el.SetAttribute("length", len.ToString());
			if (len > 0)
				batch_el.SetAttribute("text", script.Substring(start, len));
		}

		private sealed class ErrorInfo
		{
			internal string errmsg;
			internal int length;
		}

		private void StatementActionHandler(ParserState action, Location location, NonterminalToken statementRoot, string errorStatement)
		{
			if (errorStatement == null)
			{
				// A statement that is just GO, or starts with "GO ", closes the current batch, so
				// the next statement opens a new batch at its own location.
				if (statementRoot.Symbol.Name == "query_list_with_go" && 
						(statementRoot.TextWithGarbageNonComment.Trim().ToUpper() == "GO" ||
						statementRoot.TextWithGarbageNonComment.Trim().StartsWith("GO ", StringComparison.OrdinalIgnoreCase))) {
					batch_el = null;
					AppendBatchDelimiterElementFromToken(statementRoot);
					return;
				}
				if (batch_el == null) {
					batch_el = AppendBatchElement(statementRoot.Location);
					last_stmt_el = null;
				}
				HandleToken(statementRoot, 1, batch_el);
			}
			else
			{
				// An error statement goes into the current batch, opening one at the error's
				// location if no batch is open.
				if (batch_el == null) {
					batch_el = AppendBatchElement(location);
				}
				AppendErrorElement(errorStatement, batch_el, location);
			}
		}

		private void TokenActionHandler(ParserState action, Location location, Symbol tokenSymbol, string tokenText) {

			// Only comments with visible text are kept, in token order; PostProcessingComments
			// later places them inside batches.
			if (tokenSymbol != null &&
				(tokenSymbol.SymbolType == SymbolType.CommentBlock || tokenSymbol.SymbolType == SymbolType.CommentLine)
				&& !string.IsNullOrWhiteSpace(tokenText)
				)
 {
				var el = xml.CreateElement("comment");
				if (location != null) {
					el.SetAttribute("line", (location.Line + 1).ToString());
					el.SetAttribute("position", (location.Position + 1).ToString());
					el.SetAttribute("char_pos", (location.Column + 1).ToString());
					el.SetAttribute("length", tokenText.Length.ToString());
				}
				el.SetAttribute("kind", (tokenSymbol.SymbolType == SymbolType.CommentLine ? "line" : "block"));
				el.SetAttribute("text", tokenText);
				comments.Add(el);
			}
		}

		/// <summary>
		/// The batch that receives statements; it is null before the first statement and after each
		/// GO.
		/// </summary>
		private XmlElement batch_el;
		private List<XmlElement> comments;
		private ErrorInfo errInfo;
		private XmlElement last_stmt_el;
		private XmlDocument xml;

		private ParserWrapper() {
			xml = new XmlDocument();
			xml.LoadXml(EMPTY_XML);
			batch_el = null;
			errInfo = null;
			comments = new List<XmlElement>();
		}
	}
}
