IF OBJECT_ID(N'SelsaRen.[ServerName]', N'U') IS NULL
CREATE TABLE SelsaRen.[ServerName]
(
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ServerName] nvarchar(200),
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
