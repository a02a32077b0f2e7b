SELECT t1.[object_id] AS [object_id],
	ct.[source_object_id] AS [source_object_id],
	t1.[column_id],
	t1.[column_name],
	t1.[column_ordinal]
FROM cdc.captured_columns AS t1
INNER JOIN cdc.change_tables AS ct ON ct.[object_id] = t1.[object_id]
