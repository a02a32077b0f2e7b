SELECT t1.[name],
	t1.[principal_id],
	t1.[symmetric_key_id],
	t1.[key_length],
	t1.[key_algorithm],
	t1.[algorithm_desc],
	t1.[create_date],
	t1.[modify_date],
	t1.[key_guid],
	cp.[name] AS [provider_name],
	USER_NAME(t1.[principal_id]) AS [principal_name]
FROM sys.symmetric_keys AS t1
LEFT JOIN sys.cryptographic_providers AS cp ON cp.[guid] = t1.[cryptographic_provider_guid]
WHERE t1.[symmetric_key_id] <> 101
