SELECT CAST(NULL AS sysname) AS [dbLogin], CAST(NULL AS sysname) AS [dbName], CAST(NULL AS sysname) AS [dbUser]
WHERE 1 = 0
