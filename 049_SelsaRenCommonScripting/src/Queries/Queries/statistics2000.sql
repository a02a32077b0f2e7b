SELECT o.[id] AS [object_id],
	o.[name] AS [object_name],
	t1.[indid] AS [stat_id],
	t1.[name] AS [stat_name],
	c.[name] AS [column_name],
	k.[keyno] AS [column_ordinal],
	CASE WHEN t1.[status] & 0x1000000 <> 0 THEN 1 ELSE 0 END AS [no_recompute]
FROM dbo.sysindexes AS t1
INNER JOIN dbo.sysobjects AS o ON o.[id] = t1.[id]
INNER JOIN dbo.sysindexkeys AS k ON k.[id] = t1.[id] AND k.[indid] = t1.[indid]
INNER JOIN dbo.syscolumns AS c ON c.[id] = k.[id] AND c.[colid] = k.[colid]
WHERE INDEXPROPERTY(t1.[id], t1.[name], 'IsStatistics') = 1 AND INDEXPROPERTY(t1.[id], t1.[name], 'IsAutoStatistics') = 0 AND o.[xtype] = 'U'
