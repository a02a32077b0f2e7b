SELECT o.[id] AS [object_id],
	o.[name] AS [object_name],
	t1.[indid] AS [stat_id],
	t1.[name] AS [stat_name]
FROM dbo.sysindexes AS t1
INNER JOIN dbo.sysobjects AS o ON o.[id] = t1.[id]
WHERE INDEXPROPERTY(t1.[id], t1.[name], 'IsStatistics') = 1 AND INDEXPROPERTY(t1.[id], t1.[name], 'IsAutoStatistics') = 0 AND o.[xtype] = 'U'
