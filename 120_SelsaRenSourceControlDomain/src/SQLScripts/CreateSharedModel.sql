IF SCHEMA_ID(N'SelsaRen_SourceControl') IS NULL
	EXEC (N'CREATE SCHEMA [SelsaRen_SourceControl]')
GO
IF OBJECT_ID(N'[SelsaRen_SourceControl].[Objects]', N'U') IS NULL
CREATE TABLE [SelsaRen_SourceControl].[Objects] (
	[DatabaseID] int NOT NULL,
	[ObjectType] nvarchar(128) NOT NULL,
	[SchemaName] nvarchar(256) NULL,
	[ObjectName] nvarchar(256) NOT NULL,
	[IsCheckedOut] bit NOT NULL DEFAULT (0),
	[IsDropped] bit NOT NULL DEFAULT (0),
	[IsEdited] bit NOT NULL DEFAULT (0),
	[IsLocked] bit NOT NULL DEFAULT (0),
	[DatabaseUser] nvarchar(256) NOT NULL DEFAULT ('')
)
GO
IF OBJECT_ID(N'[SelsaRen_SourceControl].[ChangeLog]', N'U') IS NULL
CREATE TABLE [SelsaRen_SourceControl].[ChangeLog] (
	[PostTime] datetime NOT NULL,
	[DatabaseName] int NOT NULL,
	[DatabaseUser] nvarchar(256) NULL,
	[Event] nvarchar(128) NULL,
	[SchemaName] nvarchar(256) NULL,
	[ObjectName] nvarchar(256) NULL,
	[ObjectType] nvarchar(128) NULL,
	[NewObjectName] nvarchar(256) NULL,
	[ParentObjectName] nvarchar(256) NULL,
	[ParentObjectType] nvarchar(128) NULL,
	[TSQL] nvarchar(max) NULL,
	[XmlEvent] nvarchar(max) NULL
)
GO
IF OBJECT_ID(N'[SelsaRen_SourceControl].[ExcludedObjects]', N'U') IS NULL
CREATE TABLE [SelsaRen_SourceControl].[ExcludedObjects] (
	[DatabaseID] int NOT NULL,
	[DatabaseUser] nvarchar(256) NULL,
	[ObjectType] nvarchar(128) NOT NULL,
	[SchemaName] nvarchar(256) NULL,
	[ObjectName] nvarchar(256) NOT NULL,
	[PostTime] datetime NOT NULL DEFAULT (GETDATE())
)
GO
IF OBJECT_ID(N'[SelsaRen_SourceControl].[Policies]', N'U') IS NULL
CREATE TABLE [SelsaRen_SourceControl].[Policies] (
	[DatabaseID] int NOT NULL PRIMARY KEY,
	[CheckOutBeforeEdit] bit NOT NULL DEFAULT (0),
	[CommitOtherChanges] bit NOT NULL DEFAULT (0),
	[LockBeforeEdit] bit NOT NULL DEFAULT (0),
	[LogChanges] bit NOT NULL DEFAULT (0)
)
GO
IF OBJECT_ID(N'[SelsaRen_SourceControl].[UserMappings]', N'U') IS NULL
CREATE TABLE [SelsaRen_SourceControl].[UserMappings] (
	[DatabaseID] int NOT NULL,
	[DatabaseUser] nvarchar(256) NOT NULL
)
GO
IF OBJECT_ID(N'[SelsaRen_SourceControl].[FrameworkVersion]', N'FN') IS NULL
	EXEC (N'CREATE FUNCTION [SelsaRen_SourceControl].[FrameworkVersion]() RETURNS decimal(18, 2) AS BEGIN RETURN {0} END')
