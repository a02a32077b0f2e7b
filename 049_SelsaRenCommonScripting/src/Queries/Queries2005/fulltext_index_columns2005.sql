SELECT t1.[object_id],
	t1.[column_id],
	t1.[type_column_id],
	t1.[language_id]
FROM sys.fulltext_index_columns AS t1
