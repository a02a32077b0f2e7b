SELECT t1.[id] AS [parent_table_id],
	t1.[indid] AS [index_id],
	t1.[name] AS [index_name],
	CASE WHEN EXISTS (SELECT 1 FROM dbo.sysobjects AS k WHERE k.[parent_obj] = t1.[id] AND k.[name] = t1.[name] AND k.[xtype] = 'PK') THEN 1 ELSE 0 END AS [is_pk],
	CASE WHEN EXISTS (SELECT 1 FROM dbo.sysobjects AS k WHERE k.[parent_obj] = t1.[id] AND k.[name] = t1.[name] AND k.[xtype] = 'UQ') THEN 1 ELSE 0 END AS [is_uk],
	CASE WHEN EXISTS (SELECT 1 FROM dbo.sysobjects AS k WHERE k.[parent_obj] = t1.[id] AND k.[name] = t1.[name] AND k.[xtype] IN ('PK', 'UQ')) THEN 0 ELSE 1 END AS [is_index]
FROM dbo.sysindexes AS t1
INNER JOIN dbo.sysobjects AS o ON o.[id] = t1.[id] AND o.[xtype] = 'U'
WHERE t1.[indid] BETWEEN 1 AND 254 AND INDEXPROPERTY(t1.[id], t1.[name], 'IsStatistics') = 0 AND INDEXPROPERTY(t1.[id], t1.[name], 'IsHypothetical') = 0
