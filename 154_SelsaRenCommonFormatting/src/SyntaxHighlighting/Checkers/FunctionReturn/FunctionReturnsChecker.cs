/*
 * Validates the body of a CREATE or ALTER FUNCTION statement and reports at most one error per
 * token. It first requires the lrrRuleCreateOrAlterFunctionStatement2 form and a
 * functionReturnTypes child. An external method signature must match one of five three-part name
 * shapes. A scalarFunctionBody/beginEndBlock match is always an error. Otherwise a plain "RETURN
 * @variable" is accepted, and a tabular return is accepted only in the listed shapes. The checks
 * run in sequence, each ending with a return, so later rules are never reached once one decides.
 */
using System;
using System.Text.RegularExpressions;
using SelsaRen.Common.Formatting.Properties;
using SelsaRen.Common.Formatting.Refactoring.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Formatting.SyntaxHighlighting.Checkers.FunctionReturn
{
    internal class FunctionReturnsChecker : Checker
    {
        protected override void Check(
            Token token,
            CheckerContext context)
        {
            if (token == null)
            {
                throw new ArgumentNullException("token");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }

            // The null-conditional chain makes a missing createFunctionStatement and a missing
            // rule child both end the check silently.
            if (token.AsNonterminal.FindTokenNonRecursive(
                SqlParserObjectsIds.
                    createFunctionStatement)
                    ?.AsNonterminal.FindTokenNonRecursive(
                        SqlParserObjectsIds.
                            lrrRuleCreateOrAlterFunctionStatement2) == null)
            {
                return;
            }

            Token functionReturnTypes = token.AsNonterminal.
                    FindTokenNonRecursive(SqlParserObjectsIds.
                        functionReturnTypes);

            if (functionReturnTypes == null)
            {
                return;
            }

            if (functionReturnTypes.AsNonterminal.
                FindTokenNonRecursive(
                    SqlParserObjectsIds.externalNameMethod) != null)
            {
                Token signature = functionReturnTypes.AsNonterminal.
                    FindTokenNonRecursive(
                        SqlParserObjectsIds.function);

                if (signature != null)
                {
                    // Each accepted shape has exactly three dot-separated parts, and a plain
                    // middle part is accepted only when all three parts are plain. For example,
                    // "Asm.[Ns.Cls].Method" passes, while "Asm.Ns.Cls.Method" has four plain parts
                    // and fails. A signature that passes continues to the checks below.
                    if (!(Regex.IsMatch(signature.Text,
                        @"^\[.+\]\.\[.+\]\.\[.+\]$")
                        || Regex.IsMatch(signature.Text,
                            @"^[^\.\[\]]+\.\[.+\]\.[^\.\[\]]+$")
                        || Regex.IsMatch(signature.Text,
                            @"^[^\.\[\]]+\.\[.+\]\.\[.+\]$")
                        || Regex.IsMatch(signature.Text,
                            @"^\[.+\]\.\[..+\]\.[^\.\[\]]+$")
                        || Regex.IsMatch(signature.Text,
                            @"^[^\.\[\]]+\.[^\.\[\]]+\.[^\.\[\]]+$")))
                    {
                        context.Highlighter.AddError(
                            new SyntaxError(
                                Resource.ERROR_CLR_METHOD_DECLARATION,
                                signature.Text, signature));
                        return;
                    }
                }
            }

            // If this lookup with scalarFunctionBody and beginEndBlock finds a token, the error is
            // placed at the first non-comment terminal of the return types and nothing else is
            // checked.
            if (functionReturnTypes.AsNonterminal.
                    FindTokenNonRecursive(
                        SqlParserObjectsIds.scalarFunctionBody,
                        SqlParserObjectsIds.beginEndBlock) != null)
            {
                TerminalToken leftmostToken = functionReturnTypes
                    .AsNonterminal.LeftmostTerminalNonComment;
                context.Highlighter.AddError(
                    new SyntaxError(
                        Resource.ERRORRETURNFUNCTION,
                        leftmostToken));
                return;
            }

            Token scalarFunctionReturn = functionReturnTypes
                .AsNonterminal
                .FindToken(
                    SqlParserObjectsIds.scalarFunctionReturn);

            Token returnKeyword = scalarFunctionReturn
                ?.AsNonterminal.FindToken(SqlKeywordsIds.RETURN);

            // A return of exactly two tokens whose returned expression is a single variable, such
            // as "RETURN @result", is accepted. The text comparison rules out expressions that
            // merely contain a variable, such as "@a + 1".
            if (scalarFunctionReturn?.AsNonterminal.Tokens.Length == 2)
            {
                Token returnedToken = returnKeyword?
                    .NextNonComment();
                Token returnedVariable = returnedToken?.AsNonterminal
                        .FindToken(SqlParserObjectsIds.variable);

                if (returnedVariable != null
                    && returnedVariable.Text == returnedToken.Text)
                {
                    return;
                }
            }

            Token tabularFunctionReturn = scalarFunctionReturn?.AsNonterminal.
                FindToken(
                    SqlParserObjectsIds.tabularFunctionReturn);

            if (tabularFunctionReturn != null)
            {
                Token selectStatement = tabularFunctionReturn.AsNonterminal.
                    FindToken(SqlParserObjectsIds.selectStatement);

                Token variable = tabularFunctionReturn.AsNonterminal.
                    FindToken(SqlParserObjectsIds.variable);

                Token closeBrace = scalarFunctionReturn.AsNonterminal.
                    FindToken(SqlParserObjectsIds.scalarFunctionBody)
                    ?.AsNonterminal.FirstTokenNonComment;

                // A tabular return is accepted when the scalarFunctionBody starts with CLOSE_BRACE
                // and a select statement or variable appears anywhere inside the tabular return.
                if (closeBrace != null
                    && closeBrace.Symbol.Index == SqlKeywordsIds.CLOSE_BRACE)
                {
                    if (selectStatement != null || variable != null)
                    {
                        return;
                    }
                }

                Token leftLeave = tabularFunctionReturn.
                        AsNonterminal.LeftmostTerminal;

                // A tabular return that begins with an internal function name is also accepted.
                if (leftLeave != null
                    && RefactorHelper.
                        IsInternalFunction(leftLeave.Text))
                {
                    return;
                }

                // Anything else is reported at the first non-comment terminal of the scalar
                // return. When no scalar or tabular return was found at all, no error is raised.
                context.Highlighter.AddError(
                    new SyntaxError(
                        Resource.ERRORRETURNFUNCTION,
                        scalarFunctionReturn.AsNonterminal.LeftmostTerminalNonComment));
            }
        }
    }
}
