SELECT t2.[id] AS [parent_table_id],
	t2.[indid] AS [index_id],
	t2.[colid] AS [column_id],
	t2.[keyno] AS [key_ordinal]
FROM dbo.sysindexkeys AS t2
INNER JOIN dbo.sysindexes AS t1 ON t1.[id] = t2.[id] AND t1.[indid] = t2.[indid]
INNER JOIN dbo.sysobjects AS o ON o.[id] = t1.[id] AND o.[xtype] = 'U'
WHERE t1.[indid] BETWEEN 1 AND 254 AND INDEXPROPERTY(t1.[id], t1.[name], 'IsStatistics') = 0 AND INDEXPROPERTY(t1.[id], t1.[name], 'IsHypothetical') = 0 AND t2.[id] = {0}
