SELECT t1.[id] AS [parent_table_id],
	t1.[indid] AS [index_id],
	t1.[name] AS [index_name],
	INDEXPROPERTY(t1.[id], t1.[name], 'IsUnique') AS [is_unique],
	INDEXPROPERTY(t1.[id], t1.[name], 'IsClustered') AS [is_clustered],
	CAST(t1.[rowcnt] AS bigint) AS [row_count],
	CAST(INDEXPROPERTY(t1.[id], t1.[name], 'IndexFillFactor') AS tinyint) AS [fill_factor],
	INDEXPROPERTY(t1.[id], t1.[name], 'IsPadIndex') AS [is_padded],
	CASE WHEN t1.[status] & 1 <> 0 THEN 1 ELSE 0 END AS [ignore_duplicate_key],
	CASE WHEN t1.[status] & 0x1000000 <> 0 THEN 1 ELSE 0 END AS [no_recompute],
	t1.[groupid] AS [file_group_id],
	CASE WHEN EXISTS (SELECT 1 FROM dbo.sysobjects AS k WHERE k.[parent_obj] = t1.[id] AND k.[name] = t1.[name] AND k.[xtype] = 'PK') THEN 1 ELSE 0 END AS [is_pk],
	CASE WHEN EXISTS (SELECT 1 FROM dbo.sysobjects AS k WHERE k.[parent_obj] = t1.[id] AND k.[name] = t1.[name] AND k.[xtype] = 'UQ') THEN 1 ELSE 0 END AS [is_uk],
	CASE WHEN EXISTS (SELECT 1 FROM dbo.sysobjects AS k WHERE k.[parent_obj] = t1.[id] AND k.[name] = t1.[name] AND k.[xtype] IN ('PK', 'UQ')) THEN 0 ELSE 1 END AS [is_index],
	FILEGROUP_NAME(t1.[groupid]) AS [file_group_name]
FROM dbo.sysindexes AS t1
INNER JOIN dbo.sysobjects AS o ON o.[id] = t1.[id] AND o.[xtype] = 'U'
WHERE t1.[indid] BETWEEN 1 AND 254 AND INDEXPROPERTY(t1.[id], t1.[name], 'IsStatistics') = 0 AND INDEXPROPERTY(t1.[id], t1.[name], 'IsHypothetical') = 0 AND t1.[id] = {0}
