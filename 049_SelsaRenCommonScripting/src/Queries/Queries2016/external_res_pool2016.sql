SELECT t1.[external_pool_id],
	t1.[name],
	t1.[max_cpu_percent],
	t1.[max_memory_percent],
	t1.[max_processes]
FROM sys.resource_governor_external_resource_pools AS t1
