IF OBJECT_ID(N'SelsaRen.[Event]', N'U') IS NULL
CREATE TABLE SelsaRen.[Event]
(
	[Id] uniqueidentifier NOT NULL PRIMARY KEY,
	[PackageId] uniqueidentifier,
	[ServerNameId] int,
	[StartTime] datetimeoffset,
	[Duration] int,
	[ApplicationNameId] int,
	[ClientHostNameId] int,
	[LoginNameId] int,
	[DatabaseNameId] int,
	[DatabaseId] int,
	[Success] bit,
	[ObjectId] int,
	[SchemaNameId] int,
	[ObjectNameId] int,
	[TransactionId] bigint,
	[TextData] nvarchar(max),
	[Operation] int,
	[AccessedObjectsList] nvarchar(max),
	[Error] int,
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
