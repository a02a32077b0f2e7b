IF OBJECT_ID(N'{3}', N'U') IS NULL
CREATE TABLE [{0}].[{1}].[{2}] (
    [{4}] int IDENTITY(1, 1) NOT NULL PRIMARY KEY,
    [{5}] datetime NOT NULL,
    [{6}] nvarchar(256) NULL,
    [{7}] nvarchar(128) NULL,
    [{8}] nvarchar(256) NULL,
    [{9}] nvarchar(256) NULL,
    [{10}] nvarchar(256) NULL,
    [{11}] nvarchar(128) NULL,
    [{12}] nvarchar(256) NULL,
    [{13}] nvarchar(256) NULL,
    [{14}] nvarchar(128) NULL,
    [{15}] nvarchar(max) NULL,
    [{16}] xml NULL
)
