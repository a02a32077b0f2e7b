SELECT CAST(d.[database_id] AS smallint) AS [database_id],
	d.[name] AS [database_name],
	d.[compatibility_level] AS [database_compatibility],
	d.[collation_name] AS [database_collation],
	SUSER_SNAME(d.[owner_sid]) AS [database_creator],
	d.[create_date] AS [date_created],
	d.[owner_sid] AS [database_creator_sid],
	CASE WHEN N'a' = N'A' THEN 1 ELSE 0 END AS [is_case_insensitive]
FROM sys.databases AS d
WHERE d.[database_id] = DB_ID()
