SELECT t1.[message_type_id],
	t1.[name] AS [message_type_name],
	t1.[principal_id],
	t1.[validation] AS [validation],
	t1.[xml_collection_id],
	USER_NAME(t1.[principal_id]) AS [principal_name],
	SCHEMA_NAME(xc.[schema_id]) AS [xml_collection_schema_name],
	xc.[name] AS [xml_collection_name]
FROM sys.service_message_types AS t1
LEFT JOIN sys.xml_schema_collections AS xc ON xc.[xml_collection_id] = t1.[xml_collection_id]
