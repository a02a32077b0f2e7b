SELECT t1.[object_id],
	t1.[durability]
FROM (SELECT [object_id], CAST([durability] AS int) AS [durability] FROM sys.tables WHERE [is_memory_optimized] = 1) AS t1
