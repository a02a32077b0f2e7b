SELECT t1.[id] AS [table_id],
	t1.[colid] AS [column_id],
	t1.[colorder] AS [column_order],
	t1.[name] AS [column_name],
	t1.[xusertype] AS [type_id],
	ut.[name] AS [user_type_name],
	CASE WHEN ut.[xusertype] > 256 THEN 1 ELSE 0 END AS [has_uddt],
	t1.[xtype] AS [native_type_id],
	TYPE_NAME(t1.[xtype]) AS [native_type_name],
	CAST(NULL AS nvarchar(128)) AS [column_collation],
	t1.[prec] AS [column_precision],
	CAST(t1.[scale] AS int) AS [column_scale],
	t1.[length] AS [column_length],
	t1.[isnullable] AS [is_nullable],
	cm.[text] AS [computed_text_part],
	CAST(COLUMNPROPERTY(t1.[id], t1.[name], 'IsIdentity') AS tinyint) AS [is_identity],
	ISNULL(COLUMNPROPERTY(t1.[id], t1.[name], 'IsIdNotForRepl'), 0) AS [is_identity_not_for_replication],
	ISNULL(COLUMNPROPERTY(t1.[id], t1.[name], 'IsRowGuidCol'), 0) AS [is_rowguid_column],
	CASE WHEN d.[parent_obj] = 0 THEN d.[id] ELSE 0 END AS [bound_default_id],
	t1.[domain] AS [bound_rule_id],
	CASE WHEN d.[parent_obj] = 0 THEN d.[name] END AS [bound_default_name],
	CASE WHEN d.[parent_obj] = 0 THEN USER_NAME(d.[uid]) END AS [bound_default_owner_name],
	r.[name] AS [bound_rule_name],
	USER_NAME(r.[uid]) AS [bound_rule_owner_name],
	ISNULL(COLUMNPROPERTY(t1.[id], t1.[name], 'UsesAnsiTrim'), 0) AS [is_ansi_padding_on]
FROM dbo.syscolumns AS t1
INNER JOIN dbo.sysobjects AS o ON o.[id] = t1.[id] AND o.[xtype] = 'U'
INNER JOIN dbo.systypes AS ut ON ut.[xusertype] = t1.[xusertype]
LEFT JOIN dbo.syscomments AS cm ON cm.[id] = t1.[id] AND cm.[number] = t1.[colid]
LEFT JOIN dbo.sysobjects AS d ON d.[id] = t1.[cdefault]
LEFT JOIN dbo.sysobjects AS r ON r.[id] = t1.[domain]
WHERE 1 = 1
