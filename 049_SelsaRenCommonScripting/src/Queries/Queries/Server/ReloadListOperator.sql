SELECT so.[id], so.[name]
FROM msdb.dbo.sysoperators AS so
