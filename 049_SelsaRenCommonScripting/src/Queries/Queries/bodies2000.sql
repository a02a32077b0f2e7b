SELECT t1.[id] AS [object_id],
	t1.[number],
	t1.[colid],
	CAST(t1.[encrypted] AS bit) AS [encrypted],
	t1.[text]
FROM dbo.syscomments AS t1
INNER JOIN dbo.sysobjects AS o ON o.[id] = t1.[id] AND o.[xtype] IN ('P', 'V', 'FN', 'IF', 'TF', 'TR', 'D', 'R')
ORDER BY t1.[id], t1.[number], t1.[colid]
