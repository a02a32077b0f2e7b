SELECT t1.[fulltext_catalog_id] AS [fulltext_catalog_id],
	t1.[name] AS [fulltext_catalog_name],
	t1.[path] AS [fulltext_catalog_path],
	t1.[is_default] AS [is_deafult],
	t1.[is_accent_sensitivity_on],
	t1.[data_space_id],
	t1.[file_id] AS [fulltext_file_id],
	t1.[principal_id],
	ds.[name] AS [data_space_name],
	USER_NAME(t1.[principal_id]) AS [principal_name]
FROM sys.fulltext_catalogs AS t1
LEFT JOIN sys.data_spaces AS ds ON ds.[data_space_id] = t1.[data_space_id]
