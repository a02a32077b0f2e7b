/*
 * Rewrites the object name inside a single CREATE statement of a parsed script, and copies every
 * other token with its leading whitespace and comments unchanged. ProcessQuery walks the parse
 * tree and recurses into script nodes. At the first child whose symbol name starts with create_,
 * it takes the identifier directly under that node and turns its comment-free text into an
 * ObjectRef. ProcessObjectRef then swaps the schema and name and sets quoting from the parameters.
 * BuildText rebuilds the identifier from its terminals, and GetName and GetNamesByIndex supply
 * each part's text.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Dependency.Properties;
using System;
using System.Collections.Generic;
using System.Text;

namespace SelsaRen.Common.Dependency.Helpers
{
    internal class HandlingObjectNameHelper
    {
        /// <summary>
        /// Compared against Symbol.Index of parse tree tokens to pick out the identifier, a nested
        /// script node and a dot.
        /// </summary>
        private const int IdentifierSymbolIndex = 2398;
        private const int ScriptSymbolIndex = 2478;
        private const int DotSymbolIndex = 21;

        /// <summary>
        /// Slots of a four-part name, left to right. BuildText counts down from ObjectNameIndex
        /// while walking the identifier from the right.
        /// </summary>
        private const int ServerNameIndex = 0;
        private const int DatabaseNameIndex = 1;
        private const int SchemaNameIndex = 2;
        private const int ObjectNameIndex = 3;
        private const int NamePartsCount = 4;

        /// <summary>
        /// One piece of the identifier being rebuilt: an identifier part, a dot or a comment.
        /// Garbage holds the whitespace or comment text that preceded it in the source, and
        /// ToString puts it back in front.
        /// </summary>
        private class SymbolToken
        {
            internal readonly TokenType tokenType = TokenType.identifier;
            internal readonly string Garbage = string.Empty;
            internal readonly string Text = string.Empty;

            public SymbolToken(string text, TokenType tokenType, string garbage)
            {
                this.tokenType = tokenType;
                this.Text = text;
                this.Garbage = garbage;
            }

            public override string ToString()
            {
                return this.Garbage + this.Text;
            }
        }

        private enum TokenType
        {
            identifier = 0,
            dot = 1,
            comment = 2
        };

        /// <summary>
        /// Edits objRef in place in three steps: the schema by Including, then the object name,
        /// then quoting by Rule. Exclude clears the schema. Include forces ObjectOwnerSchema
        /// whenever it is set. None changes the schema only when the reference already named one,
        /// so an unqualified name stays unqualified.
        /// </summary>
        internal static void ProcessObjectRef(ref ObjectRef objRef, ObjectNameHandlingParameters parameters)
        {
            switch (parameters.Including)
            {
                case IncludingType.Exclude:
                    objRef.SchemaName = string.Empty;
                    break;
                case IncludingType.Include:
                    if (!string.IsNullOrEmpty(parameters.ObjectOwnerSchema) && objRef.SchemaName != parameters.ObjectOwnerSchema)
                    {
                        // The quote type read before the new name is assigned is written back
                        // afterwards only when it was not None, so a part delimited in the source
                        // keeps its quote style.
                        var quotetype = objRef.SchemaQuoteType;
                        objRef.SchemaName = parameters.ObjectOwnerSchema;
                        if (quotetype != QuoteType.None) objRef.SchemaQuoteType = quotetype;
                    }
                    break;
                case IncludingType.None:
                    if (!string.IsNullOrEmpty(objRef.SchemaName) && !string.IsNullOrEmpty(parameters.ObjectOwnerSchema) && objRef.SchemaName != parameters.ObjectOwnerSchema)
                    {
                        var quotetype = objRef.SchemaQuoteType;
                        objRef.SchemaName = parameters.ObjectOwnerSchema;
                        if (quotetype != QuoteType.None) objRef.SchemaQuoteType = quotetype;
                    }
                    break;
            }
            if (!string.IsNullOrEmpty(parameters.ObjectName) && objRef.ObjectName != parameters.ObjectName)
            {
                var quotetype = objRef.ObjectQuoteType;
                objRef.ObjectName = parameters.ObjectName;
                if (quotetype != QuoteType.None) objRef.ObjectQuoteType = quotetype;
            }

            switch (parameters.Rule)
            {
                // Quotes only parts that are still undelimited and that NeedQuoteString flags. The
                // other rules apply the delimiter unconditionally, and any other rule value leaves
                // quoting as it is.
                case DelimitingRule.DelimitByPerforce:
                    if (objRef.SchemaQuoteType == QuoteType.None)
                    {
                        objRef.SchemaQuoteType = ObjectRef.NeedQuoteString(objRef.InternalSchemaName) ? parameters.Delimiter : QuoteType.None;
                    }
                    if (objRef.ObjectQuoteType == QuoteType.None)
                    {
                        objRef.ObjectQuoteType = ObjectRef.NeedQuoteString(objRef.ObjectName) ? parameters.Delimiter : QuoteType.None;
                    }
                    break;
                case DelimitingRule.DelimitSchema:
                    objRef.SchemaQuoteType = parameters.Delimiter;
                    break;
                case DelimitingRule.DelimitName:
                    objRef.ObjectQuoteType = parameters.Delimiter;
                    break;
                case DelimitingRule.DelimitBoth:
                    objRef.SchemaQuoteType = parameters.Delimiter;
                    objRef.ObjectQuoteType = parameters.Delimiter;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Appends the rewritten query to result. allowProcess is shared across the recursion and
        /// must be true on the first call. It turns false at the first create_ node, so a second
        /// CREATE anywhere in the tree throws ONESTATEMENT.
        /// </summary>
        internal static void ProcessQuery(ref StringBuilder result, NonterminalToken query, ObjectNameHandlingParameters parameters, ref bool allowProcess)
        {
            for (int i = 0; i < query.Tokens.Length; i++)
            {
                Token childToken = query.Tokens[i];
                if (childToken.Symbol.Name.StartsWith("create_", StringComparison.Ordinal))
                {
                    if (!allowProcess)
                    {
                        throw new InvalidOperationException(Resources.ONESTATEMENT);
                    }
                    allowProcess = false;

                    //find object name
                    Token objectNameToken = ParsedTreeHelper.FindToken(((NonterminalToken)childToken), IdentifierSymbolIndex, false);
                    // The search is non-recursive, so the name must be a direct child of the
                    // create node or this exception is raised.
                    if (objectNameToken == null)
                    {
                        throw new InvalidOperationException(string.Format(Resources.NOTOBJECTNAME, childToken));
                    }
                    string objectFullName = StringHelper.DeleteComments(objectNameToken.Text);
                    ObjectRef objRef = DatabaseInfo.CreateInnerObjectRef(objectFullName);

                    //process object, we will work only with top level object
                    ProcessObjectRef(ref objRef, parameters);

                    //copy all, change object name
                    NonterminalToken nodeToken = (NonterminalToken)childToken;
                    for (int j = 0; j < nodeToken.Tokens.Length; j++)
                    {
                        // Reference comparison singles out exactly the token FindToken returned.
                        if (objectNameToken == nodeToken.Tokens[j])
                        {
                            //find and build object name
                            BuildText(result, objRef, (NonterminalToken)nodeToken.Tokens[j], parameters.Including == IncludingType.Exclude);
                        }
                        else
                        {
                            result.Append(nodeToken.Tokens[j].TextWithGarbage);
                        }
                    }
                }
                else if (childToken.Symbol.Index == ScriptSymbolIndex)
                {
                    // Nested script nodes share result and the flag, so their statements count
                    // toward the single-CREATE rule.
                    ProcessQuery(ref result, (NonterminalToken)childToken, parameters, ref allowProcess);
                }
                else
                {
                    result.Append(childToken.TextWithGarbage);
                }
            }
        }

        /// <summary>
        /// Gathers pieces left to right, then walks them right to left, so the rightmost identifier
        /// is always the object name whatever the part count. Each piece is pushed as name then
        /// garbage, and the final reverse restores garbage then name.
        /// </summary>
        private static void BuildText(StringBuilder result, ObjectRef objRef, NonterminalToken token, bool excludeSchema)
        {
            var stack = new List<SymbolToken>();
            // True at the start and right after each dot. A dot that opens the name or follows
            // another dot therefore gets an empty placeholder first: srv..obj yields srv, dot,
            // empty, dot, obj, and the placeholder counts as a part.
            bool emptyToken = true;
            IList<TerminalToken> terminals = ParsedTreeHelper.FindAllTerminals(token);

            //build back delimited string representation
            foreach (TerminalToken terminal in terminals)
            {
                if (terminal is CommentToken)
                {
                    stack.Add(new SymbolToken(terminal.Text, HandlingObjectNameHelper.TokenType.comment, terminal.PrecedingGarbageText));
                }
                else if (terminal.Symbol.Index == DotSymbolIndex)
                {
                    if (emptyToken)
                    {
                        //reserv place for quoted identifier in case if there were no identifiers (if failed to parse)
                        stack.Add(new SymbolToken(string.Empty, HandlingObjectNameHelper.TokenType.identifier, terminal.PrecedingGarbageText));
                        // The dot's leading garbage already went to the placeholder, so it is not
                        // written twice.
                        stack.Add(new SymbolToken(terminal.Text, HandlingObjectNameHelper.TokenType.dot, string.Empty));
                    }
                    else
                    {
                        stack.Add(new SymbolToken(terminal.Text, HandlingObjectNameHelper.TokenType.dot, terminal.PrecedingGarbageText));
                    }
                    emptyToken = true;
                }
                else // considering all about identifiers
                {
                    emptyToken = false;
                    stack.Add(new SymbolToken(terminal.Text, HandlingObjectNameHelper.TokenType.identifier, terminal.PrecedingGarbageText));
                }
            }

            /*
             new name name list building rule:
                1. add object name
                2. add object and others parents names
                3. if object located in separately database and parsed with server names add server name
                4. if server name specified without database name add 2 dots between server name and object name
             */

            //get count identifiers
            int identifiersCount = 0;
            foreach (SymbolToken token1 in stack)
            {
                if (token1.tokenType == TokenType.identifier) identifiersCount++;
            }
            stack.Reverse();

            //insert new names
            var newNameList = new List<string>();
            int nameIndex = ObjectNameIndex;
            // Example, dbo.tbl with excludeSchema false: the reversed pieces are tbl, dot, dbo.
            // tbl gets slot 3 and GetName(3, 2) gives the object name alone. dbo gets slot 2 and
            // GetName(2, 2) gives all non-empty parts from server to schema.
            foreach (SymbolToken tmp in stack)
            {
                if (tmp.tokenType == TokenType.identifier)
                {
                    // With excludeSchema set, the schema slot is written as garbage only. Its dot
                    // goes too when the schema is the first part; after a database part both dots
                    // stay, so db.schema.obj gives db..obj.
                    if (nameIndex != SchemaNameIndex || !excludeSchema)
                    {
                        //add full or shorted object name
                        newNameList.Add(GetName(objRef, nameIndex, identifiersCount));
                        //add name delimiter if need
                        newNameList.Add(tmp.Garbage);
                    }
                    else
                    {
                        //add schema delimiter
                        newNameList.Add(tmp.Garbage);
                    }
                    // Identifiers beyond the fourth from the right reach a negative slot, which
                    // yields an empty name, so only their garbage is kept.
                    nameIndex--;
                }
                else
                {
                    // The dot left of the object name is dropped, keeping its garbage, only when
                    // the schema is excluded and there were exactly two parts. Comments always
                    // take the else branch.
                    if (tmp.tokenType == TokenType.dot && excludeSchema && nameIndex == SchemaNameIndex && identifiersCount == 2)
                    {
                        //skip delimiter if exclude schema
                        newNameList.Add(tmp.Garbage);
                    }
                    else
                    {
                        //add delimiter
                        newNameList.Add(tmp.ToString());
                    }
                }
            }
            newNameList.Reverse();

            //add object name to result
            foreach (string res in newNameList)
            {
                result.Append(res);
            }
        }

        /// <summary>
        /// When nameIndex + nameCount is at most 4, this identifier is the leftmost one written, so
        /// it takes every part from the server down to its slot; otherwise it takes only its own. A
        /// lone name (3 + 1 = 4) expands to the full four-part name.
        /// </summary>
        private static string GetName(ObjectRef objRef, int nameIndex, int nameCount)
        {
            int first;
            if (nameIndex + nameCount <= NamePartsCount)
            {
                first = ServerNameIndex;
            }
            else
            {
                first = nameIndex;
            }
            return GetNamesByIndex(objRef, first, nameIndex);
        }

        /// <summary>
        /// Any slot outside 0 to 3 gives an empty string.
        /// </summary>
        private static string GetNameByIndex(ObjectRef objRef, int i)
        {
            switch (i)
            {
                case ObjectNameIndex:
                    return objRef.QuotedObjectName;
                case SchemaNameIndex:
                    return objRef.QuotedSchemaName;
                case DatabaseNameIndex:
                    return objRef.QuotedDatabaseName;
                case ServerNameIndex:
                    return objRef.QuotedServerName;
            }
            return string.Empty;
        }

        /// <summary>
        /// Joins the non-empty parts from index from through index to. A dot follows each non-empty
        /// part except the one at index to, and an empty range gives an empty string.
        /// </summary>
        private static string GetNamesByIndex(ObjectRef objRef, int from, int to)
        {
            string res = string.Empty;
            while (from <= to)
            {
                string tmp = GetNameByIndex(objRef, from);

                if (tmp != string.Empty)
                {
                    res += tmp;
                    if (from != to)
                    {
                        res += ".";
                    }
                }
                from++;
            }
            return res;
        }
    }
}
