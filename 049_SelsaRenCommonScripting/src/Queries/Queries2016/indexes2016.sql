SELECT t1.[object_id] AS [parent_table_id],
	t1.[index_id],
	t1.[name] AS [index_name],
	t1.[is_unique],
	t1.[type] AS [index_type],
	t1.[fill_factor],
	t1.[is_padded],
	t1.[ignore_dup_key],
	ISNULL(st.[no_recompute], 0) AS [no_recompute],
	t1.[allow_row_locks],
	t1.[allow_page_locks],
	t1.[data_space_id],
	t1.[is_disabled],
	t1.[is_primary_key],
	CASE WHEN t1.[type] = 1 THEN 1 ELSE 0 END AS [is_clustered],
	t1.[is_unique_constraint],
	sit.[bounding_box_xmin] AS [bounding_box_xmin],
	sit.[bounding_box_ymin] AS [bounding_box_ymin],
	sit.[bounding_box_xmax] AS [bounding_box_xmax],
	sit.[bounding_box_ymax] AS [bounding_box_ymax],
	sit.[level_1_grid_desc] AS [level1_grid],
	sit.[level_2_grid_desc] AS [level2_grid],
	sit.[level_3_grid_desc] AS [level3_grid],
	sit.[level_4_grid_desc] AS [level4_grid],
	sit.[cells_per_object] AS [cells_per_object],
	CAST(CASE WHEN t1.[type] = 4 THEN 1 ELSE 0 END AS bit) AS [is_spatial_index],
	sit.[tessellation_scheme] AS [spatial_index_type],
	t1.[filter_definition] AS [filter],
	ds.[name] AS [data_space_name],
	ds.[is_default] AS [data_space_is_default],
	hi.[bucket_count] AS [bucket_count],
	t1.[compression_delay],
	p.[data_compression] AS [data_compression]
FROM sys.indexes AS t1
INNER JOIN sys.objects AS o ON o.[object_id] = t1.[object_id] AND o.[is_ms_shipped] = 0
LEFT JOIN sys.stats AS st ON st.[object_id] = t1.[object_id] AND st.[stats_id] = t1.[index_id]
LEFT JOIN sys.data_spaces AS ds ON ds.[data_space_id] = t1.[data_space_id]
LEFT JOIN sys.spatial_index_tessellations AS sit ON sit.[object_id] = t1.[object_id] AND sit.[index_id] = t1.[index_id]
LEFT JOIN sys.hash_indexes AS hi ON hi.[object_id] = t1.[object_id] AND hi.[index_id] = t1.[index_id]
LEFT JOIN sys.partitions AS p ON p.[object_id] = t1.[object_id] AND p.[index_id] = t1.[index_id] AND p.[partition_number] = 1
WHERE t1.[type] in (1, 2, 4, 5, 6, 7) {0}
