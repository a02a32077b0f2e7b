/*
 * Walks a parsed SQL tree and turns each statement it finds into dependency records and
 * parsed-object records held by the shared DatabaseInfo. FindDependency gathers the nodes with
 * symbol 2478 under the root, and FindDependencyInOperator dispatches each one on the symbol index
 * of its first child to a statement-specific handler. Handlers build their results through
 * CreateDependency, FindByAlias and CreateParsedObject, which read shared state: the default
 * schema stack, the procedure nesting counter, the schema of a CREATE SCHEMA statement, the script
 * index and the running object order number. Initialize must run before a new pass, and the
 * constructor calls it, because it clears the schema stack, the procedure counter, the technical
 * comments, the data source collector and the database info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using SelsaRen.Common.Dependency.Internal;
using SelsaRen.Common.Dependency.Properties;
using SelsaRen.Common.Dependency.Types;

namespace SelsaRen.Common.Dependency.Helpers
{
	/// <summary>
	/// Class finder dependencies from SQL parse tree.
	/// </summary>
	internal partial class DependenciesFinder
	{
		#region Members

		/// <summary>
		/// Stack of schema overrides; its top takes precedence over dbInfo.DefaultSchema (see
		/// DefaultSchema), so every SetDefaultSchema push must be matched by one DropDefaultSchema
		/// pop.
		/// </summary>
		readonly Stack<string> defaultSchemas = new Stack<string>();
		readonly DataSourceCollector dataSourceCollector;
		readonly DatabaseInfo dbInfo;
		/// <summary>
		/// Nesting depth of SELECT scopes; FindDependencyInOperator sets it back to 1 at the start
		/// of every top-level operator.
		/// </summary>
		long selectLevel;
		readonly Stack<InternalDependency> internalDeps = new Stack<InternalDependency>();
		/// <summary>
		/// Currently in procedure / function.
		/// </summary>
		int inProcedure;
		/// <summary>
		/// When non-empty, gives the schema to created objects that have no explicit schema, ahead
		/// of DefaultSchema; it starts empty and Initialize leaves it unchanged.
		/// </summary>
		string schemaOfCreateSchemaStatement = string.Empty;
		/// <summary>
		/// Indicates that table is child of trigger. In MS SQL system tables (<CODE>inserted</CODE> and <CODE>deleted</CODE>) is child of trigger.
		/// </summary>
		readonly bool tableAsChildOfTrigger;
		/// <summary>
		/// Skip scanning Statements depend on <CODE>!skipScanningDropNonessentialClasses</CODE> value.
		/// </summary>
		readonly bool skipScanningDropNonessentialClasses;
		/// <summary>
		/// Built once per instance from the same dbInfo, emptied by Initialize, and consulted only
		/// for create/alter names outside procedures (inProcedure == 0).
		/// </summary>
		readonly TechnicalCommentsList technicalComments;
		/// <summary>
		/// Copied onto every object created with ParsedObjectUseType.create, so callers set it
		/// before parsing each script.
		/// </summary>
		int currentScriptIndex;
		/// <summary>
		/// Starts at 1 and grows by one per created object; Initialize does not reset it, so
		/// numbering carries on across passes unless a caller sets ObjectOrderNumber.
		/// </summary>
		int objectOrderNumber = 1;

		#endregion

		#region Properties

		/// <summary>
		/// Resolves to the innermost pushed schema, or to the database default when the stack is
		/// empty.
		/// </summary>
		string DefaultSchema
		{
			get
			{
				// Checking Count first avoids Peek throwing InvalidOperationException on an empty
				// stack.
				if (defaultSchemas.Count > 0)
					return defaultSchemas.Peek();
				return dbInfo.DefaultSchema;
			}
		}
		/// <summary>
		/// Gets collection of comments.
		/// </summary>
		internal TechnicalCommentsList TechnicalComments
		{
			get
			{
				return technicalComments;
			}
		}

		/// <summary>
		/// Gets or sets index of currently procceded script.
		/// </summary>
		internal int CurrentScriptIndex
		{
			get
			{
				return currentScriptIndex;
			}
			set
			{
				currentScriptIndex = value;
			}
		}

		/// <summary>
		/// Gets or sets the order number of the object
		/// </summary>
		internal int ObjectOrderNumber
		{
			get
			{
				return objectOrderNumber;
			}
			set
			{
				objectOrderNumber = value;
			}
		}

		#endregion

		/// <summary>
		/// Default constructor of the <CODE>DependenciesFinder</CODE> class
		/// </summary>
		/// <param name="databaseInfo">Information about database</param>
		internal DependenciesFinder(DatabaseInfo databaseInfo, bool tableAsChildOfTrigger,
			bool skipScanningDropNonessentialClasses)
		{
			// The collectors built below receive this same DatabaseInfo, so they share its state
			// with the finder.
			dbInfo = databaseInfo;
			this.tableAsChildOfTrigger = tableAsChildOfTrigger;
			this.skipScanningDropNonessentialClasses = skipScanningDropNonessentialClasses;
			technicalComments = new TechnicalCommentsList(dbInfo);
			dataSourceCollector = new DataSourceCollector(dbInfo);

			// Initialize also calls dbInfo.Clear, so constructing a finder empties the passed
			// DatabaseInfo.
			Initialize();
		}

		#region Methods

		/// <summary>
		/// Initializes in method <CODE>FindDependency</CODE>
		/// </summary>
		internal void Initialize()
		{
			// Resets per-pass state; currentScriptIndex and objectOrderNumber are deliberately not
			// touched here.
			inProcedure = 0;
			defaultSchemas.Clear();
			technicalComments.ClearComments();
			dataSourceCollector.Clear();
			dbInfo.Clear();
		}

		private void SetDefaultSchema(string schemaName)
		{
			// Pushed schema wins over dbInfo.DefaultSchema until the matching DropDefaultSchema.
			defaultSchemas.Push(schemaName);
		}
		private void DropDefaultSchema()
		{
			// Pop throws InvalidOperationException if called without a preceding SetDefaultSchema.
			defaultSchemas.Pop();
		}

		/// <summary>
		/// Creates dependency
		/// </summary>
		/// <param name="id">Identifier of dependency</param>
		/// <param name="dependencyType">Type of dependency</param>
		/// <returns>Dependency</returns>
		private Dependency CreateDependency(string id, DependencyType dependencyType)
		{
			// Passes the current DefaultSchema so the database info can fill in the schema when id
			// does not carry one.
			return dbInfo.CreateDependencyWithSchemaDetect(id, dependencyType, DefaultSchema);
		}

		/// <summary>
		/// This method skip version checking
		/// </summary>
		/// <param name="id">Identifier of dependency</param>
		/// <param name="dependencyType">Type of dependency</param>
		/// <returns>Dependency</returns>
		private Dependency CreateDependencyWithOutParse(string id, DependencyType dependencyType)
		{
			// The ref is made from an empty id and then given id as its ObjectName, so the whole
			// id is kept as the object name exactly as written.
			ObjectRef objRef = dbInfo.CreateObjectRefWithDefault(string.Empty);
			objRef.ObjectName = id;

			// Uses the static DatabaseInfo.CreateDependency, so no default schema from the stack
			// is applied here.
			return DatabaseInfo.CreateDependency(objRef, dependencyType);
		}

		/// <summary>
		/// Creates dependency
		/// </summary>
		/// <param name="id">Identifier of dependency</param>
		/// <param name="dependencyType">Type of dependency</param>
		/// <param name="objType">Type of searching odject - for specific version (search orderly from start version to higer)</param>
		/// <returns>Dependency</returns>
		private Dependency CreateDependency(string id, DependencyType dependencyType, ItemClass objType)
		{
			// Same as the two-argument overload but narrows the lookup by objType.
			return dbInfo.CreateDependencyWithSchemaDetect(id, dependencyType, objType, DefaultSchema);
		}

		/// <summary>
		/// Finds parsed object
		/// </summary>
		/// <param name="id">Identifier of parsed object</param>
		/// <param name="types">Types of parsed object</param>
		/// <returns>Type of parsed object</returns>
		private ItemClass[] FindParsedObject(string id, ItemClass types)
		{
			// Returns every ItemClass that dbInfo matches for id within the given types, so the
			// caller may get several or none.
			return dbInfo.DetermineType(id, types);
		}

		/// <summary>
		/// Creates parsed object with teh comment
		/// </summary>
		/// <param name="token">Token of parsed object</param>
		/// <param name="itemClass">Class of parsed object</param>
		/// <param name="poUseType">Type of parsed object</param>
		/// <returns>Parsed object</returns>
		private ParsedObject CreateParsedObjectWithTehComment(Token token, ItemClass itemClass,
			ParsedObjectUseType poUseType)
		{
			// Outside procedures, create and alter names are first offered to the technical
			// comments list; inside procedures the plain name path is used directly.
			string name = token.Text;
			Location location = ParsedTreeHelper.GetLocation(token);
			if (inProcedure == 0)
			{
				ObjectRef parsedObject = dbInfo.CreateObjectRefWithDefault(name);
				ObjectRef technicalComment = null;
				// The switch has no default, so any other use type keeps technicalComment null and
				// falls through to the plain name.
				switch (poUseType)
				{
					case ParsedObjectUseType.create:
						// For create the token location is passed along, which alter does not
						// receive.
						technicalComment = technicalComments.ProcessNameForCreate(parsedObject, location);
						break;
					case ParsedObjectUseType.alter:
						technicalComment = technicalComments.ProcessNameForAlter(parsedObject);
						break;
				}
				// A non-null result replaces the token text as the object reference; otherwise the
				// name is resolved from text below.
				if (technicalComment != null)
					return CreateParsedObject(technicalComment, itemClass, poUseType);
			}
			return CreateParsedObject(name, itemClass, poUseType);
		}

		/// <summary>
		/// Creates parsed object
		/// </summary>
		/// <param name="id">Identifier of parsed object</param>
		/// <param name="itemClass">Class of parsed object</param>
		/// <param name="poUseType">Type of parsed object</param>
		/// <returns>Parsed object</returns>
		private ParsedObject CreateParsedObject(string id, ItemClass itemClass, ParsedObjectUseType poUseType)
		{
			// Wraps the text id in an ObjectRef built with the database defaults before the shared
			// creation path.
			ObjectRef obj = dbInfo.CreateObjectRefWithDefault(id);
			return CreateParsedObject(obj, itemClass, poUseType);
		}

		/// <summary>
		/// Creates parsed object
		/// </summary>
		/// <param name="obj">Object reference</param>
		/// <param name="itemClass">Class of parsed object</param>
		/// <param name="poUseType">Type of parsed object</param>
		/// <returns>Parsed object</returns>
		private ParsedObject CreateParsedObject(ObjectRef obj, ItemClass itemClass, ParsedObjectUseType poUseType)
		{
			// ParsedObject starts with a null third argument; use type, temporary status, schema
			// and order are filled in below in this order.
			ParsedObject po = new ParsedObject(obj, itemClass, null);
			po.ParsedObjectUses = poUseType;
			// Names recognised as temporary by BuildInFunctionsList are marked temporary
			// regardless of scope.
			if (BuildInFunctionsList.IsTempName(po))
				po.TemporaryObjectType = TemporaryType.Temporary;
			
			// Inside any procedure or function every non-field object is treated as temporary,
			// e.g. a table created in a procedure body.
			if (inProcedure > 0 && poUseType != ParsedObjectUseType.field)
				po.TemporaryObjectType = TemporaryType.Temporary;

			// Created objects without a parsed schema take the CREATE SCHEMA schema if set, else
			// DefaultSchema; other uses let dbInfo detect the schema.
			if (poUseType == ParsedObjectUseType.create)
			{
				if (!po.IsParsedSchemaName)
				{
					if (!string.IsNullOrEmpty(schemaOfCreateSchemaStatement))
						po.SchemaName = schemaOfCreateSchemaStatement;
					else
						po.SchemaName = DefaultSchema;
				}
			}
			else
				dbInfo.DetectSchema(po, DefaultSchema);
			// Only non-temporary objects reach TempParsedObjectList, and only those can be
			// upgraded to GlobalTemporary.
			if (po.TemporaryObjectType != TemporaryType.Temporary)
			{
				dbInfo.TempParsedObjectList.Add(po);
				if (BuildInFunctionsList.IsGlobalTempName(po))
					po.TemporaryObjectType = TemporaryType.GlobalTemporary;
			}
			// Only creations consume an order number: with ObjectOrderNumber 5 the object is
			// stamped 5 and the counter becomes 6.
			if (poUseType == ParsedObjectUseType.create)
			{
				po.SetScriptIndex(currentScriptIndex);
				po.SetObjectOrderNumber(ObjectOrderNumber);
				ObjectOrderNumber++;
			}
			return po;
		}

		/// <summary>
		/// Creates dependency
		/// </summary>
		/// <param name="dependencies">Dependencies</param>
		/// <param name="alias">Alias dependency</param>
		/// <param name="currLevel">Current level</param>
		/// <returns>Dependency</returns>
		private Dependency FindByAlias(IEnumerable<Dependency> dependencies, ObjectRef alias, long currLevel)
		{
			// Scans in sequence: the first dependency whose full reference equals alias gets its
			// Level set to currLevel, is registered with the data source collector and is
			// returned.
			foreach (Dependency dep in dependencies)
			{
				if ((((ObjectRef)dep)).Equals(alias))
				{
					dep.Level = currLevel;
					dataSourceCollector.AddDataSource(dep);
					return dep;
				}
				else if (dep.Level == currLevel)
				{
					foreach (string aliasName in dep.Aliases)
						if (alias.EqualsBySingleName(aliasName))
							return dep;
				}
			}
			// Null means neither a full reference nor an alias at this level matched.
			return null;
		}

		/// <summary>
		/// Delete special operator
		/// </summary>
		/// <param name="dependencies">Dependency Array</param>
		private static void DeleteSpecialOperators(ref Dependency ownerDep, ref DependencyArray dependencies)
		{
			// Removes every dependency named inserted, deleted or updated; when ownerDep is given
			// their columns are appended to it first.
			string[] specialOperators = { "inserted", "deleted", "updated" };
			for (int i = 0; i < dependencies.Count; i++)
			{
				Dependency dep = dependencies[i];
				foreach (string specialOperator in specialOperators)
				{
					if (dep.EqualsBySingleName(specialOperator))
					{
						if (ownerDep != null)
						{
							ownerDep.Columns.AddRange(dep.Columns); // move columns to parent
						}
						// After RemoveAt the next item slides into index i, so i-- keeps it from
						// being skipped; break stops after the first matching name.
						dependencies.RemoveAt(i);
						i--;
						break;
					}
				}
			}
		}

		/// <summary>
		/// Delete special operator
		/// </summary>
		/// <param name="dependencies">Dependency Array</param>
		private static void DeleteSpecialOperators(ref DependencyArray dependencies)
		{
			// Narrower overload: removes only inserted and deleted, and their columns are dropped
			// rather than moved.
			string[] specialOperators = { "inserted", "deleted" };
			for (int i = 0; i < dependencies.Count; i++)
			{
				Dependency dep = dependencies[i];
				foreach (string specialOperator in specialOperators)
				{
					if (dep.EqualsBySingleName(specialOperator))
					{
						dependencies.RemoveAt(i);
						i--;
						break;
					}
				}
			}
		}
		
		/// <summary>
		/// Removes column dependencies whose single name equals one of the aliases; non-column
		/// dependencies are never removed, and an empty alias list removes nothing.
		/// </summary>
		private static void DeleteAliases(ref DependencyArray destination, IEnumerable<string> aliases)
		{
			for (int i = 0; i < destination.Count; )
			{
				Dependency dep = destination[i];
				if (dep.IsColumnDependency())
				{
					bool isAlias = false;
					foreach(var aliasName in aliases)
					{
						if(dep.EqualsBySingleName(aliasName))
						{
							isAlias = true;
							break;
						}
					}
					if (isAlias)
					{
						// The index is not advanced after a removal because the following item
						// shifts into position i.
						destination.Remove(dep);
						continue;
					}
				}
				i++;
			}
		}

		/// <summary>
		/// Get type of parsed object
		/// </summary>
		/// <param name="symbolName">symbol name</param>
		/// <param name="createStatement">name of create satement</param>
		/// <param name="alterStatement">name of alter statement</param>
		/// <returns>Type of parsed object</returns>
		private static ParsedObjectUseType GetParsedObjectUseType(int symbolName, int createStatement, int alterStatement)
		{
			// Only the create or alter symbol is accepted; any other symbol throws with the
			// CANNOTDETERMINETYPE message formatted with that symbol.
			ParsedObjectUseType type;
			if (symbolName == createStatement)
				type = ParsedObjectUseType.create;
			else if (symbolName == alterStatement)
				type = ParsedObjectUseType.alter;
			else
				throw new Exception(string.Format(Resources.CANNOTDETERMINETYPE, symbolName));
			return type;
		}
		/// <summary>
		/// Gets create position
		/// </summary>
		/// <param name="root">Nonterminal token</param>
		/// <returns>position</returns>
		private static int GetCreatePosition(NonterminalToken root)
		{
			// Looks only at the direct children of root for symbol 353 and returns its position,
			// or -1 when no such child exists.
			Token createKeyword;
			if ((createKeyword = root.FindTokenNonRecursive(new int[] { 353 })) != null)
			{
				return createKeyword.Location.Position;
			}
			else
				return -1;
		}

		#region Special FindDependency

		/// <summary>
		/// Finds dependency
		/// </summary>
		/// <param name="root">Nonterminal token</param>
		internal void FindDependency(NonterminalToken root)
		{
			// Symbols 2484 and 2485 are passed as the list FindTokens takes as exceptions, the
			// same call shape IsTableHintList uses for its exclusions.
			List<int> subQuery = new List<int>();
			subQuery.Add(2484);
			subQuery.Add(2485);

			List<Token> ops = ParsedTreeHelper.FindTokens(root, 2478, subQuery);
			// Each found node is processed on its own and the returned dependency arrays are
			// discarded here; results are kept through the shared state.
			foreach (Token op in ops)
			{
				FindDependencyInOperator((NonterminalToken)op);
			}
		}

		/// <summary>
		/// Finds dependency in operator
		/// </summary>
		/// <param name="root">Nonterminal token</param>
		/// <returns>Dependency array</returns>
		private DependencyArray FindDependencyInOperator(NonterminalToken root)
		{
			// Find first queryExpression token
			selectLevel = 1;
			// Keeps descending while FindToken finds another 2478 node under the current root, so
			// root ends at the innermost one found.
			Token result = root;
			while (result != null)
			{
				result = ParsedTreeHelper.FindToken(root, 2478);
				if (result != null)
				{
					root = (NonterminalToken)result;
				}
			}

			// Only the first child selects the handler; a node with no children falls through to
			// the empty array at the end.
			Token first = null;
			if (root.Tokens.Length > 0)
				first = root.Tokens[0];
			if (first != null)
			{
				// Several symbol indices share one handler, e.g. 2005 and 1743 both go to
				// FindDependencyInCreateView, and 1812 and 2706 both go to
				// FindDependencyInBeginEndStatement.
				switch (first.Symbol.Index)
				{
					// Select statement
					case 2568:
						return FindDependencyInQueryExpression((NonterminalToken)first, true);

					// DML statement
					case 2713:
						return FindDependencyInUpdate((NonterminalToken)first);
					case 2131:
						return FindDependencyInDelete((NonterminalToken)first);
					case 2330:
						return FindDependencyInInsert((NonterminalToken)first);
					case 1821:
						return FindDependencyInBulkInsert((NonterminalToken)first);
					case 2370:
						return FindDependencyInMerge((NonterminalToken)first);

					case 2005:
					case 1743:
						return FindDependencyInCreateView((NonterminalToken)first);
					case 1739:
						return FindDependencyInAlterTable((NonterminalToken)first);
					case 2002:
						return FindDependencyInCreateTable((NonterminalToken)first);
					case 1695:
					case 1957:
						return FindDependencyInCreateFunction((NonterminalToken)first);
					case 1940:
					case 1680:
						return FindDependencyInCreateDdlTrigger((NonterminalToken)first);
					case 1921:
						return FindDependencyInCreateAggregate((NonterminalToken)first);
					case 1922:
						return FindDependencyInCreateApplicationRole((NonterminalToken)first);
					case 1658:
						return FindDependencyInAlterApplicationRole((NonterminalToken)first);
					case 1660:
					case 1923:
						return FindDependencyInCreateAssembly((NonterminalToken)first);
					case 1931:
						return FindDependencyInCreateContract((NonterminalToken)first);
					case 1692:
					case 1954:
						return FindDependencyInCreateFulltextCatalog((NonterminalToken)first);
					case 1698:
						return FindDependencyInAlterLogin((NonterminalToken)first);
					case 1962:
						return FindDependencyInCreateLogin((NonterminalToken)first);
					case 1702:
					case 1972:
						return FindDependencyInCreatePartitionFunction((NonterminalToken)first);
					case 1703:
					case 1973:
						return FindDependencyInCreatePartitionScheme((NonterminalToken)first);
					case 1663:
					case 1924:
						return FindDependencyInCreateAsymmetricKey((NonterminalToken)first);
					case 2000:
					case 1733:
						return FindDependencyInCreateSymmetricKey((NonterminalToken)first);
					case 1670:
					case 1932:
						return FindDependencyInCreateCredential((NonterminalToken)first);
					case 1947:
						return FindDependencyInCreateEventNotification((NonterminalToken)first);
					case 1701:
					case 1965:
						return FindDependencyInCreateMessageType((NonterminalToken)first);
					case 2001:
						return FindDependencyInCreateSynonym((NonterminalToken)first);
					case 1693:
						return FindDependencyInAlterFulltextIndex((NonterminalToken)first);
					case 1955:
						return FindDependencyInCreateFulltextIndex((NonterminalToken)first);
					case 1665:
						return FindDependencyInAlterAuthorization((NonterminalToken)first);
					case 1697:
					case 1930:
					case 1959:
					case 1998:
					case 2007:
						return FindDependencyInCreateIndex((NonterminalToken)first);
					case 1982:
						return FindDependencyInCreateRule((NonterminalToken)first);
					case 1941:
						return FindDependencyInCreateDefault((NonterminalToken)first);
					case 1999:
						return FindDependencyInCreateStatistics((NonterminalToken)first);
					case 2714:
						return FindDependencyInUpdateStatistics((NonterminalToken)first);
					case 2595:
						return FindDependencyInSetStatement((NonterminalToken)first);
					case 2741:
						return FindDependencyInWithStatement((NonterminalToken)first);
					case 2731:
					case 2310:
						return FindDependencyInIfElse((NonterminalToken)first);
					case 2545:
						return FindDependencyInReturn((NonterminalToken)first);
					case 2203:
						return FindDependencyInExecuteStatement((NonterminalToken)first);
					case 1812:
						return FindDependencyInBeginEndStatement((NonterminalToken)first);
					case 2495:
						return FindDependencyInRaise((NonterminalToken)first);
					case 2153:
						return FindDependencyInDropStatement((NonterminalToken)first);
					case 2128:
						return FindDependencyInDeclareStatement((NonterminalToken)first);
					case 2127:
						return FindDependencyInDeclareCursorStatement((NonterminalToken)first);
					case 2132:
					case 2283:
					case 2547:
						return FindDependencyInGrantStatement((NonterminalToken)first);
					case 2702:
						return FindDependencyInTruncateStatement((NonterminalToken)first);
					case 2008:
					case 1745:
						return FindDependencyInCreateXmlSchemaCollection((NonterminalToken)first);
					case 1707:
					case 1975:
						return FindDependencyInCreateQueue((NonterminalToken)first);
					case 2004:
						return FindDependencyInCreateUser((NonterminalToken)first);
					case 1742:
						return FindDependencyInAlterUser((NonterminalToken)first);
					case 2003:
						return FindDependencyInCreateType((NonterminalToken)first);
					case 1997:
						return FindDependencyInCreateService((NonterminalToken)first);
					case 1732:
						return FindDependencyInAlterService((NonterminalToken)first);
					case 1983:
						return FindDependencyInCreateScheme((NonterminalToken)first);
					case 1715:
						return FindDependencyInAlterScheme((NonterminalToken)first);
					case 1714:
					case 1981:
						return FindDependencyInCreateRoute((NonterminalToken)first);
					case 1980:
						return FindDependencyInCreateRole((NonterminalToken)first);
					case 1713:
						return FindDependencyInAlterRole((NonterminalToken)first);
					case 1978:
						return FindDependencyInCreateRemoteServiceBinding((NonterminalToken)first);
					case 1710:
						return FindDependencyInAlterRemoteServiceBinding((NonterminalToken)first);
					case 1927:
						return FindDependencyInCreateCertificate((NonterminalToken)first);
					case 1668:
						return FindDependencyInAlterCertificate((NonterminalToken)first);
					case 1826:
						return FindDependencyInCaseFunction((NonterminalToken)first);
					case 1916:
						return FindDependencyInConvertFunction((NonterminalToken)first);
					case 1847:
						return FindDependencyInChangetableFunction((NonterminalToken)first);
					case 2093:
						return FindDependencyInDbccDbReindex((NonterminalToken)first);
					case 2098:
						return FindDependencyInDbccIndexDefrag((NonterminalToken)first);
					case 2085:
						return FindDependencyInDbccCheckConstraints((NonterminalToken)first);
					case 2089:
						return FindDependencyInDbccCheckIdent((NonterminalToken)first);
					case 2090:
						return FindDependencyInDbccCheckTable((NonterminalToken)first);
					case 2091:
						return FindDependencyInDbccCleanTable((NonterminalToken)first);
					case 2108:
						return FindDependencyInDbccShowStatistics((NonterminalToken)first);
					case 2109:
						return FindDependencyInDbccShowContig((NonterminalToken)first);
					case 2120:
						return FindDependencyInDbccUpdateUsage((NonterminalToken)first);
					case 2706:
						return FindDependencyInBeginEndStatement((NonterminalToken)first);
					case 2502:
						return FindDependencyInReceiveStatement((NonterminalToken)first);
					case 2277:
						return FindDependencyInGetConversationGroupStatement((NonterminalToken)first);
					case 2575:
						return FindDependencyInSendStatement((NonterminalToken)first);
					case 2729:
						return FindDependencyInWaitForStatement((NonterminalToken)first);
					case 1806:
						return FindDependencyInBeginDialogConevrsationStatement((NonterminalToken)first);
					case 2413:
					case 1852:
						return FindDependencyInOpenSymmetricKey((NonterminalToken)first);
					case 1778:
						return FindDependencyInBackupCertificate((NonterminalToken)first);
					case 2460:
						return FindDependencyInPrintStatement((NonterminalToken)first);
					case 1937:
					case 1676:
						return FindDependencyInCreateDatabaseEncryptionKeyStatement((NonterminalToken)first);
					case 1647:
						return FindDependencyInSignatureStatement((NonterminalToken)first);
					case 1926:
					case 1667:
						return FindDependencyInCreateBrokerPriority((NonterminalToken)first);
					case 1711:
						return FindDependencyInAlterResourceGovernor((NonterminalToken)first);
					case 2715:
					case 2745:
					case 2499:
						return FindDependencyInUpdateText((NonterminalToken)first);
					case 1694:
					case 1956:
						return FindDependencyInCreateFulltextStopList((NonterminalToken)first);
					case 2134:
					case 2158:
						return FindDependencyInEnableTrigger((NonterminalToken)first);
					case 1984:
						return FindDependencyInCreateSeachPropertyList((NonterminalToken)first);
					case 1716:
						return FindDependencyInAlterSeachPropertyList((NonterminalToken)first);
					case 1721:
					case 1989:
						return FindDependencyInCreateAlterSequence((NonterminalToken)first);
					case 1949:
						return FindDependencyInCreateExternalDataSource((NonterminalToken)first);
					case 1950:
						return FindDependencyInCreateExternalFileFormat((NonterminalToken)first);
					case 1953:
						return FindDependencyInCreateExternalTable((NonterminalToken)first);
					default:
						// With skipping off, 1974/1704, 1942/1681 and 1963/1699 get dedicated
						// handlers, and any other symbol is scanned as a BEGIN/END block starting
						// at root rather than at first.
						if (!skipScanningDropNonessentialClasses)
						{
							switch (first.Symbol.Index)
							{
								case 1974:
								case 1704:
									return FindDependencyInCreateProcedure((NonterminalToken)first);

								case 1942:
								case 1681:
									return FindDependencyInCreateDmlTrigger((NonterminalToken)first);
								case 1963:
								case 1699:
									return FindDependencyInCreateLogonTrigger((NonterminalToken)first);
								default:
									return FindDependencyInBeginEndStatement(root);
							}
						}
						else
						{
							// With skipping on, those kinds get no dedicated handler: root is
							// scanned as a BEGIN/END block, and the technical comment for the name
							// under symbol 2398 is removed.
							DependencyArray depArr = FindDependencyInBeginEndStatement(root);
							if (technicalComments != null)
							{
								Token nameToken = ParsedTreeHelper.FindToken(root, 2398);
								if (nameToken != null)
								{
									technicalComments.RemoveComment(nameToken.Text);
								}
							}
							return depArr;
						}

				}
			}
			// Returned when the operator node has no children.
			return new DependencyArray();
		}

		/// <summary>
		/// Determines if token is fuinction
		/// </summary>
		/// <param name="qualifiedFunction">Token</param>
		/// <returns>Check if function is</returns>
		private static bool IsFunction(NonterminalToken qualifiedFunction)
		{
			// Returns false only when a 2212 node exists and IsTableHintList accepts it; with no
			// 2212 node the token counts as a function.
			Token hint = ParsedTreeHelper.FindToken(qualifiedFunction, 2212);
			if (hint != null)
			{
				if (IsTableHintList(hint) == true)
					return false;
			}
			return true;
		}

		/// <summary>
		/// Determines if root is table hing list
		/// </summary>
		/// <param name="root">Token</param>
		/// <returns>Check if root is table hint list</returns>
		private static bool IsTableHintList(Token root)
		{
			// Collects 2209 nodes beneath root while excluding 2211 subtrees; root must be a
			// NonterminalToken or the cast throws InvalidCastException.
			List<int> exceptions = new List<int>();
			exceptions.Add(2211);

			List<Token> tableHints = ParsedTreeHelper.FindTokens((NonterminalToken)root, 2209, exceptions);
			if (tableHints.Count > 0)
			{
				foreach (NonterminalToken hint in tableHints)
				{
					// A hint counts if its first child has symbol 850 or 1413, or if its whole
					// text is a table hint known to BuildInFunctionsList; one such hint is enough.
					if (hint.Tokens[0].Symbol.Index == 850 
						|| hint.Tokens[0].Symbol.Index == 1413)
					{
						return true;
					}
					if (BuildInFunctionsList.IsTableHint(hint.Text))
						return true;
				}
			}
			// Also returned when no 2209 nodes were collected.
			return false;
		}
		/// <summary>
		/// Determines if all expression is sub query
		/// </summary>
		/// <param name="allExpression">nonterminal token</param>
		/// <returns>Check if all expression is sub query</returns>
		private static bool IsSubQuery(NonterminalToken allExpression)
		{
			// Requires the exact single-child chain 1650, 1636, 2382, 2207, in that order, ending
			// in a 2568 node, the index the dispatcher routes to FindDependencyInQueryExpression.
			List<int> appList = new List<int>();
			appList.Add(1650);
			appList.Add(1636);
			appList.Add(2382);
			appList.Add(2207);
			foreach (int rulesymbol in appList)
			{
				// Any symbol out of order, more than one child, or a null (terminal) child breaks
				// the chain and returns false at once.
				if (allExpression != null &&
					allExpression.Symbol.Index == rulesymbol && allExpression.Tokens.Length == 1)
				{
					allExpression = allExpression.Tokens[0] as NonterminalToken;
				}
				else
				{
					return false;
				}
			}
			// Example: 1650 with one child 1636 with one child 2382 with one child 2207 whose only
			// child is 2568 returns true; ending in any other symbol returns false.
			if (allExpression != null && allExpression.Symbol.Index == 2568)
				return true;
			return false;
		}

		#endregion

		#endregion
	}
}
