IF OBJECT_ID(N'SelsaRen.[ExportedReport#Var]', N'U') IS NULL
CREATE TABLE SelsaRen.[ExportedReport#Var]
(
	[SurrogateId] uniqueidentifier NOT NULL PRIMARY KEY,
	[Id] uniqueidentifier,
	[UserName] nvarchar(200),
	[RequestedDate] datetime,
	[ExportingStatusId] int,
	[ExportedDate] datetime,
	[IsCustom] bit,
	[ReportType] int,
	[ReportName] nvarchar(200),
	[FileFormat] varchar(20),
	[DocumentFilename] nvarchar(300),
	[DocumentData] varbinary(max),
	[RowTime] datetimeoffset,
	[RowHash] varbinary(32),
	[RowVersion] rowversion
);
GO
