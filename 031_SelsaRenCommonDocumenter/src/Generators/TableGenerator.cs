/*
 * Writes the documentation section for one SQL table into a DocumentGenerator. It starts with a
 * bookmarked title and description, then emits a fixed sequence of sections: properties, columns,
 * indexes, constraints, relationships, data model, triggers, dependencies, permissions, options,
 * the DDL script and per-index, per-statistic and per-relationship pages. Most sections are gated
 * by the per-object option collection looked up with DictKey, and most are built by filling a
 * TableDescription with column generators and passing it, with the row objects, to the generic
 * TableGenerator's GenerateTable or GeneratePropertyTable. The Table setter has to be called
 * before Generate, because every section reads m_table. Around the DDL script the table's lock
 * escalation value is briefly blanked and then written back, and text column statistics come from
 * one query per column run under a shared lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using Microsoft.Data.SqlClient;

using SelsaRen.Common.Documenter.Contexts;
using SelsaRen.Common.Documenter.Helpers;
using SelsaRen.Common.Documenter.Internal;
using SelsaRen.Common.Documenter.Internal.ColumnGenerators;
using SelsaRen.Common.Documenter.Internal.DataSources;
using SelsaRen.Common.Documenter.Internal.Options;
using SelsaRen.Common.ERModeler.Wrapper;
using SelsaRen.Common.Scripting;


namespace SelsaRen.Common.Documenter.Generators
{
	///<summary>
	/// Class for generating information about SQL table.
	///</summary>
	internal class TableGenerator : TableViewGenerator
	{

		#region Instance variables

		/// <summary>
		/// The table being documented. It is assigned through Table, read by every section of
		/// Generate, and briefly changed by ExcludeDefaultLockEscalationFromDDLScript and
		/// RestoreDefaultLockEscalation.
		/// </summary>
		SqlTable m_table;

		#endregion


		#region Constructors

		///<summary>
		/// Constructs a new instance of TableGenerator.
		///</summary>
		public TableGenerator(IDatabaseContext<IDatabaseDatasource> context)
			: base(context)
		{
		}

		#endregion


		#region Public properties

		///<summary>
		/// Returns the Dictionary key in format object_owner.object_name
		///</summary>
		internal string DictKey
		{
			// Recomputed on every access from the object type, m_table and the context, so it
			// reflects whichever table was last assigned.
			get { return DictKeyProvider.GetObjectKey(ObjectType.Table, m_table, Context); }
		}

		/// <summary>
		/// Write-only; callers assign the table here before calling Generate, and one generator can
		/// document several tables by reassigning it between calls.
		/// </summary>
		internal SqlTable Table
		{
			set { m_table = value; }
		}

		#endregion


		#region Public methods

		///<summary>
		/// Generates information about current SQL table.
		///</summary>
		internal override void Generate(DocumentGenerator generator)
		{
			// Computed once and reused as the lookup key for every IsChecked call below, so all
			// section switches refer to the same table entry.
			string key = DictKey;
			DatabaseOptions dbOptions = generator.Options.DbOptions;
			DbObjectOptionCollection objectOptions = dbOptions.DbObjectOptionCollection;

			//Write table ddl name
			generator.StartBookmark(Context, m_table);
			// The title is written between StartBookmark and EndBookmark, so the bookmark covers
			// just this heading line.
			GenerateTitle(generator, m_table, "Table", GeneralHelper.GetFullObjectName(Database, m_table, generator.Options));
			generator.EndBookmark();

			// Generate table name and extended description
			ObjectGenerator.GenerateDescription(generator, m_table, objectOptions.IsChecked(key, "ExtendedProperties"));


			// These two values decide which optional property and option columns are added;
			// sql12Table is non-null only when the model object's runtime type is Sql2012Table.
			bool sql2005Compatible = Context.Database.IsSql2005Compatible;
			Sql2012Table sql12Table = m_table as Sql2012Table;

			#region Table Properties

			// Each Columns.Add appends one property to the properties table, in the order added;
			// GeneratePropertyTable then renders them for the single m_table object.
			if (objectOptions.IsChecked(key, "Properties"))
			{
				//Write text caption
				generator.SetStyle(StyleTypes.SecondaryHeader);
				generator.WriteLine("Table Properties");

				//Create properties table
				TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> propertiesTable = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();

				// Schema
				if (sql2005Compatible)
				{
					// The schema link is only added for SQL Server 2005-compatible databases; the
					// owner column that follows is added for every version.
					propertiesTable.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetSchemaObject, "Schema"));
				}

				// Owner
				propertiesTable.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetOwnerObject, Resources.COLUMN_OWNER));

				// Replicated
				if (sql2005Compatible)
				{
					propertiesTable.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetTableReplicated, "Table is replicated"));
				}

				// Creation date
				if (generator.Options.DbOptions.PerfomanceIntensive.ExtraAttributes)
				{
					// Creation date is read under the same ExtraAttributes switch as the size
					// columns below; generator.Options.DbOptions here is the same object held in
					// dbOptions.
					propertiesTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetCreationDate, Resources.COLUMN_CREATION_DATE));
				}

				//Object ID
				propertiesTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetId, Resources.COLUMN_ID));

				// File group
				propertiesTable.Columns.Add(new TableColumnLinkGenerator<SqlObject>(DelegateHelper.GetTableFileGroup, "Located On"));

				// Extra Attributes
				if (dbOptions.PerfomanceIntensive.ExtraAttributes)
				{
					// Data and index sizes are gated by ExtraAttributes, so with it off the
					// properties table goes straight from file group to row count.
					propertiesTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetTableDataSize, "Data size KB"));
					propertiesTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetTableIndexSize, "Index size KB"));
				}

				// Rows
				propertiesTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetTableRowsCount, "Rows"));

				// Five change-tracking, filestream and lock-escalation properties appear only when
				// the database reports SQL Server 2008 compatibility.
				if (Context.Database.IsSql2008Compatible)
				{
					propertiesTable.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetTableChangeTracking, "ChangeTrackingEnabled"));

					propertiesTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetTableFileStreamFileGroupName, "FileStreamFileGroup"));

					propertiesTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetTableFileStreamPartitionScheme,
																						"FileStreamPartitionScheme"));

					propertiesTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetTableLockEscalation,
																						"LockEscalation"));


					propertiesTable.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetTableTrackColumnsUpdatedEnabled,
																						 "TrackColumnsUpdated"));
				}

				// The seven filetable properties depend on the table object's runtime type rather
				// than on a compatibility flag.
				if (sql12Table != null)
				{
					propertiesTable.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetTableIsFiletable, "Table is filetable"));
					propertiesTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetFiletableDirectory, "Filetable directory"));
					propertiesTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetFiletableCollate, "Filetable collate"));
					propertiesTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetFiletablePrimaryKey, "Filetable primary key"));
					propertiesTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetFiletableStreamIdUnique, "Filetable streamid unique"));
					propertiesTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetFiletableFullPathUnique, "Filetable fullpath unique"));
					propertiesTable.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(DelegateHelper.GetIsFiletableEnabled, "Filetable is enabled"));
				}

				// Memory-optimized and durability properties are added only for SQL Server
				// 2014-compatible databases.
				if (Context.Database.IsSql2014Compatible)
				{
					propertiesTable.Columns.Add(new TableColumnYesNoGenerator<SqlObject>(DelegateHelper.IsMemoryOptimized, "Is memory optimized"));
					propertiesTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetDurability, "Durability"));
				}

				//Generate properties table
				TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, m_table, propertiesTable);
			}

			#endregion


			#region Creation Options

			// Documents three session settings recorded for the table, each rendered as plain data
			// rather than a yes/no value.
			if (objectOptions.IsChecked(key, "CreationOptions"))
			{
				//Write text caption
				generator.SetStyle(StyleTypes.SecondaryHeader);
				generator.WriteLine("Creation Options");

				//Create properties table
				TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> creationOptionsTable = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();

				// Quoted
				creationOptionsTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetTableQuoted, "QUOTED_IDENTIFIER"));
				// Ansi nulls
				creationOptionsTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetTableAnsiNulls, "ANSI_NULLS"));
				// Ansi padding
				creationOptionsTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetTableAnsiPadding, "ANSI_PADDING"));

				//Generate properties table
				TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, m_table, creationOptionsTable);
			}

			#endregion


			#region Columns

			// The same caption is reused for the name column of the columns, check and identity
			// tables.
			string nameCol = Resources.NAME_COLUMN_CAPTION;
			// Lists every entry of m_table.Columns that is a SqlColumn, with a counted footer
			// using the "column(s)" label.
			if (objectOptions.IsChecked(key, "Columns"))
			{
				//Create properties table
				TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlColumn> columnsTable = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlColumn>();
				columnsTable.Header = "Columns";
				columnsTable.OnEmptyList = "No recordsets returned";
				columnsTable.ShowCount = true;
				columnsTable.ObjectNameForCounter = "column(s)";
				// The same 95-wide WidthDescription is used for every list table in this file.
				columnsTable.TableWidth = new WidthDescription(95, true);

				//Fill columns table columns

				//Name
				columnsTable.Columns.Add(new TableColumnSubObjectNameGenerator<SqlColumn>(nameCol, new WidthDescription(130), false));

				// Description
				columnsTable.Columns.Add(new TableColumnDescriptionGenerator("Description", new WidthDescription(160)));

				// Computed
				if (generator.Options.DbOptions.PerfomanceIntensive.ExtraAttributes)
				{
					// The IsComputed flag is only shown when ExtraAttributes is on, so the column
					// layout differs between the two settings.
					columnsTable.Columns.Add(new TableColumnYesNoGenerator<SqlColumn>(DelegateHelper.GetIsComputed, "IsComputed", new WidthDescription(20, true)));
				}

				// Datatype
				columnsTable.Columns.Add(new TableColumnDatatypeGenerator());
				// Max Length
				columnsTable.Columns.Add(new TableColumnDataGenerator<SqlColumn>(DelegateHelper.GetMaxLengthForSubObject, "Max length", new WidthDescription(10, true)));
				// Nullable
				columnsTable.Columns.Add(new TableColumnYesNoGenerator<SqlColumn>(DelegateHelper.GetNullableForColumn, "Nullable", new WidthDescription(80)));

				// Default, IsGUID, SPARSE (2008-compatible only) and the computed expression are
				// all extra attributes; with the option off the table ends at Nullable.
				if (generator.Options.DbOptions.PerfomanceIntensive.ExtraAttributes)
				{
					// Default
					columnsTable.Columns.Add(new TableColumnLinkGenerator<SqlColumn>(DelegateHelper.GetDefaultForColumn, "Default", new WidthDescription(70)));
					// Is GUID
					columnsTable.Columns.Add(new TableColumnYesNoGenerator<SqlColumn>(DelegateHelper.GetIsRowGuidColForColumn, "IsGUID", new WidthDescription(60)));

					if (Context.Database.IsSql2008Compatible)
					{
						// SPARSE
						columnsTable.Columns.Add(new TableColumnYesNoGenerator<SqlColumn>(DelegateHelper.GetIsSparseForColumn, "SPARSE", new WidthDescription(65)));
					}

					columnsTable.Columns.Add(new TableColumnDataGenerator<SqlColumn>(DelegateHelper.GetCaluculatedExpression,
																					 "Computed Value",
																					 new WidthDescription(90)));
				}

				//Generate table
				List<SqlColumn> columns = new List<SqlColumn>();
				// Entries that are not SqlColumn are skipped by the as-cast and null check, so the
				// row count can be lower than m_table.Columns.Count.
				foreach (SqlSubObject sso in m_table.Columns)
				{
					SqlColumn column = sso as SqlColumn;
					if (column != null)
					{
						columns.Add(column);
					}
				}
				TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlColumn>.GenerateTable(generator, Context, columns, columnsTable);
			}


			#endregion


			#region Computed Columns

			// Reuses the "Columns" switch, so computed columns are listed whenever the main column
			// list is; the filter below adds the IsComputed condition.
			if (objectOptions.IsChecked(key, "Columns"))
			{
				//Create properties table
				TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlColumn> columnsTable = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlColumn>();
				columnsTable.Header = "Computed columns";
				columnsTable.OnEmptyList = "No recordsets returned";
				columnsTable.ShowCount = false;
				columnsTable.TableWidth = new WidthDescription(95, true);

				//Fill columns table columns

				//Name
				columnsTable.Columns.Add(new TableColumnDataGenerator<SqlColumn>(DelegateHelper.GetComputedColumnName, "Name", new WidthDescription(30, true)));

				// Computed Definition
				columnsTable.Columns.Add(new TableColumnDataGenerator<SqlColumn>(DelegateHelper.GetComputedDefinition, "Column definition", new WidthDescription(30, true)));

				//Generate table
				List<SqlColumn> columns = new List<SqlColumn>();
				foreach (SqlSubObject sso in m_table.Columns)
				{
					SqlColumn column = sso as SqlColumn;
					// A table with no computed columns gives an empty list, which is rendered with
					// the OnEmptyList text set above.
					if (column != null && column.IsComputed)
					{
						columns.Add(column);
					}
				}
				TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlColumn>.GenerateTable(generator, Context, columns, columnsTable);
			}

			#endregion


			#region Column statistics

			// Called unconditionally; the method returns early unless statistical data analysis is
			// enabled.
			GenerateTextColumnStatistics(generator);

			#endregion


			List<SqlSubObject> explicitIndexes;
			Sql2012Index columnStoreIndex;
			// Splits the table's indexes into explicit ones and at most one columnstore index.
			// This runs before any option check because both results are also needed by the
			// explicit index pages near the end.
			DelegateHelper.GetSqlIndexes(m_table, out explicitIndexes, out columnStoreIndex);


			#region Indexes

			if (objectOptions.IsChecked(key, "Indexes"))
			{
				// Explicit indexes are listed first, then the columnstore table (2012-compatible
				// only), then the fulltext table.
				GenerateIndexList(generator, explicitIndexes);

				if (Database.IsSql2012Compatible)
				{
					//Generate table indexes list
					List<SqlSubObject> indexes = new List<SqlSubObject>();
					// The list holds zero or one index; when empty, GenerateTableForIndex shows
					// "No columnstore index exist".
					Sql2012Index columnStoreIndexToSort = columnStoreIndex;
					if (columnStoreIndexToSort != null)
					{
						indexes.Add(columnStoreIndexToSort);
					}

					GenerateTableForIndex(generator, "Columnstore Index", "No columnstore index exist", indexes);
				}

				//Generate table indexes list
				List<SqlSubObject> fulltextIndexes = new List<SqlSubObject>();
				// Same zero-or-one pattern for the fulltext index, which comes from the table
				// object rather than from GetSqlIndexes.
				if (m_table.FulltextIndex != null)
				{
					fulltextIndexes.Add(m_table.FulltextIndex);
				}

				GenerateTableForIndex(generator, "Fulltext Index", "No fulltext index exist", fulltextIndexes);
			}

			#endregion

			#region Statistics

			// Statistics are listed here; their detail pages are written later, after the DDL
			// script.
			if (objectOptions.IsChecked(key, "Statistics"))
			{
				GenerateStatisticsList(generator, m_table.Statistics);
			}

			#endregion


			#region Check

			if (objectOptions.IsChecked(key, "Checks"))
			{
				//Create properties table
				TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject> checkTable = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>();
				checkTable.Header = "Check Constraints";
				checkTable.OnEmptyList = "No check constraints exist";
				checkTable.TableWidth = new WidthDescription(95, true);
				checkTable.ShowCount = false;

				//Name
				checkTable.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(DelegateHelper.GetName, nameCol));
				// Expression
				checkTable.Columns.Add(new TableColumnDataGenerator<SqlSubObject>(DelegateHelper.GetCheckExpression, "Expression"));

				//Generate table
				List<SqlSubObject> checks = new List<SqlSubObject>();
				// The checks are copied into a List so they can be passed to the generic
				// GenerateTable.
				foreach (SqlSubObject check in m_table.Checks)
				{
					checks.Add(check);
				}
				TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GenerateTable(generator, Context, checks, checkTable);
			}

			#endregion


			#region Identity

			// A table has at most one identity column here, so the identity table has zero or one
			// row.
			if (objectOptions.IsChecked(key, "Identity"))
			{
				//Create properties table
				TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject> identityTable = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>();
				identityTable.Header = "Identity Column";
				identityTable.OnEmptyList = "No identity column exists";
				identityTable.TableWidth = new WidthDescription(95, true);
				identityTable.ShowCount = false;

				//Fill identity table columns
				//Name
				identityTable.Columns.Add(
					new TableColumnDataGenerator<SqlSubObject>(DelegateHelper.GetName, nameCol));

				// Seed
				identityTable.Columns.Add(
					new TableColumnDataGenerator<SqlSubObject>(DelegateHelper.GetIdentitySeed,
															   "Seed",
															   new WidthDescription(20, true)));

				identityTable.Columns.Add(
					new TableColumnDataGenerator<SqlSubObject>(DelegateHelper.GetIdentityIncrement,
															   "Increment",
															   new WidthDescription(20, true)));

				// Unlike the other columns, the replication flag also passes a VerticalMiddle
				// style to the yes/no generator.
				identityTable.Columns.Add(
					new TableColumnYesNoGenerator<SqlSubObject>(DelegateHelper.GetIdentityNotForReplication,
															   "Not for replication",
															   StyleTypes.VerticalMiddle, new WidthDescription(20, true)));

				//Generate table
				List<SqlSubObject> identities = new List<SqlSubObject>();
				if (m_table.IdentityColumn != null)
				{
					identities.Add(m_table.IdentityColumn);
				}
				TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GenerateTable(generator, Context, identities, identityTable);
			}

			#endregion


			#region Relationships

			// Tables whose foreign keys point at this table, taken from m_table.References, with
			// links to the foreign key and to the referenced key or unique constraint.
			if (objectOptions.IsChecked(key, "Relationships"))
			{
				TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject> refTables = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>();
				refTables.Header = "Referencing Tables";
				refTables.OnEmptyList = "No referencing tables exist";
				refTables.TableWidth = new WidthDescription(95, true);
				refTables.ObjectNameForCounter = "table(s)";
				refTables.Columns.Add(new TableColumnLinkGenerator<SqlSubObject>(DelegateHelper.GetForeignTableByReference, "Table"));
				refTables.Columns.Add(new TableColumnLinkSubObjGenerator<SqlSubObject>(DelegateHelper.GetForeignKeyByReference, "Foreign key", new WidthDescription(35, true)));
				refTables.Columns.Add(new TableColumnLinkSubObjGenerator<SqlSubObject>(DelegateHelper.GetPrimaryOrUniqueByReference, "Primary key or unique constraint", new WidthDescription(35, true)));

				List<SqlSubObject> refTablesList = new List<SqlSubObject>();
				foreach (SqlSubObject item in m_table.References)
				{
					refTablesList.Add(item);
				}
				TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GenerateTable(generator, Context, refTablesList, refTables);
			}

			// The reverse direction: tables this table points to, built from m_table.ForeignKeys
			// under the same "Relationships" switch.
			if (objectOptions.IsChecked(key, "Relationships"))
			{
				TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject> refedTables = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>();
				refedTables.Header = "Referenced Tables";
				refedTables.OnEmptyList = "No referenced tables exist";
				refedTables.TableWidth = new WidthDescription(95, true);
				refedTables.ObjectNameForCounter = "table(s)";
				refedTables.Columns.Add(new TableColumnLinkGenerator<SqlSubObject>(DelegateHelper.GetRefTable, "Table"));
				refedTables.Columns.Add(new TableColumnLinkSubObjGenerator<SqlSubObject>(DelegateHelper.GetPrimaryOrUniqueByForeign, "Primary key or unique constraint", new WidthDescription(35, true)));
				refedTables.Columns.Add(new TableColumnLinkSubObjGenerator<SqlSubObject>(DelegateHelper.GetSubObject, "Foreign key", new WidthDescription(35, true)));

				List<SqlSubObject> refedTablesList = new List<SqlSubObject>();
				foreach (SqlSubObject item in m_table.ForeignKeys)
				{
					refedTablesList.Add(item);
				}
				TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GenerateTable(generator, Context, refedTablesList, refedTables);
			}

			#region Data model

			// DataModels is a document-wide option, not a per-table switch, so the diagram depends
			// only on the global setting.
			if (dbOptions.DataModels)
			{
				GenerateDataModel(generator);
			}
			#endregion

			#endregion


			#region Triggers

			// Skipped entirely when the table has no triggers, so no empty trigger section is
			// written.
			if (objectOptions.IsChecked(key, "Triggers") && m_table.Triggers.Count > 0)
			{
				GenerateTriggerList(generator, GeneralHelper.GetSqlObjects(m_table.Triggers), true);
			}

			#endregion

			// Reports partial progress after the listing sections, before dependencies, extended
			// properties and the script.
			generator.SetPartialProgressInc();

			// Dependencies and extended properties are written without checking any option key
			// here.
			GenerateDependencies(generator, m_table);

			GenerateExtendedProperties(generator, m_table);

			#region Permissions

			if (objectOptions.IsChecked(key, "Permissions"))
			{
				// PermissionDescriptions comes from the base class and supplies the captions for
				// the table permission list.
				GenerateTablePermissions(generator, m_table, this.PermissionDescriptions);
			}

			#endregion


			#region Table Options

			// Table-level options; "Large value types out of row" is only added for
			// 2005-compatible databases.
			if (objectOptions.IsChecked(key, "OptionsSection"))
			{
				//Write text caption
				generator.SetStyle(StyleTypes.SecondaryHeader);
				generator.WriteLine("Table Options");

				//Create properties table
				TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject> optionsTable = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlObject>();

				// Pin table
				optionsTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetTablePinTable, "Pin table"));
				// Table lock on bulk load
				optionsTable.Columns.Add(
					new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetTableLockOnBulk,
															"Table lock on bulk load"));
				// Insert row lock
				optionsTable.Columns.Add(
					new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetTableInsertRowLock,
															"Insert row lock"));
				// Text in row
				optionsTable.Columns.Add(new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetTableTextInRow, "Text in row"));

				// Large value types out of row
				if (sql2005Compatible)
				{
					optionsTable.Columns.Add(
						new TableColumnDataGenerator<SqlObject>(DelegateHelper.GetTableLargeValueTypes,
																"Large value types out of row"));
				}

				//Generate properties table
				TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlObject>.GeneratePropertyTable(generator, Context, m_table, optionsTable);
			}

			#endregion


			// Order matters: the default lock escalation is blanked before the script is generated
			// and written back right after, so the DDL script omits the default "TABLE" setting.
			bool restoreLockEscalation = this.ExcludeDefaultLockEscalationFromDDLScript();
			GenerateSqlScript(generator, m_table);
			this.RestoreDefaultLockEscalation(restoreLockEscalation);


			#region Explicit Index

			// Detail pages need both the Indexes and ExplicitIndexes switches. One IndexGenerator
			// is reused by reassigning Index before each Generate call.
			if (objectOptions.IsChecked(key, "Indexes") &&
				objectOptions.IsChecked(key, "ExplicitIndexes"))
			{
				//Generate explicit indexes creation and drop scripts
				IndexGenerator ig = new IndexGenerator(Context);
				foreach (SqlSubObject index in explicitIndexes)
				{
					ig.Index = index;
					ig.Generate(generator);
				}
				// The columnstore index gets its page after all explicit indexes, and the fulltext
				// index last, through its own generator.
				if (columnStoreIndex != null)
				{
					ig.Index = columnStoreIndex;
					ig.Generate(generator);
				}

				if (m_table.FulltextIndex != null)
				{
					FullTextIndexGenerator fti = new FullTextIndexGenerator(Context);
					fti.Index = m_table.FulltextIndex;
					fti.Generate(generator);
				}
			}

			#endregion


			#region Explicit Statistics

			if (objectOptions.IsChecked(key, "Statistics") &&
				objectOptions.IsChecked(key, "ExplicitStatistics"))
			{
				// Writes one page per statistic when both statistics switches are on.
				GenerateStatisticPages(generator, m_table.Statistics);
			}

			#endregion


			#region Explicit Relationships

			// One RelationShipGenerator is reused for every foreign key, and the foreach casts
			// each entry to SqlForeignKey.
			if (objectOptions.IsChecked(key, "Relationships") && objectOptions.IsChecked(key, "ExplicitRelationships"))
			{
				//Generate explicit relationship creation and drop scripts
				RelationShipGenerator rsg = new RelationShipGenerator(Context);
				foreach (SqlForeignKey fk in m_table.ForeignKeys)
				{
					rsg.ForeignKey = fk;
					rsg.Generate(generator);
				}
			}

			#endregion
			// Column-level permissions come last, after all detail pages, under the same switch as
			// the table permissions.
			if (objectOptions.IsChecked(key, "Permissions"))
			{
				GenerateColumnPermissions(generator, m_table);
			}
		}

		/// <summary>
		/// Exclude the DEFAULT lock escalation from the table DDL script by removing it's lock escalation property
		/// </summary>
		/// <returns>True, if default lock escalation property should be excluded and the lock escalation value should be restored, otherwise false.</returns>
		private bool ExcludeDefaultLockEscalationFromDDLScript()
		{
			// Only a Sql2008Table whose LockEscalation equals "TABLE" (case-insensitive) is
			// changed: it is set to an empty string and true is returned. For example, "table" is
			// blanked and gives true, "AUTO" is left as is and gives false, and any other table
			// type gives false.
			bool restore = false;
			Sql2008Table sql8Table = m_table as Sql2008Table;

			if (sql8Table != null && string.Equals(sql8Table.LockEscalation, "TABLE", StringComparison.OrdinalIgnoreCase))
			{
				sql8Table.LockEscalation = string.Empty;
				restore = true;
				// Assigns the same object back; the change has already been made in place through
				// sql8Table.
				m_table = sql8Table;
			}
			return restore;
		}

		/// <summary>
		/// Generate Data model
		/// </summary>
		/// <param name="generator">The generator</param>
		private void GenerateDataModel(DocumentGenerator generator)
		{
			// The header is written whether or not the image can be created.
			generator.SetStyle(StyleTypes.SecondaryHeader);
			generator.WriteLine("Data model");

			string imageFileName = this.GetDataModel(Context.Database.InternalScripting);
			if (imageFileName != null)
			{
				// The temporary image file is deleted after it is inserted into the document; if
				// image creation failed, only the error text is written.
				generator.InsertImageWithStretch(imageFileName);
				generator.WriteLine();
				File.Delete(imageFileName);
			}
			else
			{
				generator.WriteLine("Error data model");
			}
		}

		/// <summary>
		/// Generate table for columnstore and fulltext indexes
		/// </summary>
		/// <param name="generator"></param>
		/// <param name="headerLabel"></param>
		/// <param name="emptyListLabel"></param>
		/// <param name="objects"></param>
		private void GenerateTableForIndex(DocumentGenerator generator, string headerLabel, string emptyListLabel, IEnumerable<SqlSubObject> objects)
		{
			// Builds a three-column table (linked name, description, size in KB) used for both the
			// columnstore and the fulltext index lists.
			TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject> table = new TableDescription<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>();
			table.Header = headerLabel;
			table.OnEmptyList = emptyListLabel;
			table.TableWidth = new WidthDescription(95, true);
			table.ShowCount = false;

			// Name
			table.Columns.Add(
				new TableColumnLinkSubObjGenerator<SqlSubObject>(DelegateHelper.GetSubObject, Resources.NAME_COLUMN_CAPTION, new WidthDescription(35, true)));

			// Descrpition
			table.Columns.Add(new TableColumnDescriptionGenerator());

			// Size Kb
			table.Columns.Add(
				new TableColumnDataGenerator<SqlSubObject>(DelegateHelper.GetIndexSize,
														   "Size KB"));

			TableGenerator<IDatabaseContext<IDatabaseDatasource>, SqlSubObject>.GenerateTable(generator, Context, objects, table);
		}

		/// <summary>
		/// Generate the text column statistics
		/// </summary>
		/// <param name="generator">the document generator</param>
		private void GenerateTextColumnStatistics(DocumentGenerator generator)
		{
			// ReceiveTextColumnsStatistics, which queries the server once per column, is only
			// reached when statistical data analysis is enabled.
			if (!generator.Options.DbOptions.PerfomanceIntensive.StatisticalDataAnalysis)
			{
				return;
			}

			TableDescription<IDatabaseContext<IDatabaseDatasource>, TextColumnStatistics> table =
				new TableDescription<IDatabaseContext<IDatabaseDatasource>, TextColumnStatistics>();

			table.TableWidth = new WidthDescription(95, true);
			table.OnEmptyList = "No text columns exist";
			table.Header = "Text Column Statistics";
			table.ObjectNameForCounter = "text column(s)";

			// Column name generator
			table.Columns.AddRange(new ITableColumnGenerator<IDatabaseContext<IDatabaseDatasource>, TextColumnStatistics>[]
								   {
										 new TableColumnDataGenerator<TextColumnStatistics>(TextColumnStatistics.GetColumnName, Resources.NAME_COLUMN_CAPTION),
										 new TableColumnDataGenerator<TextColumnStatistics>(TextColumnStatistics.GetDataType, "Data type"),
										 new TableColumnDataGenerator<TextColumnStatistics>(TextColumnStatistics.GetAverageLength, "Avg. length"),
										 new TableColumnDataGenerator<TextColumnStatistics>(TextColumnStatistics.GetMinLength, "Min. length"),
										 new TableColumnDataGenerator<TextColumnStatistics>(TextColumnStatistics.GetMaxLength, "Max. length"),
										 new TableColumnDataGenerator<TextColumnStatistics>(TextColumnStatistics.GetUsageRating, "Usage rating"),
								   });

			TableGenerator<IDatabaseContext<IDatabaseDatasource>, TextColumnStatistics>.GenerateTable(generator, Context, ReceiveTextColumnsStatistics(), table);
		}

		/// <summary>
		/// Gets DataModel diagram
		/// </summary>
		/// <param name="scripting">Scripting</param>
		/// <returns>DataModel diagram image path</returns>
		private string GetDataModel(SelsaRen.Common.Scripting.Scripting scripting)
		{
			// Builds a per-table key from server name, database name and table key with a "_dm"
			// suffix. For example, server "S", database "D" and key "K" give "S.D.K_dm", which
			// GetTempFileName turns into a path in the intermediary folder.
			string fileKey = string.Format(CultureInfo.InvariantCulture, "{0}.{1}.{2}{3}", scripting.Description.ServerName, scripting.Description.Name, m_table.Key, "_dm");
			string imageFileName = ServerDataSource.GetTempFileName(DocumentGenerator.IntermediaryFolder, fileKey);

			// If image creation returns false, null is returned, and GenerateDataModel writes its
			// error text.
			if (!Classes.Objects.ImageCreator.CreateImage(m_table, imageFileName))
			{
				imageFileName = null;
			}

			return imageFileName;
		}

		/// <summary>
		/// Receives the statistical information about text columns of the current table
		/// </summary>
		/// <returns>A collection of text column statistics</returns>
		private IEnumerable<TextColumnStatistics> ReceiveTextColumnsStatistics()
		{
			// Statistics need live queries, so any data source that is not an
			// OnlineDatabaseDataSource yields an empty list and the "No text columns exist" text.
			OnlineDatabaseDataSource dataSource = Database as OnlineDatabaseDataSource;
			if (dataSource == null)
			{
				return new List<TextColumnStatistics>();
			}

			List<TextColumnStatistics> tcss = new List<TextColumnStatistics>();
			// The foreach casts every entry of m_table.Columns to SqlColumn and runs one query per
			// column.
			foreach (SqlColumn column in m_table.Columns)
			{
				// Single quotes are doubled so the names can sit inside the T-SQL string literals
				// below; for example, O'Neil becomes O''Neil.
				string table = (m_table.Name ?? string.Empty).Replace("'", "''");
				string fullTableName = (m_table.QualifiedName ?? string.Empty).Replace("'", "''");
				string column_name = (column.Name ?? string.Empty).Replace("'", "''");

				// The query sets @type only for char, varchar, nchar and nvarchar columns of a
				// user table, as the type name plus precision, e.g. "varchar(50)". It then builds
				// and executes a dynamic SELECT for average, minimum and maximum length and usage
				// rating. The average is sum(len)/count(*) in integer arithmetic. The rating is
				// max length over col_length, which is in bytes: a maximum of 30 in varchar(50)
				// gives 0.600, and in nvarchar(50) gives 0.300. For other column types @type stays
				// NULL, and the checks below skip a result with no row or a null data type.
				string query = string.Format(CultureInfo.InvariantCulture, @"SET quoted_identifier OFF
SET NOCOUNT ON
SET ANSI_WARNINGS OFF

DECLARE @str VARCHAR(8000)
DECLARE @tbl VARCHAR(50)
DECLARE @tbl_full VARCHAR(100)
DECLARE @col VARCHAR(65)
DECLARE @type CHAR(17)

SET @tbl = '{0}'
SET @tbl_full = '{1}'
SET @col = '{2}'

SELECT  @type = dbo.systypes.name + '('
		+ CONVERT(VARCHAR(4), dbo.syscolumns.prec) + ')'
FROM    dbo.sysobjects
		INNER JOIN dbo.syscolumns ON dbo.sysobjects.id = dbo.syscolumns.id
		INNER JOIN dbo.systypes ON dbo.syscolumns.xtype = dbo.systypes.xtype
WHERE   ( dbo.sysobjects.name = @tbl )
		AND ( dbo.syscolumns.name = @col )
		AND ( dbo.sysobjects.xtype = 'U' )
		AND ( dbo.systypes.name IN ( N'char', N'varchar', N'nchar',
									 N'nvarchar' ) )
									 
SET @str = 'select ' + '''' + @type + ''''
	+ ' as [DataType], ((select sum(len( ' + QUOTENAME(@col) + ' )) from ' + @tbl_full
	+ ' ) / (select count(*) from ' + @tbl_full + ' )) as [Avg Length],
(select min(len( ' + QUOTENAME(@col) + ' )) from ' + @tbl_full + ' ) as [Min Length],
(select max(len( ' + QUOTENAME(@col) + ' )) from ' + @tbl_full + ' ) as [Max Length],
(select CONVERT(decimal(10,3), max(len( ' + QUOTENAME(@col)
	+ ' ))) / CONVERT(decimal(10,3),(col_length( ' + '''' + REPLACE(@tbl_full, '''', '''''') + ''''
	+ ',' + '''' + REPLACE(@col, '''', '''''') + '''' + '))) from ' + @tbl_full
	+ ' ) as [Column Usage Rating]'
	
EXEC (@str)

SET quoted_identifier ON", table, fullTableName, column_name);

				// Any exception while querying or reading one column is swallowed by the outer
				// catch, and the loop moves on to the next column.
				try
				{
					// All queries run under the shared DbMutex.Mutex lock, so they are serialized
					// with other code that locks the same object.
					lock (DbMutex.Mutex)
					{
						using (SqlDataReader reader = dataSource.ExecuteQuery(query))
						{
							if (!reader.Read())
							{
								// Leaving by continue disposes the reader and releases the lock
								// before the next column is processed.
								continue;
							}

							// Columns are read by position: data type, average, minimum and
							// maximum length, then usage rating.
							string dataType = reader[0] as string;
							object averageLength = reader[1];
							object minLength = reader[2];
							object maxLength = reader[3];
							object columnUsageRating = reader[4];

							if (dataType == null)
							{
								continue;
							}

							// Precision is -1 for the max types, so "varchar(-1)" and
							// "nvarchar(-1)" are shown as "(max)". The comparison trims first
							// because @type is CHAR(17) and comes back space-padded.
							if (string.Equals(dataType.Trim(), "nvarchar(-1)", StringComparison.InvariantCultureIgnoreCase))
							{
								dataType = "nvarchar(max)";
							}
							if (string.Equals(dataType.Trim(), "varchar(-1)", StringComparison.InvariantCultureIgnoreCase))
							{
								dataType = "varchar(max)";
							}

							// A NULL result, such as the aggregates over an empty table, arrives
							// as DBNull, and Convert throws on it. Each failed conversion falls
							// back to 0, so rows are still added with zero lengths.
							try { averageLength = Convert.ToInt32(averageLength); }
							catch { averageLength = 0; }

							try { minLength = Convert.ToInt32(minLength); }
							catch { minLength = 0; }

							try { maxLength = Convert.ToInt32(maxLength); }
							catch { maxLength = 0; }

							try { columnUsageRating = Convert.ToDecimal(columnUsageRating); }
							catch { columnUsageRating = decimal.Zero; }

							// The trimmed type is stored, removing the CHAR(17) padding; the casts
							// rely on every value having been converted above.
							tcss.Add(new TextColumnStatistics(column, dataType.Trim(), (int)averageLength, (int)minLength, (int)maxLength, (decimal)columnUsageRating));
						}
					}
				}
				catch { }
			}

			return tcss;
		}

		/// <summary>
		/// Restore lock escalation property to original value
		/// </summary>
		/// <param name="doRestore">Restore if true</param>
		private void RestoreDefaultLockEscalation(bool doRestore)
		{
			// Writes "TABLE" back only when the exclude step returned true and the table is still
			// a Sql2008Table; the stored value ends up uppercase even if it was originally lower
			// or mixed case.
			if (doRestore)
			{
				Sql2008Table sql8Table = m_table as Sql2008Table;

				if (sql8Table != null)
				{
					sql8Table.LockEscalation = "TABLE";
					m_table = sql8Table;
				}
			}
		}
		#endregion
	}
}
