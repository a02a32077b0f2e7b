SELECT t1.[credential_id],
	t1.[name],
	t1.[credential_identity]
FROM sys.database_scoped_credentials AS t1
