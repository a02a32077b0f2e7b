SELECT t1.[function_id] AS [function_id],
	t1.[name] AS [function_name],
	t1.[type] AS [function_type],
	t1.[fanout],
	t1.[boundary_value_on_right],
	pp.[parameter_id] AS [parameter_id],
	pp.[system_type_id] AS [system_type_id],
	TYPE_NAME(pp.[system_type_id]) AS [system_type_name],
	pp.[max_length] AS [max_length],
	pp.[precision] AS [precision],
	pp.[scale] AS [scale],
	pp.[collation_name] AS [collation_name],
	t1.[create_date]
FROM sys.partition_functions AS t1
INNER JOIN sys.partition_parameters AS pp ON pp.[function_id] = t1.[function_id]
