SELECT d.[name] AS [Name], d.[phyname], d.[cntrltype]
FROM master.dbo.sysdevices AS d
WHERE d.[status] & 16 <> 0
