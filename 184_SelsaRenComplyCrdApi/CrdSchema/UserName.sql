IF OBJECT_ID(N'SelsaRen.[UserName]', N'U') IS NULL
CREATE TABLE SelsaRen.[UserName]
(
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[UserName] nvarchar(200),
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
