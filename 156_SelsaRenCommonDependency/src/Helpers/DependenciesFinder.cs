/*
 * Walks a parsed SQL syntax tree and turns statements into dependency records and parsed objects,
 * as one part of a larger finder class. Small helpers read a plain string out of an expression
 * node, map a securable prefix such as "OBJECT::" or a DROP keyword to item classes, and collect
 * identifiers as column or select dependencies. Handlers for role, user and type procedure calls
 * pick parameters by name or position and build a created or altered object with its security
 * dependencies. ALTER handlers do the same for application roles, certificates, authorization and
 * table clauses, some of them checking names against objects already parsed.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using SelsaRen.Common.Dependency.Internal;
using SelsaRen.Common.Dependency.Types;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;

namespace SelsaRen.Common.Dependency.Helpers
{
	internal partial class DependenciesFinder
    {
        /// <summary>
        /// Returns the text only when the expression's terminals are exactly one scalar string
        /// token. For 'abc' the single token sets the result; for 'a' + 'b' the second token
        /// reaches the else branch and the method returns empty. A first token that is not a scalar
        /// string, or an expression with no terminals, also gives an empty string.
        /// </summary>
        internal static string GetStringFromExpression(NonterminalToken expr)
        {
            var result = String.Empty;
            // Once the first token has been taken, any later token falls into the else branch, so
            // this flag is what makes extra tokens reject the whole expression.
            var isFirstToken = true;
            foreach (var token in ParsedTreeHelper.FindAllTerminals(expr))
            {
                if (isFirstToken && token.Symbol.Index == (Int32) SelsaRen_EnumTok.EScalarString)
                {
                    result = token.Text;
                    isFirstToken = false;
                }
                else
                {
                    return String.Empty;
                }
            }

            return result;
        }

        /// <summary>
        /// Reads the text before the first "::" as a class keyword, compared without regard to
        /// case, and returns the matching item classes. On a match, the prefix is removed from id
        /// through the ref parameter. For example, "object::dbo.T" gives Queue, Table, View,
        /// StoredProc and UserFunc, and id becomes "dbo.T". An unknown prefix such as "FOO::x"
        /// gives an empty list and leaves id unchanged.
        /// </summary>
        private static List<ItemClass> DetermineObjectClassByObjectName(ref string id)
        {
            var itemClasses = new List<ItemClass>();
            // A name with no "::" gives one part, which is not read as a prefix, so id stays as it
            // is and the list comes back empty.
            var parts = id.Split(new[] {"::"}, StringSplitOptions.None);
            if (parts.Length > 1)
            {
                // ENDPOINT and LOGIN have no item class of their own. They add ItemClass.None and
                // set this flag, so their prefix is still stripped and the caller gets a one-entry
                // list holding None.
                var changeName = false;

                switch (parts[0].ToUpperInvariant())
                {
                    case "APPLICATIONROLE":
                        itemClasses.Add(ItemClass.ApplicationRole);
                        break;
                    case "ASSEMBLY":
                        itemClasses.Add(ItemClass.Assembly);
                        break;
                    case "ASYMMETRICKEY":
                        itemClasses.Add(ItemClass.AsymmetricKey);
                        break;
                    case "CERTIFICATE":
                        itemClasses.Add(ItemClass.Certificate);
                        break;
                    case "CONTRACT":
                        itemClasses.Add(ItemClass.Contract);
                        break;
                    case "ENDPOINT":
                        changeName = true;
                        if (!itemClasses.Contains(ItemClass.None))
                            itemClasses.Add(ItemClass.None);
                        break;
                    case "FULLTEXTCATALOG":
                        itemClasses.Add(ItemClass.FulltextCatalog);
                        break;
                    case "LOGIN":
                        changeName = true;
                        if (!itemClasses.Contains(ItemClass.None))
                            itemClasses.Add(ItemClass.None);
                        break;
                    case "MESSAGETYPE":
                        itemClasses.Add(ItemClass.MessageTypeObject);
                        break;
                    // OBJECT:: can name any schema-scoped object, so several candidate classes are
                    // returned. The caller then has to narrow them down by looking for parsed
                    // objects.
                    case "OBJECT":
                        itemClasses.Add(ItemClass.Queue);
                        itemClasses.Add(ItemClass.Table);
                        itemClasses.Add(ItemClass.View);
                        itemClasses.Add(ItemClass.StoredProc);
                        itemClasses.Add(ItemClass.UserFunc);
                        break;
                    case "REMOTESERVICEBINDING":
                        itemClasses.Add(ItemClass.RemServiceBinding);
                        break;
                    case "ROLE":
                        itemClasses.Add(ItemClass.Role);
                        break;
                    case "ROUTE":
                        itemClasses.Add(ItemClass.Route);
                        break;
                    case "SCHEMA":
                        itemClasses.Add(ItemClass.Schema);
                        break;
                    case "SERVICE":
                        itemClasses.Add(ItemClass.Service);
                        break;
                    case "SYMMETRICKEY":
                        itemClasses.Add(ItemClass.SymmetricKey);
                        break;
                    case "SYNONYM":
                        itemClasses.Add(ItemClass.Synonym);
                        break;
                    case "TYPE":
                        itemClasses.Add(ItemClass.UserType);
                        break;
                    case "USER":
                        itemClasses.Add(ItemClass.User);
                        break;
                    case "XMLSCHEMACOLLECTION":
                        itemClasses.Add(ItemClass.XmlSchemaCollection);
                        break;
                    case "SEQUENCE":
                        itemClasses.Add(ItemClass.Sequence);
                        break;
                    case "SEARCHPROPERTYLIST":
                        itemClasses.Add(ItemClass.SearchPropertyList);
                        break;
                }

                // Rebuilds the name from everything after the prefix, putting back any later "::"
                // separators. With a known prefix, "SCHEMA::a::b" becomes "a::b".
                if (changeName || itemClasses.Count > 0)
                {
                    id = parts[1];
                    for (var i = 2; i < parts.Length; i++)
                        id = string.Format(CultureInfo.InvariantCulture, "{0}::{1}", id, parts[i]);
                }
            }

            return itemClasses;
        }

        /// <summary>
        /// Maps a DROP object keyword to an item class by position. The keyword is upper-cased with
        /// the invariant culture, found in the first array, and the entry at the same index in the
        /// second array is returned. "proc" becomes "PROC" at index 2, which gives StoredProc.
        /// "PROCEDURE" at index 3 maps to StoredProc as well. A keyword not in the list gives
        /// ItemClass.None.
        /// </summary>
        private static ItemClass DeterminiedObjectTypeInDrop(string dropType)
        {
            var types = new[]
            {
                "DEFAULT", "FUNCTION", "PROC", "PROCEDURE", "RULE", "TABLE", "VIEW", "AGGREGATE", "TYPE",
                "FULLTEXTCATALOG", "XMLSCHEMACOLLECTION", "SYNONYM", "CONTRACT", "USER", "APPLICATIONROLE",
                "CERTIFICATE", "ROLE", "SCHEMA", "ASYMMETRICKEY", "CREDENTIAL", "PARTITIONSCHEME", "PARTITIONFUNCTION",
                "MESSAGETYPE", "QUEUE", "REMOTESERVICEBINDING", "ROUTE", "SERVICE", "SEARCHPROPERTYLIST", "SEQUENCE"
            };
            // Both arrays have 29 entries and are read in parallel, so an entry added or removed
            // in one must be matched at the same position in the other. The bound check below only
            // guards against this array being shorter.
            ItemClass[] itemclasses =
            {
                ItemClass.Default, ItemClass.UserFunc, ItemClass.StoredProc, ItemClass.StoredProc, ItemClass.Rule,
                ItemClass.Table, ItemClass.View, ItemClass.Aggregate, ItemClass.UserType, ItemClass.FulltextCatalog,
                ItemClass.XmlSchemaCollection, ItemClass.Synonym, ItemClass.Contract, ItemClass.User,
                ItemClass.ApplicationRole, ItemClass.Certificate, ItemClass.Role, ItemClass.Schema,
                ItemClass.AsymmetricKey, ItemClass.Credential, ItemClass.PartitionScheme,
                ItemClass.PartitionFunction, ItemClass.MessageTypeObject, ItemClass.Queue,
                ItemClass.RemServiceBinding, ItemClass.Route, ItemClass.Service, ItemClass.SearchPropertyList,
                ItemClass.Sequence
            };
            var findIndex = Array.IndexOf(types, dropType.ToUpper(CultureInfo.InvariantCulture));
            if (findIndex >= 0 && findIndex < itemclasses.Length)
                return itemclasses[findIndex];
            return ItemClass.None;
        }

        /// <summary>
        /// Each token FindTokens returns for the identifier symbol becomes a column dependency
        /// named by its text. The literal and host-function symbols are passed as the second list.
        /// </summary>
        private DependencyArray FincDependencyInColumnListWithModificator(NonterminalToken token)
        {
            var retVal = new DependencyArray();
            foreach (var token1 in ParsedTreeHelper.FindTokens(token, new List<int> {(Int32) SelsaRen_EnumTok.identifier},
                new List<int> {(Int32) SelsaRen_EnumTok.literal, (Int32) SelsaRen_EnumTok.EHostFunction}))
                retVal.Add(CreateDependency(token1.Text, DependencyType.columnDependency));
            return retVal;
        }

        /// <summary>
        /// Copies the symbol numbers into a list because FindTokens takes lists. The same list is
        /// passed as both the first and the last argument. Each token found becomes a dependency of
        /// the given type, named by its text.
        /// </summary>
        private DependencyArray FindAllObjectByTokenSymbolName(NonterminalToken root,
            IEnumerable<Int32> tokensSymbolNames, DependencyType depType)
        {
            var result = new DependencyArray();
            var identifier = new List<Int32>();
            identifier.AddRange(tokensSymbolNames);

            foreach (var token in ParsedTreeHelper.FindTokens(root, identifier, null, identifier))
                result.Add(CreateDependency(token.Text, depType));
            return result;
        }

        /// <summary>
        /// Every identifier under the root is recorded as a select dependency.
        /// </summary>
        private DependencyArray FindAllObjectName(NonterminalToken root)
        {
            return FindAllObjectByTokenSymbolName(root, new List<Int32> {(Int32) SelsaRen_EnumTok.identifier},
                DependencyType.select);
        }

        /// <summary>
        /// Handles one SET item of an UPDATE. The target column is added to mainDep's column list,
        /// and the dependencies found in the item's expressions are returned. A target column is
        /// found only when the item starts with an identifier-or-keyword token or a SET-equals
        /// node; any other first symbol records no column.
        /// </summary>
        private DependencyArray FindDependecyInUpdateSetItem(NonterminalToken updateSetItem, Dependency mainDep)
        {
            var result = new DependencyArray();
            Token id = null;
            switch (updateSetItem.Tokens[0].Symbol.Index)
            {
                case (Int32) SelsaRen_EnumTok.EIdentOrKeyword:
                    id = updateSetItem.Tokens[0];
                    break;
                case (Int32) SelsaRen_EnumTok.EUpdateSetItem_SetEquals:
                    // When the SET-equals node starts with an identifier, the whole node is used
                    // so that its non-comment text becomes the column name. Otherwise the first
                    // identifier found anywhere in the item is used.
                    if (updateSetItem.Tokens[0].AsNonterminal.Tokens[0].Symbol.Index ==
                        (Int32) SelsaRen_EnumTok.identifier)
                        id = updateSetItem.Tokens[0];
                    else
                        id = ParsedTreeHelper.FindToken(updateSetItem, (Int32) SelsaRen_EnumTok.identifier, false);

                    break;
            }

            // Without a main dependency, the column is dropped but the expressions are still
            // scanned below.
            if (id != null && mainDep != null)
                mainDep.Columns.Add(dbInfo.CreateColumnDependency(id.TextNonGarbageNonComment));

            foreach (var sqlTokenExpression in ParsedTreeHelper.FindTokens(updateSetItem,
                new List<Int32> {(Int32) SelsaRen_EnumTok.expression}, null, new List<Int32> {(Int32) SelsaRen_EnumTok.expression}))
                if (sqlTokenExpression.Symbol.Index == (Int32) SelsaRen_EnumTok.expression)
                    result.AddRange(
                        FindDependencyInExpression((NonterminalToken) sqlTokenExpression, true));
            return result;
        }

        /// <summary>
        /// Sends each SET item under the list to FindDependecyInUpdateSetItem with the same
        /// mainDep. Target columns therefore pile up on that one dependency, while the expression
        /// dependencies are concatenated into the result.
        /// </summary>
        private DependencyArray FindDependecyInUpdateSetList(NonterminalToken updateSetList, Dependency mainDep)
        {
            var result = new DependencyArray();
            foreach (var sqlTokenScalarExpr in ParsedTreeHelper.FindTokens(updateSetList,
                (Int32) SelsaRen_EnumTok.EUpdateSetList, new List<Int32> {(Int32) SelsaRen_EnumTok.EUpdateSetItem}))
                result.AddRange(FindDependecyInUpdateSetItem((NonterminalToken) sqlTokenScalarExpr, mainDep));
            return result;
        }

        /// <summary>
        /// Collects the operator nodes under the root, with reindex and update_stat passed in the
        /// second list. Each node goes to FindDependencyInOperator, and all results are joined in
        /// tree order.
        /// </summary>
        private DependencyArray FindDependencies(NonterminalToken root)
        {
            var sqlantloperator = ParsedTreeHelper.FindTokens(root, (int) SelsaRen_EnumTok.suroperator,
                new List<int> {(Int32) SelsaRen_EnumTok.reindex, (Int32) SelsaRen_EnumTok.update_stat});
            var result = new DependencyArray();
            foreach (var node in sqlantloperator)
                result.AddRange(FindDependencyInOperator((NonterminalToken) node));
            return result;
        }

        private DependencyArray FindDependencyInAddAppRole(IList<Token> parameters)
        {
            var result = new DependencyArray();

            if (parameters.Count >= 2)
            {
                var param = GetParameterByNameOrIndex(parameters, "@rolename", 0);
                if (param != null)
                {
                    var paraName = GetStringOrObjectNameFromExpression((NonterminalToken) param, true);
                    if (!string.IsNullOrEmpty(paraName))
                    {
                        var parsedObj = CreateParsedObject(paraName, ItemClass.ApplicationRole,
                            ParsedObjectUseType.create);
                        result.Add(parsedObj);
                    }
                }
            }

            return result;
        }

        private DependencyArray FindDependencyInAddRole(IList<Token> parameters)
        {
            var result = new DependencyArray();

            if (parameters.Count >= 1)
            {
                var param = GetParameterByNameOrIndex(parameters, "@rolename", 0);
                if (param != null)
                {
                    var paraName = GetStringOrObjectNameFromExpression((NonterminalToken) param, true);
                    if (!string.IsNullOrEmpty(paraName))
                    {
                        var parsedObj = CreateParsedObject(paraName, ItemClass.Role, ParsedObjectUseType.create);
                        param = GetParameterByNameOrIndex(parameters, "@ownername", 1);
                        if (param != null)
                        {
                            var paraTsr = GetStringOrObjectNameFromExpression((NonterminalToken) param, true);
                            if (paraTsr != String.Empty)
                            {
                                var dependency = CreateDependency(paraTsr, DependencyType.securityObject);
                                parsedObj.Dependencies.Add(dependency);
                            }
                        }

                        result.Add(parsedObj);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Runs only when there are exactly two parameters. The role is marked as altered. The
        /// member is attached as a security-object dependency only when FindParsedObject finds it
        /// among users or roles, with the two classes combined by a bitwise OR.
        /// </summary>
        private DependencyArray FindDependencyInAddRoleMember(IList<Token> parameters)
        {
            var result = new DependencyArray();
            if (parameters.Count == 2)
            {
                var param = GetParameterByNameOrIndex(parameters, "@rolename", 0);
                ParsedObject parsedObj = null;
                if (param != null)
                {
                    var paraName = GetStringOrObjectNameFromExpression((NonterminalToken) param, true);
                    if (!string.IsNullOrEmpty(paraName))
                        parsedObj = CreateParsedObject(paraName, ItemClass.Role, ParsedObjectUseType.alter);
                }

                param = GetParameterByNameOrIndex(parameters, "@membername", 1);
                if (param != null)
                {
                    var paraName = GetStringOrObjectNameFromExpression((NonterminalToken) param, true);
                    if (!string.IsNullOrEmpty(paraName))
                    {
                        var objs = FindParsedObject(paraName, ItemClass.User | ItemClass.Role);
                        if (objs.Length > 0)
                        {
                            var dependency = CreateDependency(paraName, DependencyType.securityObject);
                            if (parsedObj != null)
                                parsedObj.Dependencies.Add(dependency);
                        }

                        // The role object is added once the member name is not empty, even if the
                        // member was not found and so no dependency was attached.
                        result.Add(parsedObj);
                    }
                }
            }

            return result;
        }

        private DependencyArray FindDependencyInAddType(IList<Token> parameters)
        {
            var result = new DependencyArray();

            if (parameters.Count >= 2)
            {
                var param = GetParameterByNameOrIndex(parameters, "@typename", 0);
                if (param != null)
                {
                    var paraName = GetStringOrObjectNameFromExpression((NonterminalToken) param, true);
                    if (!string.IsNullOrEmpty(paraName))
                    {
                        var parsedObj = CreateParsedObject(paraName, ItemClass.UserType, ParsedObjectUseType.create);
                        param = GetParameterByNameOrIndex(parameters, "@owner", 3);
                        if (param != null)
                        {
                            var paraTsr = GetStringOrObjectNameFromExpression((NonterminalToken) param, true);
                            if (paraTsr != String.Empty)
                                parsedObj.Dependencies.Add(CreateDependency(paraTsr, DependencyType.securityObject,
                                    ItemClass.User));
                        }

                        result.Add(parsedObj);
                    }
                }
            }

            return result;
        }

        private DependencyArray FindDependencyInAddUser(IList<Token> parameters)
        {
            var result = new DependencyArray();

            if (parameters.Count >= 1)
            {
                var param = GetParameterByNameOrIndex(parameters, "@loginame", 0);
                if (param != null)
                {
                    var paraName = GetStringOrObjectNameFromExpression((NonterminalToken) param, true);
                    var foundName = false;

                    if (parameters.Count >= 2)
                    {
                        param = GetParameterByNameOrIndex(parameters, "@name_in_db", 1);
                        if (param != null)
                        {
                            var tmp = GetStringOrObjectNameFromExpression((NonterminalToken) param, true);
                            if (tmp != String.Empty)
                            {
                                paraName = tmp;
                                foundName = true;
                            }
                        }
                    }

                    if (paraName != String.Empty)
                    {
                        var parsedObj = CreateParsedObject(paraName, ItemClass.User, ParsedObjectUseType.create);
                        // Because && binds tighter than ||, the group is read either when there
                        // are two or more parameters and the second slot did not supply the name,
                        // or when there are three or more. With three parameters (login, name,
                        // group), the name comes from position 1 and the group from position 2,
                        // the last one.
                        if (parameters.Count >= 2 && !foundName || parameters.Count >= 3)
                        {
                            // The group is taken from @grpname or the last position. It is
                            // attached as a security-object dependency of class Role when it is
                            // not empty.
                            param = GetParameterByNameOrIndex(parameters, "@grpname", parameters.Count - 1);
                            if (param != null)
                            {
                                var paraTsr = GetStringOrObjectNameFromExpression((NonterminalToken) param, true);
                                if (!string.IsNullOrEmpty(paraTsr))
                                {
                                    var dependency = CreateDependency(paraTsr, DependencyType.securityObject,
                                        ItemClass.Role);
                                    parsedObj.Dependencies.Add(dependency);
                                }
                            }
                        }

                        result.Add(parsedObj);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// The first identifier-or-keyword under the statement is the application role, and it is
        /// recorded as altered. In the WITH options, each name/value pair whose first token's
        /// symbol name is DEFAULT_SCHEMA adds a schema-object dependency named by the pair's first
        /// identifier-or-keyword. The role object is returned even when no option matches.
        /// </summary>
        private DependencyArray FindDependencyInAlterApplicationRole(NonterminalToken root)
        {
            var retVal = new DependencyArray();
            var actor = ParsedTreeHelper.FindToken(root, (Int32) SelsaRen_EnumTok.EIdentOrKeyword, false);
            if (actor != null)
            {
                var dependencies = new DependencyArray();

                var withEquals = ParsedTreeHelper.FindToken(root,
                    (Int32) SelsaRen_EnumTok.EAlterAppRoleOption_Withequals, false);
                if (withEquals != null)
                    foreach (NonterminalToken item in ParsedTreeHelper.FindTokens((NonterminalToken) withEquals,
                        (Int32) SelsaRen_EnumTok.EApplicationRole_paramValuePair, null, null))
                        if (item.Tokens.Length > 0)
                        {
                            var appNameIdent = ParsedTreeHelper.FindToken(item,
                                (Int32) SelsaRen_EnumTok.EIdentOrKeyword, false);
                            if (appNameIdent != null && item.Tokens[0].Symbol.Name.ToUpper(CultureInfo.InvariantCulture) == "DEFAULT_SCHEMA")
                                dependencies.Add(CreateDependency(appNameIdent.Text, DependencyType.schemaObject));
                        }
                var parsedobj = CreateParsedObjectWithTehComment(actor, ItemClass.ApplicationRole,
                    ParsedObjectUseType.alter);
                parsedobj.Dependencies.AddRange(dependencies);
                retVal.Add(parsedobj);
            }

            return retVal;
        }

        /// <summary>
        /// Builds the target object and the new principal for an authorization change. The returned
        /// array holds the principal dependency, if one was accepted, followed by the object. When
        /// no object can be settled, only the principal dependency is returned.
        /// </summary>
        private DependencyArray FindDependencyInAlterAuthorization(NonterminalToken root)
        {
            var deps = new DependencyArray();
            var obj = ParsedTreeHelper.FindToken(root, (int) SelsaRen_EnumTok.identifier, false);
            ParsedObject parsedObj= null;
            if (obj != null)
            {
                var objName = obj.Text;
                var dopName = String.Empty;
                // The symbol names of the consecutive terminal tokens from position 3 onward are
                // joined and put in front of the identifier. This lets
                // DetermineObjectClassByObjectName find a class prefix and strip it back off.
                if (root.Tokens.Length >= 4)
                {
                    var i = 3;
                    while ((i < root.Tokens.Length) &&
                           (root.Tokens[i] is TerminalToken))
                    {
                        dopName += root.Tokens[i].Symbol.Name;
                        ++i;
                    }

                    objName = dopName + objName;
                }

                var classes = DetermineObjectClassByObjectName(ref objName);
                switch (classes.Count)
                {
                    // With no class prefix, the name is looked up across all classes. The object
                    // is built only when exactly one parsed object matches, so an ambiguous or
                    // unknown name gives no object.
                    case 0:
                    {
                        var find = FindParsedObject(objName, ItemClass.None);
                        if (find.Length == 1)
                            parsedObj = CreateParsedObject(objName, find[0], ParsedObjectUseType.none);
                        break;
                    }
                    // A single class is used directly, without a lookup. ENDPOINT and LOGIN
                    // prefixes arrive here with ItemClass.None.
                    case 1:
                        parsedObj = CreateParsedObject(objName, classes[0], ParsedObjectUseType.none);
                        break;
                    // Several candidates, which happens only for OBJECT::, are combined into one
                    // filter. As in the no-prefix case, the object is kept only when exactly one
                    // parsed object matches.
                    default:
                    {
                        var filTyp = ItemClass.None;
                        foreach (var item in classes)
                            filTyp |= item;
                        var find = FindParsedObject(objName, filTyp);
                        if (find.Length == 1)
                            parsedObj = CreateParsedObject(objName, find[0], ParsedObjectUseType.none);
                        break;
                    }
                }
            }

            // The first identifier-or-keyword is taken as the new principal. It becomes a
            // dependency only when a parsed object already exists under its internal name and
            // type.
            var user = ParsedTreeHelper.FindToken(root, (int) SelsaRen_EnumTok.EIdentOrKeyword, false);
            if (user != null)
            {
                var newDep = CreateDependency(user.Text, DependencyType.securityObject);
                if (FindParsedObject(newDep.ToInternalString(), newDep.ObjectType).Length > 0)
                    deps.Add(newDep);
            }

            // The principal dependency is attached to the object, and the object is then added
            // after it in the returned array.
            if (parsedObj != null)
            {
                parsedObj.Dependencies.AddRange(deps);
                deps.Add(parsedObj);
            }

            return deps;
        }

        /// <summary>
        /// The first identifier-or-keyword names the certificate, which is recorded as altered; the
        /// options in the statement are not read.
        /// </summary>
        private DependencyArray FindDependencyInAlterCertificate(NonterminalToken root)
        {
            var retVal = new DependencyArray();
            var certificateName = ParsedTreeHelper.FindToken(root, (int) SelsaRen_EnumTok.EIdentOrKeyword, false);
            if (certificateName != null)
            {
                var certificate = CreateParsedObjectWithTehComment(certificateName, ItemClass.Certificate,
                    ParsedObjectUseType.alter);
                retVal.Add(certificate);
            }

            return retVal;
        }

        /// <summary>
        /// Picks the handling from the symbol name of the clause's first token. Clauses not listed
        /// fall through to the column scan.
        /// </summary>
        private DependencyArray FindDependencyInAlterClause(NonterminalToken alterTableClause)
        {
            var result = new DependencyArray();
            switch (alterTableClause.Tokens[0].Symbol.Name)
            {
                // The first identifier is the other table, recorded as a createStatement
                // dependency of class Table. Dependencies from the first expression, such as a
                // partition number, are copied through the data-source collector, which leaves out
                // unknown entries.
                case "SWITCH":
                    var ident = ParsedTreeHelper.FindToken(alterTableClause, (int) SelsaRen_EnumTok.identifier, false);
                    if (ident != null)
                        result.Add(CreateDependency(ident.Text, DependencyType.createStatement, ItemClass.Table));

                    var expr =
                        (NonterminalToken) ParsedTreeHelper.FindToken(alterTableClause,
                            (int) SelsaRen_EnumTok.expression, false);

                    if (expr != null) 
                        dataSourceCollector.CopyDependencyWithOutUnknown(ref result,
                            FindDependencyInExpression(expr, true));

                    break;
                case "ENABLE":
                case "DISABLE":
                    var triggerClause =
                        (NonterminalToken) ParsedTreeHelper.FindToken(alterTableClause,
                            (int) SelsaRen_EnumTok.EAlterTable_oper_all, false);
                    if (triggerClause != null)
                    {
                        var nontermi = triggerClause.Tokens[0];
                        if (nontermi.Symbol.Index == (int) SelsaRen_EnumTok.identifierList)
                            result.AddRange(FindDependencyInTriggersNamesList(nontermi, false));
                    }

                    break;
                case "SET":
                    // The third token is checked for FILESTREAM_ON. The first
                    // identifier-or-keyword or scalar string after it is taken as a partition
                    // scheme name, and it becomes a dependency only if such a scheme was already
                    // parsed.
                    if (alterTableClause.Tokens[2].Symbol.Name == "FILESTREAM_ON")
                    {
                        var words = ParsedTreeHelper.FindTokens(alterTableClause,
                            new List<int> {(int) SelsaRen_EnumTok.EIdentOrKeyword, (int) SelsaRen_EnumTok.EScalarString},
                            new List<int>());
                        if (words.Count > 0)
                        {
                            var partSchName = GetNameObject(words[0].Text);
                            if (FindParsedObject(partSchName, ItemClass.PartitionScheme).Length > 0)
                                result.Add(CreateDependency(partSchName, DependencyType.createStatement,
                                    ItemClass.PartitionScheme));
                        }
                    }

                    break;
                case "ADD":
                    // ignoreColumns is shared collector state, set only for the length of this
                    // scan. It is reset right after, so that later statements collect their
                    // columns again.
                    dataSourceCollector.ignoreColumns = true;
                    result.AddRange(FindDependencyInColumnsOfAlterClause(alterTableClause));
                    dataSourceCollector.ignoreColumns = false;
                    break;
                default:
                    result.AddRange(FindDependencyInColumnsOfAlterClause(alterTableClause));
                    break;
            }

            return result;
        }
    }
}
