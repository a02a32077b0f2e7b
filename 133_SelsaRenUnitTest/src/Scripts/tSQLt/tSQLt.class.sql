-- The unit-test framework in its plainest working form (written from the code that runs it): test classes are schemas
-- marked with the extended property tSQLt.TestClass, tests are their procedures whose names start with "test"; each test
-- runs in a transaction that is rolled back; tSQLt.Fail raises severity 16, state 10; results go to tSQLt.TestResult
-- and are reported by the formatter set with tSQLt.SetTestResultFormatter (text or JUnit XML).
CREATE SCHEMA tSQLt
GO
CREATE TABLE tSQLt.Private_Configurations (Name nvarchar(100) NOT NULL PRIMARY KEY, Value sql_variant NULL)
GO
CREATE TABLE tSQLt.TestResult (
    Id int IDENTITY(1,1) NOT NULL PRIMARY KEY,
    Class nvarchar(max) NOT NULL,
    TestCase nvarchar(max) NOT NULL,
    Result nvarchar(max) NULL,
    Msg nvarchar(max) NULL,
    TestStartTime datetime NOT NULL DEFAULT GETDATE(),
    TestEndTime datetime NULL)
GO
CREATE FUNCTION tSQLt.Info()
RETURNS TABLE
AS
RETURN SELECT CAST('1.0.0.0' AS nvarchar(20)) AS Version, CAST(SERVERPROPERTY('ProductVersion') AS nvarchar(128)) AS SqlVersion
GO
CREATE VIEW tSQLt.TestClasses
AS
SELECT s.name AS Name, s.schema_id AS SchemaId
FROM sys.schemas s
JOIN sys.extended_properties p ON p.class = 3 AND p.major_id = s.schema_id AND p.name = N'tSQLt.TestClass'
GO
CREATE VIEW tSQLt.Tests
AS
SELECT c.SchemaId, c.Name AS TestClassName, p.object_id AS ObjectId, p.name AS Name
FROM tSQLt.TestClasses c
JOIN sys.procedures p ON p.schema_id = c.SchemaId
WHERE LOWER(LEFT(p.name, 4)) = 'test'
GO
CREATE FUNCTION tSQLt.Private_IsTestClass(@TestClassName nvarchar(max))
RETURNS bit
AS
BEGIN
    RETURN CASE WHEN EXISTS (SELECT 1 FROM tSQLt.TestClasses WHERE Name = @TestClassName OR QUOTENAME(Name) = @TestClassName) THEN 1 ELSE 0 END
END
GO
CREATE PROCEDURE tSQLt.DropClass @ClassName nvarchar(max)
AS
BEGIN
    DECLARE @schema sysname = PARSENAME(@ClassName, 1), @sql nvarchar(max) = N''
    IF SCHEMA_ID(@schema) IS NULL RETURN
    SELECT @sql = @sql + N'DROP ' +
        CASE o.type WHEN 'P' THEN N'PROCEDURE' WHEN 'V' THEN N'VIEW' WHEN 'U' THEN N'TABLE' ELSE N'FUNCTION' END +
        N' ' + QUOTENAME(@schema) + N'.' + QUOTENAME(o.name) + N';'
    FROM sys.objects o
    WHERE o.schema_id = SCHEMA_ID(@schema) AND o.type IN ('P', 'V', 'U', 'FN', 'IF', 'TF')
    EXEC (@sql)
    SET @sql = N'DROP SCHEMA ' + QUOTENAME(@schema)
    EXEC (@sql)
END
GO
CREATE PROCEDURE tSQLt.NewTestClass @ClassName nvarchar(max)
AS
BEGIN
    DECLARE @schema sysname = PARSENAME(@ClassName, 1), @sql nvarchar(max)
    EXEC tSQLt.DropClass @schema
    SET @sql = N'CREATE SCHEMA ' + QUOTENAME(@schema)
    EXEC (@sql)
    EXEC sys.sp_addextendedproperty @name = N'tSQLt.TestClass', @value = 1, @level0type = N'SCHEMA', @level0name = @schema
END
GO
CREATE PROCEDURE tSQLt.RenameClass @SchemaName nvarchar(max), @NewSchemaName nvarchar(max)
AS
BEGIN
    DECLARE @old sysname = PARSENAME(@SchemaName, 1), @new sysname = PARSENAME(@NewSchemaName, 1), @sql nvarchar(max) = N''
    EXEC tSQLt.NewTestClass @new
    SELECT @sql = @sql + N'ALTER SCHEMA ' + QUOTENAME(@new) + N' TRANSFER ' + QUOTENAME(@old) + N'.' + QUOTENAME(o.name) + N';'
    FROM sys.objects o
    WHERE o.schema_id = SCHEMA_ID(@old) AND o.parent_object_id = 0
    EXEC (@sql)
    EXEC tSQLt.DropClass @old
END
GO
CREATE PROCEDURE tSQLt.Fail
    @Message0 nvarchar(max) = '', @Message1 nvarchar(max) = '', @Message2 nvarchar(max) = '', @Message3 nvarchar(max) = ''
AS
BEGIN
    DECLARE @message nvarchar(2047) = LEFT(ISNULL(@Message0, '') + ISNULL(@Message1, '') + ISNULL(@Message2, '') + ISNULL(@Message3, ''), 2047)
    RAISERROR(@message, 16, 10)
END
GO
CREATE PROCEDURE tSQLt.SetTestResultFormatter @Formatter nvarchar(4000)
AS
BEGIN
    DELETE FROM tSQLt.Private_Configurations WHERE Name = N'TestResultFormatter'
    INSERT INTO tSQLt.Private_Configurations (Name, Value) VALUES (N'TestResultFormatter', @Formatter)
END
GO
CREATE PROCEDURE tSQLt.DefaultResultFormatter
AS
BEGIN
    DECLARE @line nvarchar(max), @total int, @failed int, @errored int
    DECLARE results CURSOR LOCAL FAST_FORWARD FOR
        SELECT QUOTENAME(Class) + N'.' + QUOTENAME(TestCase) + N' ' + Result + ISNULL(N': ' + Msg, N'') FROM tSQLt.TestResult ORDER BY Id
    OPEN results
    FETCH NEXT FROM results INTO @line
    WHILE @@FETCH_STATUS = 0
    BEGIN
        RAISERROR(@line, 0, 1) WITH NOWAIT
        FETCH NEXT FROM results INTO @line
    END
    CLOSE results
    DEALLOCATE results
    SELECT @total = COUNT(*), @failed = SUM(CASE WHEN Result = N'Failure' THEN 1 ELSE 0 END), @errored = SUM(CASE WHEN Result = N'Error' THEN 1 ELSE 0 END)
    FROM tSQLt.TestResult
    SET @line = N'Test Case Summary: ' + CAST(@total AS nvarchar(10)) + N' test case(s) executed, ' + CAST(@total - ISNULL(@failed, 0) - ISNULL(@errored, 0) AS nvarchar(10)) +
        N' succeeded, ' + CAST(ISNULL(@failed, 0) AS nvarchar(10)) + N' failed, ' + CAST(ISNULL(@errored, 0) AS nvarchar(10)) + N' errored.'
    RAISERROR(@line, 0, 1) WITH NOWAIT
END
GO
CREATE PROCEDURE tSQLt.XmlResultFormatter
AS
BEGIN
    SELECT CAST((
        SELECT c.Class AS [@name],
               (SELECT COUNT(*) FROM tSQLt.TestResult r WHERE r.Class = c.Class) AS [@tests],
               (SELECT COUNT(*) FROM tSQLt.TestResult r WHERE r.Class = c.Class AND r.Result = N'Error') AS [@errors],
               (SELECT COUNT(*) FROM tSQLt.TestResult r WHERE r.Class = c.Class AND r.Result = N'Failure') AS [@failures],
               (SELECT CONVERT(varchar(19), MIN(r.TestStartTime), 126) FROM tSQLt.TestResult r WHERE r.Class = c.Class) AS [@timestamp],
               (SELECT CAST(SUM(DATEDIFF(ms, r.TestStartTime, r.TestEndTime)) / 1000.0 AS decimal(18, 3)) FROM tSQLt.TestResult r WHERE r.Class = c.Class) AS [@time],
               HOST_NAME() AS [@hostname],
               'tSQLt' AS [@package],
               (SELECT r.Class AS [@classname], r.TestCase AS [@name],
                       CAST(DATEDIFF(ms, r.TestStartTime, r.TestEndTime) / 1000.0 AS decimal(18, 3)) AS [@time],
                       (SELECT r.Msg AS [@message], 'tSQLt.Fail' AS [@type] WHERE r.Result = N'Failure' FOR XML PATH('failure'), TYPE),
                       (SELECT r.Msg AS [@message], 'SQL Error' AS [@type] WHERE r.Result = N'Error' FOR XML PATH('error'), TYPE)
                FROM tSQLt.TestResult r WHERE r.Class = c.Class ORDER BY r.Id
                FOR XML PATH('testcase'), TYPE)
        FROM (SELECT DISTINCT Class FROM tSQLt.TestResult) c
        FOR XML PATH('testsuite'), ROOT('testsuites'), TYPE) AS nvarchar(max)) AS Result
END
GO
CREATE PROCEDURE tSQLt.Run @TestName nvarchar(max) = NULL
AS
BEGIN
    SET NOCOUNT ON
    DECLARE @class sysname = ISNULL(PARSENAME(@TestName, 2), PARSENAME(@TestName, 1)),
            @test sysname = CASE WHEN PARSENAME(@TestName, 2) IS NULL THEN NULL ELSE PARSENAME(@TestName, 1) END,
            @name sysname, @id int, @sql nvarchar(max), @formatter nvarchar(4000)
    DELETE FROM tSQLt.TestResult
    DECLARE tests CURSOR LOCAL FAST_FORWARD FOR
        SELECT Name FROM tSQLt.Tests WHERE TestClassName = @class AND (@test IS NULL OR Name = @test) ORDER BY Name
    OPEN tests
    FETCH NEXT FROM tests INTO @name
    WHILE @@FETCH_STATUS = 0
    BEGIN
        INSERT INTO tSQLt.TestResult (Class, TestCase) VALUES (@class, @name)
        SET @id = SCOPE_IDENTITY()
        SET @sql = N'EXEC ' + QUOTENAME(@class) + N'.' + QUOTENAME(@name)
        BEGIN TRAN
        SAVE TRAN tSQLtTest
        BEGIN TRY
            EXEC (@sql)
            IF XACT_STATE() = 1 ROLLBACK TRAN tSQLtTest
            COMMIT TRAN
            UPDATE tSQLt.TestResult SET Result = N'Success', TestEndTime = GETDATE() WHERE Id = @id
        END TRY
        BEGIN CATCH
            DECLARE @message nvarchar(max) = ERROR_MESSAGE(), @failure bit = CASE WHEN ERROR_SEVERITY() = 16 AND ERROR_STATE() = 10 THEN 1 ELSE 0 END
            IF XACT_STATE() = 1 BEGIN ROLLBACK TRAN tSQLtTest; COMMIT TRAN END
            ELSE IF XACT_STATE() = -1 ROLLBACK TRAN
            UPDATE tSQLt.TestResult SET Result = CASE WHEN @failure = 1 THEN N'Failure' ELSE N'Error' END, Msg = @message, TestEndTime = GETDATE() WHERE Id = @id
        END CATCH
        FETCH NEXT FROM tests INTO @name
    END
    CLOSE tests
    DEALLOCATE tests
    SELECT @formatter = CAST(Value AS nvarchar(4000)) FROM tSQLt.Private_Configurations WHERE Name = N'TestResultFormatter'
    SET @sql = N'EXEC ' + ISNULL(@formatter, N'tSQLt.DefaultResultFormatter')
    EXEC (@sql)
END
GO
CREATE PROCEDURE tSQLt.Uninstall
AS
BEGIN
    DECLARE @sql nvarchar(max) = N''
    SELECT @sql = @sql + N'DROP ' +
        CASE o.type WHEN 'P' THEN N'PROCEDURE' WHEN 'V' THEN N'VIEW' WHEN 'U' THEN N'TABLE' ELSE N'FUNCTION' END +
        N' tSQLt.' + QUOTENAME(o.name) + N';'
    FROM sys.objects o
    WHERE o.schema_id = SCHEMA_ID(N'tSQLt') AND o.type IN ('P', 'V', 'U', 'FN', 'IF', 'TF') AND o.name <> N'Uninstall'
    ORDER BY CASE o.type WHEN 'P' THEN 0 WHEN 'V' THEN 1 WHEN 'FN' THEN 1 ELSE 2 END
    EXEC (@sql)
    DROP PROCEDURE tSQLt.Uninstall
    DROP SCHEMA tSQLt
END
GO
