SELECT t1.[id] AS [subobject_id],
	t1.[name] AS [subobject_name],
	t1.[xtype] AS [subobject_type],
	t1.[parent_obj] AS [parent_id],
	p.[name] AS [parent_name],
	CASE WHEN p.[xtype] = 'U' THEN 1 ELSE 0 END AS [is_parent_table],
	USER_NAME(p.[uid]) AS [parent_owner_name]
FROM dbo.sysobjects AS t1
INNER JOIN dbo.sysobjects AS p ON p.[id] = t1.[parent_obj]
WHERE t1.[xtype] IN ('C', 'D', 'F', 'K', 'PK', 'UQ', 'TR')
