SELECT t1.[object_id] AS [parent_object_id],
	t1.[index_id],
	t1.[name] AS [index_name],
	ic.[column_id] AS [column_id],
	c.[name] AS [column_name]
FROM sys.xml_indexes AS t1
INNER JOIN sys.index_columns AS ic ON ic.[object_id] = t1.[object_id] AND ic.[index_id] = t1.[index_id]
INNER JOIN sys.columns AS c ON c.[object_id] = ic.[object_id] AND c.[column_id] = ic.[column_id]
