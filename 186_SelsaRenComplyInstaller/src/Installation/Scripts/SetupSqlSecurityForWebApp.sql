IF NOT EXISTS (SELECT * FROM sys.server_principals WHERE name = N'@@LoginName')
	CREATE LOGIN [@@LoginName] FROM WINDOWS WITH DEFAULT_DATABASE = [@@DefaultDatabase];
IF NOT EXISTS (SELECT * FROM sys.database_principals WHERE name = N'@@LoginName')
	CREATE USER [@@LoginName] FOR LOGIN [@@LoginName];
GRANT SELECT ON SCHEMA::[SelsaRen] TO [@@LoginName];
GRANT INSERT ON [SelsaRen].[UserOptions#Const] TO [@@LoginName];
GRANT INSERT ON [SelsaRen].[UserOptions#Var] TO [@@LoginName];
GRANT INSERT ON [SelsaRen].[DataSource#Const] TO [@@LoginName];
GRANT INSERT ON [SelsaRen].[DataSource#Var] TO [@@LoginName];
GRANT INSERT ON [SelsaRen].[ExportedReport#Const] TO [@@LoginName];
GRANT INSERT, DELETE ON [SelsaRen].[ExportedReport#Var] TO [@@LoginName];
