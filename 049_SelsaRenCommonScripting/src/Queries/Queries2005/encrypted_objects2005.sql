SELECT t1.[object_id] AS [object_id]
FROM sys.sql_modules AS t1
WHERE t1.[definition] IS NULL
