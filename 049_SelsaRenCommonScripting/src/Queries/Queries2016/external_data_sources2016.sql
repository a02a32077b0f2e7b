SELECT t1.[data_source_id],
	t1.[name],
	t1.[location],
	t1.[type_desc],
	CAST(t1.[type] AS int) AS [type],
	t1.[resource_manager_location],
	t1.[credential_id],
	c.[name] AS [credential_name],
	t1.[database_name],
	t1.[shard_map_name]
FROM sys.external_data_sources AS t1
LEFT JOIN sys.database_scoped_credentials AS c ON c.[credential_id] = t1.[credential_id]
