SELECT t1.[assembly_id],
	t1.[name] AS [file_name],
	t1.[file_id],
	t1.[content] AS [file_content]
FROM sys.assembly_files AS t1
