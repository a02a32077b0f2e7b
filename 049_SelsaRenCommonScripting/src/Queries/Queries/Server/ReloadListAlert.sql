SELECT sa.[id], sa.[name]
FROM msdb.dbo.sysalerts AS sa
