SELECT t1.[object_id] AS [parent_object_id],
	t1.[index_id],
	t1.[name] AS [index_name],
	t1.[secondary_type] AS [secondary_type],
	t1.[using_xml_index_id],
	t1.[fill_factor],
	t1.[is_padded],
	t1.[ignore_dup_key],
	ISNULL(st.[no_recompute], 0) AS [no_recompute],
	t1.[allow_row_locks],
	t1.[allow_page_locks],
	ic.[column_id] AS [column_id],
	t1.[is_disabled],
	t1.[xml_index_type]
FROM sys.xml_indexes AS t1
INNER JOIN sys.index_columns AS ic ON ic.[object_id] = t1.[object_id] AND ic.[index_id] = t1.[index_id]
LEFT JOIN sys.stats AS st ON st.[object_id] = t1.[object_id] AND st.[stats_id] = t1.[index_id]
WHERE 1 = 1
