SELECT t1.[credential_id],
	t1.[name] AS [credential_name],
	t1.[credential_identity],
	t1.[create_date],
	t1.[modify_date],
	cp.[name] AS [provider_name]
FROM sys.credentials AS t1
LEFT JOIN sys.cryptographic_providers AS cp ON cp.[provider_id] = t1.[target_id] AND t1.[target_type] = N'CRYPTOGRAPHIC PROVIDER'
