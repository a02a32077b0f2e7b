IF OBJECT_ID(N'SelsaRen.[ObjectName]', N'U') IS NULL
CREATE TABLE SelsaRen.[ObjectName]
(
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ObjectName] nvarchar(200),
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
