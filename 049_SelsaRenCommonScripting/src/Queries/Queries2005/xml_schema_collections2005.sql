SELECT t1.[xml_collection_id],
	t1.[name],
	t1.[schema_id],
	ISNULL(t1.[principal_id], s.[principal_id]) AS [principal_id],
	CAST(XML_SCHEMA_NAMESPACE(s.[name], t1.[name]) AS nvarchar(max)) AS [definition],
	t1.[create_date],
	s.[name] AS [schema_name],
	USER_NAME(ISNULL(t1.[principal_id], s.[principal_id])) AS [principal_name]
FROM sys.xml_schema_collections AS t1
INNER JOIN sys.schemas AS s ON s.[schema_id] = t1.[schema_id]
WHERE t1.[xml_collection_id] > 65535
