SELECT t1.[object_id] AS [synonym_id],
	t1.[name] AS [synonym_name],
	ISNULL(t1.[principal_id], s.[principal_id]) AS [principal_id],
	t1.[schema_id],
	t1.[base_object_name],
	t1.[create_date],
	USER_NAME(ISNULL(t1.[principal_id], s.[principal_id])) AS [principal_name],
	s.[name] AS [schema_name]
FROM sys.synonyms AS t1
INNER JOIN sys.schemas AS s ON s.[schema_id] = t1.[schema_id]
