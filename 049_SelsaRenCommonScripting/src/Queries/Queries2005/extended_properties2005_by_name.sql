SELECT t1.[class] AS [property_class],
	t1.[name] AS [property_name],
	t1.[value] AS [property_value],
	t1.[major_id] AS [property_major_id],
	t1.[minor_id] AS [property_minor_id],
	CASE t1.[class] WHEN 0 THEN NULL ELSE N'SCHEMA' END AS [level0_object_type],
	CASE WHEN t1.[class] = 1 THEN o.[schema_id] END AS [level0_object_id],
	CASE WHEN t1.[class] = 1 THEN o.[type] END AS [level1_object_type],
	CASE WHEN t1.[class] = 1 THEN t1.[major_id] END AS [level1_object_id],
	CASE WHEN t1.[class] = 1 AND t1.[minor_id] > 0 THEN N'COLUMN' END AS [level2_object_type],
	CASE WHEN t1.[class] = 1 AND t1.[minor_id] > 0 THEN t1.[minor_id] END AS [level2_object_id]
FROM sys.extended_properties AS t1
LEFT JOIN sys.objects AS o ON o.[object_id] = t1.[major_id] AND t1.[class] = 1
WHERE t1.[name] = @PropertyName
