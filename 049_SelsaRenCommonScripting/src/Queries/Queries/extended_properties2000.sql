SELECT [id] AS [parent_id],
	[smallid] AS [parent_smallid],
	[type] AS [property_type],
	[name] AS [property_name],
	[value] AS [property_value]
FROM dbo.sysproperties
