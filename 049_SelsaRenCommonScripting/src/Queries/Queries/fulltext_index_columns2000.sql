SELECT t1.[id] AS [object_id],
	t1.[colid] AS [column_id],
	CAST(0 AS smallint) AS [type_column_id],
	CAST(t1.[language] AS int) AS [language_id]
FROM dbo.syscolumns AS t1
WHERE COLUMNPROPERTY(t1.[id], t1.[name], 'IsFulltextIndexed') = 1
