SELECT t1.[id] AS [table_id],
	i.[rows] AS [table_rows],
	i.[groupid] AS [file_group_id],
	ISNULL((SELECT ti.[groupid] FROM dbo.sysindexes AS ti WHERE ti.[id] = t1.[id] AND ti.[indid] = 255), 0) AS [text_image_file_group_id],
	ISNULL(OBJECTPROPERTY(t1.[id], 'IsAnsiNullsOn'), 0) AS [is_ansi_nulls_on],
	ISNULL(OBJECTPROPERTY(t1.[id], 'TableIsAnsiPaddingOn'), 0) AS [is_ansi_padding_on],
	CAST(IDENT_SEED(QUOTENAME(USER_NAME(t1.[uid])) + N'.' + QUOTENAME(t1.[name])) AS decimal(38, 0)) AS [identity_seed],
	CAST(IDENT_INCR(QUOTENAME(USER_NAME(t1.[uid])) + N'.' + QUOTENAME(t1.[name])) AS decimal(38, 0)) AS [identity_increment],
	FILEGROUP_NAME(i.[groupid]) AS [file_group_name],
	(SELECT FILEGROUP_NAME(ti.[groupid]) FROM dbo.sysindexes AS ti WHERE ti.[id] = t1.[id] AND ti.[indid] = 255) AS [text_image_file_group_name]
FROM dbo.sysobjects AS t1
INNER JOIN dbo.sysindexes AS i ON i.[id] = t1.[id] AND i.[indid] < 2
WHERE t1.[xtype] = 'U'
