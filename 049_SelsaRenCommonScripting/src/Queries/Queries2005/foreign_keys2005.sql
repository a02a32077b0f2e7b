SELECT t1.[object_id] AS [constraint_id],
	t1.[name] AS [constraint_name],
	t1.[parent_object_id],
	t1.[referenced_object_id],
	t1.[key_index_id],
	t1.[is_not_for_replication],
	t1.[is_not_trusted],
	t1.[delete_referential_action],
	t1.[update_referential_action],
	t1.[is_disabled],
	t1.[is_system_named]
FROM sys.foreign_keys AS t1
