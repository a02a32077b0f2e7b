SELECT t1.[column_id] AS [order_column_id],
	c.[name] AS [name],
	t1.[is_descending_key] AS [descending],
	t1.[object_id] AS [parent_id]
FROM sys.index_columns AS t1
INNER JOIN sys.objects AS o ON o.[object_id] = t1.[object_id] AND o.[type] = 'FT'
INNER JOIN sys.columns AS c ON c.[object_id] = t1.[object_id] AND c.[column_id] = t1.[column_id]
