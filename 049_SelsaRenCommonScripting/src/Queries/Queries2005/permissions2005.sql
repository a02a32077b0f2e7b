SELECT t1.[state_desc],
	t1.[permission_name] AS [permission_name],
	t1.[class],
	t1.[major_id],
	t1.[grantee_principal_id],
	g.[name] AS [grantee_name],
	t1.[type],
	t1.[state],
	t1.[minor_id],
	t1.[grantor_principal_id]
FROM sys.database_permissions AS t1
INNER JOIN sys.database_principals AS g ON g.[principal_id] = t1.[grantee_principal_id]
WHERE t1.[major_id] >= 0 AND g.[principal_id] > 4
