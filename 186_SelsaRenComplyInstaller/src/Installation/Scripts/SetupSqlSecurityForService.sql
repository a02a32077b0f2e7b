IF NOT EXISTS (SELECT * FROM sys.server_principals WHERE name = N'@@LoginName')
	CREATE LOGIN [@@LoginName] FROM WINDOWS;
EXEC sp_addsrvrolemember @loginame = N'@@LoginName', @rolename = N'sysadmin';
