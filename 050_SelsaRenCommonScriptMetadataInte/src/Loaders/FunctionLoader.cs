/*
 * Turns parsed CREATE FUNCTION and ALTER FUNCTION trees into function metadata objects held in the
 * metadata source's shared data-object store. LoadObject decides whether the statement may go
 * ahead and, on alter, removes the old definition. It then hands off to CreateNewFunction, which
 * picks the object kind through GetFunctionObject and walks the statement's child tokens.
 * Parameters, the return parameter, order columns and returned-table columns and constraints are
 * stored as separate objects whose ParentId is the new function's id, so that id is assigned
 * before any child is parsed. The function object itself is added to the store last.
 */
using System;
using System.Collections.Generic;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.ScriptMetadata.Helpers;
using SelsaRen.Common.ScriptMetadata.Internal.Enums;
using SelsaRen.Common.ScriptMetadata.Internal.Objects;
using SelsaRen.Common.ScriptMetadata.Internal.Objects.Interfaces;

namespace SelsaRen.Common.ScriptMetadata.Internal.Loaders
{
    /// <summary>
    /// GetNextId, ProcessTechnicalComment and Source are inherited from ObjectLoader; this class
    /// adds the function-specific parsing on top of them.
    /// </summary>
    internal class FunctionLoader : ObjectLoader
    {
        public FunctionLoader(MetadataSource source) :
            base(source)
        { }


        /// <summary>
        /// Entry point for one CREATE or ALTER FUNCTION tree. A create for a name that already
        /// exists, and an alter for a name that does not exist, each log an error through SaveError
        /// and leave the store unchanged. Other root symbols match neither case and go straight to
        /// creation.
        /// </summary>
        public override void LoadObject(NonterminalToken root)
        {
            var name = ObjectName.GetObjectName(root.FindToken(NTerminalSymbols.QualifiedName));

            if (root.Symbol.Index == NTerminalSymbols.CreateFunctionBegin)
            {
                // Only the create path runs the technical-comment step, and it receives the name
                // by reference, so the name used for the lookup below and for the new object may
                // be replaced here.
                ProcessTechnicalComment(root, ref name);
            }

            var currentfuncObj = Source.DataObjectsStore.FindObjectWithDefaultSchema(SqlTypes.Function, name.SchemaName, name.Name) as SqlObject;

            switch (root.Symbol.Index)
            {
                case NTerminalSymbols.CreateFunctionBegin:
                {
                    if (currentfuncObj != null)
                    {
                        Source.DataObjectsStore.SaveError(string.Format("Create operation ignored for {0} ‘{1}’. Object already exists.", SqlTypes.Function, name));
                        return;
                    }
                }
                    break; //create function
                case NTerminalSymbols.AlterFunctionBegin:
                {
                    if (currentfuncObj == null)
                    {
                        Source.DataObjectsStore.SaveError(string.Format("Alter operation ignored for the object ({0}) ‘{1}.{2}’", SqlTypes.Function, name.SchemaName, name.Name));
                        return;
                    }

                    // On alter, the old function's parameters, order columns and returned-table
                    // columns are found by its id and removed, then the function itself. The
                    // rebuilt object gets a fresh id, so no child is left pointing at the old one.
                    var childObjects = Source.DataObjectsStore.FindAllSubObjects(SqlTypes.Parameter | SqlTypes.OrderColumn | SqlTypes.TableColumn, currentfuncObj.Id);

                    //remove old parameters
                    foreach (var dataObj in childObjects)
                    {
                        Source.DataObjectsStore.RemoveDataObject(dataObj);
                    }

                    Source.DataObjectsStore.RemoveDataObject(currentfuncObj);
                }
                    break; // alter function
            }
            CreateNewFunction(root, name);
        }

        /// <summary>
        /// Inside the foreach, break and continue both move on to the next token. The empty cases
        /// for 2265, 2266 and SqlStatement, like default, simply skip those tokens.
        /// </summary>
        private void CreateNewFunction(NonterminalToken root, ObjectName name)
        {
            var funcObj = GetFunctionObject(root);
            // The id is set before the loop because parameter, return-parameter, order-column and
            // returned-table objects copy it as their parent id.
            funcObj.Id = GetNextId();
            funcObj.Name = name.Name;
            funcObj.SchemaName = name.SchemaName;

            foreach (Token token in root.Tokens)
            {
                switch (token.Symbol.Index)
                {
                    case 2265:
                        break;
                    case 2266:
                        break;
                    case NTerminalSymbols.SqlStatement:
                        break;
                    case NTerminalSymbols.OptionalParameterWithModificationAttribute:
                        ProcedureLoader.ParseProcedureParameters(token.AsNonterminal, funcObj, Source);
                        break;
                    case NTerminalSymbols.ReturnsFunctionOption:
                        ParseReturnParameter(token.AsNonterminal, funcObj);
                        continue;
                    case NTerminalSymbols.OptionalWithOptionClause:
                        ParseWithOptionClause(token.AsNonterminal, funcObj);
                        continue;
                    case NTerminalSymbols.OptionalOrderClause:
                        // Order columns are numbered from 1 in the order they appear; for ORDER
                        // (a, b DESC), a gets Id 1 with Descending false and b gets Id 2 with
                        // Descending true.
                        var rowNumber = 1;
                        //add order columns
                        foreach (var orderClause in ParsedTreeHelper.GetColumns(token.AsNonterminal, false))
                        {
                            var column = new OrderColumn(Source.DataObjectsStore)
                                             {
                                                 Id = rowNumber,
                                                 Name = orderClause.Key.Name,
                                                 ParentId = funcObj.Id,
                                                 Descending = orderClause.Value
                                             };
                            Source.DataObjectsStore.AddDataObject(column);
                            rowNumber++;
                        }
                        continue;
                    case NTerminalSymbols.FunctionBody:
                    {
                        // A T-SQL function body stores the statement text, taken from the root
                        // with the store's PreviousGo value, as its Definition. Any other object
                        // here is cast to ClrBody and given its external assembly, class and
                        // method.
                        var functionBody = funcObj as BodyObject;
                        if (functionBody != null)
                        {
                            functionBody.Definition = ParsedTreeHelper.GetTextForCommentedObject(root, Source.DataObjectsStore.PreviousGo);
                        }
                        else
                        {
                            ParseImlementation(token.AsNonterminal, (ClrBody)funcObj);
                        }
                    }
                        break;
                    default:
                        continue;
                }
            }

            //add function to the list of founded objects
            Source.DataObjectsStore.AddDataObject(funcObj);
        }

        /// <summary>
        /// Chooses the concrete object from two facts. The first is whether the first non-comment
        /// child of the RETURNS part is symbol 1470 or a table variable name. The second is which
        /// kind of statement opens the function body. Compound or definitive bodies give a Function
        /// typed "TF" for a returned table or "FN" otherwise, a return-statement body gives "IF",
        /// and a CLR function name gives a ClrFunction typed "FT" or "FS". Any other first child
        /// leaves the result null.
        /// </summary>
        public SqlObject GetFunctionObject(NonterminalToken root)
        {
            SqlObject funcObj = null;
            var nonterminal = ParsedTreeHelper.FindToken(root, NTerminalSymbols.FunctionBody) as NonterminalToken;
            var returnVal = ParsedTreeHelper.FindToken(root, NTerminalSymbols.ReturnsFunctionOption) as NonterminalToken;
            bool isCreateTable;

            var hasImplicitClause = ParsedTreeHelper.GetFirstChildSkipComments(returnVal);
            if (hasImplicitClause.Symbol.Index == 1470 || hasImplicitClause.Symbol.Index == NTerminalSymbols.TableVariableName)
                isCreateTable = true;
            else
                isCreateTable = false;
            var withoutBody = ParsedTreeHelper.GetFirstChildSkipComments(nonterminal);
            switch (withoutBody.Symbol.Index)
            {
                case NTerminalSymbols.CompoundStatement:
                case NTerminalSymbols.DefinitiveStatement:

                    funcObj = new Function(Source.DataObjectsStore, isCreateTable ? "TF" : "FN");
                    break;
                case NTerminalSymbols.ReturnReturnStatement:
                    funcObj = new Function(Source.DataObjectsStore, "IF");
                    break;
                case NTerminalSymbols.SqlCLRFunctionName:
                    funcObj = new ClrFunction(Source.DataObjectsStore, isCreateTable ? "FT" : "FS");
                    break;
            };
            return funcObj;
        }

        /// <summary>
        /// A KeyForRead token, either directly under the clause or inside a nested option, marks a
        /// BodyObject as schema bound. KeyForNull sets NullOnNullInput on a BodyObject or ClrBody.
        /// An EXECUTE AS clause goes to ParseExecuteAs.
        /// </summary>
        public void ParseWithOptionClause(NonterminalToken token, SqlObject obj)
        {
            for (int i = 0; i < token.Tokens.Length; i++)
            {
                switch (token.Tokens[i].Symbol.Index)
                {
                    case TSymbols.KeyForRead:
                        if (obj is BodyObject)
                            ((BodyObject)obj).IsSchemaBound = true;
                        break;
                    case 2266:
                        var options = new List<int>();
                        options.Add(2266);

                        foreach (NonterminalToken option in ParsedTreeHelper.FindTokens(token.Tokens[i].AsNonterminal, 2265, options))
                        {
                            for (int j = 0; j < option.Tokens.Length; j++)
                            {
                                switch (option.Tokens[j].Symbol.Index)
                                {
                                    case TSymbols.KeyForRead:
                                        if (obj is BodyObject)
                                            ((BodyObject)obj).IsSchemaBound = true;
                                        break;
                                    case TSymbols.KeyForNull:

                                        if (obj is BodyObject)
                                        {
                                            ((BodyObject)obj).NullOnNullInput = true;
                                        }
                                        if (obj is ClrBody)
                                        {
                                            ((ClrBody)obj).NullOnNullInput = true;
                                        }
                                        break;
                                    case NTerminalSymbols.ExecuteAsClause:
                                        ParseExecuteAs(option.Tokens[j].AsNonterminal, obj);
                                        break;
                                }
                            }
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Records the EXECUTE AS principal on a BodyObject or ClrBody. CALLER stores DBNull.Value
        /// as the principal id, SELF stores the metadata source's current user as the name, and
        /// OWNER stores id -2. A string literal stores its text with the quotes removed by
        /// ExtractQuoteString. When several of these tokens appear, a later one overwrites whatever
        /// field an earlier one set.
        /// </summary>
        internal static void ParseExecuteAs(NonterminalToken token, SqlObject obj)
        {
            for (int j = 0; j < token.Tokens.Length; j++)
            {
                switch (token.Tokens[j].Symbol.Index)
                {
                    case TSymbols.KeyForCaller:
                        if (obj is BodyObject)
                            ((BodyObject)obj).ExecuteAsPrincipalId = DBNull.Value;
                        if (obj is ClrBody)
                            ((ClrBody)obj).ExecuteAsPrincipalId = DBNull.Value;
                        break;
                    case TSymbols.KeyForSelf:
                        if (obj is BodyObject)
                            ((BodyObject)obj).ExecuteAsPrincipalName = obj.DataObjectsStore.MetadataSource.CurrentUser;
                        if (obj is ClrBody)
                            ((ClrBody)obj).ExecuteAsPrincipalName = obj.DataObjectsStore.MetadataSource.CurrentUser;
                        break;
                    case TSymbols.KeyForOwner:
                        if (obj is BodyObject)
                        {
                            ((BodyObject)obj).ExecuteAsPrincipalId = -2;
                        }
                        if (obj is ClrBody)
                        {
                            ((ClrBody)obj).ExecuteAsPrincipalId = -2;
                        }
                        break;
                    case TSymbols.StringLiteral:
                        if (obj is BodyObject)
                        {
                            ((BodyObject)obj).ExecuteAsPrincipalName = token.Tokens[j].Text.ExtractQuoteString();
                        }
                        if (obj is ClrBody)
                        {
                            ((ClrBody)obj).ExecuteAsPrincipalName = token.Tokens[j].Text.ExtractQuoteString();
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Builds the implicit return parameter: Id 0, empty name, IsOutput set and parented to the
        /// function. It reaches the store only when a SqlDataType child gives it a type; otherwise
        /// the object is dropped. A 2685 child instead loads the returned table's columns and
        /// constraints as children of the function.
        /// </summary>
        private void ParseReturnParameter(NonterminalToken token, SqlObject function)
        {
            var isTablevalued = false;
            // declare a return parameter
            var returnParameter = new Parameter(function.DataObjectsStore)
                              {
                                  Id = 0,
                                  ParentId = function.Id,
                                  Name = string.Empty,
                                  IsOutput = true
                              };

            foreach (Token childToken in token.Tokens)
            {
                switch (childToken.Symbol.Index)
                {
                    case NTerminalSymbols.SqlDataType:
                        isTablevalued = true;
                        returnParameter.SqlDataType = SqlDataType.GetSqlDataType(childToken, Source);
                        break;
                    case 2685:
                        var constraints = new List<int>();
                        constraints.Add(NTerminalSymbols.TableConstraint);
                        constraints.Add(NTerminalSymbols.InTableClause);
                        constraints.Add(NTerminalSymbols.TableColumn);
                        // Collects table constraint, in-table clause and table column tokens
                        // beneath the 2685 node.
                        var constraintTokens = ParsedTreeHelper.FindTokens(childToken.AsNonterminal, constraints, null, constraints);
                        ILoader loader;
                        Source.GetLoaderForToken(NTerminalSymbols.TableColumn, out loader);
                        var tableLoader = loader as TableConstrainForFunctionLoader;
                        // The loader registered for TableColumn is suspended only for the span of
                        // the loop below and switched back afterwards, so its state outside
                        // returned-table parsing is unchanged.
                        tableLoader.Suspended = true;
                        foreach (NonterminalToken constraint in constraintTokens)
                        {

                            if (Source.GetLoaderForToken(constraint.AsNonterminal, out loader))
                            {
                                // The shared constraint loader is pointed at the function as if it
                                // were the owning table, using its name, schema and id. Column and
                                // constraint name are cleared so nothing carries over from a
                                // previous use of the loader.
                                if (loader is TableConstraintLoader)
                                {
                                    ((TableConstraintLoader)loader).Column = null;
                                    ((TableConstraintLoader)loader).TableName = function.Name;
                                    ((TableConstraintLoader)loader).SchemaName = function.SchemaName;
                                    ((TableConstraintLoader)loader).TableId = function.Id;
                                    ((TableConstraintLoader)loader).ConstraintName = null;
                                    loader.LoadObject(constraint.AsNonterminal);
                                }
                                else
                                {
                                    // Column loaders get the function as ParentTable, so
                                    // returned-table columns become sub-objects of the function;
                                    // tokens whose loader is of neither type are skipped.
                                    var loader1 = loader as TableColumnLoader;
                                    if (loader1 != null)
                                    {
                                        loader1.ParentTable = function;
                                        loader1.LoadObject(constraint.AsNonterminal);
                                    }
                                }
                            }
                        }
                        tableLoader.Suspended = false;
                        break;
                }
            }

            if (isTablevalued)
            {
                // Processes parameter as new data object
                function.DataObjectsStore.AddDataObject(returnParameter);
            }
        }

        /// <summary>
        /// Splits a three-part qualified name: the database part becomes the assembly, the schema
        /// part the class and the last part the method, so a.b.c gives assembly a, class b and
        /// method c.
        /// </summary>
        internal static void ParseImlementation(NonterminalToken token, ClrBody function)
        {
            var externalName = ObjectName.GetObjectName(token.FindToken(NTerminalSymbols.QualifiedName));
            function.AssemblyName = externalName.DatabaseName;
            function.AssemblyClass = externalName.SchemaName;
            function.AssemblyMethod = externalName.Name;
        }
    }
}
