USE SelsaRenCrd;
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
IF OBJECT_ID(N'SelsaRen.[ColumnName]', N'U') IS NULL
CREATE TABLE SelsaRen.[ColumnName]
(
	[Id] int IDENTITY(1,1) NOT NULL PRIMARY KEY,
	[ColumnName] nvarchar(200) NOT NULL,
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
IF OBJECT_ID(N'SelsaRen.[BeforeAfterEvent]', N'U') IS NULL
CREATE TABLE SelsaRen.[BeforeAfterEvent]
(
	[Id] uniqueidentifier NOT NULL PRIMARY KEY,
	[ServerNameId] int,
	[StartTime] datetimeoffset,
	[ApplicationNameId] int,
	[ClientHostNameId] int,
	[LoginNameId] int,
	[DatabaseNameId] int,
	[SchemaNameId] int,
	[ObjectNameId] int,
	[TransactionId] bigint,
	[Operation] int NOT NULL,
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
IF OBJECT_ID(N'SelsaRen.[BeforeAfterChange]', N'U') IS NULL
CREATE TABLE SelsaRen.[BeforeAfterChange]
(
	[Id] uniqueidentifier NOT NULL PRIMARY KEY,
	[BeforeAfterEventId] uniqueidentifier NOT NULL,
	[RowId] int NOT NULL,
	[ColumnNameId] int NOT NULL,
	[BeforeValue] nvarchar(max),
	[AfterValue] nvarchar(max),
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
