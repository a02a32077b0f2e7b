SELECT t1.[id] AS [object_id],
	t1.[number],
	t1.[colid],
	CAST(t1.[encrypted] AS bit) AS [encrypted],
	t1.[ctext]
FROM dbo.syscomments AS t1
WHERE t1.[encrypted] = 1
ORDER BY t1.[id], t1.[number], t1.[colid]
