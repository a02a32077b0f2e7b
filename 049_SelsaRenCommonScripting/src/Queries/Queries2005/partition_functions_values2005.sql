SELECT t1.[function_id],
	t1.[boundary_id],
	t1.[parameter_id],
	t1.[value]
FROM sys.partition_range_values AS t1
