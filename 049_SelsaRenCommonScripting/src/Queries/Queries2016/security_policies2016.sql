SELECT t1.[name],
	t1.[object_id],
	ISNULL(t1.[principal_id], s.[principal_id]) AS [principal_id],
	t1.[schema_id],
	t1.[is_enabled],
	t1.[is_not_for_replication],
	t1.[is_schema_bound] AS [is_schemabinding_enabled]
FROM sys.security_policies AS t1
INNER JOIN sys.schemas AS s ON s.[schema_id] = t1.[schema_id]
