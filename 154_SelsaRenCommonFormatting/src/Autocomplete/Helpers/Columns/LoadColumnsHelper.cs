/*
 * Turns metadata objects into column hints or column lists, and builds synthetic SELECT trees used
 * to learn which sources a star column stands for. GenerateSelectStatementData takes a parsed
 * SELECT or WITH statement and produces ProcessingItems. Each item wraps a select as SELECT * FROM
 * (select) alias and carries the generated star token, which FindColumnsHelper later matches
 * against the columns the parser reports. CTEs with an explicit column list become WithAlias
 * entries instead. Both column methods first replace a synonym with its real object and ask the
 * metadata provider to load the object before reading its Columns.
 */
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Formatting.Autocomplete.Helpers.SplitByStatement;
using SelsaRen.Common.Formatting.Autocomplete.Types;
using SelsaRen.Common.Formatting.Autocomplete.Types.DataSources;
using SelsaRen.Common.Formatting.Autocomplete.Types.Hints;
using SelsaRen.Common.Formatting.Helpers;
using SelsaRen.Common.Formatting.Refactoring.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Garbages;
using SelsaRen.Common.GrammarParser.Helpers;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Refactoring.Enums;
using SelsaRen.Common.Scripting;
using ObjectName = SelsaRen.Common.Formatting.Autocomplete.Types.ObjectName;

namespace SelsaRen.Common.Formatting.Autocomplete.Helpers.Columns
{
    internal static class LoadColumnsHelper
    {
        /// <summary>
        /// Returns an empty list for a null object, an unresolvable synonym, a data source that is
        /// not an AliasHintDataSource, or an object without columns. Otherwise it returns one
        /// ColumnAliasHint per column, optionally preceded by a wildcard hint.
        /// </summary>
        internal static List<IHint> GenerateColumnHintsForObjectItem(ObjectItem objectItem, HintDataSource dataSource,
            IHint parent, ObjectName parentName, DbDescription dbDescription, IMetadataProvider metadataProvider)
        {
            List<IHint> result = new List<IHint>();

            if (objectItem == null)
            {
                return result;
            }

            // A synonym is resolved only when a provider is given; without one the method returns
            // an empty list.
            if (objectItem.ObjectType == SqlTypes.Synonym)
            {
                SqlObject obj = objectItem.Obj;
                objectItem = metadataProvider != null
                    ? SynonymHint.GetRealObjectBySynonym(obj as Sql2005Synonym, dbDescription, metadataProvider)
                    : null;
                if (objectItem == null)
                {
                    return result;
                }
            }

            AliasHintDataSource adsNotList = dataSource as AliasHintDataSource;
            if (adsNotList != null)
            {
                // generate *
                ColumnWildcardHint wild = null;
                // The wildcard is prepared here but inserted only if the entered name matches
                // further down.
                if (adsNotList.ShowColumnAstericks)
                {
                    wild = new ColumnWildcardHint(dataSource, parent, parentName, dbDescription);
                }

                // get columns
                metadataProvider?.LoadObjectMetadata(objectItem.Obj, objectItem.Scripting);

                // Column hints go under the caller's parent if one is given, else under a new
                // ObjectHint for the object, or under none when the object has no SqlObject.
                IHint objHint = parent ?? (objectItem.Obj == null
                                ? null
                                : new ObjectHint(objectItem.Obj, dbDescription, dataSource,
                                    null));

                IHint pr = objHint;

                foreach (ColumnItem col in objectItem.Columns)
                {
                    result.Add(new ColumnAliasHint(HintType.Column, dataSource, pr, col, parentName, dbDescription));
                }

                // No columns means no wildcard either.
                if (result.Count == 0)
                {
                    return result;
                }

                // add *
                if (adsNotList.EnteredObjectName != null)
                {
                    // Works on a clone because MoveRight shortens it on each pass.
                    ObjectName n = adsNotList.EnteredObjectName.Clone();
                    bool insertWild = false;

                    // Compares parentName with the entered name and with each shorter form that
                    // MoveRight yields, until the name is empty; a match at any length allows the
                    // wildcard.
                    while (!n.IsEmpty)
                    {
                        if (parentName.Equals(n))
                        {
                            insertWild = true;
                            break;
                        }

                        n.MoveRight();
                    }

                    if (insertWild && wild != null)
                    {
                        // The wildcard receives the column hints and goes first in the list.
                        wild.SetColumnsNames(result);
                        result.Insert(0, wild);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Returns null for a null root, for any symbol other than SELECTSTATEMENT or
        /// TABLESOURCEWITHACTIVECTE, and for a WITH statement whose main select cannot be found.
        /// </summary>
        internal static SelectStatementData GenerateSelectStatementData(NonterminalToken root)
        {
            SelectStatementData result = null;

            if (root == null)
            {
                return result;
            }

            switch (root.Symbol.Index)
            {
                case (int) IndexForSymbols.SELECTSTATEMENT:
                    // A plain SELECT is wrapped with the "!" alias.
                    result = new SelectStatementData(GenerateProcessingItem(root, "!"));
                    break;
                case (int) IndexForSymbols.TABLESOURCEWITHACTIVECTE:
                    NonterminalToken selectStatementToken =
                        root.FindToken(Indexer.PREDICATE_SELECTSTATEMENT, new[] { Indexer.PREDICATE_CTESTATEMENT },
                            (int[]) null) as NonterminalToken;

                    if (selectStatementToken != null)
                    {
                        result = new SelectStatementData(GenerateProcessingItem(selectStatementToken,
                            "!"));
                    }
                    else
                    {
                        return result;
                    }

                    // The CTE declarations are added after the main item exists, because both go
                    // into the same SelectStatementData.
                    GenerateSelectDataForWithStatement(root, result);
                    break;
            }

            return result;
        }

        /// <summary>
        /// Uses the same synonym and metadata steps as GenerateColumnHintsForObjectItem, but
        /// returns the ColumnItems themselves and does not depend on any data source type.
        /// </summary>
        internal static List<ColumnItem> GetColumnsForObjectItem(ObjectItem objectItem, DbDescription dbDescription,
            IMetadataProvider metadataProvider)
        {
            List<ColumnItem> result = new List<ColumnItem>();

            if (objectItem == null)
            {
                return result;
            }

            if (objectItem.ObjectType == SqlTypes.Synonym)
            {
                SqlObject obj = objectItem.Obj;
                objectItem = metadataProvider != null
                    ? SynonymHint.GetRealObjectBySynonym(obj as Sql2005Synonym, dbDescription, metadataProvider)
                    : null;
                if (objectItem == null)
                {
                    return result;
                }
            }

            // Without a provider, the object's current Columns are used as they are.
            metadataProvider?.LoadObjectMetadata(objectItem.Obj, objectItem.Scripting);

            foreach (ColumnItem col in objectItem.Columns)
            {
                result.Add(col);
            }

            return result;
        }

        /// <summary>
        /// Builds from scratch a tree shaped like SELECT * FROM (given select) alias, with empty
        /// optional clauses, and returns it together with its star column node. The star node must
        /// be the same instance that sits inside the tree, since that node is what
        /// FindColumnsHelper compares reported columns against.
        /// </summary>
        private static ProcessingItem GenerateProcessingItem(NonterminalToken selectStatementToken,
            string aliasDataSource)
        {
            // Every node is created from the loaded grammar's symbol table, so the tree uses the
            // same symbols as a parsed script.
            Symbol[] symbolTable = GrammarLoader.Grammar.GetSymbolTable();

            // The given select is wrapped in the listed chain of nonterminals so it can stand as
            // the body of the derived table.
            NonterminalToken selectClause =
                ParsedTreeHelper.WrapToken(selectStatementToken,
                    new[]
                    {
                        symbolTable[(int) IndexForSymbols.QUERYEXPRESSION],
                        symbolTable[(int) IndexForSymbols.PRIMARYEXPRESSION],
                        symbolTable[(int) IndexForSymbols.SELECTLIST],
                        symbolTable[(int) IndexForSymbols.SELECTLISTELEM]
                    }) as NonterminalToken;

            NonterminalToken tableSource;

            // With an alias, the derived table gets a VARIABLE terminal holding the alias text;
            // with an empty alias, the select is wrapped directly as the table source.
            if (!string.IsNullOrEmpty(aliasDataSource))
            {
                NonterminalToken derivedTable =
                    ParsedTreeHelper.WrapToken(
                            new TerminalToken(symbolTable[(int) IndexForSymbols.VARIABLE], aliasDataSource,
                                new Location(), new GarbageContainer(" ")),
                            new[]
                            {
                                symbolTable[(int) IndexForSymbols.SIMPLETABLENAME],
                                symbolTable[(int) IndexForSymbols.TABLENAMESET],
                                symbolTable[(int) IndexForSymbols.TABLEREFERENCE]
                            }) as
                        NonterminalToken;

                // OBJECTNAME holds the wrapped select first and the alias second.
                NonterminalToken objName = new NonterminalToken(symbolTable[(int) IndexForSymbols.OBJECTNAME]);
                objName.Tokens.Add(selectClause);
                objName.Tokens.Add(derivedTable);
                tableSource =
                    ParsedTreeHelper.WrapToken(objName,
                        new[]
                        {
                            symbolTable[(int) IndexForSymbols.TABLESOURCEITEMJOINED]
                        }) as
                        NonterminalToken;
            }
            else
            {
                tableSource =
                    ParsedTreeHelper.WrapToken(selectClause,
                        new[]
                        {
                            symbolTable[(int) IndexForSymbols.OBJECTNAME],
                            symbolTable[(int) IndexForSymbols.TABLESOURCEITEMJOINED]
                        }) as
                        NonterminalToken;
            }

            // Capacity of 2, for the FROM keyword and the table source.
            SimpleArray<Token> tableSourceFroms = new SimpleArray<Token>(2);

            tableSourceFroms.Add(new TerminalToken(symbolTable[(int) IndexForSymbols.FROM], "FROM", new Location(),
                new GarbageContainer(" ")));
            tableSourceFroms.Add(tableSource);

            NonterminalToken tableSourceFrom = new NonterminalToken(symbolTable[(int) IndexForSymbols.TABLESOURCEFROM],
                tableSourceFroms, false);

            // A single asterisk, wrapped so that it can serve as a select list element.
            NonterminalToken starColumn =
                ParsedTreeHelper.WrapToken(
                        new TerminalToken(symbolTable[(int) IndexForSymbols.ASTERISK], "*", new Location(),
                            new GarbageContainer(" ")),
                        new[] {symbolTable[(int) IndexForSymbols.TABLENAMESET]}) as
                    NonterminalToken;

            NonterminalToken selectClauseFind =
                ParsedTreeHelper.WrapToken(starColumn, new[]
                {
                    symbolTable[(int) IndexForSymbols.QUERYEXPRESSION],
                    symbolTable[(int) IndexForSymbols.PRIMARYEXPRESSION],
                    symbolTable[(int) IndexForSymbols.SELECTLIST],
                    symbolTable[(int) IndexForSymbols.SELECTLISTELEM],
                    symbolTable[(int) IndexForSymbols.MULTIPARTIDENTIFIERSTAR],
                    symbolTable[(int) IndexForSymbols.SUPERID],
                    symbolTable[(int) IndexForSymbols.ID]
                }) as NonterminalToken;

            // Children are added in clause order: SELECT, select list, TOP, FROM, WHERE, GROUP BY,
            // HAVING; empty nonterminals take the positions of the absent clauses.
            NonterminalToken querySpecification =
                new NonterminalToken(symbolTable[(int) IndexForSymbols.QUERYSPECIFICATION]);

            querySpecification.Tokens.Add(
                new TerminalToken(symbolTable[(int) IndexForSymbols.KEYWORDSELECT], "SELECT", new Location(),
                    new GarbageContainer(string.Empty)));

            querySpecification.Tokens.Add(selectClauseFind);
            querySpecification.Tokens.Add(new NonterminalToken(symbolTable[(int) IndexForSymbols.SELECTTOPCLAUSE]));
            querySpecification.Tokens.Add(tableSourceFrom);
            querySpecification.Tokens.Add(new NonterminalToken(symbolTable[(int) IndexForSymbols.WHERECLAUSE]));
            querySpecification.Tokens.Add(new NonterminalToken(symbolTable[(int) IndexForSymbols.GROUPBYCLAUSE]));
            querySpecification.Tokens.Add(new NonterminalToken(symbolTable[(int) IndexForSymbols.HAVINGCLAUSE]));

            NonterminalToken selectStatement =
                new NonterminalToken(symbolTable[(int) IndexForSymbols.SELECTSTATEMENT]);
            // ORDER BY, COMPUTE, FOR and OPTION follow as empty nodes.
            selectStatement.Tokens.Add(querySpecification);
            selectStatement.Tokens.Add(new NonterminalToken(symbolTable[(int) IndexForSymbols.ORDERBYCLAUSE]));
            selectStatement.Tokens.Add(new NonterminalToken(symbolTable[(int) IndexForSymbols.COMPUTECLAUSE]));
            selectStatement.Tokens.Add(new NonterminalToken(symbolTable[(int) IndexForSymbols.FORCLAUSE]));
            selectStatement.Tokens.Add(new NonterminalToken(symbolTable[(int) IndexForSymbols.OPTIONCLAUSE]));
            // Bind runs on the finished tree, with null for its other arguments, before the item
            // is returned.
            TokenHelper.Bind(selectStatement, null, null);
            return new ProcessingItem(selectStatement, starColumn);
        }

        /// <summary>
        /// Each CTE declaration contributes a WithAlias when it has an explicit column list, or
        /// else a ProcessingItem over its select aliased with the CTE name. Example: WITH c(a, b)
        /// AS (...) yields WithAlias c with columns a and b, while WITH d AS (SELECT x FROM t)
        /// yields an item for SELECT * FROM (SELECT x FROM t) d.
        /// </summary>
        private static void GenerateSelectDataForWithStatement(NonterminalToken root, SelectStatementData result)
        {
            var cteDecls = root.FindTokens(Indexer.PREDICATE_CTEDECL, new[] { Indexer.PREDICATE_CTEELEM },
                (int[]) null);

            foreach (NonterminalToken cteDecl in cteDecls)
            {
                string aliasName = string.Empty;
                List<string> aliasColumns = new List<string>();

                NonterminalToken selectStatementToken = null;

                // Only direct children are inspected; each recognized symbol fills its slot, and a
                // later child of the same kind overwrites an earlier one.
                for (int i = 0; i < cteDecl.Tokens.Length; i++)
                {
                    Token token = cteDecl.Tokens[i];
                    switch (token.Symbol.Index)
                    {
                        case (int) IndexForSymbols.SIMPLETABLENAME:
                            aliasName = token.Text;
                            break;
                        case (int) IndexForSymbols.WITHCTENAMELIST:

                            foreach (NonterminalToken column in token.AsNonterminal.FindTokens(
                                new[] {(int) IndexForSymbols.TABLENAMESET},
                                new[] {(int) IndexForSymbols.WITHCTENAMELIST}, (int[]) null))
                            {
                                // Each TABLENAMESET in the list gives one column name.
                                aliasColumns.Add(Refactoring.Types.ObjectName.GetObjectName(column).Name);
                            }

                            break;
                        case (int) IndexForSymbols.SELECTSTATEMENT:
                            selectStatementToken = token as NonterminalToken;
                            break;
                    }
                }

                // When a column list exists, the select is not processed and only the listed names
                // are kept.
                if (aliasColumns.Count > 0)
                {
                    result.WithAliases.Add(new WithAlias(new ObjectName(aliasName), aliasColumns));
                }
                else
                {
                    result.WithItems.Add(GenerateProcessingItem(selectStatementToken, aliasName));
                }
            }
        }
    }
}
