SELECT t1.[id] AS [table_id],
	t1.[colid] AS [column_id],
	t1.[colorder] AS [column_order],
	t1.[name] AS [column_name],
	t1.[xusertype] AS [type_id],
	ut.[name] AS [user_type_name],
	CASE WHEN ut.[xusertype] > 256 THEN 1 ELSE 0 END AS [has_uddt],
	t1.[xtype] AS [native_type_id],
	TYPE_NAME(t1.[xtype]) AS [native_type_name],
	t1.[prec] AS [column_precision],
	CAST(t1.[scale] AS int) AS [column_scale],
	t1.[length] AS [column_length]
FROM dbo.syscolumns AS t1
INNER JOIN dbo.sysobjects AS o ON o.[id] = t1.[id] AND o.[xtype] IN ('U', 'V')
INNER JOIN dbo.systypes AS ut ON ut.[xusertype] = t1.[xusertype]
