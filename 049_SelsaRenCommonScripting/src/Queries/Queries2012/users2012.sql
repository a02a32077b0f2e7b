SELECT t1.[principal_id] AS [principal_id],
	t1.[name] AS [principal_name],
	t1.[type] AS [principal_type],
	t1.[sid],
	sp.[name] AS [login_name],
	t1.[owning_principal_id],
	USER_NAME(t1.[owning_principal_id]) AS [owning_principal_name],
	t1.[default_schema_name],
	t1.[create_date],
	t1.[authentication_type] AS [authentication_type],
	t1.[default_language_name]
FROM sys.database_principals AS t1
LEFT JOIN sys.server_principals AS sp ON sp.[sid] = t1.[sid]
WHERE t1.[principal_id] > 0
