-- The foreign keys of the static-data table [{0}].[{1}] itself, which the updater disables while it reloads the rows.
SELECT
	ForeignKeyConstraintTableSchema = OBJECT_SCHEMA_NAME(fk.parent_object_id),
	ForeignKeyConstraintTableName = OBJECT_NAME(fk.parent_object_id),
	ForeignKeyConstraintName = fk.name
FROM sys.foreign_keys AS fk
WHERE fk.parent_object_id = OBJECT_ID(QUOTENAME(N'{0}') + N'.' + QUOTENAME(N'{1}'));
