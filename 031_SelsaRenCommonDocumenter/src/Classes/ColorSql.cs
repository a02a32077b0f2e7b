/*
 * Turns T-SQL text into HTML for documentation pages. A lazily created single instance loads a
 * syntax language definition from an embedded XML resource. ColorCodeTsql first cuts certain SET
 * ANSI option statements out of the text. It then either runs the text through the SyntaxEditor
 * HTML export or, when SyntaxHighlight is off, HTML-encodes it inside pre tags. Optional line
 * wrapping happens before highlighting, and any failure in the highlighting step falls back to
 * encoded text in pre tags.
 */
using System;
using System.Collections.Generic;
using System.Text;
using ActiproSoftware.SyntaxEditor;
using HtmlExportType = ActiproSoftware.SyntaxEditor.HtmlExportType;
using SelsaRen.Common.Logging.Extensions.General;
using SelsaRen.Common.Misc;

namespace SelsaRen.Common.Documenter.Classes
{
	/// <summary>
	/// Syntax color for TSQL code
	/// </summary>
	public class ColorSql
	{
		/// <summary>
		/// Line length, in characters, beyond which CheckLength inserts a break.
		/// </summary>
		private const int MAX_LENGTH = 140;
		private static ColorSql s_instance;
		private static string[] s_replaceWords;
		private readonly SyntaxLanguage m_syntaxLanguage;

		#region Constructor / destructor

		private ColorSql()
		{
			m_syntaxLanguage =
						ActiproSoftware.SyntaxEditor.Addons.Dynamic.DynamicSyntaxLanguage.LoadFromXml(
							EmbeddedResources.GetEmbeddedResource(
							"SelsaRen.Common.Documenter.Classes.SQLEditor.xml"), 0);
		}

		#endregion


		#region Properties

		public static bool SyntaxHighlight { get; set; } = true;
		/// <summary>
		/// Created on first access, which loads the language definition once.
		/// </summary>
		public static ColorSql Instance => s_instance ?? (s_instance = new ColorSql());

		#endregion

		public string ColorCodeTsql(string data)
		{
			return ColorCodeTsql(data, false);
		}

		/// <summary>
		/// Null yields an empty string; otherwise the ANSI option statements are removed before
		/// either output path.
		/// </summary>
		public string ColorCodeTsql(string data, bool checkLength)
		{
			if (data == null)
			{
				return string.Empty;
			}
			data = RemoveAnsiOptions(data);
			if (SyntaxHighlight)
			{
				return DoSyntaxHighlighting(data, checkLength);
			}
			else
			{
				Logging.Logger.Warning("Skipped syntax highlighting of the code:\r\n " + data);
				data = DocCommon.HtmlEncode(data);
				data = "<pre>" + data + "</pre>";
				return data;
			}
		}

        /// <summary>
        /// Syntax colors the provided data without the surrounding pre tags
        /// and without leading or trailing line breaks.
		/// </summary>
		public string ColorCodeTsqlWithoutNewLines(string data)
		{
			var retVal = ColorCodeTsql(data);
			retVal = retVal.Trim();
			retVal = retVal.Trim('\n', '\r');
			// Removes the 5-character opening pre tag and the 6-character closing one, the closing
			// tag only when it ends the string.
			if (retVal.IndexOf("<pre>", StringComparison.CurrentCultureIgnoreCase) == 0)
			{
				retVal = retVal.Remove(0, 5);
				if (retVal.IndexOf("</pre>", StringComparison.CurrentCultureIgnoreCase) == retVal.Length - 6)
				{
					retVal = retVal.Remove(retVal.Length - 6, 6);
				}
			}
			return retVal;
		}

		/// <summary>
		/// Returns the first index at or after pos that is not a space, or value.Length; tabs and
		/// other whitespace are not skipped.
		/// </summary>
		public static int SkipSpaces(string value, int pos)
		{
			for (; pos < value.Length; pos++)
			{
				if (value[pos] != ' ')
				{
					break;
				}
			}
			return pos;
		}

		/// <summary>
		/// Splits lines longer than MAX_LENGTH by inserting a newline and a tab, preferring the
		/// first separator character within 10 characters either side of column 140. Only lines
		/// that end in a newline are measured.
		/// </summary>
		private static string CheckLength(string data)
		{
			var index = 0;
			var lastLineDrop = 0;

			while (index < data.Length && (index = data.IndexOf("\n", index, StringComparison.OrdinalIgnoreCase)) != -1)
			{
				if (index - lastLineDrop > MAX_LENGTH)
				{
					int i;
					for (i = -10; i <= 10; i++)
					{
						var pos = lastLineDrop + MAX_LENGTH + i;
						if (pos >= 0 && pos < data.Length && (char.IsSeparator(data[pos])))
						{
							break;
						}
					}
					// If no separator was found, i is left at 11, so the break falls exactly at
					// column 140.
					if (i > 10)
					{
						i = 0;
					}
					data = data.Insert(lastLineDrop + MAX_LENGTH + i, Environment.NewLine + "\t");
					// Moves lastLineDrop onto the last character of the inserted newline, so the
					// rest of a long line is measured again from there and can be split
					// repeatedly.
					lastLineDrop = lastLineDrop + MAX_LENGTH + i + Environment.NewLine.Length - 1;
					index = lastLineDrop + 1;
				}
				else
				{
					lastLineDrop = index;
					index++;
				}
			}
			return data;
		}



		/// <summary>
		/// Exports the text as a flat HTML file and keeps only what lies between the body tags,
		/// with line breaks turned into br tags; empty text skips the editor. Any exception is
		/// logged, and the text is returned encoded inside pre tags.
		/// </summary>
		private string DoSyntaxHighlighting(string data, Boolean checkLength)
		{

			var document =
				new ActiproSoftware.SyntaxEditor.Document { Language = m_syntaxLanguage, Text = string.Empty };
			try
			{
				if (checkLength)
				{
					data = CheckLength(data);
				}
				if (!string.IsNullOrEmpty(data))
				{
					document.Text = data;
					data = document.GetTextAsHtml(HtmlExportType.FlatFile, LineTerminator.CarriageReturnNewline);
					var bodyStart = data.IndexOf("<body>", StringComparison.Ordinal);
					var bodyEnd = data.IndexOf("</body>", StringComparison.Ordinal);
					// 6 is the length of <body>, so the slice starts right after that tag and
					// stops before </body>.
					data = data.Substring(bodyStart + 6, bodyEnd - bodyStart - 6);
					data = data.Trim();
					return data.Replace("\r\n", "<br>").Replace("\r", "<br>");
				}
				return "<pre>" + DocCommon.HtmlEncode(data) + "</pre>";
			}
			catch (Exception ex)
			{
				Logging.Logger.Error("Failed to syntax highlight T-SQL code");
				Logging.Logger.Exception(ex);
				data = "<pre>" + DocCommon.HtmlEncode(data) + "</pre>";
				return data;
			}
		}

		private static void InitReplaceWords()
		{
			if (s_replaceWords == null)
			{
				s_replaceWords = new string[8];
				s_replaceWords[0] = "SET ANSI_NULL_DFLT_OFF ON";
				s_replaceWords[1] = "SET ANSI_NULL_DFLT_OFF OFF";
				s_replaceWords[2] = "SET ANSI_NULL_DFLT_ON ON";
				s_replaceWords[3] = "SET ANSI_NULL_DFLT_ON OFF";
				s_replaceWords[4] = "SET ANSI_DEFAULTS ON";
				s_replaceWords[5] = "SET ANSI_DEFAULTS OFF";
				s_replaceWords[6] = "SET ANSI_WARNINGS ON";
				s_replaceWords[7] = "SET ANSI_WARNINGS OFF";
			}
		}

		/// <summary>
		/// Removes every occurrence of each listed statement, matched ignoring case, together with
		/// the spaces after it, an optional &lt;br&gt;, and an optional GO with its own spaces and
		/// &lt;br&gt;. Example: SET ANSI_WARNINGS ON &lt;br&gt;GO&lt;br&gt;SELECT 1 becomes SELECT
		/// 1.
		/// </summary>
		private static string RemoveAnsiOptions(string strData)
		{
			InitReplaceWords();
			var newCode = new StringBuilder(strData.Length);
			for (var i = 0; i < s_replaceWords.Length; i++)
			{
				var ii = strData.IndexOf(s_replaceWords[i], StringComparison.CurrentCultureIgnoreCase);
				if (ii != -1)
				{
					newCode.Append(strData, 0, ii);
					ii += s_replaceWords[i].Length;
					ii = SkipSpaces(strData, ii);
					if (ii + "<br>".Length <= strData.Length && strData.Substring(ii, "<br>".Length) == "<br>")
					{
						ii = ii + "<br>".Length;
					}
					ii = SkipSpaces(strData, ii);
					// GO is compared case-sensitively, unlike the search for the statement itself.
					if (ii + 2 <= strData.Length && strData.Substring(ii, 2) == "GO")
					{
						ii = ii + 2;
						ii = SkipSpaces(strData, ii);
						if (ii + "<br>".Length <= strData.Length && strData.Substring(ii, "<br>".Length) == "<br>")
						{
							ii = ii + "<br>".Length;
						}
					}
					newCode.Append(strData, ii, strData.Length - ii);
					strData = newCode.ToString();
					newCode.Length = 0;
					// Retries the same statement on the shortened text so that later occurrences
					// are removed too.
					i--;
				}
			}
			return strData;
		}
	}
}
