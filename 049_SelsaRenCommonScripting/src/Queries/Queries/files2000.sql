SELECT CAST(t1.[fileid] AS int) AS [fileid],
	CAST(t1.[groupid] AS int) AS [groupid],
	t1.[size] AS [physicial_size],
	t1.[maxsize],
	t1.[growth],
	RTRIM(t1.[name]) AS [name],
	RTRIM(t1.[filename]) AS [filename],
	CAST(t1.[status] & 0x100000 AS bit) AS [is_growth_in_percentage],
	CASE WHEN t1.[status] & 0x40 <> 0 THEN 1 ELSE 0 END AS [type],
	CASE WHEN t1.[status] & 0x40 <> 0 THEN N'LOG' ELSE N'ROWS' END AS [type_desc]
FROM dbo.sysfiles AS t1
