SELECT t1.[external_pool_id],
	t1.[processor_group],
	t1.[cpu_mask]
FROM sys.resource_governor_external_resource_pool_affinity AS t1
