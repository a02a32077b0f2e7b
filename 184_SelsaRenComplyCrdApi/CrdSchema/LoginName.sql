IF OBJECT_ID(N'SelsaRen.[LoginName]', N'U') IS NULL
CREATE TABLE SelsaRen.[LoginName]
(
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[LoginName] nvarchar(100),
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
IF OBJECT_ID(N'SelsaRen.[LoginSid]', N'U') IS NULL
CREATE TABLE SelsaRen.[LoginSid]
(
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[LoginSid] varbinary(85),
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
