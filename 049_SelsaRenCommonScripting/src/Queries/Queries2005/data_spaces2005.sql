SELECT t1.[data_space_id],
	t1.[name] AS [data_space_name],
	t1.[type] AS [data_space_type],
	t1.[is_default],
	ISNULL(fg.[is_read_only], 0) AS [is_readonly]
FROM sys.data_spaces AS t1
LEFT JOIN sys.filegroups AS fg ON fg.[data_space_id] = t1.[data_space_id]
