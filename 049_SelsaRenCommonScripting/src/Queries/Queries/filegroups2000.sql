SELECT t1.[groupid] AS [file_group_id],
	t1.[groupname] AS [file_group_name],
	CAST(t1.[status] & 0x10 AS bit) AS [is_default],
	CAST(t1.[status] & 0x08 AS bit) AS [is_readonly]
FROM dbo.sysfilegroups AS t1
