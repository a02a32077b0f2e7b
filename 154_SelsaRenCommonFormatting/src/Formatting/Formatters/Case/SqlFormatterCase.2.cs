/*
 * Applies a configured letter case to selected terminal tokens of a parsed SQL tree. Format lets a
 * derived class collect the tokens to change through PrepareCaseTokens, and ProcessCaseTokens then
 * rewrites each collected terminal in place according to caseAction. Upper, Lower, Proper and
 * ProperOffset use the terminal's own case methods and pass tokenType. The two camel-case modes go
 * through FormatCamelCase, which looks the text up in SysObjectNamesHelper by tokenType. The three
 * fields are set once in the constructor and are read by every call.
 */
using SelsaRen.Common.Formatting.Formatting.Formatters.Base;
using SelsaRen.Common.Formatting.Formatting.Formatters.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser.Exceptions;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Formatting.Formatting.Enums;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace SelsaRen.Common.Formatting.Formatting.Formatters.Case {
	internal abstract class SqlFormatterCase : Formatter {
		/// <summary>
		/// Kind of terminal this formatter handles; it chooses the name table in FormatCamelCase
		/// and is passed to the terminal case methods.
		/// </summary>
		TerminalToken.Type tokenType;
		CaseType caseAction;
		/// <summary>
		/// Read only for CaseType.ProperOffset, where it is passed on to TextToCamel.
		/// </summary>
		int properCaseOffset;

		protected abstract void PrepareCaseTokens(Token token, ICollection<Token> caseTokens);

		protected SqlFormatterCase(CaseType caseAction, int properCaseOffset, TerminalToken.Type tokenType,
			FormattingOptions options, FormattingLogger logger)
			: base(options, logger) {
			this.caseAction = caseAction;
			this.tokenType = tokenType;
			this.properCaseOffset = properCaseOffset;
		}

		/// <summary>
		/// The list is new on each call, so tokens gathered for one tree never carry over to the
		/// next.
		/// </summary>
		public override void Format(Token token, FormattingContext formattingContext) {
			List<Token> caseTokens = new List<Token>();
			PrepareCaseTokens(token, caseTokens);
			ProcessCaseTokens(token, caseTokens);
		}

		public override string ToString() {
			return String.Format(CultureInfo.InvariantCulture,
				"{0} with params: caseAction = [{1}], tokenType = [{2}]",
					base.ToString(), caseAction, tokenType);
		}

		void FormatCamelCase(Token token, TerminalToken.Type tokenType, CaseType caseType) {
			try {
				string name = String.Empty;
				// Bracketing is judged on the trimmed text, while every [ and ] is removed for the
				// lookup, so [Date] is looked up as Date and is wrapped in brackets again at the
				// end.
				bool isEnquted = token.Text.Trim().StartsWith("[") && token.Text.Trim().EndsWith("]");
				string keyword = token.Text.Replace("[", "").Replace("]", "");
				switch (tokenType) {
					case TerminalToken.Type.Keyword:
						name = SysObjectNamesHelper.GetKeywordCamelCaseName(keyword);
						break;
					case TerminalToken.Type.Variable:
						name = SysObjectNamesHelper.GetGlobalVariableCamelCaseName(keyword);
						break;
					case TerminalToken.Type.Datatype:
						name = SysObjectNamesHelper.GetTypeCamelCaseName(keyword);
						// A datatype name that is missing from the type table is tried as a
						// function name.
						if (String.IsNullOrEmpty(name)) name = SysObjectNamesHelper.GetFunctionCamelCaseName(keyword);
						break;
				}

				// Unknown names, and token types that have no table, keep their bracket-stripped
				// text.
				if (String.IsNullOrEmpty(name)) name = keyword;
				if (caseType == CaseType.LowerCamelCase) {
					if (tokenType == TerminalToken.Type.Variable && name.StartsWith("@@"))
						name = name.Substring(0, 2) + (name[2]).ToString().ToLower() +
							((name.Length >= 4) ? name.Substring(3) : "");
					else if (tokenType == TerminalToken.Type.Variable && name.StartsWith("@"))
						name = (name[0]).ToString() + (name[1]).ToString().ToLower() +
							((name.Length >= 3) ? name.Substring(2) : "");
					else
						name = (name[0]).ToString().ToLower() + name.Substring(1);
				}
				else if (caseType == CaseType.UpperCamelCase) {
					// UpperCamelCase changes only variables: @total becomes @Total, while @@ names
					// and other token types keep the looked-up spelling.
					if (tokenType == TerminalToken.Type.Variable && name.Length >= 2 && name.StartsWith("@")) {
						if (!(name[1].Equals('@')))
							name = (name[0]).ToString() + (name[1]).ToString().ToUpper() +
								((name.Length >= 3) ? name.Substring(2) : "");
					}
				}

				if (isEnquted)
					name = "[" + name + "]";
				token.AsTerminal.SetText(name);
			}
			catch (Exception exception) {
				FormattingLogger.Instance.Exception(exception);
			}
		}

		void ProcessCaseTokens(Token token, ICollection<Token> caseTokens) {
			if (caseTokens.Count == 0) {
				return;
			}

			foreach (Token item in caseTokens) {
				if (!item.IsTerminal) {
					// Only terminals can be recased; the suffix 2 tells this throw site apart in
					// the message.
					throw new InvalidArgumentException(
						Properties.Resource.WRONGTOKEN, token, GetType().Name + "2");
				}

				// if the table hint didn't enquted
				if (item.Symbol.Index != (int)GrammarParser.SqlGrammarSymbols.SqlGrammarSymbols.BECOMES) {
					// An identifier that is a table hint with no [ in its text, garbage included,
					// is recased here with plain string upper or lower case. The general switch
					// below still runs on the same token afterwards.
					if (item.Symbol.Index == (int)GrammarParser.SqlGrammarSymbols.SqlGrammarSymbols.identifier &&
						RefactorHelper.IsTableHint(item.Text) && !item.TextWithGarbage.Contains("[")) {
						switch (caseAction) {
							case CaseType.Upper:
								item.AsTerminal.SetText(item.Text.ToUpper());
								break;
							case CaseType.Lower:
								item.AsTerminal.SetText(item.Text.ToLower());
								break;
							case CaseType.Proper:
								item.AsTerminal.TextToCamel(tokenType);
								break;
							case CaseType.ProperOffset:
								item.AsTerminal.TextToCamel(tokenType, properCaseOffset);
								break;
							case CaseType.LowerCamelCase:
							case CaseType.UpperCamelCase:
								FormatCamelCase(item, tokenType, caseAction);
								break;
						}
					}

					// Apply text type
					switch (caseAction) {
						case CaseType.Upper:
							item.AsTerminal.TextToUpper(tokenType);
							break;
						case CaseType.Lower:
							item.AsTerminal.TextToLower(tokenType);
							break;
						case CaseType.Proper:
							item.AsTerminal.TextToCamel(tokenType);
							break;
						case CaseType.ProperOffset:
							item.AsTerminal.TextToCamel(tokenType, properCaseOffset);
							break;
						case CaseType.LowerCamelCase:
						case CaseType.UpperCamelCase:
							FormatCamelCase(item, tokenType, caseAction);
							break;
					}
				}
			}
		}
	}
}
