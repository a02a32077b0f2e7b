-- One int: 1 when CLR integration is on (plainest working form, written from the code that reads it)
SELECT CAST(value_in_use AS int) AS IsClrEnabled FROM sys.configurations WHERE name = 'clr enabled'
