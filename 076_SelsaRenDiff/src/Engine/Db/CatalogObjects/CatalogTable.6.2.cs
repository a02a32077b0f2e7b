using System;
using System.Collections;
using System.IO;
using System.Linq;
using SelsaRen.Common.Scripting;
using SelsaRen.Diff.Engine.Comments;
using SelsaRen.Diff.Engine.Helper;
using Sql2008Table = SelsaRen.Common.Scripting.Sql2008Table;
using Sql2016Table = SelsaRen.Common.Scripting.Sql2016Table;

namespace SelsaRen.Diff.Engine.Db.CatalogObjects
{
	/// <summary>
	/// Catalog object for Table
	/// </summary>
	public sealed partial class CatalogTable : CatalogObject
	{
		/// <summary>
		/// Pairs columns in passes of falling priority: user rule, equal name, similar name with
		/// equal type, similar name with compatible type, equal position with equal type, then a
		/// case-insensitive similar pass. A pass takes only columns not yet Matched, and each
		/// column takes the first free partner, so an earlier pass always wins.
		/// </summary>
		void MatchColumns()
		{
			if (SourceObject == null || DestinationObject == null)
				return;

			//user matching
			if (AdditionalColumnsMapping != null)
			{
				foreach (SqlColumn column1 in Table1.Columns)
				{
					foreach (SqlColumn column2 in Table2.Columns)
					{
						//if not matched ...
						if (!column2.Matched && AdditionalColumnsMapping(column1, column2))
						{
							CreateInstanceOfMatchedColumn(column1, column2);
							break;
						}
					}
				}
			}

			//try to match by the names
			foreach (SqlColumn column1 in Table1.Columns)
			{
				foreach (SqlColumn column2 in Table2.Columns)
				{
					//if not matched ...
					if (!column2.Matched
						&& CurrentProject.CaseOptedEqualNames(column1.Name, column2.Name))
					{
						CreateInstanceOfMatchedColumn(column1, column2);
						break;
					}
				}
			}

			//match with name's similarity and identical type
			foreach (SqlColumn column1 in Table1.Columns)
			{
				if (!column1.Matched)
				{
					foreach (SqlColumn column2 in Table2.Columns)
					{
						if (!column2.Matched
							&& NamesAreSimilar(column1.Name, column2.Name)
							&& ComparisonHelper.IsTypeDefsEqual(column1, column2))
						{
							CreateInstanceOfMatchedColumn(column1, column2);
							break;
						}
					}
				}
			}

			//match with name's similarity and cast-able  type
			foreach (SqlColumn column1 in Table1.Columns)
			{
				if (!column1.Matched)
				{
					foreach (SqlColumn column2 in Table2.Columns)
					{
						if (!column2.Matched
							&& NamesAreSimilar(column1.Name, column2.Name)
							&& SqlColumn.AreTypesCompatible(column1, column2))
						{
							CreateInstanceOfMatchedColumn(column1, column2);
							break;
						}
					}
				}
			}

			//try to match identical types
			var counter = 0;
			// counter and counter2 are ordinal positions over all columns, matched or not. Only
			// the third column of Table1 can pair with the third column of Table2, and only if
			// their type definitions are equal.
			foreach (SqlColumn column1 in Table1.Columns)
			{
				if (!column1.Matched)
				{
					var counter2 = 0;
					foreach (SqlColumn column2 in Table2.Columns)
					{
						if (!column2.Matched
							&& counter == counter2
							&& ComparisonHelper.IsTypeDefsEqual(column1, column2))
						{
							CreateInstanceOfMatchedColumn(column1, column2);
							break;
						}
						counter2++;
					}
				}
				// This increments even for matched columns, so positions stay the original
				// ordinals.
				counter++;
			}

			//try similar matching while not ' IgnoreCaseInNames '
			if (CurrentProject.Options.IgnoreCaseInNames == false)
			{
				// This is switched on for one pass only, so similarity and equality ignore case.
				// It is set back to false because this branch runs only when it was false.
				CurrentProject.Options.IgnoreCaseInNames = true;

				//match with name's similarity and identical type
				foreach (SqlColumn column1 in Table1.Columns)
				{
					if (!column1.Matched)
					{
						foreach (SqlColumn column2 in Table2.Columns)
						{
							if (!column2.Matched
								&& NamesAreSimilar(column1.Name, column2.Name)
								&& ComparisonHelper.IsTypeDefsEqual(column1, column2))
							{
								CreateInstanceOfMatchedColumn(column1, column2);
								break;
							}
						}
					}
				}

				CurrentProject.Options.IgnoreCaseInNames = false;
			}

			//add not matched columns
			foreach (SqlColumn column1 in Table1.Columns)
			{
				if (!column1.Matched)
				{
					CreateInstanceOfMatchedColumn(column1, null);
				}
			}
			foreach (SqlColumn column2 in Table2.Columns)
			{
				if (!column2.Matched)
				{
					CreateInstanceOfMatchedColumn(null, column2);
				}
			}

			// This stays true only when every two-sided pair has ordinally equal names. A pair
			// "Id"/"ID" clears it and ends the loop.
			ColumnsMatchedByDefault = true;
			foreach (MatchedColumns column in MatchedColumns.Values)
			{
				if (column.InBoth && string.CompareOrdinal(column.Column1.Name, column.Column2.Name) != 0)
				{
					ColumnsMatchedByDefault = false;
					return;
				}
			}
		}

		/// <summary>
		/// With AssociateSimilar, names count as similar when their score reaches
		/// DegreeOfSimilarity. Otherwise only names equal under the case option count.
		/// </summary>
		bool NamesAreSimilar(string name1, string name2)
		{
			if (CurrentProject.Options.AssociateSimilar)
			{
				return SimilarStrings.IndistinctMatching(name1, name2) >= CurrentProject.Options.DegreeOfSimilarity;
			}
			else
			{
				return (CurrentProject.CaseOptedEqualNames(name1, name2));
			}
		}

		/// <summary>
		/// This compares only native type names, so a length or precision change alone needs no
		/// cast.
		/// </summary>
		static bool NeedToCastColumn(MatchedColumns column)
		{
			if (column.ColumnDestination.NativeTypeName != column.ColumnSource.NativeTypeName)
				return true;
			return false;
		}

		/// <summary>
		/// Adds the data-loss warnings for rebuilding the table. Not-null warnings can be added for
		/// several columns, and they suppress every other reason. After that, at most one reason is
		/// reported, taken in the order below, with TableDataLoss as the fallback. The XML-schema
		/// step does not return and falls through.
		/// </summary>
		void ProduceWarningForFullRecreating()
		{
			bool aleadyHasTheAddNotNullColumnWarning = false;
			foreach (MatchedColumns column in MatchedColumns.Values)
			{
				//add not null column without default - instant error
				if ((column.InSourceOnly || (column.InBoth && column.ColumnDestination.IsNullable))
					&& !column.ColumnSource.IsIdentity && !column.ColumnSource.IsComputed
					&& (!column.ColumnSource.IsNullable && column.ColumnSource.DefaultConstraint == null
					&& column.ColumnSource.DefaultId <= 0))
				{
					CurrentProject.Warnings.Add(WarningType.AddNotNullColumnWithoutDefault, column.ColumnSource.Name,
					   QualifiedNameSource, TableSource);
					aleadyHasTheAddNotNullColumnWarning = true;
				}
			}

			if (aleadyHasTheAddNotNullColumnWarning)
				return;

			if (DiffFilegroups)
			{
				CurrentProject.Warnings.Add(WarningType.AlteringFilegroup, TableDestination.QualifiedName, Table1);
				return;
			}
			if (DiffAnsi)
			{
				CurrentProject.Warnings.Add(WarningType.TableDataLoss, Table1.Name, Table1);
				return;
			}
			if (DiffIdentities)
			{
				CurrentProject.Warnings.Add(WarningType.AlteringIdentity,
					TableDestination.IdentityColumn != null
					? TableDestination.IdentityColumn.Name : TableSource.IdentityColumn.Name,
					TableDestination.QualifiedName, TableDestination);
				return;
			}
			if (DiffXmlSchemasInColumns)
			{
				foreach (MatchedColumns column in MatchedColumns.Values)
				{
					// Only these column objects carry an XML collection. A pair present on both
					// sides warns when the collection names differ.
					var column2008src = column.ColumnSource as Sql2005Column;
					var column2008dst = column.ColumnDestination as Sql2005Column;
					//was XML Schema collection changed?
					if (column.InBoth && (column2008src != null && column2008dst != null &&
						//check xml collections
						column2008src.XmlCollectionName != column2008dst.XmlCollectionName))
					{
						CurrentProject.Warnings.Add(
							WarningType.CannotAlterColumnWithXmlSchema,
							SelsaRen.Diff.Engine.Helper.SqlHelper.SquareQuoted(column2008dst.Name),
							column2008dst.Parent.QualifiedName,
							column2008dst.Parent as SqlObject);
					}
				}
			}
			if (HasColumnsToRecreate)
			{
				foreach (MatchedColumns column in MatchedColumns.Values)
				{
					// Drop together with Create means the column is rebuilt. Columns also flagged
					// Computed get no data-loss warning.
					if (column.TypeOfChanging.CheckBit(TypeOfChange.Drop) && column.TypeOfChanging.CheckBit(TypeOfChange.Create))
					{
						if (!column.TypeOfChanging.CheckBit(TypeOfChange.Computed))
						{
							CurrentProject.Warnings.Add(
								WarningType.ColumnDataLoss,
								column.ColumnDestination.Parent.QualifiedName, SelsaRen.Diff.Engine.Helper.SqlHelper.SquareQuoted(column.ColumnDestination.Name),
								column.ColumnDestination.Parent as SqlObject);
						}
					}
				}
				return;
			}
			if (!CurrentProject.Options.IgnoreColumnOrders)
			{
				if (ColumnOrderChanged && DiffColumns ||
					HasComputedColumnsToCreate)
				{
					CurrentProject.Warnings.Add(
						WarningType.ColumnOrderChanged,
						TableDestination.QualifiedName,
						TableDestination);
					return;
				}
			}
			CurrentProject.Warnings.Add(WarningType.TableDataLoss, Table1.Name, Table1);
		}

		/// <summary>
		/// Warns about value changes when a column present on both sides is altered. One-sided
		/// pairs are skipped.
		/// </summary>
		void ProduceWarningsForAlteringColumn(MatchedColumns mcl)
		{
			if (mcl.ColumnSource == null || mcl.ColumnDestination == null)
				return;

			// Existing NULLs in the destination cannot satisfy the NOT NULL coming from the
			// source.
			if (!mcl.ColumnSource.IsNullable && mcl.ColumnDestination.IsNullable)
			{
				CurrentProject.Warnings.Add(WarningType.ChangingToNotNull,
					mcl.ColumnDestination.Name, TableDestination.QualifiedName,
					TableDestination);
			}

			//lower precision
			bool ppcol = false;
			if (mcl.ColumnSource.Precision != mcl.ColumnDestination.Precision)
			{
				if (mcl.ColumnSource.ClassOfThisNativeType == ClassOfNativeType.Numeric)
				{
					CurrentProject.Warnings.Add(WarningType.ChangingPrecision,
						mcl.ColumnDestination.Name, TableDestination.QualifiedName,
						TableDestination);
					// ppcol keeps a scale change from adding a second ChangingPrecision warning.
					// decimal(10,2) to decimal(8,3) gives one warning.
					ppcol = true;
				}
				else if (mcl.ColumnSource.ClassOfThisNativeType == ClassOfNativeType.NonNumeric &&
						  mcl.ColumnDestination.Precision > mcl.ColumnSource.Precision)
				{
					CurrentProject.Warnings.Add(WarningType.ColumnTruncating,
						mcl.ColumnDestination.Name, TableDestination.QualifiedName,
						TableDestination);
				}
			}
			//lower scale
			if (mcl.ColumnSource.Scale != mcl.ColumnDestination.Scale &&
				mcl.ColumnSource.ClassOfThisNativeType == ClassOfNativeType.Numeric && !ppcol)
			{
				CurrentProject.Warnings.Add(WarningType.ChangingPrecision,
					mcl.ColumnDestination.Name, TableDestination.QualifiedName, TableDestination);
			}

			//altered usertype
			if (mcl.ColumnSource.HasUserType == false && mcl.ColumnDestination.HasUserType == true)
			{
				CurrentProject.Warnings.Add(WarningType.AlteringUserTypeToBuiltIn,
					mcl.ColumnDestination.Name, TableDestination.Name, TableDestination);
			}
			if (mcl.ColumnSource.HasUserType == true && mcl.ColumnDestination.HasUserType == false)
			{
				CurrentProject.Warnings.Add(WarningType.AlteringBuiltInTypeToUser,
								mcl.ColumnDestination.Name, TableDestination.Name,
								TableDestination);
			}
		}

		/// <summary>
		/// For a memory-optimized destination, only rules, defaults and permissions are scripted.
		/// Keys, change tracking, indexes, statistics and fulltext indexes are skipped.
		/// </summary>
		static void ScriptCreateAdditional(SqlTable t, CatalogTable tCatalog, StreamWriter script,
			bool destIsMemoryOptim)
		{
			if (!destIsMemoryOptim)
			{
				// The primary key is scripted here only below 120, and never for -120.
				if ((int)t.Formater.Options.ScriptCompatibility < 120 && (int)t.Formater.Options.ScriptCompatibility != -120)
				{
					t.ScriptCreatePrimaryKey(script);
				}

				var sourceTable = tCatalog.TableSource as Sql2008Table;
				var destinationTable = tCatalog.TableDestination as Sql2008Table;
				// Change tracking needs both sides as Sql2008Table and a compatibility of at least
				// 105.
				if (sourceTable != null && destinationTable != null &&
					 (int)sourceTable.Formater.Options.ScriptCompatibility >= 105 &&
					 sourceTable.ChangeTrackingEnabled &&
					 !sourceTable.Formater.Options.IgnoreChangeTracking)
				{
					tCatalog.EnableChangeTracking(script, sourceTable, destinationTable);
				}

				if ((int)t.Formater.Options.ScriptCompatibility < 90)
				{
					t.ScriptCreateUniques(script);
				}
				t.ScriptCreateIndexes(script);
				t.ScriptCreateStatistics(script);
				t.ScriptCreateFulltextIndexes(script);
			}
			t.ScriptCreateBoundRules(script);
			t.ScriptCreateBoundDefaults(script);
			t.ScriptCreatePermissions(script);
		}

		/// <summary>
		/// SQL Server refuses to drop a system-versioned table, so versioning is switched off
		/// first. The history table is then dropped before the table itself.
		/// </summary>
		void ScriptDrop(SqlTable t, StreamWriter script)
		{
			var t2016 = t as Sql2016Table;
			if (t2016 != null && t2016.IsSystemVersioned)
			{
				script.Write("ALTER TABLE {0} SET(SYSTEM_VERSIONING = OFF){1}", t.QualifiedName, t.Formater.Delimiter);
				if (t2016.HistoryTable != null)
					t2016.HistoryTable.ScriptDrop(script);
			}
			t.ScriptDrop(script);
		}

		/// <summary>
		/// Buffers the drop script in memory with the project's script encoding. It flushes and
		/// rewinds before reading.
		/// </summary>
		void ScriptDrop(SqlTable t, out string script)
		{
			script = string.Empty;
			MemoryStream mstream = new MemoryStream();
			StreamWriter swr = new StreamWriter(mstream, t.Formater.Options.ScriptEncoding);
			ScriptDrop(t, swr);
			swr.Flush();
			mstream.Seek((long)0, SeekOrigin.Begin);
			ScriptFormatProvider.MemoryStreamToString(mstream, out script);
			swr.Close();
		}
		/// <summary>
		/// Handles a foreign key on the destination that targets a key of this table. It drops the
		/// key into before when the key vanishes or changes. It recreates the key into after only
		/// when the source still has the key.
		/// </summary>
		void ScriptReference(SqlReference reference, StreamWriter before, StreamWriter after)
		{
			SqlTable td = TableDestination;
			SqlTable ts = TableSource;
			if (
				!CurrentProject.Options.IgnorePrimaryKeys &&
				td != null && td.PrimaryKey != null &&
				td.PrimaryKey.Id == reference.RefKeyId
				)
			{
				//reference is primary key
				if (ts == null || ts.PrimaryKey == null || DiffPrimaryKeys ||
					checkIndexedConstraint(td.PrimaryKey))
				{
					reference.ScriptDrop(before);
				}
				if (ts != null && ts.PrimaryKey != null)
				{
					if (DiffPrimaryKeys || checkIndexedConstraint(td.PrimaryKey))
					{
						// The PK case recreates the key only when the source table holds a
						// matching reference.
						foreach (SqlReference refer in ts.References)
						{
							if (reference.Matches(refer))
							{
								reference.ScriptCreate(after);
								break;
							}
						}
					}
				}
			}
			else
			{
				//reference is unique or index
				foreach (MatchedTablesSubobjects match in MatchedUniques.Values)
				{
					if (match.InDestination)
					{
						var destUni = match.SubObjDestination as SqlIndexedConstraint;
						if (destUni != null && destUni.Id == reference.RefKeyId)
						{
							bool differents = match.Different || checkIndexedConstraint(destUni);
							if (match.InDestinationOnly || differents)
							{
								reference.ScriptDrop(before);
							}
							if (match.InSource && differents)
							{
								reference.ScriptCreate(after);
							}
							// The first unique that owns the key ends the search, so indexes are
							// not checked.
							return;
						}
					}
				}
				foreach (MatchedTablesSubobjects match in MatchedIndexes.Values)
				{
					if (match.InDestination)
					{
						var destUni = match.SubObjDestination as SqlIndexedConstraint;
						if (destUni != null && destUni.Id == reference.RefKeyId)
						{
							bool differents = match.Different || checkIndexedConstraint(destUni);
							if (match.InDestinationOnly || differents)
							{
								reference.ScriptDrop(before);
							}
							if (match.InSource && differents)
							{
								reference.ScriptCreate(after);
							}
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Same rules as the stream version, but the actions are queued. A reference found only in
		/// the destination is recreated from its destination definition.
		/// </summary>
		void ScriptReference(SqlReference destReference, ScriptActionsList before, ScriptActionsList after)
		{
			SqlReference sourceReference = null;
			MatchedTablesSubobjects match = GetMatchedSubObjectBySqlSubObject(destReference, MatchedReferences);
			if (match != null)
			{
				if (match.InSource)
				{
					sourceReference = match.SubObjSource as SqlReference;
				}
				else
				{
					sourceReference = match.SubObjDestination as SqlReference;
				}
			}
			SqlTable td = TableDestination;
			SqlTable ts = TableSource;
			if (
				!CurrentProject.Options.IgnorePrimaryKeys &&
				td != null && td.PrimaryKey != null &&
				td.PrimaryKey.Id == destReference.RefKeyId && match.InDestination
				)
			{
				//reference is primary key
				if (ts == null || ts.PrimaryKey == null || DiffPrimaryKeys ||
					checkIndexedConstraint(td.PrimaryKey))
				{
					before.AddScriptAction(
						this,
						destReference.Parent as SqlObject,
						destReference,
						ScriptActionType.Delete);
				}
				if (ts != null && ts.PrimaryKey != null)
				{
					if (DiffPrimaryKeys || checkIndexedConstraint(td.PrimaryKey))
					{
						after.AddScriptAction(
							this,
							destReference.Parent as SqlObject,
							sourceReference ?? destReference,
							ScriptActionType.Create);
					}
				}
			}
			else
			{
				//reference is unique or index
				foreach (MatchedTablesSubobjects m in MatchedUniques.Values)
				{
					if (m.InDestination)
					{
						var destUni = m.SubObjDestination as SqlIndexedConstraint;
						if (destUni != null && destUni.Id == destReference.RefKeyId)
						{
							bool differents = m.Different || checkIndexedConstraint(destUni);
							if (m.InDestinationOnly || differents)
							{
								before.AddScriptAction(this, destReference.Parent as SqlObject,
									destReference, ScriptActionType.Delete);
							}

							if (m.InSource && differents)
							{
								after.AddScriptAction(this, destReference.Parent as SqlObject,
									sourceReference ?? destReference, ScriptActionType.Create);
							}
							return;
						}
					}
				}
				foreach (MatchedTablesSubobjects m in MatchedIndexes.Values)
				{
					if (m.InDestination)
					{
						var destUni = m.SubObjDestination as SqlIndexedConstraint;
						if (destUni != null && destUni.Id == destReference.RefKeyId)
						{
							bool differents = m.Different || checkIndexedConstraint(destUni);
							if (m.InDestinationOnly || differents)
							{
								before.AddScriptAction(this, destReference.Parent as SqlObject,
									destReference, ScriptActionType.Delete);
							}

							if (m.InSource && differents)
							{
								after.AddScriptAction(this,
									destReference.Parent as SqlObject,
									sourceReference ?? destReference,
									ScriptActionType.Create);
							}
							break;
						}
					}
				}
			}
		}

		/// <summary>
		/// Drops go straight to before. Recreations are buffered and appended to fkPart, so they
		/// come after the table script.
		/// </summary>
		void ScriptReferences(StreamWriter before, ref string fkPart)
		{
			SqlTable ddb = TableDestination;
			if (ddb == null)
			{
				return;
			}
			MemoryStream mstream = new MemoryStream();
			StreamWriter swr = new StreamWriter(mstream);
			foreach (SqlReference refer in ddb.References)
			{
				ScriptReference(refer, before, swr);
			}
			before.Flush();
			swr.Flush();
			ScriptFormatProvider.MemoryStreamToString(mstream, out string str);
			swr.Close();
			fkPart += str;
		}

		void ScriptReferences(ScriptActionsList before, ScriptActionsList after)
		{
			SqlTable ddb = TableDestination;
			if (ddb == null)
			{
				return;
			}
			foreach (SqlReference refer in ddb.References)
			{
				ScriptReference(refer, before, after);
			}
		}

		/// <summary>
		/// Renames each primary key to "&lt;name&gt;_&lt;tempTableName&gt;" with sp_rename, so
		/// PK_Orders and tmp give PK_Orders_tmp. Constraint names are unique per schema, so the
		/// renaming frees the original names. GO ends each batch.
		/// </summary>
		void ScriptRenamePrimaryKey(StreamWriter script, string tempTableName)
		{
			var ar = new ArrayList(TableDestination.PrimaryKeys.Count);
			foreach (object k in TableDestination.PrimaryKeys.AsIDictionary.Keys)
			{
				object val = TableDestination.PrimaryKeys[k];
				if (val is IScriptableObject)
				{
					ar.Add((IScriptableObject)val);
				}
			}
			// This walks the keys from last to first.
			for (int ind = ar.Count - 1; ind >= 0; ind--)
			{
				if (ar[ind] is IScriptableObject)
				{
					script.Write("EXEC sp_rename @objname = N{0}, @newname = N{1}, @objtype = 'INDEX'{2}",
						(TableDestination.QualifiedName + "." + (ar[ind] as Sql2005PrimaryKey).QualifiedName).SqlQuoted(),
						((ar[ind] as Sql2005PrimaryKey).Name + "_" + tempTableName).SqlQuoted(),
						"\r\nGO\r\n\r\n");
				}
			}
		}

		/// <summary>
		/// Same as the primary-key rename, applied to unique constraints.
		/// </summary>
		void ScriptRenameUniques(StreamWriter script, string tempTableName)
		{
			var ar = new ArrayList(TableDestination.Uniques.Count);
			foreach (object k in TableDestination.Uniques.AsIDictionary.Keys)
			{
				object val = TableDestination.Uniques[k];
				if (val is IScriptableObject)
				{
					ar.Add((IScriptableObject)val);
				}
			}
			for (int ind = ar.Count - 1; ind >= 0; ind--)
			{
				if (ar[ind] is IScriptableObject)
				{
					script.Write("EXEC sp_rename @objname = N{0}, @newname = N{1}, @objtype = 'INDEX'{2}",
						(TableDestination.QualifiedName + "." + (ar[ind] as SqlUnique).QualifiedName).SqlQuoted(),
						((ar[ind] as SqlUnique).Name + "_" + tempTableName).SqlQuoted(),
						"\r\nGO\r\n\r\n");
				}
			}
		}
	}
}
