IF OBJECT_ID(N'{3}', N'U') IS NULL
CREATE TABLE [{0}].[{1}].[{2}] (
    [{4}] int IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    [{5}] nvarchar(256) NOT NULL,
    [{6}] nvarchar(256) NULL,
    [{7}] int NOT NULL,
    [{8}] int NOT NULL,
    [{9}] bit NOT NULL DEFAULT (0),
    [{10}] bit NOT NULL DEFAULT (0),
    [{11}] bit NOT NULL DEFAULT (0),
    [{12}] nvarchar(256) NULL,
    [{13}] bit NOT NULL DEFAULT (0)
)
