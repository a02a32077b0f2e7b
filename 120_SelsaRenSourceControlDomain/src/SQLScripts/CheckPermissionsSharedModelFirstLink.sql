IF IS_SRVROLEMEMBER('sysadmin') = 1
	SELECT ''
ELSE IF HAS_PERMS_BY_NAME(NULL, NULL, 'CREATE ANY DATABASE') = 0
	SELECT 'The login ' + SUSER_SNAME() + ' needs the CREATE ANY DATABASE permission.'
ELSE IF HAS_PERMS_BY_NAME(NULL, NULL, 'ALTER ANY DATABASE DDL TRIGGER') = 0 AND HAS_PERMS_BY_NAME(NULL, NULL, 'CONTROL SERVER') = 0
	SELECT 'The login ' + SUSER_SNAME() + ' needs the ALTER ANY DATABASE DDL TRIGGER permission.'
ELSE IF IS_MEMBER('db_owner') = 0
	SELECT 'The login ' + SUSER_SNAME() + ' must be a member of db_owner in the database ' + DB_NAME() + '.'
ELSE
	SELECT ''
