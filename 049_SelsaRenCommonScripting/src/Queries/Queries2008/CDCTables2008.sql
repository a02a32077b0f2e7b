SELECT t1.[object_id],
	t1.[source_object_id],
	t1.[capture_instance],
	t1.[supports_net_changes],
	t1.[role_name],
	t1.[index_name],
	t1.[filegroup_name] AS [filegroup_name]
FROM cdc.change_tables AS t1
