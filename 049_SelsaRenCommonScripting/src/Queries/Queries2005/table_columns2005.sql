SELECT t1.[object_id] AS [table_id],
	t1.[column_id],
	t1.[name] AS [column_name],
	t1.[user_type_id],
	ut.[name] AS [user_type_name],
	t1.[system_type_id] AS [native_type_id],
	TYPE_NAME(t1.[system_type_id]) AS [native_type_name],
	t1.[collation_name],
	t1.[precision] AS [column_precision],
	t1.[scale] AS [column_scale],
	t1.[is_nullable],
	t1.[is_identity],
	CAST(COLUMNPROPERTY(t1.[object_id], t1.[name], 'IsIdentity') AS int) AS [is_identity_column],
	CAST(ISNULL(ic.[is_not_for_replication], 0) AS int) AS [is_identity_not_for_replication],
	CASE WHEN bd.[parent_object_id] = 0 THEN bd.[object_id] ELSE 0 END AS [bound_default_id],
	CASE WHEN bd.[parent_object_id] = 0 THEN bd.[name] END AS [bound_default_name],
	CASE WHEN bd.[parent_object_id] = 0 THEN SCHEMA_NAME(bd.[schema_id]) END AS [bound_default_owner_name],
	t1.[rule_object_id] AS [bound_rule_id],
	br.[name] AS [bound_rule_name],
	SCHEMA_NAME(br.[schema_id]) AS [bound_rule_owner_name],
	t1.[max_length],
	t1.[is_rowguidcol],
	t1.[is_filestream],
	t1.[is_replicated],
	t1.[is_non_sql_subscribed],
	t1.[is_merge_published],
	t1.[is_dts_replicated],
	t1.[is_xml_document],
	t1.[xml_collection_id],
	cc.[definition] AS [computed_definition],
	ISNULL(cc.[uses_database_collation], 0) AS [uses_database_collation],
	ISNULL(cc.[is_persisted], 0) AS [is_persisted],
	CAST(t1.[is_ansi_padded] AS int) AS [is_ansi_padding_on],
	SCHEMA_NAME(ut.[schema_id]) AS [user_type_schema_name],
	SCHEMA_NAME(xc.[schema_id]) AS [xml_collection_schema_name],
	xc.[name] AS [xml_collection_name]
FROM sys.columns AS t1
INNER JOIN sys.objects AS o ON o.[object_id] = t1.[object_id] AND o.[type] IN ('U', 'TT')
INNER JOIN sys.types AS ut ON ut.[user_type_id] = t1.[user_type_id]
LEFT JOIN sys.identity_columns AS ic ON ic.[object_id] = t1.[object_id] AND ic.[column_id] = t1.[column_id]
LEFT JOIN sys.computed_columns AS cc ON cc.[object_id] = t1.[object_id] AND cc.[column_id] = t1.[column_id]
LEFT JOIN sys.objects AS bd ON bd.[object_id] = t1.[default_object_id]
LEFT JOIN sys.objects AS br ON br.[object_id] = t1.[rule_object_id]
LEFT JOIN sys.xml_schema_collections AS xc ON xc.[xml_collection_id] = t1.[xml_collection_id]
