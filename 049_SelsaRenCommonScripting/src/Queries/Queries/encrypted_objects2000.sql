SELECT t1.[id] AS [object_id]
FROM (SELECT DISTINCT [id] FROM dbo.syscomments WHERE [encrypted] = 1) AS t1
