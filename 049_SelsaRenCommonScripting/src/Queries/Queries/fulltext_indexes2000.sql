SELECT t1.[id] AS [table_id],
	(SELECT TOP 1 i.[indid] FROM dbo.sysindexes AS i WHERE i.[id] = t1.[id] AND i.[keycnt] = 1 AND INDEXPROPERTY(i.[id], i.[name], 'IsUnique') = 1 AND INDEX_COL(USER_NAME(t1.[uid]) + N'.' + t1.[name], i.[indid], 1) = COL_NAME(t1.[id], OBJECTPROPERTY(t1.[id], 'TableFulltextKeyColumn'))) AS [unique_index_id],
	t1.[ftcatid] AS [fulltext_catalog_id],
	c.[name] AS [fulltext_catalog_name]
FROM dbo.sysobjects AS t1
INNER JOIN dbo.sysfulltextcatalogs AS c ON c.[ftcatid] = t1.[ftcatid]
WHERE t1.[xtype] = 'U' AND t1.[ftcatid] > 0
