-- The SQLCop test class (plainest working form, written from the code that installs and looks for it): one static check
EXEC tSQLt.NewTestClass 'SQLCop'
GO
CREATE PROCEDURE [SQLCop].[test Procedures Named SP_]
AS
BEGIN
    DECLARE @names nvarchar(max)
    SELECT @names = ISNULL(@names + ', ', '') + SCHEMA_NAME(schema_id) + '.' + name
    FROM sys.procedures
    WHERE name LIKE 'sp[_]%' AND SCHEMA_NAME(schema_id) <> 'tSQLt'
    IF @names IS NOT NULL
        EXEC tSQLt.Fail 'Procedures whose names start with sp_: ', @names
END
GO
