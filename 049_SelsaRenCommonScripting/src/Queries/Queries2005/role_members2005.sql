SELECT t1.[member_principal_id],
	t1.[role_principal_id]
FROM sys.database_role_members AS t1
