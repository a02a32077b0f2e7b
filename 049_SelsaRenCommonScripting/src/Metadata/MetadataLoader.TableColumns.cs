/*
 * Loads column-level and storage metadata from the row readers that m_metadataSource exposes, and
 * attaches the results to objects already registered in m_scripting. It covers captured CDC
 * columns, view row counts, columns of tabled objects in three variants, and partitions. Every
 * method follows the same loop: check the option flags, then for each row call CheckCancel and
 * IncrementProgress, resolve the parent by id through GetTopObjectById, and skip rows whose parent
 * is missing or of another type. Parents, types, XML schema collections, indexes, uniques and CDC
 * entries must be loaded first, because failed lookups skip rows or fall back to names built from
 * the row. Each method logs and rethrows on any exception, and closes its reader in finally.
 */
using SelsaRen.Common.Logging;
using SelsaRen.Common.Scripting.Properties;
using System;
using System.Collections.Generic;
using System.Data.Common;
using System.Globalization;

namespace SelsaRen.Common.Scripting.Metadata
{
	public partial class MetadataLoader
	{
		/// <summary>
		/// Adds captured-column entries to the CDC information held by Sql2008Table objects. It is
		/// the only method here that does not call InitProgress, so its IncrementProgress calls
		/// advance whatever progress range a previous step set up. A row is dropped silently when
		/// its source id is DBNull, when that id is not a Sql2008Table, or when the table has no
		/// CDC entry with the row's OBJECT_ID.
		/// </summary>
		internal void ReloadCDCColumnsInformationMetadata2008()
		{
			// Skipping the whole read when table loading is off is consistent with the loop below,
			// which can only attach columns to tables anyway.
			if (!FormatProvider.Options.LoadTables)
			{
				return;
			}
			// Declared outside the try so that finally can still close it; if fetching the reader
			// itself throws, it stays null and the null-conditional close does nothing.
			DbDataReader dbDataReader = null;
			try
			{
				dbDataReader = m_metadataSource.CDCColumns;
				while (dbDataReader.Read())
				{
					// Cancellation and the progress tick happen before any filtering, so rows that
					// are later skipped still count toward progress.
					CheckCancel();
					IncrementProgress(string.Empty);
					// The DBNull test must come before the int unboxing on the next line, because
					// unboxing DBNull throws InvalidCastException and would abort the whole load
					// through the catch below.
					if (dbDataReader[CDCColumns2008.SOURCE_OBJECT_ID] != DBNull.Value)
					{
						int objectId = (int)dbDataReader[CDCColumns2008.SOURCE_OBJECT_ID];
						// The type pattern rejects both an unresolved id and an id that resolves
						// to anything other than a Sql2008Table.
						if (m_scripting.GetTopObjectById(objectId) is Sql2008Table sql2008Table)
						{
							// Two ids are involved: SOURCE_OBJECT_ID picks the table, and this
							// row's OBJECT_ID picks which CDC entry on that table receives the
							// column.
							Sql2008CDCInformation cDCInformationById = sql2008Table.GetCDCInformationById((int)dbDataReader[CDCColumns2008.OBJECT_ID]);
							if (cDCInformationById != null)
							{
								// ColumnId and ColumnOrdinal are read from separate result fields
								// and kept distinct. Name uses an as cast, so DBNull becomes null
								// instead of throwing.
								Sql2008CapturedColumn sql2008CapturedColumn = CreateCapturedColumn200x();
								sql2008CapturedColumn.ColumnId = (int)dbDataReader[CDCColumns2008.COLUMN_ID];
								sql2008CapturedColumn.Name = dbDataReader[CDCColumns2008.COLUMN_NAME] as string;
								sql2008CapturedColumn.ColumnOrdinal = (int)dbDataReader[CDCColumns2008.COLUMN_ORDINAL];
								cDCInformationById.AddCaptureColumn(sql2008CapturedColumn);
							}
						}
					}
				}
			}
			catch (Exception ex)
			{
				// All four loaders log the method name, message and stack, then use a bare throw
				// so the original stack trace reaches the caller; finally still closes the reader.
				Logger.Trace("ReloadCDCTablesInformationMetadata2008");
				Logger.Trace(ex.Message);
				Logger.Trace(ex.StackTrace);
				throw;
			}
			finally
			{
				dbDataReader?.Close();
			}
		}

		/// <summary>
		/// Copies row counts onto views that are already registered. Fields are read by position: 0
		/// is the object id and 2 the row count, and field 1 is never touched. Rows whose id does
		/// not resolve to a SqlView are skipped.
		/// </summary>
		internal void ReloadViewsMetadata2005()
		{
			if (!FormatProvider.Options.LoadViews)
			{
				return;
			}
			// Opens a new progress range before the loop, so the IncrementProgress calls below
			// count against this phase rather than an earlier one.
			InitProgress(Resources.RELOADVIEWSSMETADATA, 1, 20, true);
			DbDataReader dbDataReader = null;
			try
			{
				dbDataReader = m_metadataSource.Views;
				while (dbDataReader.Read())
				{
					CheckCancel();
					IncrementProgress(string.Empty);
					int objectId = (int)dbDataReader[0];
					if (m_scripting.GetTopObjectById(objectId) is SqlView sqlView)
					{
						// Unboxing to long only succeeds when the boxed value is exactly Int64; an
						// Int32 count in field 2 would throw InvalidCastException.
						sqlView.RowCount = (long)dbDataReader[2];
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Trace("ReloadViewsMetadata2005");
				Logger.Trace(ex.Message);
				Logger.Trace(ex.StackTrace);
				throw;
			}
			finally
			{
				dbDataReader?.Close();
			}
		}

		/// <summary>
		/// Builds one Sql2005Column per result row and hands it to AddColumn for its owning
		/// ITabledObject. The guard returns only when table, view, function and data-type loading
		/// are all off, since the owner may be any of those. Besides the column itself, a row can
		/// register a bound default or bound rule on the table and switch on the table's ANSI
		/// padding flag.
		/// </summary>
		internal void ReloadTablesColumns2005()
		{
			if (!FormatProvider.Options.Load[SqlObjClass.Table] && !FormatProvider.Options.Load[SqlObjClass.View] && !FormatProvider.Options.Load[SqlObjClass.Function] && !FormatProvider.Options.Load[SqlObjClass.DataType])
			{
				return;
			}
			// Resets the progress range for the column phase; every row below, kept or skipped,
			// ticks it once.
			InitProgress(Resources.RELOADCOLUMNS, 1, 20, true);
			DbDataReader dbDataReader = null;
			try
			{
				dbDataReader = m_metadataSource.TablesColumns;
				while (dbDataReader.Read())
				{
					CheckCancel();
					CheckCancel();
					IncrementProgress(string.Empty);
					// Owners that were not loaded, or that do not implement ITabledObject, cause
					// the row to be skipped before any column object is created.
					int objectId = (int)dbDataReader[TableColumns2005.TABLE_ID];
					if (!(m_scripting.GetTopObjectById(objectId) is ITabledObject tabledObject))
					{
						continue;
					}
					Sql2005Column sql2005Column = new Sql2005Column();
					// Parent and Formater are set first, before the rest of the fields, so the
					// column is tied to its owner and formatter from the start.
					sql2005Column.Parent = tabledObject;
					sql2005Column.Formater = FormatProvider;
					sql2005Column.ColumnId = (int)dbDataReader[TableColumns2005.COLUMN_ID];
					sql2005Column.Name = dbDataReader[TableColumns2005.COLUMN_NAME] as string;
					sql2005Column.UserTypeId = (int)dbDataReader[TableColumns2005.USER_TYPE_ID];
					sql2005Column.NativeTypeId = (byte)dbDataReader[TableColumns2005.NATIVE_TYPE_ID];
					// Only the two ids are compared here. Example: UserTypeId 56 with NativeTypeId
					// 56 gives false, while UserTypeId 257 with NativeTypeId 56 gives true,
					// marking an alias type.
					sql2005Column.HasUserType = sql2005Column.UserTypeId != sql2005Column.NativeTypeId;
					string userTypeSchema = dbDataReader[TableColumns2005.USER_TYPE_SCHEMA_NAME] as string;
					string userTypeName = dbDataReader[TableColumns2005.USER_TYPE_NAME] as string;
					// The quoted form is what the "[SYSNAME]" checks below compare against,
					// upper-cased with the invariant culture so the stored name's casing does not
					// matter.
					sql2005Column.UnqualifiedUserTypeName = FormatProvider.SquareQuoted(userTypeName);
					// Registered types are looked up by user type id; the as cast turns anything
					// that is not an ISqlObject into null, which selects the fallback branches.
					ISqlObject sqlObject = m_scripting.types[sql2005Column.UserTypeId] as ISqlObject;
					// Naming has three cases. A registered type other than sysname contributes its
					// own QualifiedName. An unregistered positive id with a schema gets schema and
					// name joined here; for example, schema dbo and name Phone give the two quoted
					// parts joined by a dot. Anything else, including sysname, keeps the bare
					// quoted name.
					if (sqlObject != null && sql2005Column.UnqualifiedUserTypeName.ToUpper(CultureInfo.InvariantCulture) != "[SYSNAME]")
					{
						sql2005Column.UserTypeName = sqlObject.QualifiedName;
						if (sqlObject is Sql2005Type sql2005Type)
						{
							sql2005Column.HasAssemblyType = sql2005Type.IsAssemblyType;
						}
					}
					else if (sqlObject == null && sql2005Column.UserTypeId > 0 && !string.IsNullOrEmpty(userTypeSchema) && sql2005Column.UnqualifiedUserTypeName.ToUpper(CultureInfo.InvariantCulture) != "[SYSNAME]")
					{
						sql2005Column.UserTypeName = $"{FormatProvider.SquareQuoted(userTypeSchema)}.{FormatProvider.SquareQuoted(userTypeName)}";
					}
					else
					{
						sql2005Column.UserTypeName = sql2005Column.UnqualifiedUserTypeName;
					}
					// The as cast maps DBNull to null, and both null and empty fall back to the
					// user type's unquoted name.
					sql2005Column.NativeTypeName = dbDataReader[TableColumns2005.NATIVE_TYPE_NAME] as string;
					if (string.IsNullOrEmpty(sql2005Column.NativeTypeName))
					{
						sql2005Column.NativeTypeName = userTypeName;
					}
					sql2005Column.Collation = dbDataReader[TableColumns2005.COLLATION_NAME] as string;
					// These direct casts require the exact boxed types (byte, bool, int, short)
					// and non-null values; any mismatch throws and aborts the load.
					sql2005Column.Precision = (byte)dbDataReader[TableColumns2005.COLUMN_PRECISION];
					sql2005Column.Scale = (byte)dbDataReader[TableColumns2005.COLUMN_SCALE];
					sql2005Column.IsNullable = (bool)dbDataReader[TableColumns2005.IS_NULLABLE];
					// Ordinary columns get an empty string rather than null, so code reading
					// ComputedText can test its length without a null check.
					if (dbDataReader[TableColumns2005.COMPUTED_DEFINITION] != DBNull.Value)
					{
						sql2005Column.ComputedText = dbDataReader[TableColumns2005.COMPUTED_DEFINITION] as string;
					}
					else
					{
						sql2005Column.ComputedText = string.Empty;
					}
					// NativeTypeId is a byte and is widened for the comparison with the enum value
					// cast to int.
					sql2005Column.IsTimestamp = sql2005Column.NativeTypeId == (int)SqlNativeType.TimeStamp;
					// The identity flag arrives as an int and counts only when it equals 1, unlike
					// the bool-typed flags read below.
					bool isIdentity = (int)dbDataReader[TableColumns2005.IS_IDENTITY_COLUMN] == 1;
					if (isIdentity)
					{
						// Seed and increment come from the owning table, not from the row.
						// IsIdentity is set only when that increment is non-zero, so an identity
						// row on a table reporting increment 0, or on any owner that is not a
						// Sql2005Table, stays non-identity.
						if (tabledObject is Sql2005Table sql2005Table)
						{
							sql2005Column.IdentSeed = sql2005Table.IdentSeed;
							sql2005Column.IdentIncr = sql2005Table.IdentIncr;
							if (sql2005Column.IdentIncr != 0m)
							{
								sql2005Column.IsIdentity = isIdentity;
							}
						}
					}
					sql2005Column.IsIdentityNotForReplication = (int)dbDataReader[TableColumns2005.IS_IDENTITY_NOT_FOR_REPLICATION] == 1;
					sql2005Column.IsRowGuidCol = (bool)dbDataReader[TableColumns2005.IS_ROWGUIDCOL];
					sql2005Column.DefaultId = (int)dbDataReader[TableColumns2005.BOUND_DEFAULT_ID];
					sql2005Column.RuleId = (int)dbDataReader[TableColumns2005.BOUND_RULE_ID];
					// Length and MaxLength are both taken from the same MAX_LENGTH field.
					sql2005Column.Length = (short)dbDataReader[TableColumns2005.MAX_LENGTH];
					sql2005Column.MaxLength = (short)dbDataReader[TableColumns2005.MAX_LENGTH];
					sql2005Column.IsXmlDocument = (bool)dbDataReader[TableColumns2005.IS_XML_DOCUMENT];
					sql2005Column.XmlCollectionId = (int)dbDataReader[TableColumns2005.XML_COLLECTION_ID];
					sql2005Column.IsFilestream = (bool)dbDataReader[TableColumns2005.IS_FILESTREAM];
					sql2005Column.IsReplicated = (bool)dbDataReader[TableColumns2005.IS_REPLICATED];
					sql2005Column.IsNonsqlSubscribed = (bool)dbDataReader[TableColumns2005.IS_NON_SQL_SUBSCRIBED];
					sql2005Column.IsMergerPublished = (bool)dbDataReader[TableColumns2005.IS_MERGE_PUBLISHED];
					sql2005Column.IsDTSReplicated = (bool)dbDataReader[TableColumns2005.IS_DTS_REPLICATED];
					sql2005Column.UsesDatabaseCollation = (bool)dbDataReader[TableColumns2005.USES_DATABASE_COLLATION];
					sql2005Column.IsPersisted = (bool)dbDataReader[TableColumns2005.IS_PERSISTED];
					// A registered XML schema collection supplies its QualifiedName. Otherwise the
					// name is built from the row: empty when the row has no collection name,
					// schema-qualified when a schema is present, and a single-part name otherwise.
					ISqlObject objectById = m_scripting.GetObject(SqlObjClass.XmlSchemaCollection, sql2005Column.XmlCollectionId);
					if (objectById != null)
					{
						sql2005Column.XmlCollectionName = objectById.QualifiedName;
					}
					else
					{
						string xmlCollectionSchema = dbDataReader[TableColumns2005.XML_COLLECTION_SCHEMA_NAME] as string;
						string xmlCollectionName = dbDataReader[TableColumns2005.XML_COLLECTION_NAME] as string;
						sql2005Column.XmlCollectionName = (string.IsNullOrEmpty(xmlCollectionName) ? string.Empty : ((!string.IsNullOrEmpty(xmlCollectionSchema)) ? FormatProvider.BuildQualifiedName(xmlCollectionSchema, xmlCollectionName) : FormatProvider.BuildQualifiedName(xmlCollectionName)));
					}
					// Default is resolved by id and stays null when nothing of type SqlDefault is
					// registered under it. A SqlBoundDefault is recorded on the table only when
					// the row also carries a non-empty name.
					if (sql2005Column.DefaultId > 0)
					{
						sql2005Column.Default = m_scripting.GetTopObjectById(sql2005Column.DefaultId) as SqlDefault;
						string defaultName = dbDataReader[TableColumns2005.BOUND_DEFAULT_NAME] as string;
						if (defaultName != null && defaultName.Length > 0)
						{
							SqlBoundDefault sqlBoundDefault = new SqlBoundDefault();
							sqlBoundDefault.Id = sql2005Column.DefaultId;
							sqlBoundDefault.Name = defaultName;
							sqlBoundDefault.OwnerName = dbDataReader[TableColumns2005.BOUND_DEFAULT_OWNER_NAME] as string;
							sqlBoundDefault.ColumnName = sql2005Column.Name;
							sqlBoundDefault.Parent = tabledObject as Sql2005Table;
							sqlBoundDefault.Formater = FormatProvider;
							// Only Sql2005Table owners can hold bound defaults. Meeting one on any
							// other ITabledObject throws ReloadingErrorException, which the catch
							// logs and rethrows, ending the whole load.
							if (!(tabledObject is Sql2005Table))
							{
								Logger.Trace("ReloadTablesColumns2005 - objTable 1");
								throw new ReloadingErrorException("ReloadTablesColumns2005 - objTable 1");
							}
							(tabledObject as Sql2005Table).AddBoundDefault(sqlBoundDefault);
						}
					}
					// Handled like the bound default above, but the rule object itself is not
					// resolved; only the id, name and owner from the row are recorded.
					if (sql2005Column.RuleId > 0)
					{
						string ruleName = dbDataReader[TableColumns2005.BOUND_RULE_NAME] as string;
						if (ruleName != null && ruleName.Length > 0)
						{
							SqlBoundRule sqlBoundRule = new SqlBoundRule();
							sqlBoundRule.Id = sql2005Column.RuleId;
							sqlBoundRule.Name = ruleName;
							sqlBoundRule.OwnerName = dbDataReader[TableColumns2005.BOUND_RULE_OWNER_NAME] as string;
							sqlBoundRule.ColumnName = sql2005Column.Name;
							sqlBoundRule.Parent = tabledObject as Sql2005Table;
							sqlBoundRule.Formater = FormatProvider;
							if (!(tabledObject is Sql2005Table))
							{
								Logger.Trace("ReloadTablesColumns2005 - objTable 2");
								throw new ReloadingErrorException("ReloadTablesColumns2005 - objTable 2");
							}
							(tabledObject as Sql2005Table).AddBoundRule(sqlBoundRule);
						}
					}
					// The flag is only ever set to true, never cleared, so one padded or computed
					// column marks the whole table. IsComputed is read after ComputedText was
					// assigned above, and that order has to be kept.
					if ((int)dbDataReader[TableColumns2005.IS_ANSI_PADDING_ON] == 1 || sql2005Column.IsComputed)
					{
						if (tabledObject is SqlTable sqlTable)
						{
							sqlTable.IsAnsiPaddingOn = true;
						}
					}
					// The column is added only after every field and every side record has been
					// filled in.
					AddColumn(tabledObject, sql2005Column);
				}
			}
			catch (Exception ex)
			{
				Logger.Trace("ReloadTablesColumns2005");
				Logger.Trace(ex.Message);
				Logger.Trace(ex.StackTrace);
				throw;
			}
			finally
			{
				dbDataReader?.Close();
			}
		}

		/// <summary>
		/// Follows the same row flow as ReloadTablesColumns2005, with three additions: geography,
		/// geometry and hierarchyid columns are never treated as user types, table-type owners take
		/// their identity seed and increment from the row, and the sparse and column-set flags are
		/// read.
		/// </summary>
		internal void ReloadTablesColumns2008()
		{
			if (!FormatProvider.Options.Load[SqlObjClass.Table] && !FormatProvider.Options.Load[SqlObjClass.View] && !FormatProvider.Options.Load[SqlObjClass.Function] && !FormatProvider.Options.Load[SqlObjClass.DataType])
			{
				return;
			}
			InitProgress(Resources.RELOADCOLUMNS, 1, 20, true);
			DbDataReader dbDataReader = null;
			try
			{
				dbDataReader = m_metadataSource.TablesColumns;
				while (dbDataReader.Read())
				{
					CheckCancel();
					IncrementProgress(string.Empty);
					int objectId = (int)dbDataReader[TableColumns2008.TABLE_ID];
					if (!(m_scripting.GetTopObjectById(objectId) is ITabledObject tabledObject))
					{
						continue;
					}
					// Created through CreateColumn200x rather than new; ReloadTablesColumns2016
					// casts the same factory's result to Sql2016Column, so it can return a derived
					// type.
					Sql2008Column sql2008Column = CreateColumn200x();
					sql2008Column.Parent = tabledObject;
					sql2008Column.Formater = FormatProvider;
					sql2008Column.ColumnId = (int)dbDataReader[TableColumns2008.COLUMN_ID];
					sql2008Column.Name = dbDataReader[TableColumns2008.COLUMN_NAME] as string;
					sql2008Column.UserTypeId = (int)dbDataReader[TableColumns2008.USER_TYPE_ID];
					sql2008Column.NativeTypeId = (byte)dbDataReader[TableColumns2008.NATIVE_TYPE_ID];
					string userTypeSchema = dbDataReader[TableColumns2008.USER_TYPE_SCHEMA_NAME] as string;
					string userTypeName = dbDataReader[TableColumns2008.USER_TYPE_NAME] as string;
					sql2008Column.UnqualifiedUserTypeName = FormatProvider.SquareQuoted(userTypeName);
					ISqlObject sqlObject = m_scripting.types[sql2008Column.UserTypeId] as ISqlObject;
					if (sqlObject != null && sql2008Column.UnqualifiedUserTypeName.ToUpper(CultureInfo.InvariantCulture) != "[SYSNAME]")
					{
						sql2008Column.UserTypeName = sqlObject.QualifiedName;
						if (sqlObject is Sql2008Type sql2008Type)
						{
							sql2008Column.HasAssemblyType = sql2008Type.IsAssemblyType;
						}
					}
					else if (sqlObject == null && sql2008Column.UserTypeId > 0 && !string.IsNullOrEmpty(userTypeSchema) && sql2008Column.UnqualifiedUserTypeName.ToUpper(CultureInfo.InvariantCulture) != "[SYSNAME]")
					{
						if (userTypeSchema.Equals("sys"))
						{
							sql2008Column.UserTypeName = FormatProvider.SquareQuoted(userTypeName);
						}
						sql2008Column.UserTypeName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", FormatProvider.SquareQuoted(userTypeSchema), FormatProvider.SquareQuoted(userTypeName));
					}
					else
					{
						sql2008Column.UserTypeName = sql2008Column.UnqualifiedUserTypeName;
					}
					sql2008Column.NativeTypeName = dbDataReader[TableColumns2008.NATIVE_TYPE_NAME] as string;
					if (string.IsNullOrEmpty(sql2008Column.NativeTypeName))
					{
						sql2008Column.NativeTypeName = userTypeName;
					}
					sql2008Column.Collation = dbDataReader[TableColumns2008.COLLATION_NAME] as string;
					sql2008Column.Precision = (byte)dbDataReader[TableColumns2008.COLUMN_PRECISION];
					sql2008Column.Scale = (byte)dbDataReader[TableColumns2008.COLUMN_SCALE];
					sql2008Column.IsNullable = (bool)dbDataReader[TableColumns2008.IS_NULLABLE];
					// For these three type names the native name is overwritten with the quoted
					// user type name and HasUserType is forced to false, whatever the ids say.
					// Example: the user type name geometry quotes to [geometry] and upper-cases to
					// [GEOMETRY], which matches.
					if (sql2008Column.UnqualifiedUserTypeName.ToUpper(CultureInfo.InvariantCulture) is "[GEOGRAPHY]" or "[GEOMETRY]" or "[HIERARCHYID]")
					{
						sql2008Column.HasUserType = false;
						sql2008Column.NativeTypeName = sql2008Column.UnqualifiedUserTypeName;
					}
					else
					{
						sql2008Column.HasUserType = sql2008Column.UserTypeId != sql2008Column.NativeTypeId;
					}
					if (dbDataReader[TableColumns2008.COMPUTED_DEFINITION] != DBNull.Value)
					{
						sql2008Column.ComputedText = dbDataReader[TableColumns2008.COMPUTED_DEFINITION] as string;
					}
					else
					{
						sql2008Column.ComputedText = string.Empty;
					}
					sql2008Column.IsTimestamp = sql2008Column.NativeTypeId == (int)SqlNativeType.TimeStamp;
					bool isIdentity = (int)dbDataReader[TableColumns2008.IS_IDENTITY_COLUMN] == 1;
					if (isIdentity)
					{
						if (tabledObject is Sql2008Table sql2008Table)
						{
							sql2008Column.IdentSeed = sql2008Table.IdentSeed;
							sql2008Column.IdentIncr = sql2008Table.IdentIncr;
							if (sql2008Column.IdentIncr != 0m)
							{
								sql2008Column.IsIdentity = isIdentity;
							}
						}
						// Table-type owners read seed and increment from the row itself, with
						// Convert.ToDecimal accepting whichever numeric type the reader returns.
						// The values are then copied back onto the table type object, so each
						// identity row overwrites what an earlier one set.
						if (tabledObject is Sql2008TableTypeObject sql2008TableTypeObject)
						{
							sql2008Column.IdentSeed = Convert.ToDecimal(dbDataReader[TableColumns2008.IDENTITY_SEED]);
							sql2008Column.IdentIncr = Convert.ToDecimal(dbDataReader[TableColumns2008.IDENTITY_INCREMENT]);
							sql2008TableTypeObject.IdentIncr = sql2008Column.IdentIncr;
							sql2008TableTypeObject.IdentSeed = sql2008Column.IdentSeed;
							if (sql2008Column.IdentIncr != 0m)
							{
								sql2008Column.IsIdentity = isIdentity;
							}
						}
					}
					// As in the 2005 loader, these flags and ids use direct casts and must arrive
					// non-null with exactly these boxed types.
					sql2008Column.IsIdentityNotForReplication = (int)dbDataReader[TableColumns2008.IS_IDENTITY_NOT_FOR_REPLICATION] == 1;
					sql2008Column.IsRowGuidCol = (bool)dbDataReader[TableColumns2008.IS_ROWGUIDCOL];
					sql2008Column.DefaultId = (int)dbDataReader[TableColumns2008.BOUND_DEFAULT_ID];
					sql2008Column.RuleId = (int)dbDataReader[TableColumns2008.BOUND_RULE_ID];
					sql2008Column.Length = (short)dbDataReader[TableColumns2008.MAX_LENGTH];
					sql2008Column.MaxLength = (short)dbDataReader[TableColumns2008.MAX_LENGTH];
					sql2008Column.IsXmlDocument = (bool)dbDataReader[TableColumns2008.IS_XML_DOCUMENT];
					sql2008Column.XmlCollectionId = (int)dbDataReader[TableColumns2008.XML_COLLECTION_ID];
					sql2008Column.IsFilestream = (bool)dbDataReader[TableColumns2008.IS_FILESTREAM];
					sql2008Column.IsReplicated = (bool)dbDataReader[TableColumns2008.IS_REPLICATED];
					sql2008Column.IsNonsqlSubscribed = (bool)dbDataReader[TableColumns2008.IS_NON_SQL_SUBSCRIBED];
					sql2008Column.IsMergerPublished = (bool)dbDataReader[TableColumns2008.IS_MERGE_PUBLISHED];
					sql2008Column.IsDTSReplicated = (bool)dbDataReader[TableColumns2008.IS_DTS_REPLICATED];
					sql2008Column.UsesDatabaseCollation = (bool)dbDataReader[TableColumns2008.USES_DATABASE_COLLATION];
					sql2008Column.IsPersisted = (bool)dbDataReader[TableColumns2008.IS_PERSISTED];
					ISqlObject objectById = m_scripting.GetObject(SqlObjClass.XmlSchemaCollection, sql2008Column.XmlCollectionId);
					if (objectById != null)
					{
						sql2008Column.XmlCollectionName = objectById.QualifiedName;
					}
					else
					{
						string xmlCollectionSchema = dbDataReader[TableColumns2008.XML_COLLECTION_SCHEMA_NAME] as string;
						string xmlCollectionName = dbDataReader[TableColumns2008.XML_COLLECTION_NAME] as string;
						sql2008Column.XmlCollectionName = (string.IsNullOrEmpty(xmlCollectionName) ? string.Empty : ((!string.IsNullOrEmpty(xmlCollectionSchema)) ? FormatProvider.BuildQualifiedName(xmlCollectionSchema, xmlCollectionName) : FormatProvider.BuildQualifiedName(xmlCollectionName)));
					}
					// Same bound-default handling as the 2005 loader, but only Sql2008Table owners
					// are accepted; any other owner carrying a named default aborts the load.
					if (sql2008Column.DefaultId > 0)
					{
						sql2008Column.Default = m_scripting.GetTopObjectById(sql2008Column.DefaultId) as SqlDefault;
						string defaultName = dbDataReader[TableColumns2008.BOUND_DEFAULT_NAME] as string;
						if (!string.IsNullOrEmpty(defaultName))
						{
							SqlBoundDefault sqlBoundDefault = new SqlBoundDefault();
							sqlBoundDefault.Id = sql2008Column.DefaultId;
							sqlBoundDefault.Name = defaultName;
							sqlBoundDefault.OwnerName = dbDataReader[TableColumns2008.BOUND_DEFAULT_OWNER_NAME] as string;
							sqlBoundDefault.ColumnName = sql2008Column.Name;
							sqlBoundDefault.Parent = tabledObject as Sql2008Table;
							sqlBoundDefault.Formater = FormatProvider;
							if (!(tabledObject is Sql2008Table))
							{
								Logger.Trace("ReloadTablesColumns2008 - objTable 1");
								throw new ReloadingErrorException("ReloadTablesColumns2008 - objTable 1");
							}
							(tabledObject as Sql2008Table).AddBoundDefault(sqlBoundDefault);
						}
					}
					if (sql2008Column.RuleId > 0)
					{
						string ruleName = dbDataReader[TableColumns2008.BOUND_RULE_NAME] as string;
						if (!string.IsNullOrEmpty(ruleName))
						{
							SqlBoundRule sqlBoundRule = new SqlBoundRule();
							sqlBoundRule.Id = sql2008Column.RuleId;
							sqlBoundRule.Name = ruleName;
							sqlBoundRule.OwnerName = dbDataReader[TableColumns2008.BOUND_RULE_OWNER_NAME] as string;
							sqlBoundRule.ColumnName = sql2008Column.Name;
							sqlBoundRule.Parent = tabledObject as Sql2008Table;
							sqlBoundRule.Formater = FormatProvider;
							if (!(tabledObject is Sql2008Table))
							{
								Logger.Trace("ReloadTablesColumns2008 - objTable 2");
								throw new ReloadingErrorException("ReloadTablesColumns2008 - objTable 2");
							}
							(tabledObject as Sql2008Table).AddBoundRule(sqlBoundRule);
						}
					}
					// The padding check only changes SqlTable owners; for views, functions and
					// table types the row's flag is read and then ignored.
					if ((int)dbDataReader[TableColumns2008.IS_ANSI_PADDING_ON] == 1 || sql2008Column.IsComputed)
					{
						if (tabledObject is SqlTable sqlTable)
						{
							sqlTable.IsAnsiPaddingOn = true;
						}
					}
					// These two fields are read only after the bound-default and rule handling; a
					// bool mismatch here still throws before AddColumn runs.
					sql2008Column.IsSparse = (bool)dbDataReader[TableColumns2008.IS_SPARSE];
					sql2008Column.IsColumnSet = (bool)dbDataReader[TableColumns2008.IS_COLUMN_SET];
					AddColumn(tabledObject, sql2008Column);
				}
			}
			catch (Exception ex)
			{
				Logger.Trace("ReloadTablesColumns2008");
				Logger.Trace(ex.Message);
				Logger.Trace(ex.StackTrace);
				throw;
			}
			finally
			{
				dbDataReader?.Close();
			}
		}

		/// <summary>
		/// Extends the 2008 column load. Graph columns of Sql2017Table node and edge tables are
		/// filtered out, and masking and generated-always fields are read only when the result set
		/// is wide enough. Type checks for assembly types, identity owners and bound objects use
		/// the 2008 classes.
		/// </summary>
		internal void ReloadTablesColumns2016()
		{
			if (!FormatProvider.Options.Load[SqlObjClass.Table] && !FormatProvider.Options.Load[SqlObjClass.View] && !FormatProvider.Options.Load[SqlObjClass.Function] && !FormatProvider.Options.Load[SqlObjClass.DataType])
			{
				return;
			}
			InitProgress(Resources.RELOADCOLUMNS, 1, 20, true);
			DbDataReader dbDataReader = null;
			try
			{
				dbDataReader = m_metadataSource.TablesColumns;
				while (dbDataReader.Read())
				{
					CheckCancel();
					IncrementProgress(string.Empty);
					int objectId = (int)dbDataReader[TableColumns2016.TABLE_ID];

					if (!(m_scripting.GetTopObjectById(objectId) is ITabledObject tabledObject))
						continue;

					// The name is read before the column object exists because the graph filter
					// below needs it.
					var columnName = dbDataReader[TableColumns2016.COLUMN_NAME] as string;

					// Only Sql2017Table owners go through the prefix filter; any other owner falls
					// through to column creation.
					var table = tabledObject as Sql2017Table;

					if (table != null)
					{
						// The list collects name prefixes; a table flagged as both node and edge
						// gets both sets, and the repeated graph_id_ entry does no harm.
						var exclude = new List<string>();

						if (table.IsNode)
						{
							exclude.AddRange(new[]
							{
								"graph_id_", "$node_id_"
							});
						}

						if (table.IsEdge)
						{
							exclude.AddRange(new[]
							{
								"graph_id_", "$edge_id_", "from_obj_id_", "from_id_", "$from_id_", "to_obj_id_", "to_id_", "$to_id_"
							});
						}

						if (exclude.Count > 0)
						{
							var skip = false;
							// The first matching prefix ends the scan. Example: on an edge table,
							// "$from_id_ABC" matches "$from_id_" and is skipped, while "Weight"
							// matches nothing and is kept. The row has already ticked progress
							// before it is skipped.
							foreach (var s in exclude)
							{
								if (columnName.StartsWith(s))
								{
									skip = true;
									break;
								}
							}

							if (skip) continue;
						}
					}

					// CreateColumn200x must return a Sql2016Column in this context: the as cast
					// gives null for any other type, and the Parent assignment on the next line
					// would then throw.
					Sql2016Column sql2016Column = CreateColumn200x() as Sql2016Column;
					sql2016Column.Parent = tabledObject;
					sql2016Column.Formater = FormatProvider;
					sql2016Column.ColumnId = (int)dbDataReader[TableColumns2016.COLUMN_ID];
					sql2016Column.Name = columnName;
					sql2016Column.UserTypeId = (int)dbDataReader[TableColumns2016.USER_TYPE_ID];
					sql2016Column.NativeTypeId = (byte)dbDataReader[TableColumns2016.NATIVE_TYPE_ID];
					string userTypeSchema = dbDataReader[TableColumns2016.USER_TYPE_SCHEMA_NAME] as string;
					string userTypeName = dbDataReader[TableColumns2016.USER_TYPE_NAME] as string;
					sql2016Column.UnqualifiedUserTypeName = FormatProvider.SquareQuoted(userTypeName);
					ISqlObject sqlObject = m_scripting.types[sql2016Column.UserTypeId] as ISqlObject;
					// Same three-way naming as the other column loaders; registered types are
					// tested as Sql2008Type for the assembly-type flag.
					if (sqlObject != null && sql2016Column.UnqualifiedUserTypeName.ToUpper(CultureInfo.InvariantCulture) != "[SYSNAME]")
					{
						sql2016Column.UserTypeName = sqlObject.QualifiedName;
						if (sqlObject is Sql2008Type sql2008Type)
						{
							sql2016Column.HasAssemblyType = sql2008Type.IsAssemblyType;
						}
					}
					else if (sqlObject == null && sql2016Column.UserTypeId > 0 && !string.IsNullOrEmpty(userTypeSchema) && sql2016Column.UnqualifiedUserTypeName.ToUpper(CultureInfo.InvariantCulture) != "[SYSNAME]")
					{
						if (userTypeSchema.Equals("sys"))
						{
							sql2016Column.UserTypeName = FormatProvider.SquareQuoted(userTypeName);
						}
						sql2016Column.UserTypeName = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", FormatProvider.SquareQuoted(userTypeSchema), FormatProvider.SquareQuoted(userTypeName));
					}
					else
					{
						sql2016Column.UserTypeName = sql2016Column.UnqualifiedUserTypeName;
					}
					sql2016Column.NativeTypeName = dbDataReader[TableColumns2016.NATIVE_TYPE_NAME] as string;
					if (string.IsNullOrEmpty(sql2016Column.NativeTypeName))
					{
						sql2016Column.NativeTypeName = userTypeName;
					}
					sql2016Column.Collation = dbDataReader[TableColumns2016.COLLATION_NAME] as string;
					sql2016Column.Precision = (byte)dbDataReader[TableColumns2016.COLUMN_PRECISION];
					sql2016Column.Scale = (byte)dbDataReader[TableColumns2016.COLUMN_SCALE];
					sql2016Column.IsNullable = (bool)dbDataReader[TableColumns2016.IS_NULLABLE];
					// Same special handling as the 2008 loader: for these three types HasUserType
					// is forced false and the native name is replaced by the quoted user type
					// name.
					if (sql2016Column.UnqualifiedUserTypeName.ToUpper(CultureInfo.InvariantCulture) is "[GEOGRAPHY]" or "[GEOMETRY]" or "[HIERARCHYID]")
					{
						sql2016Column.HasUserType = false;
						sql2016Column.NativeTypeName = sql2016Column.UnqualifiedUserTypeName;
					}
					else
					{
						sql2016Column.HasUserType = sql2016Column.UserTypeId != sql2016Column.NativeTypeId;
					}

					if (dbDataReader[TableColumns2016.COMPUTED_DEFINITION] != DBNull.Value)
					{
						sql2016Column.ComputedText = dbDataReader[TableColumns2016.COMPUTED_DEFINITION] as string;
					}
					else
					{
						sql2016Column.ComputedText = string.Empty;
					}
					sql2016Column.IsTimestamp = sql2016Column.NativeTypeId == (int)SqlNativeType.TimeStamp;
					bool isIdentity = (int)dbDataReader[TableColumns2016.IS_IDENTITY_COLUMN] == 1;
					if (isIdentity)
					{
						if (tabledObject is Sql2008Table sql2008Table)
						{
							sql2016Column.IdentSeed = sql2008Table.IdentSeed;
							sql2016Column.IdentIncr = sql2008Table.IdentIncr;
							if (sql2016Column.IdentIncr != 0m)
							{
								sql2016Column.IsIdentity = isIdentity;
							}
						}
						// Table-type identity values come from the row and are written back onto
						// the owner, exactly as in the 2008 loader.
						if (tabledObject is Sql2008TableTypeObject sql2008TableTypeObject)
						{
							sql2016Column.IdentSeed = Convert.ToDecimal(dbDataReader[TableColumns2016.IDENTITY_SEED]);
							sql2016Column.IdentIncr = Convert.ToDecimal(dbDataReader[TableColumns2016.IDENTITY_INCREMENT]);
							sql2008TableTypeObject.IdentIncr = sql2016Column.IdentIncr;
							sql2008TableTypeObject.IdentSeed = sql2016Column.IdentSeed;
							if (sql2016Column.IdentIncr != 0m)
							{
								sql2016Column.IsIdentity = isIdentity;
							}
						}
					}
					sql2016Column.IsIdentityNotForReplication = (int)dbDataReader[TableColumns2016.IS_IDENTITY_NOT_FOR_REPLICATION] == 1;
					sql2016Column.IsRowGuidCol = (bool)dbDataReader[TableColumns2016.IS_ROWGUIDCOL];
					sql2016Column.DefaultId = (int)dbDataReader[TableColumns2016.BOUND_DEFAULT_ID];
					sql2016Column.RuleId = (int)dbDataReader[TableColumns2016.BOUND_RULE_ID];
					sql2016Column.Length = (short)dbDataReader[TableColumns2016.MAX_LENGTH];
					sql2016Column.MaxLength = (short)dbDataReader[TableColumns2016.MAX_LENGTH];
					sql2016Column.IsXmlDocument = (bool)dbDataReader[TableColumns2016.IS_XML_DOCUMENT];
					sql2016Column.XmlCollectionId = (int)dbDataReader[TableColumns2016.XML_COLLECTION_ID];
					sql2016Column.IsFilestream = (bool)dbDataReader[TableColumns2016.IS_FILESTREAM];
					sql2016Column.IsReplicated = (bool)dbDataReader[TableColumns2016.IS_REPLICATED];
					sql2016Column.IsNonsqlSubscribed = (bool)dbDataReader[TableColumns2016.IS_NON_SQL_SUBSCRIBED];
					sql2016Column.IsMergerPublished = (bool)dbDataReader[TableColumns2016.IS_MERGE_PUBLISHED];
					sql2016Column.IsDTSReplicated = (bool)dbDataReader[TableColumns2016.IS_DTS_REPLICATED];
					sql2016Column.UsesDatabaseCollation = (bool)dbDataReader[TableColumns2016.USES_DATABASE_COLLATION];
					sql2016Column.IsPersisted = (bool)dbDataReader[TableColumns2016.IS_PERSISTED];
					ISqlObject objectById = m_scripting.GetObject(SqlObjClass.XmlSchemaCollection, sql2016Column.XmlCollectionId);
					if (objectById != null)
					{
						sql2016Column.XmlCollectionName = objectById.QualifiedName;
					}
					else
					{
						string xmlCollectionSchema = dbDataReader[TableColumns2016.XML_COLLECTION_SCHEMA_NAME] as string;
						string xmlCollectionName = dbDataReader[TableColumns2016.XML_COLLECTION_NAME] as string;
						sql2016Column.XmlCollectionName = (string.IsNullOrEmpty(xmlCollectionName) ? string.Empty : ((!string.IsNullOrEmpty(xmlCollectionSchema)) ? FormatProvider.BuildQualifiedName(xmlCollectionSchema, xmlCollectionName) : FormatProvider.BuildQualifiedName(xmlCollectionName)));
					}
					// Bound defaults and rules are accepted only for Sql2008Table owners; any
					// other owner carrying a named default or rule throws ReloadingErrorException.
					if (sql2016Column.DefaultId > 0)
					{
						sql2016Column.Default = m_scripting.GetTopObjectById(sql2016Column.DefaultId) as SqlDefault;
						string defaultName = dbDataReader[TableColumns2016.BOUND_DEFAULT_NAME] as string;
						if (!string.IsNullOrEmpty(defaultName))
						{
							SqlBoundDefault sqlBoundDefault = new SqlBoundDefault();
							sqlBoundDefault.Id = sql2016Column.DefaultId;
							sqlBoundDefault.Name = defaultName;
							sqlBoundDefault.OwnerName = dbDataReader[TableColumns2016.BOUND_DEFAULT_OWNER_NAME] as string;
							sqlBoundDefault.ColumnName = sql2016Column.Name;
							sqlBoundDefault.Parent = tabledObject as Sql2008Table;
							sqlBoundDefault.Formater = FormatProvider;
							if (!(tabledObject is Sql2008Table))
							{
								Logger.Trace("ReloadTablesColumns2016 - objTable 1");
								throw new ReloadingErrorException("ReloadTablesColumns2016 - objTable 1");
							}
							(tabledObject as Sql2008Table).AddBoundDefault(sqlBoundDefault);
						}
					}
					if (sql2016Column.RuleId > 0)
					{
						string ruleName = dbDataReader[TableColumns2016.BOUND_RULE_NAME] as string;
						if (!string.IsNullOrEmpty(ruleName))
						{
							SqlBoundRule sqlBoundRule = new SqlBoundRule();
							sqlBoundRule.Id = sql2016Column.RuleId;
							sqlBoundRule.Name = ruleName;
							sqlBoundRule.OwnerName = dbDataReader[TableColumns2016.BOUND_RULE_OWNER_NAME] as string;
							sqlBoundRule.ColumnName = sql2016Column.Name;
							sqlBoundRule.Parent = tabledObject as Sql2008Table;
							sqlBoundRule.Formater = FormatProvider;
							if (!(tabledObject is Sql2008Table))
							{
								Logger.Trace("ReloadTablesColumns2016 - objTable 2");
								throw new ReloadingErrorException("ReloadTablesColumns2016 - objTable 2");
							}
							(tabledObject as Sql2008Table).AddBoundRule(sqlBoundRule);
						}
					}
					// As in the other loaders, a single padded or computed column is enough to
					// leave the owning SqlTable's flag set.
					if ((int)dbDataReader[TableColumns2016.IS_ANSI_PADDING_ON] == 1 || sql2016Column.IsComputed)
					{
						if (tabledObject is SqlTable sqlTable)
						{
							sqlTable.IsAnsiPaddingOn = true;
						}
					}
					sql2016Column.IsSparse = (bool)dbDataReader[TableColumns2016.IS_SPARSE];
					sql2016Column.IsColumnSet = (bool)dbDataReader[TableColumns2016.IS_COLUMN_SET];

					// Field-count gates keep narrower result sets from being indexed past their
					// end. Example: 41 fields reads the masking fields but skips generated-always;
					// 43 or more reads both; 40 or fewer leaves all four at their defaults.
					if (dbDataReader.FieldCount > 40)
					{
						sql2016Column.IsMasked = (bool)dbDataReader[TableColumns2016.IS_MASKED];
						sql2016Column.MaskingFunction = dbDataReader[TableColumns2016.MASKING_FUNCTION] as string;
					}
					
					if (dbDataReader.FieldCount > 42)
					{
						sql2016Column.GeneratedAlwaysType = (dbDataReader[TableColumns2016.GENERATED_ALWAYS_TYPE] != null) ? (byte)dbDataReader[TableColumns2016.GENERATED_ALWAYS_TYPE] : (byte)0;
						sql2016Column.GeneratedAlwaysTypeDesc = (string)dbDataReader[TableColumns2016.GENERATED_ALWAYS_TYPE_DESC];
					}

					// Columns dropped by the graph filter never get this far, so AddColumn never
					// sees them.
					AddColumn(tabledObject, sql2016Column);
				}
			}
			catch (Exception ex)
			{
				Logger.Trace("ReloadTablesColumns2016");
				Logger.Trace(ex.Message);
				Logger.Trace(ex.StackTrace);
				throw;
			}
			finally
			{
				dbDataReader?.Close();
			}
		}

		/// <summary>
		/// Creates one partition object per row and attaches it either to the table itself or to a
		/// matching index, unique constraint or primary key. It runs when either table-loading flag
		/// is on, unless light loading without script is set. Indexes, uniques and primary keys
		/// must already be on the table, or their partitions are silently dropped.
		/// </summary>
		internal void ReloadPartitions2008()
		{
			if ((!FormatProvider.Options.LoadTables && !FormatProvider.Options.Load[SqlObjClass.Table]) || FormatProvider.Options.LightLoadingWithoutScript)
			{
				return;
			}
			// Opens the progress range for the partition phase; rows for unresolved tables still
			// tick it before being skipped.
			InitProgress(Resources.RELOADPARTITIONSMETADATA, 1, 20, true);
			DbDataReader dbDataReader = null;
			try
			{
				dbDataReader = m_metadataSource.Partitions;
				while (dbDataReader.Read())
				{
					CheckCancel();
					IncrementProgress(string.Empty);
					int objectId = (int)dbDataReader[Partitions2008.OBJECT_ID];
					// Only Sql2008Table owners are kept; any other object id, or an id that does
					// not resolve, skips the row.
					if (!(m_scripting.GetTopObjectById(objectId) is Sql2008Table sql2008Table))
					{
						continue;
					}
					Sql2008Partition sql2008Partition = CreatePartition200x();
					sql2008Partition.PartitionNumber = (int)dbDataReader[Partitions2008.PARTITION_NUMBER];
					sql2008Partition.DataCompression = dbDataReader[Partitions2008.DATA_COMPRESSION_DESC] as string;

					// In the SQL Server catalog, index id 0 denotes the heap, so those partitions
					// belong to the table directly.
					switch ((int)dbDataReader[Partitions2008.INDEX_ID])
					{
						case 0:
							sql2008Partition.Parent = sql2008Table;
							sql2008Table.AddPartition(sql2008Partition);
							break;
						default:
							{
								// The index, unique and primary-key checks are independent, so a
								// single partition object can be attached to more than one owner
								// when their ids coincide. Example: INDEX_ID 1 equal to
								// PrimaryKey.Id 1 attaches it to the primary key, and also to any
								// index or unique stored under id 1. In every case Parent is the
								// table, never the index.
								Sql2008Index sql2008Index = sql2008Table.IndexesById[(int)dbDataReader[Partitions2008.INDEX_ID]] as Sql2008Index;
								if (sql2008Index != null)
								{
									sql2008Partition.Parent = sql2008Table;
									sql2008Index.AddPartition(sql2008Partition);
								}

								Sql2008Unique sql2008Unique = sql2008Table.UniquesById[(int)dbDataReader[Partitions2008.INDEX_ID]] as Sql2008Unique;
								if (sql2008Unique != null)
								{
									sql2008Partition.Parent = sql2008Table;
									sql2008Unique.AddPartition(sql2008Partition);
								}

								//PrimaryKey
								if (sql2008Table.PrimaryKey != null && (int)dbDataReader[Partitions2008.INDEX_ID] == sql2008Table.PrimaryKey.Id)
								{
									// The primary key must also be a Sql2008PrimaryKey; any other
									// implementation is matched by id but does not receive the
									// partition.
									if (sql2008Table.PrimaryKey is Sql2008PrimaryKey primaryKey)
									{
										sql2008Partition.Parent = sql2008Table;
										primaryKey.AddPartition(sql2008Partition);
									}
								}
							}
							break;
					}
				}
			}
			catch (Exception ex)
			{
				Logger.Trace("ReloadPartitions2008");
				Logger.Trace(ex.Message);
				Logger.Trace(ex.StackTrace);
				throw;
			}
			finally
			{
				dbDataReader?.Close();
			}
		}
	}
}
