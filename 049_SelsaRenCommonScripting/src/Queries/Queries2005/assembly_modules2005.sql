SELECT t1.[object_id],
	t1.[assembly_id],
	t1.[assembly_class],
	t1.[assembly_method],
	t1.[null_on_null_input],
	t1.[execute_as_principal_id],
	a.[name] AS [assembly_name],
	USER_NAME(t1.[execute_as_principal_id]) AS [execute_as_principal_name]
FROM sys.assembly_modules AS t1
INNER JOIN sys.assemblies AS a ON a.[assembly_id] = t1.[assembly_id]
