IF OBJECT_ID(N'SelsaRen.[ApplicationName]', N'U') IS NULL
CREATE TABLE SelsaRen.[ApplicationName]
(
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ApplicationName] nvarchar(100),
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
