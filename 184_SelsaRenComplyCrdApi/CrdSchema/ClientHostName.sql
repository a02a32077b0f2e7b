IF OBJECT_ID(N'SelsaRen.[ClientHostName]', N'U') IS NULL
CREATE TABLE SelsaRen.[ClientHostName]
(
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ClientHostName] nvarchar(100),
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
