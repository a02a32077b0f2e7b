-- The sample database tSQLt_Example (plainest working form, written from the code that installs and looks for it)
IF DB_ID('tSQLt_Example') IS NULL CREATE DATABASE tSQLt_Example
GO
USE tSQLt_Example
GO
CREATE TABLE dbo.Orders (OrderId int NOT NULL PRIMARY KEY, Quantity int NOT NULL, Price money NOT NULL)
GO
CREATE FUNCTION dbo.OrderTotal(@OrderId int)
RETURNS money
AS
BEGIN
    RETURN (SELECT Quantity * Price FROM dbo.Orders WHERE OrderId = @OrderId)
END
GO
