SELECT l.[name]
FROM master.dbo.syslogins AS l
