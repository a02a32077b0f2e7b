-- Turns CLR integration on (plainest working form, written from the code that runs it)
EXEC sp_configure 'clr enabled', 1
GO
RECONFIGURE
GO
