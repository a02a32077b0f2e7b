DECLARE @name sysname, @found sysname
DECLARE databases CURSOR LOCAL FAST_FORWARD FOR
	SELECT [name] FROM sys.databases WHERE [state] = 0 AND HAS_DBACCESS([name]) = 1 ORDER BY [database_id]
OPEN databases
FETCH NEXT FROM databases INTO @name
WHILE @@FETCH_STATUS = 0 AND @found IS NULL
BEGIN
	IF OBJECT_ID(QUOTENAME(@name) + N'.[SelsaRen_SourceControl].[UserMappings]', N'U') IS NOT NULL
		SET @found = @name
	FETCH NEXT FROM databases INTO @name
END
CLOSE databases
DEALLOCATE databases
SELECT @found
