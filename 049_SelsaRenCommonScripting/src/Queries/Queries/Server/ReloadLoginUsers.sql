SET NOCOUNT ON;
CREATE TABLE #loginUsers ([dbLogin] nvarchar({0}), [dbName] nvarchar({0}), [dbUser] nvarchar({0}));
EXEC master.dbo.sp_MSforeachdb N'IF HAS_DBACCESS(N''?'') = 1
	INSERT INTO #loginUsers ([dbLogin], [dbName], [dbUser])
	SELECT SUSER_SNAME(u.[sid]), N''?'', u.[name]
	FROM [?].dbo.sysusers AS u
	WHERE u.[islogin] = 1 AND u.[sid] IS NOT NULL AND SUSER_SNAME(u.[sid]) IS NOT NULL';
SELECT [dbLogin], [dbName], [dbUser] FROM #loginUsers;
DROP TABLE #loginUsers;
