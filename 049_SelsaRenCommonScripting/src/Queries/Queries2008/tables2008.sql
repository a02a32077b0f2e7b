SELECT t1.[object_id] AS [table_id],
	i.[data_space_id] AS [data_space_id],
	t1.[lob_data_space_id],
	CAST(ic.[seed_value] AS decimal(38, 0)) AS [identity_seed],
	CAST(ic.[increment_value] AS decimal(38, 0)) AS [identity_increment],
	t1.[filestream_data_space_id],
	t1.[lock_on_bulk_load],
	t1.[is_replicated],
	t1.[has_replication_filter],
	t1.[is_merge_published],
	t1.[is_sync_tran_subscribed],
	t1.[text_in_row_limit],
	CAST(ISNULL(OBJECTPROPERTY(t1.[object_id], 'TableIsAnsiPaddingOn'), 0) AS int) AS [is_ansi_padding_on],
	t1.[large_value_types_out_of_row],
	(SELECT CAST(SUM(p.[rows]) AS bigint) FROM sys.partitions AS p WHERE p.[object_id] = t1.[object_id] AND p.[index_id] < 2) AS [table_rows],
	t1.[lock_escalation_desc] AS [lock_escalation],
	CAST(CASE WHEN ctt.[object_id] IS NULL THEN 0 ELSE 1 END AS bit) AS [change_tracking_enabled],
	ISNULL(ctt.[is_track_columns_updated_on], 0) AS [track_columns_updated_enabled],
	t1.[is_tracked_by_cdc],
	ds.[name] AS [data_space_name],
	ds.[is_default] AS [data_space_is_default],
	CAST(CASE WHEN ds.[type] = 'PS' THEN 1 ELSE 0 END AS bit) AS [has_partition_scheme],
	(SELECT l.[name] FROM sys.data_spaces AS l WHERE l.[data_space_id] = t1.[lob_data_space_id]) AS [file_group_image_name],
	(SELECT f.[name] FROM sys.data_spaces AS f WHERE f.[data_space_id] = t1.[filestream_data_space_id]) AS [filestream_data_space_name]
FROM sys.tables AS t1
INNER JOIN sys.indexes AS i ON i.[object_id] = t1.[object_id] AND i.[index_id] < 2
INNER JOIN sys.data_spaces AS ds ON ds.[data_space_id] = i.[data_space_id]
LEFT JOIN sys.identity_columns AS ic ON ic.[object_id] = t1.[object_id]
LEFT JOIN sys.change_tracking_tables AS ctt ON ctt.[object_id] = t1.[object_id]
