SELECT t1.[assembly_id],
	t1.[name] AS [assembly_name],
	t1.[principal_id],
	t1.[permission_set],
	t1.[is_visible],
	t1.[clr_name],
	t1.[create_date],
	(SELECT f.[name] FROM sys.assembly_files AS f WHERE f.[assembly_id] = t1.[assembly_id] AND f.[file_id] = 1) AS [assembly_file_name],
	t1.[is_user_defined],
	USER_NAME(t1.[principal_id]) AS [principal_name]
FROM sys.assemblies AS t1
