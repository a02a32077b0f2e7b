IF OBJECT_ID(N'{3}', N'U') IS NULL
CREATE TABLE [{0}].[{1}].[{2}] (
    [{4}] int IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    [{5}] int NOT NULL,
    [{6}] bit NOT NULL DEFAULT (0),
    [{7}] bit NOT NULL DEFAULT (0),
    [{8}] bit NOT NULL DEFAULT (0),
    [{9}] bit NOT NULL DEFAULT (0)
)
