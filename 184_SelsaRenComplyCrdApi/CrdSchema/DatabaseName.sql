IF OBJECT_ID(N'SelsaRen.[DatabaseName]', N'U') IS NULL
CREATE TABLE SelsaRen.[DatabaseName]
(
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[DatabaseName] nvarchar(100),
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
