SELECT t1.[credential_id],
	t1.[name] AS [credential_name],
	t1.[credential_identity],
	t1.[create_date]
FROM sys.credentials AS t1
