SELECT CAST(d.[database_id] AS smallint) AS [database_id],
	d.[name] AS [database_name],
	d.[compatibility_level] AS [database_compatibility],
	d.[collation_name] AS [database_collation],
	SUSER_SNAME(d.[owner_sid]) AS [database_creator],
	d.[create_date] AS [date_created],
	d.[owner_sid] AS [database_creator_sid],
	CASE WHEN N'a' = N'A' THEN 1 ELSE 0 END AS [is_case_insensitive],
	d.[is_cdc_enabled] AS [is_cdc_enabled],
	ISNULL(ct.[is_auto_cleanup_on], 0) AS [is_auto_cleanup_on],
	ISNULL(ct.[retention_period], 0) AS [retention_period],
	ISNULL(ct.[retention_period_units], 0) AS [retention_period_units],
	CAST(FULLTEXTSERVICEPROPERTY('IsFullTextInstalled') AS bit) AS [is_fulltext_search]
FROM sys.databases AS d
LEFT JOIN sys.change_tracking_databases AS ct ON ct.[database_id] = d.[database_id]
WHERE d.[database_id] = DB_ID()
