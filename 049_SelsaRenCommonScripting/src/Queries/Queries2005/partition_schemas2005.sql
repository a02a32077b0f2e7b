SELECT t1.[data_space_id],
	t1.[function_id],
	dds.[destination_id] AS [destination_id],
	dds.[data_space_id] AS [filegroup_id],
	pf.[name] AS [function_name],
	fg.[name] AS [filegroup_name],
	pf.[fanout] AS [fanout]
FROM sys.partition_schemes AS t1
INNER JOIN sys.partition_functions AS pf ON pf.[function_id] = t1.[function_id]
INNER JOIN sys.destination_data_spaces AS dds ON dds.[partition_scheme_id] = t1.[data_space_id]
INNER JOIN sys.filegroups AS fg ON fg.[data_space_id] = dds.[data_space_id]
