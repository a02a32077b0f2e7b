SELECT t1.[schema_id],
	t1.[name] AS [schema_name],
	t1.[principal_id],
	USER_NAME(t1.[principal_id]) AS [principal_name]
FROM sys.schemas AS t1
