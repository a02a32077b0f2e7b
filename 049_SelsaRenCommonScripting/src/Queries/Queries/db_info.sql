SELECT t1.[dbid] AS [database_id],
	t1.[name] AS [database_name],
	CAST(t1.[cmptlevel] AS tinyint) AS [database_compatibility],
	DATABASEPROPERTYEX(t1.[name], 'Collation') AS [database_collation],
	SUSER_SNAME(t1.[sid]) AS [database_creator],
	t1.[crdate] AS [date_created],
	t1.[sid] AS [database_creator_sid],
	CASE WHEN N'a' = N'A' THEN 1 ELSE 0 END AS [is_case_insensitive]
FROM master.dbo.sysdatabases AS t1
WHERE t1.[dbid] = DB_ID()
