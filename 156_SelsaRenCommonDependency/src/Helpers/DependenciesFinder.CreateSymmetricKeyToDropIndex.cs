/*
 * Private methods of the partial DependenciesFinder that each take one statement's parse subtree
 * and return a DependencyArray describing what that statement creates, reads, updates or drops.
 * Each method finds nodes by numeric grammar symbol index through ParsedTreeHelper. Creation
 * statements wrap the first name found in a ParsedObject via CreateParsedObjectWithTehComment and
 * attach Dependency entries built by CreateDependency. Nested clauses are handed to other finder
 * methods such as FindDependencyInQueryExpression or FindDependencyInSqlTypes. Shared instance
 * state includes dataSourceCollector, dbInfo and the selectLevel counter, and the DELETE path must
 * keep the counter and the collector levels paired.
 */
using SelsaRen.Common.GrammarParser;
using SelsaRen.Common.GrammarParser.Tokens;
using System;
using System.Collections.Generic;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Common.Scripting.Types;
using SelsaRen.Common.Dependency.Internal;

namespace SelsaRen.Common.Dependency.Helpers
{
	internal partial class DependenciesFinder
	{
		/// <summary>
		/// Returns an empty array when no 2399 token exists. Otherwise the first 2399 match becomes
		/// the symmetric key, and a second match, if present, is recorded as a securityObject
		/// dependency on a User. The use type is chosen by GetParsedObjectUseType from the root's
		/// symbol index, 2000 and 1733.
		/// </summary>
		private DependencyArray FindDependencyInCreateSymmetricKey(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			List<Token> tokenArray = ParsedTreeHelper.FindTokens(root, 2399, new List<int>());
			if (tokenArray.Count >= 1)
			{
				ParsedObject parsedObject = CreateParsedObjectWithTehComment(tokenArray[0], ItemClass.SymmetricKey, GetParsedObjectUseType(root.Symbol.Index, 2000, 1733));
				if (tokenArray.Count >= 2)
				{
					parsedObject.Dependencies.Add(CreateDependency(tokenArray[1].Text, DependencyType.securityObject, ItemClass.User));
				}
				// Each 2632 subtree is classified by the symbol name of its first child. Any name
				// other than CERTIFICATE, SYMMETRIC or ASYMMETRIC leaves ItemClass.None, and that
				// subtree is then skipped.
				List<Token> tokenArray2 = ParsedTreeHelper.FindTokens(root, 2632, null);
				foreach (NonterminalToken tok2 in tokenArray2)
				{
					if (tok2.Tokens.Length > 0)
					{
						ItemClass itemClass = ItemClass.None;
						switch (tok2.Tokens[0].Symbol.Name)
						{
							case "CERTIFICATE":
								itemClass = ItemClass.Certificate;
								break;
							case "SYMMETRIC":
								itemClass = ItemClass.SymmetricKey;
								break;
							case "ASYMMETRIC":
								itemClass = ItemClass.AsymmetricKey;
								break;
						}
						if (itemClass != ItemClass.None)
						{
							// Only the first 2399 token inside the subtree is used as the
							// referenced object's name.
							Token token2 = ParsedTreeHelper.FindToken(tok2, 2399, false);
							if (token2 != null)
							{
								parsedObject.Dependencies.Add(CreateDependency(token2.Text, DependencyType.createStatement, itemClass));
							}
						}
					}
				}
				dependencyArray.Add(parsedObject);
			}
			return dependencyArray;
		}

		/// <summary>
		/// Needs at least two 2398 tokens: the first is the synonym being created and the second is
		/// its target; with fewer the result is empty.
		/// </summary>
		private DependencyArray FindDependencyInCreateSynonym(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			List<Token> tokenArray = ParsedTreeHelper.FindTokens(root, 2398, new List<int>());
			if (tokenArray.Count >= 2)
			{
				ParsedObject parsedObject = CreateParsedObjectWithTehComment(tokenArray[0], ItemClass.Synonym, ParsedObjectUseType.create);
				// The target's class is the bitwise OR of every class FindParsedObject reports for
				// that name. For example, if it returns Table and View, the dependency carries
				// Table | View; if it returns nothing, the class stays None.
				ItemClass[] itemClasss = FindParsedObject(tokenArray[1].Text, ItemClass.None);
				ItemClass itemClass = ItemClass.None;
				foreach (ItemClass item in itemClasss)
					itemClass = itemClass | item;
				parsedObject.Dependencies.Add(CreateDependency(tokenArray[1].Text, DependencyType.createStatement, itemClass));
				dependencyArray.Add(parsedObject);
			}
			return dependencyArray;
		}

		/// <summary>
		/// Builds the table object from the first 2398 token, then attaches column-list
		/// dependencies, partition-scheme dependencies from the 2409 node, and file-stream
		/// dependencies.
		/// </summary>
		private DependencyArray FindDependencyInCreateTable(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			Token token = ParsedTreeHelper.FindToken(root, 2398, true);
			List<int> tokenIndexToStop = new List<int>();
			tokenIndexToStop.Add(2648);
			if (token != null)
			{
				ParsedObject parsedObject = CreateParsedObjectWithTehComment(token, ItemClass.Table, ParsedObjectUseType.create);
				dependencyArray.Add(parsedObject);

				//Table column types from parentheses with column list
				Token tokenTableColumnList = ParsedTreeHelper.FindToken(root, 2648, false);
				if (tokenTableColumnList != null)
				{
					// Column-list results pass through CopyDependencyWithOutUnknown instead of
					// AddRange, so the collector decides which entries reach the table object.
					dataSourceCollector.CopyDependencyWithOutUnknown(ref parsedObject, FindDependencyInTableColumnList((NonterminalToken)tokenTableColumnList));
				}

				NonterminalToken tokenOn = (NonterminalToken)ParsedTreeHelper.FindToken(root, 2409, false);
				if (tokenOn != null)
				{
					parsedObject.Dependencies.AddRange(FindDependencyInOnPartitionScheme(tokenOn));
				}
				// Collects every 2236 node under the statement, with 2671 and 2662 given as stop
				// indexes. Each match is then read by FindDependencyInFileStreamOnClause.
				List<int> tokenParentIndex = new List<int>();
				tokenParentIndex.Add(2236);
				tokenIndexToStop.Clear();
				tokenIndexToStop.Add(2671);
				tokenIndexToStop.Add(2662);
				List<Token> fileStreamTokenArray = ParsedTreeHelper.FindTokens(root, tokenParentIndex, tokenIndexToStop);
				foreach (NonterminalToken tokKeyValue in fileStreamTokenArray)
				{
					parsedObject.Dependencies.AddRange(FindDependencyInFileStreamOnClause(tokKeyValue));
				}
			}
			return dependencyArray;
		}

		/// <summary>
		/// With exactly two 2398 tokens the statement is handled as a CLR type, and the second name
		/// becomes an Assembly dependency. With one token, or with three or more, it is handled as
		/// a table type.
		/// </summary>
		private DependencyArray FindDependencyInCreateType(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			List<Token> tokenArray = ParsedTreeHelper.FindTokens(root, 2398, new List<int>());
			if (tokenArray.Count >= 1)
			{
				ParsedObject parsedObject = CreateParsedObjectWithTehComment(tokenArray[0], ItemClass.UserType, ParsedObjectUseType.create);
				dependencyArray.Add(parsedObject);
				if (tokenArray.Count == 2) //CLR type
				{
					// CreateObjectRefWithDefault splits the second name into its parsed parts, so
					// the IsParsedSchemaName and IsParsedObjectName checks on the next line can
					// test for a dotted name.
					ObjectRef Ref = dbInfo.CreateObjectRefWithDefault(tokenArray[1].Text);
					if (Ref.IsParsedSchemaName && Ref.IsParsedObjectName) 
						Ref = dbInfo.CreateObjectRefWithDefault(Ref.InternalSchemaName); //In order to remove Schema names and dots from the object name (like dbo.)
					Dependency dependency = CreateDependency(Ref.GetText(), DependencyType.createStatement, ItemClass.Assembly);
					parsedObject.Dependencies.Add(dependency);
				}
				else//Table type
				{
					// The table-type branch reads column data types from the 2616 node and
					// table-definition content from the 2685 node; either node may be absent.
					Token tokenColumns = ParsedTreeHelper.FindToken(root, 2616, false);
					if (tokenColumns != null)
					{
						parsedObject.Dependencies.AddRange(FindDependencyInSqlTypes((NonterminalToken)tokenColumns));
					}
					Token tokenTableType = ParsedTreeHelper.FindToken(root, 2685, false);
					if (tokenTableType != null)
					{
						parsedObject.Dependencies.AddRange(FindDependencyInDeclareTableForFunction((NonterminalToken)tokenTableType));
					}
				}
			}
			return dependencyArray;
		}

		/// <summary>
		/// Proceeds only when one or two 2398 tokens are found; with none, or with three or more,
		/// an empty array is returned. The first token is the user being created.
		/// </summary>
		private DependencyArray FindDependencyInCreateUser(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			List<Token> tokenArray = ParsedTreeHelper.FindTokens(root, 2398, new List<int>());
			if (tokenArray.Count <= 2 && tokenArray.Count >= 1)
			{
				ParsedObject parsedObject = CreateParsedObjectWithTehComment(tokenArray[0], ItemClass.User, ParsedObjectUseType.create);
				dependencyArray.Add(parsedObject);
				NonterminalToken tokenCertificate = (NonterminalToken)ParsedTreeHelper.FindToken(root, 2721);
				if (tokenCertificate != null)
				{
					Token tCertificateName;
					tCertificateName = ParsedTreeHelper.FindToken(tokenCertificate, 2398);
					// The certificate dependency is added only when the 2721 node's second child
					// has symbol index 270. The certificate name is the first 2398 token under
					// that node.
					if (tCertificateName != null && tokenCertificate.Tokens[1].Symbol.Index == 270)
					{
						parsedObject.Dependencies.Add(CreateDependency(tCertificateName.Text, DependencyType.createStatement, ItemClass.Certificate));
					}
				}
			}
			return dependencyArray;
		}

		/// <summary>
		/// The creation position must be saved against parsedObject.ScripterSqlObject before the
		/// body is read. The use type comes from the root index, 2005 and 1743.
		/// </summary>
		private DependencyArray FindDependencyInCreateView(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			Token token = ParsedTreeHelper.FindToken(root, 2398, true);
			if (token != null)
			{
				int create = GetCreatePosition(root);
				ParsedObject parsedObject = CreateParsedObjectWithTehComment(token, ItemClass.View, GetParsedObjectUseType(root.Symbol.Index, 2005, 1743));

				ServerParser.ScriptTools.SavePositionStatement(root, create, parsedObject.ScripterSqlObject);
				// A 2568 query expression is preferred. The 2742 form goes through
				// FindDependencyInWithStatement and is tried only when no 2568 node exists.
				Token tokenQueryExpression = ParsedTreeHelper.FindToken(root, 2568, false);
				if (tokenQueryExpression != null)
				{
					parsedObject.Dependencies.AddRange(FindDependencyInQueryExpression((NonterminalToken)tokenQueryExpression, true));
				}
				else
				{
					tokenQueryExpression = ParsedTreeHelper.FindToken(root, 2742, false);
					if (tokenQueryExpression != null)
					{
						parsedObject.Dependencies.AddRange(FindDependencyInWithStatement((NonterminalToken)tokenQueryExpression));
					}
				}
				dependencyArray.Add(parsedObject);
			}
			return dependencyArray;
		}

		/// <summary>
		/// Takes the first 2398 node as the collection name. Any 2651-free statement body is
		/// ignored, and only the 1651 expression, if present, contributes dependencies, filtered
		/// through CopyDependencyWithOutUnknown.
		/// </summary>
		private DependencyArray FindDependencyInCreateXmlSchemaCollection(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			NonterminalToken token = (NonterminalToken)ParsedTreeHelper.FindToken(root, 2398, false);
			if (token != null)
			{
				ParsedObject parsedObject = CreateParsedObjectWithTehComment(token, ItemClass.XmlSchemaCollection, GetParsedObjectUseType(root.Symbol.Index, 2008, 1745));
				dependencyArray.Add(parsedObject);
				token = (NonterminalToken)ParsedTreeHelper.FindToken(root, 1651, false);
				if (token != null)
				{
					dataSourceCollector.CopyDependencyWithOutUnknown(ref parsedObject, FindDependencyInExpression(token, true));
				}
			}
			return dependencyArray;
		}

		/// <summary>
		/// Passes the first 2568 query expression under the declaration to
		/// FindDependencyInQueryExpression. Returns an empty array when none exists.
		/// </summary>
		private DependencyArray FindDependencyInCursorDeclaration(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			Token token = ParsedTreeHelper.FindToken(root, 2568, false);
			if (token == null)
			{
				token = ParsedTreeHelper.FindToken(root, 2568, false);
			}
			if (token != null)
			{
				dependencyArray.AddRange(FindDependencyInQueryExpression((NonterminalToken)token, true));
			}
			return dependencyArray;
		}
		/// <summary>
		/// Each DBCC handler below reads names from 2104 nodes through GetStringOrIdentifier and
		/// skips a null result. This handler also requires FindParsedObject to know a Table by that
		/// name before it records anything.
		/// </summary>
		private DependencyArray FindDependencyInDbccCheckConstraints(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			Token token = ParsedTreeHelper.FindToken(root, 2104, false);
			if (token != null)
			{
				string tableName = GetStringOrIdentifier((NonterminalToken)token);
				if (tableName != null)
				{
					if (FindParsedObject(tableName, ItemClass.Table).Length > 0)
					{
						dependencyArray.Add(CreateDependency(tableName, DependencyType.dbcc, ItemClass.Table));
					}
				}
			}
			return dependencyArray;
		}

		/// <summary>
		/// Records the first 2104 name as a Table without checking whether such a table is known.
		/// </summary>
		private DependencyArray FindDependencyInDbccCheckIdent(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			Token token = ParsedTreeHelper.FindToken(root, 2104, false);
			if (token != null)
			{
				string table = GetStringOrIdentifier((NonterminalToken)token);
				if (table != null)
				{
					dependencyArray.Add(CreateDependency(table, DependencyType.dbcc, ItemClass.Table));
				}
			}
			return dependencyArray;
		}

		/// <summary>
		/// Same as the handler above, except that CreateDependency receives no item class.
		/// </summary>
		private DependencyArray FindDependencyInDbccCheckTable(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			Token token = ParsedTreeHelper.FindToken(root, 2104, false);
			if (token != null)
			{
				string table = GetStringOrIdentifier((NonterminalToken)token);
				if (table != null)
				{
					dependencyArray.Add(CreateDependency(table, DependencyType.dbcc));
				}
			}
			return dependencyArray;
		}

		/// <summary>
		/// Acts only when exactly two 2104 nodes exist, and it uses the second one; any other count
		/// gives an empty result.
		/// </summary>
		private DependencyArray FindDependencyInDbccCleanTable(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			List<Token> tokenList = ParsedTreeHelper.FindTokens(root, 2104, new List<int>());
			if (tokenList.Count == 2)
			{
				string table = GetStringOrIdentifier((NonterminalToken)tokenList[1]);
				if (table != null)
				{
					dependencyArray.Add(CreateDependency(table, DependencyType.dbcc));
				}
			}
			return dependencyArray;
		}

		/// <summary>
		/// Records the first 2104 name with the Table class.
		/// </summary>
		private DependencyArray FindDependencyInDbccDbReindex(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			Token token = ParsedTreeHelper.FindToken(root, 2104, false);
			if (token != null)
			{
				string table = GetStringOrIdentifier((NonterminalToken)token);
				if (table != null)
				{
					dependencyArray.Add(CreateDependency(table, DependencyType.dbcc, ItemClass.Table));
				}
			}
			return dependencyArray;
		}

		/// <summary>
		/// Acts only when exactly three 2104 nodes exist, and it takes the middle one. For example,
		/// with nodes A, B and C, only B is recorded.
		/// </summary>
		private DependencyArray FindDependencyInDbccIndexDefrag(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			List<Token> tokenList = ParsedTreeHelper.FindTokens(root, 2104, new List<int>());
			if (tokenList.Count == 3)
			{
				string table = GetStringOrIdentifier((NonterminalToken)tokenList[1]);
				if (table != null)
				{
					dependencyArray.Add(CreateDependency(table, DependencyType.dbcc));
				}
			}
			return dependencyArray;
		}

		/// <summary>
		/// Needs at least one 2104 node and uses the first; any extra nodes are ignored.
		/// </summary>
		private DependencyArray FindDependencyInDbccShowContig(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			List<Token> tokenList = ParsedTreeHelper.FindTokens(root, 2104, new List<int>());
			if (tokenList.Count >= 1)
			{
				string table = GetStringOrIdentifier((NonterminalToken)tokenList[0]);
				if (table != null)
				{
					dependencyArray.Add(CreateDependency(table, DependencyType.dbcc));
				}
			}
			return dependencyArray;
		}

		/// <summary>
		/// Acts only when exactly two 2104 nodes exist, and records the first one as a Table; the
		/// second is not used.
		/// </summary>
		private DependencyArray FindDependencyInDbccShowStatistics(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			List<Token> tokenList = ParsedTreeHelper.FindTokens(root, 2104, new List<int>());
			if (tokenList.Count == 2)
			{
				string table = GetStringOrIdentifier((NonterminalToken)tokenList[0]);
				if (table != null)
				{
					dependencyArray.Add(CreateDependency(table, DependencyType.dbcc, ItemClass.Table));
				}
			}
			return dependencyArray;
		}

		/// <summary>
		/// Needs more than one 2104 node and records the second; with a single node nothing is
		/// returned.
		/// </summary>
		private DependencyArray FindDependencyInDbccUpdateUsage(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			List<Token> tokenList = ParsedTreeHelper.FindTokens(root, 2104, new List<int>());
			if (tokenList.Count > 1)
			{
				string table = GetStringOrIdentifier((NonterminalToken)tokenList[1]);
				if (table != null)
				{
					dependencyArray.Add(CreateDependency(table, DependencyType.dbcc));
				}
			}
			return dependencyArray;
		}

		/// <summary>
		/// For each 2568 query expression found above the 2010 stop index, collects its
		/// dependencies. If it has a non-recursive 2242 child, the columns listed there are
		/// arranged against those dependencies.
		/// </summary>
		private DependencyArray FindDependencyInDeclareCursorStatement(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			List<Int32> tokenIndexToStop = new List<Int32>();
			tokenIndexToStop.Add(2010);
			List<Int32> tokenParentIndex = new List<Int32>();
			tokenParentIndex.Add(2568);
			//Find all tokens with index 2568
			List<Token> tokenArr = ParsedTreeHelper.FindTokens(root, tokenParentIndex, tokenIndexToStop);
			if (tokenArr != null)
			{
				foreach (Token item in tokenArr)
				{
					if (item != null && item.Symbol.Index == 2568)
					{
						dependencyArray.AddRange(FindDependencyInQueryExpression((NonterminalToken)item, true));
						//checking if query expression contain any select token with into clause
						Token tokenLevel = item.AsNonterminal.FindTokenNonRecursive(new int[] { 2242 });
						if (tokenLevel != null)
						{
							// A nonterminal 2242 child that is empty is ignored, so no columns are
							// arranged for it.
							if (!tokenLevel.IsNonterminal || !tokenLevel.AsNonterminal.Empty)
							{
								// The stop list is reused here. From this point on it holds only
								// 2402, which does not affect the outer search because that search
								// has already returned.
								tokenIndexToStop.Clear();
								tokenIndexToStop.Add(2402);
								List<Token> tokenList = ParsedTreeHelper.FindTokens(tokenLevel as NonterminalToken, 2398, tokenIndexToStop);
								if (tokenList != null)
								{
									// The collector knows the accumulated dependencies as data
									// sources only between AddDataSources and RemoveDataSources,
									// so ArrangeColumn must run inside that window. Because
									// dependencyArray accumulates across iterations, entries from
									// earlier query expressions are included too.
									dataSourceCollector.AddDataSources(dependencyArray);
									//It's has list of all columns that are need to be add in a data source
									if (tokenList.Count > 0)
									{
										foreach (Token diskStatementToken in tokenList)
										{
											dataSourceCollector.ArrangeColumn(dbInfo.CreateObjectRefWithDefault(diskStatementToken.Text));
										}
									}
									else
									{
										//Need to add all columns in a data sources, the table that'is used to fill cursor
										dataSourceCollector.ArrangeColumn(dbInfo.CreateObjectRefWithDefault("*"));
									}
									dataSourceCollector.RemoveDataSources(dependencyArray);
								}
							}
						}
					}
				}
			}
			return dependencyArray;
		}

		/// <summary>
		/// Gathers 2616, 2685 and 1650 nodes with 2126 and 2125 as stop indexes. It then dispatches
		/// each node by symbol index, and any other index is ignored.
		/// </summary>
		private DependencyArray FindDependencyInDeclareStatement(NonterminalToken root)
		{
			DependencyArray dependencyArray = new DependencyArray();
			List<int> tokenIndexToStop = new List<int>();
			tokenIndexToStop.Add(2126);
			tokenIndexToStop.Add(2125);

			List<int> tokenParentIndex = new List<int>();
			tokenParentIndex.Add(2616);
			tokenParentIndex.Add(2685);
			tokenParentIndex.Add(1650);
			//Find all tokens with indexes 2616, 2685, 1650
			List<Token> tokenArr = ParsedTreeHelper.FindTokens(root, tokenParentIndex, tokenIndexToStop);
			foreach (NonterminalToken token in tokenArr)
			{
				int index = token.Symbol.Index;
				switch (index)
				{
					case 2616:
						dependencyArray.AddRange(FindDependencyInSqlTypes(token));
						break;
					case 2685:
						dependencyArray.AddRange(FindDependencyInDeclareTableForFunction(token));
						break;
					case 1650:
						// Inside a 1650 item, 2387 nodes go to
						// FindDependencyInNextValueForFunction and 2476 nodes go to
						// FindDependencyInQualifiedFunction.
						var tokenDeclStatementItemArr = token.FindTokens(new int[] { 2387, 2476 }, null, null);
						foreach (NonterminalToken tokenDeclStatementItem in tokenDeclStatementItemArr)
						{
							int index2 = tokenDeclStatementItem.Symbol.Index;
							switch (index2)
							{
								case 2387:
									dependencyArray.AddRange(FindDependencyInNextValueForFunction(tokenDeclStatementItem));
									break;
								case 2476:
									dependencyArray.AddRange(FindDependencyInQualifiedFunction(tokenDeclStatementItem));
									break;
							}
						}
						break;
				}
			}
			return dependencyArray;
		}

		/// <summary>
		/// Walks every 2684 definition below tableToken, stopping at 2685, and reads three optional
		/// parts of each one. These are a 2644 column definition, a 1895 computed column and a 2652
		/// table-level check.
		/// </summary>
		private DependencyArray FindDependencyInDeclareTableForFunction(NonterminalToken tableToken)
		{
			DependencyArray dependencyArray = new DependencyArray();
			List<Int32> tokenIndexToStop = new List<Int32>();
			tokenIndexToStop.Add(2685);
			foreach (NonterminalToken token in ParsedTreeHelper.FindTokens(tableToken, 2684, tokenIndexToStop))
			{
				//Columns from parentheses with column list
				NonterminalToken tokenCollumnh = (NonterminalToken)ParsedTreeHelper.FindToken(token, 2644, false);
				if (tokenCollumnh != null)
				{
					// Column data types come from the first 2616 node inside the column
					// definition.
					NonterminalToken tokenCollumShema = (NonterminalToken)ParsedTreeHelper.FindToken(tokenCollumnh, 2616, false);

					if (tokenCollumShema != null)
					{
						dependencyArray.AddRange(FindDependencyInSqlTypes(tokenCollumShema));
					}
					// Check constraints on the column are found as 1907 nodes, with 1857 and 1856
					// as stops. Clearing the shared list is safe here because the outer 2684
					// search has already produced its result.
					tokenIndexToStop.Clear();
					tokenIndexToStop.Add(1857);
					tokenIndexToStop.Add(1856);
					foreach (NonterminalToken tokenColumenColumnst in ParsedTreeHelper.FindTokens(tokenCollumnh, 1907, tokenIndexToStop))
					{
						dataSourceCollector.CopyDependencyWithOutUnknown(ref dependencyArray,
							FindDependencyInConstraintCheck(tokenColumenColumnst));
					}
				}
				//"Computed" columns
				tokenCollumnh = (NonterminalToken)ParsedTreeHelper.FindToken(token, 1895, false);
				if (tokenCollumnh != null)
				{
					dataSourceCollector.CopyDependencyWithOutUnknown(ref dependencyArray,
							FindDependencyInComputedColumnForTable(tokenCollumnh, true));
				}
				//Check constraint on table
				tokenCollumnh = (NonterminalToken)ParsedTreeHelper.FindToken(token, 2652, false);
				if (tokenCollumnh != null)
				{
					// Only the first 1907 node under a 2652 node is read.
					NonterminalToken tokenCollumnShema = (NonterminalToken)ParsedTreeHelper.FindToken(tokenCollumnh, 1907, false);
					if (tokenCollumnShema != null)
					{
						dataSourceCollector.CopyDependencyWithOutUnknown(ref dependencyArray,
							FindDependencyInConstraintCheck(tokenCollumnShema));
					}
				}
			}
			return dependencyArray;
		}

		/// <summary>
		/// Raises selectLevel and adds a collector level on entry. Both are undone only at the
		/// single exit, so any new early return must also decrement selectLevel and call
		/// RemoveLevel. Dependencies come from FROM, the deleted target, WHERE, Top and Output.
		/// </summary>
		private DependencyArray FindDependencyInDelete(NonterminalToken deleteStatement)
		{
			long level = (++selectLevel);
			dataSourceCollector.AddLevel();
			DependencyArray temp = new DependencyArray();
			//Add FROM
			NonterminalToken tokenDeletedFrom = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement, 2328, false);
			Dependency itemForUpdate = null;
			NonterminalToken from = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement, 2709, false);
			if (from != null)
			{
				// FROM sources are collected first, so the target lookup below can match entries
				// already in temp.
				dataSourceCollector.CopyDependencyWithArrange(ref temp, FindDependencyInFrom(from));
				if (tokenDeletedFrom != null)
				{
					//Who is updated
					foreach (Dependency dependency in FindAllObjectName(tokenDeletedFrom))
					{
						if (dependency.DependencyType == DependencyType.select)
						{
							itemForUpdate = FindByAlias(temp, dependency, level);
							if (itemForUpdate == null)
							{
								dependency.Level = level;
								itemForUpdate = dependency;
								dataSourceCollector.AddDataSource(temp.Add(dependency));
							}
							itemForUpdate.DependencyType = DependencyType.update;
							break;
						}
					}
				}
				//Add where
				dataSourceCollector.CopyDependencyWithArrange(ref temp, FindDependencyInWhere(from));
			}
			else if (tokenDeletedFrom != null)
			{
				//Who is updated
				foreach (Dependency dependency in FindAllObjectName(tokenDeletedFrom))
				{
					if (dependency.DependencyType == DependencyType.select)
					{
						temp.Add(dependency);
						itemForUpdate = dependency;
						itemForUpdate.DependencyType = DependencyType.update;
						break;
					}
				}
			}
			//Add Top
			NonterminalToken tableRevisionAudit = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement, 2327, false);
			if (tableRevisionAudit != null)
			{
				// Top dependencies are added as they are, without column arrangement.
				foreach (Dependency item in FindDependencyInTop(tableRevisionAudit))
				{
					temp.Add(item);
				}
			}
			//Add Output
			NonterminalToken output = (NonterminalToken)ParsedTreeHelper.FindToken(deleteStatement, 2435, false);
			if (output != null)
			{
				// itemForUpdate is passed to the Output handler so that it can relate output to
				// the deleted object. It is still null when no target was found.
				dataSourceCollector.CopyDependencyWithArrange(ref temp, FindDependencyInOutput(output, itemForUpdate));
			}
			this.selectLevel--;
			dataSourceCollector.RemoveLevel((int)level);
			// RemoveFailColumn runs after the level has been removed and works on the final
			// collected array.
			dataSourceCollector.RemoveFailColumn(temp);
			return temp;
		}

		private DependencyArray FindDependencyInDisableTable_HelpChangeDataCapture(IList<Token> parameters)
		{
			DependencyArray temp = new DependencyArray();
			if (parameters.Count >= 2)
			{
				Token param = GetParameterByNameOrIndex(parameters, "@source_name", 1);
				if (param != null)
				{
					string tableName = GetStringOrObjectNameFromExpression((NonterminalToken)param, false);
					if (tableName != string.Empty)
					{
						Dependency item = CreateDependency(tableName, DependencyType.execute, ItemClass.Table);
						if (item != null)
						{
							param = GetParameterByNameOrIndex(parameters, "@source_schema", 0);
							if (param != null)
							{
								string schemaName = GetStringOrObjectNameFromExpression((NonterminalToken)param, false);
								if (schemaName != string.Empty)
								{
									item.SchemaName = schemaName;
									temp.Add(item);
								}
							}
						}
					}
				}
			}
			return temp;
		}
		/// <summary>
		/// Handles each 2149 drop item separately. When it holds at least two 2398 names, the
		/// second becomes a drop dependency classed Table | View, and its 2141 options may add a
		/// partition scheme, columns or file-stream dependencies.
		/// </summary>
		private DependencyArray FindDependencyInDropIndexStatement(NonterminalToken dropIndex)
		{
			DependencyArray dependencyArray = new DependencyArray();
			List<int> tokenParentIndex = new List<int>();
			tokenParentIndex.Add(2149);
			foreach (Token tokenIndex in ParsedTreeHelper.FindTokens(dropIndex, tokenParentIndex, null, tokenParentIndex))
			{
				Dependency dependencyIndex = null;
				List<Token> tokenArray = ParsedTreeHelper.FindTokens((NonterminalToken)tokenIndex, 2398, new List<int>());
				if (tokenArray.Count >= 2)
				{
					dependencyIndex = CreateDependency(tokenArray[1].Text, DependencyType.drop, ItemClass.Table | ItemClass.View);
				}
				// The list that was passed to the outer search is reused for 2141. Its evaluated
				// result is not affected, but after the first item the list no longer holds 2149.
				tokenParentIndex.Clear();
				tokenParentIndex.Add(2141);
				foreach (NonterminalToken tokenDrop in ParsedTreeHelper.FindTokens((NonterminalToken)tokenIndex, tokenParentIndex, null, tokenParentIndex))
				{
					// A MOVE option is treated as a partition scheme only when it has more than
					// four children and the fourth one is "(". The scheme name is then taken from
					// the third child.
					if (tokenDrop.Tokens[0].Symbol.Name.Equals("MOVE") && tokenDrop.Tokens.Length > 4 && tokenDrop.Tokens[3].Symbol.Name.Equals("("))
					{
						// Get partition scheme name
						string partitionNameOrString = GetNameObject(tokenDrop.Tokens[2].Text);
						if (!string.IsNullOrEmpty(partitionNameOrString))
						{
							dependencyArray.Add(CreateDependency(partitionNameOrString, DependencyType.drop, ItemClass.PartitionScheme));
						}
						if (dependencyIndex != null)
						{
							// Columns inside the parentheses, found through the 2402 list, are
							// attached to the dropped object's dependency. This happens only when
							// that dependency was created.
							Token tokenIdentifierList = ParsedTreeHelper.FindToken(tokenDrop, 2402, false);
							if (tokenIdentifierList != null)
							{
								foreach (Token columnToken in ParsedTreeHelper.FindTokens((NonterminalToken)tokenIdentifierList, 2398, null, null))
								{
									dependencyIndex.Columns.Add(dbInfo.CreateColumnDependency(columnToken.Text));
								}
							}
						}
					}
					else if (tokenDrop.Tokens[0].Symbol.Index == 2236)
					{
						dependencyArray.AddRange(FindDependencyInFileStreamOnClause((NonterminalToken)tokenDrop.Tokens[0]));
					}
				}
				dependencyArray.Add(dependencyIndex);
			}
			return dependencyArray;
		}
	}
}
