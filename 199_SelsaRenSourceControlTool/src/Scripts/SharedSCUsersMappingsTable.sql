IF OBJECT_ID(N'{3}', N'U') IS NULL
CREATE TABLE [{0}].[{1}].[{2}] (
    [{4}] int IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    [{5}] nvarchar(256) NOT NULL,
    [{6}] int NOT NULL
)
