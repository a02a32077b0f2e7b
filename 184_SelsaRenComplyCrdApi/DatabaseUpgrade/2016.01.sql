IF OBJECT_ID('[DataSourceCheck]', 'U') IS NULL
	CREATE TABLE [dbo].[DataSourceCheck](
		[Id] [uniqueidentifier] NOT NULL
	) ON [PRIMARY]
GO

IF OBJECT_ID('[DataSourceAccess]', 'U') IS NULL
BEGIN
	CREATE TABLE [dbo].[DataSourceAccess](
		[Id] [uniqueidentifier] NOT NULL,
		[DataSourceId] [uniqueidentifier] NOT NULL,
		CONSTRAINT [PK_DataSourceAccess] PRIMARY KEY CLUSTERED ([Id] ASC)
	) ON [PRIMARY]
END
GO
