SELECT l.[alias]
FROM master.dbo.syslanguages AS l
WHERE l.[name] = N'{0}'
